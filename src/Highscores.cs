/*
 * Talks to a web leaderboard over HTTP. It uploads a username and score through the private-code
 * path, and downloads the board as text through the public-code pipe path. Each downloaded line is
 * parsed into a _Highscore, and the array is handed to the DisplayHighscores component on the same
 * object. Requests run as coroutines on this component, so they stop if it is disabled.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using System;

public class Highscores : MonoBehaviour
{
    const string privateCode = "YOUR_DREAMLO_PRIVATE_CODE";
    const string publicCode = "YOUR_DREAMLO_PUBLIC_CODE";
    const string webURL = "http://dreamlo.com/lb/";
    public _Highscore[] highscoresList;
    DisplayHighscores highscoresDisplay;

    private void OnEnable()
    {
        highscoresDisplay = GetComponent<DisplayHighscores>();
    }

    public void AddNewHighscore(string username, int score)
    {
        // Nothing is uploaded while the saved username is still the default prompt text; the
        // username argument itself is not checked.
        if (PlayerPrefs.GetString("username", "Enter your username") == "Enter your username")
        {
            return;
        }
        else
        {
            StartCoroutine(UploadNewHighscore(username, score));
        }
    }

    public void DownloadHighscores()
    {
        StartCoroutine(DownloadHighscoresFromDatabase());
    }

    IEnumerator UploadNewHighscore(string username, int score)
    {
        using UnityWebRequest www = new UnityWebRequest(webURL + privateCode + "/add/" + UnityWebRequest.EscapeURL(username) + "/" + score);
        // The URL is base, then private code, then /add/, then the escaped name, then / and the
        // score. Escaping keeps a name containing spaces or slashes inside one path segment.
        yield return www.SendWebRequest();

        // Success is judged only by an empty error string.
        if (string.IsNullOrEmpty(www.error))
        {
            Debug.Log("Upload Successful! username: " + username + "score: " + score.ToString());
        }
        else
        {
            Debug.Log("Error uploading: " + www.error);
        }
    }

    IEnumerator DownloadHighscoresFromDatabase()
    {
        using UnityWebRequest www = new UnityWebRequest(webURL + publicCode + "/pipe/");
        // A buffer handler is attached so the response body can be read back as text.
        www.downloadHandler = new DownloadHandlerBuffer();
        yield return www.SendWebRequest();

        if (string.IsNullOrEmpty(www.error))
        {
            FormatHighscores(www.downloadHandler.text);

            highscoresDisplay.OnHighscoresDownloaded(highscoresList);

        }
        else
        {
            Debug.Log("Error downloading: " + www.error);
        }
    }

    void FormatHighscores(string textStream)
    {
        // Lines are split on newlines with empty ones dropped, so a trailing newline adds no
        // entry. Each line is name|score, so "player|120" gives the username player and a score of
        // 120, and any further fields are ignored.
        string[] entries = textStream.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        highscoresList = new _Highscore[entries.Length];

        for (int i = 0; i < entries.Length; i++)
        {
            string[] entryInfo = entries[i].Split(new char[] { '|' });
            string username = entryInfo[0];
            // int.Parse throws when the score field is missing or not numeric, which ends the
            // coroutine before the display is updated.
            int score = int.Parse(entryInfo[1]);
            highscoresList[i] = new _Highscore(username, score);
        }

    }

    /// <summary>
    /// Plain value pair of a name and a score, parsed from one line.
    /// </summary>
    public struct _Highscore
    {
        public string username;
        public int score;

        public _Highscore(string _username, int _score)
        {
            username = _username;
            score = _score;
        }
    }
}
