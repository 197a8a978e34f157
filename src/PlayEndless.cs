/*
 * Loads the scene named Endless when Play is called, replacing the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayEndless : MonoBehaviour
{
    public void Play()
    {
        SceneManager.LoadScene("Endless");
    }
}
