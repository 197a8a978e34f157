/*
 * Starts up the game for the session. Awake keeps a single copy alive across scenes and applies
 * the saved display and frame-rate settings. Start writes first-launch defaults, counts launches,
 * tries to log in with stored credentials, and loads the skin and background arrays that other
 * components index.
 */
using Cosmetics;
using Server;
using System;
using System.Threading.Tasks;
using UnityEngine;

public class Startup : MonoBehaviour
{
    void ApplySettings()
    {
        // A windowMode of 1 means fullscreen; the default 0 is windowed.
        Screen.fullScreen = Convert.ToBoolean(PlayerPrefs.GetInt("windowMode", 0));

        int screenWidth = PlayerPrefs.GetInt("resolutionWidth", 1280);
        int screenHeight = PlayerPrefs.GetInt("resolutionHeight", 720);

        Screen.SetResolution(screenWidth, screenHeight, Screen.fullScreen);

        SetTargetFramerate();
    }

    private async Task AutomaticLogin()
    {
        string password = PlayerPrefs.GetString("password");
        string email = PlayerPrefs.GetString("email");

        // Without a saved password, no login is attempted.
        if (!PlayerPrefs.HasKey("password"))
            return;

        try
        {
            await ApiClient.LogIn(email, password, hashPassword: false);
        }
        catch (Exception exception)
        {
            // A failed login removes the stored password so later launches stop retrying it.
            PlayerPrefs.DeleteKey("password");
        }
    }

    void SetTargetFramerate()
    {
        // Maps the fpsCap option to a frame rate. Option 0 gives -1, Unity's platform default, and
        // values outside 0 to 6 leave the rate unchanged.
        switch (PlayerPrefs.GetInt("fpsCap", 1))
        {
            case 0:
                Application.targetFrameRate = -1;
                break;
            case 1:
                Application.targetFrameRate = 240;
                break;
            case 2:
                Application.targetFrameRate = 144;
                break;
            case 3:
                Application.targetFrameRate = 120;
                break;
            case 4:
                Application.targetFrameRate = 90;
                break;
            case 5:
                Application.targetFrameRate = 60;
                break;
            case 6: 
                Application.targetFrameRate = 30;
                break;
        }
    }
    void Awake()
    {
        // If another tagged copy already exists, as happens when a scene loads again, this one
        // removes itself.
        if (GameObject.FindGameObjectsWithTag("StartCounter").Length > 1)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);

        ApplySettings();
    }
    void Start()
    {
        PlayerPrefs.SetInt("Skinidle", 1);
        PlayerPrefs.SetInt("Backgroundbg", 1);
        // The launch counter is 0 only on the first run, so these defaults are written once.
        if (PlayerPrefs.GetInt("starts", 0) == 0)
        {
            PlayerPrefs.SetFloat("MusicVolume", -15);
            PlayerPrefs.SetFloat("Brightness", 0);
            Debug.Log("first time launching");
            PlayerPrefs.SetInt("equippedSkin", 0);
            PlayerPrefs.SetInt("equippedBackground", 0);
        }
        PlayerPrefs.SetInt("starts", (PlayerPrefs.GetInt("starts", 0) + 1));

        AutomaticLogin();

        CosmeticManager.LoadSkins();
        CosmeticManager.LoadBackgrounds();
    }
}
