/*
 * Drives the game UI through the GameTest helpers Click, Text and IsOpen, then checks the result
 * against GameSave gold and the player's output log. The app store is set to answer paid only
 * around one buy, and video ads rely on online params plus an SDK init message sent as a player
 * command.
 */
using Xunit;

// The shop (answered by the app store stand-in) and free gold (answered by the device's video ad).
public class ShopTests : GameTest
{
    /// <summary>
    /// Matched by index: Item i shows Golds[i] as its reward and Prices[i] as its price, so Item2
    /// shows +130 for 12.
    /// </summary>
    static readonly string[] Golds = { "+10", "+60", "+130", "+350", "+750" };
    static readonly string[] Prices = { "1", "6", "12", "30", "60" };

    [Fact]
    public void TheShopListsItsGoodsAndAnUnpaidBuyFails()
    {
        Click("UI_Lobby/BG/ShopBtn");
        for (int i = 0; i < 5; i++)
        {
            Assert.Equal(Golds[i], Text("UI_Shop/BG/Goods/Item" + i + "/Reward"));
            Assert.Equal(Prices[i], Text("UI_Shop/BG/Goods/Item" + i + "/Price/Price"));
        }
        // With the store not answering paid, buying Item1 opens the failure window and gold stays
        // 0.
        Click("UI_Shop/BG/Goods/Item1/Price");
        Assert.True(IsOpen("UI_PurchaseFailed"));
        Assert.Equal(0, GameSave.Instance.Gold);
        Click("UI_PurchaseFailed/BG/Root/Close");
        Click("UI_Shop/BG/GoBack");
        Assert.False(IsOpen("UI_PurchaseFailed") || IsOpen("UI_Shop"));
        Click("UI_Lobby/BG/Gold/GoldBtn");
        Assert.True(IsOpen("UI_Shop"));
    }

    [Fact]
    public void APaidBuyAddsTheGoodsGold()
    {
        AppStore.AnswerPaid(true);
        // The finally resets the store answer even if a click throws, so later buys stay unpaid.
        try
        {
            Click("UI_Lobby/BG/ClassicBtn");
            Click("UI_GameDifficulty/BG/PrimaryBtn");
            Click("UI_Game/BG/Gold/GoldBtn");
            Click("UI_Shop/BG/Goods/Item2/Price");
        }
        finally
        {
            AppStore.AnswerPaid(false);
        }
        // Item2's +130 is added to a starting gold of 0.
        Assert.Equal(130, GameSave.Instance.Gold);
        Assert.Equal("130", Text("UI_Game/BG/Gold/GoldValue/Text"));
        Assert.True(IsOpen("UI_PurchaseSuccess"));
    }

    [Fact]
    public void FreeGoldIsTheVideoAdsReward()
    {
        Click("UI_Lobby/BG/FreeGoldBtn");
        Assert.Contains("视频播放失败", output.ToString());
        OnlineParams("{\"Video\": \"1\"}");
        Click("UI_Lobby/BG/FreeGoldBtn");
        Assert.DoesNotContain("ShowVideoAd", output.ToString());
        // A split count of 3 means the failure message appears twice, once per click, because no
        // ad is shown before the SDK init message.
        Assert.Equal(3, output.ToString().Split("视频播放失败").Length);
        player.Command("send AndroidSDK VideoInitSucc 1");
        Click("UI_Lobby/BG/FreeGoldBtn");
        Assert.Contains("[android] currentActivity.ShowVideoAd()", output.ToString());
        // Argument 1 grants 5 gold; argument 0 grants none, as checked below.
        player.Command("send AndroidSDK OnVideoAdCallBack 1");
        Assert.Equal("5", Text("UI_Lobby/BG/Gold/GoldValue/Text"));
        Click("UI_Lobby/BG/ClassicBtn");
        Click("UI_GameDifficulty/BG/PrimaryBtn");
        Click("UI_Game/BG/FreeGoldBtn");
        // Two ShowVideoAd calls are logged so far, one from the lobby button and one from the game
        // button.
        Assert.Equal(3, output.ToString().Split("ShowVideoAd").Length);
        player.Command("send AndroidSDK OnVideoAdCallBack 0");
        Assert.Equal("5", Text("UI_Game/BG/Gold/GoldValue/Text"));
        Click("UI_Game/BG/PauseBtn");
        // The pause menu's gold button also shows an ad, and its reward takes gold from 5 to 10.
        Click("UI_Pause/BG/GoldBtn");
        player.Command("send AndroidSDK OnVideoAdCallBack 1");
        Assert.Equal("10", Text("UI_Game/BG/Gold/GoldValue/Text"));
    }
}
