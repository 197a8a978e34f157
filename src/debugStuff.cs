/*
 * Overwrites the saved death and jump counters, which CosmeticUnlocker checks for skin unlocks.
 */
using UnityEngine;

public class debugStuff : MonoBehaviour
{
    public void SetDeaths(int amount)
    {
        PlayerPrefs.SetInt("deaths", amount);
    }

    public void SetJumps(int amount)
    {
        PlayerPrefs.SetInt("totalJumps", amount);
    }
}
