/*
 * Fills a scrolling leaderboard with pages of 60 best scores from the server, ordered by score
 * from highest down. Enabling fetches the first page, and each press of the more button fetches
 * the next. Each fetch removes the old button first and spawns a new one at the end only while
 * there are fewer rows than the server's reported total. The time of the first fetch is kept and
 * sent as "before" on every page, so all pages use the same cutoff.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Server.Helpers;
using Types;
using System.Threading.Tasks;

public class FullLeaderboard : MonoBehaviour
{
    [SerializeField]
    private GameObject parent;
    private GameObject moreButton;
    [SerializeField]
    private GameObject moreButtonPrefab;
    [SerializeField]
    private GameObject rowPrefab;

    private VerticalLayoutGroup layoutGroup;

    private List<GameObject> rows = new List<GameObject>();

    private LeaderboardEntry[] loadedEntries = Array.Empty<LeaderboardEntry>();
    private readonly int pageSize = 60;
    public int totalEntries = 0;
    private int lastCurrentPage = 0;
    private DateTimeOffset? initialFetchingDate = null;

    private async Task FetchScores() {
        initialFetchingDate = initialFetchingDate ?? DateTimeOffset.UtcNow;

        Destroy(moreButton);

        // Example: on the third fetch lastCurrentPage is 2, so the query asks for 60 entries
        // starting at offset 120.
        var leaderboardRes = await Server.ApiClient.GetLeaderboard($"?count={pageSize}&from={lastCurrentPage * pageSize}&orderBy=score&descending=true&before={initialFetchingDate?.ToUnixTimeSeconds()}&onlyBest=true");
        totalEntries = leaderboardRes.Count;

        lastCurrentPage++;

        InstantiateEntries(leaderboardRes.Entries);
    }

    public async void PressMore()
    {
        SoundManager.MenuClick();

        await FetchScores();
    }

    private void InstantiateEntries(LeaderboardEntry[] entries)
    {
        foreach (LeaderboardEntry entry in entries)
        {
            GameObject item = Instantiate(rowPrefab, this.transform);
            
            // rows.Count before the add is the zero-based placing, so ranks carry on across pages.
            item.GetComponent<FullLeaderboardRow>().Initialize(entry, rows.Count);

            rows.Add(item);
        }

        if (rows.Count < totalEntries) 
        {
            moreButton = Instantiate(moreButtonPrefab, transform);
        }
    }

    public void PressBack()
    {
        SoundManager.MenuClick();
        Destroy(parent);
    }

    private async void OnEnable()
    {
        await FetchScores();
        layoutGroup = GetComponent<VerticalLayoutGroup>();
    }
}
