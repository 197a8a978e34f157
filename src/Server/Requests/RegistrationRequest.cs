/*
 * Registration body, in which the password travels only as its SHA-512 hex.
 */
namespace Server.Requests
{
    [System.Serializable]
    public class RegistrationRequest
    {
        public string Username, Email, PasswordSha512;
    }
}
