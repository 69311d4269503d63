using UnityEngine;

namespace StateMachines
{  
	/// <summary>
	/// Internal, so only types in this assembly can implement or use it.
	/// </summary>
	internal interface IState
	{
		// Uppon entering the state, a reference to the state machine driving will be
		// passed to the state for possible transition during updates.
		void EnterState(StateMachine stateMachine);

		// In most cases with State Machines, when you transition to a state, you can
		// provide a reference to that last active state.
		void EnterState(IState lastState, StateMachine stateMachine);

		IState NextState{get;}
		void UpdateState(float deltaTime);
		void ExitState();
	}
}
