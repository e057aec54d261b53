// Stand-in for SQL Server: a thin layer over the SQLite C API (through SQLitePCLRaw, which
// Microsoft.Data.Sqlite brings) for running the translated statements.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using SQLitePCL;

namespace SqlServerStandIn
{
    public sealed class Sqlite : IDisposable
    {
        public readonly SqliteConnection Connection;
        public readonly sqlite3 Handle;

        private Sqlite(SqliteConnection c)
        {
            Connection = c;
            Handle = c.Handle;
            raw.sqlite3_busy_timeout(Handle, 10000);
        }

        public static Sqlite Open(string file)
        {
            SqliteConnection c = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file, Pooling = false }.ToString());
            c.Open();
            return new Sqlite(c);
        }

        public void Dispose()
        {
            Connection.Dispose();
        }

        /// <summary>Set by a session: asked, with the number of earlier tries, whether a statement that
        /// found the database locked tries again.</summary>
        public Func<int, bool> Busy;

        public long LastInsertRowId { get { return raw.sqlite3_last_insert_rowid(Handle); } }
        public int Changes { get { return raw.sqlite3_changes(Handle); } }
        public bool AutoCommit { get { return raw.sqlite3_get_autocommit(Handle) != 0; } }

        public Stmt Prepare(string sql)
        {
            sqlite3_stmt st;
            string tail;
            if (Session.TraceOn) Console.Error.WriteLine("    sqlite: " + sql);
            int rc = raw.sqlite3_prepare_v2(Handle, sql, out st, out tail);
            if (rc != raw.SQLITE_OK) throw Error(rc, sql);
            if (tail != null && tail.Trim().Length > 0)
            {
                st.Dispose();
                throw new SqliteFailure("internal: more than one statement: " + sql, rc);
            }
            return new Stmt(this, st, sql);
        }

        public SqliteFailure Error(int rc, string sql)
        {
            string msg = raw.sqlite3_errmsg(Handle).utf8_to_string();
            return new SqliteFailure(msg, rc) { Sql = sql };
        }

        /// <summary>Runs statements (one or more, ';'-separated) with name/value parameter pairs.</summary>
        public int Exec(string sql, params object[] args)
        {
            int total = 0;
            string rest = sql;
            while (rest != null && rest.Trim().Length > 0)
            {
                sqlite3_stmt st;
                string tail;
                int rc = raw.sqlite3_prepare_v2(Handle, rest, out st, out tail);
                if (rc != raw.SQLITE_OK) throw Error(rc, rest);
                if (st == null || st.IsInvalid) break;
                using (Stmt s = new Stmt(this, st, rest))
                {
                    for (int i = 0; i + 1 < args.Length; i += 2) s.BindIfPresent((string)args[i], args[i + 1]);
                    while (s.Step()) { }
                    total += Changes;
                }
                rest = tail;
            }
            return total;
        }

        public List<object[]> Query(string sql, params object[] args)
        {
            List<object[]> rows = new List<object[]>();
            using (Stmt s = Prepare(sql))
            {
                for (int i = 0; i + 1 < args.Length; i += 2) s.BindIfPresent((string)args[i], args[i + 1]);
                while (s.Step()) rows.Add(s.Row());
            }
            return rows;
        }

        public object Scalar(string sql, params object[] args)
        {
            List<object[]> rows = Query(sql, args);
            return rows.Count == 0 ? null : rows[0][0];
        }
    }

    public sealed class SqliteFailure : Exception
    {
        public int Code;
        public string Sql;

        public SqliteFailure(string msg, int code) : base(msg)
        {
            Code = code;
        }
    }

    public sealed class Stmt : IDisposable
    {
        private readonly Sqlite _db;
        private readonly sqlite3_stmt _st;
        private readonly string _sql;
        private bool _stepped;

        internal Stmt(Sqlite db, sqlite3_stmt st, string sql)
        {
            _db = db;
            _st = st;
            _sql = sql;
        }

        public void Dispose()
        {
            _st.Dispose();
        }

        public int ColumnCount { get { return raw.sqlite3_column_count(_st); } }
        public string ColumnName(int i) { return raw.sqlite3_column_name(_st, i).utf8_to_string(); }
        public string DeclType(int i) { return raw.sqlite3_column_decltype(_st, i).utf8_to_string(); }
        public string TableName(int i) { return raw.sqlite3_column_table_name(_st, i).utf8_to_string(); }
        public string OriginName(int i) { return raw.sqlite3_column_origin_name(_st, i).utf8_to_string(); }
        public string DatabaseName(int i) { return raw.sqlite3_column_database_name(_st, i).utf8_to_string(); }
        public bool ReadOnly { get { return raw.sqlite3_stmt_readonly(_st) != 0; } }

        public int ParameterCount { get { return raw.sqlite3_bind_parameter_count(_st); } }
        public string ParameterName(int i) { return raw.sqlite3_bind_parameter_name(_st, i).utf8_to_string(); }

        public void BindIfPresent(string name, object value)
        {
            int i = raw.sqlite3_bind_parameter_index(_st, name);
            if (i > 0) Bind(i, value);
        }

        public void Bind(int i, object v)
        {
            if (v == null || v is DBNull) raw.sqlite3_bind_null(_st, i);
            else if (v is long l) raw.sqlite3_bind_int64(_st, i, l);
            else if (v is int n) raw.sqlite3_bind_int64(_st, i, n);
            else if (v is bool b) raw.sqlite3_bind_int64(_st, i, b ? 1 : 0);
            else if (v is double d) raw.sqlite3_bind_double(_st, i, d);
            else if (v is decimal m) raw.sqlite3_bind_double(_st, i, (double)m);
            else if (v is string s) raw.sqlite3_bind_text(_st, i, s);
            else if (v is byte[] bytes) raw.sqlite3_bind_blob(_st, i, bytes);
            else if (v is DateTime dt) raw.sqlite3_bind_text(_st, i, SqlType.FormatDate(dt));
            else if (v is Guid g) raw.sqlite3_bind_text(_st, i, g.ToString().ToUpperInvariant());
            else raw.sqlite3_bind_text(_st, i, Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture));
        }

        public void Reset()
        {
            _stepped = false;
            raw.sqlite3_reset(_st);
            raw.sqlite3_clear_bindings(_st);
        }

        public bool Step()
        {
            int rc = raw.sqlite3_step(_st);
            for (int tries = 0; (rc & 0xFF) == raw.SQLITE_BUSY && !_stepped && _db.Busy != null && _db.Busy(tries); tries++)
            {
                raw.sqlite3_reset(_st);
                rc = raw.sqlite3_step(_st);
            }
            _stepped = true;
            if (rc == raw.SQLITE_ROW) return true;
            if (rc == raw.SQLITE_DONE) return false;
            throw _db.Error(rc, _sql);
        }

        public object Value(int i)
        {
            switch (raw.sqlite3_column_type(_st, i))
            {
                case raw.SQLITE_INTEGER: return raw.sqlite3_column_int64(_st, i);
                case raw.SQLITE_FLOAT: return raw.sqlite3_column_double(_st, i);
                case raw.SQLITE_TEXT: return raw.sqlite3_column_text(_st, i).utf8_to_string();
                case raw.SQLITE_BLOB: return raw.sqlite3_column_blob(_st, i).ToArray();
                default: return null;
            }
        }

        public object[] Row()
        {
            int n = ColumnCount;
            object[] r = new object[n];
            for (int i = 0; i < n; i++) r[i] = Value(i);
            return r;
        }
    }
}
