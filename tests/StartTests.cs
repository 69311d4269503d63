using System;
using System.IO;
using UnityPlayer;
using Xunit;

public class StartTests
{
    [Fact]
    public void TheLobbyShowsTheSavedGold()
    {
        string prefs = Path.GetTempFileName();
        File.WriteAllText(prefs, "{\"Gold\": 7}");
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", prefs);
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        Player player = Player.Start();
        try
        {
            player.Command("show");
        }
        finally
        {
            player.End();
            Console.SetOut(console);
            File.Delete(prefs);
        }
        Assert.Contains("== UI_Lobby\n", output.ToString());
        Assert.Contains("BG/Gold/GoldValue/Text text=\"7\"", output.ToString());
    }
}
