// The online pages of the scenes: the account page, the leaderboards and the old highscores.
using UnityEngine;
using static Host.Kit;

namespace Host
{
    public static partial class Scenes
    {
        static void OnlineMenu(GameObject canvas, GameObject endlessScreen, GameObject prefabs, out GameObject account)
        {
            account = UI("AccountScreen", canvas, false);
        }

        static void OnlineDeathScreen(GameObject death, GameObject prefabs)
        {
        }
    }
}
