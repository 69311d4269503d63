/*
 * Checkpoint selection panel: Awake clones the Checkpoint template under MovePage1
 * GameDefine.checkpointCountByPage times, giving each clone the id and score of the matching
 * configs entry and a reference to this panel. Each OnEnable then refreshes every clone's number
 * label and lock state from GameSave. GoStart forwards the chosen id, score and level to the
 * onStart callback once, and the back button uses the base one-shot GoBack.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

class UI_GameCheckpoint : AUIBase
{
    /// <summary>
    /// One-shot: GoStart clears it after invoking, so later calls do nothing until SetEvent sets it
    /// again.
    /// </summary>
    public CheckpointInfo<int> onStart;

    Button goBackBtn;                                                       //返回按键
    int screenWidth;                                                        //屏幕宽
    /// <summary>
    /// Can go negative; the page index helpers take the absolute remainder so it always maps to 0
    /// or 1.
    /// </summary>
    int pageIndex;                                                          //页面索引：页面变化时+1

    int dragInfoIndex;                                                      //滑动(关卡)索引号

    float startDrag_x;                                                      //Drag开始时X坐标
    float underwayDrag_x;                                                   //Drag进行时X坐标
    float endDrag_x;                                                        //Drag结束时X坐标

    float middleDistance;                                                   //当前页到中间的距离
    bool originToBack;                                                      //第二页返回中间    
    float nextPageToOrigin_x;                                               //下一页到中间的距离

    float tweenTime = 2;                                                    //实现补间动画所需时间
    float lastTime;                                                         //动画流逝时间
    Transform[] page = new Transform[2];                                    //2个页面节点：在前为A，在后为B
    /// <summary>
    /// Serialized and filled in the Inspector; it must hold at least checkpointCountByPage entries
    /// before Awake, or CreateCheckpoint indexes past its end.
    /// </summary>
    public CheckpointConfig[] configs;                                      //关卡配置：所有关卡信息

    Transform movePage1, movePage2;                                         //关卡移动页节点

    GameObject checkpoint1, checkpoint2;                                    //关卡模板
    List<GameObject>[] checkpointList = new List<GameObject>[2];           //2组关卡列表

    List<GameObject> checkpointList1 = new List<GameObject>();              //关卡列表1
    List<GameObject> checkpointList2 = new List<GameObject>();              //关卡列表2

    GameObject lightSpot1, lightSpot2, lightSpot3;                          //亮色光点模板
    GameObject darkSpot1, darkSpot2, darkSpot3;                             //暗色光点模板
    GameObject[] lightSpotList = new GameObject[3];                         //亮色光点列表
    GameObject[] darkSpotList = new GameObject[3];                          //暗色光点列表

    /// <summary>
    /// Holds clones in creation order, so index i pairs with configs[i] in ShowCheckpointInfo.
    /// </summary>
    List<GameObject> cloneList = new List<GameObject>();                    //关卡克隆体列表

    void Awake() {
        screenWidth = Screen.width;                                                                     //获得屏幕宽度
        movePage1 = transform.Find("BG/Page/MovePage1");                                                //获取关卡移动页节点（1）
        checkpoint1 = movePage1.Find("Checkpoint").gameObject;                                          //克隆关卡（1）：容器节点，用于实例化

        goBackBtn = transform.Find("BG/GoBack").GetComponent<Button>();
        goBackBtn.onClick.AddListener(GoBack);  //添加事件         

        darkSpotList[0] = darkSpot1;                                                                    //光点
        darkSpotList[1] = darkSpot2;
        darkSpotList[2] = darkSpot3;

        // The clones must exist before OnEnable; Unity calls Awake before the first OnEnable, so
        // the first refresh already sees them.
        CreateCheckpoint(checkpoint1, movePage1, checkpointList1);
    }

    void OnEnable() {
        ShowCheckpointInfo();
    }

    void Start() {
        
    }

    void Update() {
        
    }

    public void SetEvent(CheckpointInfo<int> start) {
        onStart = start;
    }

    public void GoStart(int id, int score, int level) {
        if (onStart != null) {
            onStart(id, score, level);
            onStart = null;
        }
    }
    
    //生成：关卡存储容器中的关卡
    void CreateCheckpoint(GameObject checkpoint, Transform page, List<GameObject> list) {
        for (int i = 0; i < GameDefine.checkpointCountByPage; i++) {
             // Cloning happens while the template is still active, and clones copy that state, so
             // they stay visible after the template is hidden below.
             GameObject go =  Instantiate(checkpoint, page);
             go.name = configs[i].checkpointId.ToString();                              //关卡名称：ID
             go.GetComponent<Checkpoint>().id = configs[i].checkpointId;                //关卡ID
             go.GetComponent<Checkpoint>().score = configs[i].checkpointScore;          //关卡分数
             go.GetComponent<Checkpoint>().SetUI(this);                                 //私有UI脚本引用：接收关卡参数
             cloneList.Add(go);
             list.Add(go);                                                              //关卡列表
        }
        checkpoint.SetActive(false);       
    }
    
    //在控制面板上显示：关卡信息
    void ShowCheckpointInfo() {
        for (int i = 0; i < cloneList.Count; i++) {
            //1、赋值：序号（关卡ID）
            cloneList[i].transform.Find("Unlock").transform.Find("Text").GetComponent<Text>().text = configs[i].checkpointId.ToString();
            //2、关卡解锁状态显示：
            int id = cloneList[i].GetComponent<Checkpoint>().id;                        //当前关卡ID
            ShowStarUnlock(cloneList[i], id);                                           //解锁显示  
        }
    }

    //显示：关卡解锁信息——显示
    void ShowStarUnlock(GameObject checkpoint, int checkpointId) {
        // The checkpoint equal to PassValue is always unlocked; any other is unlocked only if
        // StarUnlockList contains it. With PassValue 4 and list {1, 2, 3}, ids 2 and 4 show
        // Unlock, while id 5 shows locking.
        if (GameSave.Instance.PassValue == checkpointId) {
            checkpoint.transform.Find("Unlock").gameObject.SetActive(true);
            checkpoint.transform.Find("locking").gameObject.SetActive(false);
        }
        else {
            bool unlockValue = GameSave.Instance.StarUnlockList.Contains(checkpointId);            //关卡ID在星星解锁列表中则true
            checkpoint.transform.Find("Unlock").gameObject.SetActive(unlockValue);                 //关卡物体状态赋值
            checkpoint.transform.Find("locking").gameObject.SetActive(!unlockValue);
        }
    }

    int GetCurrentPageIndex() {
        // C# remainder keeps the sign, hence Abs: pageIndex -3 gives -3 % 2 = -1, so page 1.
        return Mathf.Abs(pageIndex % 2);
    }

    int GetNextPageIndex() {
        // Always the other slot: pageIndex 2 gives current 0 and next 1.
        return Mathf.Abs((pageIndex + 1) % 2);
    }

    public void PageBeginDrag() {
    }

    public void PageDrag() {
    }

    public void PageEndDrag() {
    }

    void UpdateDragInfo() {
    }

    void ShowInfo(bool flipDirection) {
    }

    void UpdateInfo(int page, int infoIndex) {
    }

    void UpdateSpot(int infoIndex) {
    }

    void DragIsFlip() {
    }

    void OriginToBack() {
    }

    bool Judge_x(float x) {
        // Only strictly positive x counts; zero returns false like a negative value.
        if (x > 0)
            return true;
        else
            return false;
    }

    //设置数据的索引循环
    int InfoLoop(int index) {
        return index;
    }

    /// <summary>
    /// Serializable lets Unity show and save the configs array entries in the Inspector.
    /// </summary>
    [System.Serializable]
    public class CheckpointConfig
    {
        public int checkpointId;                           //关卡信息
        public int checkpointScore;
    }
}
