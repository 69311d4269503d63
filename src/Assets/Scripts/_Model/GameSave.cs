/*
 * Keeps the round score and the gold callback in memory and reads or writes every other value
 * straight through PlayerPrefs on each access, with a fixed default for a missing key. Bools are
 * stored as 1 or 0 and integer lists as comma-joined strings. Setting Gold also reports the new
 * value through onChangeGold.
 */
using System.Collections.Generic;
using UnityEngine;

///<summary>
///游戏存档：除本局分数和金币回调外都存于PlayerPrefs
///</summary>
internal class GameSave
{
    private static GameSave instance = new GameSave();
    //本局分数
    public int Score;
    //金币变化回调
    public GameEvent<int> onChangeGold;

    public static GameSave Instance
    {
        get { return instance; }
    }

    //上次启动时的累计游戏时间(分钟)
    public int LastGameTime
    {
        get { return PlayerPrefs.GetInt("LastGameTime", 0); }
        set { PlayerPrefs.SetInt("LastGameTime", value); }
    }

    //累计游戏时间(分钟)
    public int GameTime
    {
        get { return PlayerPrefs.GetInt("GameTime", 0); }
        set { PlayerPrefs.SetInt("GameTime", value); }
    }

    public int HighScore
    {
        get { return PlayerPrefs.GetInt("HighScore", 0); }
        set { PlayerPrefs.SetInt("HighScore", value); }
    }

    public int Gold
    {
        get { return PlayerPrefs.GetInt("Gold", 0); }
        set
        {
            PlayerPrefs.SetInt("Gold", value);
            if (onChangeGold != null)
            {
                onChangeGold(value);
            }
        }
    }

    //经典模式存档：每个格子的球类型，没有球为-1
    public List<int> SaveMap
    {
        // Each read parses a new list, so changing the returned list stores nothing until it is
        // assigned back.
        get { return GetList("SaveMap"); }
        set { SetList("SaveMap", value); }
    }

    //经典模式存档：待出现的球
    public List<int> SaveBall
    {
        get { return GetList("SaveBall"); }
        set { SetList("SaveBall", value); }
    }

    public int SaveScore
    {
        get { return PlayerPrefs.GetInt("SaveScore", 0); }
        set { PlayerPrefs.SetInt("SaveScore", value); }
    }

    public int SaveLevel
    {
        get { return PlayerPrefs.GetInt("SaveLevel", 0); }
        set { PlayerPrefs.SetInt("SaveLevel", value); }
    }

    //道具免费使用一次
    public bool IsBallPropFree
    {
        // Any stored value other than 1 reads as false.
        get { return PlayerPrefs.GetInt("IsBallPropFree", 0) == 1; }
        set { PlayerPrefs.SetInt("IsBallPropFree", value ? 1 : 0); }
    }

    public bool IsBallTypePropFree
    {
        get { return PlayerPrefs.GetInt("IsBallTypePropFree", 0) == 1; }
        set { PlayerPrefs.SetInt("IsBallTypePropFree", value ? 1 : 0); }
    }

    public bool IsChangePropFree
    {
        get { return PlayerPrefs.GetInt("IsChangePropFree", 0) == 1; }
        set { PlayerPrefs.SetInt("IsChangePropFree", value ? 1 : 0); }
    }

    //下一个要通过的关卡ID，从第一关开始
    public int PassValue
    {
        get { return PlayerPrefs.GetInt("PassValue", 1); }
        set { PlayerPrefs.SetInt("PassValue", value); }
    }

    //已通过的关卡ID
    public List<int> StarUnlockList
    {
        get { return GetList("StarUnlockList"); }
        set { SetList("StarUnlockList", value); }
    }

    //列表以逗号分隔存储
    private List<int> GetList(string key)
    {
        List<int> list = new List<int>();
        // A missing key gives an empty string whose only piece is skipped, so the result is an
        // empty list; "3,5,7" gives [3, 5, 7], and a piece that is not an integer makes int.Parse
        // throw.
        foreach (string item in PlayerPrefs.GetString(key, "").Split(','))
        {
            if (item != "")
            {
                list.Add(int.Parse(item));
            }
        }
        return list;
    }

    private void SetList(string key, List<int> list)
    {
        // Negative values such as the -1 for an empty cell are written with their sign and parse
        // back unchanged.
        PlayerPrefs.SetString(key, string.Join(",", list));
    }
}
