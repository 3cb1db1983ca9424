/*
 * Counts elapsed session seconds while running and copies them into EntityData.SessionTime for the
 * defeat panel. It also shows the count with one decimal.
 */
using BubbleShooter.Core;
using UnityEngine;
using UnityEngine.UI;

namespace BubbleShooter.UI
{
    public class TimerComponent: BaseBehaviour
    {
        [SerializeField] 
        private Text value;

        private float TimeSeconds { get; set; }
        private bool IsRunning { get; set; }

        
        public void StartTimer()
        {
            IsRunning = true;
        }

        public void ResetTimer()
        {
            TimeSeconds = 0;
        }
        
        public void StopTimer()
        {
            IsRunning = false;
        }

        private void Update()
        {
            if (!IsRunning)
            {
                return;
            }
            
            // Scaled delta time makes the count stand still while time scale is zero.
            TimeSeconds += Time.deltaTime;

            BubbleShooter.EntityData.SessionTime = TimeSeconds;

            value.text = TimeSeconds.ToString("F1");
        }
    }
}
