/*
 * Classic-mode counterpart of the checkpoint state: entry sets the mode and opens the difficulty
 * window, whose start callback gives whether to load the saved game and the chosen level. The game
 * is built with id and target score 0 and updated each frame from here until GoLobby hands over to
 * the lobby.
 */
using StateMachines;
using StateMachines.Application;
using StateMachines.Game;

namespace StateMachines.Application
{
    /// <summary>
    /// 经典模式状态
    /// </summary>
    internal class State_ClassicModel : AState
    {
        private IState next;
        private GameStateMachine gameStateMachine;

        public State_ClassicModel()
        {

        }

        /// <summary>
        /// Null until GoLobby sets it.
        /// </summary>
        public override IState NextState { get { return next; } }

        protected override void InitState()
        {
            GameDefine.model = GameModel.Classic;

            UI_GameDifficulty ui = (UI_GameDifficulty)UIManager.Instance.GetUI("UI_GameDifficulty", true);
            ui.SetEvent(new DifficultyInfo<bool, int>(StartGame));
            ui.onGoBack = new GameEvent(GoLobby);
        }

        #region button events
        private void StartGame(bool isLoad, int level)
        {
            UIManager.Instance.CloseUI("UI_GameDifficulty");
            gameStateMachine = new GameStateMachine(new GameEvent(GoLobby), GameModel.Classic, 0, 0, isLoad, level);
        }

        private void GoLobby()
        {
            next = new State_Lobby();
            this.stateMachine.ChangeState(this);
        }
        #endregion

        public override void ExitState()
        {
            UIManager.Instance.CloseUI("UI_GameDifficulty");
        }

        public override void UpdateState(float deltaTime)
        {
            if (gameStateMachine != null)
            {
                gameStateMachine.Update(deltaTime);
            }
        }
    }
}
