/*
 * Shows the end-of-round panel with the current and best score from GameSave, in one of three
 * modes: the best-score Over view, Win or Lose. The lobby and restart buttons are passed on to
 * callbacks given through SetEvent. Awake finds every child by a fixed path under BG and wires the
 * buttons, so the prefab hierarchy must match those paths. Each callback is cleared after it runs,
 * so it fires at most once per SetEvent call, and the owner must call SetEvent again before the
 * panel is used for another round.
 */
using UnityEngine;
using UnityEngine.UI;
class UI_GameOver : AUIBase
{
    private GameEvent onGoLobby;
    private GameEvent onRestart;

    private Button goBackBtn;
    private Button reStartBtn;
    private Button rankingBtn;

    private Text title;    
    private Text highScore;
    private Text score;
    private GameObject lightStar;
    private GameObject darkStar;
    public GameObject Win;
    private GameObject Loser;
    private GameObject Over;

    private Button Loser_xia;
    private Button Win_xia;
    public void SetEvent(GameEvent goLobby, GameEvent goRestart)
    {
        onGoLobby = goLobby;
        onRestart = goRestart;
    }

    /// <summary>
    /// 返回大厅
    /// </summary>
    private void GoLobby()
    {
        // Without a prior SetEvent, or after the callback has already run once, the button does
        // nothing: both this panel and UI_Game stay open.
        if (onGoLobby != null)
        {
            onGoLobby.Invoke();
            onGoLobby = null;
            gameObject.SetActive(false);
            // Hides this panel and also closes UI_Game through UIManager, so going back to the
            // lobby takes down the game screen as well.
            UIManager.Instance.CloseUI("UI_Game");
        }
    }

    /// <summary>
    /// 重新开始游戏
    /// </summary>
    private void GoRestart()
    {
        // Calls the Java method showChap on the current Android activity through the Android Java
        // bridge, so this path needs the Android player.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

        jo.Call("showChap");

        // Unlike GoLobby, this does not hide the panel; it only runs the restart callback, at most
        // once.
        if (onRestart != null)
        {
            onRestart.Invoke();
            onRestart = null;
        }
    }

    private void Awake()
    {
        highScore = transform.Find("BG/HighScore").GetComponent<Text>();
        score = transform.Find("BG/Score").GetComponent<Text>();
        lightStar = transform.Find("BG/LightStar").gameObject;
        darkStar = transform.Find("BG/DarkStar").gameObject;

        goBackBtn = transform.Find("BG/GoBackBtn").GetComponent<Button>();
        goBackBtn.onClick.AddListener(GoLobby);

        reStartBtn = transform.Find("BG/RestartBtn").GetComponent<Button>();
        reStartBtn.onClick.AddListener(GoRestart);

        rankingBtn = transform.Find("BG/RankingBtn").GetComponent<Button>();
        rankingBtn.onClick.AddListener(ShowRanking);

        Win = transform.Find("BG/Win").gameObject;
        Over = transform.Find("BG/Over").gameObject;
        Loser = transform.Find("BG/Loser").gameObject;

        Loser_xia = transform.Find("BG/Loser/Level").GetComponent<Button>();
        Loser_xia.onClick.AddListener(Loser_Level);

        Win_xia = transform.Find("BG/Win/Level").GetComponent<Button>();
        Win_xia.onClick.AddListener(Win_Level);
    }


    /// <summary>
    ///  显示最高分
    /// </summary>
    public void ShowHighScore()
    {
        // Raises the stored best to the round score before SetScore reads it, so the best shown is
        // never below the score: Score 120 against HighScore 100 stores and shows 120 for both.
        if (GameSave.Instance.Score > GameSave.Instance.HighScore)
        {
            GameSave.Instance.HighScore = GameSave.Instance.Score;
        }

        SetScore();
        highScore.gameObject.SetActive(true);
        // Each Show method turns on exactly one of the Win, Over and Loser groups; this one shows
        // Over.
        Win.SetActive(false);
        Over.SetActive(true);
        Loser.SetActive(false);
    }


    /// <summary>
    ///  显示胜利
    /// </summary>
    public void ShowWin()
    {
        SetScore();
        // Win and Lose hide the best-score text and leave HighScore untouched, so only
        // ShowHighScore records a new best.
        highScore.gameObject.SetActive(false);

        Win.SetActive(true);
        Over.SetActive(false);
        Loser.SetActive(false);
    }


    /// <summary>
    ///  显示失败
    /// </summary>
    public void ShowLose()
    {
        SetScore();
        highScore.gameObject.SetActive(false);

        Win.SetActive(false);
        Over.SetActive(false);
        Loser.SetActive(true);
    }
    private void ShowRanking()
    {

    }

    /// <summary>
    ///  设置分数
    /// </summary>
    private void SetScore()
    {
        // Adding the ints to an empty string turns them into their decimal text.
        highScore.text = string.Empty + GameSave.Instance.HighScore;
        score.text = string.Empty + GameSave.Instance.Score;
    }

    /// <summary>
    /// 上传分数
    /// </summary>
    private void UploadScore(bool flag)
    {
    }

    public void Loser_Level()
    {

    }

    public void Win_Level()
    {

    }
    private void Update()
    {
        // Moving the panel to the last sibling every frame keeps it drawn above any UI added later
        // under the same parent.
        transform.SetAsLastSibling();
    }
}
