/*
 * Turns strings into Base64 AES ciphertext and back, with a key and IV built once per process from
 * SHA-256 digests of fixed strings, so every instance and call shares them. Each call builds its
 * own Aes object through CreateAes with CBC mode and PKCS7 padding, and Decrypt can only reverse
 * Encrypt while both use these same settings.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace TelreTia.Common.Cryptography
{
    /// <summary>
    /// Encrypts text with AES under a fixed key and IV, as Base64. The same text always gives the
    /// same result, so encrypted values can be compared, and Decrypt(Encrypt(x)) == x.
    /// </summary>
    public class Encryptor
    {
        /// <summary>
        /// Static initializers run before any member is used, so CreateAes always finds the key
        /// ready; 32 bytes selects AES-256, and the 16-byte IV matches the AES block size.
        /// </summary>
        private static readonly byte[] s_Key = Hash("TelreTia.Common.Cryptography.Encryptor.Key", 32);
        private static readonly byte[] s_IV = Hash("TelreTia.Common.Cryptography.Encryptor.IV", 16);

        public string Encrypt(string text)
        {
            using (Aes aes = CreateAes())
            using (ICryptoTransform encryptor = aes.CreateEncryptor())
            {
                byte[] plain = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        public string Decrypt(string text)
        {
            using (Aes aes = CreateAes())
            using (ICryptoTransform decryptor = aes.CreateDecryptor())
            {
                byte[] cipher = Convert.FromBase64String(text);
                // Text that is not valid Base64 throws FormatException, and ciphertext made under
                // other settings normally fails the padding check and throws
                // CryptographicException.
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
            }
        }

        private static Aes CreateAes()
        {
            Aes aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = s_Key;
            aes.IV = s_IV;
            return aes;
        }

        private static byte[] Hash(string text, int length)
        {
            using (SHA256 sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(text));
                byte[] result = new byte[length];
                // Keeps the first length bytes of the 32-byte digest, so 32 takes all of it and 16
                // takes the first half.
                Array.Copy(hash, result, length);
                return result;
            }
        }
    }
}
