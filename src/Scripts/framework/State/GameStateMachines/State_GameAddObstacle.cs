/*
 * Obstacle step. On entry it creates the moving grid and registers GoNext as the ball manager's
 * remove-by-add callback. It then clears the move-remove flag and writes the ball list into the
 * map. When the callback fires, the machine switches to the remove-ball state.
 */
using UnityEngine;
using UnityEngine.UI;
using StateMachines;
using StateMachines.Game;

namespace StateMachines.Game
{
    /// <summary>
    /// 游戏添加障碍状态
    /// </summary>
    internal class State_GameAddObstacle : AState
    {
        private IState next;

        public State_GameAddObstacle()
        {

        }

        public override IState NextState { get { return next; } }

        internal override void InitState()
        {
            GridManager.Instance.CreateMoveGrid();

            BallManager.Instance.SetRemoveBallByAdd(new GameEvent(GoNext));
            // With IsMoveRemove false, the following remove-ball state checks every grid in
            // randomGridList instead of the player's selected grid.
            BallManager.Instance.IsMoveRemove = false;
            BallManager.Instance.BallListToMap();
        }
        private void GoNext()
        {
            next = new State_GameRemoveBall();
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
