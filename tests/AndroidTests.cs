using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityPlayer;
using Xunit;

// The Android bridge and the SDK sample parts, played through the main scene; a test plays the device by calling AndroidSDK's answers.
public class AndroidTests : GameTest
{
    const string Chap = "[android] currentActivity.showChap()", Refused = "评价不能展示";
    const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
    readonly string[] statics = { AndroidSDK.InterstitialNumber, AndroidSDK.TIME_INTERVAL, AndroidSDK.RateNumber, AndroidSDK.TIME_RANGE };
    readonly int session = AndroidSDK.TheGameSession;

    public override void Dispose()
    {
        base.Dispose();
        (AndroidSDK.InterstitialNumber, AndroidSDK.TIME_INTERVAL, AndroidSDK.RateNumber, AndroidSDK.TIME_RANGE) = (statics[0], statics[1], statics[2], statics[3]);
        AndroidSDK.TheGameSession = session;
    }

    // What the game printed while it did this.
    string Said(Action action)
    {
        int mark = output.GetStringBuilder().Length;
        action();
        return output.ToString().Substring(mark);
    }

    string Said(params string[] commands) => Said(() => Array.ForEach(commands, player.Command));

    [Fact]
    public void AGameAsksForTheBannerHelpPauseAndRestartForAnInterstitial()
    {
        Assert.Contains("[android] currentActivity.showBanner()", Said("click UI_Lobby/BG/ClassicBtn", "click UI_GameDifficulty/BG/PrimaryBtn"));
        Assert.Contains(Chap, Said("click UI_Game/BG/HelpBtn"));
        Said("click UI_Help/BG/GoBack");
        Assert.Contains(Chap, Said("click UI_Game/BG/PauseBtn"));
        Said("click UI_Pause/BG/SaveBtn");
        Continue(1, FullBoard(6));
        Said("click UI_Game/BG/MapRoot/Map/8_8", "click UI_Game/BG/MapRoot/Map/0_0");
        Assert.True(IsOpen("UI_GameOver"));
        Assert.Contains(Chap, Said("click UI_GameOver/BG/RestartBtn"));
    }

    [Fact]
    public void RateShowsTheTipOnlyWhenAllowedElseAnInterstitialAndRatingIsForGood()
    {
        PlayerPrefs.SetString("FirstStartTime", DateTime.Now.AddHours(-2).ToString());
        (AndroidSDK.InterstitialNumber, AndroidSDK.RateNumber) = ("0", "1");
        bool? rated = null;
        AndroidSDKGameEvent<bool> callback = b => rated = b;
        string Rate() => Said(() => AndroidSDK.Instance.Rate(callback, false));
        AndroidSDK.TIME_INTERVAL = "121";
        Assert.Contains(Refused + "\n" + Chap, Rate());
        AndroidSDK.TIME_INTERVAL = "90";
        Assert.Equal("", Rate()); // the tip: ZYTools stops before the device in the editor
        Assert.Contains(Refused + "\n" + Chap, Rate()); // RateNumber reached
        typeof(ZYTools).GetMethod("RateBlock", Private).Invoke(AndroidSDK.Instance.zyTools, null);
        Assert.True(rated);
        AndroidSDK.InterstitialNumber = "-1";
        player.End();
        player = Player.Start();
        Assert.Equal(Refused + "\n", Rate());
    }

    [Fact]
    public void InterstitialTimeRangeAndCountdownRules()
    {
        AndroidSDK sdk = AndroidSDK.Instance;
        Assert.Equal(new[] { false, true, true, false }, new[] { ("-1", 0), ("0", 1), ("2", 3), ("2", 4) }.Select(c =>
        {
            (AndroidSDK.InterstitialNumber, AndroidSDK.TheGameSession) = c;
            return sdk.InterstitialIfShow();
        }));
        int hour = DateTime.Now.Hour, other = (hour + 1) % 24;
        Assert.Equal(new[] { false, true }, new[] { $"{other}-{other}", $"{other}-{other}|{hour}-{hour}" }.Select(r =>
        {
            AndroidSDK.TIME_RANGE = r;
            return sdk.JudgeTimeRange();
        }));
        sdk.starttime = 605;
        player.Command("resume");
        sdk.if_timing = true;
        Assert.Equal("10:05", sdk.ShowTime());
        for (int i = 0; i < 40; i++)
        {
            sdk.Update_ThreeMinutes();
        }
        Assert.Equal("10:04", sdk.ShowTime());
        for (int i = 0; i < 30000 && sdk.if_timing; i++)
        {
            sdk.Update_ThreeMinutes();
        }
        Assert.False(sdk.if_timing);
        Assert.Equal("10:05", sdk.ShowTime());
    }

    [Theory]
    [InlineData(5, "")]
    [InlineData(15, Chap)]
    [InlineData(25, "[android] currentActivity.ShowSplash()")]
    public void AResumeAfterALongSuspensionAsksForAnAd(int seconds, string ad)
    {
        var main = Engine.roots.Find(g => g.name == "ApplicationMain").GetComponent<ApplicationMain>();
        typeof(ApplicationMain).GetField("dt", Private).SetValue(main, DateTime.Now.AddSeconds(-seconds));
        Assert.Equal(ad, string.Concat(Said("resume").Split('\n').Where(l => l.StartsWith("[android]"))));
    }

    [Fact]
    public void TheBridgeSendsCallsAndHandsEachAnswerToItsCallback()
    {
        AndroidSDK sdk = AndroidSDK.Instance;
        string paid = null;
        var ads = new List<string>();
        string said = Said(() =>
        {
            sdk.Call_Pay("6", "v", "p", "t", s => paid = s);
            sdk.Call_Pay("6", "v", "p", null);
            sdk.Call_Pay("6", "v", null);
            sdk.ShowToast("hi");
        });
        Assert.Equal("[android] currentActivity.Pay(\"6\", \"v\", \"p\", \"t\")\n[android] currentActivity.Pay(\"6\", \"v\", \"p\")\n" +
                     "[android] currentActivity.Pay(\"6\", \"v\")\n[android] currentActivity.ShowToast(\"hi\")\n", said);
        sdk.PayCallBack("1");
        Assert.Equal("1", paid);
        sdk.CAll_ShowInterstitialAd(b => ads.Add("chap " + b));
        sdk.CAll_ShowVideoAd(b => ads.Add("video " + b));
        sdk.OnInterstitialAdClick("1");
        sdk.OnInterstitialAdClick("1");
        sdk.OnVideoAdCallBack("0");
        sdk.OnVideoAdCallBack("1");
        Assert.Equal(new[] { "chap True", "video False" }, ads);
    }

    [Fact]
    public void TheBackKeyAsksTheDeviceToQuit()
    {
        Assert.Contains("[android] currentActivity.AppQuit()", Said("key Escape"));
    }

    [Fact]
    public void TheSampleReviewStatusButtonWritesItsAnswerInTheEditor()
    {
        var go = new GameObject("ZYSDKExample");
        go.SetActive(false);
        var sample = go.AddComponent<ZYSDKExample>();
        sample.zyTools = go.AddComponent<ZYTools>();
        sample.outputText = go.AddComponent<Text>();
        go.SetActive(true);
        sample.OnZYSDKCheckSecondReviewButtonClicked();
        Assert.Equal("当前不处于复查状态", sample.outputText.text);
    }

    [Fact]
    public void GradientShadesFromBottomThroughCenterToTop()
    {
        var gradient = new GameObject("Gradient").AddComponent<Gradient>();
        (gradient.bottomColor, gradient.topColor, gradient.center) = (new Color32(0, 0, 100, 255), new Color32(200, 100, 0, 255), 0.25f);
        var vh = new VertexHelper();
        foreach (float y in new[] { 0, 1.25f, 2.5f, 10 })
        {
            vh.AddVert(new UIVertex { position = new Vector3(0, y, 0) });
        }
        gradient.ModifyMesh(vh);
        Assert.Equal(new[] { "0,0,100", "50,25,75", "100,50,50", "200,100,0" }, Enumerable.Range(0, 4).Select(i =>
        {
            UIVertex v = new UIVertex();
            vh.PopulateUIVertex(ref v, i);
            return v.color.r + "," + v.color.g + "," + v.color.b;
        }));
    }

    [Fact]
    public void TweensRunOnceLoopAndPingPongAndOnceFinishesOnce()
    {
        BasicTween Tween(TweenType type)
        {
            var t = new GameObject("Tween").AddComponent<BasicTween>();
            (t.tweenType, t.objType, t.timeLength) = (type, TweenObjType.Scale, 1);
            t.curve = new AnimationCurve { keys = new[] { new Keyframe { time = 0, value = 0 }, new Keyframe { time = 1, value = 1 } } };
            t.ChangeScale(new Vector3(0, 0, 0), new Vector3(10, 0, 0));
            return t;
        }
        BasicTween once = Tween(TweenType.Once), loop = Tween(TweenType.Loop), pingPong = Tween(TweenType.PingPong);
        int finished = 0;
        once.OnFinshed = () => finished++;
        float[] Scales() => new[] { once, loop, pingPong }.Select(t => (float)Math.Round(t.transform.localScale.x, 1)).ToArray();
        player.Frames(0.6f);
        Assert.Equal(new[] { 6f, 6f, 6f }, Scales());
        player.Frames(0.6f);
        Assert.Equal(new[] { 1f, 2f, 8f }, Scales());
        player.Frames(1);
        Assert.Equal(1, finished);
    }

    [Fact]
    public void TheUmengSampleMenusLoadTheSceneNamedOnEachButton()
    {
        string said = Said(() =>
        {
            new GameObject("Entry").AddComponent<Entry>();
            new GameObject("AnalyticsEntry").AddComponent<AnalyticsEntry>();
            player.Frames(0.1f);
            foreach (string label in new[] { "AnalyticsEntry", "Push", "Social", "Dplus", "Game", "back" })
            {
                player.Command("click " + label);
            }
        });
        Assert.Contains("[umeng] Analytics.Start()", said);
        Assert.Equal(new[] { "AnalyticsEntry", "PushDemo", "SocialDemo", "Dplus", "Game", "UmengDemo" },
                     said.Split('\n').Where(l => l.StartsWith("[application] LoadLevel ")).Select(l => l.Substring(24)));
    }
}
