/*
 * Announces each skin once, when the player first meets its unlock goal. When CosmeticManager
 * raises OnLoadedCosmetics, the saved high score, death count and jump total are checked for the
 * skins "trol" (200 points), "crown" (400 points), "evilrobot" (100 deaths) and "tiredrobot" (1000
 * jumps). Each newly met skin is queued, and a "Showed…" flag is saved so it is not announced
 * again. A coroutine then spawns one notification per queued skin under the object tagged
 * "Canvas", four seconds apart. The event subscription holds only while the component is enabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Cosmetics;

public class CosmeticUnlocker : MonoBehaviour
{
    private Sprite crownIcon;
    private Sprite trollIcon;

    [SerializeField]
    private GameObject CosmeticUnlockedScreen;

    /// <summary>
    /// Spawns the notification prefab under the canvas and passes it the message and icon to
    /// display.
    /// </summary>
    private void UnlockCosmetic(string message, Sprite sprite)
    {
        GameObject notification = Instantiate(CosmeticUnlockedScreen, GameObject.FindGameObjectWithTag("Canvas").transform);
        notification.GetComponent<UnlockedCosmeticScreen>().SetStuff(message, sprite);
    }

    private void RefreshUnlockedCosmetics()
    {
        List<CosmeticItem> itemsToUnlock = new List<CosmeticItem>();

        float highscore = PlayerPrefs.GetFloat("HighScore", 0f);
        int deaths = PlayerPrefs.GetInt("deaths", 0);
        int jumps = PlayerPrefs.GetInt("totalJumps", 0);

        int showed400PointScreen = PlayerPrefs.GetInt("Showed400PointUnlockScreen", 0);
        int showed200PointScreen = PlayerPrefs.GetInt("Showed200PointUnlockScreen", 0);
        int showedEvilRobotUnlockScreen = PlayerPrefs.GetInt("ShowedEvilRobotUnlockScreen", 0);
        int showedTiredRobotUnlockScreen = PlayerPrefs.GetInt("ShowedTiredRobotUnlockScreen", 0);

        for (int i = 0; i < CosmeticManager.skins.Length; i++)
        {
            // Example: a high score of 250 with the 200-point flag still 0 queues "trol" and sets
            // its flag, while "crown" waits until the score reaches 400.
            if (CosmeticManager.skins[i].AnimationName == "trol" && highscore >= 200 && showed200PointScreen == 0)
            {
                itemsToUnlock.Add(CosmeticManager.skins[i]);
                PlayerPrefs.SetInt("Showed200PointUnlockScreen", 1);
            }
            if (CosmeticManager.skins[i].AnimationName == "crown" && highscore >= 400 && showed400PointScreen == 0)
            {
                itemsToUnlock.Add(CosmeticManager.skins[i]);
                PlayerPrefs.SetInt("Showed400PointUnlockScreen", 1);
            }
            if (CosmeticManager.skins[i].AnimationName == "evilrobot" && deaths >= 100 && showedEvilRobotUnlockScreen == 0)
            {
                itemsToUnlock.Add(CosmeticManager.skins[i]);
                PlayerPrefs.SetInt("ShowedEvilRobotUnlockScreen", 1);
            }
            if (CosmeticManager.skins[i].AnimationName == "tiredrobot" && jumps >= 1000 && showedTiredRobotUnlockScreen == 0)
            {
                itemsToUnlock.Add(CosmeticManager.skins[i]);
                PlayerPrefs.SetInt("ShowedTiredRobotUnlockScreen", 1);
            }
        }

        if (itemsToUnlock.Count > 0)
        {
            StartCoroutine(ShowUnlockedCosmetics(itemsToUnlock.ToArray()));
        }
    }

    private IEnumerator ShowUnlockedCosmetics(CosmeticItem[] itemsToUnlock)
    {
        for (int i = 0; i < itemsToUnlock.Length; i++)
        {
            UnlockCosmetic(itemsToUnlock[i].longUnlockExplanation, itemsToUnlock[i].Icon);
            // The four-second gap spaces the notifications out; with three unlocks, the last
            // appears eight seconds after the first.
            yield return new WaitForSeconds(4);
        }
    }

    private void OnEnable() {
        CosmeticManager.OnLoadedCosmetics += OnLoadedCosmetics;
    }

    private void OnLoadedCosmetics(CosmeticType cosmeticType)
    {
        RefreshUnlockedCosmetics();
    }

    private void OnDisable() {
        CosmeticManager.OnLoadedCosmetics -= OnLoadedCosmetics;
    }
}
