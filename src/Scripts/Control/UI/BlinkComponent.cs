/*
 * Makes a graphic fade out and back in repeatedly while its object is enabled, and stops when it
 * is disabled.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.UI;

using BubbleShooter.Core;

namespace BubbleShooter.UI
{
    public class BlinkComponent: BaseBehaviour
    {
        [SerializeField] 
        private float stepDuration;

        [SerializeField] 
        private MaskableGraphic graphic;
        

        private void OnEnable()
        {
            StartCoroutine(BlinkingRoutine());
        }

        private void OnDisable()
        {
            StopAllCoroutines();
        }

        private IEnumerator BlinkingRoutine()
        {
            while (gameObject.activeSelf)
            {
                // Real-time waits and ignoreTimeScale keep the blink running while time scale is
                // zero, as on pause or defeat. One full cycle takes twice stepDuration.
                graphic.CrossFadeAlpha(0, stepDuration, true);
                yield return new WaitForSecondsRealtime(stepDuration);

                graphic.CrossFadeAlpha(1, stepDuration, true);
                
                yield return new WaitForSecondsRealtime(stepDuration);
            }
        }
    }
}
