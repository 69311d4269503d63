/*
 * Runs the app loop: Start builds the application state machine and copies the saved game time
 * into the last-game-time field, and Update then advances the machine by the frame delta. When the
 * app resumes from a pause, it measures how long it was away and may show an ad.
 */
using UnityEngine;
using StateMachines.Application;
using System;

public class ApplicationMain : MonoBehaviour
{
  private ApplicationStateMachine stateMachine;

  void Start()
  {
    stateMachine = new ApplicationStateMachine();
    UpdateLastGameTime();
  }

  void Update()
  {
    if (stateMachine != null)
    {
      stateMachine.Update(Time.deltaTime);
    }
  }

  private void UpdateLastGameTime()
  {
    GameSave.Instance.LastGameTime = GameSave.Instance.GameTime;
  }

  private DateTime dt = DateTime.Now;
  /// <summary>
  /// Android挂起
  /// </summary>
  /// <param name="pause"></param>
  private void OnApplicationPause(bool pause)
  {
    if (isPause)
    {
      if (pause)
      {
        Debug.Log("挂起");
        dt = DateTime.Now;
      }
      else
      {
        // dt holds the pause moment. Away more than 10 s and up to 20 s shows an interstitial,
        // over 20 s shows the open ad, and 10 s or less shows nothing. dt resets after each ad.
        TimeSpan ts = DateTime.Now - dt;
        Debug.Log("挂起时间: " + ts.TotalSeconds);
        if (ts.TotalSeconds > 10 && ts.TotalSeconds <= 20)
        {
          Debug.Log("Android_挂起插屏");
          AndroidSDK.Instance.CAll_ShowInterstitialAd(null);
          dt = DateTime.Now;
        }
        else if (ts.TotalSeconds > 20)
        {
          Debug.Log("Android_挂起开屏");
          AndroidSDK.Instance.CAll_ShowOpenAd();
          dt = DateTime.Now;
        }
      }
    }
  }
  #region APP是否挂起
  private bool isPause = true;
  #endregion
}
