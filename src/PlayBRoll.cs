/*
 * Plays the equipped background's video once the cosmetic manager reports that backgrounds have
 * loaded. GoBackFromCosmetics switches back to the equipped background's video. PreviewBGs plays
 * the background at CosmeticsUI.backgroundIndex. Both indices point into
 * CosmeticManager.backgrounds.
 */
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.SceneManagement;
using Cosmetics;

public class PlayBRoll : MonoBehaviour
{
    /// <summary>
    /// Calls GetComponent on every access instead of caching the player.
    /// </summary>
    VideoPlayer videoPlayer => GetComponent<VideoPlayer>();
    // Start is called before the first frame update
    void Start()
    {
        CosmeticManager.OnLoadedCosmetics += OnCosmeticsLoaded;
    }

    void OnCosmeticsLoaded(CosmeticType cosmeticType)
    {
        if (cosmeticType != CosmeticType.Background)
            return;
        videoPlayer.clip = Cosmetics.CosmeticManager.backgrounds[PlayerPrefs.GetInt("equippedBackground", 0)].videoClip;

        // Unsubscribes after the first background load, so later loads do not replace the clip.
        Cosmetics.CosmeticManager.OnLoadedCosmetics -= OnCosmeticsLoaded;
        videoPlayer.Play();
    }

    public void GoBackFromCosmetics()
    {
        videoPlayer.clip = Cosmetics.CosmeticManager.backgrounds[PlayerPrefs.GetInt("equippedBackground", 0)].videoClip;
        videoPlayer.Play();
    }

    public void PreviewBGs()
    {
        videoPlayer.clip = Cosmetics.CosmeticManager.backgrounds[Cosmetics.CosmeticsUI.backgroundIndex].videoClip;
        videoPlayer.Play();
    }


}
