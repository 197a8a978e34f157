/*
 * Body for account/setUsername, holding the requested new username.
 */
namespace Server.Requests
{
    [System.Serializable]
    public class SetUsernameRequest
    {
        public string NewUsername;
    }
}
