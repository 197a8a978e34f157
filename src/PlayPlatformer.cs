/*
 * Loads the scene named Platformer when Play is called, replacing the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayPlatformer : MonoBehaviour
{
    public void Play()
    {
        SceneManager.LoadScene("Platformer");
    }
}
