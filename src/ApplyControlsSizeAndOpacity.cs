/*
 * Applies the saved on-screen control settings each time the object is enabled. The "UIOpacity"
 * preference (default 0.5) becomes the alpha of every listed image and text. The "UISize"
 * preference (default 1) scales both button groups in x and y.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ApplyControlsSizeAndOpacity : MonoBehaviour
{
    public Image[] uiElementsToChangeOpacityOf;
    public TextMeshProUGUI[] textElementsToChangeOpacityOf;
    public GameObject Lbuttons;
    public GameObject Rbuttons;

    private void OnEnable()
    {
        float opacity = PlayerPrefs.GetFloat("UIOpacity", 0.5f);
        float size = PlayerPrefs.GetFloat("UISize", 1f);

        for (int i = 0; i < uiElementsToChangeOpacityOf.Length; i++)
        {
            uiElementsToChangeOpacityOf[i].color = new Color(255f, 255f, 255f, opacity);
        }
        for (int i = 0; i < textElementsToChangeOpacityOf.Length; i++)
        {
            textElementsToChangeOpacityOf[i].color = new Color(1f, 1f, 1f, opacity);
        }
        // Z stays 1, so only the on-screen width and height of the groups change.
        Rbuttons.GetComponent<RectTransform>().localScale = new Vector3(size, size, 1f); 
        Lbuttons.GetComponent<RectTransform>().localScale = new Vector3(size, size, 1f);
    }
}
