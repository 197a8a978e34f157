/*
 * Slow-motion pickup. Catching or wiping it calls GameManager.HitSlowMO; missing it to the floor
 * only plays the missed effect.
 */
using UnityEngine;

namespace FallingObjects
{
    public class SlowMotion : CandyBehaviour
    {
        [SerializeField]
        private GameObject explosion;
        [SerializeField]
        private GameObject missedExplosion;

        protected override void HitPlayer()
        {
            GameManager.Instance.HitSlowMO();
            // The base class destroys the object afterwards.
            Instantiate(explosion, transform.position, Quaternion.identity);
        }

        protected override void Floor()
        {
            Instantiate(missedExplosion, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }

        protected override void Wiped()
        {
            GameManager.Instance.HitSlowMO();
            Destroy(gameObject);
        }
    }
}
