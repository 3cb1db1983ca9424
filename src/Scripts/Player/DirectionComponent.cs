/*
 * Rotates this object around z so it faces the mouse, measured from the player's screen position,
 * while a session runs unpaused.
 */
using UnityEngine;

using BubbleShooter.Core;

namespace BubbleShooter.Player
{
    public class DirectionComponent : BaseBehaviour
    {
        [SerializeField]
        private Transform player;


        private void Update()
        {
            if (BubbleShooter.IsPaused || !BubbleShooter.IsPlaying)
            {
                return;
            }

            Vector3 screenPoint = Input.mousePosition;
            Vector3 playerScreenPoint = Camera.main.WorldToScreenPoint(player.transform.position);

            screenPoint.x -= playerScreenPoint.x;
            screenPoint.y -= playerScreenPoint.y;

            // Atan2 gives the angle from the positive x axis, so a mouse straight above the player
            // yields 90 degrees.
            float angle = Mathf.Atan2(screenPoint.y, screenPoint.x) * Mathf.Rad2Deg;

            transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
        }
    }
}
