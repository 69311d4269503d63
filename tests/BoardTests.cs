using System;
using System.Collections.Generic;
using System.IO;
using StateMachines.Game;
using UnityEngine;
using UnityEngine.UI;
using UnityPlayer;
using Xunit;

// The board's rules, played through the main scene.
public class BoardTests : GameTest
{
    // A saved game, continued from the lobby (classic) or started as checkpoint 1 with its target.
    void Play(int level, string board, int target = 0)
    {
        // A zero target plays a classic game; any other value starts checkpoint 1 with that
        // target.
        if (target == 0)
        {
            Continue(level, board);
        }
        else
        {
            Save(level, board);
            GameDefine.model = GameModel.Checkpoint;
            new GameStateMachine(() => { }, GameModel.Checkpoint, 1, target, true, level);
            player.Frames(1);
        }
    }

    [Fact]
    public void FiveOfAColourGoInEachDirectionFourStay()
    {
        // Each of the first four moves completes a line of five: a row of 0s, a column of 1s, a
        // down-right diagonal of 2s and an up-right diagonal of 3s.
        Play(1, "0000....1" + ".......31" + "......3.1" + ".....3..1" + "2...3...." +
                ".2......." + "..2...012" + "...2..34." + "444......");
        Move(6, 6, 4, 0);
        Move(7, 6, 8, 4);
        Move(8, 6, 4, 8);
        Move(6, 7, 3, 5);
        // Four lines at 10 points each make 40. A clearing move brings no new balls, so only the
        // 4s at (7,7) and in row 8 are left.
        Assert.Equal(40, GameSave.Instance.Score);
        Assert.Equal(4, Balls());
        // Four 4s in a row neither score nor clear, so the move adds three balls: 4 + 3 = 7.
        Move(7, 7, 3, 8);
        Assert.Equal(40, GameSave.Instance.Score);
        Assert.Equal(new[] { 4, 4, 4, 4 }, new[] { At(0, 8), At(1, 8), At(2, 8), At(3, 8) });
        Assert.Equal(7, Balls());
    }

    [Fact]
    public void AWalledInCellIsRefusedAFreePathIsWalkedInOrder()
    {
        Play(2, "01......." + ".2......." + ".1......." + ".2......." + ".1......." +
                ".2......." + ".1......." + ".2......3" + ".......4.");
        // (8,8) is boxed in by the 4 at (7,8) and the 3 at (8,7).
        Move(0, 0, 8, 8);
        Assert.Equal("不能移动到这个位置", Text("UI_Game/BG/TipsText"));
        Assert.Equal(-1, At(8, 8));
        Assert.True(Routing.Instance.IsRouting(Cell(0, 0).GetComponent<Grid>(), Cell(2, 7).GetComponent<Grid>(), GridManager.Instance.GetMoveMap()));
        // Column 1 is filled down to row 7, so the route runs down column 0 and round beneath it.
        // It leaves out the start and ends on the target.
        Assert.Equal("0_1 0_2 0_3 0_4 0_5 0_6 0_7 0_8 1_8 2_8 2_7", string.Join(" ", Routing.Instance.GetRoute().ConvertAll(g => g.name)));
        Move(0, 0, 2, 7);
        Assert.Equal(0, At(2, 7));
        // The ball has reached its cell by the time the click returns.
        Assert.Equal(Cell(2, 7).transform.position, GridManager.Instance.BallByGrid[Cell(2, 7)].transform.position);
    }

    [Theory]
    [InlineData(7, false)]
    [InlineData(6, true)]
    public void TheGameIsLostAtTheFreeCellThreshold(int free, bool lost)
    {
        // The moved ball lands on cell 0 and forms no line. The three new balls then leave 4 free
        // cells out of 7, or 3 out of 6.
        Play(1, FullBoard(free));
        Move(8, 8, 0, 0);
        Assert.Equal(lost, IsOpen("UI_GameOver"));
    }

    [Theory]
    [InlineData(10, true)]
    [InlineData(12, false)]
    public void ACheckpointIsWonAtItsTarget(int target, bool won)
    {
        // One move completes the row of 0s for 10 points, which meets a target of 10 and falls
        // short of 12.
        Play(1, "0000....." + new string('.', 71) + "0", target);
        Move(8, 8, 4, 0);
        Assert.Equal(won, IsOpen("UI_GameOver"));
        // A win raises the reached checkpoint from 1 to 2.
        Assert.Equal(won ? 2 : 1, GameSave.Instance.PassValue);
        Assert.Equal(won ? 0 : 3, Balls()); // a board left empty gets three new balls
    }

    [Fact]
    public void APropIsRefusedWhenLockedOrUnaffordableAndTakenWhenFree()
    {
        Play(1, "1" + new string('.', 80));
        // At score 0 the prop is still locked.
        Click("UI_Game/BG/Prop/BallProp");
        Assert.Equal("分数达到10解锁该道具", Text("UI_Game/BG/TipsText"));
        GameSave.Instance.Score = 10;
        GameSave.Instance.Gold = 1;
        Click("UI_Game/BG/Prop/BallProp");
        Assert.Equal("金币不足", Text("UI_Game/BG/TipsText"));
        Assert.False(PropManager.Instance.GetBallProp());
        GameSave.Instance.IsBallPropFree = true;
        Click("UI_Game/BG/Prop/BallProp");
        Assert.True(PropManager.Instance.GetBallProp());
        // Clicking the same cell twice uses the ball prop on the 1 at (0,0).
        Move(0, 0, 0, 0);
        Assert.Equal(-1, At(0, 0));
        // A free use clears the free flag and leaves the gold at 1.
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
        // Restarting the player makes GameSave read its values back from the prefs file, -1
        // included.
        player.End();
        player = Player.Start();
        Assert.Equal(7, GameSave.Instance.Gold);
        Assert.Equal(3, GameSave.Instance.PassValue);
        Assert.True(GameSave.Instance.IsChangePropFree);
        Assert.Equal(new List<int> { 1, -1, 2 }, GameSave.Instance.SaveMap);
        Assert.Equal(new List<int> { 1, 2 }, GameSave.Instance.StarUnlockList);
    }
}
