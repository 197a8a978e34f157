/*
 * Turns device tilt into horizontal movement each frame for the Player's MovementScript, using the
 * settings loaded by ReadTiltSettings.
 */
using UnityEngine;

public class TiltInput : MonoBehaviour
{
    public float deadzone;
    public float sensitivity;
    float calibratedTilt;

    MovementScript movement;

    void OnEnable()
    {
        movement = GameObject.FindGameObjectWithTag("Player").GetComponent<MovementScript>();
        ReadTiltSettings();
    }

    public void ReadTiltSettings()
    {
        calibratedTilt = PlayerPrefs.GetFloat("CalibratedTilt", 0);
        deadzone = PlayerPrefs.GetFloat("tiltDeadzone", 0f);
        sensitivity = PlayerPrefs.GetFloat("tiltSensitivity", 3f);
    }

    void Update()
    {
        // For example, x 0.2, calibration 0.05 and sensitivity 3 give 0.45; with a deadzone of 0.1
        // the 0.15 offset passes, so 0.45 is sent.
        float horizontal = Mathf.Clamp((Input.acceleration.x - calibratedTilt) * sensitivity, -1, 1);
        if (Mathf.Abs(Input.acceleration.x - calibratedTilt) < deadzone) horizontal = 0;

        movement.MovementFunction(horizontal);
    }
}
