/*
 * Fills two parallel label arrays, one for rank and name and one for score. On enable it resets
 * the rows and starts a loop that asks the Highscores component on the same object to download.
 * That component then calls OnHighscoresDownloaded with the parsed list.
 */
using System.Collections;
using UnityEngine;
using TMPro;

public class DisplayHighscores : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI[] highscoreUserText;
    [SerializeField]
    private TextMeshProUGUI[] highscoreText;
    Highscores highscoreManager;
    int firstTime = 0;

    private void OnEnable()
    {
        for (int i = 0; i < highscoreUserText.Length; i++)
        {
            highscoreUserText[i].text = (i + 1).ToString();
            // highscoreText is indexed with the same i, so it needs at least as many entries as
            // highscoreUserText.
            highscoreText[i].text = "";
        }
        highscoreManager = GetComponent<Highscores>();

        StartCoroutine("RefreshHighscores");
    }

    public void OnHighscoresDownloaded(Highscores._Highscore[] highscoreList)
    {
        for (int i = 0; i < highscoreUserText.Length; i++)
        {
            highscoreUserText[i].text = (i + 1).ToString() + ". Fetching...";

            // Rows beyond the end of the downloaded list keep the "Fetching..." label and whatever
            // score text they had before.
            if(highscoreList.Length > i)
            {
                highscoreUserText[i].text = (i + 1).ToString() + ". " + highscoreList[i].username;
                highscoreText[i].text = highscoreList[i].score.ToString();
            }
        }
    }

    IEnumerator RefreshHighscores()
    {
        while (true) 
        { 
            // The first download is followed by a 1.5 second wait, and every later one by 30
            // seconds. firstTime is a field, so after the first pass it stays above 0 even when
            // the object is enabled again.
            if (firstTime == 0)
            {
                highscoreManager.DownloadHighscores();
                yield return new WaitForSeconds(1.5f);
                firstTime++;
            }
            else
            {
                highscoreManager.DownloadHighscores();
                yield return new WaitForSeconds(30);
            } 
        }
    }

}
