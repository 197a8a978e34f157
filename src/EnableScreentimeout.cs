/*
 * Returns screen sleep to the device's own setting whenever this object is enabled.
 */
using UnityEngine;

public class EnableScreentimeout : MonoBehaviour
{
    private void OnEnable()
    {
        Screen.sleepTimeout = SleepTimeout.SystemSetting;
    }
}
