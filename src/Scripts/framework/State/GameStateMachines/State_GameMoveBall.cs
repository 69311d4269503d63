/*
 * Game state for the ball-moving phase. InitState fetches the game UI and passes callbacks to the
 * UI and the grid and ball managers, so that a restart, an emptied map or a finished move each
 * lead back into this state. It also enables pause nodes and ball input. Each route stores its
 * follow-up state in next and then hands this state to the machine's ChangeState.
 */
using UnityEngine;
using UnityEngine.UI;
using StateMachines;
using StateMachines.Game;

namespace StateMachines.Game
{
    /// <summary>
    /// 游戏移动小球状态
    /// </summary>
    internal class State_GameMoveBall : AState
    {
        private IState next;
        private UI_Game ui;

        public State_GameMoveBall()
        {

        }

        public override IState NextState { get { return next; } }

        internal override void InitState()
        {
            ui = (UI_Game)UIManager.Instance.GetUI("UI_Game");
            ui.SetEvent(new GameEvent(ReStart),new GameEvent(this.stateMachine.GameOver));
            ui.SetPauseNode(true);
            
            PropManager.Instance.SetPauseNode(true);
            GridManager.Instance.RoundInit();
            GridManager.Instance.SetMapEmpty(new GameEvent(GoMapEmpty),new GameEvent<string>(ui.ShowTipsText),new GameEvent(ui.HideTipsText),new GameEvent(ui.HelpTipsTween),new GameEvent(ui.HelpTipsTwennClose));
            GridManager.Instance.SetFreeGoldShake(new GameEvent(ui.FreeGoldShake_Start), this.stateMachine.difficultyLevel);

            // These flags live on the shared BallManager singleton, so they stay set after this
            // state exits until other code changes them.
            BallManager.Instance.IsMoveRemove = true;
            BallManager.Instance.isClick = true;
            BallManager.Instance.isQuit = true;
            BallManager.Instance.SetEvent(new GameEvent(GoNext));
            BallManager.Instance.SetStop(new GameEvent<bool>(ui.SetPauseNode));
        }
        /// <summary>
        /// next is assigned before ChangeState, so NextState already returns the target when the
        /// machine receives this state. GoMapEmpty and ReStart keep the same order.
        /// </summary>
        private void GoNext()
        {
            next = new State_GameRemoveBall();
            this.stateMachine.ChangeState(this);
        }
        private void GoMapEmpty()
        {
            next = new State_GameAddObstacle();
            this.stateMachine.ChangeState(this);
        }
        private void ReStart()
        {
            next = new State_GameInit();
            this.stateMachine.ChangeState(this);
        }
        private void CloseUI_Game()
        {
            UIManager.Instance.CloseUI("UI_Game");
        }

        public override void ExitState()
        {

        }

        public override void UpdateState(float deltaTime)
        {
           
        }
    }
}
