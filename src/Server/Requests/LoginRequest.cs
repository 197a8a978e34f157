/*
 * Login body: the email and the SHA-512 hex of the password.
 */
namespace Server.Requests
{
    [System.Serializable]
    public class LoginRequest
    {
        public string Email;
        public string PasswordSha512;
    }
}
