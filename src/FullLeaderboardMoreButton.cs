/*
 * Forwards a click to the FullLeaderboard found among its parents, which loads the next page.
 */
using UnityEngine;

public class FullLeaderboardMoreButton : MonoBehaviour
{
    public void Click() {
        GetComponentInParent<FullLeaderboard>().PressMore();
    }
}
