/*
 * Generic state machine that holds the current and previous state. StartStateMachine enters an
 * initial state. ChangeState lets only the current state request a switch: it exits that state and
 * enters its NextState, passing in the old state. Update forwards frame time to the current state,
 * and CloseStateMachin clears both references, after which ChangeState and Update do nothing.
 */
using UnityEngine;

namespace StateMachines
{
    internal class StateMachine
    {
        private IState mlastState;
        private IState mCurrentState;

        public StateMachine() { }

        protected void StartStateMachine(IState StartState)
        {
            // A null start state leaves the machine empty, so nothing is entered or updated.
            if (StartState != null)
            {
                mCurrentState = StartState;
                mCurrentState.EnterState(this);
            }
        }

        /// <summary>
        /// 状态转换
        /// </summary>
        internal virtual bool ChangeState(IState fromState)
        {
            if (fromState != null)
            {
                if (mCurrentState != null)
                {
                    // Requests from a state that is no longer current, such as a callback from an
                    // exited state, are refused with false.
                    if (fromState.Equals(mCurrentState))
                    {
                        IState TempState = mCurrentState.NextState;

                        // A null NextState leaves the current state in place and returns false
                        // without exiting it.
                        if (TempState != null)
                        {
                            if (mCurrentState != null)
                                mCurrentState.ExitState();

                            mlastState = mCurrentState;
                            // Current is updated before EnterState, so a state may call
                            // ChangeState from its own InitState and chain on at once.
                            mCurrentState = TempState;
                            mCurrentState.EnterState(mlastState, this);
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 状态更新
        /// </summary>
        /// <param name="deltaTime"></param>
        internal virtual void Update(float deltaTime)
        {

            if (mCurrentState != null)
            {
                mCurrentState.UpdateState(deltaTime);
            }
        }
        protected void CloseStateMachin()
        {
            this.mlastState = null;
            this.mCurrentState = null;
        }
    }
}
