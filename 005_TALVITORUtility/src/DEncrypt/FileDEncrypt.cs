using System;
using System.Drawing;
using System.IO;
using System.Text;

namespace TALVITOR.Utility.DEncrypt
{
    /// <summary>
    /// 文件加密解密（DEncrypt的3DES，默认密钥）
    /// </summary>
    public class FileDEncrypt
    {
        /// <summary>
        /// 加密文件
        /// </summary>
        /// <param name="sourceFileName">源文件</param>
        /// <param name="targetFileName">加密后的文件，已存在则覆盖</param>
        public static void EncryptFile(string sourceFileName, string targetFileName)
        {
            byte[] data = File.ReadAllBytes(sourceFileName);
            File.WriteAllBytes(targetFileName, DEncrypt.Encrypt(data));
        }

        /// <summary>
        /// 解密文件，返回解密后的内容
        /// </summary>
        private static byte[] DecryptFile(string fileName)
        {
            return DEncrypt.Decrypt(File.ReadAllBytes(fileName));
        }

        /// <summary>
        /// 解密文本文件（按BOM识别编码，否则为UTF-8）
        /// </summary>
        public static string DecryptTextFile(string fileName)
        {
            using (StreamReader reader = new StreamReader(new MemoryStream(DecryptFile(fileName)), Encoding.UTF8, true))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// 解密图片文件
        /// </summary>
        public static Image DecryptImage(string fileName)
        {
            // The stream stays open: GDI+ reads from it for the lifetime of the image.
            return Image.FromStream(new MemoryStream(DecryptFile(fileName)));
        }
    }
}
