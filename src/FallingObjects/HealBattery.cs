/*
 * Falling heal pickup. Catching it or wiping it plays the consume effect and restores 1 HP;
 * reaching the floor only plays the explosion.
 */
using UnityEngine;

namespace FallingObjects
{
    public class HealBattery : CandyBehaviour
    {
        [SerializeField]
        private GameObject consume;
        [SerializeField]
        private GameObject explode;

        protected override void Wiped()
        {
            Consumed();
            Destroy(gameObject);
        }

        protected override void Floor()
        {
            Instantiate(explode, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }

        protected override void HitPlayer()
        {
            // The base class destroys the object after this returns.
            Consumed();
        }

        private void Consumed()
        {
            Instantiate(consume, transform.position, Unity.Mathematics.quaternion.identity);
            GameManager.Instance.HealthSystem.AddHP(1);
        }
    }
}
