/*
 * Encrypts and decrypts strings with AES-128 in CBC mode with PKCS7 padding, producing and
 * accepting Base64 text. Both methods derive the key and IV the same way, so text from Encrypt
 * decrypts only with the same password.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace CryptoString
{
    public class Crypt
    {
        #region AES-128 Encrypt/Decrypt
        /// <summary>
        /// This 16-character constant becomes the 16-byte IV through UTF-8, and AES needs exactly
        /// 16 bytes; a constant of another byte length would throw when assigned.
        /// </summary>
        private const string AES_IV = "StudyaidDBViewer";

        /// <summary>
        /// AES-128-CBC で暗号化する
        /// </summary>
        /// <param name="targetText">暗号化する文字列</param>
        /// <param name="password">パスワード</param>
        /// <returns>暗号化された文字列</returns>
        public static string Encrypt(string targetText, string password)
        {
            using (AesCryptoServiceProvider aes = new AesCryptoServiceProvider())
            {
                aes.BlockSize = 128;
                aes.KeySize = 128;
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;

                aes.IV = Encoding.UTF8.GetBytes(AES_IV);

                // The key is the first 16 UTF-8 bytes of the password, zero-filled: "abc" gives 61
                // 62 63 followed by 13 zero bytes, and any bytes past the sixteenth are ignored.
                byte[] passBytes = Encoding.UTF8.GetBytes(password);
                byte[] keyBytes = new byte[16];
                for (int i = 0; i < 16; i++)
                {
                    if (i < passBytes.Length)
                    {
                        keyBytes[i] = passBytes[i];
                    }
                    else
                    {
                        keyBytes[i] = 0;
                    }
                }
                aes.Key = keyBytes;

                using (ICryptoTransform enc = aes.CreateEncryptor())
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(targetText);
                    // PKCS7 always adds padding, so 5 input bytes become one 16-byte block and 16
                    // bytes become 32, which Base64 then encodes.
                    return Convert.ToBase64String(enc.TransformFinalBlock(bytes, 0, bytes.Length));
                }
            }
        }

        /// <summary>
        /// AES-128-CBC で復号化する
        /// </summary>
        /// <param name="targetText">暗号化された文字列</param>
        /// <param name="password">パスワード</param>
        /// <returns>復号化された文字列</returns>
        public static string Decrypt(string targetText, string password)
        {
            using (AesCryptoServiceProvider aes = new AesCryptoServiceProvider())
            {
                aes.BlockSize = 128;
                aes.KeySize = 128;
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;

                // Key derivation must stay identical to Encrypt, or nothing Encrypt produced will
                // decrypt.
                byte[] passBytes = Encoding.UTF8.GetBytes(password);
                byte[] keyBytes = new byte[16];
                aes.IV = Encoding.UTF8.GetBytes(AES_IV);
                for (int i = 0; i < 16; i++)
                {
                    if (i < passBytes.Length)
                    {
                        keyBytes[i] = passBytes[i];
                    }
                    else
                    {
                        keyBytes[i] = 0;
                    }
                }
                aes.Key = keyBytes;

                using (ICryptoTransform dec = aes.CreateDecryptor())
                {
                    // Throws FormatException when the text is not valid Base64.
                    byte[] bytes = Convert.FromBase64String(targetText);
                    // A wrong password or altered text usually fails the padding check here and
                    // throws CryptographicException.
                    byte[] decBytes = dec.TransformFinalBlock(bytes, 0, bytes.Length);
                    return Encoding.UTF8.GetString(decBytes);
                }
            }
        }
        #endregion
    }
}
