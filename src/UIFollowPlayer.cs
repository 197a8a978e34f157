/*
 * Pins a UI element to a world object. Each frame it projects playerPivot through the main camera
 * into screen space and adds a pixel offset; it skips frames once the pivot has been destroyed.
 */
using UnityEngine;

public class UIFollowPlayer : MonoBehaviour
{
    [SerializeField]
    private Transform playerPivot;
    [SerializeField]
    private Vector2 offset = new Vector2(0, 0);

    Camera camera;
    RectTransform rectTransform;
    void Start()
    {
        camera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        rectTransform = GetComponent<RectTransform>();
    }

    void Update()
    {
        if (!playerPivot)
            return;

        rectTransform.position = RectTransformUtility.WorldToScreenPoint(camera, playerPivot.position) + offset;
    }
}
