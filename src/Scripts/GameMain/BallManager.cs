/*
 * Pools ball objects and animates them onto grid cells frame by frame: restoring a saved board,
 * dropping a batch of random balls, moving a selected ball along a path or straight to its cell,
 * and swapping two balls. Each public entry method records startTime and raises a flag, and Update
 * polls the matching per-frame method, which snaps balls onto their targets when time runs out and
 * then fires a stored callback. Balls come from CreateOneBall, which reuses DiscardBallList before
 * cloning the template, and Init returns every used ball to that pool. Target cells and board
 * occupancy are read from and written to GridManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

internal class BallManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so Instance returns null until this component has woken.
    /// </summary>
    private static BallManager instance = null;
    public List<GameObject> UseBallList = new List<GameObject>();
    public List<GameObject> DiscardBallList = new List<GameObject>();
    /// <summary>
    /// Batch of balls waiting to drop; entry i is paired with GridManager.randomGridList[i] in
    /// BallListToMap and MoveBallList.
    /// </summary>
    public List<GameObject> randomBallList = new List<GameObject>();
    //加载的球球集合
    private List<GameObject> loadBallList = new List<GameObject>();
    //加载的球球目标节点集合
    private List<GameObject> loadGridList = new List<GameObject>();
    /// <summary>
    /// Called at the end of every single-ball move and every swap, and never cleared, so it stays
    /// in force until SetEvent replaces it.
    /// </summary>
    private GameEvent goNext;
    /// <summary>
    /// These three callbacks and stopPause are one-shot: each is set to null after it fires, so
    /// callers must register again before every use.
    /// </summary>
    private GameEvent goAddObstacle;
    private GameEvent goRemoveBallByAdd;
    private GameEvent goMoveBall;
    //存放暂停回调
    private GameEvent<bool> stopPause;
    private Transform ballGrid;
    private GameObject ball;
    //球球放大
    public GameObject selectBall;
    //随机产生的球球
    public GameObject changeBall;
    //球球集合的开始移动
    private bool startMoveBallList;
    //球球开始移动至目标节点
    private bool startMoveBall;
    //球球交换开始
    private bool startChangeBall;
    //3个球成一线删除时用到的
    public bool isClick;
    //是否开始操作球球
    public bool IsMoveRemove;
    /// <summary>
    /// One clock shared by all four animations, so starting one resets the elapsed time of any
    /// other that is still running.
    /// </summary>
    private float startTime;
    /// <summary>
    /// Set in the Inspector and used as a duration in seconds; path moves multiply elapsed time by
    /// 6, so each path step lasts moveSpeed/6 seconds.
    /// </summary>
    [SerializeField]
    //一个球到另一个球所需要的时间
    private float moveSpeed;
    /// <summary>
    /// Indexed by ball type through GetType, which reads entries 0 to 6, so the array must be at
    /// least as long as the highest type in use plus one.
    /// </summary>
    public Sprite[] ballType;
    //是否是退出游戏
    public bool isQuit;
    //开始加载球球
    private bool startLoadBallList;

    private BallManager()
    {
    }

    public static BallManager Instance
    {
        get { return instance; }
    }

    /// <summary>
    /// Both Find paths must exist under this object; the BallGrid/Ball child is the template that
    /// CreateOneBall clones.
    /// </summary>
    private void Awake()
    {
        instance = this;
        ballGrid = transform.Find("BallGrid");
        ball = transform.Find("BallGrid/Ball").gameObject;
    }

    /// <summary>
    /// Each call does nothing unless its own start flag is set, so several animations can run in
    /// the same frame.
    /// </summary>
    private void Update()
    {
        MoveBall();
        MoveBallList();
        LoadBallMove();
        MoveChangeBall();
    }

    public void SetEvent(GameEvent gameEvent)
    {
        goNext = gameEvent;
    }

    private void GoNext()
    {
        if (goNext != null)
        {
            goNext();
        }
    }

    public void SetAddObstacle(GameEvent gameEvent)
    {
        goAddObstacle = gameEvent;
    }

    private void GoAddObstacle()
    {
        if (goAddObstacle != null)
        {
            goAddObstacle();
            goAddObstacle = null;
        }
    }

    public void SetRemoveBallByAdd(GameEvent gameEvent)
    {
        goRemoveBallByAdd = gameEvent;
    }

    private void GoRemoveBallByAdd()
    {
        if (goRemoveBallByAdd != null)
        {
            goRemoveBallByAdd();
            goRemoveBallByAdd = null;
        }
    }

    public void SetMoveBall(GameEvent gameEvent)
    {
        goMoveBall = gameEvent;
    }

    private void GoMoveBall()
    {
        if (goMoveBall != null)
        {
            goMoveBall();
            goMoveBall = null;
        }
    }

    public void SetStop(GameEvent<bool> gameEvent)
    {
        stopPause = gameEvent;
    }

    /// <summary>
    /// Passes the flag to the registered pause callback once and then drops it.
    /// </summary>
    public void StopPause(bool flag)
    {
        if (stopPause != null)
        {
            stopPause(flag);
            stopPause = null;
        }
    }

    //将生成的球球放入丢弃的球球集合，并重置球球的位置
    public void Init()
    {
        // Used balls are hidden and moved into the pool first, so the reset loop below also covers
        // them.
        foreach (var item in UseBallList)
        {
            item.SetActive(false);
            DiscardBallList.Add(item);
        }

        // Cleared after the loop because a List cannot be changed while foreach is enumerating it.
        UseBallList.Clear();

        foreach (var item in DiscardBallList)
        {
            item.transform.localPosition = ballGrid.localPosition;
            item.GetComponent<BasicTween>().Clear();
        }

        selectBall = null;
    }

    /// <summary>
    /// Takes the first pooled ball if there is one, otherwise clones the template; either way the
    /// ball is added to UseBallList and parented under ballGrid, and the caller must activate it.
    /// </summary>
    private GameObject CreateOneBall()
    {
        GameObject tempBall = null;
        if (DiscardBallList.Count > 0)
        {
            tempBall = DiscardBallList[0];
            DiscardBallList.Remove(tempBall);
            UseBallList.Add(tempBall);
            tempBall.transform.parent = ballGrid;
        }
        else
        {
            tempBall = Instantiate(ball, ballGrid);
            UseBallList.Add(tempBall);
        }

        return tempBall;
    }

    /// <summary>
    /// SaveMap is a flat row-major board in which -1 marks an empty cell; with mapColumnCount 9,
    /// index 20 gives column 2, row 2.
    /// </summary>
    public void Loading()
    {
        for (int i = 0; i < GameSave.Instance.SaveMap.Count; i++)
        {
            if (GameSave.Instance.SaveMap[i] != -1)
            {
                int widthIndex = i % GameDefine.mapColumnCount;
                int heightIndex = i / GameDefine.mapColumnCount;
                GameObject tempBall = CreateOneBall();
                loadBallList.Add(tempBall);
                //设置球球的名字为当前点的坐标
                tempBall.name = GridManager.Instance
                    .GetGridArray(widthIndex, heightIndex)
                    .name;
                tempBall.SetActive(true);
                tempBall.GetComponent<Ball>().BallType =
                    GameSave.Instance.SaveMap[i];
                //赋值球球
                tempBall.GetComponent<Image>().sprite = GetType(tempBall
                    .GetComponent<Ball>().BallType);
                //记录球球目标位置
                GameObject grid = GridManager.Instance.GetGridArray(
                    widthIndex,
                    heightIndex);
                loadGridList.Add(grid);
                // Reparented to this transform so the ball moves independently of ballGrid; the
                // grid bookkeeping below is updated at once, before the ball arrives.
                tempBall.transform.parent = transform;
                GridManager.Instance.BallByGrid[grid] = tempBall;
                GridManager.Instance.OccupyGridList.Add(grid);
                GridManager.Instance.NoOccupyGridList.Remove(grid);
            }
        }

        //进行节点到目标节点的线性插值运动
        startTime = Time.time;
        startLoadBallList = true;
    }

    /// <summary>
    /// Lerps from the current position with t equal to elapsed seconds, so half a second in each
    /// frame closes half of the remaining gap. Once moveSpeed seconds pass, the balls are snapped
    /// exactly, the lists are cleared and goMoveBall fires.
    /// </summary>
    public void LoadBallMove()
    {
        if (startLoadBallList)
        {
            if (Time.time - startTime < moveSpeed)
            {
                for (int i = 0; i < loadBallList.Count; i++)
                {
                    loadBallList[i].transform.position =
                        Vector3.Lerp(
                            loadBallList[i].transform.position,
                            loadGridList[i].transform.position,
                            Time.time - startTime);
                }
            }
            else
            {
                for (int i = 0; i < loadBallList.Count; i++)
                {
                    loadBallList[i].transform.position =
                        loadGridList[i].transform.position;
                }

                startLoadBallList = false;
                loadBallList.Clear();
                loadGridList.Clear();
                GoMoveBall();
            }
        }
    }

    /// <summary>
    /// Rebuilds the waiting batch from the saved types and names each ball by its index; it sets no
    /// target and fires no callback.
    /// </summary>
    public void CreateLoadBall()
    {
        List<int> tempBallList = GameSave.Instance.SaveBall;
        randomBallList.Clear();
        for (int i = 0; i < tempBallList.Count; i++)
        {
            GameObject tempBall = CreateOneBall();
            tempBall.name = i.ToString();
            tempBall.SetActive(true);
            tempBall.GetComponent<Ball>().BallType = tempBallList[i];
            tempBall.GetComponent<Image>().sprite = GetType(tempBall
                .GetComponent<Ball>().BallType);
            randomBallList.Add(tempBall);
        }
    }

    /// <summary>
    /// Always makes obstacleCount balls. isMoveBall true, passed when MoveBallList finishes, fires
    /// the removal callback; false fires the obstacle callback.
    /// </summary>
    public void CreateBall(bool isMoveBall)
    {
        randomBallList.Clear();
        for (int i = 0; i < GameDefine.obstacleCount; i++)
        {
            GameObject tempBall = CreateOneBall();
            tempBall.SetActive(true);
            tempBall.GetComponent<Ball>().BallType = RandomBallType();
            tempBall.GetComponent<Image>().sprite = GetType(tempBall
                .GetComponent<Ball>().BallType);
            randomBallList.Add(tempBall);
        }

        if (isMoveBall)
        {
            GoRemoveBallByAdd();
        }
        else
        {
            GoAddObstacle();
        }
    }

    /// <summary>
    /// Range with int arguments excludes the upper bound, giving 0 through obstacleTypeCount - 1.
    /// </summary>
    private int RandomBallType()
    {
        return UnityEngine.Random.Range(0, GameDefine.obstacleTypeCount);
    }

    /// <summary>
    /// Rolls again recursively until the result differs from ballType, so obstacleTypeCount must be
    /// at least 2 for the recursion to end.
    /// </summary>
    private int ChangeBallType(int ballType)
    {
        int random = RandomBallType();
        if (ballType == random)
        {
            random = ChangeBallType(ballType);
        }

        return random;
    }

    //根据球球的类型改变图片
    private Sprite GetType(int type)
    {
        // Any type outside 0 to 6 falls back to the first sprite.
        switch (type)
        {
            case 0:
                return ballType[0];
            case 1:
                return ballType[1];
            case 2:
                return ballType[2];
            case 3:
                return ballType[3];
            case 4:
                return ballType[4];
            case 5:
                return ballType[5];
            case 6:
                return ballType[6];
            default:
                return ballType[0];
        }
    }

    //球球开始移到格子
    public void BallToMap()
    {
        // selectBall must already be set; clearing its tween before moving stops any running tween
        // on it.
        isQuit = false;
        StopPause(false);
        PropManager.Instance.SetPauseNode(false);
        selectBall.transform.SetAsLastSibling();
        selectBall.GetComponent<BasicTween>().Clear();
        startTime = Time.time;
        startMoveBall = true;
    }

    /// <summary>
    /// Checkpoint mode, or any difficulty other than 1, walks GridManager.routeList one cell at a
    /// time; otherwise the ball lerps straight to selectGrid. Both branches clear selectBall and
    /// fire goNext on arrival.
    /// </summary>
    private void MoveBall()
    {
        if (startMoveBall)
        {
            if (GameDefine.model == GameModel.Checkpoint ||
                GridManager.Instance.difficultyLevel != 1)
            {
                if (GridManager.Instance.routeList.Count > 0)
                {
                    //通过寻路路径进行线性插值运动
                    if ((Time.time - startTime) * 6 < moveSpeed)
                    {
                        selectBall.transform.position = Vector3.Lerp(
                            selectBall.transform.position,
                            GridManager
                                .Instance
                                .routeList[0]
                                .transform
                                .position,
                            (Time.time - startTime) * 6);
                    }
                    else
                    {
                        // On reaching a cell the ball snaps to it, the cell is removed from the
                        // route and the clock restarts for the next step.
                        selectBall.transform.position =
                            GridManager.Instance.routeList[0].transform.position;
                        GridManager.Instance.routeList.RemoveAt(0);
                        startTime = Time.time;
                        // The recursive call starts the next step in the same frame; once the
                        // route is empty, the recursion takes the finishing branch instead.
                        MoveBall();
                    }
                }
                else
                {
                    selectBall = null;
                    startMoveBall = false;
                    GoNext();
                }
            }
            else
            {
                //简单模式下直接移动至目的地
                if (Time.time - startTime < moveSpeed)
                {
                    selectBall.transform.position = Vector3.Lerp(
                        selectBall.transform.position,
                        GridManager.Instance.selectGrid.transform.position,
                        Time.time - startTime);
                }
                else
                {
                    selectBall.transform.position =
                        GridManager.Instance.selectGrid.transform.position;
                    selectBall = null;
                    startMoveBall = false;
                    GoNext();
                }
            }
        }
    }

    /// <summary>
    /// BallByGrid is filled before the balls move, so randomGridList must hold at least as many
    /// cells as randomBallList has balls.
    /// </summary>
    public void BallListToMap()
    {
        for (int i = 0; i < randomBallList.Count; i++)
        {
            randomBallList[i].transform.parent = transform;
            randomBallList[i].transform.SetAsLastSibling();
            GridManager.Instance.BallByGrid[GridManager
                .Instance.randomGridList[i]] = randomBallList[i];
        }

        startTime = Time.time;
        startMoveBallList = true;
    }

    /// <summary>
    /// When the drop ends, CreateBall(true) fills randomBallList with the next batch and fires the
    /// removal callback.
    /// </summary>
    private void MoveBallList()
    {
        if (startMoveBallList)
        {
            if (Time.time - startTime < moveSpeed)
            {
                for (int i = 0; i < randomBallList.Count; i++)
                {
                    randomBallList[i].transform.position = Vector3.Lerp(
                        randomBallList[i].transform.position,
                        GridManager.Instance.randomGridList[i].transform.position,
                        Time.time - startTime);
                }
            }
            else
            {
                for (int i = 0; i < randomBallList.Count; i++)
                {
                    randomBallList[i].transform.position = GridManager
                        .Instance
                        .randomGridList[i]
                        .transform
                        .position;
                }

                startMoveBallList = false;
                CreateBall(true);
            }
        }
    }

    //球球交换位置
    public void ChangeBallPosition()
    {
        // The two BallByGrid entries are swapped before the animation, so grid lookups already see
        // the new layout while the balls are still moving.
        PropManager.Instance.SetPauseNode(false);
        GridManager.Instance.BallByGrid[GridManager
            .Instance.selectGrid] = changeBall;
        GridManager.Instance.BallByGrid[GridManager
            .Instance.changeGrid] = selectBall;
        selectBall.transform.SetAsLastSibling();
        changeBall.transform.SetAsLastSibling();
        selectBall.GetComponent<BasicTween>().Clear();
        startTime = Time.time;
        startChangeBall = true;
    }

    //球球开始交换
    private void MoveChangeBall()
    {
        // Both balls lerp between the fixed cell positions with t = elapsed × 2, which reaches 1
        // at 0.5 s; the loop runs until elapsed × 1.8 reaches 1 at about 0.56 s, and Vector3.Lerp
        // clamps t so the balls hold at their targets in between.
        if (startChangeBall)
        {
            if ((Time.time - startTime) * 1.8 < 1)
            {
                selectBall.transform.position = Vector3.Lerp(
                    GridManager.Instance.selectGrid.transform.position,
                    GridManager.Instance.changeGrid.transform.position,
                    (Time.time - startTime) * 2);
                changeBall.transform.position = Vector3.Lerp(
                    GridManager.Instance.changeGrid.transform.position,
                    GridManager.Instance.selectGrid.transform.position,
                    (Time.time - startTime) * 2);
            }
            else
            {
                startChangeBall = false;
                selectBall.transform.position = GridManager
                    .Instance
                    .changeGrid
                    .transform
                    .position;
                changeBall.transform.position = GridManager
                    .Instance
                    .selectGrid
                    .transform
                    .position;
                selectBall = null;
                changeBall = null;
                Debug.Log(GameSave.Instance.IsChangePropFree);
                // A free swap spends the flag instead of gold; otherwise changeBallGold is taken
                // from Gold.
                if (GameSave.Instance.IsChangePropFree)
                {
                    GameSave.Instance.IsChangePropFree = false;
                }
                else
                {
                    GameSave.Instance.Gold -= GameDefine.changeBallGold;
                }

                GoNext();
            }
        }
    }
}
