/*
 * Base class for application-level states. The machine calls one of the two EnterState overloads.
 * That overload stores the machine as an ApplicationStateMachine and then runs the subclass's
 * InitState, so stateMachine can already be used inside InitState.
 */
using StateMachines;

namespace StateMachines.Application
{
    internal abstract class AState : IState
    {
        protected ApplicationStateMachine stateMachine;
        protected AState lastState;

        public abstract IState NextState { get; }

        /// <summary>
        /// 委托进入状态
        /// </summary>
        protected abstract void InitState();

        public void EnterState(StateMachine stateMachine)
        {
            this.stateMachine = (ApplicationStateMachine)stateMachine;
            this.InitState();
        }
        /// <summary>
        /// Records the previous state before entering. A non-null previous state of any other type
        /// makes the cast throw.
        /// </summary>
        public void EnterState(IState lastState, StateMachine stateMachine)
        {
            this.lastState = (AState)lastState;
            this.EnterState(stateMachine);
        }

        /// <summary>
        /// 委托退出状态
        /// </summary>
        public abstract void ExitState();
        /// <summary>
        /// 更新状态
        /// </summary>
        /// <param name="deltaTime"></param>
        public abstract void UpdateState(float deltaTime);
    }
}
