/*
 * Connects the settings panel's controls to PlayerPrefs and to audio, post-processing, screen and
 * frame-rate settings. Each enable loads saved values into the controls, reapplies the window mode
 * and rebuilds the resolution list. Each disable resets the panel to the main view and saves.
 * Saving also navigates back through whichever MainMenu or PauseMenu was found at start, so one
 * panel serves both menus. Dropdown indices refer to the filtered, reversed copy of
 * Screen.resolutions.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;
using TMPro;

public class Settings : MonoBehaviour
{
    [SerializeField] Slider bloomSlider;
    [SerializeField] Slider sfx;
    [SerializeField] Slider music;
    [SerializeField] Slider renderScale;
    [SerializeField] Slider size;
    [SerializeField] Slider opacity;

    [SerializeField] TMP_Dropdown windowMode;
    [SerializeField] TMP_Dropdown resolutionPicker;
    [SerializeField] TMP_Dropdown fpsCap;
    [SerializeField] Toggle showFPSToggle;

    [SerializeField] GameObject resetSaveMenu;
    [SerializeField] GameObject settingsMenu;

    PostProcessing postProcessing;
    MainMenu mainMenu;
    PauseMenu pauseMenu;
    /// <summary>
    /// Each lookup stays null when the scene lacks that object. SaveSettings, SetBloomAmount and
    /// SetRenderScale check before use.
    /// </summary>
    private void Start()
    {
        mainMenu = FindObjectOfType<MainMenu>();
        pauseMenu = FindObjectOfType<PauseMenu>();
        postProcessing = FindObjectOfType<PostProcessing>();
    }
    void OnEnable()
    {
        bloomSlider.value = PlayerPrefs.GetFloat("PostProcessing", 1);
        music.value = PlayerPrefs.GetFloat("MusicVolume", -15);
        sfx.value = PlayerPrefs.GetFloat("SFXVolume", 1);
        renderScale.value = PlayerPrefs.GetFloat("RenderScale", .5f);
        size.value = PlayerPrefs.GetFloat("UISize", 1);
        opacity.value = PlayerPrefs.GetFloat("UIOpacity", .5f);

        // Convert.ToInt32 maps fullscreen to 1 and windowed to 0, matching the two cases in
        // WindowMode.
        windowMode.value = Convert.ToInt32(Screen.fullScreen);
        WindowMode(windowMode.value);

        InitializeResolutions();

        // The default 1 selects the 240 fps case of SetFPSCap.
        fpsCap.value = PlayerPrefs.GetInt("fpsCap", 1);
        showFPSToggle.isOn = Convert.ToBoolean(PlayerPrefs.GetInt("showFPS", 0));
    }

    /// <summary>
    /// Writes the slider values to PlayerPrefs. It then returns to the main menu if one was found
    /// at start, otherwise to the pause menu.
    /// </summary>
    public void SaveSettings()
    {
        PlayerPrefs.SetFloat("PostProcessing", bloomSlider.value);
        PlayerPrefs.SetFloat("UISize", size.value);
        PlayerPrefs.SetFloat("UIOpacity", opacity.value);
        PlayerPrefs.SetFloat("RenderScale", renderScale.value);
        PlayerPrefs.SetFloat("MusicVolume", music.value);
        // A slider value of exactly -40 is stored as -80 instead; any other value is stored
        // unchanged.
        if (music.value == -40)
            PlayerPrefs.SetFloat("MusicVolume", -80);
        PlayerPrefs.SetFloat("SFXVolume", sfx.value);
        if (sfx.value == -40)
            PlayerPrefs.SetFloat("SFXVolume", -80);

        if (mainMenu)
            mainMenu.BackToMainMenu();
        else if (pauseMenu)
            pauseMenu.BackToPauseMenu();
    }

    /// <summary>
    /// Closing the panel always saves. It also resets the panel to the main settings view, so it
    /// reopens there rather than on the reset-save submenu.
    /// </summary>
    void OnDisable()
    {
        settingsMenu.SetActive(true);
        resetSaveMenu.SetActive(false);
        SaveSettings();
    }

    public void OpenResetSaveMenu()
    {
        resetSaveMenu.SetActive(true);
        settingsMenu.SetActive(false);
    }

    public void BackToSettings()
    {
        settingsMenu.SetActive(true);
        resetSaveMenu.SetActive(false);
    }

    public void SetMusicVolume()
    {
        SoundManager.SetMusicVolume(music.value);
    }

    public void SetSFXVolume()
    {
        SoundManager.SetSFXVolume(sfx.value);
    }

    public void SetBloomAmount()
    {
        // Bloom changes apply live only when a PauseMenu was found; the slider value is saved
        // either way.
        if (postProcessing && pauseMenu)
            postProcessing.SetPostProcessing(bloomSlider.value);
    }

    public void SetRenderScale()
    {
        if (postProcessing)
            postProcessing.SetRenderScale(renderScale.value);
    }

    public void MenuClick()
    {
        SoundManager.MenuClick();
    }

    /// <summary>
    /// Fills the dropdown from GetResolutions, then selects and applies the first entry whose width
    /// and height match the current screen. With no match, nothing is applied and the dropdown
    /// keeps its previous index.
    /// </summary>
    public void InitializeResolutions()
    {
        List<Resolution> _resolutions = GetResolutions();

        List<TMP_Dropdown.OptionData> _options = new();
        foreach (Resolution resolution in _resolutions)
        {
            TMP_Dropdown.OptionData _newOption = new(resolution.width + "x" + resolution.height);

            _options.Add(_newOption);
        }
        resolutionPicker.options = _options;

        for (int i = 0; i < _resolutions.Count; i++)
        {
            Resolution _res = _resolutions[i];
            if (_res.width == Screen.currentResolution.width && _res.height == Screen.currentResolution.height)
            {
                int _match = i;
                resolutionPicker.value = _match;
                SetResolution(_match);
                return;
            }

        }
    }

    /// <summary>
    /// id indexes the list built by GetResolutions, which is rebuilt here the same way so it lines
    /// up with the dropdown. The size is applied with the current fullscreen state and then saved.
    /// </summary>
    public void SetResolution(int id)
    {
        Resolution _resolution = GetResolutions()[id];
        Screen.SetResolution(_resolution.width, _resolution.height, Screen.fullScreen);

        PlayerPrefs.SetInt("resolutionWidth", _resolution.width);
        PlayerPrefs.SetInt("resolutionHeight", _resolution.height);
    }

    /// <summary>
    /// Keeps entry i only when it is the last entry or the next entry's refresh rate is not higher,
    /// then reverses the list. Example: from [1920x1080@60, 1920x1080@144, 2560x1440@60], index 0
    /// is dropped because 144 follows it. Index 1 is kept because 60 follows it, and index 2 is
    /// kept as the last entry. The result is [2560x1440@60, 1920x1080@144].
    /// </summary>
    List<Resolution> GetResolutions()
    {
        Resolution[] _resolutions = Screen.resolutions;

        List<Resolution> _filteredResolutions = new();

        for (int i = 0; i < _resolutions.Length; i++)
        {
            if (i + 1 == _resolutions.Length || _resolutions[i + 1].refreshRate <= _resolutions[i].refreshRate)
            {
                _filteredResolutions.Add(_resolutions[i]);
            }
        }

        _filteredResolutions.Reverse();
        return _filteredResolutions;
    }


    /// <summary>
    /// Any id other than 0 or 1 changes nothing and saves nothing.
    /// </summary>
    public void WindowMode(int id)
    {
        switch (id)
        {
            case 0: //windowed
                Screen.fullScreen = false;
                PlayerPrefs.SetInt("windowMode", 0);
                return;
            case 1: //borderless
                Screen.fullScreen = true;
                PlayerPrefs.SetInt("windowMode", 1);
                return;
        }
    }

    /// <summary>
    /// Index 0 sets -1, which leaves the frame rate to the platform default. An index outside 0 to
    /// 6 leaves the rate unchanged but is still saved.
    /// </summary>
    public void SetFPSCap(int index)
    {
        switch (index)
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
        PlayerPrefs.SetInt("fpsCap", index);
    }

    /// <summary>
    /// Saves the flag as 1 or 0. If an FPSCounterEnabler exists in the scene, the change applies at
    /// once.
    /// </summary>
    public void ShowFPS(bool showFPS)
    {
        PlayerPrefs.SetInt("showFPS", Convert.ToInt32(showFPS));
        if (FindObjectOfType<FPSCounterEnabler>() != null)
        {
            FindObjectOfType<FPSCounterEnabler>().SetStateOfFPSCounter(showFPS);
        }
    }
}
