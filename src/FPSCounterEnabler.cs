/*
 * At start, shows or hides the FPS counter from the "showFPS" preference; any nonzero value means
 * shown.
 */
using UnityEngine;

public class FPSCounterEnabler : MonoBehaviour
{
    [SerializeField]
    private FPSCounter fpsCounter;

    void Start() 
    {
        SetStateOfFPSCounter(System.Convert.ToBoolean(PlayerPrefs.GetInt("showFPS", 0)));
    }

    public void SetStateOfFPSCounter(bool state) {
        if (fpsCounter != null)
            fpsCounter.gameObject.SetActive(state);
    }
}
