/*
 * Asks the AdsManager to load a rewarded ad each time this object is enabled.
 */
using UnityEngine;

public class LoadAdvertisement : MonoBehaviour
{
    public AdsManager adsManager;

    private void OnEnable()
    {
        adsManager.LoadAd();
    }
}
