/*
 * Holds the game at half speed every frame, with the physics step scaled to match.
 */
using UnityEngine;

public class PermSlowMo : MonoBehaviour
{
    private void Update()
    {
        Time.timeScale = .5f;
        Time.fixedDeltaTime = .02f * Time.timeScale;
    }
}
