// Stand-in for SQL Server: the system catalog (sysobjects, syscolumns, sys.*, INFORMATION_SCHEMA)
// built from SQLite's schema on demand into session temp tables, and object ids.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn
{
    public sealed class CatalogObject
    {
        public string Schema;
        public string Name;
        public string Type;
        public string Parent;
        public string Created;
        public string Definition;
        /// <summary>Name as kept in SQLite/__modules ("Schema.Name" outside dbo).</summary>
        public string Stored;

        public int Id { get { return Catalog.ObjectId(Stored); } }
    }

    public static class Catalog
    {
        public static void EnsureSupportTables(string file)
        {
            using (Sqlite db = Sqlite.Open(file))
            {
                db.Exec("CREATE TABLE IF NOT EXISTS __modules (name TEXT PRIMARY KEY COLLATE NOCASE, type TEXT NOT NULL, definition TEXT NOT NULL, crdate TEXT)");
                db.Exec("CREATE TABLE IF NOT EXISTS __identity (tbl TEXT PRIMARY KEY COLLATE NOCASE, col TEXT, seed INTEGER, inc INTEGER, cur INTEGER)");
                db.Exec("CREATE TABLE IF NOT EXISTS __constraints (name TEXT COLLATE NOCASE, tbl TEXT COLLATE NOCASE, type TEXT, col TEXT, PRIMARY KEY (name, tbl))");
            }
        }

        /// <summary>A stable object id from the (lower-case) stored name.</summary>
        public static int ObjectId(string stored)
        {
            uint h = 2166136261;
            foreach (char c in stored.ToLowerInvariant())
            {
                h ^= c;
                h *= 16777619;
            }
            return (int)(h & 0x3FFFFFFF) + 1000;
        }

        public static void SplitStored(string stored, out string schema, out string name)
        {
            int dot = stored.IndexOf('.');
            if (dot > 0 && !stored.StartsWith("#"))
            {
                schema = stored.Substring(0, dot);
                name = stored.Substring(dot + 1);
            }
            else
            {
                schema = "dbo";
                name = stored;
            }
        }

        public static bool Internal(string name)
        {
            return name.StartsWith("__") || name.StartsWith("sqlite_");
        }

        public static List<CatalogObject> Objects(Session s, string alias)
        {
            List<CatalogObject> list = new List<CatalogObject>();
            string a = Translator.Quote(alias);
            foreach (object[] r in s.Db.Query("SELECT type, name FROM " + a + ".sqlite_master WHERE type IN ('table','view')"))
            {
                string stored = (string)r[1];
                if (Internal(stored)) continue;
                CatalogObject o = new CatalogObject { Stored = stored, Type = (string)r[0] == "table" ? "U" : "V" };
                SplitStored(stored, out o.Schema, out o.Name);
                list.Add(o);
            }
            if (alias == "temp") return list;
            Dictionary<string, string> created = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (object[] r in s.Db.Query("SELECT name, type, definition, crdate FROM " + a + ".__modules"))
            {
                string stored = (string)r[0];
                created[stored] = r[3] as string;
                if ((string)r[1] == "V")
                {
                    CatalogObject v = list.FirstOrDefault(x => string.Equals(x.Stored, stored, StringComparison.OrdinalIgnoreCase));
                    if (v != null) { v.Definition = (string)r[2]; v.Created = r[3] as string; continue; }
                }
                CatalogObject o = new CatalogObject { Stored = stored, Type = (string)r[1], Definition = (string)r[2], Created = r[3] as string };
                SplitStored(stored, out o.Schema, out o.Name);
                list.Add(o);
            }
            foreach (object[] r in s.Db.Query("SELECT name, tbl, type FROM " + a + ".__constraints"))
            {
                CatalogObject o = new CatalogObject { Stored = (string)r[0], Name = (string)r[0], Schema = "dbo", Parent = (string)r[1], Type = (string)r[2] };
                list.Add(o);
            }
            return list;
        }

        public static CatalogObject Find(Session s, string db, string name)
        {
            string[] parts = Session.SplitName(name);
            string baseName = parts[parts.Length - 1];
            string schema = parts.Length >= 2 ? parts[parts.Length - 2] : null;
            if (parts.Length >= 3 && parts[parts.Length - 3].Length > 0) db = parts[parts.Length - 3];
            if (baseName.StartsWith("#"))
            {
                if (s.Db.Scalar("SELECT 1 FROM temp.sqlite_master WHERE type = 'table' AND name = @n", "@n", baseName) == null) return null;
                return new CatalogObject { Stored = baseName, Name = baseName, Schema = "dbo", Type = "U" };
            }
            string realDb = s.Server.DatabaseName(db);
            if (realDb == null) return null;
            string stored = schema == null || schema.Length == 0 || string.Equals(schema, "dbo", StringComparison.OrdinalIgnoreCase) ? baseName : schema + "." + baseName;
            return Objects(s, s.Alias(realDb)).FirstOrDefault(o => string.Equals(o.Stored, stored, StringComparison.OrdinalIgnoreCase));
        }

        public static CatalogObject FindById(Session s, string db, long id)
        {
            string realDb = s.Server.DatabaseName(db);
            if (realDb == null) return null;
            CatalogObject o = Objects(s, s.Alias(realDb)).FirstOrDefault(x => x.Id == id);
            if (o != null) return o;
            return Objects(s, "temp").FirstOrDefault(x => x.Id == id);
        }

        #region types
        public static void TypeIds(SqlType t, out int id, out int maxLength, out int precision, out int scale, out string name)
        {
            precision = 0;
            scale = 0;
            switch (t.Kind)
            {
                case TypeKind.Int: id = 56; maxLength = 4; precision = 10; name = "int"; break;
                case TypeKind.BigInt: id = 127; maxLength = 8; precision = 19; name = "bigint"; break;
                case TypeKind.SmallInt: id = 52; maxLength = 2; precision = 5; name = "smallint"; break;
                case TypeKind.TinyInt: id = 48; maxLength = 1; precision = 3; name = "tinyint"; break;
                case TypeKind.Bit: id = 104; maxLength = 1; precision = 1; name = "bit"; break;
                case TypeKind.Decimal: id = 106; maxLength = t.Precision <= 9 ? 5 : t.Precision <= 19 ? 9 : t.Precision <= 28 ? 13 : 17; precision = t.Precision; scale = t.Scale; name = "decimal"; break;
                case TypeKind.Money: id = t.Precision <= 10 ? 122 : 60; maxLength = t.Precision <= 10 ? 4 : 8; precision = t.Precision; scale = 4; name = t.Precision <= 10 ? "smallmoney" : "money"; break;
                case TypeKind.Float: id = 62; maxLength = 8; precision = 53; name = "float"; break;
                case TypeKind.Real: id = 59; maxLength = 4; precision = 24; name = "real"; break;
                case TypeKind.NVarChar: id = 231; maxLength = t.Length < 0 ? -1 : t.Length * 2; name = "nvarchar"; break;
                case TypeKind.VarChar: id = 167; maxLength = t.Length; name = "varchar"; break;
                case TypeKind.NChar: id = 239; maxLength = t.Length * 2; name = "nchar"; break;
                case TypeKind.Char: id = 175; maxLength = t.Length; name = "char"; break;
                case TypeKind.NText: id = 99; maxLength = 16; name = "ntext"; break;
                case TypeKind.Text: id = 35; maxLength = 16; name = "text"; break;
                case TypeKind.Xml: id = 241; maxLength = -1; name = "xml"; break;
                case TypeKind.DateTime: id = 61; maxLength = 8; precision = 23; scale = 3; name = "datetime"; break;
                case TypeKind.SmallDateTime: id = 58; maxLength = 4; precision = 16; name = "smalldatetime"; break;
                case TypeKind.Date: id = 40; maxLength = 3; precision = 10; name = "date"; break;
                case TypeKind.Time: id = 41; maxLength = 5; precision = 16; scale = 7; name = "time"; break;
                case TypeKind.VarBinary: id = 165; maxLength = t.Length; name = "varbinary"; break;
                case TypeKind.Binary: id = 173; maxLength = t.Length; name = "binary"; break;
                case TypeKind.Image: id = 34; maxLength = 16; name = "image"; break;
                case TypeKind.Guid: id = 36; maxLength = 16; name = "uniqueidentifier"; break;
                default: id = 98; maxLength = 8016; name = "sql_variant"; break;
            }
        }

        #endregion

        #region catalog views
        private static readonly Dictionary<string, string[]> Shapes = new Dictionary<string, string[]>
        {
            { "sysobjects", new[] { "name nvarchar(128)", "id int", "xtype nvarchar(2)", "uid smallint", "info smallint", "status int", "base_schema_ver int", "replinfo int", "parent_obj int", "crdate datetime", "ftcatid smallint", "schema_ver int", "stats_schema_ver int", "type nvarchar(2)", "userstat smallint", "sysstat smallint", "indexdel smallint", "refdate datetime", "version int", "deltrig int", "instrig int", "updtrig int", "seltrig int", "category int", "cache smallint" } },
            { "sys.objects", new[] { "name nvarchar(128)", "object_id int", "principal_id int", "schema_id int", "parent_object_id int", "type nvarchar(2)", "type_desc nvarchar(60)", "create_date datetime", "modify_date datetime", "is_ms_shipped bit", "is_published bit", "is_schema_published bit" } },
            { "syscolumns", new[] { "name nvarchar(128)", "id int", "xtype tinyint", "typestat tinyint", "xusertype smallint", "length smallint", "xprec tinyint", "xscale tinyint", "colid smallint", "xoffset smallint", "bitpos tinyint", "reserved tinyint", "colstat smallint", "cdefault int", "domain int", "number smallint", "colorder smallint", "autoval varbinary(8000)", "offset smallint", "collationid int", "language int", "status tinyint", "type tinyint", "usertype smallint", "printfmt nvarchar(255)", "prec smallint", "scale int", "iscomputed int", "isoutparam int", "isnullable int", "collation nvarchar(128)" } },
            { "sys.columns", new[] { "object_id int", "name nvarchar(128)", "column_id int", "system_type_id tinyint", "user_type_id int", "max_length smallint", "precision tinyint", "scale tinyint", "collation_name nvarchar(128)", "is_nullable bit", "is_ansi_padded bit", "is_rowguidcol bit", "is_identity bit", "is_computed bit", "is_filestream bit", "is_replicated bit", "default_object_id int", "rule_object_id int" } },
            { "sys.parameters", new[] { "object_id int", "name nvarchar(128)", "parameter_id int", "system_type_id tinyint", "user_type_id int", "max_length smallint", "precision tinyint", "scale tinyint", "is_output bit", "is_cursor_ref bit", "has_default_value bit", "is_xml_document bit", "default_value sql_variant", "xml_collection_id int", "is_readonly bit" } },
            { "sys.table_types", new[] { "name nvarchar(128)", "system_type_id tinyint", "user_type_id int", "schema_id int", "type_table_object_id int", "is_table_type bit", "is_user_defined bit" } },
            { "sysindexes", new[] { "id int", "status int", "indid smallint", "name nvarchar(128)", "keycnt smallint", "rowcnt bigint", "rows int" } },
            { "sysdatabases", new[] { "name nvarchar(128)", "dbid smallint", "sid varbinary(85)", "mode smallint", "status int", "status2 int", "crdate datetime", "reserved datetime", "category int", "cmptlevel tinyint", "filename nvarchar(260)", "version smallint" } },
            { "sysfiles", new[] { "fileid smallint", "groupid smallint", "size int", "maxsize int", "growth int", "status int", "perf int", "name nvarchar(128)", "filename nvarchar(260)" } },
            { "information_schema.columns", new[] { "TABLE_CATALOG nvarchar(128)", "TABLE_SCHEMA nvarchar(128)", "TABLE_NAME nvarchar(128)", "COLUMN_NAME nvarchar(128)", "ORDINAL_POSITION int", "COLUMN_DEFAULT nvarchar(4000)", "IS_NULLABLE varchar(3)", "DATA_TYPE nvarchar(128)", "CHARACTER_MAXIMUM_LENGTH int", "CHARACTER_OCTET_LENGTH int", "NUMERIC_PRECISION tinyint", "NUMERIC_PRECISION_RADIX smallint", "NUMERIC_SCALE int", "DATETIME_PRECISION smallint", "CHARACTER_SET_NAME nvarchar(128)", "COLLATION_NAME nvarchar(128)" } },
        };

        private static readonly Dictionary<string, string> TypeDesc = new Dictionary<string, string>
        {
            { "U", "USER_TABLE" }, { "V", "VIEW" }, { "P", "SQL_STORED_PROCEDURE" }, { "FN", "SQL_SCALAR_FUNCTION" }, { "IF", "SQL_INLINE_TABLE_VALUED_FUNCTION" },
            { "TF", "SQL_TABLE_VALUED_FUNCTION" }, { "PK", "PRIMARY_KEY_CONSTRAINT" }, { "UQ", "UNIQUE_CONSTRAINT" }, { "D", "DEFAULT_CONSTRAINT" }, { "F", "FOREIGN_KEY_CONSTRAINT" }, { "C", "CHECK_CONSTRAINT" },
        };

        private static string ShapeOf(string view)
        {
            switch (view)
            {
                default: return view;
            }
        }

        /// <summary>Fills (when the schema changed) and names the temp table holding a catalog view of a database.</summary>
        public static string Materialize(Session s, string db, string view)
        {
            string alias = s.Alias(db);
            bool serverWide = view == "sysdatabases";
            string stamp = serverWide ? "g" + s.Server.Generation
                : s.Db.Scalar("PRAGMA " + Translator.Quote(alias) + ".schema_version") + "/" + s.Db.Scalar("SELECT count(*) || '/' || ifnull(max(crdate), '') FROM " + Translator.Quote(alias) + ".__modules")
                  + "/" + s.Db.Scalar("SELECT count(*) FROM " + Translator.Quote(alias) + ".__constraints");
            string table = "__cat_" + (serverWide ? "server" : db.ToLowerInvariant()) + "_" + view.Replace('.', '_');
            string key = table;
            string old;
            if (s.CatalogStamps.TryGetValue(key, out old) && old == stamp && s.Db.Scalar("SELECT 1 FROM temp.sqlite_master WHERE name = @n", "@n", table) != null) return table;
            string[] shape = Shapes[ShapeOf(view)];
            List<object[]> rows = Rows(s, db, alias, view);
            s.Run(() =>
            {
                s.Db.Exec("DROP TABLE IF EXISTS temp." + Translator.Quote(table));
                s.Db.Exec("CREATE TABLE temp." + Translator.Quote(table) + " (" + string.Join(", ", shape.Select(c =>
                {
                    int sp = c.IndexOf(' ');
                    string decl = c.Substring(sp + 1);
                    SqlType t = SqlType.Parse(decl);
                    return Translator.Quote(c.Substring(0, sp)) + " " + decl + (t != null && t.IsString ? " COLLATE NOCASE" : "");
                })) + ")");
                string ins = "INSERT INTO temp." + Translator.Quote(table) + " VALUES (" + string.Join(", ", shape.Select((c, i) => "@v" + i)) + ")";
                using (Stmt st = s.Db.Prepare(ins))
                {
                    foreach (object[] r in rows)
                    {
                        st.Reset();
                        for (int i = 0; i < r.Length && i < shape.Length; i++) st.BindIfPresent("@v" + i, r[i]);
                        while (st.Step()) { }
                    }
                }
            });
            s.CatalogStamps[key] = stamp;
            return table;
        }

        private static object B(bool b) { return b ? 1L : 0L; }

        private static List<object[]> Rows(Session s, string db, string alias, string view)
        {
            List<object[]> rows = new List<object[]>();
            string now = SqlType.FormatDate(new DateTime(2020, 1, 1));
            switch (view)
            {
                case "sysobjects":
                    foreach (CatalogObject o in Objects(s, alias))
                    {
                        int parent = o.Parent == null ? 0 : ObjectId(o.Parent);
                        rows.Add(new object[] { o.Name, o.Id, o.Type, 1, 0, 0, 0, 0, parent, o.Created ?? now, 0, 0, 0, o.Type, 0, 0, 0, o.Created ?? now, 0, 0, 0, 0, 0, 0, 0 });
                    }
                    break;
                case "sys.objects":
                    {
                        Dictionary<string, int> schemas = SchemaIds(s, alias);
                        foreach (CatalogObject o in Objects(s, alias))
                        {
                            int parent = o.Parent == null ? 0 : ObjectId(o.Parent);
                            string desc;
                            TypeDesc.TryGetValue(o.Type, out desc);
                            rows.Add(new object[] { o.Name, o.Id, null, schemas[o.Schema], parent, o.Type, desc, o.Created ?? now, o.Created ?? now, 0, 0, 0 });
                        }
                        break;
                    }
                case "syscolumns":
                case "sys.columns":
                case "information_schema.columns":
                    foreach (CatalogObject o in Objects(s, alias))
                    {
                        if (o.Type != "U" && o.Type != "V") continue;
                        int colid = 0;
                        foreach (ColumnInfo c in s.TableColumns(alias, o.Stored))
                        {
                            colid++;
                            int tid, ml, p, sc;
                            string tname;
                            TypeIds(c.Type, out tid, out ml, out p, out sc, out tname);
                            bool nullable = !c.NotNull && c.Pk == 0 && !c.Type.Identity;
                            string coll = c.Type.IsString ? "Chinese_PRC_CI_AS" : null;
                            if (view == "syscolumns")
                                rows.Add(new object[] { c.Name, o.Id, tid, 0, tid, ml, p, sc, colid, 0, 0, 0, c.Type.Identity ? 1 : 0, 0, 0, 0, colid, null, 0, 0, 0, c.Type.Identity ? 0x80 : (nullable ? 8 : 0), tid, tid, null, p, sc, 0, 0, B(nullable), coll });
                            else if (view == "information_schema.columns")
                                rows.Add(new object[] { db, o.Schema, o.Name, c.Name, colid, c.Default, nullable ? "YES" : "NO", tname, c.Type.IsString || c.Type.IsBinary ? (object)(c.Type.Length < 0 ? -1 : c.Type.Length) : null,
                                    c.Type.IsString || c.Type.IsBinary ? (object)(c.Type.Length < 0 ? -1 : ml) : null, c.Type.IsNumeric ? (object)p : null, c.Type.IsNumeric ? (object)10 : null, c.Type.IsNumeric ? (object)sc : null, c.Type.IsDate ? (object)3 : null, null, coll });
                            else
                                rows.Add(new object[] { o.Id, c.Name, colid, tid, tid, ml, p, sc, coll, B(nullable), 0, 0, B(c.Type.Identity), 0, 0, 0, 0, 0 });
                        }
                    }
                    break;
                case "sys.parameters":
                    foreach (CatalogObject o in Objects(s, alias))
                    {
                        if (o.Definition == null || o.Type == "V") continue;
                        TSqlStatement st = s.Server.ParseModule(o.Definition);
                        IList<ProcedureParameter> ps = st is ProcedureStatementBodyBase pb ? pb.Parameters : null;
                        if (ps == null) continue;
                        if (st is FunctionStatementBody fb && fb.ReturnType is ScalarFunctionReturnType sr)
                        {
                            int tid, ml, p, sc; string tn;
                            TypeIds(SqlType.FromReference(sr.DataType), out tid, out ml, out p, out sc, out tn);
                            rows.Add(new object[] { o.Id, "", 0, tid, tid, ml, p, sc, 1, 0, 0, 0, null, 0, 0 });
                        }
                        int n = 0;
                        foreach (ProcedureParameter pp in ps)
                        {
                            n++;
                            int tid, ml, p, sc; string tn;
                            TypeIds(SqlType.FromReference(pp.DataType), out tid, out ml, out p, out sc, out tn);
                            rows.Add(new object[] { o.Id, pp.VariableName.Value, n, tid, tid, ml, p, sc, B(pp.Modifier == ParameterModifier.Output), 0, B(pp.Value != null), 0, null, 0, B(pp.Modifier == ParameterModifier.ReadOnly) });
                        }
                    }
                    break;
                case "sys.table_types":
                    break;
                case "sysindexes":
                    foreach (CatalogObject o in Objects(s, alias))
                    {
                        if (o.Type != "U") continue;
                        int idx = 1;
                        bool hasPk = s.TableColumns(alias, o.Stored).Any(c => c.Pk > 0);
                        foreach (object[] ix in s.Db.Query("PRAGMA " + Translator.Quote(alias) + ".index_list(" + Translator.Quote(o.Stored) + ")"))
                        {
                            string name = (string)ix[1];
                            if ((string)ix[3] == "pk") continue;
                            int d = name.IndexOf('$');
                            string shown = d >= 0 ? name.Substring(d + 1) : name;
                            idx++;
                            rows.Add(new object[] { o.Id, 0, idx, shown, 1, 0, 0 });
                        }
                    }
                    break;
                case "sysdatabases":
                    foreach (KeyValuePair<string, string> kv in s.Server.Databases())
                    {
                        int id = DatabaseId(s, kv.Key);
                        string created = File.Exists(kv.Value) ? SqlType.FormatDate(File.GetCreationTime(kv.Value)) : now;
                        rows.Add(new object[] { kv.Key, id, null, 0, 0, 0, created, created, 0, 110, kv.Value, 706 });
                    }
                    break;
                case "sysfiles":
                    {
                        string file = s.Server.DatabaseFile(db);
                        int size = File.Exists(file) ? (int)(new FileInfo(file).Length / 8192) : 0;
                        rows.Add(new object[] { 1, 1, size, -1, 10, 2, 0, db + "_Data", file });
                        rows.Add(new object[] { 2, 0, 0, -1, 10, 0x42, 0, db + "_Log", file + "-wal" });
                        break;
                    }
                default:
                    throw new TsqlException(208, "Invalid object name '" + view + "'.");
            }
            return rows;
        }

        private static Dictionary<string, int> SchemaIds(Session s, string alias)
        {
            Dictionary<string, int> ids = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase) { { "dbo", 1 }, { "guest", 2 }, { "INFORMATION_SCHEMA", 3 }, { "sys", 4 } };
            int next = 5;
            foreach (CatalogObject o in Objects(s, alias))
            {
                if (!ids.ContainsKey(o.Schema)) ids[o.Schema] = next++;
            }
            return ids;
        }

        public static int DatabaseId(Session s, string name)
        {
            if (string.Equals(name, "master", StringComparison.OrdinalIgnoreCase)) return 1;
            List<string> names = s.Server.Databases().Select(kv => kv.Key).Where(n => !string.Equals(n, "master", StringComparison.OrdinalIgnoreCase)).OrderBy(n => n, StringComparer.OrdinalIgnoreCase).ToList();
            int i = names.FindIndex(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
            return i < 0 ? -1 : 5 + i;
        }
        #endregion
    }
}
