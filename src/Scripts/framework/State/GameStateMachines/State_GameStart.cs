/*
 * Start step. It first sets the difficulty globals from the machine's level, then either restores
 * a saved game or creates fresh balls. If isLoad is set and SaveMap is non-empty, it rebuilds the
 * balls from the save, restores the saved score and continues to the move-ball state. Otherwise it
 * creates new balls and continues to the add-obstacle state.
 */
using UnityEngine;
using UnityEngine.UI;
using StateMachines;
using StateMachines.Game;

namespace StateMachines.Game
{
    /// <summary>
    /// 游戏开始状态
    /// </summary>
    internal class State_GameStart : AState
    {
        private IState next;

        public State_GameStart()
        {

        }

        public override IState NextState { get { return next; } }

        internal override void InitState()
        {
            SetDifficulty();
            if (this.stateMachine.isLoad && GameSave.Instance.SaveMap.Count != 0)
            {
                // Clearing the flag means any later start on this machine creates fresh balls
                // instead of reloading.
                this.stateMachine.isLoad = false;
                BallManager.Instance.SetMoveBall(new GameEvent(GoMoveBall));
                BallManager.Instance.CreateLoadBall();
                BallManager.Instance.Loading();
                // Score is restored and then pushed through both the score update and the score
                // text.
                GameSave.Instance.Score = GameSave.Instance.SaveScore;
                GridManager.Instance.GoUpdateScore(GameSave.Instance.Score);
                GridManager.Instance.UpdateScoreText(GameSave.Instance.Score);
            }
            else
            {
                BallManager.Instance.SetAddObstacle(new GameEvent(GoNext));
                BallManager.Instance.CreateBall(false);
            }
        }

        private void GoNext()
        {
            next = new State_GameAddObstacle();
            this.stateMachine.ChangeState(this);
        }
        private void GoMoveBall()
        {
            next = new State_GameMoveBall();
            this.stateMachine.ChangeState(this);
        }

        private void SetDifficulty()
        {
            // Levels 1, 2 and 3 give 5, 6 and 7 obstacle types, and the removal count stays 5. Any
            // other level, for example 0, falls back to level 1's values.
            switch(this.stateMachine.difficultyLevel)
            {
                case 1:
                    GetDifficulty(5,5);
                break;
                case 2:
                    GetDifficulty(6,5);
                break;
                case 3:
                    GetDifficulty(7,5);
                break;
                default:
                GetDifficulty(5,5);
                break;
            }
        }
        /// <summary>
        /// These are static GameDefine fields, so the values persist after this game and are seen
        /// by all code that reads them.
        /// </summary>
        private void GetDifficulty(int typeCount,int removeCount)
        {
            GameDefine.obstacleTypeCount=typeCount;
            GameDefine.removeBallCount=removeCount;
        }

        public override void ExitState()
        {

        }

        public override void UpdateState(float deltaTime)
        {
           
        }
    }
}
