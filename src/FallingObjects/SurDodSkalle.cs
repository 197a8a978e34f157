/*
 * Skull to be caught. A catch scores 2 while DoubleRGB is set and 1 otherwise, a wipe always
 * scores 1, and reaching the floor costs 1 HP.
 */
using UnityEngine;

namespace FallingObjects
{
    public class SurDodSkalle : CandyBehaviour
    {
        [SerializeField]
        private ParticleSystem hitPlayer;
        [SerializeField]
        private ParticleSystem explode;
        protected override void HitPlayer()
        {
            if (GameManager.Instance.DoubleRGB)
            {
                GameManager.Instance.AddScore(2);
            }
            else
            {
                GameManager.Instance.AddScore(1);
            }
            // This effect uses the skull's own rotation, unlike the floor explosion.
            Instantiate(hitPlayer, transform.position, transform.rotation);
        }

        protected override void Floor()
        {
            GameManager.Instance.HealthSystem.TakeDamage(1);
            Instantiate(explode, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }

        protected override void Wiped()
        {
            GameManager.Instance.AddScore(1);
            Destroy(gameObject);
        }
    }
}
