/*
 * Base class for falling pickups. It sets a downward velocity once, at spawn. Trigger hits and the
 * global wipe are routed into the three abstract reactions, and the object is destroyed after a
 * player hit or a wipe.
 */
using UnityEngine;

namespace FallingObjects
{
    [RequireComponent(typeof(Rigidbody2D))]
    [RequireComponent(typeof(Collider2D))]
    public abstract class CandyBehaviour : MonoBehaviour
    {
        [SerializeField] protected float _fallSpeed;

        protected abstract void HitPlayer();
        protected abstract void Wiped();
        protected abstract void Floor();


        private void Awake()
        {
            // Speed is fixed at spawn, so a later change to gameSpeed does not affect objects
            // already falling.
            GetComponent<Rigidbody2D>().velocity = Vector2.down * _fallSpeed * GameManager.Instance.gameSpeed;
        }

        protected virtual void OnTriggerEnter2D(Collider2D collision)
        {
            if (collision.CompareTag("Floor"))
            {
                Floor();
            }
            // Floor still runs after game over, but player hits are ignored then.
            if (GameManager.Instance.GameOver) return;

            if (collision.CompareTag("Player"))
            {
                HitPlayer();
                Destroy(gameObject);
            }
        }
        
        private void Update()
        {
            // A wipe is detected by any object carrying the "wipe" tag, checked every frame.
            if (GameObject.FindGameObjectWithTag("wipe"))
            {
                Wiped();
                Destroy(gameObject);
            }
        }
    }

}
