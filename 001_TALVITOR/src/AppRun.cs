using System;
using System.Collections.Generic;
using System.Data;
using TALVITOR.DAL;
using TALVITOR.DAL.Sys;
using TALVITOR.DAL.User;
using TALVITOR.DBUtility;
using TALVITOR.Entity;
using TALVITOR.Utility;
using TALVITOR.Win.Common;
using TALVITOR.Win.Forms;
using TALVITOR.Win.Query;
using TALVITOR.Win.Reference;

namespace TALVITOR
{
    /// <summary>
    /// 程序运行：登录前的数据库连接与账套、登录信息，以及FunHelper按名称调用的菜单窗体创建(BuildFormByMenu、ReloadModuleMenu)
    /// </summary>
    public class AppRun
    {
        /// <summary>
        /// 系统数据库名称
        /// </summary>
        public const string SysDBName = "TALVITOR_SYS";

        /// <summary>
        /// 主窗体(菜单窗体的MDI父窗体)
        /// </summary>
        public static frmMain MainForm;

        /// <summary>
        /// 按MyCRMDB.ini连接系统库与数据库服务器(master)
        /// </summary>
        public static void ConnectSystemDB()
        {
            PubConstant.BuildSqlConnectionStringByIni(DatabaseType.SystemDB, SysDBName);
            // frmDBManager and ReferenceBaseItem reach the server itself through this entry.
            PubConstant.BuildSqlConnectionStringByIni(DatabaseType.SqlServer, "master");
            // Until an account set is opened, the operation connection is the system database,
            // where Account reads the account list.
            PubConstant.BuildDBConnectionString(DatabaseType.OperationDB, DatabaseType.SystemDB);
        }

        /// <summary>
        /// 选择并打开账套；只有一个账套时直接打开，取消选择时返回false
        /// </summary>
        public static bool SelectAccount()
        {
            DataTable tblAccount = new Account().LoadAccountList(false);
            if (tblAccount.Rows.Count == 0)
            {
                throw new Exception("没有可以登录的账套！");
            }
            int index = 0;
            if (tblAccount.Rows.Count > 1)
            {
                List<string> lstAccount = new List<string>();
                foreach (DataRow row in tblAccount.Rows)
                {
                    lstAccount.Add(TypeConvert.ToString(row["ACCT_CODE"]) + " " + TypeConvert.ToString(row["ACCT_NAME"]));
                }
                frmSelectOption frm = new frmSelectOption("请选择登录的账套", lstAccount);
                frm.Text = "账套选择";
                if (frm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return false;
                }
                index = frm.SelectedIndex;
            }
            OpenAccount(TypeConvert.ToString(tblAccount.Rows[index]["ACCT_CODE"]), TypeConvert.ToString(tblAccount.Rows[index]["ACCT_NAME"]), TypeConvert.ToString(tblAccount.Rows[index]["DB_NAME"]));
            return true;
        }

        /// <summary>
        /// 打开账套：业务库连接到账套数据库
        /// </summary>
        public static void OpenAccount(string accCode, string accName, string dbName)
        {
            PubConstant.BuildSqlConnectionStringByIni(DatabaseType.OperationDB, dbName);
            LoginInformation.AccountCode = accCode;
            LoginInformation.AccountName = accName;
        }

        /// <summary>
        /// 登录：填写登录信息(用户、登录日期、会计期间)，启动模块，读取FTP服务器参数
        /// </summary>
        public static void Login(int userId, string userCode, string userName)
        {
            LoginInformation.LoginUserId = userId;
            LoginInformation.LoginUserCode = userCode;
            LoginInformation.LoginUserShowName = userName;
            LoginInformation.IsAdmin = new Grant().CheckUserIsAdmin(userId);
            LoginInformation.UserGrade = LoginInformation.IsAdmin ? UserEnum.SuperAdmin : UserEnum.Normal;
            LoginInformation.LoginDate = DateTime.Today;
            MonthEnd dalMonthEnd = new MonthEnd();
            LoginInformation.AccPeriod = dalMonthEnd.GetPeriod(LoginInformation.LoginDate);
            dalMonthEnd.GetPeriodAccDate(LoginInformation.AccPeriod, out LoginInformation.StartDateOfAccPeriod, out LoginInformation.EndDateOfAccPeriod);
            LoginInformation.AccountYear = LoginInformation.Year;

            foreach (ModuleEnum module in Enum.GetValues(typeof(ModuleEnum)))
            {
                ModuleHelper.StartModule(module);
            }

            string remoteHost, ftpServer, ftpUser, ftpPassword;
            int remotePort, ftpPort;
            PubConstant.GetRemoteSettings(out remoteHost, out remotePort);
            try
            {
                if (ServerParaHelper.GetFTPServerParas(remoteHost, remotePort, out ftpServer, out ftpUser, out ftpPassword, out ftpPort))
                {
                    // FtpClient takes a bare host and adds "ftp://" itself.
                    PubConstant.FTPServer = ftpServer.Replace("ftp://", string.Empty);
                    PubConstant.FTPPort = ftpPort;
                    PubConstant.FTPUser = ftpUser;
                    PubConstant.FTPPassword = ftpPassword;
                }
            }
            catch (Exception ex)
            {
                // Without the parameter server the FTP image screens stay unconfigured; the rest
                // of the program does not need it.
                FunHelper.WriteErrorLogToFile(DateTime.Now.ToString() + " FTP: " + ex.Message);
            }
        }

        /// <summary>
        /// 按菜单命令创建菜单窗体(FunHelper.RunMethodByCommand调用)；非对话框窗体作为主窗体的MDI子窗体。
        /// 没有命令的菜单是复制的账表(frmQueryCopy)：按菜单名称和模块打开frmBaseQuery
        /// </summary>
        public static CLForm BuildFormByMenu(string menuId, string menuName, string command, bool showDialog)
        {
            CLForm form = command.Length == 0 ? new frmBaseQuery(menuName, menuId.Substring(0, 2)) : FunHelper.BuildFormByCommand(menuId, menuName, command);
            if (form == null)
            {
                throw new Exception("菜单(" + menuName + ")的命令无法创建窗体：" + command);
            }
            if (!form.IsDisposed && !showDialog && MainForm != null)
            {
                form.MdiParent = MainForm;
            }
            return form;
        }

        /// <summary>
        /// 重新加载模块菜单(FunHelper.ReloadSubMenuItem调用)
        /// </summary>
        public static void ReloadModuleMenu(string subId, string para)
        {
            if (MainForm != null)
            {
                MainForm.LoadModuleMenu(subId);
            }
        }
    }
}
