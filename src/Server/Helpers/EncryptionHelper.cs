using System.Security.Cryptography;
using System.Text;

namespace Server.Helpers
{
    public static class EncryptionHelper
    {
        /// <summary>
        /// Returns the SHA512 of the provided string.
        /// </summary>
        /// <param name="input">The input to be hashed.</param>
        /// <returns>The hashed string.</returns>
        public static string HashString(string input)
        {
            return HashFile(Encoding.UTF8.GetBytes(input));
        }

        private static string HashFile(byte[] file)
        {
            using SHA512 sha512 = SHA512.Create();
            byte[] hashBytes = sha512.ComputeHash(file);

            StringBuilder stringBuilder = new(128);
            foreach (byte t in hashBytes)
            {
                stringBuilder.Append(t.ToString("X2"));
            }
            return stringBuilder.ToString();
        }
    }
}
