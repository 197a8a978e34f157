/*
 * Each frame, sets its RectTransform's width to the text's preferred width and keeps the height;
 * it writes only when the two widths differ.
 */
using TMPro;
using UnityEngine;

public class TMPWidthContainerFitter : MonoBehaviour
{
    TextMeshProUGUI text;
    RectTransform rect;
    void Start()
    {
        text = GetComponent<TextMeshProUGUI>();
        rect = GetComponent<RectTransform>();
    }

    void Update()
    {
        if(rect.sizeDelta.x != text.preferredWidth)
        {
            rect.sizeDelta = new Vector2(text.preferredWidth, rect.sizeDelta.y);
        }
    }
}
