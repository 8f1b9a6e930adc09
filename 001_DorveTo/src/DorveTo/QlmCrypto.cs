using System;
using System.Security.Cryptography;
using System.Text;

namespace DorveTo
{
    /// <summary>
    /// The encryption of the settings file's values: AES (IsLangResource) with a key made from a
    /// password; the text is base64 of a random IV followed by the cipher text.
    /// </summary>
    public static class QlmCrypto
    {
        public static string EncryptString(string clearText, string password, Encoding encoding)
        {
            byte[] iv = new byte[16];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(iv);
            }
            byte[] cipher = IsLangResource.GetResource(encoding.GetBytes(clearText), DeriveKey(password), iv);
            byte[] data = new byte[iv.Length + cipher.Length];
            Buffer.BlockCopy(iv, 0, data, 0, iv.Length);
            Buffer.BlockCopy(cipher, 0, data, iv.Length, cipher.Length);
            return Convert.ToBase64String(data);
        }

        /// <summary>
        /// Empty when the text is empty or does not decrypt with this password.
        /// </summary>
        public static string DecryptString(string cipherText, string password, Encoding encoding)
        {
            try
            {
                byte[] data = Convert.FromBase64String(cipherText);
                byte[] iv = new byte[16];
                byte[] cipher = new byte[data.Length - iv.Length];
                Buffer.BlockCopy(data, 0, iv, 0, iv.Length);
                Buffer.BlockCopy(data, iv.Length, cipher, 0, cipher.Length);
                return encoding.GetString(IsLangResource.SetResource(cipher, DeriveKey(password), iv));
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        private static byte[] DeriveKey(string password)
        {
            using (SHA256 sha = SHA256.Create())
            {
                return sha.ComputeHash(Encoding.UTF8.GetBytes(password));
            }
        }
    }
}
