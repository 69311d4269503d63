/*
 * Help panel that removes the banner ad and requests an interstitial each time it opens, and marks
 * one of three difficulty texts in red. When it was opened from the game screen (isGameUI),
 * closing it brings the banner back. All ad calls go through the AndroidSDK singleton.
 */
using UnityEngine;
using UnityEngine.UI;
class UI_Help : AUIBase
{
    public bool isGameUI;
    public Text  text;
    public Text PrimaryText;
    public Text IntermediateText;
    public Text SeniorText;
    public Text PropText;
    private Button close;

    /// <summary>
    /// Dark grey, 50 of 255 on each channel, used for every difficulty text that is not
    /// highlighted.
    /// </summary>
    private Color textColor = new Color (50f / 255f, 50f / 255f, 50f / 255f);
    /// <summary>
    /// Takes the smaller of the two ratios to a 1080x1920 reference; a 720x1280 screen gives 0.667.
    /// </summary>
    private float fitsize = Mathf.Min(Screen.width / 1080f, Screen.height / 1920f);
    private void Awake()
    {
        close = transform.Find("BG/GoBack").GetComponent<Button>();
        close.onClick.AddListener(CloseUI);
        Init();
    }

    /// <summary>
    /// Runs on every showing, not only the first, so each opening removes the banner and asks for
    /// an interstitial.
    /// </summary>
    private void OnEnable()
    {
        Debug.Log("IOS-123456789");
        Debug.Log("帮助界面-banner-false-InterstitialAd-true");
        AndroidSDK.Instance.CAll_DestroyBannerAd();
        AndroidSDK.Instance.CAll_ShowInterstitialAd(null);
    }

    private void Init()
    {
    }

    public void UpdateTextColor(int level)
    {
        // Levels 1, 2 and 3 turn the matching text red and reset the other two to grey; any other
        // value leaves all three colours as they were.
        switch (level)
        {
            case 1:
                PrimaryText.color = Color.red;
                IntermediateText.color = textColor;
                SeniorText.color = textColor;
                break;
            case 2:
                PrimaryText.color = textColor;
                IntermediateText.color = Color.red;
                SeniorText.color = textColor;
                break;
            case 3:
                PrimaryText.color = textColor;
                IntermediateText.color = textColor;
                SeniorText.color = Color.red;
                break;
            default:
                break;
        }
    }

    public void InitClolor()
    {
        PrimaryText.color = textColor;
        IntermediateText.color = textColor;
        SeniorText.color = textColor;
    }

    private void CloseUI()
    {
        // Only openings from the game screen restore the banner; in every other case closing just
        // hides the panel.
        if (isGameUI) 
        {
            Debug.Log("IOS-123456789");
            Debug.Log("帮助界面--banner-true");
            AndroidSDK.Instance.CAll_ShowBannerAd();
        }
        gameObject.SetActive(false);
    }
}
