/*
 * Moves the body left at 3 units per second with zero vertical speed, and removes it after 20
 * seconds.
 */
using UnityEngine;

public class VelocityLeft : MonoBehaviour
{
    Rigidbody2D rb;
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        Destroy(gameObject, 20f);
    }

    void FixedUpdate()
    {
        rb.velocity = new Vector2(-3f, 0);
    }
}
