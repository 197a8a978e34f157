/*
 * Wraps the audio mixer behind the attached AudioSource. Start stores the mixer in a static field,
 * applies a fixed reverb and pitch, and restores the saved music and SFX volumes. The static
 * setters and MenuClick depend on Start having run.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class SoundManager : MonoBehaviour
{
    public static AudioMixer audioMixer;
    public void ChangePitch(float pitch)
    {
        audioMixer.SetFloat("pitch", pitch);
    }
    private static AudioSource menuClick;
    void Start()
    {
        audioMixer = GetComponent<AudioSource>().outputAudioMixerGroup.audioMixer;
        menuClick = GameObject.FindGameObjectWithTag("MenuClick").GetComponentInChildren<AudioSource>();
        audioMixer.SetFloat("reverb", -1050);
        SetMusicVolume(PlayerPrefs.GetFloat("MusicVolume", 0.6f));
        SetSFXVolume(PlayerPrefs.GetFloat("SFXVolume", 1f));
        ChangePitch(1f);
    }
    public static void SetMusicVolume(float volume)
    {
        // A value of exactly -40 is treated as the bottom of the slider and sent to the mixer as
        // -80.
        if (volume == -40)
            audioMixer.SetFloat("musicvolume", -80);
        else
            audioMixer.SetFloat("musicvolume", volume);
    }
    public static void SetSFXVolume(float volume)
    {
        if (volume == -40)
            audioMixer.SetFloat("sfxvolume", -80);
        else
            audioMixer.SetFloat("sfxvolume", volume);
    }
    public static void MenuClick()
    {
        menuClick.Play();
    }
}
