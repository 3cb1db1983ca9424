/*
 * Projectile that moves under physics after Fire launches it. It removes itself on any collision,
 * when a new session starts, or when it strays more than distanceMax from the world origin.
 */
using UnityEngine;

using BubbleShooter.Core;

namespace BubbleShooter.Props
{
    [RequireComponent(typeof(Rigidbody2D), typeof(CircleCollider2D))]
    public class Bullet : BaseBehaviour
    {
        [SerializeField]
        private float speed = 1f;

        [SerializeField]
        private float distanceMax = 25f;


        private Rigidbody2D rigidbody2d;
        private CircleCollider2D circleCollider2D;
        
        private Rigidbody2D Rigidbody2D => rigidbody2d ?? (rigidbody2d = GetComponent<Rigidbody2D>());
        private CircleCollider2D CircleCollider2D => circleCollider2D ?? (circleCollider2D = GetComponent<CircleCollider2D>());


        public void Fire(Vector3 directionNormalized)
        {
            // An impulse changes velocity at once by force divided by mass, so with speed 1 and
            // mass 1 the bullet leaves at 1 unit per second.
            Rigidbody2D.AddForce(directionNormalized * speed, ForceMode2D.Impulse);
        }

        private void OnCollisionEnter2D(Collision2D collision)
        {
            Destroy();
        }

        private void Awake()
        {
            BubbleShooter.OnPlay += Destroy;
        }

        private void OnDisable()
        {
            // Removing the handler here stops OnPlay from calling into a destroyed bullet, because
            // destroying an object disables it first.
            BubbleShooter.OnPlay -= Destroy;
        }

        private void Destroy()
        {
            Destroy(gameObject);
        }

        private void Update()
        {
            if (Vector3.Distance(Vector3.zero, transform.position) > distanceMax)
            {
                Destroy(gameObject);
            }
        }
    }
}
