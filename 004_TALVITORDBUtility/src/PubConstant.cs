/*
 * Keeps process-wide database connection settings in static tables keyed by the name of a
 * DatabaseType member, so databases such as OperationDB, SystemDB and ServerDB can each point at a
 * different engine. A Build method for one provider formats a connection string from its parts, or
 * from a format held in the application-setting table, and records the string, the database name
 * or file path and the provider under the same key. The getters and properties read those tables
 * back, falling back to an empty string or SqlServer when a key was never built. Server, port,
 * user, password and login type come from the application Settings or from INI files, several of
 * them through encryption helpers. Formats must be loaded with SetAppSetting before any Build
 * method that reads one, and the static constructor creates all four tables before first use.
 */
using System;
using System.Collections;
using System.Resources;

namespace TALVITOR.DBUtility
{
    /// <summary>
    /// Summary description for PubConstant.
    /// </summary>
    public class PubConstant
    {
        #region 数据库相关配置
        /// <summary>
        /// Connection strings keyed by DatabaseType member name, for example "SystemDB". The Build
        /// methods and BuildSqlConnectionStringByString fill it, and both GetConnectionString
        /// overloads read it; being public, it can also be written directly from outside.
        /// </summary>
        public static Hashtable ConnectStringCache;
        /// <summary>
        /// 获取数据库连接字符串
        /// </summary>
        public static string ConnectionString
        {
            get
            {
                // The table is read on every access, so a later rebuild of OperationDB is seen at
                // once; until a build has run this is an empty string.
                return GetConnectionString(DatabaseType.OperationDB);
            }
        }
        /// <summary>
        /// 获取数据库类型
        /// </summary>
        public static DBProviderEnum DBProvider
        {
            get
            {
                // Reports SqlServer when OperationDB was never built, so on its own this cannot
                // tell a SQL Server setup from an unconfigured one.
                return GetDBProvider(DatabaseType.OperationDB);
            }
        }
        /// <summary>
        /// 获取系统数据库连接字符串
        /// </summary>
        public static string SysConnectionString
        {
            get
            {
                return GetConnectionString(DatabaseType.SystemDB);
            }
           
        }
        /// <summary>
        /// 获取系统数据库类型
        /// </summary>
        public static DBProviderEnum SysDBProvider
        {
            get
            {
                return GetDBProvider(DatabaseType.SystemDB);
            }
        }
        
        /// <summary>
        /// 获取中央数据库的连接字符串
        /// </summary>
        public static string ServerConnectionString
        {
            get
            {
                return GetConnectionString(DatabaseType.ServerDB);
            }
        }

        /// <summary>
        /// 获取中央数据库的类型
        /// </summary>
        public static DBProviderEnum ServerDBProvider
        {
            get
            {
                return GetDBProvider(DatabaseType.ServerDB);
            }
        }

       
        /// <summary>
        /// 获取数据库连接字符串
        /// </summary>
        /// <param name="dbType">数据库类型</param>
        /// <returns>连接字符串</returns>
        public static string GetConnectionString(DatabaseType dbType)
        {
            // Enum.GetName turns the member into its name, e.g. DatabaseType.ServerDB gives
            // "ServerDB"; every cache uses that same key, which lets a name, a string and a
            // provider be looked up together.
            string key = Enum.GetName(typeof(DatabaseType), dbType);
            if (ConnectStringCache.ContainsKey(key))
            {
                return ConnectStringCache[key] as string;
            }
            // An unbuilt database yields an empty string rather than null or an exception.
            return string.Empty;
        }

        /// <summary>
        /// 获取数据库连接字符串
        /// </summary>
        /// <param name="dbType">数据库类型</param>
        /// <returns>连接字符串</returns>
        public static string GetConnectionString(DatabaseType dbType, string dbName)
        {
            string key = Enum.GetName(typeof(DatabaseType), dbType);
            if (ConnectStringCache.ContainsKey(key))
            {
                // Both replacements search for the name GetDBName holds under the same key, so
                // they match only if the string contains that stored name; a string set through
                // BuildSqlConnectionStringByString with a different dbname argument comes back
                // unchanged.
                string connStr = ConnectStringCache[key] as string;
                // A database name wrapped in braces is swapped: a cached string containing
                // "{Main}", with GetDBName giving "Main" and dbName "Test", becomes "{Test}". So is
                // the name after "DataBase=", where the SQL Server and MySQL strings built here
                // hold it. The cached copy itself is never altered.
                connStr = connStr.Replace("{" + GetDBName(dbType) + "}", "{" + dbName + "}");
                connStr = connStr.Replace("DataBase=" + GetDBName(dbType), "DataBase=" + dbName);
                return connStr;
            }
            return string.Empty;
        }

        /// <summary>
        /// 当前的数据库名称
        /// </summary>
        public static string DataDBName
        {
            get { return GetDBName(DatabaseType.OperationDB); }
        }

        /// <summary>
        /// 系统数据库名称
        /// </summary>
        public static string SysDBName
        {
            get { return GetDBName(DatabaseType.SystemDB); }
        }

        /// <summary>
        /// 中央数据库名称
        /// </summary>
        public static string ServerDBName
        {
            get
            {
                return GetDBName(DatabaseType.ServerDB);
            }
        }


        /// <summary>
        /// 获取数据库名称
        /// </summary>
        /// <param name="dbType">数据库类型</param>
        /// <returns>数据库名称</returns>
        public static string GetDBName(DatabaseType dbType)
        {
            // For server engines this is the database name; for Access and SQLite it is the file
            // path, because those builders store the path here.
            string key = Enum.GetName(typeof(DatabaseType), dbType);
            if (DBNameCache.ContainsKey(key))
            {
                return DBNameCache[key] as string;
            }
            return string.Empty;
        }

        /// <summary>
        /// 获取数据库的提供
        /// </summary>
        /// <param name="dbType">数据库类型</param>
        /// <returns>提供者枚举</returns>
        public static DBProviderEnum GetDBProvider(DatabaseType dbType)
        {
            string key = Enum.GetName(typeof(DatabaseType), dbType);
            if (DBProviderCache.ContainsKey(key))
            {
                return (DBProviderEnum)DBProviderCache[key];
            }
            // A missing key falls back to SqlServer, so callers that branch on Oracle or MySql
            // treat an unbuilt database as SQL Server.
            return DBProviderEnum.SqlServer;
        }

        /// <summary>
        /// Database names or file paths under the same keys as ConnectStringCache; read by
        /// GetDBName, and through it by GetSchema and MachineName.
        /// </summary>
        private static Hashtable DBNameCache;
        /// <summary>
        /// Boxed DBProviderEnum values under the same keys; GetDBProvider unboxes them with a cast.
        /// </summary>
        private static Hashtable DBProviderCache;
        /// <summary>
        /// 构建数据库连接字符串
        /// </summary>
        /// <param name="dbType">数据库类型</param>
        public static void BuildDBConnectionString(DatabaseType dbType, DBProviderEnum dbProvider, string dbname, string server, int port, string user, string password)
        {
            //SQL Server
            if (dbProvider == DBProviderEnum.SqlServer)
            {
                // Each branch returns, so exactly one builder runs; a provider value that none of
                // these tests names leaves every cache as it was.
                BuildSqlConnectionString(dbType, dbname, server, port, user, password);
                return;
            }

            //Oracle
            if (dbProvider == DBProviderEnum.Oracle)
            {
                // Oracle takes the same server and port, but its builder writes them as
                // host:port/name rather than as separate keys.
                BuildOracleConnectionString(dbType, dbname, server, port, user, password);
                return;
            }

            //Access
            if (dbProvider == DBProviderEnum.Access)
            {
                // Access receives dbname as its file path; server and port are not passed.
                BuildAccessConnectionString(dbType, dbname, user, password);
                return;
            }

            //SQLite
            if (dbProvider == DBProviderEnum.SQLite)
            {
                // SQLite gets only the path and the password; user, server and port are dropped.
                BuildSQLiteConnectionString(dbType, dbname, password);
                return;
            }
            //MySql
            if (dbProvider == DBProviderEnum.MySql)
            {
                // The MySql builder takes server before dbname, unlike the others, so the
                // arguments are ordered here to match it.
                BuildMySqlConnectionString(dbType, server, dbname, port, user, password);
                return;
            }
        }

        /// <summary>
        /// 根据不同的数据库连接类型来初始化连接字符串
        /// </summary>
        /// <param name="dbType"></param>
        /// <param name="dbname"></param>
        public static void BuildSqlConnectionString(DatabaseType dbType, string dbname)
        {
            // These starting values are placeholders; the out parameters of GetDBSettings
            // overwrite all five before they are read.
            string dbserver = ""; int dbport = 1433; string dbuser = ""; string dbpassword = ""; int dblogintype = 0;
            GetDBSettings(out dbserver, out dbport, out dbuser, out dbpassword, out dblogintype);
            // A login type of 0 takes the three-argument overload, which uses the SqlConnFormat or
            // OleDbConnFormat setting and ignores user and password. Any other value builds a
            // user/password string, which itself falls back to the three-argument form when the
            // user is empty.
            if (dblogintype != 0)
            {
                BuildSqlConnectionString(dbType, dbname, dbserver, dbport, dbuser, dbpassword);
            }
            else
            {
                BuildSqlConnectionString(dbType, dbname, dbserver);
            }
        }


        /// <summary>
        /// 根据不同的数据库连接类型来初始化连接字符串
        /// </summary>
        /// <param name="dbType"></param>
        /// <param name="dbname"></param>
        public static void BuildSqlConnectionStringByIni(DatabaseType dbType, string dbname)
        {
            string dbserver = ""; int dbport = 1433; string dbuser = ""; string dbpassword = ""; int dblogintype = 0;
            // Same decision as BuildSqlConnectionString(dbType, dbname), but the values come from
            // MyCRMDB.ini, where a missing login type has 1 as its fallback and so leads to the
            // user/password path.
            GetDBIniSettings(out dbserver, out dbport, out dbuser, out dbpassword, out dblogintype);
            if (dblogintype != 0)
            {
                BuildSqlConnectionString(dbType, dbname, dbserver, dbport, dbuser, dbpassword);
            }
            else
            {
                BuildSqlConnectionString(dbType, dbname, dbserver);
            }
        }

        /// <summary>
        /// 通过一类数据库的ConnectionString的到另一类链接方式
        /// </summary>
        /// <param name="dbType">需要构建新的ConnectionString数据库类型</param>
        /// <param name="copyFromDBType">从另一类数据库中拷贝ConnectionString</param>
        public static void BuildDBConnectionString(DatabaseType dbType, DatabaseType copyFromDBType)
        {
            // Copies all three entries from copyFromDBType so both keys describe the same
            // database. The source should be built first, because a Hashtable indexer returns null
            // for an absent key and that null would be stored under the new key.
            string key = Enum.GetName(typeof(DatabaseType), dbType);
            string copyFromKey = Enum.GetName(typeof(DatabaseType), copyFromDBType);
            ConnectStringCache[key] = ConnectStringCache[copyFromKey];
            //DB Provider
            DBProviderCache[key] = DBProviderCache[copyFromKey];
            //DB
            DBNameCache[key] = DBNameCache[copyFromKey];
        }

        /// <summary>
        /// 根据登录方式构建SqlServer的DB连接字符
        /// </summary>
        /// <param name="dbname">数据库名称</param>
        /// <param name="server">服务器</param>
        /// <param name="port">端口</param>
        /// <param name="user">用户名</param>
        /// <param name="password">密码</param>
        /// <param name="dblogintype">登录方式</param>
        public static void BuildSqlConnectionString(DatabaseType dbType, string dbname, string server, int port, string user, string password, int dblogintype)
        {
            // Same branch on login type as the settings-based overloads, with the values passed
            // in.
            if (dblogintype != 0)
            {
                BuildSqlConnectionString(dbType, dbname, server, port, user, password);
            }
            else
            {
                BuildSqlConnectionString(dbType, dbname, server);
            }
        }

        /// <summary>
        /// 构建SqlServer的DB连接字符
        /// </summary>
        /// <param name="dbname">数据库名称</param>
        /// <param name="connectionString">连接字符</param>
        public static void BuildSqlConnectionStringByString(DatabaseType dbType, string connectionString, string dbname)
        {
            //SqlServer
            string key = Enum.GetName(typeof(DatabaseType), dbType);
            // The string is stored as given, without parsing, so dbname only sets what GetDBName
            // and GetSchema report; the provider is recorded as SqlServer whatever the string
            // holds.
            ConnectStringCache[key] = connectionString;
            DBNameCache[key] = dbname;

            DBProviderCache[key] = DBProviderEnum.SqlServer;
        }
        /// <summary>
        /// 构建SqlServer的DB连接字符
        /// </summary>
        /// <param name="dbname">数据库名称</param>
        /// <param name="server">服务器</param>
        /// <param name="port">端口</param>
        /// <param name="user">用户名</param>
        /// <param name="password">密码</param>
        public static void BuildSqlConnectionString(DatabaseType dbType, string dbname, string server, int port, string user, string password)
        {
            // An empty user means the three-argument overload builds the string and records the
            // caches, and this method stops there; user must be non-null for the Length check.
            if (user.Length == 0)
            {
                BuildSqlConnectionString(dbType, dbname, server);
                return;
            }
            // The default port 1433 and non-positive ports are left out; any other port is added
            // after a comma, e.g. server "db1" and port 1500 give "db1,1500".
            if (port > 0 && port != 1433)
            {
                server = server + "," + port.ToString();
            }
            // With those values, user "app" and database "Main" this gives
            // "Server=db1,1500;User=app;Password=...;DataBase=Main"; the "DataBase=" spelling is
            // what the two-argument GetConnectionString searches for when it renames the database.
            string connStr = string.Format("Server={0};User={1};Password={2};DataBase={3}",
                server,
                user,
                password,
                dbname);
            // The default of 15 adds nothing; a ConnectTimeout of 30 appends ";Connect
            // Timeout=30;".
            if (ConnectTimeout > 15)
            {
                connStr = connStr + ";Connect Timeout=" + ConnectTimeout + ";";
            }
            // The caches are written only once the string is complete, all three under the same
            // key.
            string key = Enum.GetName(typeof(DatabaseType), dbType);

            DBNameCache[key] = dbname;

            ConnectStringCache[key] = connStr;

            DBProviderCache[key] = DBProviderEnum.SqlServer;
        }

        /// <summary>
        /// 构建SqlServer的DB连接字符
        /// </summary>
        /// <param name="dbName">数据库名称</param>
        /// <param name="server">服务器</param>
        public static void BuildSqlConnectionString(DatabaseType dbType, string dbname, string server)
        {
            string key = Enum.GetName(typeof(DatabaseType), dbType);
            string connStr;
            // A server value that already contains "Data Source=", in any case, selects the
            // OleDbConnFormat setting; otherwise SqlConnFormat is used. In both, {0} receives the
            // server text and {1} the database name.
            if (server.IndexOf("Data Source=", StringComparison.OrdinalIgnoreCase) == -1)
            {
                //IntegratedSecurity=SSPI
                connStr = string.Format(PubConstant.GetAppSetting("SqlConnFormat"), server, dbname);
            }
            else
            {
                // Both formats come from AppSettingCache; if the setting was never loaded,
                // GetAppSetting returns an empty string and string.Format turns that into an empty
                // connection string.
                connStr = string.Format(PubConstant.GetAppSetting("OleDbConnFormat"), server, dbname);
            }

            ConnectStringCache[key] = connStr;

            DBNameCache[key] = dbname;
            DBProviderCache[key] = DBProviderEnum.SqlServer;
        }

        /// <summary>
        /// 构建Oracle的DB连接字符
        /// </summary>
        /// <param name="dbName">数据库名称</param>
        /// <param name="server">服务器</param>
        public static void BuildOracleConnectionString(DatabaseType dbType, string dbname, string server, int port, string user, string password)
        {
            string key = Enum.GetName(typeof(DatabaseType), dbType);
            string connStr;
            // An empty server or "local", "(local)" or "localhost" in any case counts as local:
            // dbname alone becomes the Data Source and the port is not used.
            if (server.Length == 0 || server.Equals("local", StringComparison.OrdinalIgnoreCase) || server.Equals("(local)", StringComparison.OrdinalIgnoreCase) || server.Equals("localhost", StringComparison.OrdinalIgnoreCase))
            {
                connStr = string.Format("Data Source={0};User ID={1};Password={2}", dbname, user, password);
            }
            else
            {
                // Otherwise a host:port/name source is built, e.g. server "dbhost", port 1521 and
                // dbname "orcl" give "Data Source=dbhost:1521/orcl". Unlike the SQL Server and
                // MySQL builders, the port is always written, even when it is 0.
                connStr = string.Format("Data Source={0}:{1}/{2};User ID={3};Password={4}", server, port, dbname, user, password);
            }
            DBNameCache[key] = dbname;

            ConnectStringCache[key] = connStr;

            DBProviderCache[key] = DBProviderEnum.Oracle;
        }

        /// <summary>
        /// 构建Access的DB连接字符
        /// </summary>
        public static void BuildAccessConnectionString(DatabaseType dbType, string dbpath, string user, string password)
        {
            string key = Enum.GetName(typeof(DatabaseType), dbType);
            string connStr;
            // In the OleDbAccessConnFormat setting {0} is the path, {1} the user and {2} the
            // password; the path is also stored as the database name.
            connStr = string.Format(GetAppSetting("OleDbAccessConnFormat"), dbpath, user, password);
            ConnectStringCache[key] = connStr;

            DBNameCache[key] = dbpath;

            DBProviderCache[key] = DBProviderEnum.Access;
        }

        /// <summary>
        /// 构建Access2010的DB连接字符
        /// </summary>
        public static void BuildAccess2010ConnectionString(DatabaseType dbType, string dbpath, string user, string password)
        {
            string key = Enum.GetName(typeof(DatabaseType), dbType);
            string connStr;
            // Here the format is fixed in code rather than read from a setting, and {2} fills both
            // the database password and the Password key; the provider is still recorded as
            // Access.
            connStr = string.Format("Provider=Microsoft.ACE.OLEDB.12.0;Data Source={0};Jet OLEDB:Database Password={2};User Id={1};Password={2};", dbpath, user, password);
            ConnectStringCache[key] = connStr;

            DBNameCache[key] = dbpath;

            DBProviderCache[key] = DBProviderEnum.Access;
        }

        /// <summary>
        /// 构建SQLite的DB连接字符
        /// </summary>
        public static void BuildSQLiteConnectionString(DatabaseType dbType, string dbpath, string password)
        {
            string key = Enum.GetName(typeof(DatabaseType), dbType);
            string connStr;
            // In the SQLiteConnFormat setting {0} is the file path and {1} the password; the
            // setting must be loaded before this runs.
            connStr = string.Format(GetAppSetting("SQLiteConnFormat"), dbpath, password);
            ConnectStringCache[key] = connStr;

            DBNameCache[key] = dbpath;

            DBProviderCache[key] = DBProviderEnum.SQLite;
        }
        /// <summary>
        /// 构建MySql的DB连接字符
        /// </summary>
        /// <param name="dbName">数据库名称</param>
        /// <param name="server">服务器</param>
        public static void BuildMySqlConnectionString(DatabaseType dbType, string server, string dbname, int port, string user, string password)
        {
            string key = Enum.GetName(typeof(DatabaseType), dbType);
            string connStr;
            // The port part is left out for the default 3306 and for non-positive ports; port 3307
            // inserts "Port=3307;" after the host. The template is filled on the next line, so
            // only {0} to {3} act as placeholders.
            connStr = "Host={0};" + (port <= 0 || port == 3306 ? "" : "Port=" + port.ToString() + ";") + "DataBase={1};User={2};Password={3};";
            connStr = string.Format(connStr, server, dbname, user, password);
            // The string already ends in ";", so the timeout is appended without a leading
            // separator, e.g. "...Password=x;Connect Timeout=30;".
            if (ConnectTimeout > 15)
            {
                connStr = connStr + "Connect Timeout=" + ConnectTimeout + ";";
            }

            DBNameCache[key] = dbname;

            ConnectStringCache[key] = connStr;

            DBProviderCache[key] = DBProviderEnum.MySql;
        }

        public static int CommandTimeout;
        /// <summary>
        /// 本地连接超时时间
        /// </summary>
        public static int ConnectTimeout = 15; //15秒；

        public static void GetDBSettings(out string dbserver, out int dbport, out string dbuser, out string dbpassword, out int dblogintype)
        {
            // The five values are taken from the application Settings as stored; no decryption is
            // applied here, unlike GetDBIniSettings.
            dbserver = TALVITOR.DBUtility.Properties.Settings.Default.dbserver;
            dbport = TALVITOR.DBUtility.Properties.Settings.Default.dbport;
            dbuser = TALVITOR.DBUtility.Properties.Settings.Default.dbuser;
            dbpassword = TALVITOR.DBUtility.Properties.Settings.Default.dbpassword;
            dblogintype = TALVITOR.DBUtility.Properties.Settings.Default.dblogintype;
        }

        public static string DbServer
        {
            // Reads Settings on each access, so it reflects a SetDBSettings call at once.
            get { return TALVITOR.DBUtility.Properties.Settings.Default.dbserver; }
        }

        public static void SetDBSettings(string dbserver, int dbport, string dbuser, string dbpassword, int dblogintype)
        {
            TALVITOR.DBUtility.Properties.Settings.Default.dbserver = dbserver;
            TALVITOR.DBUtility.Properties.Settings.Default.dbport = dbport;
            TALVITOR.DBUtility.Properties.Settings.Default.dbuser = dbuser;
            TALVITOR.DBUtility.Properties.Settings.Default.dbpassword = dbpassword;
            TALVITOR.DBUtility.Properties.Settings.Default.dblogintype = dblogintype;
            // Save persists the changed Settings values; without it they would last only for this
            // process.
            TALVITOR.DBUtility.Properties.Settings.Default.Save();
        }



        public static void GetDBIniSettings(out string dbserver, out int dbport, out string dbuser, out string dbpassword, out int dblogintype)
        {
            // The path comes from FileHelper.GetFullFileName; the checks below treat an empty read
            // as an absent value.
            TALVITOR.Utility.INIFile ini = new TALVITOR.Utility.INIFile(TALVITOR.Utility.FileHelper.GetFullFileName("MyCRMDB.ini"));
            dbserver = ini.IniReadValue("DbConn", "dbserver");
            // An empty server becomes "localhost" without decryption; a non-empty one is
            // decrypted.
            if (dbserver.Length > 0)
            {
                dbserver = TALVITOR.Utility.TypeConvert.DecryptToString(dbserver);
            }
            else
            {
                dbserver = "localhost";
            }
            // The port text is decrypted before it is parsed, and 1433 is the fallback passed to
            // ToInt.
            dbport = TALVITOR.Utility.TypeConvert.ToInt(TALVITOR.Utility.TypeConvert.DecryptToString(ini.IniReadValue("DbConn", "dbport")), 1433);
            dbuser = TALVITOR.Utility.TypeConvert.DecryptToString(ini.IniReadValue("DbConn", "dbuser"));
            // The password, like the server, is decrypted only when non-empty, whereas dbuser is
            // passed to DecryptToString even when empty.
            dbpassword = ini.IniReadValue("DbConn", "dbpassword");
            if (dbpassword.Length > 0)
            {
                dbpassword = TALVITOR.Utility.TypeConvert.DecryptToString(dbpassword);
            }
            // The login type is stored unencrypted and has 1 as the fallback passed to ToInt.
            dblogintype = TALVITOR.Utility.TypeConvert.ToInt(ini.IniReadValue("DbConn", "dblogintype"), 1);
        }

        public static void SetDBIniSettings(string dbserver, int dbport, string dbuser, string dbpassword, int dblogintype)
        {
            TALVITOR.Utility.INIFile ini = new TALVITOR.Utility.INIFile(TALVITOR.Utility.FileHelper.GetFullFileName("MyCRMDB.ini"));
            // Mirrors GetDBIniSettings: every value but the login type is encrypted, matching the
            // one value the reader parses without decryption.
            ini.IniWriteValue("DbConn", "dbserver", TALVITOR.Utility.TypeConvert.EncryptToString(dbserver));
            ini.IniWriteValue("DbConn", "dbport", TALVITOR.Utility.TypeConvert.EncryptToString(dbport.ToString()));
            ini.IniWriteValue("DbConn", "dbuser", TALVITOR.Utility.TypeConvert.EncryptToString(dbuser));
            ini.IniWriteValue("DbConn", "dbpassword", TALVITOR.Utility.TypeConvert.EncryptToString(dbpassword));
            ini.IniWriteValue("DbConn", "dblogintype", dblogintype.ToString());
        }


        public static void GetRemoteSettings(out string remote_hostname, out int remote_port)
        {
            // Host and port are read as plain text from MyCRMDB.ini; 1113 is the port fallback and
            // an empty host becomes "localhost".
            TALVITOR.Utility.INIFile ini = new TALVITOR.Utility.INIFile(TALVITOR.Utility.FileHelper.GetFullFileName("MyCRMDB.ini"));
            remote_hostname = ini.IniReadValue("DbConn", "remote_hostname");
            remote_port = TALVITOR.Utility.TypeConvert.ToInt(ini.IniReadValue("DbConn", "remote_port"), 1113);

            if (remote_hostname.Length == 0)
            {
                remote_hostname = "localhost";
            }

        }
        public static void GetRemoteEncryptSettings(out string remote_hostname, out int remote_port)
        {
            // Reads MyCRMUpgrade.ini from the current directory rather than the
            // FileHelper.GetFullFileName path, and decrypts both values through VariableHelper
            // instead of TypeConvert.
            TALVITOR.Utility.INIFile ini = new TALVITOR.Utility.INIFile(System.IO.Path.Combine(TALVITOR.Utility.FileHelper.GetCurrentDirectory(), "MyCRMUpgrade.ini"));
            remote_hostname = VariableHelper.DecryptToString(ini.IniReadValue("DbConn", "remote_hostname"));
            remote_port = TALVITOR.Utility.TypeConvert.ToInt(VariableHelper.DecryptToString(ini.IniReadValue("DbConn", "remote_port")), 1113);

            if (remote_hostname.Length == 0)
            {
                remote_hostname = "localhost";
            }

        }

        public static void SetRemoteSettings(string remote_hostname, int remote_port, bool IsEncrypt)
        {
            TALVITOR.Utility.INIFile ini = new TALVITOR.Utility.INIFile(System.IO.Path.Combine(TALVITOR.Utility.FileHelper.GetCurrentDirectory(), "MyCRMUpgrade.ini"));
            // Both values go through VariableHelper.EncryptToString, the form the two decrypting
            // getters read back.
            ini.IniWriteValue("DbConn", "remote_port", VariableHelper.EncryptToString(remote_port.ToString()));
            ini.IniWriteValue("DbConn", "remote_hostname", VariableHelper.EncryptToString(remote_hostname));
        }

        public static void GetRemoteSettings(out string remote_hostname, out int remote_port, bool IsEncrypt)
        {
            TALVITOR.Utility.INIFile ini = new TALVITOR.Utility.INIFile(System.IO.Path.Combine(TALVITOR.Utility.FileHelper.GetCurrentDirectory(), "MyCRMUpgrade.ini"));
            // Same file, keys, decryption and fallbacks as GetRemoteEncryptSettings.
            remote_hostname = VariableHelper.DecryptToString(ini.IniReadValue("DbConn", "remote_hostname"));
            remote_port = TALVITOR.Utility.TypeConvert.ToInt(VariableHelper.DecryptToString(ini.IniReadValue("DbConn", "remote_port")), 1113);

            if (remote_hostname.Length == 0)
            {
                remote_hostname = "localhost";
            }

        }

        public static void SetRemoteSettings(string remote_hostname, int remote_port)
        {
            TALVITOR.Utility.INIFile ini = new TALVITOR.Utility.INIFile(System.IO.Path.Combine(TALVITOR.Utility.FileHelper.GetCurrentDirectory(), "MyCRMUpgrade.ini"));
            // Host and port are written as plain text into MyCRMUpgrade.ini.
            ini.IniWriteValue("DbConn", "remote_hostname", remote_hostname);
            ini.IniWriteValue("DbConn", "remote_port", remote_port.ToString());
        }


        /// <summary>
        /// 设置指定名称的应用程序配置项的值
        /// </summary>
        /// <param name="settingName">配置项</param>
        public static void SetAppSetting(string settingName, object settingValue)
        {
            // The table ignores case, so "SqlConnFormat" and "sqlconnformat" are one entry; the
            // Contains check chooses between overwriting and Add, since Add throws on an existing
            // key.
            if (AppSettingCache.Contains(settingName))
            {
                AppSettingCache[settingName] = settingValue;
            }
            else
            {
                AppSettingCache.Add(settingName, settingValue);
            }
        }

        /// <summary>
        /// 获取指定名称的应用程序配置项的值
        /// </summary>
        /// <param name="settingName">配置项</param>
        public static string GetAppSetting(string settingName)
        {
            // A Hashtable indexer gives null for a missing key, which comes back as an empty
            // string; any other value is turned into text with ToString.
            object appSetting = AppSettingCache[settingName];
            if (appSetting == null)
            {
                return string.Empty;
            }
            return appSetting.ToString();
        }
        /// <summary>
        /// 获取指定名称的应用程序配置项的值
        /// </summary>
        /// <param name="settingName">配置项</param>
        public static bool GetAppSettingBoolean(string settingName)
        {
            // A missing setting therefore reads as false.
            return GetAppSettingBoolean(settingName, false);
        }

        /// <summary>
        /// 获取指定名称的应用程序配置项的值
        /// </summary>
        /// <param name="settingName">配置项</param>
        public static bool GetAppSettingBoolean(string settingName, bool defaultValue)
        {
            object appSetting = AppSettingCache[settingName];
            if (appSetting == null)
            {
                return defaultValue;
            }
            // Only the exact text "true" counts; "True" or "1" read as false, while a missing
            // setting returns defaultValue.
            return appSetting.ToString() == "true";
        }
        /// <summary>
        /// 获取指定名称的应用程序配置项的值
        /// </summary>
        /// <param name="settingName">配置项</param>
        public static int GetAppSettingInteger(string settingName)
        {
            // A missing or unparsable setting therefore reads as 0.
            return GetAppSettingInteger(settingName, 0);
        }

        /// <summary>
        /// 获取指定名称的应用程序配置项的值
        /// </summary>
        /// <param name="settingName">配置项</param>
        public static int GetAppSettingInteger(string settingName, int defaultValue)
        {
            object appSetting = AppSettingCache[settingName];
            if (appSetting == null)
            {
                return defaultValue;
            }
            else
            {
                try
                {
                    // A value that does not parse, e.g. "30s", falls back to defaultValue; "30"
                    // gives 30.
                    return int.Parse(appSetting.ToString());
                }
                catch
                {
                    return defaultValue;
                }
            }
        }

        /// <summary>
        /// Settings keyed without regard to case, as set up in the static constructor; values are
        /// kept as objects and converted by the getters.
        /// </summary>
        public static Hashtable AppSettingCache;
        #endregion

        #region 架构与表名
        /// <summary>
        /// Prefix of the tables in the system database, for example "SysDB.dbo." ("SysDB." on
        /// Oracle); empty while no system database is built.
        /// </summary>
        public static string SysSchema
        {
            get { return GetSchema(DatabaseType.SystemDB); }
        }

        /// <summary>
        /// Prefix of the tables in the central database, where a shop login reads its menus and
        /// rights.
        /// </summary>
        public static string HisSchema
        {
            get { return GetSchema(DatabaseType.ServerDB); }
        }

        private static string GetSchema(DatabaseType dbType)
        {
            string dbName = GetDBName(dbType);
            if (string.IsNullOrEmpty(dbName))
            {
                return string.Empty;
            }
            // A database with no recorded provider counts as SqlServer here, so it gets the
            // ".dbo." suffix.
            return GetDBProvider(dbType) == DBProviderEnum.Oracle ? dbName + "." : dbName + ".dbo.";
        }

        /// <summary>
        /// 业务库是否为Oracle
        /// </summary>
        public static bool IsOracle
        {
            // Checks only the operation database; an unbuilt one counts as SqlServer, so this is
            // then false.
            get { return DBProvider == DBProviderEnum.Oracle; }
        }

        /// <summary>
        /// 获取连接参数: the value of the key in the operation database's connection string, else
        /// the application setting of that name.
        /// </summary>
        public static string GetConnectionPara(string paraName)
        {
            // Parses the current operation connection string into key/value pairs, whose lookup
            // ignores case: for "Server=db1,1500;User=app;..." a paraName of "server" gives
            // "db1,1500". A key that is not in the string falls through to the application setting
            // of that name.
            System.Data.Common.DbConnectionStringBuilder builder = new System.Data.Common.DbConnectionStringBuilder();
            builder.ConnectionString = ConnectionString;
            object value;
            if (builder.TryGetValue(paraName, out value))
            {
                return value.ToString();
            }
            return GetAppSetting(paraName);
        }

        /// <summary>
        /// POS系统的消息模版表
        /// </summary>
        public const string Tb_SYSTEM_CLMSGTEMPLATE = "TB_SYSTEM_CLMsgTemplate";
        /// <summary>
        /// POS系统的消息表
        /// </summary>
        public const string Tb_SYSTEM_CLMESSAGE = "TB_SYSTEM_CLMessage";
        #endregion

        private static string _businessType = string.Empty;
        /// <summary>
        /// 业务类型 of a POS, which names its exchange task table.
        /// </summary>
        public static string BusinessType
        {
            get { return _businessType; }
            set { _businessType = value; }
        }

        private static string _fixHandle = string.Empty;
        /// <summary>
        /// Handle of this client's rows in the user log (TB_LOG_USER.HANDLE).
        /// </summary>
        public static string FixHandle
        {
            get { return _fixHandle; }
            set { _fixHandle = value; }
        }

        /// <summary>
        /// Not set in the static constructor, so FactoryName is null until assigned, unlike the
        /// other text holders here, which start empty.
        /// </summary>
        private static string _factoryname;
        public static string FactoryName
        {
            get
            { return _factoryname; }
            set
            { _factoryname = value; }
        }

        private static bool _ispos;
        public static bool IsPOS
        {
            get { return _ispos; }
            set { _ispos = value; }
        }
        private static string _machineid;
        public static string MachineId
        {
            get { return _machineid; }
            set { _machineid = value; }
        }
        private static bool _posInServerDB;
        public static bool POSInServerDB
        {
            get { return _posInServerDB; }
            set { _posInServerDB = value; }
        }
        private static string _whcodeOfPOS;
        public static string WhCodeOfPOS
        {
            get { return _whcodeOfPOS; }
            set { _whcodeOfPOS = value; }
        }

        public static bool cultureIsEn;

        private static string _ftpserver;
        private static string _ftpuser;
        private static string _ftppassword;
        /// <summary>
        /// Set to 21 in the static constructor, the standard FTP control port.
        /// </summary>
        private static int _ftpport;

        public static string FTPServer
        {
            get { return _ftpserver; }
            set { _ftpserver = value; }
        }

        public static int FTPPort
        {
            get { return _ftpport; }
            set { _ftpport = value; }
        }

        public static string FTPUser
        {
            get { return _ftpuser; }
            set { _ftpuser = value; }
        }

        public static string FTPPassword
        {
            get { return _ftppassword; }
            set { _ftppassword = value; }
        }




        public PubConstant()
        {
        }
        /// <summary>
        /// Runs before any static member is used, so every table exists before the first Build or
        /// Get call; each Hashtable is wrapped by Hashtable.Synchronized, which makes a single read
        /// or write thread-safe on its own.
        /// </summary>
        static PubConstant()
        {
            _machine = string.Empty;
            _ftpserver = string.Empty;
            _ftpuser = string.Empty;
            _ftppassword = string.Empty;
            _ftpport = 21;

            _whcodeOfPOS = "";
            _machineid = string.Empty;
            _posInServerDB = false;
            _ispos = false;
            cultureIsEn = false;

            ConnectStringCache = Hashtable.Synchronized(new Hashtable());
            DBNameCache = Hashtable.Synchronized(new Hashtable());
            DBProviderCache = Hashtable.Synchronized(new Hashtable());
            // Only AppSettingCache uses an ordinal case-insensitive comparer; the three database
            // tables compare keys exactly, and their keys always come from Enum.GetName.
            AppSettingCache = Hashtable.Synchronized(new Hashtable(StringComparer.OrdinalIgnoreCase));

            CommandTimeout = 0;
        }

        /// <summary>
        /// Empty until MachineName first computes a value and keeps it.
        /// </summary>
        private static string _machine;
        public static string MachineName
        {
            get
            {
                // Computed once and then cached, so later changes to the operation database do not
                // refresh it; the OperationDB name must be built before the first read.
                if (_machine.Length == 0)
                {
                    string key = Enum.GetName(typeof(DatabaseType), DatabaseType.OperationDB);
                    // A database name without a '.' leads to the Windows machine name; one
                    // containing a '.' leads to the DNS host name instead.
                    if (DBNameCache[key].ToString().IndexOf('.') == -1)
                    {
                        _machine = System.Environment.MachineName;
                    }
                    else
                    {
                        _machine = System.Net.Dns.GetHostName();
                        System.Net.IPAddress[] addresses = System.Net.Dns.GetHostAddresses(_machine);
                        // With more than one address, the text of the second is appended with no
                        // separator, e.g. host "pos01" with two addresses gives "pos01" followed
                        // directly by the second address's text.
                        if (addresses.Length > 1)
                        {
                            _machine += addresses[1].ToString();
                        }
                    }
                }
                return _machine;
            }
        }
    }
}
