/*
 * Clears the saved data while keeping the username, high score, starts count, control method and
 * display, audio and tilt settings. It grants and equips the default cosmetics and keeps seen
 * unlock screens marked as seen. It then shows a loading screen and reloads build index 0 after
 * 1.5 seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ResetPlayerPrefs : MonoBehaviour
{
    [SerializeField] GameObject loadingScreen;
    
    public void Reset()
    {
        // Every value to keep is read before DeleteAll. Keys read without a default come back as 0
        // when missing and are written back as 0.
        string name = PlayerPrefs.GetString("username", "Enter your username");
        float HighScore = PlayerPrefs.GetFloat("HighScore", 0);
        int fUses = PlayerPrefs.GetInt("starts", 0);

        int controlMethod = PlayerPrefs.GetInt("controlMethod");
        float PostProcessing = PlayerPrefs.GetFloat("PostProcessing", 1);
        float renderScale = PlayerPrefs.GetFloat("RenderScale", .3f);
        float calibratedTilt = PlayerPrefs.GetFloat("CalibratedTilt");
        float tiltSens = PlayerPrefs.GetFloat("tiltSensitivity", 4);
        float tiltDeadzone = PlayerPrefs.GetFloat("tiltDeadzone");
        float uisize = PlayerPrefs.GetFloat("UISize", 1);
        float uiopacity = PlayerPrefs.GetFloat("UIOpacity", .5f);
        float music = PlayerPrefs.GetFloat("MusicVolume", .6f);
        float sfx = PlayerPrefs.GetFloat("SFXVolume", 1);
        float brightness = PlayerPrefs.GetFloat("Brightness", 1);
        int showed400 = PlayerPrefs.GetInt("Showed400PointUnlockScreen");
        int showed200 = PlayerPrefs.GetInt("Showed200PointUnlockScreen");
        int showedEvil = PlayerPrefs.GetInt("ShowedEvilRobotUnlockScreen");
        PlayerPrefs.DeleteAll();

        // Marks four cosmetic entries as owned and equips index 0 of each type.
        PlayerPrefs.SetInt("Skinrobot", 1);
        PlayerPrefs.SetInt("Backgroundlab", 1);
        PlayerPrefs.SetInt("equippedSkin", 0);
        PlayerPrefs.SetInt("equippedBackground", 0);

        PlayerPrefs.SetFloat("HighScore", HighScore);
        PlayerPrefs.SetString("username", name);
        PlayerPrefs.SetInt("starts", fUses);
        PlayerPrefs.SetFloat("PostProcessing", PostProcessing);

        PlayerPrefs.SetInt("controlMethod", controlMethod);
        PlayerPrefs.SetFloat("MusicVolume", music);
        PlayerPrefs.SetFloat("SFXVolume", sfx);
        PlayerPrefs.SetFloat("Brightness", brightness);
        PlayerPrefs.SetFloat("RenderScale", renderScale);
        PlayerPrefs.SetFloat("CalibratedTilt", calibratedTilt);
        PlayerPrefs.SetFloat("tiltSensitivity", tiltSens);
        PlayerPrefs.SetFloat("tiltDeadzone", tiltDeadzone);
        PlayerPrefs.SetFloat("UISize", uisize);
        PlayerPrefs.SetFloat("UIOpacity", uiopacity);

        PlayerPrefs.SetInt("Skinidle", 1);
        PlayerPrefs.SetInt("Backgroundbg", 1);
        PlayerPrefs.SetInt("equippedSkin", 0);
        PlayerPrefs.SetInt("equippedBackground", 0);

        // A value of 1 or 2 is saved as 2. Any other value, including 0 for never shown, leaves
        // the key absent after the wipe.
        if (showed200 == 1 || showed200 == 2)
            PlayerPrefs.SetInt("Showed200PointUnlockScreen", 2);
        if (showed400 == 1 || showed400 == 2)
            PlayerPrefs.SetInt("Showed400PointUnlockScreen", 2);
        if (showedEvil == 1 || showedEvil == 2)
            PlayerPrefs.SetInt("ShowedEvilRobotUnlockScreen", 2);

        // The reset may start while paused at scale 0. Invoke counts scaled time, so without this
        // ReloadScene would never run.
        Time.timeScale = 1;
        Invoke("ReloadScene", 1.5f);
        // The loading screen is created under this object and stays visible during the 1.5 second
        // delay.
        Instantiate(loadingScreen, transform).SetActive(true);

    }

    void ReloadScene()
    {
        Debug.Log("loading main menu");
        SceneManager.LoadScene(0);
    }
}
