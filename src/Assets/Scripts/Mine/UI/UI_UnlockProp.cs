/*
 * Shows a notice when a prop is unlocked. Each Unlock method sets the matching free flag in
 * GameSave, writes a description into the content text and shows only that prop's icon. The
 * children are found in Awake, so the Unlock methods depend on Awake having run first. The trial
 * button hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
class UI_UnlockProp : AUIBase
{
    private GameEvent onProp;
    private Text content;
    private GameObject ballProp;
    private GameObject ballTyepProp;
    private GameObject changeProp;
    private Button trialBtn;
    private void Awake()
    {
        content = transform.Find("BG/Root/Content").GetComponent<Text>();
        ballProp = transform.Find("BG/Root/Prop/BallProp").gameObject;
        ballTyepProp = transform.Find("BG/Root/Prop/BallTypeProp").gameObject;
        changeProp = transform.Find("BG/Root/Prop/ChangeProp").gameObject;
        trialBtn = transform.Find("BG/Root/TrialBtn").GetComponent<Button>();

        trialBtn.onClick.AddListener(Trial);
    }

    private void UpdateContent(string text)
    {
        content.text = text;
    }

    /// <summary>
    /// Each caller here passes exactly one true flag, so one icon stays visible and the other two
    /// are hidden.
    /// </summary>
    private void ShowProp(bool showBallProp, bool showBallTypeProp,bool showChangeProp)
    {
        ballProp.SetActive(showBallProp);
        ballTyepProp.SetActive(showBallTypeProp);
        changeProp.SetActive(showChangeProp);
    }

    /// <summary>
    /// 解锁单球消除功能
    /// </summary>
    public void UnlockBall()
    {
        // The flag is saved first, so the unlock is recorded before anything is shown.
        GameSave.Instance.IsBallPropFree = true;

        UpdateContent("点击消除任意一个球(消耗2个金币)");

        ShowProp(true,false,false);
    }

    /// <summary>
    /// 解锁同色块消除功能
    /// </summary>
    public void UnlockBallType()
    {
        GameSave.Instance.IsBallTypePropFree = true;

        UpdateContent("消除所有相同颜色的球(消耗4个金币)");

        ShowProp(false, true, false);
    }

    /// <summary>
    /// 解锁交换消除功能
    /// </summary>
    public void UnlockChange()
    {
        GameSave.Instance.IsChangePropFree = true;

        UpdateContent("交换两个球的位置(消耗2个金币)");

        ShowProp(false, false, true);
    }

    private void Trial()
    {
        // Hiding the panel is the only thing this button does.
        gameObject .SetActive(false);
    }

}
