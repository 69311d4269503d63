/*
 * Per-game state machine. It keeps the mode, checkpoint id and score, a load-saved-game flag and a
 * difficulty level for its states to read, then starts in the init state. Game states derive from
 * the AState defined here, which casts the machine to GameStateMachine on entry. GameOver first
 * clears the machine's states and then invokes the callback given to the constructor.
 */
using UnityEngine;
using StateMachines;
using StateMachines.Game;

namespace StateMachines.Game
{
    internal class GameStateMachine : StateMachine
    {
        /// <summary>
        /// 携带数据
        /// </summary>
        private GameEvent OnGameOver = null;
        public GameModel model;
        public int checkpointId;//关卡ID
        public int checkpointScore;//关卡分数
        public bool isLoad;//是否载入旧数据
        public int difficultyLevel;//困难等级

        public GameStateMachine(GameEvent GameOver, GameModel gameModel, int id, int score,bool isLoad,int level)
        {
            OnGameOver += GameOver;
            model = gameModel;
            checkpointId = id;
            checkpointScore = score;
            this.isLoad = isLoad;
            this.difficultyLevel = level;
            // Starting comes last so the init state's InitState can already read every field set
            // above.
            StartStateMachine(new State_GameInit());
        }





        #region 游戏结束时调用
        internal void GameOver()
        {
            // After the callback runs, the field is cleared, so a later GameOver call neither
            // clears the machine again nor invokes anything.
            if (this.OnGameOver!=null)
            {
                this.CloseStateMachin();
                this.OnGameOver();
                this.OnGameOver = null;
            }
        }
        #endregion
    }


    /// <summary>
    /// Same pattern as the application AState, but the cast is to GameStateMachine. Game states
    /// must therefore be entered only by a GameStateMachine, or the cast throws.
    /// </summary>
    internal abstract class AState : IState
    {
        private AState lastState = null;
        protected GameStateMachine stateMachine;
        public abstract IState NextState { get; }
        /// <summary>
        /// 委托进入状态
        /// </summary>
        internal abstract void InitState();
        public void EnterState(StateMachine stateMachine)
        {
            this.stateMachine = (GameStateMachine)stateMachine;
            this.InitState();
        }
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
