/*
 * Shows how to call ZYTools from UI buttons. Awake initializes it for "iOS" with an app id, starts
 * the ad SDK and subscribes four events whose handlers write status text to outputText. OnDestroy
 * removes the same handlers, and each button method forwards to a single ZYTools call.
 */
using UnityEngine.UI;

public class ZYSDKExample : UnityEngine.MonoBehaviour
{
    public ZYTools zyTools;
    public string zyKey;
    public string appId;

    public Text outputText;

    private void Awake()
    {
        // 初始化参数
        // android fb参数设置为空
        zyTools.Init(zyKey, "iOS", appId);

        // Runs after Init, the same order AndroidSDK uses.
        zyTools.InitAdsdk();


        // 动态监听回调
        zyTools.kOnGetParamBack += OnGetParamSuccess;

        // 设置评价回调
        zyTools.kOnRateBlock += OnRateSuccess;

        // Fired when the full-screen ad opened by OnZYSDKShowBigPicButtonClicked closes.
        zyTools.kOnBigPicClose += OnBigPicAdClose;

        zyTools.kOnGetParamError += OnGetParamError;
    }

    private void OnDestroy()
    {
        zyTools.kOnGetParamBack -= OnGetParamSuccess;
        zyTools.kOnRateBlock -= OnRateSuccess;
        zyTools.kOnBigPicClose -= OnBigPicAdClose;
        zyTools.kOnGetParamError -= OnGetParamError;
    }

    private void OnGetParamError(string errorMessage)
    {
        outputText.text = "在线参数错误";
        UnityEngine.Debug.Log("在线参数错误：" + errorMessage);
    }

    private void OnGetParamSuccess(string msg)
    {
        outputText.text = "初始化成功";
        UnityEngine.Debug.Log("在线参数：" + msg);
    }

    private void OnRateSuccess()
    {
        outputText.text = "评论成功";
    }

    private void OnBigPicAdClose()
    {
        outputText.text = "开屏广告已关闭";
    }

    //全屏开屏
    public void OnZYSDKShowBigPicButtonClicked()
    {
        zyTools.ShowBigPic();
    }

    public void OnZYSDKShowTriangleAdButtonClicked()
    {
        zyTools.ShowAdTriangle();
    }

    public void OnZYSDKHideTriangleAdButtonClicked()
    {
        zyTools.HideAdTriangle();
    }

    //展示圆形广告
    public void OnZYSDKShowCircleAdButtonClicked()
    {
        zyTools.ShowAdCircle();
    }

    //关闭圆形广告
    public void OnZYSDKHideCircleAdButtonClicked()
    {
        zyTools.HideAdCircle();
    }

    public void OnZYSDKReviewPortButtonClicked()
    {
        zyTools.ReviewPort();
    }

    //评论游戏
    public void OnZYSDKRateButtonClicked()
    {
        // Passes fixed Chinese texts instead of the online ones; success arrives through
        // OnRateSuccess.
        zyTools.RateWithTip("玩的开心吗？", "良心游戏不容易，给个好评暖暖心？", "好嘞！", "不去！", "评论成功！");
    }

   
    //检查是否审核状态
    public void OnZYSDKCheckSecondReviewButtonClicked()
    {
        // The callback receives the review status and shows one of two messages.
        zyTools.CheckSecondReviewStatus((bool isReviewStatus) => {
            if (isReviewStatus)
            {
                outputText.text = "当前处于复查状态";
            }
            else
            {
                outputText.text = "当前不处于复查状态";
            }
            }
        );
    }


}
