/*
 * Schedules this object's destruction _time seconds after it awakes; the default is 1.
 */
using UnityEngine;

public class RemoveObjectAfterTime : MonoBehaviour
{

    [SerializeField] float _time = 1;

    void Awake()
    {
        Destroy(gameObject, _time);
    }
}
