/*
 * Shows "Score: " followed by the game manager's score, refreshing on every ScoreChanged event.
 * When the game ends it removes itself.
 */
using UnityEngine;
using TMPro;

public class ScoreText : MonoBehaviour
{

    [SerializeField] TextMeshProUGUI scoreText;

    void Awake()
    {
        scoreText = GetComponent<TextMeshProUGUI>();
        UpdateText();

        GameManager.Instance.ScoreChanged += UpdateText;
        GameManager.Instance.GameEnded += OnGameEnded;
    }

    /// <summary>
    /// Unsubscribes from both events before destroying itself, so the manager's events no longer
    /// call into this component.
    /// </summary>
    void OnGameEnded()
    {
        GameManager.Instance.ScoreChanged -= UpdateText;
        GameManager.Instance.GameEnded -= OnGameEnded;

        Destroy(gameObject);
    }

    void UpdateText()
    {
        scoreText.text = "Score: " + GameManager.Instance.Score;
    }
}
