/*
 * A popup that shows an unlock message and sprite; SetStuff fills it in and destroys it four
 * seconds later.
 */
using TMPro;
using UnityEngine;

public class UnlockedCosmeticScreen : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI messageText;
    [SerializeField]
    private UnityEngine.UI.Image image;
    public void SetStuff(string message, Sprite sprite)
    {
        messageText.text = message;
        image.sprite = sprite;

        Destroy(gameObject, 4);
    }
}
