/*
 * Application state for checkpoint mode: entry sets the global mode, opens the checkpoint window
 * and gives it callbacks to start a level or go back. StartGame closes the window and builds a
 * GameStateMachine for the chosen id, target score and level, which this state then drives each
 * frame. GoLobby sets the lobby as the next state and asks the owning machine to change.
 */
using StateMachines;
using StateMachines.Application;
using StateMachines.Game;

namespace StateMachines.Application
{
    /// <summary>
    /// 闯关模式状态
    /// </summary>
    internal class State_CheckpointModel : AState
    {
        private IState next;
        private GameStateMachine gameStateMachine;

        public State_CheckpointModel()
        {

        }

        public override IState NextState { get { return next; } }

        protected override void InitState()
        {
            GameDefine.model = GameModel.Checkpoint;

            UI_GameCheckpoint ui = (UI_GameCheckpoint)UIManager.Instance.GetUI("UI_GameCheckpoint", true);
            ui.SetEvent(new CheckpointInfo<int>(StartGame));
            ui.onGoBack = new GameEvent(GoLobby);
        }

        #region button events
        private void StartGame(int id, int score, int level)
        {
            UIManager.Instance.CloseUI("UI_GameCheckpoint");
            // The place classic mode fills with its load flag gets false here; GoLobby is handed
            // on as the game's way back.
            gameStateMachine = new GameStateMachine(new GameEvent(GoLobby), GameModel.Checkpoint, id, score, false, level);
        }

        private void GoLobby()
        {
            next = new State_Lobby();
            this.stateMachine.ChangeState(this);
        }
        #endregion

        public override void ExitState()
        {
            UIManager.Instance.CloseUI("UI_GameCheckpoint");
        }

        public override void UpdateState(float deltaTime)
        {
            // Null until a level is started, so nothing is driven before that.
            if (gameStateMachine != null)
            {
                gameStateMachine.Update(deltaTime);
            }
        }
    }
}
