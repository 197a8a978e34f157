/*
 * Removes the wipe object after timeBeforeGetDestroyed seconds, 0.2 by default.
 */
using UnityEngine;

public class Wipe : MonoBehaviour
{
    void Start() { Destroy(gameObject, timeBeforeGetDestroyed); }
    [SerializeField]
    private float timeBeforeGetDestroyed = 0.2f;
}
