/*
 * Tilt settings panel. OnEnable loads the saved deadzone and sensitivity into the sliders without
 * firing their change events, SaveSliders stores them back, and the reset button is shown once a
 * calibration exists. The defaults, 0 and 3, match TiltInput.
 */
using UnityEngine;
using UnityEngine.UI;

public class TiltConfiguration : MonoBehaviour
{
    public Slider sensitivity;
    public Slider deadzone;
    public Button resetCalibration;

    private void OnEnable()
    {
        deadzone.SetValueWithoutNotify(PlayerPrefs.GetFloat("tiltDeadzone", 0f));
        sensitivity.SetValueWithoutNotify(PlayerPrefs.GetFloat("tiltSensitivity", 3f));
        if (PlayerPrefs.HasKey("CalibratedTilt"))
            resetCalibration.gameObject.SetActive(true);
    }

    public void SaveSliders()
    {
        PlayerPrefs.SetFloat("tiltDeadzone", deadzone.value);
        PlayerPrefs.SetFloat("tiltSensitivity", sensitivity.value);
    }

    public void ResetCalibration()
    {
        PlayerPrefs.DeleteKey("CalibratedTilt");
    }
}
