/*
 * Shows the saved coin balance in a label on enable. It updates again 0.01 s later, which picks up
 * a balance saved after this OnEnable ran.
 */
using UnityEngine;
using TMPro;

public class Money : MonoBehaviour
{
    TextMeshProUGUI text;

    private void OnEnable()
    {
        text = GetComponent<TextMeshProUGUI>();
        UpdateCoins();
        Invoke("UpdateCoins", 0.01f);
    }
    public void UpdateCoins()
    {
        text.text = PlayerPrefs.GetInt("money", 0).ToString();
    }
}
