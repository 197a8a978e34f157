/*
 * Full user record returned by users/id lookups and held inside a Session, including statistics.
 */
namespace Server.Types
{
    [System.Serializable]
    public class FullUser
    {
        public string Id;
        public string Username;
        public long CreationDate;
        public int SelectedSkin;

        public global::Types.Statistics Statistics;
    }
}
