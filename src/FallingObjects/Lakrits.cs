/*
 * Falling hazard. Catching it costs 1 HP, reaching the floor only explodes, and a wipe removes it
 * silently. Touching an object tagged surdodskalle destroys both objects.
 */
using UnityEngine;

namespace FallingObjects
{
    public class Lakrits : CandyBehaviour
    {
        [SerializeField]
        private ParticleSystem explode;
        protected override void HitPlayer()
        {
            GameManager.Instance.HealthSystem.TakeDamage(1);
            Instantiate(explode, transform.position, Quaternion.identity);
        }

        protected override void Floor()
        {
            Instantiate(explode, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }

        protected override void Wiped()
        {
            Destroy(gameObject);
        }

        protected override void OnTriggerEnter2D(Collider2D collision)
        {
            // Base handling runs first, so the floor and player reactions happen before the skull
            // check.
            base.OnTriggerEnter2D(collision);

            if (collision.gameObject.CompareTag("surdodskalle"))
            {
                Destroy(collision.gameObject);
                Instantiate(explode, transform.position, Quaternion.identity);
                Destroy(gameObject);
            }
        }
    }
}
