/*
 * Shows the saved HighScore in a label on enable. When InGame is set, it shows it again whenever
 * GameManager reports a new high score.
 */
using UnityEngine;
using TMPro;

public class Highscore : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI text;
    [SerializeField]
    private bool InGame = true;
    private void OnEnable()
    {
        if (InGame)
        {     
            GameManager.Instance.SetTheHighscore += Instance_SetTheHighscore;
        }
        
        ChangeText();
    }

    private void Instance_SetTheHighscore()
    {
        ChangeText();
    }

    private void ChangeText()
    {
        // Read as a float with a default of 0, matching how GameManager.SetHighscore stores it.
        text.text = "Highscore:" + PlayerPrefs.GetFloat("HighScore", 0f).ToString();
    }
}
