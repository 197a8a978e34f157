/*
 * Lists one user's scores, newest first, in pages of 60 from the server. userId must be set before
 * FetchScores is called. Each fetch appends the new page to the stored entries and rebuilds two
 * text blocks, with one score and one age per line. The first fetch's time is sent as "before" on
 * every page, so all pages use the same cutoff. The more button is hidden during a fetch and comes
 * back only while fewer entries are held than the server's total.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Server.Helpers;
using Types;
using System.Threading.Tasks;

public class ProfileScoresViewer : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI scoreText;
    [SerializeField]
    private TextMeshProUGUI dateText;
    [SerializeField]
    private GameObject MoreButton;
    [SerializeField]
    private GameObject loadableElements;

    LeaderboardEntry[] entries = Array.Empty<LeaderboardEntry>();
    readonly int pageSize = 60;
    public int totalEntries = 0;
    int lastCurrentPage = 0;
    public string userId;
    private DateTimeOffset? initialFetchingDate = null;

    public async Task FetchScores() {
        initialFetchingDate = initialFetchingDate ?? DateTimeOffset.UtcNow;

        // The loadable content is hidden only while nothing has loaded yet; later pages keep the
        // existing lines visible during the fetch.
        if (entries.Length == 0) {
            loadableElements.SetActive(false);
        }

        MoreButton.SetActive(false);

        var leaderboardRes = await Server.ApiClient.GetLeaderboard($"?count={pageSize}&from={lastCurrentPage * pageSize}&byUser={userId}&orderBy=creationDate&descending=true&before={initialFetchingDate?.ToUnixTimeSeconds()}");
        totalEntries = leaderboardRes.Count;

        // Entries are kept across pages, so each rebuild writes every line from the first page
        // onward.
        entries = entries.Concat(leaderboardRes.Entries).ToArray();
        lastCurrentPage++;

        SerializeEntries();
        loadableElements.SetActive(true);
    }

    void OnEnable() {
        MoreButton.SetActive(false);
    }

    public async void PressMore()
    {
        SoundManager.MenuClick();

        await FetchScores();
    }

    void SerializeEntries()
    {
        string newScoreString = "";
        string newDateString = "";
        var currentDate = DateTimeOffset.UtcNow.ToUnixTimeSeconds();

        foreach (var entry in entries)
        {
            newScoreString += $"{entry.Score}\n";

            var timeDif = currentDate - entry.CreationDate;
            newDateString += TimeHelper.GetTimePrefix(timeDif) + " ago\n";
        }

        scoreText.text = newScoreString;
        dateText.text = newDateString;

        if (entries.Length < totalEntries)
            MoreButton.SetActive(true);
        else
            MoreButton.SetActive(false);
    }
}
