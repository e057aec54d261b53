// Stand-in for SQL Server: one login's session. Its SQLite connection has an in-memory main
// database; every SQL Server database it touches is ATTACHed under the alias "d_<name>", and
// #temp tables live in SQLite's temp schema, so they survive USE as in SQL Server.
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn
{
    public sealed partial class Session : IDisposable
    {
        public readonly Server Server;
        private readonly IClient _client;
        public readonly Sqlite Db;
        public readonly int Spid;
        public readonly string User;
        public string Database;
        public string LoginDatabase;
        private readonly Dictionary<string, string> _attached = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private int _generation;
        public readonly Dictionary<string, string> CatalogStamps = new Dictionary<string, string>();

        // state read by @@ functions
        public object LastIdentity;
        public long RowCount;
        public int LastError;
        public int FetchStatus = -1;

        // SET options
        public bool FmtOnly;
        public bool BrowseMode;
        public string IdentityInsertTable;

        // transactions
        public int TranCount;
        private long _tranDescriptor;
        private static long _nextDescriptor = 1;

        public Session(Server server, IClient client, string user, string database)
        {
            Server = server;
            _client = client;
            User = string.IsNullOrEmpty(user) ? "sa" : user;
            string name = server.DatabaseName(database);
            if (name == null)
            {
                throw new TsqlException(4060, 11, 1, "Cannot open database \"" + database + "\" requested by the login. The login failed.");
            }
            Db = Sqlite.Open(":memory:");
            Functions.Register(this);
            StartSharing();
            CreateTempSupport();
            Database = name;
            _generation = server.Generation;
            Alias(name);
            Spid = server.RegisterSession(this);
        }

        public void Dispose()
        {
            if (TranCount > 0) try { DropTransaction(); } catch (TsqlException) { }
            Server.UnregisterSession(this);
            try { Db.Dispose(); } catch (Exception) { }
        }

        /// <summary>The client's connection went back to the pool and is used again.</summary>
        public void Reset()
        {
            if (TranCount > 0)
            {
                try { DropTransaction(); } catch (TsqlException) { }
            }
            foreach (object[] row in Db.Query("SELECT name FROM temp.sqlite_master WHERE type = 'table'"))
            {
                try { Db.Exec("DROP TABLE temp." + Translator.Quote((string)row[0])); } catch (SqliteFailure) { }
            }
            CreateTempSupport();
            CatalogStamps.Clear();
            _cursors.Clear();
            Database = LoginDatabase ?? Database;
            FmtOnly = BrowseMode = false;
            IdentityInsertTable = null;
            LastIdentity = null;
        }

        /// <summary>Identity counters of #temp tables.</summary>
        private void CreateTempSupport()
        {
            Db.Exec("CREATE TABLE IF NOT EXISTS temp.__identity (tbl TEXT PRIMARY KEY COLLATE NOCASE, col TEXT, seed INTEGER, inc INTEGER, cur INTEGER)");
        }

        #region databases
        /// <summary>The SQLite schema alias of a database, attaching it when needed.</summary>
        public string Alias(string dbName)
        {
            if (Server.Generation != _generation) DropStaleAttachments();
            string alias;
            if (_attached.TryGetValue(dbName, out alias)) return alias;
            string file = Server.DatabaseFile(dbName);
            if (file == null) throw new TsqlException(911, "Database '" + dbName + "' does not exist. Make sure that the name is entered correctly.");
            alias = "d_" + dbName.ToLowerInvariant();
            if (!Db.AutoCommit) throw new TsqlException(0, "The stand-in cannot open database '" + dbName + "' inside a transaction; touch it before BEGIN TRANSACTION.");
            Db.Exec("ATTACH DATABASE @f AS " + Translator.Quote(alias), "@f", file);
            _attached[dbName] = alias;
            return alias;
        }

        private void DropStaleAttachments()
        {
            _generation = Server.Generation;
            foreach (string name in new List<string>(_attached.Keys))
            {
                string file = Server.DatabaseFile(name);
                if (file == null || !string.Equals(file, AttachedFile(_attached[name]), StringComparison.Ordinal))
                {
                    if (Db.AutoCommit)
                    {
                        try { Db.Exec("DETACH DATABASE " + Translator.Quote(_attached[name])); } catch (SqliteFailure) { }
                        _attached.Remove(name);
                    }
                }
            }
        }

        private string AttachedFile(string alias)
        {
            foreach (object[] row in Db.Query("PRAGMA database_list"))
            {
                if (string.Equals((string)row[1], alias, StringComparison.OrdinalIgnoreCase)) return (string)row[2];
            }
            return null;
        }

        /// <summary>Databases other than the current one are let go between requests.</summary>
        public void DetachIdle()
        {
            if (!Db.AutoCommit || TranCount > 0) return;
            foreach (string name in new List<string>(_attached.Keys))
            {
                if (string.Equals(name, Database, StringComparison.OrdinalIgnoreCase)) continue;
                try { Db.Exec("DETACH DATABASE " + Translator.Quote(_attached[name])); } catch (SqliteFailure) { continue; }
                _attached.Remove(name);
            }
        }

        public string DatabaseOfAlias(string alias)
        {
            foreach (KeyValuePair<string, string> kv in _attached)
            {
                if (string.Equals(kv.Value, alias, StringComparison.OrdinalIgnoreCase)) return kv.Key;
            }
            return null;
        }

        private void Detach(string dbName)
        {
            string alias;
            if (_attached.TryGetValue(dbName, out alias))
            {
                Db.Exec("DETACH DATABASE " + Translator.Quote(alias));
                _attached.Remove(dbName);
            }
        }

        public void Use(string dbName)
        {
            string name = Server.DatabaseName(dbName);
            if (name == null) throw new TsqlException(911, "Database '" + dbName + "' does not exist. Make sure that the name is entered correctly.");
            Alias(name);
            string old = Database;
            Database = name;
            if (_client != null) _client.SendDatabaseChange(name, old);
        }

        /// <summary>Backslashes of Windows paths become slashes, as Mono's IO map does for the client.</summary>
        public static string HostPath(string path)
        {
            if (path == null) return null;
            return path.Replace('\\', '/');
        }

        public void CreateDatabase(string name)
        {
            if (TranCount > 0) throw new TsqlException(226, "CREATE DATABASE statement not allowed within multi-statement transaction.");
            Server.CreateDatabase(name, Server.AccountScripts);
        }

        public void DropDatabase(string name, bool ifExists)
        {
            string real = Server.DatabaseName(name);
            if (real == null)
            {
                if (ifExists) return;
                throw new TsqlException(3701, "Cannot drop the database '" + name + "', because it does not exist or you do not have permission.");
            }
            if (string.Equals(real, "master", StringComparison.OrdinalIgnoreCase)) throw new TsqlException(3708, "Cannot drop the database 'master' because it is a system database.");
            if (string.Equals(real, Database, StringComparison.OrdinalIgnoreCase) || TranCount > 0)
            {
                throw new TsqlException(3702, "Cannot drop database \"" + real + "\" because it is currently in use.");
            }
            Server.RequireExclusive(this, real, 3702, "Cannot drop database \"" + real + "\" because it is currently in use.");
            string file = Server.DatabaseFile(real);
            Detach(real);
            Server.Unregister(real);
            Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
            Server.DeleteFiles(file);
        }

        public void Backup(string name, string path)
        {
            string real = Server.DatabaseName(name);
            if (real == null) throw new TsqlException(911, "Database '" + name + "' does not exist. Make sure that the name is entered correctly.");
            if (TranCount > 0) throw new TsqlException(3021, "Cannot perform a backup or restore operation within a transaction.");
            path = HostPath(path);
            string file = Server.DatabaseFile(real);
            if (string.Equals(Path.GetFullPath(path), Path.GetFullPath(file), StringComparison.Ordinal))
            {
                throw new TsqlException(3201, "Cannot open backup device '" + path + "'. The file is the database's own data file.");
            }
            string dir = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!Directory.Exists(dir)) throw new TsqlException(3201, "Cannot open backup device '" + path + "'. Operating system error 3(The system cannot find the path specified.).");
            if (File.Exists(path)) File.Delete(path);
            string alias = Alias(real);
            Db.Exec("VACUUM " + Translator.Quote(alias) + " INTO @p", "@p", path);
            using (Sqlite b = Sqlite.Open(path))
            {
                b.Exec("PRAGMA journal_mode=DELETE");
                b.Exec("CREATE TABLE IF NOT EXISTS __backup (dbname TEXT, made TEXT)");
                b.Exec("DELETE FROM __backup");
                b.Exec("INSERT INTO __backup VALUES (@n, @d)", "@n", real, "@d", SqlType.FormatDate(DateTime.Now));
            }
            SendInfo(4035, "Processed database '" + real + "' to backup device '" + path + "'.");
            SendInfo(3014, "BACKUP DATABASE successfully processed.");
        }

        private static string BackupDatabaseName(string path)
        {
            if (!File.Exists(path)) throw new TsqlException(3201, "Cannot open backup device '" + path + "'. Operating system error 2(The system cannot find the file specified.).");
            try
            {
                using (Sqlite b = Sqlite.Open(path))
                {
                    return b.Scalar("SELECT dbname FROM __backup") as string;
                }
            }
            catch (SqliteFailure)
            {
                throw new TsqlException(3241, "The media family on device '" + path + "' is incorrectly formed. SQL Server cannot process this media family.");
            }
        }

        public ResultSet FileListOnly(string path)
        {
            path = HostPath(path);
            string name = BackupDatabaseName(path) ?? "db";
            ResultSet rs = new ResultSet();
            rs.Columns.Add(new ResultColumn { Name = "LogicalName", Type = SqlType.NVarChar(128) });
            rs.Columns.Add(new ResultColumn { Name = "PhysicalName", Type = SqlType.NVarChar(260) });
            rs.Columns.Add(new ResultColumn { Name = "Type", Type = new SqlType(TypeKind.NChar, 1) });
            rs.Columns.Add(new ResultColumn { Name = "FileGroupName", Type = SqlType.NVarChar(128) });
            rs.Columns.Add(new ResultColumn { Name = "Size", Type = new SqlType(TypeKind.Decimal, 0, 20, 0) });
            rs.Columns.Add(new ResultColumn { Name = "MaxSize", Type = new SqlType(TypeKind.Decimal, 0, 20, 0) });
            rs.Columns.Add(new ResultColumn { Name = "FileId", Type = SqlType.BigInt });
            long size = new FileInfo(path).Length;
            rs.Rows.Add(new object[] { name + "_Data", path, "D", "PRIMARY", size, 35184372080640L, 1L });
            rs.Rows.Add(new object[] { name + "_Log", path + ".ldf", "L", null, 0L, 2199023255552L, 2L });
            return rs;
        }

        // One backup set per file (BACKUP always overwrites), so the only position is 1.
        public ResultSet HeaderOnly(string path)
        {
            path = HostPath(path);
            string name = BackupDatabaseName(path) ?? "db";
            ResultSet rs = new ResultSet();
            rs.Columns.Add(new ResultColumn { Name = "DatabaseName", Type = SqlType.NVarChar(128) });
            rs.Columns.Add(new ResultColumn { Name = "Position", Type = SqlType.Int });
            rs.Columns.Add(new ResultColumn { Name = "BackupFinishDate", Type = SqlType.DateTime });
            rs.Rows.Add(new object[] { name, 1, File.GetLastWriteTime(path) });
            return rs;
        }

        public void Restore(string name, string path)
        {
            if (TranCount > 0) throw new TsqlException(3021, "Cannot perform a backup or restore operation within a transaction.");
            path = HostPath(path);
            BackupDatabaseName(path);
            string real = Server.DatabaseName(name);
            string file;
            if (real != null)
            {
                if (string.Equals(real, Database, StringComparison.OrdinalIgnoreCase) || string.Equals(real, "master", StringComparison.OrdinalIgnoreCase))
                {
                    throw new TsqlException(3101, "Exclusive access could not be obtained because the database is in use.");
                }
                Server.RequireExclusive(this, real, 3101, "Exclusive access could not be obtained because the database is in use.");
                file = Server.DatabaseFile(real);
            }
            else
            {
                real = name;
                file = Server.NewDatabaseFile(name);
            }
            using (Sqlite src = Sqlite.Open(path))
            using (Sqlite dst = Sqlite.Open(file))
            {
                src.Connection.BackupDatabase(dst.Connection);
                dst.Exec("DROP TABLE IF EXISTS __backup");
                dst.Exec("PRAGMA journal_mode=WAL");
            }
            Catalog.EnsureSupportTables(file);
            Server.Register(real, file);
            SendInfo(3014, "RESTORE DATABASE successfully processed.");
        }

        public void AttachDatabase(string name, string file)
        {
            if (Server.DatabaseName(name) != null) throw new TsqlException(1801, "Database '" + name + "' already exists. Choose a different database name.");
            file = HostPath(file);
            if (!File.Exists(file)) throw new TsqlException(5120, "Unable to open the physical file \"" + file + "\". Operating system error 2: \"2(The system cannot find the file specified.)\".");
            try
            {
                using (Sqlite d = Sqlite.Open(file))
                {
                    d.Scalar("SELECT count(*) FROM sqlite_master");
                }
            }
            catch (SqliteFailure)
            {
                throw new TsqlException(5172, "The header for file '" + file + "' is not a valid database file header.");
            }
            Catalog.EnsureSupportTables(file);
            Server.Register(name, Path.GetFullPath(file));
        }

        public void DetachDatabase(string name)
        {
            string real = Server.DatabaseName(name);
            if (real == null) throw new TsqlException(15010, "The database '" + name + "' does not exist. Supply a valid database name.");
            if (string.Equals(real, "master", StringComparison.OrdinalIgnoreCase)) throw new TsqlException(3708, "Cannot detach the master database.");
            if (string.Equals(real, Database, StringComparison.OrdinalIgnoreCase)) throw new TsqlException(3703, "Cannot detach the database '" + real + "' because it is currently in use.");
            Server.RequireExclusive(this, real, 3703, "Cannot detach the database '" + real + "' because it is currently in use.");
            Detach(real);
            Server.Unregister(real);
        }
        #endregion

        #region transactions
        public void BeginTransaction(string name)
        {
            if (TranCount == 0)
            {
                // SQLite cannot ATTACH inside a transaction, so the other databases (three-part
                // names) are attached first; only the current one is locked for writing at once.
                foreach (KeyValuePair<string, string> kv in Server.Databases())
                {
                    if (_attached.Count >= 9) break;
                    if (!_attached.ContainsKey(kv.Key)) Alias(kv.Key);
                }
                BeginWrite();
                _tranDescriptor = System.Threading.Interlocked.Increment(ref _nextDescriptor);
                if (_client != null) _client.SendTransactionChange(8, _tranDescriptor);
            }
            TranCount++;
        }

        public void CommitTransaction(bool fromClient)
        {
            if (TranCount == 0) throw new TsqlException(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            if (TranCount == 1)
            {
                if (!Db.AutoCommit) Run(() => Db.Exec("COMMIT"));
                EndSharing();
                ForgetLent();
                if (_client != null) _client.SendTransactionChange(9, _tranDescriptor);
            }
            TranCount--;
        }

        public void RollbackTransaction(string savepoint)
        {
            if (TranCount == 0) throw new TsqlException(3903, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            try
            {
                DropTransaction();
            }
            finally
            {
                if (_client != null) _client.SendTransactionChange(10, _tranDescriptor);
            }
        }
        #endregion

        /// <summary>SQLSTANDIN_TRACE=1 prints each request and each SQLite statement on stderr.</summary>
        public static readonly bool TraceOn = Environment.GetEnvironmentVariable("SQLSTANDIN_TRACE") == "1";

        public void Trace(string what)
        {
            if (TraceOn) Console.Error.WriteLine("[" + Spid + "] " + what);
        }

        #region client output
        public void SendInfo(int number, string message)
        {
            if (_client != null) _client.SendInfo(number, message);
        }

        /// <summary>Runs SQLite work and turns its errors into SQL Server's.</summary>
        public T Run<T>(Func<T> f)
        {
            try
            {
                return f();
            }
            catch (SqliteFailure ex)
            {
                throw MapError(ex);
            }
        }

        public void Run(Action f)
        {
            Run<int>(() => { f(); return 0; });
        }

        public TsqlException PendingFunctionError;

        public TsqlException MapError(SqliteFailure ex)
        {
            if (PendingFunctionError != null)
            {
                TsqlException p = PendingFunctionError;
                PendingFunctionError = null;
                return p;
            }
            return ErrorMap.Map(this, ex);
        }
        #endregion
    }
}
