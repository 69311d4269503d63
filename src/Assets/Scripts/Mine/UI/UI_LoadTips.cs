/*
 * Asks the player whether to start a new game or continue the saved one, then reports the choice
 * through the DifficultyInfo callback given to SetInfo. A new game passes the level given to
 * SetInfo and wipes the save in GameSave. Continuing passes the level stored in the save. The
 * callback runs at most once per SetInfo.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
class UI_LoadTips : AUIBase
{
    private DifficultyInfo<bool, int> onGameStart;
    private Button newGame;
    private Button saveGame;
    private int gameLevel;
    private void Awake()
    {
        newGame = transform.Find("BG/Root/NewGame").GetComponent<Button>();
        newGame.onClick.AddListener(NewGame);
        saveGame = transform.Find("BG/Root/SaveGame").GetComponent<Button>();
        saveGame.onClick.AddListener(SaveGame);
    }

    public  void SetInfo(DifficultyInfo<bool,int> gameStart, int level)
    {
        onGameStart = gameStart;
        gameLevel = level;
    }

    /// <summary>
    /// 开始游戏
    /// </summary>
    private void StartGame(bool isLoad, int level)
    {
        // With no pending callback the buttons still close the dialog, and NewGame still clears
        // the save.
        if(onGameStart != null)
        {
            onGameStart.Invoke(isLoad,level);
            onGameStart = null;
        }
    }

    /// <summary>
    /// 开启新游戏
    /// </summary>
    private void NewGame()
    {
        // The callback runs before ClearFile, so during the call the old save data is still in
        // GameSave.
        StartGame(false,gameLevel);
        ClearFile();
        CloseUI();
    }

    /// <summary>
    /// 加载存档的游戏
    /// </summary>
    private void SaveGame()
    {
        StartGame(true, GameSave.Instance.SaveLevel);
        CloseUI();
    }

    /// <summary>
    ///  清空游戏存档
    /// </summary>
    private void ClearFile()
    {
        // Leaves the save with an empty map and ball list, a score of 0 and a level of 0.
        List<int> tmp = new List<int>();
        GameSave.Instance.SaveMap = tmp;
        GameSave.Instance.SaveBall = tmp;
        GameSave.Instance.SaveScore = 0;
        GameSave.Instance.SaveLevel = 0;
    }

    private void CloseUI()
    {
        gameObject.SetActive(false);
    }
}
