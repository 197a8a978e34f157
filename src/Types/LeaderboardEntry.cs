/*
 * One leaderboard row: the scoring user, score and time, plus an entry Id and creation date.
 */
using Server.Types;

namespace Types
{
    [System.Serializable]
    public class LeaderboardEntry
    {
        public string Id;
        public BriefUser User;
        public float Time;
        public int Score;
        public long CreationDate;
    }
}
