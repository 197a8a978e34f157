/*
 * Runs the rewarded-ad flow. LoadAd requests the ad unit, the load callback wires up and reveals a
 * button, and pressing the button hides it and shows the ad. A completed view pays a bonus: the
 * coins from the DeathScoreShower are added to the saved "money" total, then the score text is
 * refreshed, a sound plays, the "WatchedAd" animator triggers fire and the coin display updates.
 * Load and show failures are only logged.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class AdsManager : MonoBehaviour, IUnityAdsLoadListener, IUnityAdsShowListener
{
    [SerializeField]
    private DeathScoreShower deathScoreShower;
    [SerializeField]
    private Money money;
    private string _adUnitId = "Android_Rewarded";

    [SerializeField]
    private GameObject adButton;

    [SerializeField]
    private Animator coinsAnimator;

    [SerializeField]
    private Animator textAnimator;

    void Start()
    {
        Advertisement.Initialize("YOUR_GAME_ID", true);
        // The button stays hidden until OnUnityAdsAdLoaded reports this ad unit as loaded.
        adButton.SetActive(false);
    }
    public void LoadAd()
    {
        Debug.Log("Loading Ad: " + _adUnitId);
        Advertisement.Load(_adUnitId, this);
    }

    public void OnUnityAdsAdLoaded(string adUnitId)
    {
        Debug.Log("Ad Loaded: " + adUnitId);
        if (adUnitId.Equals(_adUnitId))
        {
            adButton.GetComponent<Button>().onClick.AddListener(ShowAd);
            adButton.SetActive(true);
        }
    }

    public void ShowAd()
    {
        // Hiding the button before showing the ad removes it from the screen while the ad plays.
        adButton.SetActive(false);
        Advertisement.Show(_adUnitId, this);
    }

    public void OnUnityAdsShowComplete(string adUnitId, UnityAdsShowCompletionState showCompletionState)
    {
        // Skipped or failed views give nothing; only a COMPLETED view of this ad unit pays out.
        if (adUnitId.Equals(_adUnitId) && showCompletionState.Equals(UnityAdsShowCompletionState.COMPLETED))
        {
            Debug.Log("Unity Ads Rewarded Ad Completed");

            // Example: with 120 coins saved and earnedCoins at 30, the stored money becomes 150.
            PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money", 0) + deathScoreShower.earnedCoins);
            deathScoreShower.ChangeText();
            gameObject.GetComponent<AudioSource>().Play();

            coinsAnimator.SetTrigger("WatchedAd");
            textAnimator.SetTrigger("WatchedAd");

            money.UpdateCoins();
        }
    }

    public void OnUnityAdsFailedToLoad(string adUnitId, UnityAdsLoadError error, string message)
    {
        Debug.Log($"Error loading Ad Unit {adUnitId}: {error.ToString()} - {message}");
    }

    public void OnUnityAdsShowFailure(string adUnitId, UnityAdsShowError error, string message)
    {
        Debug.Log($"Error showing Ad Unit {adUnitId}: {error.ToString()} - {message}");
    }

    public void OnUnityAdsShowStart(string adUnitId) { }
    public void OnUnityAdsShowClick(string adUnitId) { }
}
