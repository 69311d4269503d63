using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityPlayer;

// The main scene started as the player starts it, with its own prefs file, seed and online parameters, its output kept.
// A board is 81 chars, row by row: '.' free, a digit a ball's colour.
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// Every public static of AndroidSDK is read once. Each test captures their values when it is
    /// built and restores them in Dispose, so SDK state set by one test does not reach the next.
    /// </summary>
    static readonly FieldInfo[] sdkStatics = typeof(AndroidSDK).GetFields(BindingFlags.Public | BindingFlags.Static);
    readonly object[] sdkValues = Array.ConvertAll(sdkStatics, f => f.GetValue(null));
    readonly string prefs = Path.GetTempFileName(), online = Path.GetTempFileName();
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter output = new StringWriter();
    protected Player player;

    protected GameTest()
    {
        // An empty JSON object, so each test starts with no saved data.
        File.WriteAllText(prefs, "{}");
        // The environment is set before Player.Start, so the player starts with this prefs file,
        // seed 1 and no online parameters.
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", prefs);
        Environment.SetEnvironmentVariable("UNITY_SEED", "1");
        Environment.SetEnvironmentVariable("UNITY_ONLINE_PARAMS", null);
        // The console is redirected before the start, so startup output is captured too.
        Console.SetOut(output);
        player = Player.Start();
    }

    public virtual void Dispose()
    {
        // The player ends before the console is restored, so all its output lands in `output`.
        player.End();
        Console.SetOut(console);
        File.Delete(prefs);
        File.Delete(online);
        for (int i = 0; i < sdkStatics.Length; i++)
        {
            sdkStatics[i].SetValue(null, sdkValues[i]);
        }
    }

    // The SDK's online parameters, then its answer that it has them, as the player sends it.
    protected void OnlineParams(string json)
    {
        // The file is written before its path is set and before the answer is sent.
        File.WriteAllText(online, json);
        Environment.SetEnvironmentVariable("UNITY_ONLINE_PARAMS", online);
        player.Command("send AndroidSDK GetParamBack ok");
    }

    // A saved classic game continued from the lobby.
    protected void Continue(int level, string board, int score = 0)
    {
        Save(level, board, score);
        player.Command("click UI_Lobby/BG/ClassicBtn");
        player.Command("click UI_GameDifficulty/BG/ContinueBtn");
    }

    protected static void Save(int level, string board, int score = 0)
    {
        List<int> map = new List<int>();
        foreach (char c in board)
        {
            // '.' becomes -1 and a digit becomes its value, so "1.2" gives 1, -1, 2.
            map.Add(c == '.' ? -1 : c - '0');
        }
        GameSave.Instance.SaveMap = map;
        // Three upcoming balls, all of colour 6.
        GameSave.Instance.SaveBall = new List<int> { 6, 6, 6 };
        GameSave.Instance.SaveScore = score;
        GameSave.Instance.SaveLevel = level;
    }

    // A board with no line of five, its first `free` cells of 0,2,4,6,8,18,20 left free.
    protected static string FullBoard(int free)
    {
        char[] board = new char[81];
        for (int i = 0; i < 81; i++)
        {
            // The colour is (x + 2y) mod 5. Row neighbours differ by 1, column neighbours by 2,
            // and diagonal neighbours by 3 and 1, so no two touching cells match and there is no
            // line of five. Cell 10 (x 1, y 1) gets 3.
            board[i] = (char)('0' + (i % 9 + 2 * (i / 9)) % 5);
        }
        // None of these cells touch. A `free` over 7 throws, and 0 leaves the board full.
        foreach (int i in new[] { 0, 2, 4, 6, 8, 18, 20 }[..free])
        {
            board[i] = '.';
        }
        return new string(board);
    }

    // The colour in each cell, row by row.
    protected static string Board()
    {
        string board = "";
        for (int y = 0; y < 9; y++)
        {
            for (int x = 0; x < 9; x++)
            {
                // Same format as the board strings taken in, so the two can be compared.
                board += At(x, y) < 0 ? "." : At(x, y).ToString();
            }
        }
        return board;
    }

    protected void Move(int x, int y, int toX, int toY)
    {
        Click("UI_Game/BG/MapRoot/Map/" + x + "_" + y);
        Click("UI_Game/BG/MapRoot/Map/" + toX + "_" + toY);
    }

    protected void Click(string path) => player.Command("click " + path);

    protected static GameObject Cell(int x, int y) => GridManager.Instance.GetGridArray(x, y);

    /// <summary>
    /// An empty cell reads as -1, as in the board strings.
    /// </summary>
    protected static int At(int x, int y) => GridManager.Instance.BallByGrid[Cell(x, y)]?.GetComponent<Ball>().BallType ?? -1;

    protected static int Balls() => GridManager.Instance.OccupyGridList.Count;

    protected string Text(string path) => player.Canvas.Find(path).GetComponent<Text>().text;

    protected bool Active(string path) => player.Canvas.Find(path).gameObject.activeInHierarchy;

    protected static bool IsOpen(string name) => UIManager.Instance.IsOpend(name);
}
