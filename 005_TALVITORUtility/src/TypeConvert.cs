/*
 * Converts loosely typed values such as strings, boxed database fields, images, hex text and dates
 * into typed results, plus rounding, calendar and unit arithmetic. Every member is static and no
 * state is shared, so calls can be made in any order. The scalar To* converters follow one
 * pattern: treat null, DBNull or empty text as missing, gate numeric conversions through
 * IsNumeric, then call Convert inside a try whose catch returns a fallback. The image helpers
 * encode through a MemoryStream into a byte array, a Base64 string or back into an Image. The date
 * and unit helpers either reuse ToInt for rounding or apply fixed factors and then the
 * away-from-zero Round.
 */
using System;
using System.Linq;
using System.Text;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;

namespace TALVITOR.Utility
{
    /// <summary>
    /// 数据类型转换
    /// </summary>
    public class TypeConvert
    {
        #region 二进制文件与Image之间操作

        /// <summary>
        /// 将图片文件转换二进制文件
        /// byte[] arr = TALVITOR.Utility.TypeConvert.ImagetoByte(System.Drawing.Image.FromFile(path));
        /// 使用方法：path为图片绝对路径。
        /// 图片的大小一般150kb，像素为1404*2036，矩阵为256的二进制文件150kb，矩阵为512的则为500kb
        /// 即大概是图片大小的3倍
        /// </summary>
        /// <param name="image"></param>
        /// <returns></returns>
        public static byte[] ImagetoByte(Image image)
        {
            // A null image gives null rather than an exception, so callers can pass an optional
            // picture straight through.
            if (image == null)
                return null;
            // The stream only buffers the encoded bytes. ToArray returns a copy sized to the
            // written length, so the result stays valid after the stream is closed.
            MemoryStream ms = new MemoryStream();
            // The image is re-encoded in the format it reports as its own rather than a chosen
            // one. A bitmap made in memory reports MemoryBmp, which has no encoder, so it is saved
            // as PNG.
            image.Save(ms, image.RawFormat.Guid == ImageFormat.MemoryBmp.Guid ? ImageFormat.Png : image.RawFormat);
            byte[] result = ms.ToArray();//读取内存流中的所有字节

            ms.Close(); // 关闭写入流，  

            return result;
        }

        /// <summary>
        /// 将图片文件转换二进制文件
        /// byte[] arr = TALVITOR.Utility.TypeConvert.ImagetoByte(System.Drawing.Image.FromFile(path));
        /// 使用方法：path为图片绝对路径。
        /// 图片的大小一般150kb，像素为1404*2036，矩阵为256的二进制文件150kb，矩阵为512的则为500kb
        /// 即大概是图片大小的3倍
        /// </summary>
        /// <param name="image"></param>
        /// <returns></returns>
        public static byte[] ImagetoByte(Image image, string extensionName, bool copy)
        {
            // Unlike the other overloads, the null check comes before any use of extensionName,
            // but extensionName must still be non-null once an image is given.
            if (image == null)
                return null;
            System.Drawing.Bitmap bitmap = null;
            System.Drawing.Imaging.ImageFormat imageType;
            MemoryStream ms;
            // With copy set, the pixels are drawn into a new Bitmap and that bitmap is encoded
            // instead of the caller's image. It is disposed below, and the caller's image is
            // neither altered nor disposed.
            if (copy)
            {
                bitmap = new Bitmap(image);
                image = bitmap;
            }
            //找到图片类型的后缀符
            if ((extensionName.ToLower()) == ".jpg")
                imageType = ImageFormat.Jpeg;
            else if ((extensionName.ToLower()) == ".png")
                imageType = ImageFormat.Png;
            else if ((extensionName.ToLower()) == ".bmp")
                imageType = ImageFormat.Bmp;
            else if ((extensionName.ToLower()) == ".gif")
                imageType = ImageFormat.Gif;
            else
                imageType = ImageFormat.Jpeg;
            // The extension must include the leading dot and is compared case-insensitively, so
            // ".PNG" gives PNG. "png" without a dot, ".jpeg", ".tif" or any other value all fall
            // back to JPEG.
            ms = new MemoryStream();
            image.Save(ms, imageType);
            byte[] arr = ms.ToArray();
            // Only the bitmap this method created is disposed. When copy is false, bitmap stays
            // null and the caller keeps ownership of image.
            if (bitmap != null)
                bitmap.Dispose();
            ms.Close();
            return arr;
        }

        /// <summary>
        /// 根据图片拓展名，将图片文件转换二进制文件
        /// byte[] arr = TALVITOR.Utility.TypeConvert.ImagetoByte(System.Drawing.Image.FromFile(path));
        /// 使用方法：path为图片绝对路径。
        /// 图片的大小一般150kb，像素为1404*2036，矩阵为256的二进制文件150kb，矩阵为512的则为500kb
        /// 即大概是图片大小的3倍
        /// </summary>
        /// <param name="image"></param>
        /// <returns></returns>
        public static byte[] ImagetoByte(Image image, string extensionName)
        {
            //找到图片类型的后缀符
            System.Drawing.Imaging.ImageFormat imageType;
            MemoryStream ms;
            if (image == null)
                return null;

            // The same extension-to-format table as the copy overload: a dotted, case-insensitive
            // match on .jpg, .png, .bmp or .gif, with JPEG for anything else. extensionName must
            // not be null.
            if ((extensionName.ToLower()) == ".jpg")
                imageType = ImageFormat.Jpeg;
            else if ((extensionName.ToLower()) == ".png")
                imageType = ImageFormat.Png;
            else if ((extensionName.ToLower()) == ".bmp")
                imageType = ImageFormat.Bmp;
            else if ((extensionName.ToLower()) == ".gif")
                imageType = ImageFormat.Gif;
            else
                imageType = ImageFormat.Jpeg;

            ms = new MemoryStream();

            image.Save(ms, imageType);

            byte[] arr = ms.ToArray();
            ms.Close();
            return arr;
        }
        /// <summary>

        /// 将图片文件转换二进制文件
        /// byte[] arr = TALVITOR.Utility.TypeConvert.ImagetoByte(System.Drawing.Image.FromFile(path));
        /// 使用方法：path为图片绝对路径。
        /// 图片的大小一般150kb，像素为1404*2036，矩阵为256的二进制文件150kb，矩阵为512的则为500kb
        /// 即大概是图片大小的3倍
        /// </summary>
        /// <param name="image"></param>
        /// <returns></returns>
        public static byte[] ImagetoByte(Image image, System.Drawing.Imaging.ImageFormat format)
        {
            // The caller picks the encoder directly. The output size and quality depend only on
            // that format, not on the format the image was loaded from.
            if (image == null)
                return null;
            MemoryStream ms = new MemoryStream();
            image.Save(ms, format);
            byte[] result = ms.ToArray();//读取内存流中的所有字节

            ms.Close(); // 关闭写入流,  

            return result;
        }
        /// <summary>
        /// 将二进制文件转换回图片
        /// </summary>
        /// <param name="arrImage"></param>
        /// <returns></returns>
        public static System.Drawing.Image BytetoImage(byte[] arrImage)
        {
            MemoryStream ms;
            Image image;
            // Null or zero-length input gives null without calling GDI+. Bytes that are not a
            // decodable image still throw from FromStream.
            if (arrImage == null || arrImage.Length == 0)
                return null;
            // The stream is deliberately left open. An Image made from a stream needs that stream
            // to stay alive for the image's whole lifetime, so it is released only when the image
            // itself is garbage-collected.
            ms = new MemoryStream(arrImage);
            image = System.Drawing.Image.FromStream(ms);
            return image;
        }

        /// <summary>
        /// Image转成Base64
        /// </summary>
        /// <param name="img"></param>
        /// <returns></returns>
        public static string ImageToBase64(Image img)
        {
            MemoryStream ms;
            byte[] arrayImage = null;

            ms = new MemoryStream();

            // The encoding is always PNG, whatever format img came from. img must be non-null,
            // because this method has no null check.
            img.Save(ms, ImageFormat.Png);
            arrayImage = ms.ToArray();
            ms.Close();


            // Base64 inflates the PNG bytes by about a third. For example, 300 bytes become a
            // 400-character string.
            return Convert.ToBase64String(arrayImage);

        }

        /// <summary>
        /// Base64转成Image
        /// </summary>
        /// <param name="base64string"></param>
        /// <returns></returns>
        public static Image Base64ToImage(string base64string)
        {
            byte[] arrayImage = null;
            MemoryStream ms;
            Image img;
            // Text that is not valid Base64 throws a FormatException here, and it is not caught.
            arrayImage = Convert.FromBase64String(base64string);
            ms = new MemoryStream(arrayImage);
            // The result is always a Bitmap, whatever format was encoded. As in BytetoImage, the
            // stream must outlive the image and so is not closed.
            img = new Bitmap(ms);
            return img;
        }
        #endregion
        /// <summary>
        /// 二进制数组转换为"0x"开头的16进制字符串，HexToByte的逆操作
        /// </summary>
        /// <param name="value">二进制数组</param>
        /// <returns>16进制字符串</returns>
        public static string ByteToHex(byte[] value)
        {
            // Capacity is two hex digits per byte plus the "0x" prefix. For example, {0x0A, 0xFF}
            // gives "0x0AFF" in exactly 6 characters.
            StringBuilder sb = new StringBuilder("0x", value.Length * 2 + 2);
            foreach (byte b in value)
            {
                // "X2" pads to two uppercase digits, so 10 becomes "0A" and not "A". That padding
                // keeps every byte at a fixed width so HexToByte can split the text in pairs.
                sb.Append(b.ToString("X2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// 16进制字符串转换为二进制数组（跳过前两个字符）
        /// </summary>
        /// <param name="value">16进制字符串</param>
        /// <returns>二进制数组</returns>
        public static byte[] HexToByte(string value)
        {
            // The first two characters are dropped without checking that they are "0x". The input
            // must therefore have the prefix that ByteToHex writes.
            value = value.Substring(2);
            // Integer division sizes the array. For example, "0x1A2F" leaves "1A2F", which gives 2
            // bytes. With an odd count of digits, the final digit is not read.
            byte[] result = new byte[value.Length / 2];
            for (int i = 0, j = 0; i < result.Length; i++)
            {
                char code1 = value[j++];
                char code2 = value[j++];
                // Each byte is rebuilt from two digits: the high one shifted left by 4, OR'd with
                // the low one. For example, '1' and 'A' give (1 << 4) | 10 = 26, which is 0x1A.
                result[i] = (byte)((byte.Parse(code1.ToString(), System.Globalization.NumberStyles.HexNumber) << 4) | (byte.Parse(code2.ToString(), System.Globalization.NumberStyles.HexNumber)));
            }

            return result;
        }

        #region 判断数据是否符合类型
        /// <summary>
        /// 判断字符串是否全是数字
        /// </summary>
        /// <param name="val">字符串内容</param>
        /// <returns>返回判断值</returns>
        public static bool IsNumeric(string val)
        {
            try
            {
                double d = 0;
                // NumberStyles.Any under the current culture accepts signs, thousands separators,
                // decimals, exponents, parentheses, currency symbols and surrounding white space.
                // For example, "1,234.5", "1e3" and "(5)" all count as numeric, while null and ""
                // give false.
                return double.TryParse(val, System.Globalization.NumberStyles.Any, System.Globalization.NumberFormatInfo.CurrentInfo, out d);//必须是数字
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 判断字符串是否是时间型数据
        /// </summary>
        /// <param name="DateString">字符串内容</param>
        /// <returns>数据是否正确</returns>
        public static bool IsDate(string DateString)
        {
            // Null or empty input is rejected up front. Everything else goes through
            // DateTime.Parse with the current culture, and a parse failure is caught and turned
            // into false.
            if (DateString == null || DateString == "")
                return false;
            try
            {
                // A time with no date, such as "15:05", also parses (with today's date assumed),
                // so it counts as a date here.
                DateTime.Parse(DateString);
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion
        #region 将数据值转换成对应的值
        /// <summary>
        /// 将数据对象转换成decimal类型值，如果出错，则返回0
        /// </summary>
        /// <param name="NumString">要转换的数据对象</param>
        /// <returns>返回的结果</returns>
        public static decimal ToDecimal(object NumString)
        {
            // DBNull needs no separate test, because its ToString is empty. A boxed true fails the
            // numeric gate and gives 0, even though Convert.ToDecimal(true) would give 1.
            if (NumString == null || NumString.ToString() == "" || !IsNumeric(NumString.ToString()))
                return 0;

            decimal result;
            try
            {
                // IsNumeric is looser than this conversion. Text with a currency symbol passes the
                // gate, but Convert.ToDecimal parses strings with NumberStyles.Number, so it
                // throws and the catch returns 0.
                result = Convert.ToDecimal(NumString);
            }
            catch
            {
                result = 0;
            }
            return result;
        }
        /// <summary>
        /// 将数据对象转换成decimal类型值，如果出错，则返回自定义的值
        /// </summary>
        /// <param name="NumString">要转换的数据对象</param>
        /// <param name="defaultValue">如果转换出错，则返回自定义的默认值</param>
        /// <returns>返回的结果</returns>
        public static decimal ToDecimal(object NumString, decimal defaultValue)
        {
            // The same gate as the single-argument overload, except that rejection and conversion
            // failure both return defaultValue instead of 0.
            if (NumString == null || NumString.ToString() == "" || !IsNumeric(NumString.ToString()))
                return defaultValue;

            decimal result;
            try
            {
                result = Convert.ToDecimal(NumString);
            }
            catch
            {
                result = defaultValue;
            }
            return result;
        }
        /// <summary>
        /// 将数据对象转换成int类型值，如果出错，则返回0
        /// </summary>
        /// <param name="NumString">要转换的数据对象</param>
        /// <returns>返回的结果</returns>
        public static int ToInt(object NumString)
        {
            // Missing or non-numeric input returns 0 before any conversion is tried.
            if (NumString == null || NumString.ToString() == "" || !IsNumeric(NumString.ToString()))
                return 0;

            int result;
            try
            {
                // The result depends on the input's type. The string "3.5" throws (Int32 parsing
                // accepts no decimals) and gives 0. A boxed 3.5 double is rounded half-to-even, so
                // it gives 4, while 2.5 gives 2. Values outside the Int32 range overflow and give
                // 0.
                result = Convert.ToInt32(NumString);
            }
            catch
            {
                result = 0;
            }
            return result;
        }
        /// <summary>
        /// 将数据对象转换成int类型值，如果出错，则返回自定义的值
        /// </summary>
        /// <param name="NumString">要转换的数据对象</param>
        /// <param name="DefaultValue">如果转换出错，则返回自定义的默认值</param>
        /// <returns>返回的结果</returns>
        public static int ToInt(object NumString, int DefaultValue)
        {
            int result = 0;
            // The same checks as ToInt(object), with DefaultValue returned both on rejection and
            // in the catch.
            if (NumString == null || NumString.ToString() == "" || !IsNumeric(NumString.ToString()))
                return DefaultValue;

            try
            {
                result = Convert.ToInt32(NumString);
            }
            catch
            {
                result = DefaultValue;
            }
            return result;
        }
        /// <summary>
        /// 将数据对象转换成short类型值，如果出错，则返回0
        /// </summary>
        /// <param name="NumString">要转换的数据对象</param>
        /// <returns>返回的结果</returns>
        public static short ToShort(object NumString)
        {
            if (NumString == null || NumString.ToString() == "" || !IsNumeric(NumString.ToString()))
                return 0;

            short returnValue;
            try
            {
                // Values outside -32768..32767 overflow, and the catch turns that into 0. For
                // example, 40000 gives 0.
                returnValue = Convert.ToInt16(NumString);
            }
            catch
            {
                returnValue = 0;
            }
            return returnValue;
        }
        /// <summary>
        /// 将数据对象转换成long类型值，如果出错，则返回0
        /// </summary>
        /// <param name="NumString">要转换的数据对象</param>
        /// <returns>返回的结果</returns>
        public static long ToLng(object NumString)
        {
            if (NumString == null || NumString.ToString() == "" || !IsNumeric(NumString.ToString()))
                return 0;

            long result;
            try
            {
                // Same gate and rounding rules as ToInt, but with the Int64 range. A string with a
                // decimal point, such as "7.2", still throws and gives 0.
                result = Convert.ToInt64(NumString);
            }
            catch
            {
                result = 0;
            }
            return result;
        }
        /// <summary>
        /// 将数据对象转换成long类型值，如果出错，则返回自定义的值
        /// </summary>
        /// <param name="NumString">要转换的数据对象</param>
        /// <param name="DefaultValue">如果转换出错，则返回自定义的默认值</param>
        /// <returns>返回的结果</returns>
        public static long ToLng(object NumString, long DefaultValue)
        {
            if (NumString == null || NumString.ToString() == "" || !IsNumeric(NumString.ToString()))
                return DefaultValue;

            long result;
            try
            {
                // On a parse failure or overflow, the caller's DefaultValue is returned.
                result = Convert.ToInt64(NumString);
            }
            catch
            {
                result = DefaultValue;
            }
            return result;
        }
        /// <summary>
        /// 将数据对象转换成string类型值，如果出错，则返回空""
        /// </summary>
        /// <param name="Str">要转换的数据对象</param>
        /// <returns>返回的结果</returns>
        public static string ToString(object Str)
        {
            // DBNull is a singleton, so a reference comparison is enough to detect it. Both null
            // and DBNull give an empty string.
            if (Str == null || Str == System.DBNull.Value)
                return "";

            string result;
            try
            {
                result = Convert.ToString(Str);
            }
            catch
            {
                result = "";
            }
            return result;
        }
        /// <summary>
        /// 将数据对象转换成string类型值，如果repairStringForSQL为true，则修正由于Sql中的特殊字符引起的错误，如果出错，则返回空""
        /// </summary>
        /// <param name="Str">要转换的数据对象</param>
        /// <param name="repairStringForSQL">如果为true，则修正由于Sql中的特殊字符引起的错误</param>
        /// <returns>返回的结果</returns>
        public static string ToString(object Str, bool repairStringForSQL)
        {
            string result;
            if (!repairStringForSQL)
                result = ToString(Str);
            else
            {
                result = ToString(Str);
                // Every single quote is doubled, as SQL string literals require. For example,
                // O'Neil becomes O''Neil, and text without quotes is returned unchanged.
                if (result.IndexOf('\'') != -1)
                    return result.Replace("'", "''");
            }
            return result;
        }
        /// <summary>
        /// 将数据对象转换成String类型值，如果指定了数值格式，则对数值格式化，如果出错，则返回空""
        /// </summary>
        /// <param name="Str">要转换的数据对象</param>
        /// <param name="format">格式化字符串，仅对数值有效，为null时无效</param>
        /// <returns>返回的结果</returns>
        public static string ToString(object Str, string format)
        {
            string result;
            try
            {
                // Null and DBNull give "", as in the plain overload, but here that return happens
                // inside the try.
                if (Str == null || Str == System.DBNull.Value)
                    return "";
                string self = Convert.ToString(Str);
                // Only text that IsNumeric accepts is formatted. Other values, such as "abc" or a
                // boxed true, come back as their plain string form.
                if (IsNumeric(self))
                {
                    // The original object, not the text, is converted to decimal. A numeric string
                    // with a currency symbol throws here and the whole call gives "". For example,
                    // 1234.5 with format "N2" gives "1,234.50" in a culture that uses a comma and
                    // a point. A null format formats the value with the general pattern.
                    decimal d = Convert.ToDecimal(Str);
                    result = d.ToString(format);
                }
                else
                    result = self;
            }
            catch
            {
                result = "";
            }
            return result;
        }

        /// <summary>
        /// 解密字符串
        /// </summary>
        /// <param name="Str">需解密的字符串</param>
        /// <returns>返回的结果</returns>
        public static string DecryptToString(object Str)
        {
            string result;
            if (Str == null || Str == System.DBNull.Value)
                return "";
            try
            {
                string text = Convert.ToString(Str);
                // Empty text skips the Decrypt call, and any exception Decrypt raises is caught
                // and turned into "". So a failure and an empty input look the same to the caller.
                if (text.Length > 0)
                    result = DEncrypt.DEncrypt.Decrypt(text);
                else
                    result = string.Empty;
            }
            catch
            {
                result = "";
            }
            return result;
        }
        /// <summary>
        /// 加密字符串
        /// </summary>
        /// <param name="Str">需加密的字符串</param>
        /// <returns>返回的结果</returns>
        public static string EncryptToString(object Str)
        {
            string result;
            if (Str == null || Str == System.DBNull.Value)
                return "";
            try
            {
                // As with DecryptToString, empty text bypasses the Encrypt call, and any exception
                // from it becomes "".
                string text = Convert.ToString(Str);
                if (text.Length > 0)
                    result = DEncrypt.DEncrypt.Encrypt(text);
                else
                    result = string.Empty;
            }
            catch
            {
                result = "";
            }
            return result;
        }
        /// <summary>
        /// 将数据对象转换成bool类型值，如果出错，则返回false
        /// </summary>
        /// <param name="BoolObject">要转换的数据对象</param>
        /// <returns>返回的结果</returns>
        public static bool ToBool(object BoolObject)
        {
            // Null, or a value whose ToString is empty (which includes DBNull), is treated as
            // false without any conversion.
            if (BoolObject == null || BoolObject.ToString() == "")
                return false;
            else
            {
                bool result;
                try
                {
                    string myString = BoolObject.ToString();
                    // "0" and "1" are matched as text first, because Convert.ToBoolean rejects the
                    // strings "0" and "1". "True" and "False" match in any letter case.
                    if (myString == "0" || (myString.Equals("False", StringComparison.OrdinalIgnoreCase)))
                    {
                        result = false;
                    }
                    else if (myString == "1" || myString == "1" ||
                        (myString.Equals("True", StringComparison.OrdinalIgnoreCase)))
                    {
                        result = true;
                    }
                    else
                    {
                        // Anything else goes to Convert.ToBoolean. A boxed number is true when it
                        // is nonzero, so a boxed 5 gives true. Text such as "5" or "yes" throws,
                        // and the catch turns it into false.
                        result = Convert.ToBoolean(BoolObject);
                    }
                }
                catch
                {
                    result = false;
                }
                return result;
            }
        }
        /// <summary>
        /// 将数据对象转换成bool类型值，如果出错，则返回false
        /// </summary>
        /// <param name="BoolObject">要转换的数据对象</param>
        /// <param name="Defaultvalue"></param>
        /// <returns>返回的结果</returns>
        public static bool ToBool(object BoolObject, bool Defaultvalue)
        {
            if (BoolObject == null || BoolObject.ToString() == "")
                return Defaultvalue;
            bool result;
            try
            {
                // Unlike the single-argument overload, there is no "0" or "1" text shortcut. The
                // string "1" makes Convert.ToBoolean throw and so gives Defaultvalue, while a
                // boxed int 1 gives true.
                result = Convert.ToBoolean(BoolObject);
            }
            catch
            {
                result = Defaultvalue;
            }
            return result;
        }
        /// <summary>
        /// 将字符对象转换成DateTime类型的值，如果出错，则返回当前时间
        /// </summary>
        /// <param name="DateString">要转换的字符串</param>
        /// <returns>返回的结果</returns>
        public static DateTime ToDate(object DateString)
        {
            // The fallback is the current time, read separately at each call. Two failed
            // conversions therefore give slightly different values, and callers cannot tell a
            // fallback from a real date.
            if (DateString == null || DateString == System.DBNull.Value || DateString.ToString() == "")
                return DateTime.Now;

            else
            {
                DateTime result;
                try
                {
                    result = Convert.ToDateTime(DateString);
                    return result;
                }
                catch
                {
                    return DateTime.Now;
                }
            }
        }

        /// <summary>
        /// 将字符对象转换成DateTime类型的值，如果出错，则返回指定的默认值
        /// </summary>
        /// <param name="DateString">要转换的字符对象</param>
        /// <param name="DefaultDate">自定义的默认时间</param>
        /// <returns>返回的结果</returns>
        public static DateTime ToDate(object DateString, DateTime DefaultDate)
        {
            // Missing or unparsable input gives DefaultDate. Parsing follows the current culture,
            // through Convert.ToDateTime.
            if (DateString == null || DateString == System.DBNull.Value || DateString.ToString() == "")
                return DefaultDate;
            else
            {
                DateTime result;
                try
                {
                    result = Convert.ToDateTime(DateString);
                    return result;
                }
                catch
                {
                    return DefaultDate;
                }
            }
        }

        /// <summary>
        /// 将字符对象转换成DateTime类型的值，如果出错，则返回指定的默认值
        /// </summary>
        /// <param name="DateString">要转换的字符对象</param>
        /// <param name="DefaultDate">自定义的默认时间</param>
        /// <returns>返回的结果</returns>
        public static object ToDBDateTime(string DateString, DateTime DefaultDate)
        {
            // Although the return type is object, every path returns a boxed DateTime, either the
            // parsed value or DefaultDate, and never DBNull.
            if (DateString == null || DateString == "")
                return DefaultDate;
            else
            {
                DateTime result;
                try
                {
                    result = Convert.ToDateTime(DateString);
                    return result;
                }
                catch
                {
                    return DefaultDate;
                }
            }
        }

        /// <summary>
        /// 将字符对象转换成DateTime类型的值，如果出错，则返回DBNULL
        /// </summary>
        /// <param name="DateString">要转换的字符串</param>
        /// <returns>返回的结果</returns>
        public static object ToDBDateTime(object DateString)
        {
            string d;
            // Null, DBNull, empty text and unparsable text all give DBNull.Value. That value can
            // be handed straight to a database parameter to store NULL, and a successful parse
            // gives a boxed DateTime.
            if (DateString == null || DateString == System.DBNull.Value || ((d = DateString.ToString()) == ""))
                return System.DBNull.Value;

            DateTime result;
            try
            {
                result = Convert.ToDateTime(DateString);
                return result;
            }
            catch
            {
                return System.DBNull.Value;
            }
        }

        /// <summary>
        /// 将字符对象转换成DateTime的格式化方式，如果出错，则返回空""
        /// </summary>
        /// <param name="DateString">要转换的字符对象</param>
        /// <returns>返回的结果</returns>
        public static string ToDateString(object DateString)
        {
            if (DateString == null || DateString == System.DBNull.Value || DateString.ToString() == "")
                return "";
            else
            {
                string result;
                try
                {
                    DateTime dt = Convert.ToDateTime(DateString);
                    // The date part only, with a 4-digit year and 2-digit month and day. Any time
                    // of day is dropped, and a failure gives "".
                    result = dt.ToString("yyyy-MM-dd");
                }
                catch
                {
                    result = "";
                }
                return result;
            }
        }
        /// <summary>
        /// 将字符对象转换成DateString的格式化方式，如果出错，则返回空""
        /// </summary>
        /// <param name="DateString">要转换的字符对象</param>
        /// <param name="format">要转换的格式</param>
        /// <returns>返回结果</returns>
        public static string ToDateString(object DateString, string format)
        {
            if (DateString == null || DateString == System.DBNull.Value || DateString.ToString() == "")
                return "";
            else
            {
                string result;
                try
                {
                    DateTime dt = Convert.ToDateTime(DateString);
                    // The caller's format is passed to DateTime.ToString. A format string that is
                    // not valid makes that call throw, which the catch turns into "".
                    result = dt.ToString(format);
                }
                catch
                {
                    result = "";
                }
                return result;

            }
        }
        /// <summary>
        /// 将字符对象转换成DateTime的格式化方式，如果出错，则返回空""
        /// </summary>
        /// <param name="DateString">要转换的字符对象</param>
        /// <returns>返回的结果</returns>
        public static string ToDateTimeString(object DateString)
        {
            if (DateString == null || DateString == System.DBNull.Value || DateString.ToString() == "")
                return "";
            else
            {
                string result;
                try
                {
                    DateTime dt = Convert.ToDateTime(DateString);
                    // HH is the 24-hour clock, and fff keeps milliseconds. For example,
                    // 3:05:09.007 PM renders its time part as "15:05:09.007".
                    result = dt.ToString("yyyy-MM-dd HH:mm:ss.fff");
                }
                catch
                {
                    result = "";
                }
                return result;
            }
        }

        /// <summary>
        /// 时间格式化为时：分：秒
        /// </summary>
        /// <param name="DateString"></param>
        /// <returns></returns>
        public static string ToTimeString(object DateString)
        {
            if (DateString == null || DateString == System.DBNull.Value || DateString.ToString() == "")
                return "";
            else
            {
                string result;
                try
                {
                    DateTime dt = Convert.ToDateTime(DateString);
                    // Only the 24-hour time part is kept. For example, 3:05 PM gives "15:05:00".
                    result = dt.ToString("HH:mm:ss");
                }
                catch
                {
                    result = "";
                }
                return result;
            }
        }

        #endregion

        #region 日期比较计算


        /// <summary>
        /// The unit selector for DateDiff. The explicit numbers have no effect on the calculation,
        /// because DateDiff switches on the named members.
        /// </summary>
        public enum DatePartEnum
        {
            Day = 0,
            Month = 1,
            Year = 2,
            Hour = 3,
            Minute = 4,
            Second = 5
        }

        /// <summary>
        /// 求startDate与endDate的时间差
        /// </summary>
        /// <param name="datepart"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public static int DateDiff(DatePartEnum datepart, string startDate, string endDate)
        {
            // Only startDate is validated, and an unparsable start gives 0. endDate goes straight
            // to DateTime.Parse.
            if (!IsDate(startDate))
                return 0;

            // Both dates become spans of ticks, so subtracting them gives their elapsed
            // difference.
            TimeSpan ts1 = new TimeSpan(DateTime.Parse(startDate).Ticks);
            TimeSpan ts2 = new TimeSpan(DateTime.Parse(endDate).Ticks);
            switch (datepart)
            {
                case DatePartEnum.Day:
                    // Duration makes the difference absolute, so the order of the arguments does
                    // not matter. The fractional total is rounded half-to-even by ToInt. For
                    // example, 36 hours is 1.5 days and gives 2, and 60 hours is 2.5 days and also
                    // gives 2.
                    return TypeConvert.ToInt(ts1.Subtract(ts2).Duration().TotalDays);
                case DatePartEnum.Month:
                    // Months are counted by calendar fields and can be negative, with days
                    // ignored. For example, a start in month 11 and an end in month 2 of the next
                    // year gives (1 × 12) + 2 − 11 = 3.
                    return (DateTime.Parse(endDate).Year - DateTime.Parse(startDate).Year) * 12 + DateTime.Parse(endDate).Month - DateTime.Parse(startDate).Month;
                case DatePartEnum.Year:
                    // Signed, and only the year numbers count. Any two dates a year number apart
                    // give 1, even when they are one day apart.
                    return DateTime.Parse(endDate).Year - DateTime.Parse(startDate).Year;
                case DatePartEnum.Hour:
                    return TypeConvert.ToInt(ts1.Subtract(ts2).Duration().TotalHours);
                case DatePartEnum.Minute:
                    return TypeConvert.ToInt(ts1.Subtract(ts2).Duration().TotalMinutes);
                case DatePartEnum.Second:
                    return TypeConvert.ToInt(ts1.Subtract(ts2).Duration().TotalSeconds);
            }
            return 0;
        }

        /// <summary>
        /// 将日期转换为时间戳
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public static string GetTimeStamp(DateTime time)
        {
            // The millisecond count from ConvertDateTimeToInt is turned into decimal text.
            return (((long)ConvertDateTimeToInt(time))).ToString();
        }

        /// <summary>
        /// 将c# DateTime时间格式转换为Unix时间戳格式  
        /// </summary>
        /// <param name="time">时间</param>
        /// <returns>long</returns>
        public static long ConvertDateTimeToInt(System.DateTime time)
        {
            // The Unix epoch is shifted into the machine's current offset. For example, at UTC+8
            // the base becomes 08:00 local time on the epoch day.
            DateTime UTCBaseTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0, 0));//标记windows系统此刻是什么时间
            // time's Ticks are used as they stand, whatever its Kind, so time is read as local
            // wall-clock time. Dividing ticks by 10000 gives milliseconds. For example, 08:00:01
            // local at UTC+8 on the epoch day gives 1000.
            long t = (time.Ticks - UTCBaseTime.Ticks) / 10000; //除10000调整为13位毫秒数     
            return t;
        }
        #endregion

        /// <summary>
        /// 将时间由总的秒数转为描述呈现方式，如：1小时17分2秒等
        /// </summary>
        /// <param name="totalSecond"></param>
        public static string ToTimeDescript(int totalSecond)
        {
            int hour, minute, second;
            // The seconds are taken first, and then the total is reduced to whole minutes. For
            // example, 4622 gives second 2 and 77 minutes, which is 17 minutes and 1 hour. The
            // result is "1hh17mm2ss".
            second = totalSecond % 60; //秒数
            minute = 0;
            hour = 0;

            totalSecond = totalSecond / 60; //总的分钟数
            // For negative input, C#'s truncating / and % leave every part at zero or below, so
            // nothing is appended. For example, −61 gives "".
            if (totalSecond > 0)
            {
                minute = totalSecond % 60; //分钟数
                hour = totalSecond / 60; //小时数
            }
            System.Text.StringBuilder s = new System.Text.StringBuilder();
            // Zero parts are left out entirely. So 3600 gives "1hh", 60 gives "1mm", and 0 gives
            // an empty string.
            if (hour > 0)
            {
                s.Append(hour.ToString() + "hh");
            }

            if (minute > 0)
            {
                s.Append(minute.ToString() + "mm");
            }

            if (second > 0)
            {
                s.Append(second.ToString() + "ss");
            }

            return s.ToString();
        }
        /// <summary>
        /// 传入一个decimal数据，返回四舍五入到小数点后decimals位的decimal值
        /// </summary>
        /// <param name="value">数值变量</param>
        /// <param name="decimals">保留小数位数</param>
        /// <returns></returns>
        public static decimal Round(decimal value, int decimals)
        {
            // Midpoints round away from zero, unlike Math.Round's default half-to-even. For
            // example, 2.345 to 2 places gives 2.35 rather than 2.34, and −2.5 to 0 places gives
            // −3.
            return Math.Round(value, decimals, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// 特殊化处理
        /// 根据roundtype对入参para按不同方式取舍，未处理的roundtype维持原数
        /// </summary>
        /// <param name="para"></param>
        /// <param name="roundtype"></param>
        /// <returns></returns>
        public static decimal RoundInPos(decimal para, int roundtype)
        {
            // Each roundtype code picks one rounding rule. Codes 6 and any code outside 0–8 have
            // no case and return para unchanged.
            switch (roundtype)
            {
                case 0:
                    // Truncation moves toward zero for both signs. For example, 2.7 gives 2 and
                    // −2.7 gives −2.
                    para = Math.Truncate(para);//取整
                    break;
                case 1:
                    //截去1位小数之后的尾数
                    para = Math.Truncate(para * 10) / 10;
                    break;
                case 2:
                    //四舍五入至个位整数
                    para = Math.Round(para, 0, MidpointRounding.AwayFromZero);
                    break;
                case 3:
                    // One decimal, with midpoints going away from zero. For example, 2.45 gives
                    // 2.5 and 2.44 gives 2.4.
                    para = Math.Round(para, 1, MidpointRounding.AwayFromZero);
                    break;
                case 4:
                    // Ceiling always moves toward positive infinity. For example, 2.01 gives 3 and
                    // −2.9 gives −2.
                    para = Math.Ceiling(para);//不管尾数是几都进位
                    break;
                // Scaling by 10 before the ceiling rounds up at tenths. For example, 2.01 becomes
                // 20.1, then 21, then 2.1.
                case 5:
                    //进位保留1位小数
                    para = Math.Ceiling(para * 10) / 10;
                    break;
                case 7:
                    // Adding 0.2 moves the point at which a value rounds up to a fraction of .3.
                    // For example, 2.3 becomes 2.5, which gives 3, while 2.29 becomes 2.49, which
                    // gives 2.
                    para = Math.Round(para + 0.2m, 0, MidpointRounding.AwayFromZero);
                    break;
                case 8:
                    // The same idea at tenths: adding 0.02 makes hundredths of 3 or more round up.
                    // For example, 2.13 becomes 2.15, which gives 2.2, while 2.12 becomes 2.14,
                    // which gives 2.1.
                    para = Math.Round(para + 0.02m, 1, MidpointRounding.AwayFromZero);
                    break;
            }
            return para;
        }

        /// <summary>
        /// 最小取整函数,  基于精确度的取整
        /// </summary>
        /// <param name="originNum">原始数字</param>
        /// <param name="minNum">精确最小值 0.01、0.1、1 , 从右往左，1的所在位为1，依次为0.1、0.01 , minNum只能是下面其中一个值：0.01、0.1、1、2、5、10</param>
        /// <returns></returns>
        public static decimal Ceiling(decimal originNum, decimal minNum)
        {
            // A step of 1 is a plain ceiling to the next integer.
            if (minNum == 1)
            {
                return (Math.Ceiling(originNum));//碰到1时用math类来取整
            }
            else
            {
                // A zero step would divide by zero below, so the value is returned unchanged.
                if (minNum == 0)
                {
                    return originNum;
                }
                decimal tempNum = Math.Round(1 / minNum, 0);//1/minNum结果无法精确化保留一位小数，minNum的值为0.1的时候，计算结果会是9.99999999999999999999999999，Ceiling后为10

                // When minNum is 2 or more, 1 / minNum is 0.5 or less. Math.Round's default mode
                // sends that to 0 (0.5 rounds to the even 0, and 0.2 to 0). This branch then
                // rounds up to a multiple of minNum directly rather than dividing by zero.
                if (tempNum == 0)
                {
                    return Math.Ceiling(originNum / minNum) * minNum;
                }

                // The value is scaled by the reciprocal of the step, ceiled, and scaled back. For
                // example, a step of 0.1 gives a factor of 10, so 2.31 becomes 23.1, then 24, then
                // 2.4. A step of 0.01 turns 2.311 into 2.32. For steps of 2, 5 or 10, a value of 7
                // gives 8, 10 or 10 by way of the branch above.
                return Math.Ceiling((originNum * tempNum)) / tempNum;
            }
        }

        /// <summary>
        /// 获取Sql Server存储的字段值
        /// </summary>
        /// <param name="dayOfWeek"></param>
        /// <returns></returns>
        public static int GetDayOfWeekInSqlServer(int dayOfWeek)
        {
            // 6 maps to 1, and each other value is shifted up by 2, so 0..5 become 2..7. Values
            // outside 0..6 are shifted too. For example, 7 gives 9.
            if (dayOfWeek == 6)
                return 1;
            else
                return dayOfWeek + 2;
        }
        /// <summary>
        /// 获取某个时间所在的周一的时间
        /// </summary>
        /// <param name="someDate"></param>
        /// <returns></returns>
        public static DateTime GetMondayDate(DateTime someDate)
        {
            // Sunday's DayOfWeek is 0, which would give −1, so it is mapped to 6. That makes weeks
            // run Monday to Sunday: a Sunday steps back 6 days, and a Wednesday steps back 2.
            int i = (int)someDate.DayOfWeek - 1;
            if (i == -1)
                i = 6;
            var ts = new TimeSpan(i, 0, 0, 0);
            // Only whole days are subtracted, so the time of day in someDate is kept.
            return someDate.Subtract(ts);
        }

        /// <summary>
        /// 获取某个时间所在的周日的时间
        /// </summary>
        /// <param name="someDate"></param>
        /// <returns></returns>
        public static DateTime GetSundayDate(DateTime someDate)
        {
            // A Sunday is already the target and moves 0 days. Any other day moves forward 7 −
            // DayOfWeek days, so a Wednesday moves 4 days. The time of day is kept.
            var i = (int)someDate.DayOfWeek;
            if (i != 0)
                i = 7 - i;
            var ts = new TimeSpan(i, 0, 0, 0);
            return someDate.Add(ts);
        }

        /// <summary>
        /// 获取当天的是该年的第几周（周日到周六为一周）
        /// </summary>
        /// <returns></returns>
        public static int GetWeekOfYear(DateTime today)
        {
            // This counts the days from January 1 through the first Saturday. For example, if
            // January 1 is a Wednesday (3), those 4 days form week 1.
            int iFirstWeekPrevYear = 7 - Convert.ToInt32(DateTime.Parse(today.Year + "-1-1").DayOfWeek);//获取上年最后一周的天数
            int iDayOfYear = today.DayOfYear;//本年的第几天
            // Subtracting that first partial week lets the next lines count the full Sunday-based
            // weeks after it.
            int weekNum = iDayOfYear - iFirstWeekPrevYear;
            double d = weekNum / 7.0;
            d = Math.Ceiling(d);
            int weekNum2 = Convert.ToInt32(d);
            // The ceiling counts the full or partial weeks after the first, and 1 is added for the
            // first week. With January 1 on a Wednesday, day 4 (Saturday) gives 0 + 1 = 1, day 5
            // (Sunday) gives 1 + 1 = 2, and day 12 gives 2 + 1 = 3.
            return weekNum2 + 1;
        }

        /// <summary>
        /// 获取当天的是该年的第几季度（1-3月为第1季度，4-6月为第2季度，7-9月为第3季度，else为第4季度）
        /// </summary>
        /// <returns></returns>
        public static int GetQuarterOfYear(DateTime today)
        {
            // DateTime months always fall in 1..12, so the final else covers October to December.
            int month = today.Month;//该月
            if (month >= 1 && month <= 3)
                return 1;
            else if (month > 3 && month <= 6)
                return 2;
            else if (month > 6 && month <= 9)
                return 3;
            else
                return 4;
        }

        /// <summary>
        /// 英寸转厘米
        /// </summary>
        /// <param name="inchValue"></param>
        /// <returns></returns>
        public static decimal InchToCM(decimal inchValue)
        {
            // The exact factor of 2.54, rounded to 2 places away from zero. For example, 1.5
            // inches gives 3.81.
            return Round((inchValue * 2.54m), 2);
        }
        /// <summary>
        /// 英寸%转为毫米
        /// </summary>
        /// <param name="inchOfPercentValue"></param>
        /// <returns></returns>
        public static decimal InchOfPercentToMM(int inchOfPercentValue)
        {
            // Each unit of input is 0.254 mm, a hundredth of an inch. For example, 100 gives 25.40
            // and 1 gives 0.25.
            return Round((((decimal)inchOfPercentValue) * 0.254m), 2);
        }
        /// <summary>
        /// 厘米与英寸的转换公式
        /// </summary>
        /// <param name="cmValue"></param>
        /// <returns></returns>
        public static decimal CMToInch(decimal cmValue)
        {
            // The factor is 0.3937, so results are approximate. For example, 10 cm gives 3.937,
            // which rounds to 3.94.
            return Round((cmValue * 0.3937m), 2);
        }
        /// <summary>
        /// 将毫米转为英寸
        /// </summary>
        /// <param name="mmValue"></param>
        /// <returns></returns>
        public static decimal MMToInch(decimal mmValue)
        {
            // The factor 0.03937 inches per mm makes 25.4 mm give 0.999998, which rounds to 1.00.
            return Round((mmValue * 0.03937m), 2);
        }

        /// <summary>
        /// 将mm转为英寸%
        /// </summary>
        /// <param name="mmValue"></param>
        /// <returns></returns>
        public static decimal MMToInchofPercent(decimal mmValue)
        {
            // The value is rounded to 2 places before it is multiplied by 100, so the result is
            // always a whole number of hundredths. For example, 10 mm gives 0.3937, which becomes
            // 0.39 and then 39.
            return Round((mmValue * 0.03937m), 2) * 100;
        }

        /// <summary>
        /// 根据dpi计算cm转换为像素点
        /// </summary>
        /// <param name="g"></param>
        /// <param name="cmValue"></param>
        /// <returns></returns>
        public static int CMToPixels(Graphics g, decimal cmValue)
        {
            // Only the horizontal DPI is used, so this fits widths and can be off for heights on
            // devices with non-square pixels. At 96 DPI, 2.54 cm gives 95.9995, which ToInt rounds
            // to 96.
            return TypeConvert.ToInt(g.DpiX * (float)(cmValue) * 0.3937f);//1厘米为0.3937英寸
        }

        /// <summary>
        /// 根据dpi转换英寸为像素点
        /// </summary>
        /// <param name="g"></param>
        /// <param name="marginSize"></param>
        /// <returns></returns>
        public static int InchesToPixels(System.Drawing.Graphics g, int marginSize)
        {
            // Whole inches times the horizontal DPI. For example, 1 inch at 96 DPI gives 96. The
            // float product is rounded by ToInt.
            return TypeConvert.ToInt(g.DpiX * marginSize);
        }
        /// <summary>
        /// 根据dpi转换英寸为像素点
        /// </summary>
        /// <param name="g"></param>
        /// <param name="marginSize"></param>
        /// <returns></returns>
        public static int InchesToPixels(System.Drawing.Graphics g, float marginSize)
        {
            // Fractional inches are allowed here. For example, 0.5 inches at 96 DPI gives 48, and
            // a midpoint product is rounded half-to-even by ToInt.
            return TypeConvert.ToInt(g.DpiX * marginSize);
        }
    }
}
