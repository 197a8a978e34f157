using UnityEngine;

public class PermSlowMo : MonoBehaviour
{
    private void Update()
    {
        Time.timeScale = .5f;
        Time.fixedDeltaTime = .2f * Time.timeScale;
    }
}
