using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityPlayer;
using Xunit;

// The Android bridge and the SDK sample scenes, started through the player; a test plays the device by sending its answers as the player does.
public class AndroidTests : GameTest
{
    const string Chap = "[android] currentActivity.showChap()", Refused = "评价不能展示";
    const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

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

    // A game over, then back to the lobby.
    string GameOver() => Said(() =>
    {
        Continue(1, FullBoard(6));
        Move(8, 8, 0, 0);
        Click("UI_GameOver/BG/GoBackBtn");
    });

    [Fact]
    public void AGameOverAsksForARatingOnlyWhenAllowedElseAnInterstitialAndRatingIsForGood()
    {
        PlayerPrefs.SetString("FirstStartTime", DateTime.Now.AddHours(-2).ToString());
        OnlineParams("{\"TimeInterval\": \"121\", \"InterstitialNumber\": \"0\", \"RateNumber\": \"1\"}");
        Assert.Contains(Refused + "\n" + Chap, GameOver());
        OnlineParams("{\"TimeInterval\": \"90\"}");
        Assert.Contains("[android] com.zongyi.zysdk.unity.ZYSDKU3D.RateWithTip(\"AndroidSDK\", \"玩的开心吗？\"", GameOver());
        Assert.Contains(Refused + "\n" + Chap, GameOver()); // RateNumber reached
        player.Command("send AndroidSDK RateBlock");
        player.End();
        player = Player.Start();
        Assert.Contains(Refused, GameOver());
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
        Assert.Equal(ad, string.Concat(Said("resume").Split('\n').Where(l => l.StartsWith("[android] currentActivity"))));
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
        player.Command("send AndroidSDK PayCallBack 1");
        Assert.Equal("1", paid);
        OnlineParams("{\"Video\": \"1\"}");
        player.Command("send AndroidSDK VideoInitSucc 1");
        sdk.CAll_ShowInterstitialAd(b => ads.Add("chap " + b));
        sdk.CAll_ShowVideoAd(b => ads.Add("video " + b));
        player.Command("send AndroidSDK OnInterstitialAdClick 1");
        player.Command("send AndroidSDK OnInterstitialAdClick 1");
        player.Command("send AndroidSDK OnVideoAdCallBack 0");
        player.Command("send AndroidSDK OnVideoAdCallBack 1");
        Assert.Equal(new[] { "chap True", "video False" }, ads);
    }

    [Fact]
    public void TheBackKeyAsksTheDeviceToQuit()
    {
        Assert.Contains("[android] currentActivity.AppQuit()", Said("key Escape"));
    }

    [Fact]
    public void TheSdkSampleButtonsCallTheDeviceAndWriteItsAnswers()
    {
        player.End();
        player = Player.Start("ZYSDKExample");
        Assert.Contains("[android] com.zongyi.zysdk.unity.ZYSDKU3D.ShowBigPic()", Said("click ZYSDKExample/OnZYSDKShowBigPicButtonClicked"));
        Click("ZYSDKExample/OnZYSDKCheckSecondReviewButtonClicked");
        Assert.Equal("当前不处于复查状态", Text("ZYSDKExample/Output"));
        player.Command("send ZYSDKExample GetParamBack ok");
        Assert.Equal("初始化成功", Text("ZYSDKExample/Output"));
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
    public void TheUmengSampleMenusLoadTheScenesTheProjectHas()
    {
        player.End();
        player = Player.Start("UmengDemo");
        string said = Said("click Push", "click AnalyticsEntry", "click Game", "click back", "show");
        Assert.Equal(new[] { "PushDemo: the project has no scene PushDemo", "AnalyticsEntry", "Game: the project has no scene Game", "UmengDemo" },
                     said.Split('\n').Where(l => l.StartsWith("[application] LoadLevel ")).Select(l => l.Substring(24)));
        Assert.Contains("[umeng] Analytics.Start()\n[umeng] Analytics.SetLogEnabled(True)", said);
        Assert.EndsWith("GUI \"AnalyticsEntry\" button\nGUI \"Push\" button\nGUI \"Social\" button\n", said);
    }
}
