/*
 * Difficulty selection panel: the three buttons map to levels 1, 2 and 3. If the save holds a map,
 * the choice goes to the UI_LoadTips panel together with StartGame; otherwise StartGame begins a
 * new game with isLoad false. The continue button, shown only while a save exists, resumes at the
 * saved level with isLoad true.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

class UI_GameDifficulty : AUIBase
{
    public DifficultyInfo<bool, int> onStartGame;               //加载游戏委托：是否加载，具体难度等级

    /// <summary>
    /// Assigned by ShowLoadTips just before each SetInfo call.
    /// </summary>
    UI_LoadTips ui;                                             //加载提示UI
    Button primaryBtn, intermediateBtn, advancedBtn;            //难度选择按键
    Button continueBtn;                                         //继续游戏按键
    Button goBack;                                              //返回按键  

    public void SetEvent(DifficultyInfo<bool, int> startGame) {
        onStartGame = startGame;
    }

    void Awake() {
        //添加：按键控件
        primaryBtn = transform.Find("BG/PrimaryBtn").GetComponent<Button>();
        primaryBtn.onClick.AddListener(Primary);  //添加事件

        intermediateBtn = transform.Find("BG/IntermediateBtn").GetComponent<Button>();
        intermediateBtn.onClick.AddListener(Intermediate);

        advancedBtn = transform.Find("BG/AdvancedBtn").GetComponent<Button>();
        advancedBtn.onClick.AddListener(Advanced);

        continueBtn = transform.Find("BG/ContinueBtn").GetComponent<Button>();
        continueBtn.onClick.AddListener(Continue);

        goBack = transform.Find("BG/GoBack").GetComponent<Button>();
        goBack.onClick.AddListener(GoBack);
    }

    void OnEnable() {
        // Rechecked every time the panel is shown, since the save may have changed.
        IsShowContinueBtn();
    }

    /// <summary>
    /// One-shot: the first start clears onStartGame, so later presses do nothing until SetEvent
    /// runs again.
    /// </summary>
    void StartGame(bool isLoad, int level) {
        if (onStartGame != null) {
            onStartGame(isLoad, level);
            onStartGame = null;
        }

    }

    void Primary() {
        if (IsSaveFile()) {
            ShowLoadTips();
            // The load-tips panel receives a delegate bound to StartGame, so any call it makes
            // goes through the same one-shot path.
            ui.SetInfo(new DifficultyInfo<bool, int>(StartGame), 1);
        }
        else
            StartGame(false, 1);
    }

    void Intermediate() {
        if (IsSaveFile()) {
            ShowLoadTips();
            ui.SetInfo(new DifficultyInfo<bool, int>(StartGame), 2);
        }
        else
            StartGame(false, 2);
    }

    void Advanced() {
        if (IsSaveFile()) {
            ShowLoadTips();
            ui.SetInfo(new DifficultyInfo<bool, int>(StartGame), 3);
        }
        else
            StartGame(false, 3);
    }

    void Continue() {
        StartGame(true, GameSave.Instance.SaveLevel);
    }

    /// <summary>是否存在存档文件</summary>
    bool IsSaveFile() {
        // A non-empty SaveMap is treated as an existing save.
        if (GameSave.Instance.SaveMap.Count > 0)
            return true;
        else
            return false;
    }

    /// <summary>是否显示继续游戏按键</summary>
    void IsShowContinueBtn() {
        if (IsSaveFile())
            continueBtn.gameObject.SetActive(true);
        else
            continueBtn.gameObject.SetActive(false);
    }

    /// <summary>显示加载提示UI</summary>
    void ShowLoadTips() {
        ui = UIManager.Instance.GetUI("UI_LoadTips") as UI_LoadTips;
    }
}
