/*
 * Opens the given URL with the platform's default handler, for use from UI events.
 */
using UnityEngine;

public class LinkUrl : MonoBehaviour
{
    public void OpenUrl(string url)
    {
        Application.OpenURL(url);
    }
}
