/*
 * Writes account statistics into five labels. When readLocalStatistics is set, OnEnable builds the
 * statistics from PlayerPrefs counters; otherwise the labels change only when a caller passes
 * statistics to RefreshStatistics.
 */
using System;
using TMPro;
using UnityEngine;

public class StatisticsViewer : MonoBehaviour
{
    [SerializeField]
    private bool readLocalStatistics;

    [SerializeField]
    private TextMeshProUGUI playtimeCounter;
    [SerializeField]
    private TextMeshProUGUI launchesCounter;
    [SerializeField]
    private TextMeshProUGUI jumpCounter;
    [SerializeField]
    private TextMeshProUGUI deathCounter;
    [SerializeField]
    private TextMeshProUGUI earnedCoinsCounter;

    public void RefreshStatistics(Types.Statistics statistics)
    {
        float playtime = statistics.TotalPlayTime;
        // Under an hour, only the minutes part is shown, so 1500 seconds gives "25m". From 3600
        // up, the hours are truncated to whole numbers, so 5400 seconds gives "1h".
        if (playtime < 3600)
        {
            playtimeCounter.text = TimeSpan.FromSeconds(playtime).Minutes.ToString() + "m";
        }
        else
        {
            playtimeCounter.text = ((int)TimeSpan.FromSeconds(playtime).TotalHours).ToString() + "h";
        }

        launchesCounter.text = statistics.TotalStartups.ToString();
        jumpCounter.text = statistics.TotalJumps.ToString();
        deathCounter.text = statistics.TotalDeaths.ToString();
        earnedCoinsCounter.text = statistics.TotalMoney.ToString();
    }

    private void OnEnable()
    {
        if(readLocalStatistics)
        {
            // Reads local counters; "starts" is the launch count that Startup increments.
            var statistics = new Types.Statistics
            {
                TotalPlayTime = PlayerPrefs.GetFloat("playTime", 0f),
                TotalStartups = PlayerPrefs.GetInt("starts", 1),
                TotalJumps = PlayerPrefs.GetInt("totalJumps", 0),
                TotalDeaths = PlayerPrefs.GetInt("deaths", 0),
                TotalMoney = PlayerPrefs.GetInt("totalMoney", 0),
            };
            RefreshStatistics(statistics);
        }
    }
}
