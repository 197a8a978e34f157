/*
 * On start, plays the equipped background's audioClip on this object's AudioSource. The background
 * index comes from PlayerPrefs and defaults to 0. Pause and UnPause act on that same source.
 */
using UnityEngine;

public class PlayBGMusic : MonoBehaviour
{
    AudioSource theme;

    public void Start()
    {
        theme = GetComponent<AudioSource>();
        theme.clip = Cosmetics.CosmeticManager.backgrounds[PlayerPrefs.GetInt("equippedBackground", 0)].audioClip;
        theme.Play();
    }

    public void Pause()
    {
        theme.Pause();
    }

    public void UnPause()
    {
        theme.UnPause();
    }
}
