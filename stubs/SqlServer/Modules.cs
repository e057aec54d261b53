// Stand-in for SQL Server: stored procedures, functions and AFTER INSERT triggers (fired by
// Interpreter.RunDml). Their CREATE text is kept in the __modules table of each database and
// interpreted statement by statement when called.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn
{
    public sealed class ProcArg
    {
        public string Name;
        public object Value;
        public bool IsOutput;
        public bool IsDefault;
        public SqlType Type;
        /// <summary>Declared type of the parameter it was bound to.</summary>
        public SqlType OutType;
        public Variable Bound;
        public VariableReference Target;
    }

    public sealed partial class Session
    {
        private List<ResultSet> _capture;

        private static string FunctionKind(FunctionStatementBody s)
        {
            if (s.ReturnType is ScalarFunctionReturnType) return "FN";
            if (s.ReturnType is SelectFunctionReturnType) return "IF";
            throw Translator.NotSupported(s, "this kind of function");
        }

        private static string ModuleName(SchemaObjectName n)
        {
            string schema = n.SchemaIdentifier == null ? null : n.SchemaIdentifier.Value;
            return schema == null || string.Equals(schema, "dbo", StringComparison.OrdinalIgnoreCase) ? n.BaseIdentifier.Value : schema + "." + n.BaseIdentifier.Value;
        }

        private void StoreModule(TSqlStatement s, SchemaObjectName name, string type, Frame f)
        {
            if (name.DatabaseIdentifier != null) throw new TsqlException(166, "'CREATE/ALTER PROCEDURE' does not allow specifying the database name as a prefix to the object name.");
            if (FmtOnly) return;
            string mod = ModuleName(name);
            string a = Translator.Quote(Alias(f.Database));
            object existing = Db.Scalar("SELECT type FROM " + a + ".__modules WHERE name = @n", "@n", mod);
            if (existing == null && Db.Scalar("SELECT 1 FROM " + a + ".sqlite_master WHERE name = @n COLLATE NOCASE AND type IN ('table','view')", "@n", mod) != null) existing = "U";
            if (existing != null) throw new TsqlException(2714, "There is already an object named '" + mod + "' in the database.");
            string text = Translator.Text(s);
            // the definition must parse on its own, as it will when called
            Server.ParseModule(text);
            Run(() => Db.Exec("INSERT OR REPLACE INTO " + a + ".__modules (name, type, definition, crdate) VALUES (@n, @t, @d, @c)", "@n", mod, "@t", type, "@d", text, "@c", SqlType.FormatDate(DateTime.Now)));
        }

        private void DropModules(DropObjectsStatement s, Frame f, string kind)
        {
            foreach (SchemaObjectName n in s.Objects)
            {
                string db = n.DatabaseIdentifier == null ? f.Database : n.DatabaseIdentifier.Value;
                string a = Translator.Quote(Alias(db));
                string mod = ModuleName(n);
                string typeFilter = kind == "P" ? "type = 'P'" : "type IN ('FN','IF','TF')";
                if (Db.Scalar("SELECT 1 FROM " + a + ".__modules WHERE name = @n AND " + typeFilter, "@n", mod) == null)
                {
                    if (s.IsIfExists) continue;
                    throw new TsqlException(3701, "Cannot drop the " + (kind == "P" ? "procedure" : "function") + " '" + mod + "', because it does not exist or you do not have permission.");
                }
                if (FmtOnly) continue;
                Run(() => Db.Exec("DELETE FROM " + a + ".__modules WHERE name = @n AND " + typeFilter, "@n", mod));
            }
        }

        /// <summary>The definition of a module, or null.</summary>
        private TSqlStatement Module(string db, string name, out string type)
        {
            type = null;
            string a = Translator.Quote(Alias(db));
            object[] row = Db.Query("SELECT type, definition FROM " + a + ".__modules WHERE name = @n", "@n", name).FirstOrDefault();
            if (row == null) return null;
            type = (string)row[0];
            return Server.ParseModule((string)row[1]);
        }

        #region EXEC
        private void ExecStatement(ExecuteSpecification spec, Frame f, List<ResultSet> capture)
        {
            if (spec.LinkedServer != null || spec.ExecuteContext != null) throw Translator.NotSupported(spec, "EXEC AT / EXEC AS");
            if (spec.ExecutableEntity is ExecutableStringList sl)
            {
                string sql = string.Concat(sl.Strings.Select(x => SqlType.ValueToString(Eval(x, f)) ?? ""));
                RunDynamic(sql, f, capture);
                return;
            }
            ExecutableProcedureReference pr = spec.ExecutableEntity as ExecutableProcedureReference;
            if (pr == null || pr.AdHocDataSource != null) throw Translator.NotSupported(spec, "this EXEC form");
            string[] parts;
            if (pr.ProcedureReference.ProcedureVariable != null)
            {
                parts = SplitName(SqlType.ValueToString(Eval(pr.ProcedureReference.ProcedureVariable, f)) ?? "");
            }
            else
            {
                SchemaObjectName n = pr.ProcedureReference.ProcedureReference.Name;
                if (n.ServerIdentifier != null) throw Translator.NotSupported(n, "linked servers");
                parts = n.Identifiers.Select(i => i.Value).ToArray();
                if (n.DatabaseIdentifier != null && n.SchemaIdentifier == null) parts = new[] { n.DatabaseIdentifier.Value, "dbo", n.BaseIdentifier.Value };
            }
            List<ProcArg> args = new List<ProcArg>();
            foreach (ExecuteParameter p in pr.Parameters)
            {
                ProcArg a = new ProcArg { Name = p.Variable == null ? null : p.Variable.Name, IsOutput = p.IsOutput };
                if (p.ParameterValue is DefaultLiteral) a.IsDefault = true;
                else if (p.ParameterValue is ColumnReferenceExpression cr && cr.MultiPartIdentifier != null && cr.MultiPartIdentifier.Count == 1)
                    a.Value = cr.MultiPartIdentifier.Identifiers[0].Value; // bare word argument: a string, as in EXEC p abc
                else a.Value = Eval(p.ParameterValue, f);
                if (p.IsOutput)
                {
                    a.Target = p.ParameterValue as VariableReference;
                    if (a.Target == null) throw new TsqlException(179, "Cannot use the OUTPUT option when passing a constant to a stored procedure.");
                    Variable v;
                    if (f.Vars.TryGetValue(a.Target.Name, out v)) a.Type = v.Type;
                }
                args.Add(a);
            }
            string baseName = parts[parts.Length - 1];
            int status;
            if (string.Equals(baseName, "sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                if (args.Count == 0) throw new TsqlException(201, "Procedure or function 'sp_executesql' expects parameter '@statement', which was not supplied.");
                List<ResultSet> save = _capture;
                if (capture != null) _capture = capture;
                try
                {
                    RunExecuteSql(SqlType.ValueToString(args[0].Value) ?? "", args.Count > 1 ? SqlType.ValueToString(args[1].Value) : null, args.Skip(2).ToList(), f);
                }
                finally { _capture = save; }
                status = 0;
            }
            else
            {
                status = CallProcedure(parts, args, f, capture);
            }
            foreach (ProcArg a in args)
            {
                if (a.IsOutput && a.Target != null)
                {
                    Variable v;
                    if (f.Vars.TryGetValue(a.Target.Name, out v)) v.Value = v.Type.Convert(a.Value);
                }
            }
            if (spec.Variable != null)
            {
                Variable v;
                if (!f.Vars.TryGetValue(spec.Variable.Name, out v)) throw new TsqlException(137, "Must declare the scalar variable \"" + spec.Variable.Name + "\".");
                v.Value = v.Type.Convert((long)status);
            }
        }

        private void RunDynamic(string sql, Frame f, List<ResultSet> capture)
        {
            Frame df = new Frame { Database = f.Database, InProc = true, IsProc = true };
            string saveDb = Database;
            List<ResultSet> save = _capture;
            if (capture != null) _capture = capture;
            try
            {
                TSqlScript script = Parser.Parse(sql);
                foreach (TSqlBatch b in script.Batches) RunList(b.Statements, df);
            }
            finally
            {
                _capture = save;
                DropFrameTemps(df);
                if (!string.Equals(Database, saveDb, StringComparison.OrdinalIgnoreCase))
                {
                    Database = saveDb;
                }
            }
        }

        /// <summary>Runs a stored procedure (or a system procedure the stand-in knows) and gives its return status.</summary>
        public int CallProcedure(string[] parts, List<ProcArg> args, Frame caller, List<ResultSet> capture)
        {
            string name = parts[parts.Length - 1];
            string schema = parts.Length >= 2 ? parts[parts.Length - 2] : null;
            string db = parts.Length >= 3 && parts[parts.Length - 3].Length > 0 ? parts[parts.Length - 3] : caller.Database;
            if (parts.Length > 3) throw new TsqlException(50000, "The SQL Server stand-in does not support linked servers.");
            int sys = SystemProcedure(name, args, caller);
            if (sys >= 0) return sys;
            string realDb = Server.DatabaseName(db);
            if (realDb == null) throw new TsqlException(911, "Database '" + db + "' does not exist. Make sure that the name is entered correctly.");
            string mod = schema == null || schema.Length == 0 || string.Equals(schema, "dbo", StringComparison.OrdinalIgnoreCase) ? name : schema + "." + name;
            string type;
            TSqlStatement def = Module(realDb, mod, out type);
            if (def == null || type != "P") throw new TsqlException(2812, "Could not find stored procedure '" + (parts.Length > 1 ? string.Join(".", parts) : name) + "'.");
            ProcedureStatementBody body = (ProcedureStatementBody)def;
            Frame pf = new Frame { Database = realDb, IsProc = true, InProc = true, ProcName = name };
            BindParameters(body.Parameters, args, pf, name, true);
            List<ResultSet> save = _capture;
            if (capture != null) _capture = capture;
            try
            {
                RunList(body.StatementList == null ? new List<TSqlStatement>() : (IList<TSqlStatement>)body.StatementList.Statements, pf);
            }
            finally
            {
                _capture = save;
                DropFrameTemps(pf);
            }
            foreach (ProcArg a in args)
            {
                if (a.IsOutput && a.Bound != null) a.Value = a.Bound.Value;
            }
            if (pf.ReturnValue == null) return 0;
            return System.Convert.ToInt32(SqlType.Int.Convert(pf.ReturnValue), CultureInfo.InvariantCulture);
        }

        private void BindParameters(IList<ProcedureParameter> ps, List<ProcArg> args, Frame pf, string name, bool proc)
        {
            List<Variable> vars = new List<Variable>();
            foreach (ProcedureParameter p in ps)
            {
                Variable v = new Variable { Name = p.VariableName.Value, Type = SqlType.FromReference(p.DataType) };
                pf.Vars[v.Name] = v;
                vars.Add(v);
            }
            HashSet<string> given = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            int pos = 0;
            bool named = false;
            foreach (ProcArg a in args)
            {
                Variable v;
                int index;
                if (!string.IsNullOrEmpty(a.Name))
                {
                    named = true;
                    string n = a.Name.StartsWith("@") ? a.Name : "@" + a.Name;
                    index = vars.FindIndex(x => string.Equals(x.Name, n, StringComparison.OrdinalIgnoreCase));
                    if (index < 0) throw new TsqlException(8145, n + " is not a parameter for procedure " + name + ".");
                }
                else
                {
                    if (named) throw new TsqlException(119, "Must pass parameter number " + (pos + 1) + " and subsequent parameters as '@name = value'. After the form '@name = value' has been used, all subsequent parameters must be passed in the form '@name = value'.");
                    index = pos;
                    if (index >= vars.Count) throw new TsqlException(8144, "Procedure or function " + name + " has too many arguments specified.");
                }
                pos++;
                v = vars[index];
                given.Add(v.Name);
                a.Bound = ps[index].Modifier == ParameterModifier.Output ? v : null;
                a.OutType = v.Type;
                if (a.IsDefault)
                {
                    if (ps[index].Value == null) throw new TsqlException(201, "Procedure or function '" + name + "' expects parameter '" + v.Name + "', which was not supplied.");
                    v.Value = v.Type.Convert(Eval(ps[index].Value, pf));
                }
                else v.Value = v.Type.Convert(a.Value);
            }
            for (int i = 0; i < vars.Count; i++)
            {
                if (given.Contains(vars[i].Name)) continue;
                if (ps[i].Value == null)
                {
                    throw new TsqlException(proc ? 201 : 313, proc ? "Procedure or function '" + name + "' expects parameter '" + vars[i].Name + "', which was not supplied."
                        : "An insufficient number of arguments were supplied for the procedure or function " + name + ".");
                }
                vars[i].Value = vars[i].Type.Convert(Eval(ps[i].Value, pf));
            }
        }

        private static ProcArg Arg(List<ProcArg> args, int pos, params string[] names)
        {
            foreach (ProcArg a in args)
            {
                if (!string.IsNullOrEmpty(a.Name) && names.Any(n => string.Equals(a.Name.TrimStart('@'), n, StringComparison.OrdinalIgnoreCase))) return a;
            }
            List<ProcArg> positional = args.Where(a => string.IsNullOrEmpty(a.Name)).ToList();
            return pos < positional.Count ? positional[pos] : null;
        }

        /// <summary>System procedures the project uses; -1 when the name is not one.</summary>
        private int SystemProcedure(string name, List<ProcArg> args, Frame f)
        {
            switch (name.ToLowerInvariant())
            {
                case "sp_attach_db":
                case "sp_attach_single_file_db":
                    {
                        ProcArg db = Arg(args, 0, "dbname");
                        string fileParam = name.ToLowerInvariant() == "sp_attach_db" ? "filename1" : "physname";
                        ProcArg file = Arg(args, 1, fileParam);
                        if (db == null || file == null) throw new TsqlException(201, "Procedure or function '" + name + "' expects parameter '@" + fileParam + "', which was not supplied.");
                        AttachDatabase(SqlType.ValueToString(db.Value), SqlType.ValueToString(file.Value));
                        return 0;
                    }
                case "sp_detach_db":
                    {
                        ProcArg db = Arg(args, 0, "dbname");
                        if (db == null) throw new TsqlException(201, "Procedure or function 'sp_detach_db' expects parameter '@dbname', which was not supplied.");
                        DetachDatabase(SqlType.ValueToString(db.Value));
                        return 0;
                    }
                case "sp_rename":
                    {
                        string obj = SqlType.ValueToString(Arg(args, 0, "objname")?.Value);
                        string newName = SqlType.ValueToString(Arg(args, 1, "newname")?.Value);
                        string type = SqlType.ValueToString(Arg(args, 2, "objtype")?.Value);
                        Rename(obj, newName, type, f);
                        return 0;
                    }
                default:
                    return -1;
            }
        }

        private void Rename(string obj, string newName, string type, Frame f)
        {
            if (obj == null || newName == null) throw new TsqlException(201, "Procedure or function 'sp_rename' expects parameter '@objname', which was not supplied.");
            string[] parts = SplitName(obj);
            string alias = Alias(f.Database);
            if (string.Equals(type, "COLUMN", StringComparison.OrdinalIgnoreCase))
            {
                if (parts.Length < 2) throw new TsqlException(15248, "Either the parameter @objname is ambiguous or the claimed @objtype (COLUMN) is wrong.");
                string table = parts[parts.Length - 2], col = parts[parts.Length - 1];
                Run(() => Db.Exec("ALTER TABLE " + Translator.Quote(alias) + "." + Translator.Quote(table) + " RENAME COLUMN " + Translator.Quote(col) + " TO " + Translator.Quote(newName)));
                return;
            }
            if (type != null && type.Length > 0) throw new TsqlException(50000, "The SQL Server stand-in does not support sp_rename of " + type + ".");
            string t = parts[parts.Length - 1];
            Run(() =>
            {
                Db.Exec("ALTER TABLE " + Translator.Quote(alias) + "." + Translator.Quote(t) + " RENAME TO " + Translator.Quote(newName));
                Db.Exec("UPDATE " + Translator.Quote(alias) + ".__identity SET tbl = @n WHERE tbl = @o", "@n", newName, "@o", t);
                Db.Exec("UPDATE " + Translator.Quote(alias) + ".__constraints SET tbl = @n WHERE tbl = @o", "@n", newName, "@o", t);
            });
            SendInfo(15477, "Caution: Changing any part of an object name could break scripts and stored procedures.");
        }
        #endregion

        #region functions
        private readonly Dictionary<string, string> _udfs = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>The SQLite name of a scalar user function (registered on first use), or null.</summary>
        public string FindUserFunction(string db, string schema, string name)
        {
            string realDb = Server.DatabaseName(db);
            if (realDb == null) return null;
            string mod = schema == null || string.Equals(schema, "dbo", StringComparison.OrdinalIgnoreCase) ? name : schema + "." + name;
            string alias = Alias(realDb);
            object type = Db.Scalar("SELECT type FROM " + Translator.Quote(alias) + ".__modules WHERE name = @n", "@n", mod);
            if (type == null || (string)type != "FN") return null;
            string sqlName = "udf_" + alias + "_" + mod.Replace('.', '_');
            if (!_udfs.ContainsKey(sqlName))
            {
                string capturedDb = realDb, capturedMod = mod;
                Db.Connection.CreateFunction<object>(sqlName, args => CallScalarFunction(capturedDb, capturedMod, args), false);
                _udfs[sqlName] = mod;
            }
            return sqlName;
        }

        public SqlType UserFunctionType(MultiPartIdentifier target, string name, Frame f)
        {
            string db = f.Database, schema = null;
            if (target != null)
            {
                schema = target.Identifiers[target.Count - 1].Value;
                if (target.Count >= 2) db = target.Identifiers[target.Count - 2].Value;
            }
            string realDb = Server.DatabaseName(db);
            if (realDb == null) return null;
            string mod = schema == null || string.Equals(schema, "dbo", StringComparison.OrdinalIgnoreCase) ? name : schema + "." + name;
            string type;
            TSqlStatement def = Module(realDb, mod, out type);
            if (def is FunctionStatementBody fb && fb.ReturnType is ScalarFunctionReturnType sr) return SqlType.FromReference(sr.DataType);
            return null;
        }

        private object CallScalarFunction(string db, string mod, object[] args)
        {
            try
            {
                string type;
                FunctionStatementBody fb = (FunctionStatementBody)Module(db, mod, out type);
                Frame ff = new Frame { Database = db, IsFunction = true, InProc = true, ProcName = mod };
                List<ProcArg> pa = args.Select(a => new ProcArg { Value = a is DBNull ? null : a }).ToList();
                BindParameters(fb.Parameters, pa, ff, mod, false);
                RunList(fb.StatementList.Statements, ff);
                SqlType rt = SqlType.FromReference(((ScalarFunctionReturnType)fb.ReturnType).DataType);
                object v = rt.Convert(ff.ReturnValue);
                return v;
            }
            catch (TsqlException ex)
            {
                PendingFunctionError = ex;
                throw new InvalidOperationException(ex.Message);
            }
        }

        private readonly List<string> _scratch = new List<string>();

        /// <summary>Runs a table-valued function into a temp table and gives its name.</summary>
        public string TableFunction(SchemaObjectName so, List<object> args, Frame f)
        {
            string db = so.DatabaseIdentifier == null ? f.Database : so.DatabaseIdentifier.Value;
            string realDb = Server.DatabaseName(db);
            if (realDb == null) throw new TsqlException(911, "Database '" + db + "' does not exist. Make sure that the name is entered correctly.");
            string mod = ModuleName(so);
            string type;
            TSqlStatement def = Module(realDb, mod, out type);
            if (def == null || type != "IF") throw new TsqlException(208, "Invalid object name '" + mod + "'.");
            FunctionStatementBody fb = (FunctionStatementBody)def;
            Frame ff = new Frame { Database = realDb, IsFunction = true, InProc = true, ProcName = mod };
            BindParameters(fb.Parameters, args.Select(a => new ProcArg { Value = a }).ToList(), ff, mod, false);
            string temp = "__tvf_" + (++_tempCounter);
            Translator t = new Translator(this, ff);
            string sql = t.SelectStatementSql(((SelectFunctionReturnType)fb.ReturnType).SelectStatement);
            ResultSet rs = RunQuery(sql, t, false, false);
            TableSpec spec = new TableSpec();
            foreach (ResultColumn c in rs.Columns) spec.Columns.Add(new ColumnSpec { Name = c.Name, Type = c.Type.WithoutIdentity() });
            Run(() =>
            {
                CreateFromSpec("temp", temp, spec, ff);
                string ins = "INSERT INTO temp." + Translator.Quote(temp) + " VALUES (" + string.Join(", ", spec.Columns.Select((c, i) => "@v" + i)) + ")";
                using (Stmt st = Db.Prepare(ins))
                {
                    foreach (object[] row in rs.Rows)
                    {
                        st.Reset();
                        for (int i = 0; i < row.Length; i++) st.BindIfPresent("@v" + i, row[i]);
                        while (st.Step()) { }
                    }
                }
            });
            _scratch.Add(temp);
            return temp;
        }

        /// <summary>End of a client request: scratch tables go, idle databases are detached.</summary>
        public void FinishRequest()
        {
            foreach (string t in _scratch)
            {
                try { if (Db.Scalar("SELECT 1 FROM temp.sqlite_master WHERE name = @n", "@n", t) != null) DropTable("temp", t); } catch (TsqlException) { }
            }
            _scratch.Clear();
            DetachIdle();
        }
        #endregion

        private void Restore(RestoreStatement s, Frame f)
        {
            if (s.Devices.Count != 1 || s.Devices[0].DeviceType != DeviceType.Disk || s.Devices[0].PhysicalDevice == null) throw Translator.NotSupported(s, "RESTORE from anything but one DISK file");
            string path = SqlType.ValueToString(Eval(s.Devices[0].PhysicalDevice, f));
            switch (s.Kind)
            {
                case RestoreStatementKind.FileListOnly:
                case RestoreStatementKind.HeaderOnly:
                    {
                        ResultSet rs = s.Kind == RestoreStatementKind.HeaderOnly ? HeaderOnly(path) : FileListOnly(path);
                        if (_client != null)
                        {
                            if (_capture != null) _capture.Add(rs);
                            else
                            {
                                _client.SendResult(rs, f.InProc);
                                _client.SendDone(0xC1, rs.Rows.Count, f.InProc);
                            }
                        }
                        return;
                    }
                case RestoreStatementKind.Database:
                    Restore(NameOf(s.DatabaseName, f), path);
                    return;
                default:
                    throw Translator.NotSupported(s, "this RESTORE form");
            }
        }
    }
}
