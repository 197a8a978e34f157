/*
 * Body for leaderboard/create, carrying Score and Time as public JSON fields.
 */
namespace Server.Requests
{
    [System.Serializable]
    public class CreateLeaderboardEntryRequest
    {
        public int Score;
        public float Time;
    }
}
