/*
 * Sizes the main orthographic camera once at start so the whole arena sprite fits on any screen
 * shape.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour
{
    [SerializeField] SpriteRenderer arena;

    // Start is called before the first frame update
    void Start()
    {
        FixAspectRatio();
    }

    void FixAspectRatio()
    {
        float currentAspectRatio = (float)Screen.width / Screen.height;
        float desiredAspectRatio = arena.bounds.size.x / arena.bounds.size.y;

        // If the screen is at least as wide as the arena, fitting the height is enough; otherwise
        // the height is scaled up by the ratio, e.g. a 16:9 arena on a 4:3 screen gives 1.78 /
        // 1.33 ≈ 1.33 times half the arena height.
        if (currentAspectRatio >= desiredAspectRatio)
        {
            Camera.main.orthographicSize = arena.bounds.size.y / 2;
        }
        else
        {
            float differenceInSize = desiredAspectRatio / currentAspectRatio;
            Camera.main.orthographicSize = arena.bounds.size.y / 2 * differenceInSize;
        }
    }
}
