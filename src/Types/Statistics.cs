/*
 * Player totals read from PlayerPrefs and uploaded by ApiClient.SetStatistics.
 */
namespace Types
{
    [System.Serializable]
    public class Statistics
    {
        public float TotalPlayTime;
        public int TotalStartups;
        public int TotalJumps;
        public int TotalDeaths;
        public int TotalMoney;
    }
}
