/*
 * Provides MD5 hex digests, and TripleDES encryption and decryption of strings and byte arrays.
 * Every string overload turns text into bytes and passes it to the byte[] Encrypt or Decrypt pair.
 * That pair hashes the key with MakeMD5 and runs TripleDES in ECB mode. String ciphertext travels
 * as Base64, and the licence and number helpers reshape that Base64 text into restricted
 * alphabets. Decryption only round-trips when the key bytes and text encoding match the ones used
 * to encrypt.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace TALVITOR.Utility.DEncrypt
{
    public class DEncrypt
    {
        #region Static Member
        /// <summary>
        /// 默认密钥
        /// </summary>
        private const string DefaultKey = "<default-key>";

        /// <summary>
        /// MD5加密(32位加密)
        /// </summary>
        /// <param name="strText"></param>
        /// <returns></returns>
        public static string MD5Encrypt(string strText)
        {
            // Input text is encoded as gb2312, so the digest differs from one computed over UTF-8
            // bytes of the same string.
            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] result = md5.ComputeHash(System.Text.Encoding.GetEncoding("gb2312").GetBytes(strText));
            StringBuilder builder = new StringBuilder(32);
            for (int i = 0; i < result.Length; i++)
            {
                // Each of the 16 hash bytes becomes two uppercase hex digits, giving a
                // 32-character result.
                builder.Append(result[i].ToString("X2").PadLeft(2, '0'));
            }
            return builder.ToString();

        }

        /// <summary>
        /// MD5加密
        /// </summary>
        /// <param name="strText"></param>
        /// <param name="code">16：16位加密</param>
        /// <returns></returns>
        public string MD5Encrypt(string strText,int code)
        {
            // Any code other than 16 returns the full digest; for 16, Substring(8,16) keeps hex
            // characters 8 through 23, the middle eight hash bytes. This overload is an instance
            // method, so callers need a DEncrypt object.
            if (code == 16)
                return MD5Encrypt(strText).Substring(8,16);
            else
                return MD5Encrypt(strText);
        }

        /// <summary>
        /// 类的加密函数，加密组建采用的是默认密钥和系统默认字符集
        /// </summary>
        /// <param name="original"></param>
        /// <returns></returns>
        public static string Encrypt(string original)
        {
            return Encrypt(original, DefaultKey);
        }

        /// <summary>
        /// See <see cref="DEncrypt.Decrypt(string, string, Encoding)" />.
        /// </summary>
        public static string Decrypt(string original)
        {
            // An empty input returns at once, so FromBase64String is never reached with it.
            if (original.Length == 0)
            {
                return string.Empty;
            }
            return Decrypt(original, DefaultKey, System.Text.Encoding.Default);
        }

        /// <summary>
        /// 用指定的密钥加密字符串<paramref name="original"/>。
        /// 编码按照原始代码中的GetBytes方式，使用系统默认字符集进行编码。
        /// Encrypt可以使用<see cref="Decrypt(string, string)"/>方法进行解密。
        /// </summary>
        /// <param name="original">待加密的字符。</param>
        /// <param name="key">密钥。</param>
        /// <returns>加密后的字符。</returns>
        public static string Encrypt(string original, string key)
        {
            // Both text and key use the system default encoding, so Decrypt must be given the same
            // encoding to restore the text.
            byte[] bytes = System.Text.Encoding.Default.GetBytes(original);
            byte[] keys = System.Text.Encoding.Default.GetBytes(key);
            return Convert.ToBase64String(Encrypt(bytes, keys));

        }

        public static string EncryptForLisence(string original, string key)
        {
            // Upper-casing the Base64 text makes the result impossible to decrypt.
            string encry = Encrypt(original, key).ToUpper();
            int keyValue = 65;
            int index = 0;
            StringBuilder sb = new StringBuilder();
            foreach (char cc in encry)
            {
                if ((cc >= '1' && cc <= '9') || (cc >= 'A' && cc <= 'Z'))
                {
                    sb.Append(cc);
                }
                else
                {
                    // Any '0', '+', '/' or '=' is replaced by the character 65 plus its position.
                    // For example, '=' at index 3 becomes 'D'. Positions from 26 upward yield
                    // characters past 'Z', such as '_' at index 30.
                    sb.Append((char)(keyValue + index));
                }
                index++;
            }
            return sb.ToString();
        }

        public static string EncryptForNumber(string original, string key, int len)
        {
            string encry = Encrypt(original, key).ToUpper();
            int count = 0;
            int keyValue = 65;
            char c;
            StringBuilder sb = new StringBuilder();
            // The scan runs backwards and skips the last two characters of the upper-cased Base64
            // text.
            int i = encry.Length - 3;
            while (i >= 0)
            {
                c = encry[i];
                if (c >= '0' && c <= '9')
                {
                    sb.Append(c);
                }
                else if (c >= 'A' && c <= 'J')
                {
                    // Letters A to J map to digits 0 to 9, for example 'C' minus 65 gives "2".
                    // Other letters and symbols are dropped.
                    sb.Append((c - keyValue).ToString());
                }
                // The count ends equal to the text length minus two.
                count++;
                i--;
            }
            if (sb.Length < len)
            {
                // Example: "C7Z9==" gives "972" with count 4. For len 4, "4" is appended, and
                // Substring returns "9724".
                sb.Append(count.ToString());
            }
            if (sb.Length < len)
            {
                return StringHelper.PadString(sb.ToString(), len, '6', false);
            }
            return sb.ToString().Substring(0, len);
        }

        /// <summary>
        /// See <see cref="DEncrypt.Decrypt(string, string, Encoding)" />.
        /// </summary>
        public static string Decrypt(string original, string key)
        {
            return Decrypt(original, key, System.Text.Encoding.Default);
        }

        /// <summary>
        /// 用指定的密钥对经<see cref="DEncrypt.Encrypt(string, string)" /> 方法加密后的字符 <paramref name="encrypted"/>
        /// 进行解密。
        /// 编码按照原始代码中的GetBytes方式，应指定传入与原始加密过程相同的<paramref name="encoding"/>。
        /// <br />
        /// 进行解密还有一个先决条件，那就是使用的密钥<paramref name="key"/>必须与加密的时候使用的密钥相同。
        /// </summary>
        /// <param name="encrypted">待解密的字符。</param>
        /// <param name="key">密钥。</param>
        /// <param name="encoding">字符集。</param>
        /// <returns>解密后的字符。</returns>
        public static string Decrypt(string encrypted, string key, Encoding encoding)
        {
            byte[] bytes = Convert.FromBase64String(encrypted);
            // The key is always encoded with the system default encoding, whatever encoding is
            // passed. That matches Encrypt(string, string).
            byte[] keys = System.Text.Encoding.Default.GetBytes(key);
            return encoding.GetString(Decrypt(bytes, keys));
        }

        /// <summary>
        /// 使用<see cref="DEncrypt.DefaultKey"/>作为密钥，解密先前通过
        /// <see cref="DEncrypt.Encrypt(byte[])"/> 加密过的二进制数据。
        /// </summary>
        public static byte[] Decrypt(byte[] encrypted)
        {
            // Convert.ToString on a string returns that string, so the key bytes equal those built
            // by the string overloads from DefaultKey.
            byte[] keys = System.Text.Encoding.Default.GetBytes(Convert.ToString(DefaultKey));
            return Decrypt(encrypted, keys);
        }

        /// <summary>
        /// 使用<see cref="DEncrypt.DefaultKey"/>作为密钥，加密二进制数据。
        /// 该方法支持的数据类型与<see cref="DEncrypt.Encrypt(byte[], byte[])"/>相同。
        /// </summary>
        public static byte[] Encrypt(byte[] original)
        {
            byte[] keys = System.Text.Encoding.Default.GetBytes(Convert.ToString(DefaultKey));
            return Encrypt(original, keys);
        }

        //为字节流生成MD5密钥
        public static byte[] MakeMD5(byte[] original)
        {
            MD5CryptoServiceProvider hashmd5;
            hashmd5 = new MD5CryptoServiceProvider();
            // A key of any length hashes to 16 bytes, a size TripleDES accepts as a key.
            byte[] keyhash = hashmd5.ComputeHash(original);
            hashmd5 = null;
            return keyhash;
        }

        /// <summary>
        /// 用指定的密钥<paramref name="key"/>加密二进制数据<paramref name="original"/>。
        /// 该方法采用了TriDES加密方法，支持加密二进制数据，例如图像等。
        /// 可以使用<see cref="DEncrypt.Decrypt(byte[], byte[])" />方法进行解密。
        /// </summary>
        /// <param name="original">源文件</param>
        /// <param name="key">密钥。密钥将通过MD5加密产生16字节的密钥。</param>
        /// <returns>加密后的数据。</returns>
        public static byte[] Encrypt(byte[] original, byte[] key)
        {
            TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider();
            des.Key = MakeMD5(key);
            // ECB mode uses no IV, so the key alone is enough to decrypt. With the default PKCS7
            // padding, output grows to the next multiple of 8 bytes: 5 bytes become 8, and 8
            // become 16.
            des.Mode = CipherMode.ECB;
            return des.CreateEncryptor().TransformFinalBlock(original, 0, original.Length);
        }

        /// <summary>
        /// 使用指定的密钥<paramref name="key"/>和
        /// <see cref="DEncrypt.Encrypt(byte[], byte[])" /> 加密的二进制数据<paramref name="encrypted"/>进行解密。
        /// 支持解密二进制数据，例如图像等。
        /// </summary>
        /// <param name="encrypted">已通过<see cref="DEncrypt.Encrypt(byte[], byte[])" /> 进行加密的二进制数据</param>
        /// <param name="key">密钥，应该和提供的加密密钥相同。</param>
        /// <returns>解密后的二进制数据。</returns>
        public static byte[] Decrypt(byte[] encrypted, byte[] key)
        {
            TripleDESCryptoServiceProvider DES = new TripleDESCryptoServiceProvider();
            DES.Key = MakeMD5(key);
            DES.Mode = CipherMode.ECB;
            // A key that differs from the encryption key normally fails the padding check and
            // throws instead of returning data.
            return DES.CreateDecryptor().TransformFinalBlock(encrypted, 0, encrypted.Length);
        }
        #endregion
    }

}
