/*
 * Sets the slider to the saved music volume each time it is enabled, defaulting to 0.6 when
 * nothing is saved.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicSlider : MonoBehaviour
{
    [SerializeField]
    Slider slider;
    private void OnEnable()
    {
        slider.value = PlayerPrefs.GetFloat("MusicVolume", 0.6f);
    }

}
