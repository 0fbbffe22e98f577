// Stand-in for the easy.Crypto helper: AES with a key from the password's SHA-256, text as Base64.
using System;
using System.Security.Cryptography;
using System.Text;

namespace easy
{
    public static class Crypto
    {
        /// <summary>
        /// Base64 of a random IV followed by the AES-CBC cipher text.
        /// </summary>
        public static string encrypt(string text, string password)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(password));
                byte[] iv = RandomNumberGenerator.GetBytes(16);
                byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(text), iv);
                byte[] data = new byte[16 + cipher.Length];
                iv.CopyTo(data, 0);
                cipher.CopyTo(data, 16);
                return Convert.ToBase64String(data);
            }
        }

        /// <summary>
        /// data is the Base64 text that encrypt returned, as bytes (ES2.LoadRaw).
        /// </summary>
        public static string decrypt(byte[] data, string password)
        {
            byte[] bytes = Convert.FromBase64String(Encoding.UTF8.GetString(data));
            using (Aes aes = Aes.Create())
            {
                aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(password));
                return Encoding.UTF8.GetString(aes.DecryptCbc(bytes.AsSpan(16), bytes.AsSpan(0, 16)));
            }
        }
    }
}
