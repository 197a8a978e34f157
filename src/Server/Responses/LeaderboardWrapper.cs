/*
 * Leaderboard response parsed by JsonUtility, with Entries holding the returned rows.
 */
using Types;

namespace Server.Responses
{
    [System.Serializable]
    public class LeaderboardWrapper
    {
        public LeaderboardEntry[] Entries;
        public int Count;
    }
}
