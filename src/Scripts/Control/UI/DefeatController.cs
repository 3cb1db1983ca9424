/*
 * Fills the defeat panel's text with the session time each time the panel is enabled.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

using BubbleShooter.Core;

namespace BubbleShooter.UI
{
    public class DefeatController : BaseBehaviour
    {
        [SerializeField] 
        private View view;

        private void OnEnable()
        {
            // F1 rounds to one decimal, so 42.37 seconds shows as 42.4.
            view.Score.text = $"Congratulations!\nYou survived for {BubbleShooter.EntityData.SessionTime:F1} seconds...";
        }
        
        [Serializable]
        private class View
        {
            public Text Score;
        }
    }
}
