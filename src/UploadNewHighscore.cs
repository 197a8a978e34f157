/*
 * When enabled, if the run's score is at least the stored high score, submits it with the saved
 * username or "nousername", then lets GameManager record it.
 */
using UnityEngine;

public class UploadNewHighscore : MonoBehaviour
{
    Highscores highscores;
    void OnEnable()
    {
        if (GameManager.Instance.Score < PlayerPrefs.GetFloat("HighScore", 0f))
            return;

        highscores = gameObject.GetComponent<Highscores>();
        
        highscores.AddNewHighscore(PlayerPrefs.GetString("username", "nousername"), GameManager.Instance.Score);
        GameManager.Instance.SetHighscore();
    }
}
