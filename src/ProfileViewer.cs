/*
 * Fills a profile page for a user id fetched through the API client. The loadable content stays
 * hidden until the data arrives, and the personal buttons show only if the flag was set before the
 * call. Back and account settings presses play the menu click and raise events for the owner; log
 * out goes straight to the API client.
 */
using Server;
using Server.Types;
using System;
using System.Threading.Tasks;
using TMPro;
using UnityEngine;

public class ProfileViewer : MonoBehaviour
{
    [SerializeField] TextMeshProUGUI usernameText;

    [SerializeField] StatisticsViewer statisticsViewer;

    [SerializeField] SkinViewer skinViewer;

    [SerializeField] ProfileScoresViewer scoresViewer;

    [SerializeField] GameObject logOutButton;

    [SerializeField] GameObject accountSettingsButton;

    [SerializeField] GameObject loadableElements;

    public bool showPersonalButtons;

    public event EventHandler PressedBack;

    public event EventHandler PressedAccountSettings;

    public async Task GetUser(string id)
    {
        logOutButton.SetActive(showPersonalButtons);
        accountSettingsButton.SetActive(showPersonalButtons);
        // Content is hidden while the request is pending; if the user comes back null it stays
        // hidden and the method only logs and returns.
        loadableElements.SetActive(false);

        FullUser user = await ApiClient.GetUserWithId(id);

        if (user == null) 
        {
            Debug.LogError("User is null!");
            return;
        }

        usernameText.text = user.Username;

        skinViewer.ViewSkin(user.SelectedSkin);

        statisticsViewer.RefreshStatistics(user.Statistics);

        // FetchScores takes no argument, so the user id must be assigned first.
        scoresViewer.userId = user.Id;

        scoresViewer.FetchScores();

        loadableElements.SetActive(true);
    }

    public void PressBack()
    {
        SoundManager.MenuClick();
        PressedBack?.Invoke(this, null);
    }

    public void LogOut()
    {
        SoundManager.MenuClick();
        ApiClient.LogOut();
    }

    public void AccountSettings()
    {
        SoundManager.MenuClick();
        PressedAccountSettings?.Invoke(this, null);
    }
}
