/*
 * At start, adds an audio source routed through the serialized mixer group; PlaySound plays the
 * button click clip through it.
 */
using UnityEngine;
using UnityEngine.Audio;

public class ClickedButtonSound : MonoBehaviour
{
    private AudioSource audioSource;

    [SerializeField]
    private AudioMixerGroup audioMixer;

    // Start is called before the first frame update
    void Start()
    {     
        audioMixer.name = "NewAudioMixer";

        audioSource = gameObject.AddComponent<AudioSource>();

        audioSource.playOnAwake = false;

        audioSource.outputAudioMixerGroup = audioMixer;
    }

    public void PlaySound()
    {
        // The clip is loaded from Resources on every call rather than cached.
        audioSource.PlayOneShot(Resources.Load<AudioClip>("ButtonClick"));
    }
}
