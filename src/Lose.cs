/*
 * Logs a loss message when the object entering this trigger is the one object returned by a lookup
 * for the barrier tag.
 */
using UnityEngine;

public class Lose : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject == GameObject.FindGameObjectWithTag("barrier"))
            Debug.Log("You lost!");
    }
}
