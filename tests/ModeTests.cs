using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The jobs of the lobby and both modes, played from the lobby as a person plays them.
public class ModeTests : GameTest
{
    const string Checkpoints = "UI_GameCheckpoint/BG/Page/MovePage1/";

    static List<int> Upcoming() => BallManager.Instance.randomBallList.ConvertAll(b => b.GetComponent<Ball>().BallType);

    [Fact]
    public void AClassicGameStartsWithThreeBallsAndAMoveBringsThreeMore()
    {
        Click("UI_Lobby/BG/ClassicBtn");
        // Going back from the difficulty screen returns to the lobby, and the next click opens it
        // again.
        Click("UI_GameDifficulty/BG/GoBack");
        Assert.True(IsOpen("UI_Lobby"));
        Click("UI_Lobby/BG/ClassicBtn");
        Click("UI_GameDifficulty/BG/PrimaryBtn");
        Assert.Equal(3, Balls());
        Assert.Equal(3, Upcoming().Count);
        // Take the first occupied cell and the first free one. With seed 1 this move is not
        // refused and forms no line.
        Grid from = GridManager.Instance.OccupyGridList[0].GetComponent<Grid>();
        Grid to = GridManager.Instance.NoOccupyGridList[0].GetComponent<Grid>();
        GameObject ball = GridManager.Instance.BallByGrid[from.gameObject];
        Move(from.x, from.y, to.x, to.y);
        // The same ball object moves; it is not replaced.
        Assert.Same(ball, GridManager.Instance.BallByGrid[to.gameObject]);
        Assert.Equal(to.transform.position, ball.transform.position);
        // Three balls plus the three added by the move.
        Assert.Equal(6, Balls());
    }

    [Fact]
    public void ASavedGameContinuesAndANewGameClearsTheSave()
    {
        // Level 2, with balls 1, 2 and 3 along row 0 and a score of 12.
        Continue(2, "1...2...3" + new string('.', 72), 12);
        // Moving the 1 to (4,4) forms no line, so the score stays 12.
        Move(0, 0, 4, 4);
        string board = Board();
        List<int> upcoming = Upcoming();
        Click("UI_Game/BG/PauseBtn");
        // Saving returns to the lobby, and a new game then asks whether to load the save.
        Click("UI_Pause/BG/SaveBtn");
        Click("UI_Lobby/BG/ClassicBtn");
        Click("UI_GameDifficulty/BG/PrimaryBtn");
        Click("UI_LoadTips/BG/Root/SaveGame");
        // The loaded game has the same board, the same upcoming balls and the saved score.
        Assert.Equal(board, Board());
        Assert.Equal(upcoming, Upcoming());
        Assert.Equal("12", Text("UI_Game/BG/Score"));
        Click("UI_Game/BG/PauseBtn");
        Click("UI_Pause/BG/SaveBtn");
        Click("UI_Lobby/BG/ClassicBtn");
        // After the second save Continue still shows. New game then empties the saved map and
        // starts a fresh three-ball board.
        Assert.True(Active("UI_GameDifficulty/BG/ContinueBtn"));
        Click("UI_GameDifficulty/BG/PrimaryBtn");
        Click("UI_LoadTips/BG/Root/NewGame");
        Assert.Empty(GameSave.Instance.SaveMap);
        Assert.Equal(3, Balls());
    }

    [Fact]
    public void ACheckpointReachedUnlocksTheNext()
    {
        Click("UI_Lobby/BG/CheckpointBtn");
        Click("UI_GameCheckpoint/BG/GoBack");
        Assert.True(IsOpen("UI_Lobby"));
        Click("UI_Lobby/BG/CheckpointBtn");
        // Only checkpoint 1 starts unlocked, and 15 shows its locked state.
        Assert.True(Active(Checkpoints + "1/Unlock"));
        Assert.False(Active(Checkpoints + "2/Unlock"));
        Assert.True(Active(Checkpoints + "15/locking"));
        Click(Checkpoints + "1/Unlock");
        Assert.Equal("目标:10", Text("UI_Game/BG/CheckpointScore"));
        // Setting the score does not win by itself; the win is checked when the next move ends.
        GameSave.Instance.Score = 10;
        Grid from = GridManager.Instance.OccupyGridList[0].GetComponent<Grid>();
        Grid to = GridManager.Instance.NoOccupyGridList[0].GetComponent<Grid>();
        Move(from.x, from.y, to.x, to.y);
        Assert.True(Active("UI_GameOver/BG/Win"));
        Click("UI_GameOver/BG/GoBackBtn");
        Click("UI_Lobby/BG/CheckpointBtn");
        // Winning checkpoint 1 unlocks checkpoint 2.
        Assert.True(Active(Checkpoints + "2/Unlock"));
    }

    [Fact]
    public void PropsAreFreeOnceUnlockedThenCostGold()
    {
        // A score of 44 plus 10 for the row of 0s makes 54, which opens the unlock dialog for the
        // colour prop.
        Continue(1, "0000....." + "1.1.1...." + "2.3......" + new string('.', 53) + "0", 44);
        Move(8, 8, 4, 0);
        Assert.Equal("消除所有相同颜色的球(消耗4个金币)", Text("UI_UnlockProp/BG/Root/Content"));
        // After the trial button the prop is used on the 1 at (2,1). This clears every 1 and
        // leaves row 2 as it was.
        Click("UI_UnlockProp/BG/Root/TrialBtn");
        Click("UI_Game/BG/Prop/BallTypeProp");
        Click("UI_Game/BG/MapRoot/Map/2_1");
        Assert.Equal("2.3......", Board().Substring(18, 9));
        Assert.Equal(".........", Board().Substring(9, 9));
        // The change prop swaps the 2 at (0,2) with the 3 at (2,2), and it costs 2 of the 5 gold.
        GameSave.Instance.Gold = 5;
        Click("UI_Game/BG/Prop/ChangeProp");
        Move(0, 2, 2, 2);
        Assert.Equal("3.2", Board().Substring(18, 3));
        Assert.Equal(3, GameSave.Instance.Gold);
    }

    [Fact]
    public void PauseContinuesOrRestartsAFreshBoard()
    {
        Continue(1, "1...2...3" + new string('.', 72), 12);
        Click("UI_Game/BG/PauseBtn");
        // Continue closes the pause screen and keeps the board.
        Click("UI_Pause/BG/ContinueBtn");
        Assert.False(IsOpen("UI_Pause"));
        Assert.Equal(3, Balls());
        Assert.True(GridManager.Instance.BallByGrid[Cell(0, 0)] != null);
        Click("UI_Game/BG/PauseBtn");
        // Restart gives a fresh board: score 0, (0,0) empty and three new balls.
        Click("UI_Pause/BG/RestartBtn");
        Assert.Equal("0", Text("UI_Game/BG/Score"));
        Assert.Equal(-1, At(0, 0));
        Assert.Equal(3, Balls());
    }

    [Fact]
    public void GameOverShowsTheScoresThenRestartsOrGoesBack()
    {
        // A score of 30 beats the stored high score of 20, so both fields read 30.
        GameSave.Instance.HighScore = 20;
        Continue(1, FullBoard(6), 30);
        Move(8, 8, 0, 0);
        Assert.Equal("30", Text("UI_GameOver/BG/Score"));
        Assert.Equal("30", Text("UI_GameOver/BG/HighScore"));
        // Over is shown rather than Win, because this is a classic game.
        Assert.True(Active("UI_GameOver/BG/Over"));
        Click("UI_GameOver/BG/RestartBtn");
        Assert.False(IsOpen("UI_GameOver"));
        Assert.Equal(3, Balls());
        Click("UI_Game/BG/PauseBtn");
        // Saving from pause returns to the lobby, so Continue can start the second loss.
        Click("UI_Pause/BG/SaveBtn");
        Continue(1, FullBoard(6));
        Move(8, 8, 0, 0);
        Click("UI_GameOver/BG/GoBackBtn");
        Assert.True(IsOpen("UI_Lobby"));
        // Going back closes the game screen as well.
        Assert.False(IsOpen("UI_Game"));
    }

    [Fact]
    public void HelpOpensFromTheLobbyAndTheGameAndGoesBack()
    {
        Click("UI_Lobby/BG/HelpBtn");
        Click("UI_Help/BG/GoBack");
        Assert.False(IsOpen("UI_Help"));
        Click("UI_Lobby/BG/ClassicBtn");
        Click("UI_GameDifficulty/BG/PrimaryBtn");
        Click("UI_Game/BG/HelpBtn");
        Assert.True(IsOpen("UI_Help"));
        Click("UI_Help/BG/GoBack");
        Assert.False(IsOpen("UI_Help"));
        Assert.True(IsOpen("UI_Game"));
    }

    [Fact]
    public void TheSpaceKeyInTheLobbyDeletesAllSavedData()
    {
        GameSave.Instance.Gold = 9;
        GameSave.Instance.PassValue = 4;
        player.Command("key Space");
        Assert.Equal(0, GameSave.Instance.Gold);
        // PassValue goes back to 1, the first checkpoint.
        Assert.Equal(1, GameSave.Instance.PassValue);
    }
}
