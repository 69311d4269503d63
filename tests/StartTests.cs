/*
 * Saves 7 gold, restarts the player, and checks that the lobby's show dump displays that gold.
 */
using UnityPlayer;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void TheLobbyShowsTheSavedGold()
    {
        GameSave.Instance.Gold = 7;
        player.End();
        player = Player.Start();
        player.Command("show");
        Assert.Contains("== UI_Lobby\n", output.ToString());
        Assert.Contains("BG/Gold/GoldValue/Text text=\"7\"", output.ToString());
    }
}
