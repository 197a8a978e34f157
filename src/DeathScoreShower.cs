/*
 * On enable, converts the run's score into coins at one coin per 10 points, so a score of 37 gives
 * 3. It writes the new balance and the lifetime total to PlayerPrefs, then shows a summary line
 * with singular or plural wording.
 */
using UnityEngine;
using TMPro;

public class DeathScoreShower : MonoBehaviour
{
    string coins;
    string points;
    public int earnedCoins;

    public void OnEnable()
    {
        earnedCoins = GameManager.Instance.Score / 10;
        // The balance is built from startMoney, captured when the game started, rather than from
        // the current stored value, so enabling this twice does not add the coins twice to the
        // balance.
        PlayerPrefs.SetInt("money", GameManager.Instance.startMoney + earnedCoins);
        PlayerPrefs.SetInt("totalMoney", PlayerPrefs.GetInt("totalMoney", 0) + earnedCoins);
        ChangeText();
    }
    public void ChangeText()
    {
        if (PlayerPrefs.GetInt("money", 0) - GameManager.Instance.startMoney == 1)
        {
            coins = "coin!";
        }
        else
        {
            coins = "coins!";
        }
        if (GameManager.Instance.Score == 1)
        {
            points = "point";
        }
        else
        {
            points = "points";
        }
        GetComponent<TextMeshProUGUI>().text = ("You got " + GameManager.Instance.Score.ToString() + " " + points + " and " + (PlayerPrefs.GetInt("money", 0) - GameManager.Instance.startMoney).ToString() + " " + coins);
        // Schedules itself again every 5 seconds, so the text keeps being rebuilt while the object
        // exists.
        Invoke("ChangeText", 5);
    }
}
