using System;
using System.Security.Cryptography;
using System.Text;

namespace TALVITOR.Utility.DEncrypt
{
    /// <summary>
    /// 密码散列：数据库中保存 SHA1(密码+盐) 20字节 + 盐 4字节，共24字节
    /// </summary>
    public class HashEncode
    {
        /// <summary>
        /// 授权码使用的特殊密钥
        /// </summary>
        public static readonly string KeySpecial = "<special-key>";

        private const int SaltLength = 4;

        /// <summary>
        /// 生成要保存到数据库的密码（带随机盐）
        /// </summary>
        /// <param name="password"></param>
        /// <returns></returns>
        public byte[] CreateDbPassword(string password)
        {
            byte[] salt = new byte[SaltLength];
            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(salt);
            }
            return CreateSaltedPassword(salt, password);
        }

        /// <summary>
        /// 比较数据库中保存的密码与输入的密码
        /// </summary>
        /// <param name="storedPassword">CreateDbPassword生成的密码</param>
        /// <param name="password">输入的密码</param>
        /// <returns></returns>
        public bool ComparePasswords(byte[] storedPassword, string password)
        {
            if (storedPassword == null || storedPassword.Length <= SaltLength)
            {
                return false;
            }
            // The salt is kept after the hash, so the same salt rebuilds the same bytes.
            byte[] salt = new byte[SaltLength];
            Buffer.BlockCopy(storedPassword, storedPassword.Length - SaltLength, salt, 0, SaltLength);
            byte[] current = CreateSaltedPassword(salt, password);
            if (current.Length != storedPassword.Length)
            {
                return false;
            }
            int diff = 0;
            for (int i = 0; i < current.Length; i++)
            {
                diff |= current[i] ^ storedPassword[i];
            }
            return diff == 0;
        }

        private static byte[] CreateSaltedPassword(byte[] salt, string password)
        {
            byte[] passwordBytes = Encoding.UTF8.GetBytes(password ?? string.Empty);
            byte[] data = new byte[passwordBytes.Length + salt.Length];
            Buffer.BlockCopy(passwordBytes, 0, data, 0, passwordBytes.Length);
            Buffer.BlockCopy(salt, 0, data, passwordBytes.Length, salt.Length);
            byte[] hash;
            using (SHA1 sha1 = SHA1.Create())
            {
                hash = sha1.ComputeHash(data);
            }
            byte[] result = new byte[hash.Length + salt.Length];
            Buffer.BlockCopy(hash, 0, result, 0, hash.Length);
            Buffer.BlockCopy(salt, 0, result, hash.Length, salt.Length);
            return result;
        }
    }
}
