/*
 * Runs the in-game pause menu. The PauseGame input action toggles pause, or steps back from a
 * settings or confirm panel, and GameEnded opens the death screen. Pausing and resuming ramp
 * Time.timeScale down to 0 or up to 1 over scheduled steps instead of switching at once. The
 * changingSpeed flag blocks a new pause or resume while a ramp is running. Each step rescales the
 * physics step and notifies the game manager.
 */
using Cosmetics;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PauseMenu : MonoBehaviour
{
    /// <summary>
    /// This flag is static, so it survives scene loads. YesQuit and YesRestart clear it before
    /// loading a scene.
    /// </summary>
    public static bool GameIsPaused = false;

    private Controls _controls;

    [SerializeField] private GameObject pauseMenuUI;
    [SerializeField] private GameObject pauseBackground;
    [SerializeField] private GameObject quitConfirm;
    [SerializeField] private GameObject restartConfirm;
    [SerializeField] private GameObject UISettings;
    [SerializeField] private GameObject deathScreen;
    [SerializeField] private GameObject controls;
    [SerializeField] private GameObject player;
    [SerializeField] private GameObject TiltConfiguration;
    [SerializeField] private GameObject TiltCalibration;
    private GameObject UISettings_Object;
    [SerializeField] private GameObject gameGUI;
    /// <summary>
    /// True while a slow-down or speed-up ramp is running; Pause and Resume return early while it
    /// is set.
    /// </summary>
    bool changingSpeed = false;

    private float originalGameSpeed;
    private float originalSoundPitch;

    void Awake()
    {
        _controls = new();

        _controls.CatchCandy.PauseGame.performed += context => PauseGame();

        GameManager.Instance.GameEnded += OnGameEnded;
    }

    void OnGameEnded()
    {
        deathScreen.gameObject.SetActive(true);
    }

    /// <summary>
    /// Checks run in order: input is ignored after game over. When paused with the main panel
    /// showing, it resumes. In tilt configuration it returns to settings unless calibration is
    /// running. From any other paused panel it goes back to the pause menu. Otherwise it pauses.
    /// </summary>
    public void PauseGame()
    {
        if (GameManager.Instance.GameOver)
            return;

        if (GameIsPaused)
        {
            if (pauseMenuUI.activeInHierarchy)
            {
                Resume();
                return;
            }

            if (TiltConfiguration.activeInHierarchy)
            {
                if (TiltCalibration.activeInHierarchy)
                    return;

                TiltConfiguration.SetActive(false);
                UISettings_Object.SetActive(true);

                return;
            }

            BackToPauseMenu();
        }
        else
            Pause();
    }

    public void Resume()
    {
        if (changingSpeed)
            return;

        changingSpeed = true;

        // Looks up the sound manager by tag on every call and takes its PitchMatchSpeed out of the
        // paused state.
        GameObject.FindGameObjectWithTag("SoundManager").GetComponent<PitchMatchSpeed>().Pause(false);

        gameGUI.SetActive(true);
        ResumeWithoutSpeedChange();
        // The first step runs directly. Invoke delays count scaled time, which does not pass while
        // timeScale is 0, so the ramp has to lift the scale above 0 itself.
        IncreaseSpeed();

        Time.fixedDeltaTime = .02f * Time.timeScale;
    }

    public void ResumeWithoutSpeedChange()
    {
        if (UISettings_Object)
            UISettings_Object.SetActive(false);

        pauseBackground.SetActive(false);
        quitConfirm.SetActive(false);
        pauseMenuUI.SetActive(false);
        restartConfirm.SetActive(false);
        GameIsPaused = false;
    }

    /// <summary>
    /// Adds .01 per step, every .005 scaled seconds, until the scale passes .99, then snaps it to
    /// exactly 1; starting from 0 that takes about 100 steps. The fixed step stays at .02 times the
    /// scale, so physics keeps the same rate per scaled second.
    /// </summary>
    void IncreaseSpeed()
    {
        GameManager.Instance.InvokeSpeedChanging();

        Time.timeScale += .01f;
        Time.fixedDeltaTime = .02f * Time.timeScale;

        if (Time.timeScale <= .99f)
        {
            Invoke("IncreaseSpeed", .005f);
            changingSpeed = true;
        }
        else
        {
            Time.timeScale = 1f;
            changingSpeed = false;
        }
    }

    /// <summary>
    /// Refused during a ramp, in the tutorial, or when time is already stopped. The menu appears at
    /// once; the slow-down starts .1 scaled seconds later.
    /// </summary>
    void Pause()
    {
        if (changingSpeed)
            return;

        if (GameManager.Instance.tutorial)
            return;

        if (Time.timeScale == 0)
            return;

        changingSpeed = true;

        GameObject.FindGameObjectWithTag("SoundManager").GetComponent<PitchMatchSpeed>().Pause(true);

        gameGUI.SetActive(false);

        GameIsPaused = true;
        Invoke("SlowDown", .1f);

        pauseBackground.SetActive(true);
        pauseMenuUI.SetActive(true);
    }
    void TimeScale0()
    {
        Time.timeScale = 0f;
        Time.fixedDeltaTime = .02f * Time.timeScale;
    }
    /// <summary>
    /// Subtracts .1 every .01 scaled seconds while the scale stays at or above .1, then sets it to
    /// exactly 0; starting from 1 that is about ten steps. After game over it stops without
    /// changing the scale.
    /// </summary>
    void SlowDown()
    {
        GameManager.Instance.InvokeSpeedChanging();

        if (GameManager.Instance.GameOver)
            return;

        Time.timeScale -= .1f;
        Time.fixedDeltaTime = .02f * Time.timeScale;
        if (Time.timeScale >= .1f)
        {
            Invoke("SlowDown", .01f);
            changingSpeed = true;
        }
        else
        {
            Time.timeScale = 0f;
            changingSpeed = false;
        }
    }
    /// <summary>
    /// Time is restored first because the scale is global and may be 0 here. LoadScene takes effect
    /// on a later frame, so SavePlayTime still runs.
    /// </summary>
    public void YesQuit()
    {
        Time.timeScale = 1f;
        GameIsPaused = false;
        SceneManager.LoadScene("MainMenuScreen");
        GameManager.Instance.SavePlayTime();
    }

    public void YesRestart()
    {
        GameIsPaused = false;
        Time.timeScale = 1f;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        GameManager.Instance.SavePlayTime();
    }

    /// <summary>
    /// Instantiates the settings prefab under this object on first use and reuses that copy
    /// afterwards.
    /// </summary>
    public void OpenSettings()
    {
        pauseMenuUI.SetActive(false);

        if (!UISettings_Object)
            UISettings_Object = Instantiate(UISettings, transform);
        UISettings_Object.SetActive(true);
    }

    public void BackToPauseMenu()
    {
        pauseMenuUI.SetActive(true);
        restartConfirm.SetActive(false);
        quitConfirm.SetActive(false);
        if (UISettings_Object)
            UISettings_Object.SetActive(false);
    }

    private void OnEnable() => _controls.Enable();

    private void OnDisable() => _controls.Disable();
}
