/*
 * In-game HUD panel: Awake finds its buttons and texts by child path and wires the buttons, then
 * SetInfo stores mode, checkpoint and level and picks which score widgets show. Pause, shop and
 * help open other panels through UIManager and each calls PropManager.InitProp; pause also
 * receives the callbacks given to SetEvent. The free-gold button plays a video ad whose callback
 * adds gold to the save. From Start the free-gold button shakes with GridManager.startShakeTiming
 * off, and Update stops the shake and turns the flag back on after 8.7 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

class UI_Game : AUIBase
{
    /// <summary>
    /// Kept only to forward to the pause panel in Pause.
    /// </summary>
    GameEvent onRestart;
    GameEvent onGoLobby;                     //返回大厅
    GameModel model;                         //游戏模式

    Button pauseBtn;                         //暂停按钮
    Button helpBtn;                          //帮助按钮
    Button freeGoldBtn;                      //免费获取金币按钮
    Button goldBtn;                          //充值按钮
    Text goldText;                           //金币数值：Text
    Text score;                              //当前分数：Text
    Text highScore;                          //历史最高分：Text
    GameObject crown;                        //皇冠
    Text checkpointScore;                    //目标分数：Text
    Text propText;                           //道具文字提示
    Text tipsText;                           //提示信息
    int checkpointId, difficultyLevel;       //开始关卡ID，难度等级
    /// <summary>
    /// When true, Update polls the Android SDK for banner display every frame.
    /// </summary>
    public bool isBanner;
    bool startShake;                         //开始计时
    float shakeTime;                         //计时

    public void SetEvent(GameEvent restart, GameEvent goLobby) {
        onRestart = restart;
        onGoLobby = goLobby;
    }

    /// <summary>
    /// The score argument is the target score: Checkpoint shows it, e.g. 500 becomes 目标:500, while
    /// Classic ignores it and shows the saved high score. Uses the widgets found in Awake, so the
    /// panel must be awakened first.
    /// </summary>
    public void SetInfo(GameModel gameModel, int id, int score, int level) {
        model = gameModel;
        checkpointId = id;
        difficultyLevel = level;
        ShowScoreByModel(score);
    }

    void Awake() {
        //绑定按键事件
        pauseBtn = transform.Find("BG/PauseBtn").GetComponent<Button>();
        pauseBtn.onClick.AddListener(Pause);

        helpBtn = transform.Find("BG/HelpBtn").GetComponent<Button>();
        helpBtn.onClick.AddListener(ShowHelp);

        goldBtn = transform.Find("BG/Gold/GoldBtn").GetComponent<Button>();
        goldBtn.onClick.AddListener(ShowShop);

        freeGoldBtn = transform.Find("BG/FreeGoldBtn").GetComponent<Button>();
        freeGoldBtn.onClick.AddListener(FreeGold);

        //引用脚本中的组件
        goldText = transform.Find("BG/Gold/GoldValue/Text").GetComponent<Text>();
        score = transform.Find("BG/Score").GetComponent<Text>();
        highScore = transform.Find("BG/HighScore").GetComponent<Text>();
        crown = transform.Find("BG/Crown").gameObject;
        checkpointScore = transform.Find("BG/CheckpointScore").GetComponent<Text>();
        propText = transform.Find("BG/PropText").GetComponent<Text>();
        tipsText = transform.Find("BG/TipsText").GetComponent<Text>();

        // Gold is read from the save once here; later values reach the label through SetGold.
        SetGold(GameSave.Instance.Gold);                //加载游戏时设置金币数值
    }

    void Start() {
        // Start follows Awake, so score is already assigned here.
        GridManager.Instance.SetScoreNode(score.transform);             //设置分数节点
        // Start runs once per object, so enabling the panel again does not restart the shake
        // unless FreeGoldShake_Start is called again.
        FreeGoldShake_Start();
    }

    void OnEnable() {
        // Each time the HUD is shown, leftover tips text and help-button animation are cleared.
        HideTipsText();
        HelpTipsTwennClose();
    }

    void Update() {
        ShakeTiming();
        if (isBanner == true)
            AndroidSDK.Instance.Update_BannerIsShow();
    }

    //暂停:打开暂停UI
    void Pause() {
        UI_Pause ui = UIManager.Instance.GetUI("UI_Pause") as UI_Pause;
        ui.SetInfo(model, difficultyLevel);
        // CloseUI lets the pause panel deactivate this HUD without firing the base onClose
        // handler.
        ui.SetEvent(onRestart, onGoLobby, CloseUI);
        PropManager.Instance.InitProp();
    }

    //打开商城
    void ShowShop() {
        UI_Shop ui = UIManager.Instance.GetUI("UI_Shop") as UI_Shop;
        ui.isGameUI = true;
        PropManager.Instance.InitProp();
    }

    //开启帮助
    void ShowHelp() {
        UI_Help ui = UIManager.Instance.GetUI("UI_Help") as UI_Help;
        ui.isGameUI = true;
        PropManager.Instance.InitProp();
    }
    
    //免费获取金币：播放视频广告
    void FreeGold() {
        AndroidSDK.Instance.CAll_ShowVideoAd(RewardGold);
    }

    //视频奖励回调：奖励金币
    void RewardGold(bool flag) {
        if (flag)
            GameSave.Instance.Gold += 5;
        else
            Debug.Log("视频播放失败");
    }

    //视频奖励回调：跳过播放视频
    void VideoPass() {
        Debug.Log("视频跳过");
    }

    /// <summary>设置当前分数显示</summary>
    public void SetScore(int score) {
        this.score.text = score.ToString();
    }

    /// <summary>设置当前总金币显示</summary>
    public void SetGold(int gold) {
        goldText.text = gold.ToString();
    }

    //游戏模式不同，组件显示状态不同
    void ShowScoreByModel(int score) {
        switch (model) {
            case GameModel.Classic:
                highScore.gameObject.SetActive(true);
                crown.SetActive(true);
                checkpointScore.gameObject.SetActive(false);
                highScore.text = GameSave.Instance.HighScore.ToString();
                break;
            case GameModel.Checkpoint:
                highScore.gameObject.SetActive(false);
                crown.SetActive(false);
                checkpointScore.gameObject.SetActive(true);
                checkpointScore.text = "目标:" + score;
                break;
            default:
                break;
        }
    }

    //暂停按键节点开关
    public void SetPauseNode(bool stop) {
        // True lets the pause button receive clicks; false makes it ignore raycasts so pausing is
        // blocked.
        pauseBtn.GetComponent<Image>().raycastTarget = stop;
    }

    //激活并设置道具文字
    public void ShowPropText(string str) {
        propText.text = str;
        propText.gameObject.SetActive(true);
    }

    //关闭道具文字
    public void HidePropText() {
        propText.gameObject.SetActive(false);
    }

    //激活并设置提示信息
    public void ShowTipsText(string str) {
        tipsText.text = str;
        tipsText.gameObject.SetActive(true);
    }

    //关闭提示信息
    public void HideTipsText() {
        tipsText.gameObject.SetActive(false);
    }

    //播放帮助按钮提示动画
    public void HelpTipsTween() {
        // Rewinding first makes every call replay the rotation from its start.
        helpBtn.GetComponent<TweenRotation>().ResetToBeginning();
        helpBtn.GetComponent<TweenRotation>().PlayForward();
    }

    //重置帮助按钮角度，关闭动画脚本
    public void HelpTipsTwennClose() {
        // Disabling the tween leaves the angle where it stopped, so the rotation is reset
        // explicitly.
        helpBtn.transform.localRotation = Quaternion.identity;
        helpBtn.GetComponent<TweenRotation>().enabled = false;             
    }

    //（免费金币Btn）抖动动画：开始、停止
    public void FreeGoldShake_Start() {
        freeGoldBtn.GetComponent<BasicTween>().Play();
        GridManager.Instance.startShakeTiming = false;              //关闭：道具和提示随机计时
        // Restarts the 8.7-second window from zero on each call.
        shakeTime = 0;
        startShake = true;
    }
    
    void FreeGoldShake_Stop() {
        freeGoldBtn.GetComponent<BasicTween>().Clear();
        GridManager.Instance.startShakeTiming = true;               //打开：道具和提示随机计时
    }

    //（免费金币Btn）抖动计时
    void ShakeTiming() {
        if (startShake) {
            shakeTime += Time.deltaTime;
            // Time.deltaTime is scaled by Time.timeScale, so the window stretches if time is
            // slowed or stopped.
            if (shakeTime > 8.7f) {
                FreeGoldShake_Stop();
                startShake = false;
            }
        }
    }

    void CloseUI() {
        this.gameObject.SetActive(false);
    }
}
