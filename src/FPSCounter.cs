/*
 * Shows frames per second averaged over the last 50 frames. It keeps a ring buffer of unscaled
 * frame times, so slow motion does not change the reading.
 */
using TMPro;
using UnityEngine;

public class FPSCounter : MonoBehaviour
{
    private TextMeshProUGUI uiText;
    private int lastFrameIndex;
    private float[] frameDeltaTimeArray;

    private void Awake()
    {
        uiText = GetComponent<TextMeshProUGUI>();
        frameDeltaTimeArray = new float[50];
    }

    private void Update()
    {
        frameDeltaTimeArray[lastFrameIndex] = Time.unscaledDeltaTime;
        // The write index wraps back to 0 after slot 49.
        lastFrameIndex = (lastFrameIndex + 1) % frameDeltaTimeArray.Length;

        uiText.text = Mathf.RoundToInt(CalculateFPS()).ToString() + "";
    }

    private float CalculateFPS()
    {
        float total = 0f;
        foreach (float deltaTime in frameDeltaTimeArray)
        {
            total += deltaTime;
        }
        // The result is frame count over summed time: 50 frames totalling 0.5 s give 100.
        return frameDeltaTimeArray.Length / total;
    }
}
