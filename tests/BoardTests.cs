using System;
using System.Collections.Generic;
using System.IO;
using StateMachines.Game;
using UnityEngine;
using UnityEngine.UI;
using UnityPlayer;
using Xunit;

// The board's rules, played through the main scene: a board is 81 chars, row by row, '.' free, a digit a ball's colour.
public class BoardTests : IDisposable
{
    readonly string prefs = Path.GetTempFileName();
    Player player;

    public BoardTests()
    {
        File.WriteAllText(prefs, "{}");
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", prefs);
        Environment.SetEnvironmentVariable("UNITY_SEED", "1");
        player = Player.Start();
    }

    public void Dispose()
    {
        player.End();
        File.Delete(prefs);
    }

    // A saved game, continued from the lobby (classic) or started as checkpoint 1 with its target.
    void Play(int level, string board, int target = 0)
    {
        List<int> map = new List<int>();
        foreach (char c in board)
        {
            map.Add(c == '.' ? -1 : c - '0');
        }
        GameSave.Instance.SaveMap = map;
        GameSave.Instance.SaveBall = new List<int> { 6, 6, 6 };
        GameSave.Instance.SaveLevel = level;
        if (target == 0)
        {
            player.Command("click UI_Lobby/BG/ClassicBtn");
            player.Command("click UI_GameDifficulty/BG/ContinueBtn");
        }
        else
        {
            GameDefine.model = GameModel.Checkpoint;
            new GameStateMachine(() => { }, GameModel.Checkpoint, 1, target, true, level);
            player.Frames(1);
        }
    }

    void Move(int x, int y, int toX, int toY)
    {
        Click("BG/MapRoot/Map/" + x + "_" + y);
        Click("BG/MapRoot/Map/" + toX + "_" + toY);
    }

    void Click(string path) => player.Command("click UI_Game/" + path);

    static GameObject Cell(int x, int y) => GridManager.Instance.GetGridArray(x, y);

    static int At(int x, int y) => GridManager.Instance.BallByGrid[Cell(x, y)]?.GetComponent<Ball>().BallType ?? -1;

    static string Text(string path) => UIManager.Instance.GetUI("UI_Game").transform.Find(path).GetComponent<Text>().text;

    [Fact]
    public void FiveOfAColourGoInEachDirectionFourStay()
    {
        Play(1, "0000....1" + ".......31" + "......3.1" + ".....3..1" + "2...3...." +
                ".2......." + "..2...012" + "...2..34." + "444......");
        Move(6, 6, 4, 0);
        Move(7, 6, 8, 4);
        Move(8, 6, 4, 8);
        Move(6, 7, 3, 5);
        Assert.Equal(40, GameSave.Instance.Score);
        Assert.Equal(4, GridManager.Instance.OccupyGridList.Count);
        Move(7, 7, 3, 8);
        Assert.Equal(40, GameSave.Instance.Score);
        Assert.Equal(new[] { 4, 4, 4, 4 }, new[] { At(0, 8), At(1, 8), At(2, 8), At(3, 8) });
        Assert.Equal(7, GridManager.Instance.OccupyGridList.Count);
    }

    [Fact]
    public void AWalledInCellIsRefusedAFreePathIsWalkedInOrder()
    {
        Play(2, "01......." + ".2......." + ".1......." + ".2......." + ".1......." +
                ".2......." + ".1......." + ".2......3" + ".......4.");
        Move(0, 0, 8, 8);
        Assert.Equal("不能移动到这个位置", Text("BG/TipsText"));
        Assert.Equal(-1, At(8, 8));
        Assert.True(Routing.Instance.IsRouting(Cell(0, 0).GetComponent<Grid>(), Cell(2, 7).GetComponent<Grid>(), GridManager.Instance.GetMoveMap()));
        Assert.Equal("0_1 0_2 0_3 0_4 0_5 0_6 0_7 0_8 1_8 2_8 2_7", string.Join(" ", Routing.Instance.GetRoute().ConvertAll(g => g.name)));
        Move(0, 0, 2, 7);
        Assert.Equal(0, At(2, 7));
        Assert.Equal(Cell(2, 7).transform.position, GridManager.Instance.BallByGrid[Cell(2, 7)].transform.position);
    }

    [Theory]
    [InlineData(7, false)]
    [InlineData(6, true)]
    public void TheGameIsLostAtTheFreeCellThreshold(int free, bool lost)
    {
        char[] board = new char[81];
        for (int i = 0; i < 81; i++)
        {
            board[i] = (char)('0' + (i % 9 + 2 * (i / 9)) % 5);
        }
        foreach (int i in new[] { 0, 2, 4, 6, 8, 18, 20 }[..free])
        {
            board[i] = '.';
        }
        Play(1, new string(board));
        Move(8, 8, 0, 0);
        Assert.Equal(lost, UIManager.Instance.IsOpend("UI_GameOver"));
    }

    [Theory]
    [InlineData(10, true)]
    [InlineData(12, false)]
    public void ACheckpointIsWonAtItsTarget(int target, bool won)
    {
        Play(1, "0000....." + new string('.', 71) + "0", target);
        Move(8, 8, 4, 0);
        Assert.Equal(won, UIManager.Instance.IsOpend("UI_GameOver"));
        Assert.Equal(won ? 2 : 1, GameSave.Instance.PassValue);
    }

    [Fact]
    public void APropIsRefusedWhenLockedOrUnaffordableAndTakenWhenFree()
    {
        Play(1, "1" + new string('.', 80));
        Click("BG/Prop/BallProp");
        Assert.Equal("分数达到10解锁该道具", Text("BG/TipsText"));
        GameSave.Instance.Score = 10;
        GameSave.Instance.Gold = 1;
        Click("BG/Prop/BallProp");
        Assert.Equal("金币不足", Text("BG/TipsText"));
        Assert.False(PropManager.Instance.GetBallProp());
        GameSave.Instance.IsBallPropFree = true;
        Click("BG/Prop/BallProp");
        Assert.True(PropManager.Instance.GetBallProp());
        Move(0, 0, 0, 0);
        Assert.Equal(-1, At(0, 0));
        Assert.False(GameSave.Instance.IsBallPropFree);
        Assert.Equal(1, GameSave.Instance.Gold);
    }

    [Fact]
    public void GameSaveReadsBackFromThePrefsFile()
    {
        GameSave.Instance.Gold = 7;
        GameSave.Instance.PassValue = 3;
        GameSave.Instance.IsChangePropFree = true;
        GameSave.Instance.SaveMap = new List<int> { 1, -1, 2 };
        GameSave.Instance.StarUnlockList = new List<int> { 1, 2 };
        player.End();
        player = Player.Start();
        Assert.Equal(7, GameSave.Instance.Gold);
        Assert.Equal(3, GameSave.Instance.PassValue);
        Assert.True(GameSave.Instance.IsChangePropFree);
        Assert.Equal(new List<int> { 1, -1, 2 }, GameSave.Instance.SaveMap);
        Assert.Equal(new List<int> { 1, 2 }, GameSave.Instance.StarUnlockList);
    }
}
