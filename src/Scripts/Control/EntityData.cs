/*
 * Plain serializable record of the player's health and elapsed session time, shared through
 * BubbleShooter.EntityData.
 */
using System;

using UnityEngine;

using BubbleShooter.Core;
using BubbleShooter.UI;

namespace BubbleShooter
{
    [Serializable]
    public class EntityData
    {
        public int CurrentHealth;
        public int MaximumHealth;
        public float SessionTime;
    }
}
