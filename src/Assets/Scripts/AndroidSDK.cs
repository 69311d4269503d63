/*
 * Connects the game to its Android host activity and to a ZYTools component. Most public methods
 * fetch the current activity through UnityPlayer and call a named Java method on it. The
 * string-argument handlers (PayCallBack, OnInterstitialAdClick, OnVideoAdCallBack, VideoInitSucc,
 * BannerSuccessShow) take results in which "1" means success. Awake sets the static instance,
 * records the first launch time and subscribes to ZYTools parameter and rate events, and GetParam
 * then overwrites the static switches and texts that gate banners, interstitials, videos and rate
 * prompts. Run time, the countdown, the first start time and the rated flag are kept in
 * PlayerPrefs through static properties that need the instance set first.
 */
using UnityEngine;
using UnityEngine.Events;


/// <summary>
/// Awake falls back to GetComponent when zyTools is unassigned, and this attribute makes sure that
/// component exists on the same GameObject.
/// </summary>
[RequireComponent(typeof(ZYTools))]
public class AndroidSDK : MonoBehaviour
{
    //单例脚本
    private static AndroidSDK _instance;

    public ZYTools zyTools;
    /// <summary>
    /// Passed to zyTools.Init with platform "android" and an empty third argument.
    /// </summary>
    public string zyKey;
    //用于支付
    public AndroidSDKGameEvent<string> PayEvent;
    /// <summary>
    /// Set by CAll_ShowInterstitialAd and fired at most once by OnInterstitialAdClick, which then
    /// clears it.
    /// </summary>
    public AndroidSDKGameEvent<bool> onAdByCallBack;
    /// <summary>
    /// Set by CAll_ShowVideoAd and fired at most once by OnVideoAdCallBack, which then clears it.
    /// </summary>
    public AndroidSDKGameEvent<bool> onVideoAdCallBack;
    /// <summary>
    /// Set by Rate and fired by RateSuccess, which also marks the game as rated.
    /// </summary>
    public AndroidSDKGameEvent<bool> onRateSuccess;
 
    //游戏启动时间
    private System.DateTime start;

    //RateUs
    public static string RateTitleCN = "玩的开心吗？";
    /// <summary>
    /// Rate uses these Chinese texts, together with the title above, when IsTranslate is true.
    /// GetParam replaces each one with a non-empty online value.
    /// </summary>
    public static string RateTextCN = "给我们一个评价吧，祝你好运！\n";
    public static string RateYesButCN = "现在就去";
    public static string RateNoButCN = "以后再说";
    public static string RateSuccButCN = "感谢您的评价";

    public static string RateTitleEN = "RATE US！";
    public static string RateTextEN = "Please give us a review.And good luck！\n";
    public static string RateYesButEN = "GO";
    public static string RateNoButEN = "No";
    public static string RateSuccButEN = "Thank you for your comment.";

    /// <summary>
    /// Online switches are kept as the raw strings GetParam received. TIME_INTERVAL is the minutes
    /// since first launch before a rate prompt may show, and RateNumber caps rateCountOnDay. BANNER
    /// and VIDEO enable native calls only when "1", TIME_RANGE holds hour windows for
    /// JudgeTimeRange, and InterstitialNumber drives InterstitialIfShow.
    /// </summary>
    public static string TIME_INTERVAL = "30";
    public static string RateNumber = "3";
    public static string BANNER = "0";
    public static string INTERSTITIAL = "0";
    public static string VIDEO = "0";
    public static string TIME_RANGE = "0-24";
    public static string InterstitialNumber = "-1";

    public AndroidSDKGameEvent AddParamCallBack;

    //游戏场次
    public static int TheGameSession;

    //视频广告加载状态
    [System.NonSerialized]
    public bool videoLoadAd = false;
    //倒计时是否开始
    [System.NonSerialized]
    public bool if_timing = false;
    //每次更新时间
    private float nexttime = 0;
    /// <summary>
    /// Countdown length in seconds, restored when the countdown ends or when nothing is saved under
    /// "timing".
    /// </summary>
    [System.NonSerialized]
    public int starttime;//倒计时开始时间
    /// <summary>
    /// Seconds left in the countdown: decremented by Update_ThreeMinutes, formatted by ShowTime and
    /// saved by SetTiming.
    /// </summary>
    private int timing;//倒计时计数
    /// <summary>
    /// Backing field for FirstStartTime, holding the DateTime.Now.ToString text of the first
    /// launch.
    /// </summary>
    private string firstStartTime;
    /// <summary>
    /// Backing field for RunTime, the whole minutes played across sessions.
    /// </summary>
    private int runTime;

    /// <summary>
    /// Incremented each time CommentWhether allows a prompt. It is not saved, so it starts at 0 on
    /// every launch.
    /// </summary>
    private int rateCountOnDay = 0;//一天内的评论场次
    private bool isRated;//是否评论过
    //banner广告
    private float bannertime = 0; //实时更新间隔
    private bool banner_succ = false; //banner加载成功
    /// <summary>
    /// Retry interval in seconds between banner attempts. GetParam replaces it with a parseable
    /// BannerIntervalTime.
    /// </summary>
    private  float bannernexttime = 10;

    /// <summary>
    /// Set by Awake, so it is null before any Awake runs, and the last Awake to run wins.
    /// </summary>
    public static AndroidSDK Instance => _instance;


    /// <summary>
    /// Removes exactly the three handlers Awake added, so zyTools stops calling into a destroyed
    /// component.
    /// </summary>
    private void OnDestroy()
    {
        zyTools.kOnGetParamBack -= OnGetParamSuccess;
        zyTools.kOnRateBlock -= OnRateSuccess;
        zyTools.kOnGetParamError -= OnGetParamError;
    }

    private void OnGetParamError(string errorMessage)
    {

        Debug.Log("在线参数错误：" + errorMessage);
    }

    /// <summary>
    /// Online parameters have arrived, so GetParam can now read them through zyTools.GetParamOf.
    /// </summary>
    private void OnGetParamSuccess(string msg)
    {
        Debug.Log("在线参数：" + msg);
        GetParam();
    }

    private void OnRateSuccess()
    {
        RateSuccess();
    }
    private void Awake()
    {
        // Must come first, because the FirstStartTime setter on the next line writes through
        // Instance.
        _instance = this;

        // The setter stores only when no first start time is saved yet, and then also starts the
        // countdown. Later launches keep the original time.
        FirstStartTime = System.DateTime.Now.ToString();
        if (zyTools == null)
        {
            zyTools = GetComponent<ZYTools>();
        }
        // Init runs before InitAdsdk and before the handlers are attached.
        zyTools.Init(zyKey, "android", string.Empty);
        zyTools.InitAdsdk();
        zyTools.kOnGetParamBack += OnGetParamSuccess;
        zyTools.kOnRateBlock += OnRateSuccess;
        zyTools.kOnGetParamError += OnGetParamError;
    }

    private void Start()
    {
        Umeng.Analytics.Start();

        // Instance is this component, set in Awake, so login starts once analytics has started.
        Instance.CAll_Login();
    }


    private void Update()
    {              
        // The back key only asks the native side to quit. AppQuit(string) is the handler that
        // actually calls Application.Quit.
        if (ClickBack())
        {
            CAll_AppQuit();
        }
    }

    private void OnApplicationPause(bool pause)
    {
        // On pause, adds the session's minutes to RunTime and saves the countdown. On resume, it
        // reloads both and restarts the session clock in start.
        if (pause)
        {
            // The cast drops partial minutes; for example, a session of 2m59s adds 2.
            RunTime = RunTime + ((int)(System.DateTime.Now - start).TotalMinutes);
            SetTiming(timing);
        }
        else
        {           
            // A missing key reads as false.
            if_timing = (PlayerPrefs.HasKey("if_timing") ? (PlayerPrefs.GetInt("if_timing") == 1 ? true : false) : false);
            timing = GetTiming();
            start = System.DateTime.Now;
        }
    }

    private void OnApplicationQuit()
    {
        // Quitting saves run time and the countdown the same way a pause does.
        RunTime = RunTime + ((int)(System.DateTime.Now - start).TotalMinutes);
        SetTiming(timing);
    }

    //支付
    public void Call_Pay(string money, string verification, string productid, string paytype, AndroidSDKGameEvent<string> PayCallBack)
    {
        try
        {
            // A null callback keeps the PayEvent already registered, so PayCallBack still reaches
            // the earlier listener.
            if (PayCallBack != null)
            {
                PayEvent = PayCallBack;
            }
            AndroidJavaClass jcf = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jc = jcf.GetStatic<AndroidJavaObject>("currentActivity");
            // Calls the four-string Pay on the activity. The overloads differ only in how many
            // strings they forward, so the activity needs a matching Pay for each arity.
            jc.Call("Pay", money, verification, productid, paytype);
        }
        catch (System.Exception ex)
        {
            // Any failure, such as running off-device, is only logged, and PayEvent stays
            // registered.
            Debug.LogError(ex);
        }
    }
    //支付
    public void Call_Pay(string money, string verification, string productid, AndroidSDKGameEvent<string> PayCallBack)
    {
        try
        {
            if (PayCallBack != null)
            {
                PayEvent = PayCallBack;
            }
            AndroidJavaClass jcf = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jc = jcf.GetStatic<AndroidJavaObject>("currentActivity");
            // Three-string Pay; the product id is forwarded without a pay type.
            jc.Call("Pay", money, verification, productid);
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex);
        }
    }
    //支付
    public void Call_Pay(string money, string verification, AndroidSDKGameEvent<string> PayCallBack)
    {
        try
        {
            if (PayCallBack != null)
            {
                PayEvent = PayCallBack;
            }
            AndroidJavaClass jcf = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jc = jcf.GetStatic<AndroidJavaObject>("currentActivity");
            // Two-string Pay with only money and verification.
            jc.Call("Pay", money, verification);
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex);
        }
    }
    //Login
    private void CAll_Login()
    {
        try
        {
            AndroidJavaClass jcf = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jc = jcf.GetStatic<AndroidJavaObject>("currentActivity");
            // Called once from Start.
            jc.Call("Login");
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex);
        }
    }
    //QUIT
    public void CAll_AppQuit()
    {
        try
        {
            AndroidJavaClass jcf = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jc = jcf.GetStatic<AndroidJavaObject>("currentActivity");
            // Leaves the quit decision to the activity.
            jc.Call("AppQuit");
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex);
        }
    }
    //显示banner广告
    public void CAll_ShowBannerAd()
    {
        // This call has no try/catch, so failures propagate to the caller; Update_BannerIsShow
        // catches them.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

        jo.Call("showBanner");

    }
    //消除banner广告
    public void CAll_DestroyBannerAd()
    {
        try
        {
            // The native banner is destroyed only when banners are switched on online.
            if (BANNER.Equals("1"))
            {
                AndroidJavaClass jcf = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jc = jcf.GetStatic<AndroidJavaObject>("currentActivity");
                jc.Call("DestroyBannerAd");
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex);
        }
    }
    //显示插屏广告
    public void CAll_ShowInterstitialAd(AndroidSDKGameEvent<bool> interstitialAdByCallBack)
    {
        try
        {
            if (interstitialAdByCallBack != null)
            {
                // A null argument keeps any earlier listener.
                onAdByCallBack = interstitialAdByCallBack;
            }
            AndroidJavaClass jcf = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jc = jcf.GetStatic<AndroidJavaObject>("currentActivity");
            jc.Call("showChap");
        }
        catch (System.Exception)
        {
            // Reports failure as "0", so a waiting callback receives false and the time scale is
            // reset.
            OnInterstitialAdClick("0");
        }

    }
    //显示视频广告
    public void CAll_ShowVideoAd(AndroidSDKGameEvent<bool> videoAdByCallBack)
    {
        try
        {
            if (videoAdByCallBack != null)
            {
                onVideoAdCallBack = videoAdByCallBack;
            }
            // Video disabled, or not yet loaded, answers false at once. Otherwise ShowVideoAd runs
            // and its result is expected through OnVideoAdCallBack.
            if (VIDEO.Equals("1"))
            {
                if (VIDEO.Equals("1"))
                {
                    if (videoLoadAd)
                    {
                        AndroidJavaClass jcf = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                        AndroidJavaObject jc = jcf.GetStatic<AndroidJavaObject>("currentActivity");
                        jc.Call("ShowVideoAd");
                    }
                    else
                    {
                        OnVideoAdCallBack("0");
                    }
                }
            }
            else
            {
                OnVideoAdCallBack("0");
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex);
        }
    }
    //设置启动视频广告
    private void Call_InitVideoAd()
    {
        try
        {
            // Requests a load only while video is enabled and none is loaded. VideoInitSucc
            // records the outcome.
            if (VIDEO.Equals("1"))
            {
                if (!videoLoadAd)
                {
                    AndroidJavaClass jcf = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    AndroidJavaObject jc = jcf.GetStatic<AndroidJavaObject>("currentActivity");
                    jc.Call("InitVideoAd");
                }
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex);
        }
    }
    public void ShowToast(string text)
    {
        try
        {
            AndroidJavaClass jcf = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jc = jcf.GetStatic<AndroidJavaObject>("currentActivity");
            // Shows the text through the activity's ShowToast.
            jc.Call("ShowToast", text);
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex);
        }
    }
    //退出游戏
    public void AppQuit(string str)
    {
        // The string argument is ignored.
        Application.Quit();
    }
    //支付成功
    public void PayCallBack(string succ)
    {
        // Unlike the ad callbacks, PayEvent is not cleared, so every later payment result reaches
        // the same listener.
        if (PayEvent != null)
        {
            PayEvent(succ);
        }
    }
    public void OnInterstitialAdClick(string click)
    {
        // The time scale is reset to 1 whatever the result.
        Time.timeScale = 1f;

        if (onAdByCallBack != null)
        {
            // Only the exact string "1" counts as a click; anything else, including null, reports
            // false.
            if (("1").Equals(click))
            {
                onAdByCallBack(true);
            }
            else
            {
                onAdByCallBack(false);
            }
            // Cleared so a stray second result cannot fire the same callback twice.
            onAdByCallBack = null;
        }
    }
    public void OnVideoAdCallBack(string show)
    {
        // Same one-shot rule as interstitials: the time scale is reset, true only for "1", then
        // the callback is cleared.
        Time.timeScale = 1f;
        if (onVideoAdCallBack != null)
        {

            if (("1").Equals(show))
            {
                onVideoAdCallBack(true);
            }
            else
            {
                onVideoAdCallBack(false);
            }

            onVideoAdCallBack = null;
        }
    }
    public void VideoInitSucc(string succ)
    {
        if (VIDEO.Equals("1"))
        {
            // The load state changes only while video is enabled; otherwise the previous value
            // stays.
            videoLoadAd = ("1").Equals(succ) ? true : false;
        }
    }

    /// <summary>
    /// 评论游戏
    /// 先开启Rate,选择评论后返回回调,关闭,展示插屏
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="proactive"></param>
    public void Rate(AndroidSDKGameEvent<bool> callback, bool proactive)
    {
        try
        {

            // Non-proactive requests must pass CommentWhether, which also uses up one allowed
            // prompt. When refused, an interstitial may show instead, with no callback. A
            // proactive request skips this gating.
            if (!proactive && !CommentWhether())
            {
                if (InterstitialIfShow())
                    CAll_ShowInterstitialAd(null);
                return;
            }
            if (IsTranslate())
            {
                // Shows the dialog with the Chinese or English texts, which may have been replaced
                // online.
                zyTools.RateWithTip(RateTitleCN, RateTextCN, RateYesButCN, RateNoButCN, RateSuccButCN);
            }
            else
            {
                zyTools.RateWithTip(RateTitleEN, RateTextEN, RateYesButEN, RateNoButEN, RateSuccButEN);
            }


            // Registered after the dialog opens. A null callback keeps the earlier one, so
            // RateSuccess still has something to fire.
            if (callback != null)
            {
                onRateSuccess = callback;
            }
        }
        catch (System.Exception ex)
        {

        }
    }

    public void RateSuccess()
    {
        // IsRated is saved only when a callback is waiting, so a rate event with no pending Rate
        // call changes nothing.
        if (onRateSuccess != null)
        {
            IsRated = true;
            onRateSuccess(true);
            onRateSuccess = null;
        }
    }

    private int TDOA(System.DateTime starttime, System.DateTime endtime, _time time)
    {
        // Turns both times into TimeSpans by ticks and takes the absolute difference, so argument
        // order does not matter.
        System.TimeSpan start = new System.TimeSpan(starttime.Ticks);
        System.TimeSpan end = new System.TimeSpan(endtime.Ticks);
        System.TimeSpan end_start = start.Subtract(end).Duration();

        switch (time)
        {
            // Days, hours and seconds return only that component, while minutes returns the total.
            // For two times 1h30m apart, hours gives 1 and minutes gives 90.
            case _time.days: return end_start.Days; break;
            case _time.housrs: return end_start.Hours; break;
            case _time.minutes: return (int)end_start.TotalMinutes; break;
            case _time.seconds: return end_start.Seconds; break;
        }
        return -1;
    }

    /// <summary>
    ///判断可不可以评论 
    /// </summary>
    private bool CommentWhether()
    {

        if (!IsRated)
        {
            // Minutes since the first recorded launch, parsed back from the stored string.
            int TIME = TDOA(System.Convert.ToDateTime(FirstStartTime), System.DateTime.Now, _time.minutes);
            int time;
            // Text that does not parse falls back to 30 minutes and 3 prompts.
            int timeInterval = (int.TryParse(TIME_INTERVAL, out time)) ? time : 30;
            int count = (int.TryParse(RateNumber, out time)) ? time : 3;
            // Example: with interval "30" and number "3", a first launch 45 minutes ago and a
            // counter of 1 allows the prompt and raises the counter to 2. Once rated, it always
            // answers false.
            if (TIME != -1 && (rateCountOnDay < count) && TIME >= timeInterval)
            {

                rateCountOnDay++;

                return true;
            }
        }
        Debug.Log("评价不能展示");
        return false;
    }
    private void GetParam()
    {
        try
        {
            // Each key overrides its field only when non-empty, so missing keys keep the defaults
            // or earlier values. A BannerIntervalTime that does not parse keeps the current
            // interval.
            if (zyTools.GetParamOf("BannerIntervalTime") != string.Empty)
            {
                float interval;
                bannernexttime = float.TryParse(zyTools.GetParamOf("BannerIntervalTime"), out interval) ? interval : bannernexttime;
            }

            if (zyTools.GetParamOf("InterstitialNumber") != string.Empty)
            {
                InterstitialNumber = zyTools.GetParamOf("InterstitialNumber");
            }
            if (zyTools.GetParamOf("RateTitleCN") != string.Empty)
            {
                RateTitleCN = zyTools.GetParamOf("RateTitleCN");
            }

            if (zyTools.GetParamOf("RateTextCN") != string.Empty)
            {
                RateTextCN = zyTools.GetParamOf("RateTextCN");
            }
            if (zyTools.GetParamOf("RateYesButCN") != string.Empty)
            {
                RateYesButCN = zyTools.GetParamOf("RateYesButCN");
            }
            if (zyTools.GetParamOf("RateNoButCN") != string.Empty)
            {
                RateNoButCN = zyTools.GetParamOf("RateNoButCN");
            }
            if (zyTools.GetParamOf("RateSuccButCN") != string.Empty)
            {
                RateSuccButCN = zyTools.GetParamOf("RateSuccButCN");
            }
            if (zyTools.GetParamOf("RateTitleEN") != string.Empty)
            {
                RateTitleEN = zyTools.GetParamOf("RateTitleEN");
            }
            if (zyTools.GetParamOf("RateTextEN") != string.Empty)
            {
                RateTextEN = zyTools.GetParamOf("RateTextEN");
            }
            if (zyTools.GetParamOf("RateYesButEN") != string.Empty)
            {
                RateYesButEN = zyTools.GetParamOf("RateYesButEN");
            }
            if (zyTools.GetParamOf("RateNoButEN") != string.Empty)
            {
                RateNoButEN = zyTools.GetParamOf("RateNoButEN");
            }
            if (zyTools.GetParamOf("RateSuccButEN") != string.Empty)
            {
                RateSuccButEN = zyTools.GetParamOf("RateSuccButEN");
            }
            // Online key names differ from some field names: TimeInterval sets TIME_INTERVAL,
            // Banner sets BANNER, Video sets VIDEO and TimeRange sets TIME_RANGE.
            if (zyTools.GetParamOf("TimeInterval") != string.Empty)
            {
                TIME_INTERVAL = zyTools.GetParamOf("TimeInterval");
            }
            if (zyTools.GetParamOf("RateNumber") != string.Empty)
            {
                RateNumber = zyTools.GetParamOf("RateNumber");
            }
            if (zyTools.GetParamOf("Banner") != string.Empty)
            {
                BANNER = zyTools.GetParamOf("Banner");
            }
            if (zyTools.GetParamOf("Interstitial") != string.Empty)
            {
                INTERSTITIAL = zyTools.GetParamOf("Interstitial");
            }
            if (zyTools.GetParamOf("Video") != string.Empty)
            {
                VIDEO = zyTools.GetParamOf("Video");
            }
            if (zyTools.GetParamOf("TimeRange") != string.Empty)
            {
                TIME_RANGE = zyTools.GetParamOf("TimeRange");
            }
        }
        catch (System.Exception ex)
        {

        }
    }

    public void AddParam(AndroidSDKGameEvent addParam)
    {
        if (addParam != null)
        {
            AddParamCallBack = addParam;

        }
    }

    private int GetTiming()
    {
        // Returns the saved countdown, or starttime when none is saved. It also writes the result
        // into the timing field.
        if (PlayerPrefs.HasKey("timing"))
        {
            timing = PlayerPrefs.GetInt("timing");
        }
        else
        {
            timing = starttime;
        }
        return timing;
    }

    private void SetTiming(int time)
    {
        // Saves the remaining seconds and the running flag together, so a resume restores both.
        timing = time;

        PlayerPrefs.SetInt("timing", time);
        PlayerPrefs.SetInt("if_timing", if_timing ? 1 : 0);
        PlayerPrefs.Save();
    }

    private static string FirstStartTime
    {
        // A saved value takes precedence over the field.
        get
        {
            if (PlayerPrefs.HasKey("FirstStartTime"))
            {
                Instance.firstStartTime = PlayerPrefs.GetString("FirstStartTime");
            }

            return Instance.firstStartTime;
        }

        set
        {
            // Writes only on the very first launch, and that same launch turns the countdown on.
            if (!PlayerPrefs.HasKey("FirstStartTime"))
            {
                Instance.firstStartTime = value;
                PlayerPrefs.SetString("FirstStartTime", Instance.firstStartTime);
                PlayerPrefs.Save();
                Instance.if_timing = true;
            }

        }

    }

    private static int RunTime
    {
        get
        {
            // Reads PlayerPrefs again on every get, so the saved total wins over the field.
            if (PlayerPrefs.HasKey("RunTime"))
            {
                Instance.runTime = PlayerPrefs.GetInt("RunTime");
            }

            return Instance.runTime;
        }

        set
        {
            // Each set saves to disk right away.
            Instance.runTime = value;
            PlayerPrefs.SetInt("RunTime", Instance.runTime);
            PlayerPrefs.Save();
        }

    }

    private static bool IsRated
    {
        get
        {
            if (PlayerPrefs.HasKey("IsRated"))
            {
                // Stored as the text of bool.ToString ("True" or "False") and read back with
                // bool.Parse.
                Instance.isRated = bool.Parse(PlayerPrefs.GetString("IsRated"));
            }
            return Instance.isRated;
        }

        set
        {
            // Once true, the flag stays true, and the current value is saved again.
            if (!Instance.isRated)
            {

                Instance.isRated = value;
            }
            PlayerPrefs.SetString("IsRated", Instance.isRated.ToString());
            Debug.Log(Instance.isRated.ToString());
            PlayerPrefs.Save();
        }
    }
    [System.Obsolete("Please use GA.Event instead")]
    public void GA_Event(string name, System.Collections.Generic.Dictionary<string, string> dic, int du)
    {
        try
        {
            AndroidJavaClass jcf = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jc = jcf.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject jo = DicToMap(dic);
            jc.Call("GA_Event", name, jo, du);
        }
        catch (System.Exception ex)
        {
        }

    }
    [System.Obsolete("Please use GA.Event instead")]
    public void GA_Event(string name, System.Collections.Generic.Dictionary<string, string> dic)
    {
        try
        {
            AndroidJavaClass jcf = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jc = jcf.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject jo = DicToMap(dic);
            jc.Call("GA_Event", name, jo);
        }
        catch (System.Exception ex)
        {
        }

    }
    [System.Obsolete("Please use GA.Event instead")]
    public void GA_Event(string name)
    {
        try
        {

            AndroidJavaClass jcf = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jc = jcf.GetStatic<AndroidJavaObject>("currentActivity");
            jc.Call("GA_Event", name);
        }
        catch (System.Exception ex)
        {
        }
    }
    /// <summary>
    /// Dics to map.
    /// </summary>
    /// <returns>The to map.</returns>
    /// <param name="dictionary">Dictionary.</param>
    private AndroidJavaObject DicToMap<TKey, TValue>(System.Collections.Generic.Dictionary<TKey, TValue> dictionary)
    {
        if (dictionary == null)
            return null;
        // Builds a java.util.HashMap and puts each pair into it. A null dictionary yields null,
        // which is passed on to GA_Event.
        AndroidJavaObject jsonObject = new AndroidJavaObject("java.util.HashMap");
        foreach (System.Collections.Generic.KeyValuePair<TKey, TValue> kvp in dictionary)
        {
            jsonObject.Call<string>("put", kvp.Key, kvp.Value);
        }
        return jsonObject;
    }
    /// <summary>
    /// version2.compare
    /// </summary>
    /// <returns><c>true</c>, if version was judged, <c>false</c> otherwise.</returns>
    /// <param name="version">Version.</param>
    [System.Obsolete("It's no use!Please")]
    public bool JudgeVersion(string version)
    {
        // Compares the dot-separated parts of the two versions pairwise. A given version with
        // exactly two parts returns true without any comparison.
        var cv = Application.version.Split('.');
        var sv = version.Split('.');
        if (sv.Length != 2)
        {
            for (int i = 0; i < cv.Length && i < sv.Length; i++)
            {
                // Returns false at the first pair where the app's part is less than or equal to
                // the given part; for example, app 1.2.5 against 2.0.0 stops at 1 ≤ 2. int.Parse
                // throws on non-numeric parts.
                if (int.Parse(cv[i]) <= int.Parse(sv[i]))
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// 判断是否应该展示插屏广告
    /// </summary>
    /// <returns></returns>
    public bool InterstitialIfShow()
    {
        int temp;
        //从外部
        temp = (int.TryParse(InterstitialNumber, out temp)) ? temp : -1;
        if (temp < 0)
        {
            return false;
        }
        else if (temp == 0)
        {
            return true;
        }
        else
        {
            if (TheGameSession % (temp + 1) == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

    }
    /// <summary>
    /// 实时更新展示banner广告
    /// </summary>
    public void Update_BannerIsShow()
    {
        // Call once per frame. Until a banner success is reported, it tries showBanner at once and
        // then every bannernexttime seconds; with 10, attempts come at about 0, 10 and 20 seconds.
        try
        {
            if (!banner_succ)
            {
                if (bannertime <= 0)
                {
                    bannertime = bannernexttime;
                    Instance.CAll_ShowBannerAd();
                }
                else
                {
                    bannertime -= Time.deltaTime;
                }
            }
        }
        catch (System.Exception ex)
        {
            // A banner failure is logged and the countdown already reset, so the next attempt
            // comes after a full interval.
            Debug.LogError("log_实时更新横幅广告加载错误");
        }
    }
    public void BannerSuccessShow(string str)
    {
        // A "1" stops the retries; any other value resumes them.
        banner_succ = ("1").Equals(str) ? true : false;
    }
    /// <summary>
    /// Call once per frame while the countdown runs. It removes one second whenever at least a
    /// second has built up, and any leftover fraction is dropped when nexttime resets.
    /// </summary>
    public void Update_ThreeMinutes()
    {
        if (if_timing)
        {
            if (timing > 0)
            {
                if (nexttime >= 1)
                {
                    timing--;
                    nexttime = 0;
                }
                else
                {
                    nexttime += Time.deltaTime;
                }
            }
            else
            {
                // At zero the countdown stops and reloads starttime, ready for the next run.
                if_timing = false;
                timing = starttime;
            }
        }
    }

    public bool JudgeTimeRange()
    {
        // Current hour, 0 to 23.
        int nowsecond = System.DateTime.Now.Hour;
        string timeRange = TIME_RANGE;

        //拆分字符串进行比较
        try
        {
            var ss = timeRange.Split('|');
            for (int i = 0; i < ss.Length; i++)
            {
                var temp = ss[i].Split('-');
                // Windows are inclusive, so "0-24" covers every hour, and "8-12|20-23" matches at
                // 21. A malformed window throws and yields false.
                if (nowsecond - int.Parse(temp[0]) >= 0 && nowsecond - int.Parse(temp[1]) <= 0)
                {
                    return true;
                }
            }
            return false;
        }
        catch (System.Exception ex)
        {
            return false;
        }
    }

    public string ShowTime()
    {
        // For example, 125 seconds gives "02:05". Minutes are not capped, so 6000 gives "100:00".
        int minute = timing / 60;
        int second = timing % 60;
        string m = minute >= 10 ? minute.ToString() : "0" + minute;
        string s = second >= 10 ? second.ToString() : "0" + second;
        return m + ":" + s;
    }

    /// <summary>
    /// 判断是否联网
    /// </summary>
    /// <returns></returns>
    public bool IsNetworking()
    {
        // Carrier data and local networks count as online; any other state is offline.
        if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            Debug.Log("当前为运行商网络（2g、3g、4g）");
            return true;
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            return true;
        }
        else if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("没有连接网络");
            return false;
        }
        return false;
    }

    /// <summary>
    /// 当前为显示语言
    /// </summary>
    /// <returns></returns>
    public bool IsTranslate()
    {
        // True for simplified, traditional and generic Chinese system languages.
        return Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseTraditional;
    }

    /// <summary>
    /// 监听物理键位
    /// </summary>
    /// <returns></returns>
    public bool ClickBack()
    {
        // Escape matches on every platform; on Android the back key arrives as Escape.
        if ((Application.platform == RuntimePlatform.Android) && Input.GetKeyDown(KeyCode.Escape))
        {
            return true;
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            return true;
        }
        return false;
    }

    //显示开屏广告
    public void CAll_ShowOpenAd()
    {
        try
        {
            AndroidJavaClass jcf = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jc = jcf.GetStatic<AndroidJavaObject>("currentActivity");
            // Asks the activity to show its splash ad.
            jc.Call("ShowSplash");
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex);
        }
    }

    /// <summary>
    /// Unit selector for TDOA.
    /// </summary>
    public enum _time { days, housrs, minutes, seconds };
}
