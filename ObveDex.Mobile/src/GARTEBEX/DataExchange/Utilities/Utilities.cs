using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace GARTEBEX.DataExchange.Utilities
{
    public static class Utilities
    {
        /// <summary>
        /// Key of this process for the secrets a login context keeps in memory; it is never stored.
        /// </summary>
        private static readonly byte[] _secretKey = RandomNumberGenerator.GetBytes(32);

        /// <summary>
        /// Encrypts a secret for keeping in memory: the IV followed by the AES-encrypted UTF-8 text.
        /// </summary>
        public static byte[] Encrypt(string secret)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = _secretKey;
                byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(secret), aes.IV);
                byte[] result = new byte[aes.IV.Length + cipher.Length];
                aes.IV.CopyTo(result, 0);
                cipher.CopyTo(result, aes.IV.Length);
                return result;
            }
        }

        /// <summary>
        /// Gives back the secret that Encrypt was given.
        /// </summary>
        public static string Decrypt(byte[] encrypted)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = _secretKey;
                int ivLength = aes.BlockSize / 8;
                byte[] plain = aes.DecryptCbc(encrypted.AsSpan(ivLength), encrypted.AsSpan(0, ivLength));
                return Encoding.UTF8.GetString(plain);
            }
        }

        /// <summary>
        /// MD5 of a file's content in Base64, as the devices compare it after a transfer.
        /// </summary>
        public static string GetMD5AsBase64(string path)
        {
            using (FileStream stream = File.OpenRead(path))
            {
                return Convert.ToBase64String(MD5.HashData(stream));
            }
        }
    }
}
