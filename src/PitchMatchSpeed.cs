/*
 * On each SpeedChanging event, ties the mixer's "pitch" to Time.timeScale. While paused, it sets
 * pitch to 1 and pauses the music. On resume, it unpauses the music, and pitch then follows the
 * time scale.
 */
using UnityEngine;

public class PitchMatchSpeed : MonoBehaviour
{
    private bool paused = false;
    public void Pause(bool state) {
        paused = state;
    }

    bool firstPause = true;
    bool firstResume = true;
    void Awake()
    {
        GameManager.Instance.SpeedChanging += SpeedChange;
    }

    private void SpeedChange()
    {
        if (paused)
        {
            // The two flags make pause and unpause run once per state change, not on every
            // repeated event.
            if (firstPause)
            {
                SoundManager.audioMixer.SetFloat("pitch", 1f);
                GetComponent<PlayBGMusic>().Pause();
                firstPause = false;
                firstResume = true;
            }
        }
        else
        {
            if (firstResume)
            {
                GetComponent<PlayBGMusic>().UnPause();
                firstPause = true;
                firstResume = false;
            }
            SoundManager.audioMixer.SetFloat("pitch", Time.timeScale);
        }
    }
}
