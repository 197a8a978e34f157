/*
 * Stretches this RectTransform's anchors to the screen safe area on wake, and again on each change
 * event while the object is enabled.
 */
using UnityEngine;

public class SafeAreaPanel : MonoBehaviour
{
    RectTransform _rectTransform;

    void Awake()
    {
        _rectTransform = GetComponent<RectTransform>();

        RefreshPanel(Screen.safeArea);
    }

    void OnEnable()
    {
        // Subscribing in OnEnable and removing in OnDisable keeps the static event from calling a
        // disabled or destroyed panel.
        SafeAreaDetection.OnSafeAreaChanged += RefreshPanel;
    }

    void OnDisable()
    {
        SafeAreaDetection.OnSafeAreaChanged -= RefreshPanel;
    }

    void RefreshPanel(Rect safeArea)
    {
        Vector2 anchorMin = safeArea.position;
        Vector2 anchorMax = safeArea.position + safeArea.size;

        // Pixel coordinates become 0 to 1 anchor fractions; e.g. a safe area from y 0 to 2340 on a
        // 2400-high screen gives anchors 0 and 0.975.
        anchorMin.x /= Screen.width;
        anchorMin.y /= Screen.height;
        anchorMax.x /= Screen.width;
        anchorMax.y /= Screen.height;

        _rectTransform.anchorMin = anchorMin;
        _rectTransform.anchorMax = anchorMax;
    }
}
