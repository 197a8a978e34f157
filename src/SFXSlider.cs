/*
 * Each time the object is enabled, sets the slider to the saved SFXVolume preference, defaulting
 * to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class SFXSlider : MonoBehaviour
{
    [SerializeField] Slider slider;

    private void OnEnable()
    {
        slider.value = PlayerPrefs.GetFloat("SFXVolume", 1);
    }
}
