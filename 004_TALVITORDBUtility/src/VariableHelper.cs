/*
 * Turns placeholder tokens in text into values taken from the static login session
 * (LoginInformation) and from PubConstant's settings cache and app settings. It also translates
 * names, packs connection parameters, wraps encryption with a stored key, and reads or writes an
 * INI file. GetVariableValue is the entry point for text. Text without '%' goes through repeated
 * passes of ReplaceSingleVariableValue, each replacing one known @token@; text with '%' is cut
 * into '@name!' segments that GetSingleVariableValue resolves one at a time. The class keeps no
 * state of its own, so every result reflects the session and settings at the moment of the call.
 */
using System;
using System.Text;

namespace TALVITOR.DBUtility
{
    /**/
    /// <summary>
    /// 提供系统中变量的获取，增加是以$开头的变量，同时变量有@**@格式的
    /// </summary>
    public class VariableHelper
    {
        /**/
        /// <summary>
        /// 获取变量的当前值，包括内置变量以及环境变量，字符串里有@@格式的变量则用此方法处理，单个变量用GetSingleVariable
        /// </summary>
        /// <param name="VariableName"></param>
        /// <returns></returns>
        public static string GetVariableValue(string VariableName)
        {
            // Without '%' the text goes through repeated whole-token replacement; with '%' it is
            // parsed below as '@name!' segments instead.
            if (VariableName.IndexOf("%") == -1)
            {
                int nPos = VariableName.IndexOf('@');
                while (nPos != -1)
                {
                    string originText = VariableName;
                    // Each pass replaces every occurrence of just one token, the first one that
                    // matches in ReplaceSingleVariableValue's chain. So "@LoginDate@ @WHCode@"
                    // takes two passes, and the loop then ends because no '@' is left.
                    VariableName = ReplaceSingleVariableValue(VariableName);
                    nPos = VariableName.IndexOf('@');
                    // A pass that changes nothing means the remaining '@' belongs to a token the
                    // chain does not know, such as "@QueryDate@", which only
                    // GetSingleVariableValue handles. Stopping here ends the loop and returns the
                    // text with that token still in place.
                    if (nPos != -1 && VariableName.Equals(originText))
                    {
                        break;
                    }
                }
                return VariableName;
            }
            else
            {
                int nPos = VariableName.IndexOf('@');
                if (nPos == -1)
                {
                    // Text with '%' but no '@' has nothing to resolve and comes back unchanged.
                    return VariableName;
                }
                System.Text.StringBuilder buffer = new System.Text.StringBuilder();
                // Text before the first '@' is copied as is.
                buffer.Append(VariableName.Substring(0, nPos));
                while (nPos != -1)
                {
                    // '!' is searched from the @ onward, so each segment
                    // runs from an @ to the next '!'. If there is no '!', the whole remainder
                    // becomes the name.
                    int nPos1 = VariableName.IndexOf('!', nPos);
                    // The name excludes both the '@' and the '!', so "@Rate!" looks up "Rate". The
                    // switch in GetSingleVariableValue matches only if the segment carries its own
                    // '@' delimiters; otherwise only the settings cache can resolve it.
                    string varName = nPos1 > 0 ? VariableName.Substring(nPos + 1, nPos1 - nPos - 1) : VariableName;
                    string varValue = GetSingleVariableValue(varName);
                    // An unchanged value means no lookup succeeded, and the name is then written
                    // as "$name%". With no Foo setting, "%a@Foo!b" becomes "%a$Foo%b"; with a Foo
                    // setting of 7 it becomes "%a7b".
                    if (varName == varValue)
                    {
                        buffer.Append(@"$" + varName + "%");
                    }
                    else
                    {
                        buffer.Append(varValue);
                    }
                    // Without a '!' the rest was used up as the name, so the remainder is emptied
                    // and the loop ends after this iteration.
                    VariableName = nPos1 >= 0 ? VariableName.Substring(nPos1 + 1) : string.Empty;
                    nPos = VariableName.IndexOf('@');
                    if (nPos != -1)
                    {
                        // Literal text between this '!' and the next '@' is copied before the next
                        // segment is read.
                        buffer.Append(VariableName.Substring(0, nPos));
                    }
                }
                // Whatever follows the last segment closes the result; this is nothing when the
                // remainder was emptied.
                buffer.Append(VariableName);
                return buffer.ToString();
            }
        }
        //替换单个变量名
        private static string ReplaceSingleVariableValue(object originText)
        {
            // Branches are tried in order and the first token found wins. All of its occurrences
            // are replaced through String.Replace and the method returns, leaving any other tokens
            // for the caller's next pass.
            if (originText.ToString().IndexOf(@"@LoginDate@") != -1)
            {
                return originText.ToString().Replace(@"@LoginDate@", LoginInformation.LoginDate.ToString(@"yyyy-MM-dd"));
            }
            else if (originText.ToString().IndexOf(@"@LoginUserId@") != -1)
            {
                return originText.ToString().Replace(@"@LoginUserId@", LoginInformation.LoginUserId.ToString());
            }
            else if (originText.ToString().IndexOf(@"@LoginUserCode@") != -1)
            {
                return originText.ToString().Replace(@"@LoginUserCode@", LoginInformation.LoginUserCode);
            }
            else if (originText.ToString().IndexOf(@"@LoginUserShowName@") != -1)
            {
                return originText.ToString().Replace(@"@LoginUserShowName@", LoginInformation.LoginUserShowName);
            }
            else if (originText.ToString().IndexOf(@"@POSBA@") != -1)
            {
                // These two tokens take the raw app setting of the same name.
                return originText.ToString().Replace(@"@POSBA@", PubConstant.GetAppSetting(@"POSBA"));
            }
            else if (originText.ToString().IndexOf(@"@POSCA@") != -1)
            {
                return originText.ToString().Replace(@"@POSCA@", PubConstant.GetAppSetting(@"POSCA"));
            }
            else if (originText.ToString().IndexOf(@"@LoginCompanyCode@") != -1)
            {
                return originText.ToString().Replace(@"@LoginCompanyCode@", LoginInformation.CompanyCode);
            }
            else if (originText.ToString().IndexOf(@"@WHCode@") != -1)
            {
                return originText.ToString().Replace(@"@WHCode@", PubConstant.WhCodeOfPOS);
            }
            else if (originText.ToString().IndexOf(@"@DeptCode@") != -1)
            {
                // An empty department code becomes "*"; the person code behind @POSCode@ is
                // handled the same way.
                return originText.ToString().Replace(@"@DeptCode@", LoginInformation.DeptCode.Length == 0 ? "*" : LoginInformation.DeptCode);
            }
            else if (originText.ToString().IndexOf(@"@POSCode@") != -1)
            {
                return originText.ToString().Replace(@"@POSCode@", LoginInformation.PersonCode.Length == 0 ? "*" : LoginInformation.PersonCode);
            }
            else if (originText.ToString().IndexOf(@"@LAccMonth@") != -1)
            {
                // The period's text is read as four year digits followed by two month digits, so
                // 202403 gives "03" here and "2024" for @LAccPeriod@. With fewer than six digits,
                // Substring throws.
                return originText.ToString().Replace(@"@LAccMonth@", LoginInformation.AccPeriod.ToString().Substring(4, 2));
            }
            else if (originText.ToString().IndexOf(@"@LAccPeriod@") != -1)
            {
                return originText.ToString().Replace(@"@LAccPeriod@", LoginInformation.AccPeriod.ToString().Substring(0, 4));
            }
            else if (originText.ToString().IndexOf(@"@LoginAccPeriod@") != -1)
            {
                return originText.ToString().Replace(@"@LoginAccPeriod@", LoginInformation.AccPeriod.ToString());
            }
            else if (originText.ToString().IndexOf(@"AP@") != -1)
            {
                // Any text containing "AP@" enters this branch. The POSAP setting is expected to
                // hold three comma-separated values, so "1,2,3" gives @POSBAAP@=1, @POSAP@=2 and
                // @POSCAAP@=3; any other count falls back to three zeros.
                string[] paras = PubConstant.GetAppSetting(@"POSAP").Split(',');
                if (paras.Length != 3)
                {
                    paras = new string[3];
                    paras[0] = "0";
                    paras[1] = "0";
                    paras[2] = "0";
                }
                if (originText.ToString().IndexOf(@"@POSBAAP@") != -1)
                {
                    return originText.ToString().Replace(@"@POSBAAP@", paras[0]);
                }
                else if (originText.ToString().IndexOf(@"@POSAP@") != -1)
                {
                    return originText.ToString().Replace(@"@POSAP@", paras[1]);
                }
                else if (originText.ToString().IndexOf(@"@POSCAAP@") != -1)
                {
                    return originText.ToString().Replace(@"@POSCAAP@", paras[2]);
                }
            }
            else if (originText.ToString().StartsWith(@"$"))
            {
                // Here the whole text after the leading '$' must be a cache key, and its value
                // replaces the entire text, not just one token.
                if (PubConstant.AppSettingCache.Contains(originText.ToString().Substring(1)))
                {
                    return PubConstant.AppSettingCache[originText.ToString().Substring(1)].ToString();
                }
            }
            // Reached when nothing was replaced. This includes text with "AP@" but none of its
            // three tokens, which also skips the '$' check, and a '$' name missing from the cache.
            // The unchanged return is what lets GetVariableValue detect a stalled pass.
            return originText.ToString();
        }
        //获取单个变量的值
        private static string GetSingleVariableValue(object variableName)
        {
            // Matching is exact and case-sensitive, and the cast needs a string argument. Dates
            // are written as yyyy-MM-dd.
            switch ((string)variableName)
            {
                case @"@LoginDate@":
                    return LoginInformation.LoginDate.ToString(@"yyyy-MM-dd");
                case @"@StartDateOfAccPeriod@":
                    return LoginInformation.StartDateOfAccPeriod.ToString(@"yyyy-MM-dd");
                case @"@EndDateOfAccPeriod@":
                    return LoginInformation.EndDateOfAccPeriod.ToString(@"yyyy-MM-dd");
                case @"@QueryDate@":
                    // One calendar month before the login date, via DateTime.AddMonths.
                    DateTime date = LoginInformation.LoginDate.AddMonths(-1);
                    return date.ToString(@"yyyy-MM-dd");
                case @"@LastWeekDate@":
                    DateTime lastWeek = LoginInformation.LoginDate.AddDays(-7);
                    return lastWeek.ToString(@"yyyy-MM-dd");
                case @"@LoginMonth@":
                    // A period above 10000 is taken as year followed by month, so 202403 yields
                    // "03". Otherwise the login date's month is used without padding, for example
                    // "3".
                    if (LoginInformation.AccPeriod > 10000)
                    {
                        return LoginInformation.AccPeriod.ToString().Substring(4);
                    }
                    else
                    {
                        int month = LoginInformation.LoginDate.Month;
                        return month.ToString();
                    }
                case @"@AccPeriod@":
                    return LoginInformation.AccPeriod.ToString();
                case @"@Year@":
                    // Same test as @LoginMonth@: the first four digits of the period, or else the
                    // login date's year.
                    if (LoginInformation.AccPeriod > 10000)
                    {
                        return LoginInformation.AccPeriod.ToString().Substring(0, 4);
                    }
                    else
                    {
                        int year = LoginInformation.LoginDate.Year;
                        return year.ToString();
                    }
                case @"@LoginUserCode@":
                    return LoginInformation.LoginUserCode;
                case @"@LoginUserId@":
                    return LoginInformation.LoginUserId.ToString();
                case @"@LoginUserShowName@":
                    return LoginInformation.LoginUserShowName.ToString();
                case @"@LoginCompanyCode@":
                    return LoginInformation.CompanyCode;
            }
            // Names that no case matches are looked up in the settings cache. On a miss they come
            // back unchanged, which GetVariableValue treats as unresolved.
            if (PubConstant.AppSettingCache.Contains(variableName))
            {
                return PubConstant.AppSettingCache[variableName].ToString();
            }
            return (string)variableName;
        }
        /**/
        /// <summary>
        /// 将内置的中文变量名翻译成英文变量名
        /// </summary>
        /// <param name="variableNameCN"></param>
        /// <returns></returns>
        public static string GetVariableNameEN(string variableNameCN)
        {
            // Lower-casing leaves the Chinese characters as they are and only affects Latin
            // letters. On a miss the original input is returned, not the lowered copy.
            string varNameCN = variableNameCN.ToLower();
            switch (varNameCN)
            {
                case @"@登录日期@":
                    return @"@LoginDate@";
                case @"@会计期起始日期@":
                    return @"@StartDateOfAccPeriod@";
                case @"@会计期结束日期@":
                    return @"@EndDateOfAccPeriod@";
                case @"@查询会计期@":
                    return @"@QueryDate@";
                case @"@上周日期@":
                    return @"@LastWeekDate@";
                case @"@月份@":
                    return @"@LoginMonth@";
                case @"@年份@":
                    return @"@Year@";
                case @"@年度@":
                    return @"@AccPeriod@";
                case @"@登录公司编码@":
                    return @"@LoginCompanyCode@";
                case @"@登录仓库编码@":
                    // This maps to @LoginWHCode@, which GetDefaultValue resolves but
                    // GetSingleVariableValue and ReplaceSingleVariableValue do not.
                    return @"@LoginWHCode@";
                case @"@登录用户姓名@":
                    return @"@LoginUserShowName@";
            }
            return variableNameCN;
        }
        /**/
        /// <summary>
        /// 将内置的变量名翻译成对应的中文名
        /// </summary>
        /// <param name="variableNameEN"></param>
        /// <returns></returns>
        public static string GetVariableNameCN(string variableNameEN)
        {
            string varName = variableNameEN;
            // Reverses GetVariableNameEN for the same eleven names, but matches exactly without
            // changing case.
            switch (varName)
            {
                case @"@LoginDate@":
                    return @"@登录日期@";
                case @"@StartDateOfAccPeriod@":
                    return @"@会计期起始日期@";
                case @"@EndDateOfAccPeriod@":
                    return @"@会计期结束日期@";
                case @"@QueryDate@":
                    return @"@查询会计期@";
                case @"@LastWeekDate@":
                    return @"@上周日期@";
                case @"@LoginMonth@":
                    return @"@月份@";
                case @"@Year@":
                    return @"@年份@";
                case @"@AccPeriod@":
                    return @"@年度@";
                case @"@LoginCompanyCode@":
                    return @"@登录公司编码@";
                case @"@LoginWHCode@":
                    return @"@登录仓库编码@";
                case @"@LoginUserShowName@":
                    return @"@登录用户姓名@";
            }
            return variableNameEN;
        }
        /**/
        /// <summary>
        /// 将默认值名称转化为默认值
        /// </summary>
        /// <param name="defaultName"></param>
        /// <returns></returns>
        public static string GetDefaultValue(string defaultName)
        {
            // Empty input returns at once, before any lookup.
            if (defaultName.Length == 0)
            {
                return string.Empty;
            }
            // Follows GetSingleVariableValue for the dates, month and year, and adds
            // @LoginWHCode@. It lacks @LoginUserCode@ and @LoginUserId@, so those names fall
            // through to the cache lookup.
            switch (defaultName)
            {
                case "@LoginDate@":
                    return LoginInformation.LoginDate.ToString(@"yyyy-MM-dd");
                case "@StartDateOfAccPeriod@":
                    return LoginInformation.StartDateOfAccPeriod.ToString(@"yyyy-MM-dd");
                case "@EndDateOfAccPeriod@":
                    return LoginInformation.EndDateOfAccPeriod.ToString(@"yyyy-MM-dd");
                case "@QueryDate@":
                    DateTime date = LoginInformation.LoginDate.AddMonths(-1);
                    return date.ToString(@"yyyy-MM-dd");
                case "@LastWeekDate@":
                    DateTime lastWeek = LoginInformation.LoginDate.AddDays(-7);
                    return lastWeek.ToString(@"yyyy-MM-dd");
                case "@LoginMonth@":
                    if (LoginInformation.AccPeriod > 10000)
                    {
                        return LoginInformation.AccPeriod.ToString().Substring(4);
                    }
                    else
                    {
                        int month = LoginInformation.LoginDate.Month;
                        return month.ToString();
                    }
                case "@AccPeriod@":
                    return LoginInformation.AccPeriod.ToString();
                case "@Year@":
                    if (LoginInformation.AccPeriod > 10000)
                    {
                        return LoginInformation.AccPeriod.ToString().Substring(0, 4);
                    }
                    else
                    {
                        int year = LoginInformation.LoginDate.Year;
                        return year.ToString();
                    }
                case "@LoginCompanyCode@":
                    return LoginInformation.CompanyCode;
                case "@LoginWHCode@":
                    return PubConstant.WhCodeOfPOS;
                case "@LoginUserShowName@":
                    return LoginInformation.LoginUserShowName;
            }
            // The cache is searched without regard to case; on a miss the name comes back as given.
            if (PubConstant.AppSettingCache.Contains(defaultName))
            {
                return PubConstant.AppSettingCache[defaultName].ToString();
            }
            return defaultName;
        }
        /**/
        /// <summary>
        /// 获取格式的显示名
        /// </summary>
        /// <param name="formatCode"></param>
        /// <returns></returns>
        public static string GetFormatShowName(string formatCode)
        {
            // Upper-casing lets "%cd%" match "%CD%"; an unknown code is returned as originally
            // given, not upper-cased.
            string formatCodeUpper = formatCode.ToUpper();
            switch (formatCodeUpper)
            {
                case @"%CD%":
                    return @"采购直传";
                case @"%CC%":
                    return @"采购直传[价格]";
                case @"%WD%":
                    return @"委外[采购]直传";
                case @"%WC%":
                    return @"委外[采购]直传[价格]";
                case @"%DN%":
                    return @"委外直传[订单]";
                case @"%DM%":
                    return @"委外直传[订单][价格]";
                case @"%RD%":
                    return @"委外直传[退货]";
                case @"%RC%":
                    return @"委外直传[退货][价格]";
            }
            return formatCode;
        }
        /**/
        /// <summary>
        /// 获取格式编码
        /// </summary>
        /// <param name="fromatShowName"></param>
        /// <returns></returns>
        public static string GetFromatCode(string fromatShowName)
        {
            // Reverses GetFormatShowName with exact matching; unknown names come back unchanged.
            switch (fromatShowName)
            {
                case @"采购直传":
                    return @"%CD%";
                case @"采购直传[价格]":
                    return @"%CC%";
                case @"委外[采购]直传":
                    return @"%WD%";
                case @"委外[采购]直传[价格]":
                    return @"%WC%";
                case @"委外直传[订单]":
                    return @"%DN%";
                case @"委外直传[订单][价格]":
                    return @"%DM%";
                case @"委外直传[退货]":
                    return @"%RD%";
                case @"委外直传[退货][价格]":
                    return @"%RC%";
            }
            return fromatShowName;
        }
        public static string GetFactFormatString(string formatstring)
        {
            // Swaps a key for its cached setting value when one exists, otherwise keeps the input.
            if (PubConstant.AppSettingCache.Contains(formatstring))
            {
                formatstring = PubConstant.AppSettingCache[formatstring].ToString();
            }
            return formatstring;
        }
        public static string CreateDBParaString(string ipaddress, int dbProvider, int loginType, string user, string password, int port)
        {
            // Eleven slots alternate value and comma, giving six fields in the order address,
            // login type, user, password, port, provider. For example ("h", 1, 0, "u", "p", 1433)
            // yields "h,0,u,p,1433,1": the provider is the second argument but is written last.
            string[] dbPara = new string[11];
            dbPara[0] = ipaddress;
            dbPara[1] = ",";
            dbPara[2] = loginType.ToString();
            dbPara[3] = ",";
            dbPara[4] = user;
            dbPara[5] = ",";
            dbPara[6] = password;
            dbPara[7] = ",";
            dbPara[8] = port.ToString();
            dbPara[9] = ",";
            dbPara[10] = dbProvider.ToString();
            // Values are not escaped, so a comma inside any of them adds extra fields when the
            // string is split again.
            return string.Concat(dbPara);
        }
        public static void GetDBParasFromString(string dbParaString, out string ipaddress, out int dbProvider, out int loginType, out string user, out string password, out int port)
        {
            string[] dbParas = dbParaString.Split(',');
            // Only exactly six fields are read, in the order CreateDBParaString writes them. The
            // numeric fields go through int.Parse, which throws on non-numeric text.
            if (dbParas.Length == 6)
            {
                ipaddress = dbParas[0];
                loginType = int.Parse(dbParas[1]);
                user = dbParas[2];
                password = dbParas[3];
                port = int.Parse(dbParas[4]);
                dbProvider = int.Parse(dbParas[5]);
                return;
            }
            else
            {
                // Any other field count gives these defaults rather than an error: empty address
                // and password, user "system", port 1433, and zero for login type and provider.
                ipaddress = "";
                user = "system";
                password = "";
                port = 1433;
                loginType = 0;
                dbProvider = 0;
                return;
            }
        }
        public static string DecryptToString(object Str)
        {
            string papp;
            // Null and DBNull both give an empty string, so database field values can be passed in
            // directly.
            if (Str != null && Str != System.DBNull.Value)
            {
                // Any exception from conversion, key lookup or decryption is caught and returned
                // as an empty string, the same result as empty input.
                try
                {
                    string temp = Convert.ToString(Str);
                    if (temp.Length > 0)
                    {
                        // A non-empty stored key is decrypted first and then used as the key; with
                        // no stored key, the one-argument overload is used.
                        papp = TALVITOR.Utility.StringHelper.GetDEncryptKey();
                        if (papp.Length != 0)
                            temp = TALVITOR.Utility.DEncrypt.DEncrypt.Decrypt(temp, TALVITOR.Utility.DEncrypt.DEncrypt.Decrypt(papp));
                        else
                            temp = TALVITOR.Utility.DEncrypt.DEncrypt.Decrypt(temp);
                        return temp;
                    }
                    return string.Empty;
                }
                catch
                {
                    return "";
                }
            }
            return "";
        }
        public static string EncryptToString(object Str)
        {
            string papp;
            if (Str != null && Str != System.DBNull.Value)
            {
                try
                {
                    string temp = Convert.ToString(Str);
                    if (temp.Length > 0)
                    {
                        // Builds the key exactly as DecryptToString does, so both directions use
                        // the same key for a given stored key.
                        papp = TALVITOR.Utility.StringHelper.GetDEncryptKey();
                        if (papp.Length != 0)
                            temp = TALVITOR.Utility.DEncrypt.DEncrypt.Encrypt(temp, TALVITOR.Utility.DEncrypt.DEncrypt.Decrypt(papp));
                        else
                            temp = TALVITOR.Utility.DEncrypt.DEncrypt.Encrypt(temp);
                        return temp;
                    }
                    return string.Empty;
                }
                catch
                {
                    return "";
                }
            }
            return "";
        }
        public static string DecryptToString(object Str, string suffix)
        {
            string papp;
            if (Str != null && Str != System.DBNull.Value)
            {
                try
                {
                    string temp = Convert.ToString(Str);
                    if (temp.Length > 0)
                    {
                        // The suffix is appended to the decrypted stored key. Without a stored key
                        // the suffix alone is the key, and only when the suffix is also empty is
                        // the default overload used.
                        papp = TALVITOR.Utility.StringHelper.GetDEncryptKey();
                        if (papp.Length != 0)
                            temp = TALVITOR.Utility.DEncrypt.DEncrypt.Decrypt(temp, TALVITOR.Utility.DEncrypt.DEncrypt.Decrypt(papp) + suffix);
                        else if (suffix.Length != 0)
                            temp = TALVITOR.Utility.DEncrypt.DEncrypt.Decrypt(temp, suffix);
                        else
                            temp = TALVITOR.Utility.DEncrypt.DEncrypt.Decrypt(temp);
                        return temp;
                    }
                    return string.Empty;
                }
                catch
                {
                    return "";
                }
            }
            return "";
        }
        public static string EncryptToString(object Str, string suffix)
        {
            string papp;
            if (Str != null && Str != System.DBNull.Value)
            {
                try
                {
                    string temp = Convert.ToString(Str);
                    if (temp.Length > 0)
                    {
                        papp = TALVITOR.Utility.StringHelper.GetDEncryptKey();
                        // Key choice mirrors DecryptToString(object, string), so passing the same
                        // suffix to both gives the same key.
                        if (papp.Length != 0)
                            temp = TALVITOR.Utility.DEncrypt.DEncrypt.Encrypt(temp, TALVITOR.Utility.DEncrypt.DEncrypt.Decrypt(papp) + suffix);
                        else if (suffix.Length != 0)
                            temp = TALVITOR.Utility.DEncrypt.DEncrypt.Encrypt(temp, suffix);
                        else
                            temp = TALVITOR.Utility.DEncrypt.DEncrypt.Encrypt(temp);
                        return temp;
                    }
                    return string.Empty;
                }
                catch
                {
                    return "";
                }
            }
            return "";
        }
        //下面开始是ini文件的处理，用于嵌入式配置文件的访问，读取
        public static string GetConfigValue(string section, string itemName)
        {
            // A new INIFile is built on every call for CLConfig.Ini in the directory that
            // FileHelper.GetCurrentDirectory returns; nothing is cached between reads.
            TALVITOR.Utility.INIFile inif = new TALVITOR.Utility.INIFile(System.IO.Path.Combine(TALVITOR.Utility.FileHelper.GetCurrentDirectory(), "CLConfig.Ini"));
            return inif.IniReadValue(section, itemName);
        }
        public static void SetConfigValue(string section, string itemName, string itemValue)
        {
            // Targets the same file path as GetConfigValue.
            TALVITOR.Utility.INIFile inif = new TALVITOR.Utility.INIFile(System.IO.Path.Combine(TALVITOR.Utility.FileHelper.GetCurrentDirectory(), "CLConfig.Ini"));
            inif.IniWriteValue(section, itemName, itemValue);
        }
    }
}
