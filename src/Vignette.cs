/*
 * Subscribes in Start to the health system's damage event and adds a vignette prefab as a child on
 * each hit.
 */
using UnityEngine;

public class Vignette : MonoBehaviour
{
    [SerializeField]
    private GameObject vignette;
    void Start()
    {
        GameManager.Instance.HealthSystem.TookDamage += TookDamageFunction;
    }
    public void TookDamageFunction()
    {
        Instantiate(vignette, gameObject.transform);
    }
}
