/*
 * Game setup state. On entry it shows the banner ad, closes the unlock-prop UI and opens the game
 * UI with the machine's mode, checkpoint and difficulty. It then resets the score, initializes the
 * ball, grid and prop managers, and routes their score, gold and prop-text updates to the UI. It
 * finishes by switching straight to the start state from inside InitState.
 */
using UnityEngine;
using UnityEngine.UI;
using StateMachines;
using StateMachines.Game;

namespace StateMachines.Game
{
    /// <summary>
    /// 游戏初始化状态
    /// </summary>
    internal class State_GameInit : AState
    {
        private IState next;
      

        public State_GameInit()
        {
            
        }

        public override IState NextState { get { return next;} }

        internal override void InitState()
        {
            Debug.Log("IOS-123456789");
            Debug.Log("游戏中-banner-true");
            AndroidSDK.Instance.CAll_ShowBannerAd();
            if(UIManager.Instance.IsOpend("UI_UnlockProp"))
            {
                UIManager.Instance.CloseUI("UI_UnlockProp");
            }

            UI_Game ui = (UI_Game)UIManager.Instance.GetUI("UI_Game", true);
            ui.SetInfo(this.stateMachine.model, this.stateMachine.checkpointId, this.stateMachine.checkpointScore,this.stateMachine.difficultyLevel);
            ui.SetScore(0);
            ui.SetPauseNode(false);

            // The score is zeroed here; when a save is loaded, the start state overwrites it with
            // the saved score.
            GameSave.Instance.Score = 0;
            GameSave.Instance.onChangeGold = new GameEvent<int>(ui.SetGold);

            BallManager.Instance.Init();
            GridManager.Instance.Init();
            GridManager.Instance.CreatMap();
            GridManager.Instance.SetUpdateScore(new GameEvent<int>(ui.SetScore));

            PropManager.Instance.InitPropTwenn();
            PropManager.Instance.InitProp();
            PropManager.Instance.SetText(new GameEvent<string>(ui.ShowPropText),new GameEvent(ui.HidePropText));
            ui.isBanner=true;
            // This switch happens during this state's own entry. It succeeds because the machine
            // marks a state as current before calling EnterState on it.
            GoNext();
        }
        private void GoNext()
        {
            next = new State_GameStart();
            this.stateMachine.ChangeState(this);
        }
        public override void ExitState()
        {

        }

        public override void UpdateState(float deltaTime)
        {
           
        }
    }
}
