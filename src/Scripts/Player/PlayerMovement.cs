/*
 * Moves the player from the horizontal and vertical input axes and puts it back at the origin when
 * a session starts.
 */
using UnityEngine;

using BubbleShooter.Core;

namespace BubbleShooter.Player
{
    public class PlayerMovement : BaseBehaviour
    {
        [SerializeField]
        private float speed;
        

        private void Awake()
        {
            BubbleShooter.OnPlay += () => transform.position = Vector3.zero;
        }

        private void Update()
        {
            float inputHorizontal = Input.GetAxis("Horizontal");
            float inputVertical = Input.GetAxis("Vertical");

            // The step is scaled by delta time, so speed 5, full input and 0.02 seconds move the
            // player 0.1 units; zero time scale stops it.
            transform.Translate(new Vector3(inputHorizontal, inputVertical, transform.position.z) * Time.deltaTime * speed);
        }
    }
}
