/*
 * Checks a person's login by a personal password, a platform user account or an employee card, and
 * changes a person's password. The constructor picks the person table once, and every query in the
 * class then reads or writes that table. ValidateUserByPassword is the entry point for password
 * logins: it uses HadCreatePassword to choose between VerifyPersonPassword and the platform user
 * check. Personal passwords are stored as hex text of the bytes HashEncode produces, so
 * ChangePassword and VerifyPersonPassword convert with ByteToHex and HexToByte.
 */
using System;
using TALVITOR.Utility;
using TALVITOR.Utility.DEncrypt;

namespace TALVITOR.DAL.User
{
    /// <summary>
    /// 人员验证模式
    /// </summary>
    public class PersonValidate : BaseData
    {
        /// <summary>
        /// 存在人员表
        /// </summary>
        private bool existHRPerson;

        /// <summary>
        /// 人员表名称
        /// </summary>
        private string psnTableName;

        /// <summary>
        /// 存在人员表
        /// </summary>
        public bool ExistHRPerson
        {
            // Set once in _Init and never changed afterwards.
            get { return existHRPerson; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public PersonValidate()
        {
            _Init();
        }

        private void _Init()
        {
            // The HR person table is used when it exists, otherwise the persons view, so later
            // queries work on either database layout.
            existHRPerson = ExistTable(DataBaseNames.TblHRPerson);
            psnTableName = DataBaseNames.ViewHRPersons;
            if (existHRPerson)
            {
                psnTableName = DataBaseNames.TblHRPerson;
            }
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSql(string value)
        {
            // Doubles single quotes so a value can sit inside a quoted SQL literal, e.g. O'Neil
            // becomes O''Neil; null is returned unchanged.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 是否生成了人员密码
        /// </summary>
        /// <param name="psnCode"></param>
        /// <returns></returns>
        public bool HadCreatePassword(string psnCode)
        {
            // A non-empty scalar result is taken to mean a stored personal password exists; a
            // missing row or an empty value both give false.
            return TypeConvert.ToString(ExecuteScalar(DataBaseNames.TblCLConfig + DataBaseNames.PubSubConfigId
                                                       + "=(SELECT c_subsys_id FROM " + psnTableName
                                                       + " WHERE c_psncode='" + EscapeSql(psnCode) + "')")).Length > 0;
        }

        /// <summary>
        /// 是否平台系统用户
        /// </summary>
        /// <param name="psnName"></param>
        /// <returns></returns>
        public bool IsSystemUser(string psnName)
        {
            UserInfo info = new UserInfo();
            Int32 userId = info.GetUserIDByUserName(psnName);
            // A user ID above zero is treated as an existing platform user.
            return userId > 0;
        }

        /// <summary>
        /// 验证用户密码
        /// 1。已生成人员密码时验证人员密码
        /// 2。否则验证系统用户（无人员编码时须为管理员）
        /// </summary>
        /// <param name="psnCode"></param>
        /// <param name="psnName"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public string ValidateUserByPassword(string psnCode, string psnName, string password)
        {
            Int32 userId = 0;
            // A null psnCode throws here on Length, so callers pass an empty string when there is
            // no person code.
            if (psnCode.Length > 0 && HadCreatePassword(psnCode))
            {
                // Once a personal password exists, only that password is checked and there is no
                // fallback to the platform user password.
                if (VerifyPersonPassword(psnCode, password))
                {
                    return psnName;
                }
                // The empty string is the failure result for every path; success returns psnName.
                return string.Empty;
            }
            UserInfo info = new UserInfo();
            userId = info.GetUserIDByUserName(psnName);
            //验证系统用户
            if (userId > 0 && info.Verify(userId, password))
            {
                // With a person code, any platform user whose password verifies is accepted.
                if (psnCode.Length > 0)
                {
                    return psnName;
                }
                //验证系统用户管理员
                Grant grant = new Grant(info.Connect);
                // Without a person code, only an administrator is accepted; a verified non-admin
                // falls through to the empty result.
                if (grant.CheckUserIsAdmin(userId))
                {
                    return psnName;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// 使用员工密码登录系统
        /// </summary>
        /// <param name="psnCode"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public bool VerifyPersonPassword(string psnCode, string password)
        {
            string psw = string.Empty;
            byte[] arr = null;
            psw = TypeConvert.ToString(ExecuteScalar(DataBaseNames.TblCLConfig + DataBaseNames.PubSubConfigId
                                                     + "=(SELECT c_subsys_id FROM " + psnTableName
                                                     + " WHERE c_psncode='" + EscapeSql(psnCode) + "')"));
            if (psw.Length > 0)
            {
                // The stored value is hex text, converted back to the byte form HashEncode
                // compares against the typed password.
                arr = TypeConvert.HexToByte(psw);
                HashEncode enCode = new HashEncode();
                return enCode.ComparePasswords(arr,password);
            }
            // False when no stored password is found, so a person without a password can never
            // pass this check.
            return false;
        }

        /// <summary>
        /// 使用员工卡登录系统
        /// </summary>
        /// <param name="psnCode"></param>
        /// <param name="cardCode"></param>
        /// <returns></returns>
        public string ValidateUserByCardCode(string psnCode, string cardCode)
        {
            if (!existHRPerson)
            {
                // Card login needs the HR person table layout; with only the persons view the call
                // stops here.
                throw new Exception("系统不存在IC人件卡片表TBPUBPERSONCARD!");
            }
            // Returns the person code when a card row matches both the code and the card number,
            // otherwise the converted empty result.
            return TypeConvert.ToString(ExecuteScalar(
                                            "SELECT c_psncode FROM TBPUBPERSONCARD WHERE c_psncode='" + EscapeSql(psnCode) + "'"
                                            + " AND vc_cardcode='" + EscapeSql(cardCode) + "'"));
        }

        /// <summary>
        /// 更改用户密码
        /// </summary>
        /// <param name="psnCode"></param>
        /// <param name="newPassword"></param>
        /// <returns></returns>
        public bool ChangePassword(string psnCode, string newPassword)
        {
            try
            {                
                HashEncode enCode = new HashEncode();
                // Hashes the new password and stores it as hex text, the same form
                // VerifyPersonPassword decodes.
                String pswd = TypeConvert.ByteToHex(enCode.CreateDbPassword(newPassword));
                ExecuteNonQuery("UPDATE " + psnTableName + " SET C_PASSWORD='" + pswd + "' WHERE c_psncode='" + EscapeSql(psnCode) + "'");
            }
            catch
            {
                throw;
            }
            return true;
        }

    }
}
