/*
 * Fires bullets toward the mouse while the left button is held, at most once per cooldown.
 * ShootingAllowed gates each shot: Shoot clears it, and a cooldown coroutine sets it again after
 * cooldown seconds. Starting a session allows shooting at once and also starts a cooldown routine
 * that later sets the flag again.
 */
using System.Collections;

using UnityEngine;

using BubbleShooter.Core;
using BubbleShooter.Props;

namespace BubbleShooter.Player
{
    public class ShootingComponent : BaseBehaviour
    {
        [SerializeField]
        private float cooldown;
        
        [Header("Bullets")]
        [SerializeField]
        private Bullet bulletPrefab;

        [SerializeField]
        private Transform bulletContainer;

        [SerializeField]
        private Transform shootingPoint;

        
        private bool ShootingAllowed { get; set; }


        private void Awake()
        {
            BubbleShooter.OnPlay += () =>
                                    {
                                        StartCoroutine(CooldownRoutine());
                                        
                                        ShootingAllowed = true;
                                    };
        }

        private void Update()
        {
            if (BubbleShooter.IsPaused || !BubbleShooter.IsPlaying)
            {
                return;
            }

            if (Input.GetKey(KeyCode.Mouse0))
            {
                Shoot();
            }
        }

        private void Shoot()
        {
            if (ShootingAllowed)
            {
                ShootingAllowed = false;

                Bullet bullet = Instantiate(bulletPrefab, shootingPoint.position, Quaternion.identity);
                bullet.transform.SetParent(bulletContainer);

                Vector3 playerPosition = Camera.main.WorldToScreenPoint(transform.position);
                Vector3 mousePosition = Input.mousePosition;

                // The direction is taken in screen space from the player's screen position to the
                // cursor, then normalized before it is handed to the bullet.
                Vector3 direction = mousePosition - playerPosition;
                
                bullet.Fire(direction.normalized);

                StartCoroutine(CooldownRoutine());
            }
        }

        private IEnumerator CooldownRoutine()
        {
            // WaitForSeconds uses scaled time, so the cooldown pauses along with the game.
            yield return new WaitForSeconds(cooldown);

            ShootingAllowed = true;
        }
    }
}
