using System.Security.Cryptography;
using System.Text;

namespace Beacon_Configuration_1000_Series
{
    /// <summary>
    /// One-way form of the engineering password, as the settings file stores it.
    /// </summary>
    public static class Encryption
    {
        public static string doEncrypt(string text)
        {
            StringBuilder hex = new StringBuilder();

            using (SHA256 sha = SHA256.Create())
            {
                foreach (byte b in sha.ComputeHash(Encoding.UTF8.GetBytes(text)))
                {
                    hex.Append(b.ToString("X2"));
                }
            }
            return hex.ToString();
        }
    }
}
