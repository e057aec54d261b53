using System.Security.Cryptography;

namespace TALVITOR.Updater
{
    /// <summary>
    /// 内置密钥与MD5 (the key in the repo is a placeholder; no real key is made)
    /// </summary>
    public class INIFile
    {
        public static string key = "KEY_PLACEHOLDER";

        //为字节流生成MD5密钥
        public static byte[] MakeMD5(byte[] original)
        {
            MD5CryptoServiceProvider hashmd5;
            hashmd5 = new MD5CryptoServiceProvider();
            byte[] keyhash = hashmd5.ComputeHash(original);
            hashmd5 = null;
            return keyhash;
        }
    }
}
