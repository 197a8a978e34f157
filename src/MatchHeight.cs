/*
 * Copies one RectTransform's height onto another every frame, while keeping the width the changed
 * one had at Awake.
 */
using UnityEngine;

public class MatchHeight : MonoBehaviour
{
    [SerializeField]
    private RectTransform transformToMatch;
    [SerializeField]
    private RectTransform transformToBeChanged;

    private float xSize;

    private void Awake()
    {
        xSize = transformToBeChanged.sizeDelta.x;    
    }

    // Update is called once per frame
    private void Update()
    {
        transformToBeChanged.sizeDelta = new Vector2(xSize, transformToMatch.sizeDelta.y);
    }
}
