/*
 * Plays the equipped background's audioClip2 once at start on this object's AudioSource. The index
 * comes from PlayerPrefs and defaults to 0.
 */
using UnityEngine;
using Cosmetics;

public class PlayEnvironmentEffect : MonoBehaviour
{
    AudioSource theme;
    void Start()
    {
        theme = GetComponent<AudioSource>();
        theme.clip = CosmeticManager.backgrounds[PlayerPrefs.GetInt("equippedBackground", 0)].audioClip2;
        theme.Play();
    }
}
