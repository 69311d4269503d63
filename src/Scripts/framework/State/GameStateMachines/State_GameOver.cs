/*
 * Ends a game. InitState records total play time, destroys the banner ad, requests a rating prompt
 * and opens the game-over panel wired to quit or restart. It then updates saved progress by mode:
 * in checkpoint mode a win advances progress and unlocks the level's star, and in the other mode
 * the saved board is wiped. ExitState closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using StateMachines;
using StateMachines.Game;
using System.Collections.Generic;

namespace StateMachines.Game
{
    /// <summary>
    /// 游戏结束状态
    /// </summary>
    internal class State_GameOver : AState
    {
        private IState next;
        private UI_GameOver ui;
        private bool win;
        int ResultCount=0;
        

        public State_GameOver(bool isWin)
        {
            win = isWin;
        }

        public override IState NextState { get { return next; } }

        internal override void InitState()
        {
            SaveGameTime();

            ResultCount++;

            Debug.Log("IOS-123456789-显示插屏还是评价");

            Debug.Log("游戏结算-banner-false-Interstitialor评-true");
            AndroidSDK.Instance.CAll_DestroyBannerAd();
            AndroidSDK.Instance.Rate(new AndroidSDKGameEvent<bool>(RateCallBack),false);
            #region 打开结束面板
            ui = (UI_GameOver)UIManager.Instance.GetUI("UI_GameOver", true);
            ui.SetEvent(new GameEvent(this.stateMachine.GameOver), new GameEvent(ReStart));
            ShowInfo();
            // Sets the game UI's banner flag off to match the banner destroyed above.
            UIManager.Instance.GetUI("UI_Game").GetComponent<UI_Game>().isBanner=false;
            Debug.Log("IOS-123456789-关闭banner");
            #endregion
        }
        private void ReStart()
        {
            Debug.Log("结束重新开始");

            next = new State_GameInit();
            this.stateMachine.ChangeState(this);
        }
        private void ShowInfo()
        {
            if (this.stateMachine.model == GameModel.Checkpoint)
            {
                if (win)
                {
                    ui.ShowWin();
                    PassThrough();
                }
                else
                {
                    ui.ShowLose();
                }
            }
            else
            {
                ui.ShowHighScore();
                ClearFile();
            }
        }

        private void PassThrough()
        {
            // Progress advances only when the cleared level is the current frontier. For example,
            // PassValue 5 with checkpoint 5 becomes 6, while replaying checkpoint 3 leaves it at
            // 5.
            if (GameSave.Instance.PassValue == this.stateMachine.checkpointId)
            {
                GameSave.Instance.PassValue++;
            }

            // Works on a copy and assigns it back, so the change goes through the StarUnlockList
            // setter, and the Contains check keeps ids unique.
            List<int> list = new List<int>();
            list.AddRange(GameSave.Instance.StarUnlockList);
            if (!list.Contains(this.stateMachine.checkpointId))
            {
                list.Add(this.stateMachine.checkpointId);
            }
            GameSave.Instance.StarUnlockList = list;
        }
        private void ClearFile()
        {
            // The same empty list instance is assigned to both SaveMap and SaveBall.
            List<int> saveMap = new List<int>();

            GameSave.Instance.SaveMap = saveMap;
            GameSave.Instance.SaveBall = saveMap;
            GameSave.Instance.SaveScore = 0;
            GameSave.Instance.SaveLevel = 0;
        }


        public void RateCallBack(bool RateCallBack)
        {
        }




        #region 显示评价
        /// <summary>
        /// Returns true while the stored play minutes are still below ShowRateByTime.
        /// </summary>
        public static bool IsShowLocalRateContent()
        {
            if(GameSave.Instance.GameTime < GameDefine.ShowRateByTime)
            {
                return true;
            }
            return false;
        }
        public static void SaveGameTime()
        {
            // Skips the update once the stored total reaches intMax.
            if (GameSave.Instance.GameTime < GameDefine.intMax)
            {
                // Counts whole minutes of this session, truncated, so 150 seconds counts as 2. The
                // total is LastGameTime plus this value, so repeated calls in one session
                // overwrite it rather than add to it.
                int curGameTime = (int)(Time.realtimeSinceStartup / 60);
                GameSave.Instance.GameTime = GameSave.Instance.LastGameTime + curGameTime;
            }
        }
        #endregion
       
        public override void ExitState()
        {
            UIManager.Instance.CloseUI("UI_GameOver");
        }

        public override void UpdateState(float deltaTime)
        {

        }
    }
}
