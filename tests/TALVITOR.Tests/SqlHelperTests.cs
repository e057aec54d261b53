using System;
using System.Data;
using System.Data.SqlClient;
using TALVITOR.DBUtility;
using Xunit;

namespace TALVITOR.Tests
{
    /// <summary>
    /// DBUtility's SqlHelper and CLConnection on Mono's SqlClient against the SQL Server stand-in.
    /// </summary>
    public class SqlHelperTests : IClassFixture<SqlServerFixture>
    {
        private readonly SqlServerFixture server;

        public SqlHelperTests(SqlServerFixture server)
        {
            this.server = server;
        }

        private CLConnection Open()
        {
            CLConnection conn = new CLConnection(server.ConnectionString(SqlServerFixture.AccountDatabase), DBProviderEnum.SqlServer);
            conn.Open();
            return conn;
        }

        private static int Run(CLConnection conn, string sql, params SqlParameter[] ps)
        {
            return SqlHelper.ExecuteNonQuery((SqlConnection)conn.Connection, CommandType.Text, sql, ps);
        }

        [Fact]
        public void SqlHelper_InsertsWithParametersAndReadsRowsBackTyped()
        {
            using (CLConnection conn = Open())
            {
                Run(conn, "CREATE TABLE sq_item (id int IDENTITY(1,1) PRIMARY KEY, code nvarchar(20) NOT NULL, price decimal(18,2), made datetime, active bit)");
                Assert.Equal(1, Run(conn, "INSERT INTO sq_item (code, price, made, active) VALUES (@code, @price, @made, @active)",
                    new SqlParameter("@code", "货品A"), new SqlParameter("@price", 12.5m), new SqlParameter("@made", new DateTime(2024, 3, 1, 8, 30, 0)), new SqlParameter("@active", true)));
                DataTable t = SqlHelper.ExecuteDataTable((SqlConnection)conn.Connection, CommandType.Text,
                    "SELECT id, code, price, made, active FROM sq_item WHERE code = @code", new SqlParameter("@code", "货品A"));
                Assert.Equal(1, t.Rows.Count);
                Assert.Equal(1, t.Rows[0]["id"]);
                Assert.Equal(12.5m, t.Rows[0]["price"]);
                Assert.Equal(new DateTime(2024, 3, 1, 8, 30, 0), t.Rows[0]["made"]);
                Assert.Equal(true, t.Rows[0]["active"]);
            }
        }

        [Fact]
        public void SqlHelper_StoredProcedureFillsOutputParameterAndReturnValue()
        {
            using (CLConnection conn = Open())
            {
                Run(conn, "CREATE PROCEDURE sq_next @seed int, @next int OUTPUT, @text nvarchar(20) OUTPUT AS BEGIN IF @seed < 0 RETURN -1 SET @next = @seed + 1 SET @text = 'N' + CAST(@next AS nvarchar(10)) RETURN 5 END");
                SqlParameter next = new SqlParameter("@next", SqlDbType.Int) { Direction = ParameterDirection.Output };
                SqlParameter text = new SqlParameter("@text", SqlDbType.NVarChar, 20) { Direction = ParameterDirection.Output };
                SqlParameter ret = new SqlParameter("@ret", SqlDbType.Int) { Direction = ParameterDirection.ReturnValue };
                SqlHelper.ExecuteNonQuery((SqlConnection)conn.Connection, CommandType.StoredProcedure, "sq_next", new SqlParameter("@seed", 41), next, text, ret);
                Assert.Equal(42, next.Value);
                Assert.Equal("N42", text.Value);
                Assert.Equal(5, ret.Value);
            }
        }

        [Fact]
        public void CLConnection_InnerRollbackUndoesTheWholeNestedTransaction()
        {
            using (CLConnection conn = Open())
            {
                Run(conn, "CREATE TABLE sq_tran (k int PRIMARY KEY)");
                conn.Close();
                SqlTransaction outer = (SqlTransaction)conn.BeginTransaction();
                SqlHelper.ExecuteNonQuery(outer, CommandType.Text, "INSERT INTO sq_tran VALUES (1)");
                SqlTransaction inner = (SqlTransaction)conn.BeginTransaction();
                SqlHelper.ExecuteNonQuery(inner, CommandType.Text, "INSERT INTO sq_tran VALUES (2)");
                conn.Rollback();
                conn.Commit();
                Assert.Equal(0, SqlHelper.ExecuteScalar(server.ConnectionString(SqlServerFixture.AccountDatabase), CommandType.Text, "SELECT COUNT(*) FROM sq_tran"));
            }
        }

        [Fact]
        public void SqlHelper_BadStatementRaisesSqlExceptionWithServerMessage()
        {
            SqlException ex = Assert.Throws<SqlException>(() => SqlHelper.ExecuteScalar(server.ConnectionString(SqlServerFixture.AccountDatabase), CommandType.Text, "SELECT * FROM sq_missing"));
            Assert.Equal(208, ex.Number);
            Assert.Contains("sq_missing", ex.Message);
        }

        [Fact]
        public void ExceptionHelper_TurnsDuplicateKeyIntoUniqueKeyMessage()
        {
            using (CLConnection conn = Open())
            {
                Run(conn, "CREATE TABLE sq_key (code nvarchar(10) PRIMARY KEY); INSERT INTO sq_key VALUES ('A')");
                SqlException ex = Assert.Throws<SqlException>(() => Run(conn, "INSERT INTO sq_key VALUES ('a')"));
                Assert.Equal("关键字必须是唯一的。", ExceptionHelper.DoSqlException(ex).Message);
            }
        }

        [Fact]
        public void SqlHelper_AdapterSavesAddedChangedAndDeletedRows()
        {
            using (CLConnection conn = Open())
            {
                Run(conn, "CREATE TABLE sq_unit (code nvarchar(10) PRIMARY KEY, name nvarchar(20), rate decimal(9,3)); INSERT INTO sq_unit VALUES ('KG', 'kilo', 1), ('G', 'gram', 0.001)");
                SqlDataAdapter da = SqlHelper.CreateAdapter((SqlConnection)conn.Connection, "sq_unit", "", false);
                DataTable t = SqlHelper.ExecuteDataTable((SqlConnection)conn.Connection, CommandType.Text, "SELECT * FROM sq_unit ORDER BY code");
                t.Rows[1]["name"] = "kilogram";
                t.Rows[0].Delete();
                t.Rows.Add("T", "ton", 1000m);
                SqlHelper.UpdateDataset(da, t, "sq_unit");
                DataTable saved = SqlHelper.ExecuteDataTable((SqlConnection)conn.Connection, CommandType.Text, "SELECT code + '=' + name AS v FROM sq_unit ORDER BY code");
                Assert.Equal(new object[] { "KG=kilogram", "T=ton" }, new object[] { saved.Rows[0]["v"], saved.Rows[1]["v"] });
            }
        }
    }
}
