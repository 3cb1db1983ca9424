/*
 * Each frame, shows the health sprite that matches the current health.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using BubbleShooter.Core;

namespace BubbleShooter.UI
{
    public class HealthController : BaseBehaviour
    {
        [SerializeField] 
        private View view;

        [SerializeField] 
        private List<Sprite> healtSprites;


        private void Update()
        {
            if (BubbleShooter.EntityData.CurrentHealth > 0)
            {
                // Health n picks sprite n-1, so health 3 shows the third entry and the list needs
                // at least MaximumHealth sprites. At zero health the previous sprite stays.
                view.Health.sprite = healtSprites[BubbleShooter.EntityData.CurrentHealth - 1];
            }
        }

        [Serializable]
        private class View
        {
            public Image Health;
        }
    }
}
