/*
 * Lobby state. On entry it closes the unlock-prop UI if that is open, opens the lobby UI and wires
 * the UI's two buttons to classic or checkpoint mode. Each button stores its chosen next state and
 * asks the machine to switch. The switch calls ExitState, which closes the lobby UI.
 */
using StateMachines;
using StateMachines.Application;

namespace StateMachines.Application
{
    internal class State_Lobby : AState
    {
        private IState next;

        public State_Lobby()
        {

        }

        public override IState NextState { get { return next; } }

        protected override void InitState()
        {
            if (UIManager.Instance.IsOpend("UI_UnlockProp"))
            {
                UIManager.Instance.CloseUI("UI_UnlockProp");
            }
            
            UI_Lobby ui = (UI_Lobby)UIManager.Instance.GetUI("UI_Lobby", true);
            ui.SetEvent(new GameEvent(Classic), new GameEvent(Checkpoint));
        }

        #region button events
        private void Classic()
        {
            next = new State_ClassicModel();
            // Passing this lets the machine confirm that the lobby is still the current state
            // before it reads next.
            this.stateMachine.ChangeState(this);
        }

        private void Checkpoint()
        {
            next = new State_CheckpointModel();
            this.stateMachine.ChangeState(this);
        }
        #endregion

        public override void ExitState()
        {
            UIManager.Instance.CloseUI("UI_Lobby");
        }

        public override void UpdateState(float deltaTime)
        {
           
                // The machine's AndroidQuit is called on every update tick while the lobby is
                // current.
                this.stateMachine.AndroidQuit();

        }
    }
}
