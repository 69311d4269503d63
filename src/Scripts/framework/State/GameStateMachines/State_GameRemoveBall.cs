/*
 * Removal step. On entry it registers four grid-manager callbacks: add obstacle, move ball, game
 * over with a win flag, and remove the swapped ball. It then checks the relevant cells and hands
 * them to the grid manager. Which callback the grid manager invokes decides the next state.
 */
using UnityEngine;
using UnityEngine.UI;
using StateMachines;
using StateMachines.Game;

namespace StateMachines.Game
{
    /// <summary>
    /// 游戏移除小球状态
    /// </summary>
    internal class State_GameRemoveBall : AState
    {
        private IState next;

        public State_GameRemoveBall()
        {

        }

        public override IState NextState { get { return next; } }
        internal override void InitState()
        {
            GridManager.Instance.SetEvent(new GameEvent(GoAddObstacle),new GameEvent(GoMoveBall),new GameEvent<bool>(GoGameOver),new GameEvent(RemoveChangeBall));
            RemoveBall();
        }
        private void GoAddObstacle()
        {
            next = new State_GameAddObstacle();
            this.stateMachine.ChangeState(this);
        }
        private void GoMoveBall()
        {
            next = new State_GameMoveBall();
            this.stateMachine.ChangeState(this);
        }
        private void GoGameOver(bool isWin)
        {
            next = new State_GameOver(isWin);
            this.stateMachine.ChangeState(this);
        }
        private void RemoveBall()
        {
            // IsMoveRemove picks the source of cells. When it is true, only the player's selected
            // grid is checked; otherwise every grid in randomGridList is checked, for example
            // three added balls give three RemoveBall calls.
            if (BallManager.Instance.IsMoveRemove)
            {
                int x = Get_x(GridManager.Instance.selectGrid);
                int y = Get_y(GridManager.Instance.selectGrid);
                // The color is read from the Ball component of the object that BallByGrid holds
                // for the cell's GetGridArray index.
                int color = Get_BallType(GridManager.Instance.BallByGrid[GridManager.Instance.GetGridArray(x,y)]);
                GridManager.Instance.RemoveBall(x, y, color);
            }
            else
            {
                for (int i = 0; i < GridManager.Instance.randomGridList.Count; i++)
                {
                    int x = Get_x(GridManager.Instance.randomGridList[i]);
                    int y = Get_y(GridManager.Instance.randomGridList[i]);
                    int color = Get_BallType(GridManager.Instance.BallByGrid[GridManager.Instance.GetGridArray(x,y)]);
                    GridManager.Instance.RemoveBall(x, y, color);
                }
            }
            // Runs after all cells have been passed to RemoveBall, with the game mode and
            // checkpoint score.
            GridManager.Instance.RemoveBallList(this.stateMachine.model, this.stateMachine.checkpointScore);
        }
        /// <summary>
        /// Swap case: checks the changeGrid cell the same way, then finishes with
        /// RemoveChangeBallList instead of RemoveBallList.
        /// </summary>
        private void RemoveChangeBall()
        {
            int x = Get_x(GridManager.Instance.changeGrid);
            int y = Get_y(GridManager.Instance.changeGrid);
            int color = Get_BallType(GridManager.Instance.BallByGrid[GridManager.Instance.GetGridArray(x,y)]);
            GridManager.Instance.RemoveBall(x, y, color);
            GridManager.Instance.RemoveChangeBallList(this.stateMachine.model, this.stateMachine.checkpointScore);
        }

        /// <summary>
        /// These helpers read coordinates from the Grid component and the color from the Ball
        /// component, so each object passed in must carry that component.
        /// </summary>
        private int Get_x(GameObject grid)
        {
            return grid.GetComponent<Grid>().x;
        }
        private int Get_y(GameObject grid)
        {
            return grid.GetComponent<Grid>().y;
        }
        private int Get_BallType(GameObject ball)
        {
            return ball.GetComponent<Ball>().BallType;
        }
        public override void ExitState()
        {

        }

        public override void UpdateState(float deltaTime)
        {
            
        }
    }
}
