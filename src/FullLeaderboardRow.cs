/*
 * Displays one leaderboard entry and opens that player's profile on request. Initialize fills in
 * the placing, name, score, run time and age of the entry. CheckProfile spawns a profile page
 * under the enclosing canvas, asks it to load the user and subscribes to its back event. The back
 * handler unsubscribes, destroys the page and clears both references.
 */
using UnityEngine;
using TMPro;
using System;

using Types;
using Server.Helpers;

public class FullLeaderboardRow : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI placingText;
    [SerializeField]
    private TextMeshProUGUI usernameText;
    [SerializeField]
    private TextMeshProUGUI scoreText;
    [SerializeField]
    private TextMeshProUGUI timeText;
    [SerializeField]
    private TextMeshProUGUI dateText;

    private LeaderboardEntry entry;

    [SerializeField]
    private GameObject profilePagePrefab;
    private GameObject profilePage;
    private ProfileViewer profileViewer;
        
    public void Initialize(LeaderboardEntry selectedEntry, int placing) {
        entry = selectedEntry;

        // The placing arrives zero-based, so 0 is shown as 1.
        placingText.text = (placing + 1).ToString();
        usernameText.text = entry.User.Username;
        scoreText.text = entry.Score.ToString();

        var timeSpan = TimeSpan.FromSeconds(entry.Time);
        // Example: 125 seconds shows as "2:05"; minutes do not wrap at an hour, so 3725 seconds
        // shows as "62:05".
        timeText.text = string.Format("{0}:{1:D2}", (int) timeSpan.TotalMinutes, timeSpan.Seconds);
        
        // The creation date is in Unix seconds, so the age in seconds is passed to TimeHelper.
        dateText.text = TimeHelper.GetTimePrefix(DateTimeOffset.UtcNow.ToUnixTimeSeconds() - entry.CreationDate) + " ago";
    }

    public void CheckProfile() {
        SoundManager.MenuClick();
        profilePage = Instantiate(profilePagePrefab, GetComponentInParent<Canvas>().gameObject.transform);
        profileViewer = profilePage.GetComponent<ProfileViewer>();
        profileViewer.GetUser(entry.User.Id);

        profileViewer.PressedBack += CloseProfileView;
    }

    private void CloseProfileView(object sender, EventArgs e) {

        profileViewer.PressedBack -= CloseProfileView;
        Destroy(profilePage);
        profilePage = null;
        profileViewer = null;
    }
}
