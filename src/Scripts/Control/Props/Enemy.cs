/*
 * Enemy that walks toward the player each frame while a session runs unpaused. Touching the player
 * costs one health point and starts a push-back coroutine that slides the enemy away for
 * pushBackDuration seconds. During that slide it neither chases nor deals damage. Touching
 * anything not tagged Player raises OnKill and destroys the enemy.
 */
using System;
using System.Collections;
using UnityEngine;

using BubbleShooter.Core;

namespace BubbleShooter.Props
{
    [RequireComponent(typeof(Rigidbody2D))]
    public class Enemy: BaseBehaviour
    {
        [SerializeField]
        private float speed = 1f;

        [SerializeField]
        private float pushBack = 5f;
        
        [SerializeField]
        private float pushBackDuration = 2f;


        private Rigidbody2D rigidbody2d;

        private Rigidbody2D Rigidbody2D => rigidbody2d ?? (rigidbody2d = GetComponent<Rigidbody2D>());
        
        private Vector2 DirectionPushBack { get; set; }

        private bool IsRoutineRunning { get; set; }


        public Action OnKill;


        private void Update()
        {
            if (BubbleShooter.IsPaused || !BubbleShooter.IsPlaying)
            {
                return;
            }

            if (!IsRoutineRunning)
            {
                // The negated offset points from the enemy to the player. Normalizing it makes the
                // pace independent of distance, so speed 1 covers 1 unit per second.
                Vector3 direction = -(transform.position - BubbleShooter.Player.position);
                transform.position += direction.normalized * Time.deltaTime * speed;
            }
        }

        private void OnCollisionEnter2D(Collision2D collision)
        {
            if (collision.collider.tag == "Player")
            {
                Vector3 direction = transform.position - collision.collider.transform.position;

                // This is set even while a push-back runs, so a second hit redirects the current
                // slide without dealing more damage.
                DirectionPushBack = direction.normalized * pushBack;

                if (!IsRoutineRunning)
                {
                    BubbleShooter.EntityData.CurrentHealth--;

                    // Defeat fires only when health lands exactly on zero.
                    if (BubbleShooter.EntityData.CurrentHealth == 0)
                    {
                        BubbleShooter.Defeat();
                    }
                    
                    StartCoroutine(PushBackRoutine());
                }
            }
            else
            {
                OnKill?.Invoke();
                
                Destroy(gameObject);
            }
        }
        
        private IEnumerator PushBackRoutine()
        {
            float timer = 0;
            IsRoutineRunning = true;

            while (timer < pushBackDuration)
            {
                timer += Time.deltaTime;

                // Scaled delta time makes the slide stop while time scale is zero.
                transform.position += (Vector3) DirectionPushBack * Time.deltaTime;

                yield return null;
            }

            IsRoutineRunning = false;
        }
    }
}
