/*
 * Drives the in-game panel: enabling it restarts the session timer from zero and disabling it
 * stops the timer. The pause info is shown on pause and hidden on resume or when a new session
 * starts.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

using BubbleShooter.Core;

namespace BubbleShooter.UI
{
    public class GameplayController : BaseBehaviour
    {
        [SerializeField] 
        private View view;

        [SerializeField] 
        private TimerComponent timer;
        
        [SerializeField] 
        private RectTransform pauseInfo;


        private void OnEnable()
        {
            // The reset comes first so every new session counts from zero rather than from the
            // previous total.
            timer.ResetTimer();
            timer.StartTimer();
        }

        private void OnDisable()
        {
            timer.StopTimer();
        }

        private void Awake()
        {
            BubbleShooter.OnPause += () => pauseInfo.gameObject.SetActive(true);
            BubbleShooter.OnResume += () => pauseInfo.gameObject.SetActive(false);
            BubbleShooter.OnPlay += () => pauseInfo.gameObject.SetActive(false);
        }
        
        [Serializable]
        private class View
        {
            
        }
    }
}
