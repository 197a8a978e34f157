/*
 * Keeps one tagged instance across scene loads. Each played stretch is added to the saved
 * "playTime" total and to a static session sum.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlaytimeCounter : MonoBehaviour
{
    private static float playtimeThisSession;

    private void Awake()
    {
        if (GameObject.FindGameObjectsWithTag("PlaytimeCounter").Length > 1) {
            Destroy(this.gameObject);
        } 
        DontDestroyOnLoad(this.gameObject);
    }

    public static void SavePlaytime(float Timer)
    {
        PlayerPrefs.SetFloat("playTime", PlayerPrefs.GetFloat("playTime") + Timer);
        playtimeThisSession += Timer;
    }
}
