/*
 * Writes the current HP into a text label every frame and destroys its own object once the game is
 * over.
 */
using UnityEngine;
using TMPro;

public class HealthCounter : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI health;

    void Awake()
    {
        health = GetComponent<TextMeshProUGUI>();
    }

    void OnGameEnded()
    {
        GameManager.Instance.GameEnded -= OnGameEnded;
        Destroy(gameObject);
    }
    private void Update()
    {
        if (GameManager.Instance.GameOver)
        {
            OnGameEnded();
        }
        // This still runs in the frame Destroy is requested, because the object is only removed at
        // the end of the frame.
        health.text = ("Health: " + GameManager.Instance.HealthSystem.GetHP().ToString());
    }
}
