/*
 * When enabled, slows time to .8, closes the pause panels without a speed ramp, asks the game
 * manager to slow down, hides the game GUI and records the high score. RestartScene reloads the
 * current scene at normal speed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScoreScript : MonoBehaviour
{
    [SerializeField] PauseMenu pauseMenu;
    [SerializeField] GameObject gameGUI;

    public void RestartScene()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void OnEnable()
    {
        Time.timeScale = .8f;
        // Example: .02 times .8 gives a .016 second physics step.
        Time.fixedDeltaTime = .02f * Time.timeScale;
        pauseMenu.ResumeWithoutSpeedChange();
        GameManager.Instance.SlowDown();
        gameGUI.SetActive(false);
        GameManager.Instance.SetHighscore();
    }
}
