/*
 * Body for account/setEmail; the email code goes in the Authorization header.
 */
namespace Server.Requests
{
    [System.Serializable]
    public class SetEmailRequest
    {
        public string NewEmail;
    }
}
