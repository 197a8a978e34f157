/*
 * Body for account/setPassword, carrying the new password's SHA-512 hex string.
 */
namespace Server.Requests
{
    [System.Serializable]
    public class SetPasswordRequest
    {
        public string NewPasswordSha512;
    }
}
