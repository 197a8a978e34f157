/*
 * Short user record embedded in each leaderboard entry, with its Id and skin.
 */
using Types;

namespace Server.Types
{
    [System.Serializable]
    public class BriefUser
    {
        public string Id;
        public string Username;
        public int SelectedSkin;
    }
}
