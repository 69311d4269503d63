/*
 * Pause panel for a running round. Continue hides the panel and brings the banner back; restart
 * and lobby run the callbacks from SetEvent; save-and-exit stores the Classic board before
 * leaving. SetInfo writes the save button label found in Awake, so it must run after Awake, and it
 * picks that label from the game mode. Each callback is cleared after its first run, so SetEvent
 * has to be called again for each pause. The gold button plays a rewarded video and adds 5 gold
 * when it succeeds.
 */
using UnityEngine;
using UnityEngine.UI;
class UI_Pause : AUIBase
{
    private GameEvent onRestart;
    private GameEvent onGoLobby;
    private GameEvent onCloseGame;
    private GameModel model;
    private int difficultyLevel;

    private Button continueBtn;
    private Button restartBtn;
    private Button saveBtn;
    private Button goldBtn;
    private Button rankingBtn;
    private Button starRate;


    private Text saveBtnText;
    private Text score;
    public void SetEvent(GameEvent restart, GameEvent goLobby, GameEvent closeUI)
    {
        onRestart = restart;
        onGoLobby = goLobby;
        onCloseGame = closeUI;
    }

    public void SetInfo(GameModel gameModel,int level)
    {
        model = gameModel;
        difficultyLevel = level;
        ShowBtnTextByModel();
    }

    private void Restart()
    {
        // With no pending callback the button does nothing and the panel stays open.
        if (onRestart!=null)
        {
            onRestart.Invoke();
            onRestart = null;
            // Also closes UI_Help when UIManager reports it open, so leaving the pause panel
            // leaves no help panel behind.
            IsOpenHelp();
            gameObject.SetActive(false);
        }
    }

    private void GoLobby()
    {
        if (onGoLobby!=null)
        {
            onGoLobby.Invoke();
            onGoLobby = null;
            IsOpenHelp();
            gameObject.SetActive(false); 
        }
    }

    private void CloseGame()
    {
        if(onCloseGame != null)
        {
            onCloseGame.Invoke();
            onCloseGame = null;
        }
    }

    private void Awake()
    {
        continueBtn = transform.Find("BG/ContinueBtn").GetComponent<Button>();
        continueBtn.onClick.AddListener(Continue);

        restartBtn = transform.Find("BG/RestartBtn").GetComponent<Button>();
        restartBtn.onClick.AddListener(Restart);

        saveBtn = transform.Find("BG/SaveBtn").GetComponent<Button>();
        saveBtn.onClick.AddListener(Save);

        goldBtn = transform.Find("BG/GoldBtn").GetComponent<Button>();
        goldBtn.onClick.AddListener(FreeGold);

        rankingBtn = transform.Find("BG/RankingBtn").GetComponent<Button>();
        rankingBtn.onClick.AddListener(ShowRanking);

        starRate = transform.Find("BG/RateBtn").GetComponent<Button>();
        starRate.onClick.AddListener(StarRate);

        saveBtnText = saveBtn.transform.Find("Text").GetComponent<Text>();
        score = transform.Find("BG/Score").GetComponent<Text>();
    }

    private void OnEnable()
    {
        Debug.Log("IOS-123456789");
        Debug.Log("暂停中-banner-false-Interstital-true");
        AndroidSDK.Instance.CAll_DestroyBannerAd();
        AndroidSDK.Instance.CAll_ShowInterstitialAd(null);
        // The Score text is filled with the stored best score, not the score of the current round.
        score.text = GameSave.Instance.HighScore.ToString();
    }

        private void Continue()
    {
        Debug.Log("IOS-123456789");
       Debug.Log("暂停中-banner-true");
        // Calls showChap on the current Android activity, as UI_GameOver does on restart, then
        // restores the banner.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

        jo.Call("showChap");
        AndroidSDK.Instance.CAll_ShowBannerAd();
        gameObject.SetActive(false);
    }

    private void Save()
    {
       AndroidSDK.Instance.CAll_DestroyBannerAd();
        // Clears the isBanner flag on UI_Game right after the banner is destroyed on the line
        // above.
        UIManager.Instance.GetUI("UI_Game").GetComponent<UI_Game>().isBanner = false;
        // Only Classic mode writes the board for difficultyLevel; Checkpoint mode just leaves,
        // which matches the button label chosen in ShowBtnTextByModel.
        if (model == GameModel.Classic)
        {
            GridManager.Instance.Save(difficultyLevel);
        }
        // The lobby callback runs first, then the close-game callback; each runs at most once per
        // SetEvent.
        GoLobby();
        CloseGame();
    }

    /// <summary>
    /// 显示排行榜
    /// </summary>
    private void ShowRanking()
    {

    }

    /// <summary>
    /// 星星评价
    /// </summary>
    private void StarRate()
    {
        Debug.Log("星星评价");
    }

    /// <summary>
    /// 免费获取金币
    /// </summary>
    private void FreeGold()
    {
        AndroidSDK.Instance.CAll_ShowVideoAd(RewardGold);
    }

    private void RewardGold(bool flag)
    {
        if (flag)
        {
            // On success the player gets 5 gold and the game resumes as if Continue had been
            // pressed; on failure the panel stays open.
            GameSave.Instance.Gold += 5;
            Continue();
        }
        else
        {
            Debug.Log("视频播放失败");
        }
    }
    private void VideoPass()
    {
        Debug.Log("视频跳过");
    }
    private void ShowBtnTextByModel()
    {
        // Classic labels the button save-and-exit and Checkpoint labels it exit only; any other
        // mode keeps the label the prefab already has.
        switch (model)
        {
            case GameModel.Classic:
                saveBtnText.text = "存档退出";
                break;
            case GameModel.Checkpoint:
                saveBtnText.text = "退出";
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 是否打开帮助界面
    /// </summary>
    private void IsOpenHelp()
    {
        if(UIManager.Instance.IsOpend("UI_Help"))
        {
            UIManager.Instance.CloseUI("UI_Help");
        }
    }
}
