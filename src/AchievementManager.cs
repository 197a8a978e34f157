/*
 * Keeps one manager object alive across scene loads and listens to the cosmetic manager's counted
 * event until three signals have arrived: skins, backgrounds and the Play Games login. Each signal
 * sets a static flag, so repeats do nothing and other types are ignored. Once all three flags are
 * set, the handler unsubscribes itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class AchievementManager : MonoBehaviour
{
    private static bool skinsCounted;
    private static bool backgroundsCounted;
    private static bool loggedInToGooglePlayGames;

    public List<string> achievementsToAward;

    void Awake()
    {
        if (GameObject.FindGameObjectsWithTag("AchievementManager").Length > 1)
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        Cosmetics.CosmeticManager.OnCountedCosmetics += OnCountedCosmeticsAndPlayGamesLoaded;
    }

    void OnCountedCosmeticsAndPlayGamesLoaded(string type)
    {
        if (type == "Skin")
        {
            skinsCounted = true;
        }
        else if (type == "Background")
        {
            backgroundsCounted = true;
        }
        else if (type == "PlayGames")
        {
            loggedInToGooglePlayGames = true;
        }

        // The flags can arrive in any order; only the last of the three triggers the unsubscribe.
        if(skinsCounted && backgroundsCounted && loggedInToGooglePlayGames)
        {
            Cosmetics.CosmeticManager.OnCountedCosmetics -= OnCountedCosmeticsAndPlayGamesLoaded;
        }
    }
}
