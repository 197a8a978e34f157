/*
 * Spawns the control layout chosen by the 1-based "controls" preference as a child when enabled,
 * and destroys it when disabled.
 */
using UnityEngine;

public class ControlsHandler : MonoBehaviour
{
    [SerializeField]
    private GameObject[] controls;
    private GameObject control;

    private void OnEnable() 
    {
        control = Instantiate(controls[PlayerPrefs.GetInt("controls", 1) - 1], transform);    
    }

    private void OnDisable() {
        Destroy(control);
    }
}
