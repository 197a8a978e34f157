/*
 * Its Start and Update are both empty, so it adds no behaviour.
 */
using UnityEngine;

public class TakeDamageSound : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
