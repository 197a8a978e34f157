/*
 * Sets chromatic aberration, vignette and lens distortion on the scene's "Global Volume" from
 * Time.timeScale, scaled by the "PostProcessing" setting. Start finds the three overrides, and the
 * values are recomputed on each GameManager SpeedChanging event.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;

public class SlowMotionEffect : MonoBehaviour
{
    VolumeProfile profile;
    ChromaticAberration myChromaticAberration;
    LensDistortion lensDistortion;
    UnityEngine.Rendering.Universal.Vignette vignette;

    void Start()
    {
        GameManager.Instance.SpeedChanging += SpeedChange;

        profile = GameObject.Find("Global Volume").GetComponent<Volume>().profile;

        profile.TryGet(out myChromaticAberration);
        profile.TryGet(out vignette);
        profile.TryGet(out lensDistortion);

        SpeedChange();
    }
    void SpeedChange()
    {
        // With the setting at 1 and timeScale at 0.5, aberration is 0.7, vignette 0.25 and lens
        // distortion -0.5; at timeScale 1 the lens value works out to 0.
        myChromaticAberration.intensity.Override((1.2f * PlayerPrefs.GetFloat("PostProcessing", 1)) - Time.timeScale);
        vignette.intensity.Override((0.75f * PlayerPrefs.GetFloat("PostProcessing", 1)) - Time.timeScale);
        lensDistortion.intensity.Override((-1f * PlayerPrefs.GetFloat("PostProcessing", 1)) + Time.timeScale);

        // Keeps lens distortion at zero or below.
        if(lensDistortion.intensity >= 0)
            lensDistortion.intensity.Override(0);
    }
}
