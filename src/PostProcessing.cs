/*
 * Applies saved graphics settings at start. The "PostProcessing" strength (default 1) drives bloom
 * and lens distortion on the scene's Volume, if one exists. "RenderScale" (default 0.5) sets the
 * URP render scale.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;

public class PostProcessing : MonoBehaviour
{
    VolumeProfile profile;
    Volume volume;
    Bloom bloomAdjustments;

    LensDistortion lensDistortion;

    // Start is called before the first frame update
    void Start()
    {
        volume = FindObjectOfType<Volume>();
        if (volume)
        {
            VolumeProfile profile = FindObjectOfType<Volume>().profile;
            profile.TryGet(out bloomAdjustments);
            profile.TryGet(out lensDistortion);
            SetPostProcessing(PlayerPrefs.GetFloat("PostProcessing", 1f));
        }
        SetRenderScale(PlayerPrefs.GetFloat("RenderScale", 0.5f));
    }

    public void SetRenderScale(float renderScale)
    {
        ((UniversalRenderPipelineAsset)GraphicsSettings.renderPipelineAsset).renderScale = renderScale;
    }

    public void SetPostProcessing(float value)
    {
        // A value of 0 disables the whole volume; any other value enables it.
        if (value == 0)
        {
            volume.enabled = false;
        }
        else
        {
            volume.enabled = true;
        }
        bloomAdjustments.intensity.value = value;
        // Example: value 1 at time scale 1 gives a distortion of 0, and at time scale 0.5 gives
        // -0.5.
        lensDistortion.intensity.Override(-1 * value + Time.timeScale);
    }
}
