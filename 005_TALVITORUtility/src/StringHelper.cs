/*
 * Static string helpers for a Windows Forms program: byte-width measuring and padding, regex
 * format checks, half/full-width conversion, list splitting and joining, bracketed-formula
 * substitution, style separator insertion, UI culture switching and ID generation. Every member is
 * static, and the only field is dEncryptKey, which all callers share. GetFixLenString builds on
 * Len and PadString, so its widths are counted in bytes under Encoding.Default rather than in
 * characters. ResolveSqlFormula and ResolveSqlFormulaByValue walk a formula from one '['…']' pair
 * to the next and replace names with values from a Hashtable; the first can also check the formula
 * through a DataTable. GetNewStyle calls GetCleanStyle to compare lengths before it puts
 * separators back.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;
using System.Data;
using System.Security.Cryptography;

namespace TALVITOR.Utility
{
    public partial class StringHelper
    {

        /// <summary>
        /// Counts bytes under Encoding.Default rather than chars, so under a double-byte code page
        /// "ab中" measures 4, not 3. GetFixLenString and PadString size everything with this
        /// measure. A null str throws ArgumentNullException from GetBytes.
        /// </summary>
        public static int Len(string str)
        {
            return System.Text.Encoding.Default.GetBytes(str).Length;
        }

        /// <summary>
        /// Pads on the right with spaces and never truncates, because it passes false for both
        /// cutOverString and paddingLeft.
        /// </summary>
        public static string GetFixLenString(object Str, int length)
        {
            return GetFixLenString(Str, length, false, false);
        }

        /// <summary>
        /// 获取固定长度字符串
        /// </summary>
        /// <param name="Str">要格式化的字符串</param>
        /// <param name="length">字符串长度</param>
        /// <param name="cutOverString">是否截取超长字符串</param>
        /// <param name="paddingLeft">是否左补空格</param>
        /// <returns></returns>
        public static string GetFixLenString(object Str, int length, bool cutOverString, bool paddingLeft)
        {
            string result = TypeConvert.ToString(Str);
            // The width is in bytes via Len, so for length 6 and "abc" paddingLength is 3 and the
            // result is "abc   " (or "   abc" with paddingLeft).
            int paddingLength = length - Len(result);//需要填充的长度
            if (paddingLength > 0)
            {
                return PadString(result, length, ' ', paddingLeft);
            }
            // Reached when the text already fills or exceeds length. Without cutOverString it is
            // returned as is, even when it is longer.
            if (!cutOverString)
            {
                return result;
            }

            //截取字符串长度   
            StringBuilder sb = new StringBuilder();
            // CurrentLength is the running byte width, and a character is kept only while the
            // total stays within length, so a two-byte character that would straddle the limit is
            // dropped whole. Example: length 5 and "ab中文" give widths 1, 2, 4, 6, so the loop
            // stops at 文 and keeps "ab中".
            int CurrentLength = 0;
            for (int i = 0; i < result.Length; i++)
            {
                string tempData = result.Substring(i, 1);
                CurrentLength += Len(tempData);
                if (CurrentLength > length)
                {
                    break;
                }
                sb.Append(tempData);
            }
            // The cut text is padded on the right with '.' up to the byte width, so "ab中" (4
            // bytes) becomes "ab中."; paddingLeft is not used on this path. When nothing was
            // dropped the width already equals length and no dot is added.
            return PadString(sb.ToString(), length, '.', false);
        }

        /// <summary>
        /// 对字符串进行左补全或者右补全
        /// </summary>
        /// <param name="Str">要格式化的字符串</param>
        /// <param name="totalWidth">总宽度</param>
        /// <param name="paddingChar">要填充的类型</param>
        /// <param name="paddingLeft">是否左补全</param>
        /// <returns></returns>
        public static string PadString(string Str, int totalWidth, char paddingChar, bool paddingLeft)
        {
            // paddingCount is a byte difference from Len, and one paddingChar is added per missing
            // byte. Text that is already as wide or wider is returned untouched. Example:
            // totalWidth 5 and "ab" give three fill characters.
            int paddingCount = totalWidth - Len(Str);
            string leftStr;
            if (paddingCount > 0)
            {
                leftStr = string.Empty.PadRight(paddingCount, paddingChar);
            }
            else
            {
                return Str;
            }
            if (paddingLeft)
            {
                return leftStr + Str;
            }
            else
            {
                return Str + leftStr;
            }
        }

        /// <summary>
        /// 是否是座机号
        /// </summary>
        /// <param name="inputData"></param>
        /// <returns></returns>
        public static bool IsPhone(string inputData)
        {
            // An optional group of "0" or "+" plus 2–3 digits and a dash, inside an optional 3–4
            // digit group that starts with 0 and ends with a dash, then a 7–8 digit number, then
            // an optional dash and an extension of 3 or more digits. For example "010-1234567-123"
            // matches and "12345" does not.
            Regex RegexPhone = new Regex("^(([0\\+]\\d{2,3}-)?(0\\d{2,3})-)?(\\d{7,8})(-(\\d{3,}))?$");
            Match m = RegexPhone.Match(inputData);
            return m.Success;
        }

        /// <summary>
        /// 是否是手机号
        /// </summary>
        /// <param name="inputData"></param>
        /// <returns></returns>
        public static bool IsMobilePhone(string inputData)
        {
            Regex RegexMobile;
            // The length check rejects anything other than 11 characters before the regex runs.
            // The pattern then needs 13, 15 or 18 followed by one digit and eight more digits.
            if (inputData.Length != 11)
            {
                return false;
            }
            RegexMobile = new Regex("^(((13[0-9]{1})|(15[0-9]{1})|(186)|(18[0-9]{1}))+\\d{8})$"); ///手机的正则表达式
            Match m = RegexMobile.Match(inputData);
            return m.Success;
        }

        /// <summary>
        /// 判断是否是数字
        /// </summary>
        /// <param name="inputData"></param>
        /// <returns></returns>
        public static bool IsInterger(string inputData)
        {
            // The * quantifier lets the empty string match, so "" returns true. Signs, spaces and
            // decimal points make the result false.
            Regex reg1 = new Regex("^[0-9]*$");
            Match m = reg1.Match(inputData);
            return m.Success;
        }

        /// <summary>
        /// 判断是否是整形并且有正负符号
        /// </summary>
        /// <param name="inputData"></param>
        /// <returns></returns>
        public static bool IsIntergerSign(string inputData)
        {
            // At most nine digits keep any match within int range. One optional leading + or - is
            // allowed, so "-123456789" matches and "1234567890" does not.
            Regex IntegerString = new Regex("^[+-]?[0-9]{1,9}$");

            Match m = IntegerString.Match(inputData);
            return m.Success;
        }

        /// <summary>
        /// 判断是否是浮点类型
        /// </summary>
        /// <param name="inputData"></param>
        /// <returns></returns>
        public static bool IsDecimal(string inputData)
        {
            // One to nine integer digits with an optional point and one or two decimals: "12.5"
            // and "12" match, while "12.345", ".5" and "-1" do not.
            Regex DecimalString = new Regex(@"^[0-9]{1,9}(\.[0-9]{1,2})?$");
            Match m = DecimalString.Match(inputData);
            return m.Success;
        }

        /// <summary>
        /// 是否是有符号的浮点数
        /// </summary>
        /// <param name="inputData"></param>
        /// <returns></returns>
        public static bool IsDecimalSign(string inputData)
        {
            // Same shape as IsDecimal with one optional leading sign, so "-12.50" matches.
            Regex DecimalString = new Regex(@"^[+-]?[0-9]{1,9}(\.[0-9]{1,2})?$");
            Match m = DecimalString.Match(inputData);
            return m.Success;
        }

        /// <summary>
        /// 判断是否是车牌号
        /// </summary>
        /// <param name="vehicleNumber"></param>
        /// <returns></returns>
        public static bool IsVehicleNumber(string vehicleNumber)
        {//例子:湘A12345  
            bool result;
            string regex = @"^[\u4E00-\u9FA5][\da-zA-Z]{6}$";
            if (vehicleNumber.Length != 7)
            {
                result = false;
            }
            else
            {
                result = Regex.IsMatch(vehicleNumber, regex);
            }
            return result;
        }

        /// <summary>
        /// 包含中文字符
        /// </summary>
        /// <param name="inputData"></param>
        /// <returns></returns>
        public static bool HasCHZN(string inputData)
        {
            Regex RegCHZN = new Regex("[\u4E00-\u9FA5]");
            Match m = RegCHZN.Match(inputData);
            return m.Success;
        }

        /// <summary>
        /// 是否是有效的邮箱格式
        /// </summary>
        /// <param name="inputData"></param>
        /// <returns></returns>
        public static bool IsEmail(string inputData)
        {
            // Succeeds for any text that contains an "@" anywhere; nothing else about the text is
            // tested.
            Regex RegCHZN = new Regex(@"@");
            Match m = RegCHZN.Match(inputData);
            return m.Success;
        }

        /// <summary>
        /// 判断身份证是否合法
        /// </summary>
        /// <param name="inputData"></param>
        /// <returns></returns>
        public static bool IsIDNo(string inputData)
        {
            int len = inputData.Length;
            Regex regex;
            Match m;

            // An 18-character value must be 17 digits plus a digit or an uppercase X. Any other
            // length must be exactly 15 digits, so a 16-character input always fails.
            if (len == 18)
            {
                regex = new Regex(@"^(\d{17})([0-9]|X)$");
            }
            else
            {
                regex = new Regex(@"^(\d{6})(\d{2})(\d{2})(\d{2})(\d{3})$");
            }
            m = regex.Match(inputData);

            if (!m.Success)
            {
                return false;
            }

            try
            {
                // The date is taken from the characters after the first six: yyyy-MM-dd in the
                // 18-character form and yy-MM-dd in the 15-character form. When DateTime.Parse
                // throws on an impossible date such as month 13, the whole check returns false.
                if (len == 18)
                {
                    DateTime.Parse(inputData.Substring(6, 4) + "-" + inputData.Substring(10, 2) + "-" + inputData.Substring(12, 2));
                }
                else
                {
                    DateTime.Parse(inputData.Substring(6, 2) + "-" + inputData.Substring(8, 2) + "-" + inputData.Substring(10, 2));
                }
            }
            catch
            {
                return false;
            }

            // Only the indices assigned below are non-null, and the first two digits of the input
            // must equal one of them.
            string[] aiCity = new string[92];
            aiCity[11] = "11";
            aiCity[12] = "12";
            aiCity[13] = "13";
            aiCity[14] = "14";
            aiCity[15] = "15";
            aiCity[21] = "21";
            aiCity[22] = "22";
            aiCity[23] = "23";
            aiCity[31] = "31";
            aiCity[32] = "32";
            aiCity[33] = "33";
            aiCity[34] = "34";
            aiCity[35] = "35";
            aiCity[36] = "36";
            aiCity[37] = "37";
            aiCity[41] = "41";
            aiCity[42] = "42";
            aiCity[43] = "43";
            aiCity[44] = "44";
            aiCity[45] = "45";
            aiCity[46] = "46";
            aiCity[50] = "50";
            aiCity[51] = "51";
            aiCity[52] = "52";
            aiCity[53] = "53";
            aiCity[54] = "54";
            aiCity[61] = "61";
            aiCity[62] = "62";
            aiCity[63] = "63";
            aiCity[64] = "64";
            aiCity[65] = "65";
            aiCity[71] = "71";
            aiCity[81] = "81";
            aiCity[82] = "82";
            aiCity[91] = "91";
            // The regex has already made the first two characters digits, so int.Parse cannot fail
            // here and i lies in 0–99. Values 92–99 fall outside the 92-slot array and are
            // rejected before indexing.
            int i = int.Parse(inputData.Substring(0, 2));

            if (i >= aiCity.Length)
            {
                return false;
            }
            if (aiCity[i] != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 判断是否是合法的日期格式
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool IsDateTime(string str)
        {
            bool rv;
            try
            {
                // Null and empty text return false without parsing. Any other text counts as a
                // date when DateTime.Parse accepts it under the current culture.
                if (!string.IsNullOrEmpty(str))
                {
                    DateTime.Parse(str);
                    rv = true;
                }
                else
                {
                    rv = false;
                }
            }
            catch
            {
                rv = false;
            }
            return rv;
        }

        /// <summary>
        /// 半角转全角
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string ToSBC(string input)
        {
            // A space becomes U+3000 (12288), and every other code below 127 is shifted up by
            // 65248 into the full-width block, so 'A' (65) becomes 65313. Codes from 127 upward
            // are unchanged.
            char[] arr = input.ToCharArray();
            for (int i = 0; i < arr.Length; i++)
            {
                if (arr[i] == ' ')
                    arr[i] = (char)(12288);
                else if (arr[i] < 127)
                    arr[i] = (char)(arr[i] + 65248);
            }
            return new string(arr);
        }

        /// <summary>
        /// 全角转半角
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string ToDBC(string input)
        {
            // Inverse of ToSBC: U+3000 becomes a plain space, and codes 65281–65374 move down by
            // 65248, so 65313 goes back to 'A'. All other characters are unchanged.
            char[] arr = input.ToCharArray();
            for (int i = 0; i < arr.Length; i++)
            {
                if (arr[i] == 12288)
                {
                    arr[i] = (char)(32);
                    continue;
                }
                if (arr[i] > 65280 && arr[i] < 65375)
                    arr[i] = (char)(arr[i] - 65248);
            }
            return new string(arr);
        }

        /// <summary>
        /// 解析二层嵌套的sql语句
        /// </summary>
        /// <param name="formula"></param>
        /// <param name="htVariants"></param>
        /// <param name="Validate"></param>
        /// <returns></returns>
        public static string ResolveSqlFormula(string formula, Hashtable htVariants, bool Validate)
        {
            // Replaces each [name] with its value from htVariants, keeps the '[' and puts
            // CommonDefine.c_strBackSlashChar where the ']' was. Example: "[a]+[b]" with a→x and
            // b→y, writing B for that constant, becomes "[x" + B + "+[y" + B. With Validate set,
            // the brackets and the formula are also checked.
            int len = formula.Length;
            int i;
            int leftQuote = 0;
            int leftBracket = 0;
            char c;
            int curLeftPos = -1;
            int curRightPos = -1;
            string str;
            string src;
            string variant;
            string result;

            System.Data.DataTable dt = null;
            System.Data.DataColumn column = null;

            if (len == 0)
            {
                return string.Empty;
            }

            // Validation only counts ( against ) and [ against ]. Both totals must end at zero,
            // and a surplus of openers or closers throws with the matching message key. Order is
            // not checked, so ")(" passes this stage.
            if (Validate)
            {
                for (i = 0; i < len; i++)
                {
                    c = formula[i];
                    if (c == '(')
                    {
                        leftQuote++;
                    }
                    else if (c == ')')
                    {
                        leftQuote--;
                    }
                    else if (c == '[')
                    {
                        leftBracket++;
                    }
                    else if (c == ']')
                    {
                        leftBracket--;
                    }
                }

                if (leftQuote > 0)
                {
                    throw new Exception("&KN_YuanYinBuMuFanJingNeiKuoHaoKongGe&");
                }
                else if (leftQuote < 0)
                {
                    throw new Exception("&KN_YvanYinBuMuFanJingNeiYouKuoHao&");
                }

                if (leftBracket > 0)
                {
                    throw new Exception("&KN_YuanYinBuMuFanJingNeiKuoHaoKongGe&");
                }
                else if (leftBracket < 0)
                {
                    throw new Exception("&KN_YvanYinBuMuFanJingNeiYouKuoHao&");
                }

                // The table exists only so that adding columns runs the checks: each name becomes
                // an Int32 column, and the whole formula is then added as an expression column
                // that DataColumn parses against them. The table is not returned.
                dt = new System.Data.DataTable();
            }

            src = formula;
            curLeftPos = src.IndexOf('[');
            if (curLeftPos == -1)
            {
                if (Validate)
                {
                    // Without brackets there is nothing to replace, and the formula is returned
                    // unchanged. When validating, it is first parsed as an expression with no
                    // variable columns.
                    column = new DataColumn(CommonDefine.c_strTableSheetFieldName, typeof(System.Int32), formula);
                    dt.Columns.Add(column);
                }
                return formula;
            }

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // The text up to and including the first '[' is copied as is.
            sb.Append(src.Substring(0, curLeftPos + 1));

            while (curLeftPos != -1)
            {
                // src is always trimmed to the text after the previous ']', so IndexOf finds the
                // ']' that closes the current name. If no ']' remains, the whole rest of src, '['
                // included, becomes the name and the loop ends.
                curRightPos = src.IndexOf(']');
                str = curRightPos > 0 ? src.Substring(curLeftPos + 1, curRightPos - curLeftPos - 1) : src;
                variant = str;

                // Variable columns must exist before the expression column is added, because the
                // expression refers to them. Contains keeps a repeated name from being added
                // twice.
                if (Validate && !dt.Columns.Contains(variant))
                {
                    column = new DataColumn(variant, typeof(Int32));
                    dt.Columns.Add(column);
                }

                // A known name is replaced by its value's ToString(). An unknown name throws when
                // validating and otherwise stays as its own text.
                if (htVariants.Contains(variant))
                {
                    variant = htVariants[variant].ToString();
                }
                else if (Validate)
                {
                    throw new Exception(CommonDefine.c_strSheetFiledError + variant + CommonDefine.c_strSingleQuote);
                }

                sb.Append(variant);
                sb.Append(CommonDefine.c_strBackSlashChar);
                // The text after ']' up to and including the next '[' is copied. When no '['
                // follows, the rest is copied and the loop ends.
                src = curRightPos >= 0 ? src.Substring(curRightPos + 1) : string.Empty;
                curLeftPos = src.IndexOf('[');
                if (curLeftPos != -1)
                {
                    sb.Append(src.Substring(0, curLeftPos + 1));
                }
                else
                {
                    sb.Append(src);
                }
            }

            if (Validate)
            {
                // Adding the expression column last is the step that makes DataColumn parse the
                // full formula, so a formula it cannot parse surfaces as an exception from Add.
                column = new DataColumn(CommonDefine.c_strTableSheetFieldName, typeof(System.Int32), formula);
                dt.Columns.Add(column);
            }

            result = sb.ToString();

            return result;
        }

        /// <summary>
        /// 解析sql语句
        /// </summary>
        /// <param name="formula"></param>
        /// <param name="htValues"></param>
        /// <returns></returns>
        public static string ResolveSqlFormulaByValue(string formula, Hashtable htValues)
        {
            // Same walk as ResolveSqlFormula but without validation, and brackets are dropped.
            // Known names become their bare value, and unknown names are wrapped as
            // CommonDefine.c_strSlashChar + name + CommonDefine.c_strBackSlashChar. Example:
            // "[a]+[b]" with only a→1 gives "1+" followed by the wrapped b.
            int len = formula.Length;
            int curLeftPos = -1;
            int curRightPos = -1;
            string str;
            string src;
            string variant;

            if (len == 0)
            {
                return string.Empty;
            }

            src = formula;
            curLeftPos = src.IndexOf('[');
            if (curLeftPos == -1)
            {
                return formula;
            }

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // Unlike ResolveSqlFormula, the copied text stops before the '[', so no bracket
            // survives in the result.
            sb.Append(src.Substring(0, curLeftPos));
            while (curLeftPos != -1)
            {
                curRightPos = src.IndexOf(']');
                str = curRightPos > 0 ? src.Substring(curLeftPos + 1, curRightPos - curLeftPos - 1) : src;
                variant = str;

                if (htValues.Contains(variant))
                {
                    variant = htValues[variant].ToString();
                    sb.Append(variant);
                }
                else
                {
                    sb.Append(CommonDefine.c_strSlashChar);
                    sb.Append(variant);
                    sb.Append(CommonDefine.c_strBackSlashChar);
                }

                src = curRightPos >= 0 ? src.Substring(curRightPos + 1) : string.Empty;
                curLeftPos = src.IndexOf('[');
                if (curLeftPos != -1)
                {
                    sb.Append(src.Substring(0, curLeftPos));
                }
                else
                {
                    sb.Append(src);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 反转字符串
        /// </summary>
        /// <param name="originalStr"></param>
        /// <returns></returns>
        public static string Reverse(string originalStr)
        {
            // Reverses the UTF-16 code units, so "abc" becomes "cba".
            char[] rebuilt = originalStr.ToCharArray(); Array.Reverse(rebuilt);
            return new string(rebuilt);
        }

        /// <summary>
        /// 获取下拉菜单编码
        /// </summary>
        /// <param name="comboString"></param>
        /// <returns></returns>
        public static string GetCodeFromComboString(string comboString)
        {
            // Returns the characters between index 1 and the first
            // CommonDefine.c_strBackSlashChar, skipping the first character; with the marker at
            // index 5, characters 1–4 come back. No marker, or a marker at index 0, gives "".
            int length = comboString.IndexOf(CommonDefine.c_strBackSlashChar);
            if (length > 0)
            {
                return comboString.Substring(1, length - 1);
            }

            return "";
        }

        /// <summary>
        /// 按分隔符解析字符串成List
        /// </summary>
        /// <param name="str"></param>
        /// <param name="speater"></param>
        /// <param name="toLower">转小写</param>
        /// <returns></returns>
        public static List<string> GetStrArray(string str, char speater, bool toLower)
        {
            // Empty pieces from adjacent or trailing separators are dropped, so "a,,B," split on
            // ',' with toLower gives ["a", "b"].
            List<string> arr = new List<string>();

            string[] s = str.Split(speater);
            foreach (string temp in s)
            {
                if (!string.IsNullOrEmpty(temp) && temp != speater.ToString())
                {
                    string strTemp = temp;
                    if (toLower)
                    {
                        strTemp = temp.ToLower();
                    }
                    arr.Add(strTemp);
                }
            }
            return arr;
        }

        /// <summary>
        /// Splits on ',' and keeps empty entries, so "a,,b" gives three elements and "" gives one
        /// empty element.
        /// </summary>
        public static string[] GetStrArray(string str)
        {
            return str.Split(new char[] { ',' });
        }

        /// <summary>
        /// 根据分隔符把列表转换成字符串
        /// </summary>
        /// <param name="list"></param>
        /// <param name="speater"></param>
        /// <returns></returns>
        public static string GetArrayStr(List<string> list, string speater)
        {
            // The separator goes only between items. An empty list gives "", and a single item
            // comes back with no separator.
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < list.Count; i++)
            {
                if (i == list.Count - 1)
                {
                    sb.Append(list[i]);
                }
                else
                {
                    sb.Append(list[i]);
                    sb.Append(speater);
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// 删除最后结尾的一个逗号  
        /// </summary>
        public static string DelLastComma(string str)
        {
            // Cuts at the last CommonDefine.c_strCommaChar and drops it along with everything
            // after it. With no comma, LastIndexOf returns -1 and Substring throws
            // ArgumentOutOfRangeException.
            return str.Substring(0, str.LastIndexOf(CommonDefine.c_strCommaChar));
        }

        /// <summary>
        /// 删除最后结尾的指定字符
        /// </summary>
        public static string DelLastChar(string str, string strchar)
        {
            // Works like DelLastComma for any text: the last occurrence of strchar and everything
            // after it are removed. If strchar is absent, Substring throws.
            return str.Substring(0, str.LastIndexOf(strchar));
        }

        /// <summary>
        /// 根据分隔符返回List<string>
        /// </summary>
        /// <param name="o_str"></param>
        /// <param name="sepeater"></param>
        /// <returns></returns>
        public static List<string> GetSubStringList(string o_str, char sepeater)
        {
            // Same filtering as GetStrArray(string, char, bool), without lower-casing.
            List<string> reV = new List<string>();
            string[] str = o_str.Split(sepeater);
            foreach (string temp in str)
            {
                if (!string.IsNullOrEmpty(temp) && temp != sepeater.ToString())
                {
                    reV.Add(temp);
                }
            }
            return reV;
        }

        /// <summary>
        /// 截取字符串成固定长度
        /// </summary>
        /// <param name="str"></param>
        /// <param name="len"></param>
        /// <returns></returns>
        public static string GetSubString(string str, int len)
        {
            string reV;
            // Cuts by char count, not by the byte width that Len uses. Shorter text comes back
            // unchanged.
            if (str.Length > len)
            {
                reV = str.Substring(0, len);
            }
            else
            {
                reV = str;
            }
            return reV;
        }

        /// <summary>
        /// 去除样式列表中的分隔符
        /// </summary>
        /// <param name="StrList"></param>
        /// <param name="SplitString"></param>
        /// <returns></returns>
        public static string GetCleanStyle(string StrList, string SplitString)
        {
            string result;
            // Null gives "". Otherwise every occurrence of SplitString is removed, so "ab|cd" with
            // "|" gives "abcd".
            if (StrList == null)
            {
                result = "";
            }
            else
            {
                result = StrList.Replace(SplitString, "");
            }
            return result;
        }

        /// <summary>
        /// 获取新的样式列表
        /// </summary>
        /// <param name="StrList"></param>
        /// <param name="NewStyle"></param>
        /// <param name="SplitString"></param>
        /// <param name="Error"></param>
        /// <returns></returns>
        public static string GetNewStyle(string StrList, string NewStyle, string SplitString, out string Error)
        {
            string result;
            if (StrList == null)
            {
                result = "";
                Error = "原样式为空";
            }
            else if (StrList.Length != GetCleanStyle(NewStyle, SplitString).Length)
            {
                result = "";
                Error = "样式长度不一致";
            }
            else
            {
                string style = "";
                // Each step compares a single character of NewStyle to SplitString, so only a
                // one-character SplitString can ever match.
                for (int i = 0; i < NewStyle.Length; i++)
                {
                    if (NewStyle.Substring(i, 1) == SplitString)
                    {
                        style = style + CommonDefine.c_strCommaChar + i;
                    }
                }
                if (style != "")
                {
                    style = style.Substring(1);
                    // The positions are joined with CommonDefine.c_strCommaChar but split on ',',
                    // so the two must agree for Convert.ToInt32 to read them.
                    string[] positions = style.Split(new char[]
                    {
                        ','
                    });
                    // The positions are NewStyle indices that already count earlier separators, so
                    // inserting in ascending order puts each separator exactly where it was.
                    // Example: StrList "abcd" with NewStyle "x|y|zw" gives positions 1 and 3, so
                    // "a|bcd" and then "a|b|cd".
                    for (int i = 0; i < positions.Length; i++)
                    {
                        string position = positions[i];
                        StrList = StrList.Insert(Convert.ToInt32(position), SplitString);
                    }
                }
                result = StrList;
                Error = "";
            }
            return result;
        }

        /// <summary>
        /// 根据非数字来截取字符
        /// </summary>
        /// <param name="originText"></param>
        /// <param name="leftToRight">是否是从左到右滴，false为从右到左查找</param>
        /// <returns></returns>
        public static string GetNumberString(string originText, bool leftToRight)
        {
            // Returns the run of characters with codes 48–58 at the start of the text
            // (leftToRight) or at its end. "123abc" gives "123" forwards, and "abc123" gives "123"
            // backwards.
            char[] originTextArray = originText.ToCharArray();
            int index = 0;
            int charNumber;
            if (leftToRight)
            {
                // Starting index at the full length makes an all-numeric text come back whole when
                // the loop never breaks.
                index = originTextArray.Length;
                for (int i = 0; i < originTextArray.Length; i++)
                {
                    charNumber = originTextArray[i];
                    if (charNumber < 48 || charNumber > 58)
                    {
                        index = i;
                        break;
                    }
                }
                return originText.Substring(0, index);
            }
            else
            {
                // index stays 0 when no character breaks the run, so Substring(0) returns the
                // whole text.
                for (int i = originTextArray.Length - 1; i >= 0; i--)
                {
                    charNumber = originTextArray[i];
                    if (charNumber < 48 || charNumber > 58)
                    {
                        index = i + 1;
                        break;
                    }
                }
            }
            return originText.Substring(index);
        }

        /// <summary>
        /// 对当前窗体设置显示语言
        /// </summary>
        /// <param name="lang"></param>
        /// <param name="form"></param>
        /// <param name="formType"></param>
        public static void SetSystemLang(string lang, Form form, Type formType)
        {
            ComponentResourceManager res = null;
            // The culture is set first because ApplyResources looks up resources for the current
            // UI culture. The change applies only to the calling thread, and an unknown culture
            // name throws.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(lang);

            if (form != null)
            {
                // "$this" applies only the resources stored for the form itself, so its child
                // controls are not updated by this call. Without a form, only the thread culture
                // changes.
                res = new ComponentResourceManager(formType);
                res.ApplyResources(form, "$this");
            }
        }

        /// <summary>
        /// 生成64位的唯一Id
        /// </summary>
        /// <returns></returns>
        public static string GenerateStringID()
        {
            // Multiplies (byte + 1) over all 16 GUID bytes, and in the default unchecked context
            // the product wraps modulo 2^64. The current tick count is then subtracted, and the
            // signed result is formatted as decimal text, so it can be negative.
            long current = 1;
            #region Random Generator

            Guid g = Guid.NewGuid();
            byte[] b = g.ToByteArray();
            for (int i = 0; i < b.Length; ++i)
            {
                byte other = b[i];
                current = current * (other + 1);
            }

            #endregion

            return string.Format("{0}", current - DateTime.Now.Ticks);
        }

        /// <summary>
        /// 获取数字ID
        /// </summary>
        /// <returns></returns>
        public static long GenerateNumberID()
        {
            // Reads the first 8 of the GUID's 16 bytes as an Int64, so the value can be negative.
            Guid guid = Guid.NewGuid();
            byte[] bytes = guid.ToByteArray();
            return BitConverter.ToInt64(bytes, 0);
        }

        /// <summary>
        /// 获得随机码
        /// </summary>
        /// <returns></returns>
        public static string GetRandomCode(uint len)
        {
            // Forwards to the GetRandomCode(uint, bool) overload with false as the second
            // argument.
            return (GetRandomCode(len, false));
        }

        /// <summary>
        /// One static value shared by every caller of this class. SetDEncryptKey replaces it, and
        /// GetDEncryptKey returns whatever was set last.
        /// </summary>
        private static string dEncryptKey = string.Empty;

        public static string GetDEncryptKey()
        {
            return dEncryptKey;
        }

        public static void SetDEncryptKey(string v)
        {
            dEncryptKey = v;
        }

        /// <summary>
        /// 获取异常信息
        /// </summary>
        /// <param name="Message"></param>
        /// <returns></returns>
        public static string GetSoapExceptionInfo(string Message)
        {
            // '.' stops at a line break, and the greedy ".*:" reaches the last colon on a line
            // that is followed by whitespace, so "A: B: text" yields "text". With no match, the
            // message comes back unchanged.
            MatchCollection arrayMatches = Regex.Matches(Message, @":.*:\s+(.*)");// \s  匹配任何空白字符，包括空格、制表符、换页符等等。等价于[ \f\n\r\t\v]。
            if (arrayMatches.Count < 1)
            {
                return Message;
            }

            string result = arrayMatches[0].Groups[1].Value;
            // If that capture is empty, for example when the line ends right after the whitespace,
            // a narrower pattern anchored at "Exception:" is tried. If that also fails, the
            // original message is returned.
            if (result.Length != 0)
            {
                return result;
            }

            arrayMatches = Regex.Matches(Message, @"Exception:.*:\s+(.*)");// \s  匹配任何空白字符，包括空格、制表符、换页符等等。等价于[ \f\n\r\t\v]。
            if (arrayMatches.Count > 0)
            {
                return arrayMatches[0].Groups[1].Value;
            }

            return Message;
        }

        /// <summary>
        /// 修复转换为html不标准的内容
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string RepairTextToHtml(string text)
        {
            // Both the "{br /}" form and the "</br>" form become "<br/>", so "a{br /}b</br>" gives
            // "a<br/>b<br/>".
            text = text.Replace("{br /}", "<br/>");
            text = text.Replace("</br>", "<br/>");
            return text;
        }
        /// <summary>
        /// 修复转换为数据库sql语句能执行的内容
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string RepairTextToSql(string text)
        {
            // Every CommonDefine.c_strSingleQuote is replaced in a single pass, so the inserted
            // text is not scanned again. Null text throws NullReferenceException.
            text = text.Replace(CommonDefine.c_strSingleQuote, CommonDefine.c_strTwoSingleQuote);
            return text;
        }
    }
}
