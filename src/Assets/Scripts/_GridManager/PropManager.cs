/*
 * Wires three prop buttons, found by child name, to TakeProp, which keeps at most one prop
 * selected as an index into parallel arrays of names, unlock scores, gold costs and hint texts. A
 * prop is selected only once the round score reaches its unlock score and the prop is free or gold
 * covers its cost; otherwise GridManager shows a message. Other code polls the Get methods to
 * learn which prop is active and calls InitProp to cancel it.
 */
using UnityEngine;
using UnityEngine.UI;

///<summary>
///道具管理：消除球、消除同色球、交换球
///</summary>
internal class PropManager : MonoBehaviour
{
    private static PropManager instance;
    //道具按键节点名
    private static readonly string[] propNames = { "BallProp", "BallTypeProp", "ChangeProp" };
    /// <summary>
    /// Same index order as propNames: 0 removes one ball, 1 removes a colour, 2 swaps.
    /// </summary>
    private static readonly int[] unlockScores = { GameDefine.ballUnlockScore, GameDefine.ballTypeUnlockScore, GameDefine.changeUnlockScore };
    private static readonly int[] propGolds = { GameDefine.removeBallGold, GameDefine.removeBallTypeGold, GameDefine.changeBallGold };
    private static readonly string[] propTexts = { "点击消除任意一个球(消耗2个金币)", "消除所有相同颜色的球(消耗4个金币)", "交换两个球的位置(消耗2个金币)" };
    private Button[] props = new Button[3];
    //选中的道具，-1为没有
    private int prop = -1;
    private GameEvent<string> onShowText;
    private GameEvent onHideText;

    public static PropManager Instance
    {
        get { return instance; }
    }

    private void Awake()
    {
        instance = this;
        for (int i = 0; i < props.Length; i++)
        {
            // Copied each pass so every listener passes its own index, not the loop's final value.
            int index = i;
            props[i] = transform.Find(propNames[i]).GetComponent<Button>();
            props[i].onClick.AddListener(() => TakeProp(index));
        }
    }

    public void SetText(GameEvent<string> showText, GameEvent hideText)
    {
        onShowText = showText;
        onHideText = hideText;
    }

    //达到解锁分数且免费或金币足够时选中道具
    private void TakeProp(int index)
    {
        // Gold is only checked here, not spent; a free prop skips the check.
        bool[] isFree = { GameSave.Instance.IsBallPropFree, GameSave.Instance.IsBallTypePropFree, GameSave.Instance.IsChangePropFree };
        if (GameSave.Instance.Score < unlockScores[index])
        {
            GridManager.Instance.GoShowText("分数达到" + unlockScores[index] + "解锁该道具");
        }
        else if (!isFree[index] && GameSave.Instance.Gold < propGolds[index])
        {
            GridManager.Instance.GoShowText("金币不足");
        }
        else
        {
            // Clears any earlier selection and its hint first, so one prop stays active.
            InitProp();
            prop = index;
            props[index].GetComponent<BasicTween>().Play();
            if (onShowText != null)
            {
                onShowText(propTexts[index]);
            }
        }
    }

    public bool GetBallProp()
    {
        return prop == 0;
    }

    public bool GetBallTypeProp()
    {
        return prop == 1;
    }

    public bool GetBallChangeBallProp()
    {
        return prop == 2;
    }

    //取消所有道具
    public void InitProp()
    {
        prop = -1;
        InitPropTwenn();
        if (onHideText != null)
        {
            onHideText();
        }
    }

    //关闭道具的提示动效
    public void InitPropTwenn()
    {
        foreach (Button button in props)
        {
            button.GetComponent<BasicTween>().Clear();
        }
    }

    //道具按键节点开关
    public void SetPauseNode(bool stop)
    {
        foreach (Button button in props)
        {
            // Takes the argument as it is: true lets the buttons receive clicks, false blocks
            // them.
            button.GetComponent<Image>().raycastTarget = stop;
        }
    }
}
