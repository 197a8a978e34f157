/*
 * Pauses the game and shows an intro screen while no death has been saved yet. Close hides both
 * intro pages and ramps the time scale back up to normal in steps of 0.1.
 */
using UnityEngine;

public class FirstTime : MonoBehaviour
{
    [SerializeField]
    GameObject FirstTimeScreen;
    [SerializeField]
    GameObject FirstTimeScreenP2;
    // Start is called before the first frame update
    void Start()
    {
        int deaths = PlayerPrefs.GetInt("deaths", 0);
        if (deaths == 0)
        {
            Time.timeScale = 0;
            Time.fixedDeltaTime = 0;
            FirstTimeScreen.SetActive(true);
        }

    }

    public void Close()
    {
        FirstTimeScreen.SetActive(false);
        FirstTimeScreenP2.SetActive(false);
        // Starting at 0.1 and adding 0.1 per call reaches 1 in about nine steps. Each step is
        // scheduled 0.01 s later through Invoke, which counts in scaled time.
        Time.timeScale = 0.1f;
        BackToNormalSpeed();
    }

    void BackToNormalSpeed()
    {
        Time.timeScale += (0.1f);
        // The physics step stays proportional to the time scale, giving 0.02 s at full speed.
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
    public void RemoveAnimation()
    {
        Destroy(FirstTimeScreen.GetComponent<Animator>());
    }
}
