/*
 * Application-level state machine whose constructor immediately enters the lobby state and runs
 * its InitState.
 */
using UnityEngine;
using StateMachines;

namespace StateMachines.Application
{
    internal class ApplicationStateMachine : StateMachine
    {
        public ApplicationStateMachine()
        {
            StartStateMachine(new State_Lobby());
        }

        internal void AndroidQuit()
        {
        }
    }
}
