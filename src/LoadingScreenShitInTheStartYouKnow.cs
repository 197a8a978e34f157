/*
 * Shows the loading screen at start and hides it on the first OnLoadedCosmetics event. It then
 * unsubscribes, so later cosmetic loads leave the screen alone.
 */
using UnityEngine;
using Cosmetics;

public class LoadingScreenShitInTheStartYouKnow : MonoBehaviour
{
    [SerializeField]
    private GameObject loadingScreen;
    
    // Start is called before the first frame update
    void Start()
    {
        loadingScreen.SetActive(true);
        CosmeticManager.OnLoadedCosmetics += OnCosmeticsLoaded;
    }

    void OnCosmeticsLoaded(CosmeticType cosmeticType)
    {
        loadingScreen.SetActive(false);
        CosmeticManager.OnLoadedCosmetics -= OnCosmeticsLoaded;
    }
}
