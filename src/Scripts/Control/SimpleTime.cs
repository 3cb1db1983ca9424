/*
 * Freezes scaled time on pause and defeat and restores normal speed on resume and play. This halts
 * anything driven by Time.deltaTime or WaitForSeconds.
 */
using UnityEngine;

namespace BubbleShooter.Core
{
    public class SimpleTime: BaseBehaviour
    {
        private void Awake()
        {
            BubbleShooter.OnPause += () => Time.timeScale = 0;
            BubbleShooter.OnDefeat += () => Time.timeScale = 0;

            BubbleShooter.OnResume += () => Time.timeScale = 1;
            BubbleShooter.OnPlay += () => Time.timeScale = 1;
        }
    }
}
