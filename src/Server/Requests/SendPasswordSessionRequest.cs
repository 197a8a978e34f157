/*
 * Body asking the server to send a password session for Email.
 */
namespace Server.Requests
{
    [System.Serializable]
    public class SendPasswordSessionRequest
    {
        public string Email;
    }
}
