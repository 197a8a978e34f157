/*
 * Switches between the main menu and its sub-screens. Each Open method hides the main screen,
 * shows one sub-screen and records it in currentMenu, and BackToMainMenu reverses this for
 * whichever screen was recorded. The settings screen is a prefab instantiated under this object on
 * first use and reused afterwards.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    //main menu has many various sub menus it can open
    [SerializeField]
    GameObject mainMenuScreen;
    [SerializeField]
    GameObject StatsScreen;
    [SerializeField]
    GameObject settingsScreen;
    [SerializeField]
    GameObject endlessScreen;
    [SerializeField]
    GameObject CustomizationScreen;
    [SerializeField]
    GameObject creditsScreen;
    [SerializeField]
    GameObject accountScreen;

    GameObject currentMenu;
    GameObject settingsScreenObject;

    public void Start()
    {
        // Restores normal time in case a game scene left it slowed or paused.
        Time.timeScale = 1;
    }
    public void ClickEndless()
    {
        mainMenuScreen.SetActive(false);
        endlessScreen.SetActive(true);
        currentMenu = endlessScreen;
    }

    public void OpenLink(string address)
    {
        Application.OpenURL(address);
    }

    public void OpenSkins()
    {
        mainMenuScreen.SetActive(false);
        CustomizationScreen.SetActive(true);
        currentMenu = CustomizationScreen;
    }

    public void OpenSettings()
    {
        mainMenuScreen.SetActive(false);
        // Unity's null check also treats a destroyed instance as missing, so in that case a new
        // one is created.
        if(!settingsScreenObject) settingsScreenObject = Instantiate(settingsScreen, transform);
        settingsScreenObject.SetActive(true);
        currentMenu = settingsScreenObject;
    }

    public void OpenStatistics()
    {
        mainMenuScreen.SetActive(false);
        StatsScreen.SetActive(true);
        currentMenu = StatsScreen;
    }

    public void OpenCredits()
    {
        mainMenuScreen.SetActive(false);
        creditsScreen.SetActive(true);
        currentMenu = creditsScreen;
    }
    public void OpenAccountPage()
    {
        mainMenuScreen.SetActive(false);
        accountScreen.SetActive(true);
        currentMenu = accountScreen;
    }

    public void BackToMainMenu()
    {
        mainMenuScreen.SetActive(true);
        // currentMenu is only set by an Open method, so it is null here if none has run yet.
        currentMenu.SetActive(false);
    }

    public void QuitYes()
    {
        // Application.Quit does nothing in the editor.
        Application.Quit();
    }
}
