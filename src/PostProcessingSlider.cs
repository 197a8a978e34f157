/*
 * Each time the object is enabled, sets the slider to the saved PostProcessing preference,
 * defaulting to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class PostProcessingSlider : MonoBehaviour
{
    [SerializeField] Slider slider;

    private void OnEnable()
    {
        slider.value = PlayerPrefs.GetFloat("PostProcessing", 1);
    }
}
