// Stand-in for SQL Server: the server-wide state. Every database is a SQLite file; master's file
// keeps the list of databases (sysdatabases). Schema scripts of the project's db/ folder are run
// when the system database is first made and when CREATE DATABASE makes an account-set database.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn
{
    public sealed class Server
    {
        public const string ServerName = "TALVITOR_STANDIN";
        /// <summary>Chinese_PRC_CI_AS: LCID 2052, case-insensitive; varchar data in code page 936.</summary>
        public static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 };
        public const int CodePage = 936;

        public readonly string DataFolder;
        public readonly string SchemaFolder;
        private readonly object _lock = new object();
        private readonly Dictionary<string, string> _databases = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly List<Session> _sessions = new List<Session>();
        private int _nextSpid = 51;
        /// <summary>Raised by every change of the database list, so sessions drop stale attachments.</summary>
        public int Generation;

        public Server(string dataFolder, string schemaFolder)
        {
            DataFolder = dataFolder;
            SchemaFolder = schemaFolder;
        }

        public string MasterFile { get { return Path.Combine(DataFolder, "master.sqlite"); } }

        public void Start()
        {
            Directory.CreateDirectory(DataFolder);
            using (Sqlite db = Sqlite.Open(MasterFile))
            {
                db.Exec("PRAGMA journal_mode=WAL");
                db.Exec("CREATE TABLE IF NOT EXISTS sysdatabases_list (name TEXT PRIMARY KEY COLLATE NOCASE, filename TEXT NOT NULL, crdate TEXT NOT NULL)");
                db.Exec("INSERT OR IGNORE INTO sysdatabases_list VALUES ('master', @f, @d)", "@f", Stored(MasterFile), "@d", SqlType.FormatDate(DateTime.Now));
                foreach (object[] row in db.Query("SELECT name, filename FROM sysdatabases_list"))
                {
                    _databases[(string)row[0]] = Path.Combine(DataFolder, (string)row[1]);
                }
            }
            Catalog.EnsureSupportTables(MasterFile);
            // the system database (and any other script group but account), made at first start
            if (SchemaFolder != null && Directory.Exists(SchemaFolder))
            {
                List<string> groups = new List<string>();
                foreach (string script in Directory.GetFiles(SchemaFolder, "*.sql"))
                {
                    string g = Group(script);
                    if (!groups.Contains(g) && !string.Equals(g, "account", StringComparison.OrdinalIgnoreCase)) groups.Add(g);
                }
                groups.Sort(StringComparer.Ordinal);
                foreach (string g in groups)
                {
                    List<string> files = Scripts(g);
                    string name = ScriptDatabaseName(files[0]) ?? g;
                    if (DatabaseFile(name) != null) continue;
                    Console.WriteLine("creating database " + name + " from " + string.Join(", ", files.ConvertAll(Path.GetFileName)));
                    CreateDatabase(name, files);
                }
            }
        }

        /// <summary>"account" for account.sql and account.part.sql.</summary>
        private static string Group(string script)
        {
            string f = Path.GetFileName(script);
            return f.Substring(0, f.IndexOf('.'));
        }

        /// <summary>The scripts of a group: NAME.sql first, then NAME.*.sql in name order.</summary>
        public List<string> Scripts(string group)
        {
            List<string> list = new List<string>();
            if (SchemaFolder == null || !Directory.Exists(SchemaFolder)) return list;
            foreach (string script in Directory.GetFiles(SchemaFolder, "*.sql"))
            {
                if (string.Equals(Group(script), group, StringComparison.OrdinalIgnoreCase)) list.Add(script);
            }
            list.Sort((a, b) =>
            {
                bool ma = Path.GetFileName(a).Equals(group + ".sql", StringComparison.OrdinalIgnoreCase);
                bool mb = Path.GetFileName(b).Equals(group + ".sql", StringComparison.OrdinalIgnoreCase);
                if (ma != mb) return ma ? -1 : 1;
                return string.CompareOrdinal(a, b);
            });
            return list;
        }

        /// <summary>A first line "-- database: NAME" names the database a script makes.</summary>
        private static string ScriptDatabaseName(string script)
        {
            using (StreamReader r = new StreamReader(script))
            {
                string line = r.ReadLine();
                if (line == null) return null;
                line = line.Trim();
                const string tag = "-- database:";
                if (line.StartsWith(tag, StringComparison.OrdinalIgnoreCase)) return line.Substring(tag.Length).Trim();
            }
            return null;
        }

        public string DatabaseFile(string name)
        {
            lock (_lock)
            {
                string f;
                return _databases.TryGetValue(name, out f) ? f : null;
            }
        }

        public string DatabaseName(string name)
        {
            lock (_lock)
            {
                foreach (string k in _databases.Keys) if (string.Equals(k, name, StringComparison.OrdinalIgnoreCase)) return k;
                return null;
            }
        }

        public List<KeyValuePair<string, string>> Databases()
        {
            lock (_lock) return new List<KeyValuePair<string, string>>(_databases);
        }

        public int RegisterSession(Session s)
        {
            lock (_lock)
            {
                _sessions.Add(s);
                return _nextSpid++;
            }
        }

        public List<Session> Sessions()
        {
            lock (_lock) return new List<Session>(_sessions);
        }

        public void UnregisterSession(Session s)
        {
            lock (_lock) _sessions.Remove(s);
        }

        /// <summary>Waits a little for other sessions to leave a database (pools closing their connections).</summary>
        public void RequireExclusive(Session me, string name, int number, string message)
        {
            for (int i = 0; i < 40; i++)
            {
                bool used = false;
                lock (_lock)
                {
                    foreach (Session s in _sessions)
                    {
                        if (s != me && string.Equals(s.Database, name, StringComparison.OrdinalIgnoreCase)) used = true;
                    }
                }
                if (!used) return;
                Thread.Sleep(50);
            }
            throw new TsqlException(number, message);
        }

        public void Register(string name, string file)
        {
            lock (_lock)
            {
                using (Sqlite db = Sqlite.Open(MasterFile))
                {
                    db.Exec("INSERT OR REPLACE INTO sysdatabases_list VALUES (@n, @f, @d)", "@n", name, "@f", Stored(file), "@d", SqlType.FormatDate(DateTime.Now));
                }
                _databases[name] = file;
                Generation++;
            }
        }

        /// <summary>A file of the data folder is kept by its name alone, so a copied folder opens its own files.</summary>
        private string Stored(string file)
        {
            file = Path.GetFullPath(file);
            return Path.GetDirectoryName(file) == Path.GetDirectoryName(Path.GetFullPath(MasterFile)) ? Path.GetFileName(file) : file;
        }

        public void Unregister(string name)
        {
            lock (_lock)
            {
                using (Sqlite db = Sqlite.Open(MasterFile))
                {
                    db.Exec("DELETE FROM sysdatabases_list WHERE name = @n", "@n", name);
                }
                _databases.Remove(name);
                Generation++;
            }
        }

        public string NewDatabaseFile(string name)
        {
            string safe = name;
            foreach (char c in Path.GetInvalidFileNameChars()) safe = safe.Replace(c, '_');
            string file = Path.Combine(DataFolder, safe + ".sqlite");
            int n = 1;
            while (File.Exists(file)) file = Path.Combine(DataFolder, safe + "_" + (n++) + ".sqlite");
            return file;
        }

        /// <summary>Makes an empty database and runs schema scripts in it; on failure nothing stays.</summary>
        public void CreateDatabase(string name, List<string> scripts)
        {
            if (DatabaseFile(name) != null) throw new TsqlException(1801, "Database '" + name + "' already exists. Choose a different database name.");
            string file = NewDatabaseFile(name);
            using (Sqlite db = Sqlite.Open(file))
            {
                db.Exec("PRAGMA journal_mode=WAL");
            }
            Catalog.EnsureSupportTables(file);
            Register(name, file);
            string script = null;
            try
            {
                using (Session s = new Session(this, null, "sa", name))
                {
                    foreach (string f in scripts)
                    {
                        script = f;
                        s.ExecuteBatch(File.ReadAllText(f));
                        s.FinishRequest();
                    }
                }
            }
            catch (TsqlException ex)
            {
                Unregister(name);
                DeleteFiles(file);
                throw new TsqlException(ex.Number, "Schema script " + Path.GetFileName(script) + " failed for database '" + name + "' (line " + ex.Line + "): " + ex.Message);
            }
        }

        public List<string> AccountScripts
        {
            get { return Scripts("account"); }
        }

        public static void DeleteFiles(string file)
        {
            foreach (string f in new[] { file, file + "-wal", file + "-shm", file + "-journal" })
            {
                try { if (File.Exists(f)) File.Delete(f); } catch (IOException) { }
            }
        }

        #region parsed module cache
        private readonly Dictionary<string, TSqlFragment> _parsed = new Dictionary<string, TSqlFragment>();

        /// <summary>Parses a stored procedure or function definition once.</summary>
        public TSqlStatement ParseModule(string definition)
        {
            lock (_parsed)
            {
                TSqlFragment f;
                if (!_parsed.TryGetValue(definition, out f))
                {
                    f = Parser.Parse(definition);
                    _parsed[definition] = f;
                }
                TSqlScript script = (TSqlScript)f;
                return script.Batches[0].Statements[0];
            }
        }
        #endregion
    }

    public static class Parser
    {
        public static TSqlScript Parse(string sql)
        {
            TSql160Parser parser = new TSql160Parser(true);
            IList<ParseError> errors;
            TSqlFragment f;
            using (StringReader r = new StringReader(sql))
            {
                f = parser.Parse(r, out errors);
            }
            if (errors != null && errors.Count > 0)
            {
                ParseError e = errors[0];
                string msg = e.Message;
                throw new TsqlException(102, 15, 1, msg) { Line = e.Line };
            }
            return (TSqlScript)f;
        }
    }
}
