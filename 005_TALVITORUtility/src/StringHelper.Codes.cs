using System;
using System.Security.Cryptography;
using System.Text;

namespace TALVITOR.Utility
{
    public partial class StringHelper
    {
        // GB2312 codes (high byte * 256 + low byte) where each pinyin initial starts in the
        // first-level Chinese characters, which are sorted by pinyin; the last one ends the range.
        private static readonly int[] chineseFirstCharCodes = { 45217, 45253, 45761, 46318, 46826, 47010, 47297, 47614, 48119, 49062, 49324, 49896, 50371, 50614, 50622, 50906, 51387, 51446, 52218, 52698, 52980, 53689, 54481, 55290 };
        private const string chineseFirstChars = "ABCDEFGHJKLMNOPQRSTWXYZ";

        /// <summary>
        /// 获取汉字的拼音首字母（简码），非汉字原样保留
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string GetChineseFirstChar(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            Encoding gb2312 = Encoding.GetEncoding("gb2312");
            StringBuilder sb = new StringBuilder(text.Length);
            foreach (char c in text)
            {
                sb.Append(GetChineseFirstChar(c, gb2312));
            }
            return sb.ToString();
        }

        private static char GetChineseFirstChar(char c, Encoding gb2312)
        {
            if (c < 128)
            {
                return c;
            }
            byte[] bytes = gb2312.GetBytes(c.ToString());
            if (bytes.Length != 2)
            {
                return c;
            }
            int code = bytes[0] * 256 + bytes[1];
            // Second-level characters (sorted by radical) and symbols fall outside the table and
            // are kept as they are.
            for (int i = 0; i < chineseFirstChars.Length; i++)
            {
                if (code >= chineseFirstCharCodes[i] && code < chineseFirstCharCodes[i + 1])
                {
                    return chineseFirstChars[i];
                }
            }
            return c;
        }

        /// <summary>
        /// 获取值去掉首尾空格后的长度，null为0
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static int GetValueLength(string value)
        {
            return value == null ? 0 : value.Trim().Length;
        }

        /// <summary>
        /// 获得随机码
        /// </summary>
        /// <param name="len">长度</param>
        /// <param name="onlyNumber">是否只包含数字，否则为数字和大写字母</param>
        /// <returns></returns>
        public static string GetRandomCode(uint len, bool onlyNumber)
        {
            string chars = onlyNumber ? "0123456789" : "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            byte[] random = new byte[len];
            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(random);
            }
            StringBuilder sb = new StringBuilder((int)len);
            foreach (byte b in random)
            {
                sb.Append(chars[b % chars.Length]);
            }
            return sb.ToString();
        }
    }
}
