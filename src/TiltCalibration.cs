/*
 * Counts down from 5 in unscaled time, then saves the current horizontal acceleration as the tilt
 * offset that TiltInput subtracts.
 */
using TMPro;
using UnityEngine;

public class TiltCalibration : MonoBehaviour
{
    private float timer;
    private bool firstTime;

    public TextMeshProUGUI timerText;
    private void OnEnable()
    {
        timer = 6f;
        timerText.text = "5";
        firstTime = true;
    }

    private void Update()
    {
        timer -= Time.unscaledDeltaTime;

        // The cast truncates, so timer values from 5.9 down to 1.0 show 5 to 1. Below 1 the offset
        // is captured once, and the panel closes after the timer passes -1.
        if ((int)timer > 0)
        {
            timerText.text = ((int)timer).ToString();
        }
        else if (firstTime)
        {
            PlayerPrefs.SetFloat("CalibratedTilt", Input.acceleration.x);
            timerText.text = "Done! (offset: " + Input.acceleration.x + ")";
            firstTime = false;
        }
        else if (timer < -1f)
            gameObject.SetActive(false);
    }
}
