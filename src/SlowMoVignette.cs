/*
 * Darkens an image as time slows: its alpha is 1 minus Time.timeScale, so 0.25 gives 0.75.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlowMoVignette : MonoBehaviour
{
    void Update()
    {
        GetComponent<Image>().color = new Color(0, 0, 0, 1 - Time.timeScale);
    }
}
