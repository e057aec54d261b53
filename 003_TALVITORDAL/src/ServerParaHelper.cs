/*
 * Queries a command server over TCP with fixed command strings and decrypts each reply with
 * DEncrypt. It turns the reply into a multi-user flag, a license count, database connection
 * settings or FTP settings. In each method an empty reply means the service is not running, and
 * the method returns false or 0 with placeholder out values. The methods are static and share no
 * state, so they can be called in any order.
 */
using System;
using TALVITOR.Entity;
using TALVITOR.Utility;
using TALVITOR.Utility.DEncrypt;
using TALVITOR.DBUtility;
namespace TALVITOR.DAL
{
    /// <summary>
    /// 获取服务器参数帮助类。
    /// </summary>
    public class ServerParaHelper
    { 

        #region 检查服务器是否启动了多用户锁控服务及获取许可数据

        /// <summary>
        /// 检查指定服务器命令套接字是否启动了多用户锁控服务。
        /// </summary>
        /// <param name="server">服务器。</param>
        /// <param name="port">服务端口。</param>
        public static bool ServerIsMultiMode(string server, int port)
        {
            // Sends the same query command as GetLicenseNum. The trimmed plaintext must equal
            // "MultiMode" exactly, and the length test skips decryption of an empty reply.
            string findRepport = NetHelper.GetDataFormTcpServer(server, port, "QueryLicenseNum");//调用执行命令。  

            return (findRepport.Length > 0 && "MultiMode" == DEncrypt.Decrypt(findRepport).Trim());//多用户锁控服务标志。
        }

        /// <summary>
        /// 获取服务器许可数。
        /// </summary>
        /// <param name="server">服务器。</param>
        /// <param name="port">服务端口。</param>
        /// <returns></returns>
        public static int GetLicenseNum(string server, int port)
        {
            string findRepport = NetHelper.GetDataFormTcpServer(server, port, "QueryLicenseNum");//调用执行命令。

            // An empty reply gives 0. Otherwise the trimmed plaintext is converted with
            // TypeConvert.ToInt.
            if (findRepport.Length > 0)
            {
                return TypeConvert.ToInt(DEncrypt.Decrypt(findRepport).Trim());
            }
            return 0;
        }
        #endregion

        #region 后台数据库连接参数

        /// <summary>
        /// 查询数据库连接参数。
        /// </summary>
        /// <param name="server">服务器名称。</param>
        /// <param name="port">命令套接字。</param>
        /// <param name="dbType">数据库类别。</param>
        /// <param name="dbServerIPAddress">数据库服务器IP地址。</param>
        /// <param name="dbProvider">数据库引擎。</param>
        /// <param name="user">数据库登陆用户。</param>
        /// <param name="password">数据库登陆密码。</param>
        /// <param name="dbport">数据库通讯端口。</param>
        /// <returns>成功。</returns>
        public static bool GetDBConnectParas(string server, int port, DatabaseType dbType, out string dbServerIPAddress, out DBProviderEnum dbProvider, out string user, out string password, out int dbport)
        {
            // If dbType matches none of the four cases, the command stays empty and that empty
            // command is still sent.
            string command = string.Empty;

            switch (dbType)
            {
                case DatabaseType.OperationDB:
                    command = "NewestPath";
                    break;
                case DatabaseType.Log:
                    command = "LogPath";
                    break;
                case DatabaseType.History:
                    command = "HistoryPath";
                    break;
                case DatabaseType.Report:
                    command = "ReportPath";
                    break;
            }

            //向服务器申请网连接路径。
            string findRepport = NetHelper.GetDataFormTcpServer(server, port, command);
           
            // C# requires every out parameter to be assigned before returning, so placeholder
            // text, port 1433 and the enum default are set here.
            if (findRepport.Length == 0)//服务端数据库服务没有开启。
            {
                dbServerIPAddress = "连接中断";
                user = "错误里程碑";
                password = string.Empty;
                dbport = 1433;//默认端口
                dbProvider = default(DBProviderEnum);
                return false;
            }

            string netPath = DEncrypt.Decrypt(findRepport);
            int providerValue;//数据库引擎
            int unusedPort;
            // The third parsed value is discarded, and the port comes from the last out argument.
            VariableHelper.GetDBParasFromString(netPath, out dbServerIPAddress, out providerValue, out unusedPort, out user, out password, out dbport);

            // The integer is cast without a range check, so an undefined value passes through as
            // is.
            dbProvider = (DBProviderEnum)providerValue;//数据库引擎

            // An address of the form "dbhost:1500" splits into port 1500 and address "dbhost". The
            // port parsed earlier is passed as the second argument to ToInt.
            int colonIndex = dbServerIPAddress.IndexOf(':');
            if (colonIndex != -1)//地址中带有通讯端口
            {
                dbport = TypeConvert.ToInt(dbServerIPAddress.Substring(colonIndex + 1), dbport);
                dbServerIPAddress = dbServerIPAddress.Substring(0, colonIndex);
            }

            // An empty or loopback address is replaced by the command server's name, so the
            // database is reached through the same host that answered.
            if (dbServerIPAddress.Length == 0 || dbServerIPAddress == "127.0.0.1")
            {
                dbServerIPAddress = server;
            }
            return true;                  
        }
     

        #endregion

        #region 软件FTP管理服务器参数

        /// <summary>
        /// 获取FTP服务器的IP、登陆名、登陆密码、端口。
        /// </summary>
        /// <param name="server">命令套接字地址。</param>
        /// <param name="port">命令套接字端口。</param>
        /// <param name="ftpServerIPAddress">FTP服务器地址。</param>
        /// <param name="user">FTP授权用户。</param>
        /// <param name="password">FTP授权密钥。</param>
        /// <param name="ftpPort">FTP通讯端口。</param>
        /// <returns></returns> 
        public static bool GetFTPServerParas(string server, int port, out string ftpServerIPAddress, out string user, out string password, out int ftpPort)
        {
            //向服务器申请网连接路径。
            string findRepport = NetHelper.GetDataFormTcpServer(server, port, "Path");

            // Same placeholder pattern as the database case, with 21 as the port.
            if (findRepport.Length == 0)//服务端FTP服务没有开启。
            {
                ftpServerIPAddress = "连接中断";
                user = "错误里程碑";
                password = string.Empty;
                ftpPort = 21;
                return false;
            }

            string netPath = DEncrypt.Decrypt(findRepport);
            int portConnect;
            int providerValue;
            // Reuses the database-parameter parser. The provider and the third value are ignored,
            // and the last out argument becomes the FTP port.
            VariableHelper.GetDBParasFromString(netPath, out ftpServerIPAddress, out providerValue, out portConnect, out user, out password, out ftpPort);

            if (ftpServerIPAddress.Length > 0)
            {
                //FTP服务器地址。
                ftpServerIPAddress = "ftp://" + (ftpServerIPAddress.Equals("127.0.0.1") ? server : ftpServerIPAddress);
            }

            // True whenever the server replied at all, whatever the parsed content.
            return true;
        }
        #endregion
    }
}
