/*
 * Shows the remaining wipe count each frame and clears the label once the game is over.
 */
using TMPro;
using UnityEngine;

public class WipesText : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI text;
    private void Awake()
    {
        text = GetComponent<TextMeshProUGUI>();
    }
    private void Update()
    {
        if (!GameManager.Instance.GameOver)
            text.text = "Wipes: " + GameManager.Instance.wipes;
        else
            text.text = "";
    }
}
