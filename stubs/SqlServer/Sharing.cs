// Stand-in for SQL Server: transactions of several sessions writing one database at once. SQL
// Server locks rows, so two connections may each hold a transaction that changed other rows; a
// SQLite file takes one writer at a time. So a session whose transaction holds a file and waits
// for its client's next request lends the file to a session that needs it: it commits what it
// wrote so far, keeping every changed row as it was before and after (the before rows are read
// through a fresh connection, which still sees the last commit), takes the file back at its next
// statement, and at ROLLBACK puts the kept rows back. While rows are kept, another session's
// change of one of them fails as SQL Server's lock timeout does. A #temp table belongs to its
// session: its rows as they were when the transaction took the file are kept the same way. A
// transaction that changed the schema does not lend, so its neighbours wait as before.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using SQLitePCL;

namespace SqlServerStandIn
{
    public sealed partial class Session
    {
        /// <summary>Held while a request runs: a session lends only while its client thinks.</summary>
        public readonly object Gate = new object();
        /// <summary>Rows committed by lending, oldest first; put back at ROLLBACK.</summary>
        private readonly List<LentRows> _lent = new List<LentRows>();
        /// <summary>"alias.table" of the tables written since the transaction last took its file.</summary>
        private readonly HashSet<string> _written = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private bool _noLend;
        /// <summary>The #temp tables' rows when the transaction last took its file.</summary>
        private readonly Dictionary<string, Dictionary<long, object[]>> _tempBefore = new Dictionary<string, Dictionary<long, object[]>>(StringComparer.OrdinalIgnoreCase);
        private readonly Stopwatch _busy = new Stopwatch();

        private sealed class LentRows
        {
            public string Database;
            public string Table;
            public string[] Columns;
            /// <summary>rowid to the row before and after the transaction's change (null: no row).</summary>
            public Dictionary<long, object[]> Before = new Dictionary<long, object[]>();
            public Dictionary<long, object[]> After = new Dictionary<long, object[]>();
        }

        private void StartSharing()
        {
            raw.sqlite3_busy_timeout(Db.Handle, 50);
            Db.Busy = OnBusy;
            raw.sqlite3_set_authorizer(Db.Handle, Authorize, null);
        }

        /// <summary>Notes, while statements are prepared in a transaction, which tables they write.</summary>
        private int Authorize(object data, int action, utf8z p0, utf8z p1, utf8z dbName, utf8z inner)
        {
            if (TranCount == 0) return 0;
            string db = dbName.utf8_to_string();
            switch (action)
            {
                case 9: case 18: case 23: // DELETE, INSERT, UPDATE
                    {
                        string table = p0.utf8_to_string() ?? "";
                        if (db == "temp") { if (table.StartsWith("#")) _written.Add(db + "." + table); }
                        else if (table.StartsWith("__")) { if (!string.Equals(table, "__identity", StringComparison.OrdinalIgnoreCase)) _noLend = true; }
                        else if (!table.StartsWith("sqlite_")) _written.Add(db + "." + table);
                        break;
                    }
                case 1: case 2: case 7: case 8: case 10: case 11: case 16: case 17: case 26: // schema changes
                    if (db != "temp") _noLend = true;
                    break;
            }
            return 0;
        }

        /// <summary>The database is locked: asks the other sessions' idle transactions to lend it, for up to 10 s.</summary>
        private bool OnBusy(int tries)
        {
            if (tries == 0) _busy.Restart();
            foreach (Session s in Server.Sessions())
            {
                if (s == this || s.TranCount == 0 || Monitor.IsEntered(s.Gate) || !Monitor.TryEnter(s.Gate)) continue;
                try
                {
                    if (s.Lend()) return true;
                }
                finally
                {
                    Monitor.Exit(s.Gate);
                }
            }
            Thread.Sleep(5);
            return _busy.ElapsedMilliseconds < 10000;
        }

        /// <summary>Takes the write lock of the current database for the transaction.</summary>
        private void BeginWrite()
        {
            string cur = Alias(Database);
            Run(() => Db.Exec("BEGIN"));
            try
            {
                Run(() => Db.Exec("DELETE FROM " + Translator.Quote(cur) + ".__identity WHERE 0"));
                _tempBefore.Clear();
                string[] cols;
                foreach (object[] t in Db.Query("SELECT name FROM temp.sqlite_master WHERE type = 'table' AND name LIKE '#%'")) _tempBefore[(string)t[0]] = TableRows(Db, "temp", (string)t[0], out cols);
            }
            catch (TsqlException)
            {
                Db.Exec("ROLLBACK");
                throw;
            }
        }

        /// <summary>A transaction that lent its file takes it back before its next statement.</summary>
        private void Resume()
        {
            if (TranCount > 0 && Db.AutoCommit) BeginWrite();
        }

        /// <summary>Run by another session's thread, holding this one's gate.</summary>
        private bool Lend()
        {
            if (_client == null || TranCount == 0 || _noLend || Db.AutoCommit) return false;
            List<LentRows> taken = new List<LentRows>();
            try
            {
                foreach (string w in _written)
                {
                    int dot = w.IndexOf('.');
                    string alias = w.Substring(0, dot), table = w.Substring(dot + 1);
                    bool temp = alias == "temp";
                    string db = temp ? alias : DatabaseOfAlias(alias), file = db == null || temp ? null : Server.DatabaseFile(db);
                    if (file == null && !temp) return false;
                    if (Db.Scalar("SELECT 1 FROM " + Translator.Quote(alias) + ".sqlite_master WHERE type = 'table' AND name = @n", "@n", table) == null) continue;
                    LentRows l = new LentRows { Database = db, Table = table };
                    Dictionary<long, object[]> after = TableRows(Db, alias, table, out l.Columns), before;
                    string[] cols;
                    if (temp) before = _tempBefore.TryGetValue(table, out before) ? before : new Dictionary<long, object[]>();
                    else using (Sqlite committed = Sqlite.Open(file)) before = TableRows(committed, "main", table, out cols);
                    foreach (KeyValuePair<long, object[]> b in before)
                    {
                        object[] a;
                        after.TryGetValue(b.Key, out a);
                        if (SameRow(a, b.Value)) continue;
                        l.Before[b.Key] = b.Value;
                        l.After[b.Key] = a;
                    }
                    foreach (KeyValuePair<long, object[]> a in after)
                    {
                        if (before.ContainsKey(a.Key)) continue;
                        l.Before[a.Key] = null;
                        l.After[a.Key] = a.Value;
                    }
                    if (l.Before.Count > 0) taken.Add(l);
                }
                // kept before the commit, so no other session can change the rows unseen
                lock (_lent) _lent.AddRange(taken);
                Db.Exec("COMMIT");
            }
            catch (SqliteFailure)
            {
                lock (_lent) _lent.RemoveAll(taken.Contains);
                return false;
            }
            Trace("lent its transaction's lock, keeping " + taken.Sum(l => l.Before.Count) + " row(s)");
            _written.Clear();
            return true;
        }

        private static Dictionary<long, object[]> TableRows(Sqlite db, string alias, string table, out string[] columns)
        {
            Dictionary<long, object[]> rows = new Dictionary<long, object[]>();
            using (Stmt st = db.Prepare("SELECT rowid, * FROM " + Translator.Quote(alias) + "." + Translator.Quote(table)))
            {
                columns = new string[st.ColumnCount - 1];
                for (int i = 1; i < st.ColumnCount; i++) columns[i - 1] = st.ColumnName(i);
                while (st.Step())
                {
                    object[] r = st.Row();
                    rows[(long)r[0]] = r.Skip(1).ToArray();
                }
            }
            return rows;
        }

        private static bool SameRow(object[] a, object[] b)
        {
            if (a == null || b == null) return a == b;
            for (int i = 0; i < a.Length; i++)
            {
                if (a[i] is byte[] x && b[i] is byte[] y) { if (!x.SequenceEqual(y)) return false; }
                else if (!Equals(a[i], b[i])) return false;
            }
            return true;
        }

        private string AliasOfDatabase(string db)
        {
            string alias;
            return _attached.TryGetValue(db, out alias) ? alias : null;
        }

        private object[] CurrentRow(string alias, string table, long rowid)
        {
            return Db.Query("SELECT * FROM " + Translator.Quote(alias) + "." + Translator.Quote(table) + " WHERE rowid = @r", "@r", rowid).FirstOrDefault();
        }

        /// <summary>Rows kept by other sessions' open transactions that this session's changes touched.</summary>
        private string LentClash()
        {
            foreach (Session s in Server.Sessions())
            {
                if (s == this) continue;
                List<LentRows> lent;
                lock (s._lent) lent = new List<LentRows>(s._lent);
                // a row lent twice is checked against its newest state
                HashSet<string> seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                for (int i = lent.Count - 1; i >= 0; i--)
                {
                    LentRows l = lent[i];
                    string alias = AliasOfDatabase(l.Database);
                    if (alias == null) continue;
                    foreach (KeyValuePair<long, object[]> a in l.After)
                    {
                        if (!seen.Add(l.Database + "." + l.Table + "." + a.Key)) continue;
                        if (!SameRow(CurrentRow(alias, l.Table, a.Key), a.Value)) return l.Table;
                    }
                }
            }
            return null;
        }

        private bool OthersLent()
        {
            foreach (Session s in Server.Sessions())
            {
                if (s != this) lock (s._lent) if (s._lent.Count > 0) return true;
            }
            return false;
        }

        /// <summary>Runs a change of a table in the database of the alias; one that touched a row another
        /// session's transaction changed is undone and fails.</summary>
        private T GuardLentRows<T>(string alias, Func<T> change)
        {
            if (alias == "temp" || !OthersLent()) return change();
            Run(() => Db.Exec("SAVEPOINT lent_rows"));
            T result;
            string clash;
            try
            {
                result = change();
                clash = Run(() => LentClash());
            }
            catch (Exception)
            {
                Db.Exec("ROLLBACK TO lent_rows; RELEASE lent_rows");
                throw;
            }
            if (clash != null)
            {
                Db.Exec("ROLLBACK TO lent_rows; RELEASE lent_rows");
                throw new TsqlException(1222, "Lock request time out period exceeded.");
            }
            Db.Exec("RELEASE lent_rows");
            return result;
        }

        /// <summary>Ends the transaction without keeping its work: SQLite's part rolls back, lent rows go back.</summary>
        private void DropTransaction()
        {
            try { if (!Db.AutoCommit) Db.Exec("ROLLBACK"); } catch (SqliteFailure) { }
            TranCount = 0;
            EndSharing();
            List<LentRows> lent;
            lock (_lent) lent = new List<LentRows>(_lent);
            if (lent.Count == 0) return;
            int kept = 0;
            try
            {
                foreach (string db in lent.Select(l => l.Database).Distinct()) if (Server.DatabaseFile(db) != null) Alias(db);
                Run(() => Db.Exec("BEGIN"));
                // the write locks first: SQLite cannot turn a read into a write once another session committed
                foreach (string db in lent.Select(l => l.Database).Distinct())
                {
                    string alias = AliasOfDatabase(db);
                    if (alias != null) Run(() => Db.Exec("DELETE FROM " + Translator.Quote(alias) + ".__identity WHERE 0"));
                }
                for (int i = lent.Count - 1; i >= 0; i--)
                {
                    LentRows l = lent[i];
                    string alias = l.Database == "temp" ? l.Database : AliasOfDatabase(l.Database);
                    // a #temp table dropped since has no rows to put back
                    if (alias == "temp" && Db.Scalar("SELECT 1 FROM temp.sqlite_master WHERE name = @n", "@n", l.Table) == null) continue;
                    string t = alias == null ? null : Translator.Quote(alias) + "." + Translator.Quote(l.Table);
                    foreach (KeyValuePair<long, object[]> b in l.Before)
                    {
                        object[] now = alias == null ? null : CurrentRow(alias, l.Table, b.Key);
                        if (alias == null || !SameRow(now, l.After[b.Key])) { kept++; continue; }
                        List<object> args = new List<object> { "@r", b.Key };
                        for (int c = 0; c < l.Columns.Length && b.Value != null; c++) { args.Add("@v" + c); args.Add(b.Value[c]); }
                        string cols = string.Join(", ", l.Columns.Select(Translator.Quote));
                        string vals = string.Join(", ", l.Columns.Select((c, n) => "@v" + n));
                        if (b.Value == null) Run(() => Db.Exec("DELETE FROM " + t + " WHERE rowid = @r", args.ToArray()));
                        else if (now == null) Run(() => Db.Exec("INSERT INTO " + t + " (rowid, " + cols + ") VALUES (@r, " + vals + ")", args.ToArray()));
                        else Run(() => Db.Exec("UPDATE " + t + " SET " + string.Join(", ", l.Columns.Select((c, n) => Translator.Quote(c) + " = @v" + n)) + " WHERE rowid = @r", args.ToArray()));
                    }
                }
                lock (_lent) _lent.Clear();
                Run(() => Db.Exec("COMMIT"));
            }
            catch (TsqlException)
            {
                lock (_lent) _lent.Clear();
                try { if (!Db.AutoCommit) Db.Exec("ROLLBACK"); } catch (SqliteFailure) { }
                throw;
            }
            if (kept > 0) throw new TsqlException(0, "The stand-in could not roll back " + kept + " row(s) of this transaction that another session changed since.");
        }

        /// <summary>The transaction is over: nothing is kept for it any more.</summary>
        private void EndSharing()
        {
            _written.Clear();
            _tempBefore.Clear();
            _noLend = false;
        }

        private void ForgetLent()
        {
            lock (_lent) _lent.Clear();
        }
    }
}
