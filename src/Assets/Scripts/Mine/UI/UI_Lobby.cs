/*
 * Drives the lobby screen: Awake finds each button under fixed child paths and wires it to a
 * handler, and OnEnable refreshes the gold label from GameSave each time the panel is shown. The
 * two mode buttons fire callbacks supplied through SetEvent, while the shop and help buttons open
 * other panels through UIManager. The free-gold button goes through a rewarded video ad and adds
 * gold only when the ad reports success. SetEvent must be called again before a mode button works
 * a second time, because each callback is cleared after it runs.
 */
using UnityEngine;
using UnityEngine.UI;
class UI_Lobby : AUIBase
{
    public GameEvent onClassic;
    public GameEvent onCheckpoint;

    private Button classicBtn;
    private Button checkpointBtn;
    private Button rankingBtn;
    private Button shopBtn;
    private Button helpBtn;
    private Button freeGoldBtn;
    private Button goldBtn;
    private Text goldText;

    /// <summary>
    /// 检测登陆按钮
    /// </summary>
    private Button checkLogin;
    /// <summary>
    /// Stores the callbacks for the two mode buttons; passing null leaves that button doing nothing
    /// until it is set again.
    /// </summary>
    public void SetEvent( GameEvent classic, GameEvent checkpoint)
    {
        onClassic = classic;
        onCheckpoint = checkpoint;
    }
    
    private void Awake()
    {
        classicBtn = transform.Find("BG/ClassicBtn").GetComponent<Button>();
        classicBtn.onClick.AddListener(Classic);

        checkpointBtn = transform.Find("BG/CheckpointBtn").GetComponent<Button>();
        checkpointBtn.onClick.AddListener(Checkpoint);

        rankingBtn = transform.Find("BG/RankingBtn").GetComponent<Button>();
        rankingBtn.onClick.AddListener(ShowRanking);

        shopBtn = transform.Find("BG/ShopBtn").GetComponent<Button>();
        shopBtn.onClick.AddListener(ShowShop);

        helpBtn = transform.Find("BG/HelpBtn").GetComponent<Button>();
        helpBtn.onClick.AddListener(ShowHelp);

        // The button on the gold display opens the same shop as shopBtn.
        goldBtn = transform.Find("BG/Gold/GoldBtn").GetComponent<Button>();
        goldBtn.onClick.AddListener(ShowShop);

        freeGoldBtn = transform.Find("BG/FreeGoldBtn").GetComponent<Button>();
        freeGoldBtn.onClick.AddListener(FreeGold);

        goldText = transform.Find("BG/Gold/GoldValue/Text").GetComponent<Text>();

        // The login button is wired here but hidden at startup.
        checkLogin = transform.Find("CheckLogin").GetComponent<Button>();
        checkLogin.onClick.AddListener(Login);
        checkLogin.gameObject.SetActive(false);
    }

    private void OnEnable()
    {
            // OnEnable runs after Awake on first activation, so goldText is already assigned when
            // this runs.
            UpdateGoldText();
    }
    private void Classic()
    {
        if (onClassic != null)
        {
            onClassic.Invoke();
            // Clearing the callback after invoking it makes each SetEvent good for one press, so a
            // second tap does nothing until the callback is set again.
            onClassic = null;
        }
    }

    private void Checkpoint()
    {
        if (onCheckpoint != null)
        {
            onCheckpoint.Invoke();
            onCheckpoint = null;
        }
    }

    /// <summary>
    /// 显示排行榜
    /// </summary>
    private void ShowRanking()
    {

    }

    private void ShowShop()
    {
        // Passing true moves the shop to the top of the panel order; it is marked as opened from
        // the lobby, and UpdateGoldText is handed to it through SetEvent.
        UI_Shop ui = (UI_Shop)UIManager.Instance.GetUI("UI_Shop", true);
        ui.isGameUI = false;
        ui.SetEvent(UpdateGoldText);
    }
    /// <summary>
    /// 显示帮助界面
    /// </summary>
    private void ShowHelp()
    {
        UI_Help ui = (UI_Help)UIManager.Instance.GetUI("UI_Help", true);
        ui.isGameUI = false;
    }

    /// <summary>
    /// 免费获取金币
    /// </summary>
    private void FreeGold()
    {
        // The ad SDK calls RewardGold with a flag saying whether the video succeeded.
        AndroidSDK.Instance.CAll_ShowVideoAd(RewardGold);
    }

    private void RewardGold(bool flag)
    {
        if(flag)
        {
            // Each successful ad adds 5 gold, so 12 becomes 17, and the label is redrawn at once.
            GameSave.Instance.Gold += 5;
            UpdateGoldText();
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
    private void UpdateGoldText()
    {
        goldText.text = GameSave.Instance.Gold.ToString();
    }

    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.Space))
        {
            PlayerPrefs.DeleteAll();
        }
    }
    /// <summary>
    /// 登陆
    /// </summary>
    private void Login()
    {
    }

    /// <summary>
    ///  登陆成功
    /// </summary>
    public void LoginSuccess()
    {
    }
}
