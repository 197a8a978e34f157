/*
 * Polls the screen safe area every frame and raises a static event with the new rectangle only
 * when it differs from the last one seen.
 */
using UnityEngine;

public class SafeAreaDetection : MonoBehaviour
{
    Rect _safeArea;

    public delegate void SafeAreaChanged(Rect safeArea);
    public static event SafeAreaChanged OnSafeAreaChanged;

    void Awake()
    {
        _safeArea = Screen.safeArea;
    }

    void Update()
    {
        if (_safeArea != Screen.safeArea)
        {
            _safeArea = Screen.safeArea;
            OnSafeAreaChanged?.Invoke(_safeArea);
        }
    }
}
