/*
 * Encrypts and decrypts strings with AES, deriving the key from a caller-supplied secret.
 * CreateAes hashes the UTF-8 secret with SHA-256 into a 32-byte key and pairs it with the static
 * 16-byte Iv, so Decrypt succeeds only with the secret that Encrypt used. Ciphertext travels as
 * Base64 text.
 */
namespace DataModel.Services
{
    using System.IO;
    using System.Security.Cryptography;
    using System;
    using System.Text;

    public class EncryptionService
    {
        #region Private fields

        /// <summary>
        /// Shared by both directions; because key and IV depend only on the secret, a given text
        /// and secret always produce the same Base64 output.
        /// </summary>
        private static readonly byte[] Iv = {0x38, 0x19, 0x25, 0x63, 0x2f, 0x04, 0x03, 0x58,
                                             0x1f, 0x08, 0x58, 0x39, 0xee, 0x9f, 0x15, 0x99};

        #endregion

        public string Encrypt(string text, string secret)
        {
            using (Aes aes = this.CreateAes(secret))
            {
                ICryptoTransform cryptoTransform = aes.CreateEncryptor(aes.Key, aes.IV);

                using (MemoryStream ms = new MemoryStream())
                {
                    using (CryptoStream cs = new CryptoStream(ms, cryptoTransform, CryptoStreamMode.Write))
                    {
                        using (StreamWriter sw = new StreamWriter(cs))
                        {
                            sw.Write(text);
                        }

                        // Read only after the StreamWriter is disposed, since that closes the
                        // CryptoStream, which writes the final padded block into ms.
                        return Convert.ToBase64String(ms.ToArray());
                    }
                }
            }
        }

        public string Decrypt(string encrypted, string secret)
        {
            Aes aes = this.CreateAes(secret);

            try
            {
                ICryptoTransform cryptoTransform = aes.CreateDecryptor(aes.Key, aes.IV);

                // Input that is not valid Base64 throws FormatException before any decryption
                // starts.
                using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(encrypted)))
                {
                    using (CryptoStream cs = new CryptoStream(ms, cryptoTransform, CryptoStreamMode.Read))
                    {
                        using (StreamReader sw = new StreamReader(cs))
                        {
                            return sw.ReadToEnd();
                        }
                    }
                }
            }
            finally
            {
                aes?.Dispose();
            }
        }

        private Aes CreateAes(string secret)
        {
            Aes aes = Aes.Create();

            using (HashAlgorithm hash = HashAlgorithm.Create("SHA-256"))
            {
                aes.Key = hash.ComputeHash(Encoding.UTF8.GetBytes(secret));
                aes.IV = Iv;

                return aes;
            }
        }
    }
}
