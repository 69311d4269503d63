/*
 * Holds the board: a grid of cell objects built once, a map from each cell to the ball on it (null
 * when empty), and two lists that split the cells into occupied and free. CreateMoveGrid reserves
 * free cells for incoming balls, and RemoveBall gathers long enough same-coloured lines through a
 * cell into a pending list. RemoveBallList or RemoveChangeBallList then send those balls toward
 * the score node and count their arrivals before RemoveEnd picks the next step. That step, and the
 * text and score updates, go out through callbacks handed in by the Set methods. A per-ball score
 * callback adds points and can unlock props, and Save writes the board to GameSave.
 */
using System.Collections.Generic;
using UnityEngine;

///<summary>
///地图管理：格子、格子上的球、消球、计分与存档
///</summary>
internal class GridManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; Instance returns null until this object has woken.
    /// </summary>
    private static GridManager instance;
    //每个消除的球得分
    private const int ballScore = 2;
    //无操作多久后抖动免费金币按键(秒)
    private const float idleShakeTime = 15f;
    //格子模板
    private GameObject grid;
    /// <summary>
    /// Indexed [x, y] with x the column; filled by the first CreatMap call and kept across rounds.
    /// </summary>
    private GameObject[,] gridArray;
    /// <summary>
    /// After CreatMap every cell is a key, with null for an empty cell, so lookups by cell find an
    /// entry.
    /// </summary>
    public Dictionary<GameObject, GameObject> BallByGrid = new Dictionary<GameObject, GameObject>();
    /// <summary>
    /// CreateMoveGrid and RemoveOneBall move cells between these two lists; a cell reserved by
    /// CreateMoveGrid counts as occupied before any ball is mapped to it.
    /// </summary>
    public List<GameObject> OccupyGridList = new List<GameObject>();
    public List<GameObject> NoOccupyGridList = new List<GameObject>();
    //新球要落下的格子
    public List<GameObject> randomGridList = new List<GameObject>();
    //球移动的路径
    public List<RoutingObject> routeList = new List<RoutingObject>();
    //选中球所在的格子
    public GameObject selectGrid;
    //交换道具的第二个格子
    public GameObject changeGrid;
    public int difficultyLevel;
    //开始道具和提示的随机计时
    public bool startShakeTiming;
    /// <summary>
    /// Seconds since RoundInit or the last shake; Update adds to it only while startShakeTiming is
    /// true.
    /// </summary>
    private float idleTime;
    //要消除的格子
    private List<GameObject> removeList = new List<GameObject>();
    /// <summary>
    /// Balls of the current batch still on their way; BallArrive counts it down and runs removeNext
    /// at zero.
    /// </summary>
    private int flyCount;
    /// <summary>
    /// Set from the first batch of a move and OR-ed with the swapped ball's batch, so a removal by
    /// either counts for RemoveEnd.
    /// </summary>
    private bool isRemoved;
    /// <summary>
    /// Stored by RemoveBallList for RemoveEnd, which runs later from an arrival callback.
    /// </summary>
    private GameModel model;
    private int checkpointScore;
    /// <summary>
    /// What runs once the whole batch lands: RemoveNext after the first batch, RemoveEnd after the
    /// swapped ball's batch.
    /// </summary>
    private GameEvent removeNext;
    private Transform scoreNode;

    /// <summary>
    /// Set by SetEvent; RemoveNext and RemoveEnd call these without a null check, so SetEvent must
    /// run before any removal finishes.
    /// </summary>
    private GameEvent onAddObstacle;
    private GameEvent onMoveBall;
    private GameEvent<bool> onGameOver;
    private GameEvent onRemoveChangeBall;
    private GameEvent<int> onUpdateScore;
    private GameEvent onMapEmpty;
    private GameEvent<string> onShowText;
    private GameEvent onHideText;
    private GameEvent onHelpTips;
    private GameEvent onHelpTipsClose;
    private GameEvent onFreeGoldShake;

    public static GridManager Instance
    {
        get { return instance; }
    }

    private void Awake()
    {
        instance = this;
        // The child named Grid is the template copied for every cell.
        grid = transform.Find("Grid").gameObject;
    }

    private void Update()
    {
        if (startShakeTiming)
        {
            // Example: with no RoundInit for just over 15 seconds, the shake fires once and
            // counting starts again from zero.
            idleTime += Time.deltaTime;
            if (idleTime > idleShakeTime)
            {
                idleTime = 0;
                if (onFreeGoldShake != null)
                {
                    onFreeGoldShake();
                }
            }
        }
    }

    public void SetEvent(GameEvent addObstacle, GameEvent moveBall, GameEvent<bool> gameOver, GameEvent removeChangeBall)
    {
        onAddObstacle = addObstacle;
        onMoveBall = moveBall;
        onGameOver = gameOver;
        onRemoveChangeBall = removeChangeBall;
    }

    public void SetMapEmpty(GameEvent mapEmpty, GameEvent<string> showText, GameEvent hideText, GameEvent helpTips, GameEvent helpTipsClose)
    {
        onMapEmpty = mapEmpty;
        onShowText = showText;
        onHideText = hideText;
        onHelpTips = helpTips;
        onHelpTipsClose = helpTipsClose;
    }

    public void SetFreeGoldShake(GameEvent freeGoldShake, int level)
    {
        onFreeGoldShake = freeGoldShake;
        // Stores the level alongside the shake callback.
        difficultyLevel = level;
    }

    public void SetUpdateScore(GameEvent<int> updateScore)
    {
        onUpdateScore = updateScore;
    }

    public void SetScoreNode(Transform node)
    {
        scoreNode = node;
    }

    /// <summary>
    /// This and the other Go methods forward to their callbacks and do nothing until the matching
    /// Set method has supplied one.
    /// </summary>
    public void GoUpdateScore(int score)
    {
        if (onUpdateScore != null)
        {
            onUpdateScore(score);
        }
    }

    //更新分数显示
    public void UpdateScoreText(int score)
    {
        GoUpdateScore(score);
    }

    public void GoMapEmpty()
    {
        if (onMapEmpty != null)
        {
            onMapEmpty();
        }
    }

    public void GoShowText(string text)
    {
        if (onShowText != null)
        {
            onShowText(text);
        }
    }

    public void GoHideText()
    {
        if (onHideText != null)
        {
            onHideText();
        }
    }

    public void GoHelpTips()
    {
        if (onHelpTips != null)
        {
            onHelpTips();
        }
    }

    public void GoHelpTipsClose()
    {
        if (onHelpTipsClose != null)
        {
            onHelpTipsClose();
        }
    }

    //一局开始时重置
    public void Init()
    {
        // Also clears the reserved cells and pending removals, which RoundInit keeps between
        // moves.
        RoundInit();
        randomGridList.Clear();
        removeList.Clear();
    }

    //每次移动前重置
    public void RoundInit()
    {
        selectGrid = null;
        changeGrid = null;
        routeList.Clear();
        // Each move restarts the idle timer for the shake.
        idleTime = 0;
    }

    //生成9x9格子(只生成一次)，所有格子置空
    public void CreatMap()
    {
        if (gridArray == null)
        {
            // Sized [columns, rows]; a cell's name gives x then y, such as 3_5 for column 3, row
            // 5.
            gridArray = new GameObject[GameDefine.mapColumnCount, GameDefine.mapRowCount];
            for (int y = 0; y < GameDefine.mapRowCount; y++)
            {
                for (int x = 0; x < GameDefine.mapColumnCount; x++)
                {
                    // Each copy is parented under this object and activated; the template itself
                    // is left as it is.
                    GameObject tempGrid = Instantiate(grid, transform);
                    tempGrid.name = x + "_" + y;
                    tempGrid.GetComponent<Grid>().x = x;
                    tempGrid.GetComponent<Grid>().y = y;
                    tempGrid.SetActive(true);
                    gridArray[x, y] = tempGrid;
                }
            }
        }
        BallByGrid.Clear();
        OccupyGridList.Clear();
        NoOccupyGridList.Clear();
        // All columns*rows cells start free, listed in the array's enumeration order.
        foreach (GameObject tempGrid in gridArray)
        {
            BallByGrid[tempGrid] = null;
            NoOccupyGridList.Add(tempGrid);
        }
    }

    public GameObject GetGridArray(int x, int y)
    {
        // Unlike IsColor, no bounds check: coordinates off the board throw.
        return gridArray[x, y];
    }

    //寻路地图：空格子不为null
    public RoutingObject[,] GetMoveMap()
    {
        // Only free cells are filled, so occupied cells stay null and act as walls; Routing seeds
        // the start itself, so the start need not be in this map.
        RoutingObject[,] map = new RoutingObject[GameDefine.mapColumnCount, GameDefine.mapRowCount];
        foreach (GameObject tempGrid in NoOccupyGridList)
        {
            RoutingObject routingObject = tempGrid.GetComponent<RoutingObject>();
            map[routingObject.x, routingObject.y] = routingObject;
        }
        return map;
    }

    //随机选出新球要落下的空格子
    public void CreateMoveGrid()
    {
        randomGridList.Clear();
        // Needs at least obstacleCount free cells; each pick leaves the free list at once, so all
        // picks are distinct cells.
        for (int i = 0; i < GameDefine.obstacleCount; i++)
        {
            // The integer Random.Range excludes the upper bound, so the index is always within the
            // list.
            GameObject tempGrid = NoOccupyGridList[Random.Range(0, NoOccupyGridList.Count)];
            randomGridList.Add(tempGrid);
            NoOccupyGridList.Remove(tempGrid);
            // Counted as occupied straight away, so the free count RemoveEnd compares already
            // excludes cells still waiting for a ball.
            OccupyGridList.Add(tempGrid);
        }
    }

    //收集经过(x,y)的横、竖、两条斜线上达到消除数量的同色球
    public void RemoveBall(int x, int y, int color)
    {
        // Row, column and the two diagonals; each line is walked both ways from (x, y).
        int[,] direction = { { 1, 0 }, { 0, 1 }, { 1, 1 }, { 1, -1 } };
        for (int d = 0; d < 4; d++)
        {
            int dx = direction[d, 0];
            int dy = direction[d, 1];
            List<GameObject> line = new List<GameObject>();
            // The forward walk starts at 0 and includes (x, y); the backward walk starts at 1 so
            // that cell is not added twice. Example: one colour on x-2..x+2 of a row gives 3
            // forward and 2 backward, 5 in the line.
            for (int i = 0; IsColor(x + i * dx, y + i * dy, color); i++)
            {
                line.Add(gridArray[x + i * dx, y + i * dy]);
            }
            for (int i = 1; IsColor(x - i * dx, y - i * dy, color); i++)
            {
                line.Add(gridArray[x - i * dx, y - i * dy]);
            }
            // Lines below the count are dropped; a cell shared by two kept lines, such as the
            // crossing cell, enters removeList once, and the list builds up over calls until
            // FlyBall clears it.
            if (line.Count >= GameDefine.removeBallCount)
            {
                foreach (GameObject tempGrid in line)
                {
                    if (!removeList.Contains(tempGrid))
                    {
                        removeList.Add(tempGrid);
                    }
                }
            }
        }
    }

    private bool IsColor(int x, int y, int color)
    {
        // Off-board and empty cells both end a walk, so lines stop at the edge or at the first
        // gap.
        if (x < 0 || y < 0 || x >= GameDefine.mapColumnCount || y >= GameDefine.mapRowCount)
        {
            return false;
        }
        GameObject ball = BallByGrid[gridArray[x, y]];
        return ball != null && ball.GetComponent<Ball>().BallType == color;
    }

    public void RemoveBallList(GameModel gameModel, int score)
    {
        model = gameModel;
        checkpointScore = score;
        // Resets the removal flag from this batch alone; RemoveChangeBallList only adds to it
        // afterwards.
        isRemoved = removeList.Count > 0;
        // RemoveNext runs after the last ball of the batch arrives, or at once if nothing is
        // pending.
        FlyBall(new GameEvent(RemoveNext));
    }

    //交换的第二个球消除
    public void RemoveChangeBallList(GameModel gameModel, int score)
    {
        // Cleared first so RemoveNext does not pick the second ball again; RemoveEnd still uses
        // the mode and target score stored by the earlier RemoveBallList call.
        changeGrid = null;
        isRemoved |= removeList.Count > 0;
        FlyBall(new GameEvent(RemoveEnd));
    }

    //要消除的球飞向分数节点，全部到达后继续
    private void FlyBall(GameEvent next)
    {
        // Count and continuation are set before any ball starts moving, so each arrival counts
        // against this batch.
        flyCount = removeList.Count;
        removeNext = next;
        if (flyCount == 0)
        {
            // An empty batch continues synchronously, inside the caller's call.
            next();
            return;
        }
        foreach (GameObject tempGrid in removeList)
        {
            // Each pending cell must still hold a ball.
            Ball ball = BallByGrid[tempGrid].GetComponent<Ball>();
            ball.position_End = scoreNode;
            ball.isLastBall = true;
            ball.SetAddScore(new GameEvent(AddScore));
            ball.SetRemoveGoNext(new GameEvent(BallArrive));
            // Each ball heads for scoreNode carrying the per-ball score callback and the arrival
            // callback.
            ball.StartMove(tempGrid);
        }
        // Cleared once every ball has been started, so the next RemoveBall call starts a fresh
        // batch.
        removeList.Clear();
    }

    private void BallArrive()
    {
        // Example: in a batch of 5, only the fifth arrival runs removeNext.
        flyCount--;
        if (flyCount == 0)
        {
            removeNext();
        }
    }

    private void RemoveNext()
    {
        //交换道具：再检查第二个球
        if (changeGrid != null && BallByGrid[changeGrid] != null)
        {
            onRemoveChangeBall();
        }
        else
        {
            RemoveEnd();
        }
    }

    private void RemoveEnd()
    {
        // Checks run in order and the first match wins: checkpoint target reached; new obstacles
        // when nothing was removed and IsMoveRemove is set, or the board is empty; defeat when
        // nothing was removed and free cells are at or below gameOverGridCount; otherwise another
        // move. So a move that removed balls never ends in defeat.
        if (model == GameModel.Checkpoint && GameSave.Instance.Score >= checkpointScore)
        {
            onGameOver(true);
        }
        else if ((!isRemoved && BallManager.Instance.IsMoveRemove) || OccupyGridList.Count == 0)
        {
            onAddObstacle();
        }
        else if (!isRemoved && NoOccupyGridList.Count <= GameDefine.gameOverGridCount)
        {
            onGameOver(false);
        }
        else
        {
            onMoveBall();
        }
    }

    private void AddScore()
    {
        int lastScore = GameSave.Instance.Score;
        // Each arriving ball adds 2, capped at GameDefine.intMax; for example 48 becomes 50.
        GameSave.Instance.Score = Mathf.Min(lastScore + ballScore, GameDefine.intMax);
        UpdateScoreText(GameSave.Instance.Score);
        //达到分数解锁道具
        if (IsReach(lastScore, GameDefine.ballUnlockScore))
        {
            GetUnlockProp().UnlockBall();
        }
        if (IsReach(lastScore, GameDefine.changeUnlockScore))
        {
            GetUnlockProp().UnlockChange();
        }
        if (IsReach(lastScore, GameDefine.ballTypeUnlockScore))
        {
            GetUnlockProp().UnlockBallType();
        }
    }

    private bool IsReach(int lastScore, int unlockScore)
    {
        // True only on the step that crosses the threshold: with 50, going from 48 to 50 unlocks,
        // 50 to 52 does not, and a score already above it never fires.
        return lastScore < unlockScore && GameSave.Instance.Score >= unlockScore;
    }

    private UI_UnlockProp GetUnlockProp()
    {
        return (UI_UnlockProp)UIManager.Instance.GetUI("UI_UnlockProp", true);
    }

    //移除格子上的球，球放回丢弃集合
    public void RemoveOneBall(GameObject tempGrid)
    {
        // The cell must hold a ball; if it is the selected one, the selection is dropped too.
        GameObject ball = BallByGrid[tempGrid];
        if (ball == BallManager.Instance.selectBall)
        {
            BallManager.Instance.selectBall = null;
            selectGrid = null;
        }
        // Its tween is stopped before hiding, then the ball moves from the used list to the
        // discard list.
        ball.GetComponent<BasicTween>().Clear();
        ball.SetActive(false);
        BallManager.Instance.UseBallList.Remove(ball);
        BallManager.Instance.DiscardBallList.Add(ball);
        // The reverse of CreateMoveGrid's bookkeeping: cleared in the map and moved back to the
        // free list.
        BallByGrid[tempGrid] = null;
        OccupyGridList.Remove(tempGrid);
        NoOccupyGridList.Add(tempGrid);
    }

    //关闭球的缩放提示
    public void BallTweenScaleClose()
    {
        foreach (GameObject tempGrid in OccupyGridList)
        {
            // An occupied cell may still lack a ball after CreateMoveGrid reserved it, hence the
            // null check.
            if (BallByGrid[tempGrid] != null)
            {
                BallByGrid[tempGrid].GetComponent<BasicTween>().Clear();
            }
        }
    }

    //经典模式存档
    public void Save(int level)
    {
        List<int> map = new List<int>();
        // Row by row with x fastest, so index = y * mapColumnCount + x; with 9 columns, cell (2,
        // 1) lands at 11, and -1 marks an empty cell.
        for (int y = 0; y < GameDefine.mapRowCount; y++)
        {
            for (int x = 0; x < GameDefine.mapColumnCount; x++)
            {
                GameObject ball = BallByGrid[gridArray[x, y]];
                map.Add(ball == null ? -1 : ball.GetComponent<Ball>().BallType);
            }
        }
        List<int> balls = new List<int>();
        // Upcoming balls are stored by type in randomBallList order.
        foreach (GameObject ball in BallManager.Instance.randomBallList)
        {
            balls.Add(ball.GetComponent<Ball>().BallType);
        }
        GameSave.Instance.SaveMap = map;
        GameSave.Instance.SaveBall = balls;
        GameSave.Instance.SaveScore = GameSave.Instance.Score;
        GameSave.Instance.SaveLevel = level;
    }
}
