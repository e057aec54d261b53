/*
 * Decrypts Base64 text with Triple DES in ECB mode. The two-argument overload builds a key string
 * from characters of INIFile.key plus a literal and passes it to the string overload. That
 * overload Base64-decodes the ciphertext, turns the key into bytes with Encoding.Default, and
 * calls the byte overload. The byte overload derives the cipher key through INIFile.MakeMD5 and
 * decrypts, and the plaintext bytes are read with the requested encoding.
 */
using System;
using System.Text;
using System.Security.Cryptography;


namespace TALVITOR.Updater
{
    public class StringHelper
    {
        public StringHelper()
        { }

        /// <summary>
        /// 使用内置密钥解密
        /// </summary>
        /// <param name="original"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetOriginText(string original, string key)
        {
            System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();

            // The order of these parts is the key, and index 8 must be valid in INIFile.key.
            strBuilder.Append(INIFile.key[2]);
            strBuilder.Append(INIFile.key[7]);
            strBuilder.Append(INIFile.key[8]);
            strBuilder.Append("KEY_PART_PLACEHOLDER");
            strBuilder.Append(INIFile.key[0]);

            return StringHelper.GetOriginText(original, strBuilder.ToString(), System.Text.Encoding.Default);
        }

        /// <summary>
        /// 使用指定密钥字符串解密
        /// </summary>
        /// <param name="encrypted">原始密文</param>
        /// <param name="key">密钥</param>
        /// <param name="encoding">明文编码</param>
        /// <returns>明文</returns>
        public static string GetOriginText(string encrypted, string key, System.Text.Encoding encoding)
        {
            byte[] Original = Convert.FromBase64String(encrypted);
            // Encoding.Default depends on the machine's code page, so non-ASCII key characters can
            // give different bytes on different systems.
            byte[] Key = Encoding.Default.GetBytes(key);

            return encoding.GetString(GetOriginText(Original, Key));
        }

        /// <summary>
        /// 3DES函数解密
        /// </summary>
        /// <param name="encrypted"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static byte[] GetOriginText(byte[] encrypted, byte[] key)
        {
            TripleDESCryptoServiceProvider cryptoProvider = new TripleDESCryptoServiceProvider();

            cryptoProvider.Mode = System.Security.Cryptography.CipherMode.ECB;
            // The key setter accepts only 16 or 24 bytes, so MakeMD5 must return one of those
            // lengths or this line throws.
            cryptoProvider.Key = INIFile.MakeMD5(key);

            // The whole ciphertext is decrypted in one call and the default PKCS7 padding is
            // removed; a wrong key or a length that isn't a multiple of 8 throws a
            // CryptographicException.
            return cryptoProvider.CreateDecryptor().TransformFinalBlock(encrypted, 0, encrypted.Length);
        }
    }
}
