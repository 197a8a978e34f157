/*
 * While GameManager's tutorial flag is set, shows tutorial hints one after another, with each step
 * scheduling the next through Invoke. The tilt animation appears at 1 second, then the texts after
 * 3, 7, 6 and 8 more seconds, about 25 seconds of scaled time in all. When the game ends, pending
 * steps are cancelled and every hint is hidden.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour
{
    [SerializeField]
    private GameObject TiltAnimation;
    [SerializeField]
    private GameObject tutorialText1;
    [SerializeField]
    private GameObject tutorialText2;
    [SerializeField]
    private GameObject tutorialText3;
    [SerializeField]
    private GameObject haveFunText;
    private void OnEnable()
    {
        if (GameManager.Instance.tutorial)
        {
            // The Invoke strings must match the private method names exactly.
            Invoke("TiltInstructions", 1);
            GameManager.Instance.GameEnded += OnGameEnded;
        }
    }

    private void OnGameEnded()
    {
        CancelInvoke();
        TiltAnimation.SetActive(false);
        tutorialText1.SetActive(false);
        tutorialText2.SetActive(false);
        tutorialText3.SetActive(false);
        haveFunText.SetActive(false);
    }

    private void TiltInstructions()
    {
        TiltAnimation.SetActive(true);
        Invoke("CollectGreenBatteries", 3f);
    }
    private void CollectGreenBatteries()
    {
        tutorialText1.SetActive(true);
        Invoke("AvoidMeteors", 7f);
    }
    private void AvoidMeteors()
    {
        tutorialText2.SetActive(true);
        Invoke("HowToWipe", 6f);
    }
    private void HowToWipe()
    {
        tutorialText3.SetActive(true);
        Invoke("HaveFunText", 8);
    }
    private void HaveFunText()
    {
        haveFunText.SetActive(true);
        // Clearing the flag stops the sequence from running again the next time this is enabled.
        GameManager.Instance.tutorial = false;
    }
}
