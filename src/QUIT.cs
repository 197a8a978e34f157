/*
 * Loads the MainMenuScreen scene when Quit is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class QUIT : MonoBehaviour
{
    public void Quit()
    {
        SceneManager.LoadScene("MainMenuScreen");
    }
}
