/*
 * Holds the current login session as process-wide static state: user identity and grade, company
 * and account, login date and accounting period. No code here assigns these values, so they keep
 * their defaults until other code sets them.
 */
using System;
using System.Security.Cryptography;

using System.Runtime.CompilerServices;
namespace TALVITOR.DBUtility
{
    public class LoginInformation
    {
        public static bool IsAdmin = false;

        public static TALVITOR.Entity.UserEnum UserGrade = TALVITOR.Entity.UserEnum.Normal;
        public static bool IsEveryOne = false;
        public static string LoginUserShowName;
        public static string LoginUserCode;
        public static string LoginUserCodePrefix;

        public static int LoginUserId = 0;

        /// <summary>
        /// 是否门店登陆
        /// </summary>
        public static bool IsShop = false;

        /// <summary>
        /// 所属部门
        /// </summary>
        public static string DeptCode = string.Empty;

        /// <summary>
        /// 所属员工
        /// </summary>
        public static string PersonCode = string.Empty;

        /// <summary>
        /// 当前登陆公司编号
        /// </summary>
 
        public static string CompanyCode = string.Empty;

        public static string AccountCode = string.Empty;
        public static string AccountName;
        public static int AccountYear = 0;
        /// <summary>
        /// 登陆公历日期
        /// </summary>
        public static DateTime LoginDate;

        /// <summary>
        /// Reads the first four decimal digits of AccPeriod, so 202403 gives 2024. A zero or
        /// negative period gives 0, and a positive value with fewer than four digits makes
        /// Substring throw.
        /// </summary>
        public static int  Year
        {
            get
            {
                if (AccPeriod > 0)
                {
                    return int.Parse(AccPeriod.ToString().Substring(0, 4));
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Parses the digits after the first four, so 202403 gives 3 and 202412 gives 12.
        /// </summary>
        public static int Month
        {
            get
            {
                if (AccPeriod > 0)
                {
                    return int.Parse(AccPeriod.ToString().Substring(4));
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Expected as year digits followed by month digits. 0 is the unset default and makes Year
        /// and Month return 0.
        /// </summary>
        public static int AccPeriod = 0;
        /// <summary>
        /// 帐期起始日期
        /// </summary>
        public static DateTime StartDateOfAccPeriod;
        /// <summary>
        /// 帐期结束日期
        /// </summary>
        public static DateTime EndDateOfAccPeriod;
    }
}
