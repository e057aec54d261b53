using System;
using System.Collections;
using System.Data.SqlClient;
using System.IO;
using TALVITOR.DBUtility;
using TALVITOR.Utility;
using Xunit;

namespace TALVITOR.Tests
{
    /// <summary>
    /// 004 jobs that run without a database server. PubConstant and LoginInformation are static,
    /// so tests that change them share this collection.
    /// </summary>
    [Collection("PubConstant")]
    public class DBUtilityTests
    {
        [Fact]
        public void PubConstant_BuildsSqlServerStringThatSqlClientReads()
        {
            PubConstant.ConnectTimeout = 15;
            PubConstant.BuildDBConnectionString(DatabaseType.Report, DBProviderEnum.SqlServer, "db1", "srv", 1500, "sa", "pw");

            string cs = PubConstant.GetConnectionString(DatabaseType.Report);
            Assert.Equal("Server=srv,1500;User=sa;Password=pw;DataBase=db1", cs);
            Assert.Equal(DBProviderEnum.SqlServer, PubConstant.GetDBProvider(DatabaseType.Report));
            Assert.Equal("db1", PubConstant.GetDBName(DatabaseType.Report));
            SqlConnectionStringBuilder b = new SqlConnectionStringBuilder(cs);
            Assert.Equal("srv,1500", b.DataSource);
            Assert.Equal("sa", b.UserID);
            Assert.Equal("db1", b.InitialCatalog);
            // The same server's string for another database, as frmDBManager asks for master.
            Assert.Equal("Server=srv,1500;User=sa;Password=pw;DataBase=master", PubConstant.GetConnectionString(DatabaseType.Report, "master"));
        }

        [Fact]
        public void PubConstant_SqlServerDefaultPortAndLoginRules()
        {
            PubConstant.ConnectTimeout = 15;
            PubConstant.SetAppSetting("SqlConnFormat", "Data Source={0};Initial Catalog={1};Integrated Security=SSPI");
            // No user: the format string; port 1433 is left out.
            PubConstant.BuildDBConnectionString(DatabaseType.Report, DBProviderEnum.SqlServer, "db2", "srv", 1433, "", "");
            Assert.Equal("Data Source=srv;Initial Catalog=db2;Integrated Security=SSPI", PubConstant.GetConnectionString(DatabaseType.Report));
            // Login type 1 with a user, and a longer timeout appended.
            PubConstant.ConnectTimeout = 30;
            PubConstant.BuildSqlConnectionString(DatabaseType.Report, "db3", "srv", 1433, "sa", "pw", 1);
            PubConstant.ConnectTimeout = 15;
            Assert.Equal("Server=srv;User=sa;Password=pw;DataBase=db3;Connect Timeout=30;", PubConstant.GetConnectionString(DatabaseType.Report));
        }

        [Fact]
        public void PubConstant_BuildsOracleAccessAndMySqlStrings()
        {
            PubConstant.BuildDBConnectionString(DatabaseType.Log, DBProviderEnum.Oracle, "orcl", "dbhost", 1521, "scott", "tiger");
            Assert.Equal("Data Source=dbhost:1521/orcl;User ID=scott;Password=tiger", PubConstant.GetConnectionString(DatabaseType.Log));
            Assert.Equal(DBProviderEnum.Oracle, PubConstant.GetDBProvider(DatabaseType.Log));
            PubConstant.BuildDBConnectionString(DatabaseType.Log, DBProviderEnum.Oracle, "orcl", "localhost", 1521, "scott", "tiger");
            Assert.Equal("Data Source=orcl;User ID=scott;Password=tiger", PubConstant.GetConnectionString(DatabaseType.Log));

            PubConstant.SetAppSetting("OleDbAccessConnFormat", "Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};User Id={1};Password={2}");
            PubConstant.BuildDBConnectionString(DatabaseType.History, DBProviderEnum.Access, "/data/a.mdb", "", 0, "admin", "x");
            Assert.Equal("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=/data/a.mdb;User Id=admin;Password=x", PubConstant.GetConnectionString(DatabaseType.History));
            Assert.Equal(DBProviderEnum.Access, PubConstant.GetDBProvider(DatabaseType.History));
            PubConstant.BuildAccess2010ConnectionString(DatabaseType.History, "a.accdb", "admin", "x");
            Assert.Equal("Provider=Microsoft.ACE.OLEDB.12.0;Data Source=a.accdb;Jet OLEDB:Database Password=x;User Id=admin;Password=x;", PubConstant.GetConnectionString(DatabaseType.History));

            PubConstant.BuildDBConnectionString(DatabaseType.History, DBProviderEnum.MySql, "shop", "myhost", 3306, "root", "pw");
            Assert.Equal("Host=myhost;DataBase=shop;User=root;Password=pw;", PubConstant.GetConnectionString(DatabaseType.History));
        }

        [Fact]
        public void PubConstant_CopiesEntriesAndSwapsBracedDatabaseName()
        {
            PubConstant.BuildSqlConnectionStringByString(DatabaseType.Report, "Server=s;Database={Main};User=u", "Main");
            Assert.Equal("Server=s;Database={Test};User=u", PubConstant.GetConnectionString(DatabaseType.Report, "Test"));
            Assert.Equal("Server=s;Database={Main};User=u", PubConstant.GetConnectionString(DatabaseType.Report));

            PubConstant.BuildDBConnectionString(DatabaseType.PubData, DatabaseType.Report);
            Assert.Equal("Server=s;Database={Main};User=u", PubConstant.GetConnectionString(DatabaseType.PubData));
            Assert.Equal("Main", PubConstant.GetDBName(DatabaseType.PubData));
        }

        [Fact]
        public void PubConstant_DBIniSettingsRoundTripEncrypted()
        {
            string ini = FileHelper.GetFullFileName("MyCRMDB.ini");
            try
            {
                PubConstant.SetDBIniSettings("dbhost", 1500, "sa", "secret", 1);
                Assert.DoesNotContain("dbhost", File.ReadAllText(ini));

                string server, user, password;
                int port, loginType;
                PubConstant.GetDBIniSettings(out server, out port, out user, out password, out loginType);
                Assert.Equal("dbhost", server);
                Assert.Equal(1500, port);
                Assert.Equal("sa", user);
                Assert.Equal("secret", password);
                Assert.Equal(1, loginType);
            }
            finally
            {
                File.Delete(ini);
            }
        }

        [Fact]
        public void CLConnection_ChoosesConnectionByProvider()
        {
            Assert.IsType<SqlConnection>(new CLConnection("Server=s;Database=d", DBProviderEnum.SqlServer).Connection);
            Assert.Equal("OracleConnection", new CLConnection("Data Source=orcl", DBProviderEnum.Oracle).Connection.GetType().Name);
            // Access and OleDb get an OleDbConnection, which Mono does not implement (its
            // constructor throws and its finalizer then ends the process), so it is not built here.

            PubConstant.BuildSqlConnectionStringByString(DatabaseType.History, "Server=h;Database=only_history", "only_history");
            Assert.Equal(DatabaseType.History, new CLConnection("Server=h;Database=only_history", DBProviderEnum.SqlServer).DatabaseType);
        }

        [Fact]
        public void CLConnection_OpenFailsWithSqlExceptionWhenNoServerListens()
        {
            CLConnection conn = new CLConnection("Server=127.0.0.1,1;Database=d;User=sa;Password=x;Connect Timeout=3", DBProviderEnum.SqlServer);
            Assert.Throws<SqlException>(() => conn.Open());
            Assert.False(conn.HasTransaction);
            // A begin that cannot open the connection leaves no transaction level behind.
            Assert.Throws<SqlException>(() => conn.BeginTransaction());
            Assert.False(conn.HasTransaction);
            Assert.Equal(System.Data.ConnectionState.Closed, conn.State);
        }

        [Fact]
        public void VariableHelper_ReplacesLoginAndSettingVariables()
        {
            LoginInformation.LoginUserCode = "u01";
            LoginInformation.LoginDate = new DateTime(2024, 3, 31);
            Assert.Equal("c='u01' and d>='2024-03-31'", VariableHelper.GetVariableValue("c='@LoginUserCode@' and d>='@LoginDate@'"));
            // A token no rule knows is left as it is.
            Assert.Equal("x=@Unknown@", VariableHelper.GetVariableValue("x=@Unknown@"));
            // With a % the names run from @ to !, and settings fill them.
            PubConstant.SetAppSetting("WhOfTest", "A01");
            Assert.Equal("in %A01", VariableHelper.GetVariableValue("in %@WhOfTest!"));
            // A '!' before the first @, as in "!=", is not taken as a name's end.
            Assert.Equal("a!=1 and b like '%A01'", VariableHelper.GetVariableValue("a!=1 and b like '%@WhOfTest!'"));
            PubConstant.SetAppSetting("POSBA", "B01");
            Assert.Equal("ba='B01'", VariableHelper.GetVariableValue("ba='@POSBA@'"));
        }

        [Fact]
        public void VariableHelper_DefaultValuesAndNames()
        {
            LoginInformation.LoginDate = new DateTime(2024, 3, 31);
            LoginInformation.AccPeriod = 0;
            Assert.Equal("2024-03-31", VariableHelper.GetDefaultValue("@LoginDate@"));
            Assert.Equal("2024-02-29", VariableHelper.GetDefaultValue("@QueryDate@"));
            Assert.Equal("3", VariableHelper.GetDefaultValue("@LoginMonth@"));
            Assert.Equal(string.Empty, VariableHelper.GetDefaultValue(string.Empty));

            Assert.Equal("@LoginDate@", VariableHelper.GetVariableNameEN("@登录日期@"));
            Assert.Equal("@登录日期@", VariableHelper.GetVariableNameCN("@LoginDate@"));
            Assert.Equal("采购直传", VariableHelper.GetFormatShowName("%cd%"));
            Assert.Equal("%CD%", VariableHelper.GetFromatCode("采购直传"));
        }

        [Fact]
        public void VariableHelper_DBParaStringRoundTripAndBadString()
        {
            string s = VariableHelper.CreateDBParaString("10.0.0.5", (int)DBProviderEnum.Oracle, 1, "sa", "pw", 1521);
            string ip, user, password;
            int provider, loginType, port;
            VariableHelper.GetDBParasFromString(s, out ip, out provider, out loginType, out user, out password, out port);
            Assert.Equal("10.0.0.5", ip);
            Assert.Equal(DBProviderEnum.Oracle, (DBProviderEnum)provider);
            Assert.Equal(1, loginType);
            Assert.Equal("sa", user);
            Assert.Equal("pw", password);
            Assert.Equal(1521, port);

            VariableHelper.GetDBParasFromString("a,b", out ip, out provider, out loginType, out user, out password, out port);
            Assert.Equal("system", user);
            Assert.Equal(1433, port);
            Assert.Equal(DBProviderEnum.SqlServer, (DBProviderEnum)provider);
        }

        [Fact]
        public void DBCommandItemCollection_QueuesCommandsAndRejectsOthers()
        {
            DBCommandItemCollection items = new DBCommandItemCollection();
            items.AddBeginTran(DBServerType.SqlServer);
            items.AddExecuteSQL(DBServerType.SqlServer, "update t set a=1");
            Assert.Equal(-1, items.AddBatchExecuteSQL(DBServerType.SqlClient, string.Empty));
            Assert.Equal(2, items.Count);
            Assert.Equal(DBCommandType.ExecuteSQL, items[1].SQLType);
            Assert.Equal(DBCommandType.BeginTran, items[0].SQLType);
            Assert.Throws<ArgumentException>(() => ((IList)items).Add("select 1"));
        }
    }
}
