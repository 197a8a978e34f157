/*
 * Holds the central game state and is reached through Instance, which finds or creates it on
 * demand. It keeps score, health, timer and speed, passes HealthSystem events on as its own
 * events, and drives slow motion by stepping Time.timeScale. When health runs out, GameEnded
 * fires. OnGameEnded then saves statistics, unlocks milestone skins, slows time and sets GameOver,
 * and if the player is logged in it uploads stats and a leaderboard entry.
 */
using System;
using Server;
using System.Threading.Tasks;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Starts with 3 HP. HealthSystem reads GameManager.Instance back to check the invincibility
    /// flag.
    /// </summary>
    public HealthSystem HealthSystem { get; private set; } = new HealthSystem(3);
    public float gameSpeed = 2.5f;
    private static GameManager _gameManager;
    public event Action ScoreChanged;
    public event Action GameEnded;
    public event Action SpeedChanging;
    public event Action SetTheHighscore;
    public event Action TookDamage;
    public event Action HealthRegained;
    public int wipes = 3;

    public bool DoubleRGB;
    public bool tutorial;
    public int jumps;

    public float Timer = 0;
    public bool invicibilityFrame;
    public static GameManager Instance
    {
        get
        {
            // Lookup order is the cached field first, then an object tagged GameManager, and
            // otherwise a new tagged object with this component added.
            if (_gameManager == null)
            {
                GameObject gameObject = GameObject.FindGameObjectWithTag("GameManager");
                if (gameObject == null)
                {
                    gameObject = new GameObject("GameManager")
                    {
                        tag = "GameManager"
                    };
                    gameObject.AddComponent(typeof(GameManager));
                }
                _gameManager = gameObject.GetComponent<GameManager>();
            }
            return _gameManager;
        }
    }

    public int Score { get; private set; }
    public WipeManager wipeManager { get; private set; }

    public bool GameOver { get; private set; }

    public int startMoney { get; private set; }
    private void Awake()
    {
        // Raises the time scale toward 1 if it was left lowered; at full speed it adds 0.001 once
        // and snaps back to 1.
        BackToNormalSpeed();
        HealthSystem.HealthDepleted += HealthDepletedFunction;
        HealthSystem.TookDamage += TookDamageFunction;
        HealthSystem.HealthRegained += HealthRegainedFunction;
        GameEnded += OnGameEnded;
        startMoney = PlayerPrefs.GetInt("money", 0);
        // The play counter is only incremented if this object is still alive after 3 seconds of
        // scaled time.
        Invoke("AddPlays", 3);

        // The tutorial flag is set only for a session where the tutorial has not been saved as
        // played and the control method is 0. Saving the flag means later sessions skip it.
        if (PlayerPrefs.GetInt("hasPlayedTutorial", 0) == 0 
            && PlayerPrefs.GetInt("controlMethod", 0) == 0)
        {
            PlayerPrefs.SetInt("hasPlayedTutorial", 1);
            tutorial = true;
        }

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    private void TookDamageFunction() => TookDamage?.Invoke();
    private void HealthRegainedFunction() => HealthRegained?.Invoke();
    void AddPlays()
    {
        PlayerPrefs.SetInt("plays", PlayerPrefs.GetInt("plays", 0) + 1);
    }
    private void HealthDepletedFunction() => GameEnded?.Invoke();

    private async void OnGameEnded()
    {
        int totalJumps = PlayerPrefs.GetInt("totalJumps", 0) + jumps;

        int skins = PlayerPrefs.GetInt("totalPurchasedSkin", 0);

        PlayerPrefs.SetInt("totalJumps", totalJumps);

        int deaths = PlayerPrefs.GetInt("deaths", 0);
        deaths++;
        PlayerPrefs.SetInt("deaths", deaths);

        // Each milestone bumps totalPurchasedSkin only when that skin's flag was still 0, so
        // passing the threshold again does not count it twice. An unlock-screen flag that equals 2
        // is reset to 0.
        if (deaths >= 100)
        {
            if (PlayerPrefs.GetInt("Skinevilrobot", 0) == 0)
            {
                PlayerPrefs.SetInt("totalPurchasedSkin", ++skins);
            }

            PlayerPrefs.SetInt("Skinevilrobot", 1);

            if (PlayerPrefs.GetInt("ShowedEvilRobotUnlockScreen", 0) == 2)
            PlayerPrefs.SetInt("ShowedEvilRobotUnlockScreen", 0);
        }

        if (totalJumps >= 1000)
        {
            if (PlayerPrefs.GetInt("Skintiredrobot", 0) == 0)
            {
                PlayerPrefs.SetInt("totalPurchasedSkin", ++skins);
            }

            PlayerPrefs.SetInt("Skintiredrobot", 1);

            if (PlayerPrefs.GetInt("ShowedTiredRobotUnlockScreen", 0) == 2)
            PlayerPrefs.SetInt("ShowedTiredRobotUnlockScreen", 0);
        }


        tutorial = false;

        // SlowDown starts the ramp down to 0.65 before GameOver is set. BackToNormalSpeed checks
        // GameOver, so from then on it no longer raises the speed.
        SlowDown();
        GameOver = true;

        // The thresholds are checked independently, so a score of 400 or more unlocks both this
        // skin and the next one.
        if (Score >= 200)
        {
            if (PlayerPrefs.GetInt("Skintrol", 0) == 0)
            {
                PlayerPrefs.SetInt("totalPurchasedSkin", ++skins);
            }

            PlayerPrefs.SetInt("Skintrol", 1);

            if (PlayerPrefs.GetInt("Showed200PointUnlockScreen", 0) == 2)
            PlayerPrefs.SetInt("Showed200PointUnlockScreen", 0);
        }

        if (Score >= 400)
        {
            if (PlayerPrefs.GetInt("Skincrown", 0) == 0)
            {
                PlayerPrefs.SetInt("totalPurchasedSkin", ++skins);
            }

            PlayerPrefs.SetInt("Skincrown", 1);

            if (PlayerPrefs.GetInt("Showed400PointUnlockScreen", 0) == 2)
            PlayerPrefs.SetInt("Showed400PointUnlockScreen", 0);
        }

        SavePlayTime();
        // The upload runs last, after all local saves, so the local statistics are written whether
        // or not the player is logged in.
        await UploadDataToServer();
    }

    private async Task UploadDataToServer()
    {
        // Without a login nothing is sent. Otherwise the statistics, then the entry for this score
        // and time, then the on-screen leaderboard refresh run one after another.
        if (!ApiClient.loggedIn) return;

        await ApiClient.SetStatistics();
        await ApiClient.CreateLeaderboardEntry(Score, Timer);
        await GameObject.FindObjectOfType<LeaderboardUI>().RefreshLeaderboard();

        return;
    }

    public void SetHighscore()
    {
        // HighScore is stored as a float, and the event fires only when the score is strictly
        // higher.
        if (Score > PlayerPrefs.GetFloat("HighScore", 0f))
        {
            PlayerPrefs.SetFloat("HighScore", Score);
            SetTheHighscore?.Invoke();
        }
    }
    
    public void SavePlayTime()
    {
        PlaytimeCounter.SavePlaytime(Timer);
    }

    private void Update()
    {
        // Speed grows linearly with elapsed time: at a Timer of 30 it is 1.75 + 2 = 3.75. Once it
        // reaches 10 it stays pinned there. The first frame overwrites the initial 2.5 with 1.75.
        if (gameSpeed < 10)
        {
            gameSpeed = 1.75f + Timer / 15;
        }
        else 
        { 
            gameSpeed = 10f; 
        }
        Timer += Time.deltaTime;
    }

    public void AddScore(int score)
    {
        Score += score;
        ScoreChanged?.Invoke();
    }

    /// <summary>
    /// Cancels any running ramp, starts slowing after 0.1 s, and schedules the return to normal 5 s
    /// later. Both delays run in scaled time, so while time is slowed the return arrives later in
    /// real time.
    /// </summary>
    public void HitSlowMO()
    {
        CancelInvoke("SlowDown");
        CancelInvoke("BackToNormalSpeed");
        Invoke("SlowDown", 0.1f);
        Time.fixedDeltaTime = 0.02f * Time.timeScale;
        Invoke("BackToNormalSpeed", 5);
    }

    public void SlowDown()
    {
        InvokeSpeedChanging();
        // Steps of 0.001, scheduled 0.01 s apart, take 350 steps to go from 1 to 0.65.
        Time.timeScale -= (0.001f);
        Time.fixedDeltaTime = 0.02f * Time.timeScale;
        if (Time.timeScale > 0.65)
        {
            Invoke("SlowDown", 0.01f);
        }
        else
        {
            Time.timeScale = 0.65f;
        }
    }

    public void BackToNormalSpeed()
    {
        InvokeSpeedChanging();
        // Listeners are still notified after game over, but the time scale is then left as it is.
        if (GameOver) return;
        Time.timeScale += (0.001f);
        Time.fixedDeltaTime = 0.02f * Time.timeScale;
        if (Time.timeScale < 1)
        {
            Invoke("BackToNormalSpeed", 0.01f);
        }
        else
        {
            Time.timeScale = 1;
        }
    }

    public void InvokeSpeedChanging()
    { 
        SpeedChanging?.Invoke();
    }
}
