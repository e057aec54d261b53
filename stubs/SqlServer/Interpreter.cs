// Stand-in for SQL Server: runs T-SQL batches statement by statement: control flow, variables,
// queries and changes (through the Translator), result sets for the client.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn
{
    public sealed class Variable
    {
        public string Name;
        public SqlType Type;
        public object Value;
    }

    public sealed class Frame
    {
        public Dictionary<string, Variable> Vars = new Dictionary<string, Variable>(StringComparer.OrdinalIgnoreCase);
        public bool InProc;
        public bool IsProc;
        public bool IsFunction;
        public string Database;
        public string ProcName;
        public object ReturnValue;
        public List<string> TempTables = new List<string>();
    }

    public enum Flow { Next, Break, Continue, Return }

    public sealed class ColumnInfo
    {
        public string Name;
        public SqlType Type;
        public bool NotNull;
        public int Pk;
        public string Default;
    }

    public sealed partial class Session
    {
        private int _tempCounter;

        #region entry points
        public void ExecuteBatch(string sql)
        {
            Trace("batch: " + sql);
            TSqlScript script = Parser.Parse(sql);
            foreach (TSqlBatch batch in script.Batches)
            {
                Frame f = new Frame { Database = Database };
                RunList(batch.Statements, f);
            }
        }

        public void ExecuteRpc(RpcCall call)
        {
            Trace("rpc: " + call.Name + " " + string.Join(", ", call.Params.Select(p => p.Name + "=" + SqlType.ValueToString(p.Value))));
            string[] parts = SplitName(call.Name);
            string baseName = parts[parts.Length - 1];
            if (string.Equals(baseName, "sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                ExecuteSql(call.Params);
                return;
            }
            List<ProcArg> args = call.Params.Select(p => new ProcArg { Name = p.Name, Value = p.IsDefault ? null : p.Value, IsDefault = p.IsDefault, IsOutput = p.IsOutput, Type = p.Type }).ToList();
            Frame caller = new Frame { Database = Database };
            int status = CallProcedure(parts, args, caller, null);
            if (_client != null)
            {
                _client.SendReturnStatus(status);
                for (int i = 0; i < args.Count; i++)
                {
                    if (!args[i].IsOutput) continue;
                    SqlType t = args[i].OutType ?? args[i].Type;
                    _client.SendReturnValue(i, args[i].Name, ForWire(t, args[i].Value), args[i].Value);
                }
            }
        }

        /// <summary>A type able to carry the value (strings longer than declared grow).</summary>
        private static SqlType ForWire(SqlType t, object v)
        {
            if (t == null) return SqlType.NVarChar(4000);
            t = t.WithoutIdentity();
            if (t.IsString && v is string s && t.Length >= 0 && s.Length > t.Length) return s.Length > 4000 ? SqlType.NVarCharMax : SqlType.NVarChar(s.Length);
            if (t.Kind == TypeKind.Decimal && t.Precision == 0) return SqlType.Decimal(38, t.Scale);
            return t;
        }

        private void ExecuteSql(List<RpcParam> ps)
        {
            if (ps.Count == 0) throw new TsqlException(201, "Procedure or function 'sp_executesql' expects parameter '@statement', which was not supplied.");
            string stmt = SqlType.ValueToString(ps[0].Value) ?? "";
            string decl = ps.Count > 1 ? SqlType.ValueToString(ps[1].Value) : null;
            List<ProcArg> args = ps.Skip(2).Select(p => new ProcArg { Name = p.Name, Value = p.Value, IsOutput = p.IsOutput, Type = p.Type, IsDefault = p.IsDefault }).ToList();
            Frame f = new Frame { Database = Database };
            RunExecuteSql(stmt, decl, args, f);
            if (_client != null)
            {
                _client.SendReturnStatus(0);
                for (int i = 0; i < args.Count; i++)
                {
                    if (!args[i].IsOutput) continue;
                    _client.SendReturnValue(i + 2, args[i].Name, ForWire(args[i].OutType ?? args[i].Type, args[i].Value), args[i].Value);
                }
            }
        }

        /// <summary>sp_executesql: the statement runs with its declared parameters.</summary>
        private void RunExecuteSql(string stmt, string decl, List<ProcArg> args, Frame caller)
        {
            Frame f = new Frame { Database = caller.Database, InProc = true };
            List<Variable> declared = ParseParamDecl(decl);
            int pos = 0;
            foreach (Variable v in declared)
            {
                f.Vars[v.Name] = v;
            }
            foreach (ProcArg a in args)
            {
                Variable v = null;
                if (!string.IsNullOrEmpty(a.Name))
                {
                    string n = a.Name.StartsWith("@") ? a.Name : "@" + a.Name;
                    if (!f.Vars.TryGetValue(n, out v)) throw new TsqlException(8145, a.Name + " is not a parameter for procedure sp_executesql.");
                }
                else
                {
                    if (pos >= declared.Count) throw new TsqlException(8144, "Procedure or function sp_executesql has too many arguments specified.");
                    v = declared[pos];
                }
                pos++;
                a.Bound = v;
                a.OutType = v.Type;
                if (!a.IsDefault) v.Value = v.Type.Convert(a.Value);
            }
            TSqlScript script = Parser.Parse(stmt);
            try
            {
                foreach (TSqlBatch b in script.Batches) RunList(b.Statements, f);
            }
            finally
            {
                DropFrameTemps(f);
            }
            foreach (ProcArg a in args)
            {
                if (a.IsOutput && a.Bound != null) a.Value = a.Bound.Value;
            }
        }

        private static List<Variable> ParseParamDecl(string decl)
        {
            List<Variable> list = new List<Variable>();
            if (string.IsNullOrWhiteSpace(decl)) return list;
            int depth = 0, start = 0;
            List<string> parts = new List<string>();
            for (int i = 0; i < decl.Length; i++)
            {
                if (decl[i] == '(') depth++;
                else if (decl[i] == ')') depth--;
                else if (decl[i] == ',' && depth == 0) { parts.Add(decl.Substring(start, i - start)); start = i + 1; }
            }
            parts.Add(decl.Substring(start));
            foreach (string raw in parts)
            {
                string p = raw.Trim();
                if (p.Length == 0) continue;
                string[] words = p.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                List<string> w = words.ToList();
                if (w.Count > 1 && (string.Equals(w[w.Count - 1], "OUTPUT", StringComparison.OrdinalIgnoreCase) || string.Equals(w[w.Count - 1], "OUT", StringComparison.OrdinalIgnoreCase))) w.RemoveAt(w.Count - 1);
                if (w.Count > 1 && string.Equals(w[w.Count - 1], "READONLY", StringComparison.OrdinalIgnoreCase)) w.RemoveAt(w.Count - 1);
                string name = w[0];
                string type = string.Join(" ", w.Skip(1));
                if (type.StartsWith("AS ", StringComparison.OrdinalIgnoreCase)) type = type.Substring(3);
                int eq = type.IndexOf('=');
                if (eq >= 0) type = type.Substring(0, eq).Trim();
                SqlType t = SqlType.Parse(type);
                if (t == null) throw new TsqlException(2715, "Column, parameter, or variable #" + (list.Count + 1) + ": Cannot find data type " + type + ".");
                list.Add(new Variable { Name = name, Type = t });
            }
            return list;
        }

        public static string[] SplitName(string name)
        {
            List<string> parts = new List<string>();
            StringBuilder cur = new StringBuilder();
            bool br = false;
            for (int i = 0; i < name.Length; i++)
            {
                char c = name[i];
                if (br)
                {
                    if (c == ']')
                    {
                        if (i + 1 < name.Length && name[i + 1] == ']') { cur.Append(']'); i++; }
                        else br = false;
                    }
                    else cur.Append(c);
                }
                else if (c == '[') br = true;
                else if (c == '.') { parts.Add(cur.ToString()); cur.Clear(); }
                else if (c == '"') { }
                else cur.Append(c);
            }
            parts.Add(cur.ToString().Trim());
            return parts.ToArray();
        }
        #endregion

        #region statements
        public Flow RunList(IList<TSqlStatement> list, Frame f)
        {
            foreach (TSqlStatement st in list)
            {
                Flow fl = Exec(st, f);
                if (fl != Flow.Next) return fl;
            }
            return Flow.Next;
        }

        private Flow Exec(TSqlStatement st, Frame f)
        {
            string saveCtx = ContextDb;
            ContextDb = f.Database;
            try
            {
                if (!(st is TransactionStatement)) Resume();
                Flow fl = ExecInner(st, f);
                if (!(st is IfStatement) && !(st is WhileStatement) && !(st is BeginEndBlockStatement)) LastError = 0;
                return fl;
            }
            catch (TsqlException ex)
            {
                if (ex.Line <= 1 && st.StartLine > 1) ex.Line = st.StartLine;
                if (ex.Procedure == null && f.ProcName != null) ex.Procedure = f.ProcName;
                LastError = ex.Number;
                throw;
            }
            finally
            {
                ContextDb = saveCtx;
            }
        }

        /// <summary>The database of the running frame (for OBJECT_ID and friends).</summary>
        public string ContextDb;

        private Flow ExecInner(TSqlStatement st, Frame f)
        {
            switch (st)
            {
                case SelectStatement s: ExecSelect(s, f); return Flow.Next;
                case InsertStatement s:
                    {
                        if (s.WithCtesAndXmlNamespaces != null) throw Translator.NotSupported(s, "WITH before INSERT");
                        Translator t = new Translator(this, f);
                        RunDml(t.Insert(s.InsertSpecification), t, f);
                        return Flow.Next;
                    }
                case UpdateStatement s:
                    {
                        if (s.WithCtesAndXmlNamespaces != null) throw Translator.NotSupported(s, "WITH before UPDATE");
                        Translator t = new Translator(this, f);
                        RunDml(t.Update(s.UpdateSpecification), t, f);
                        return Flow.Next;
                    }
                case DeleteStatement s:
                    {
                        if (s.WithCtesAndXmlNamespaces != null) throw Translator.NotSupported(s, "WITH before DELETE");
                        Translator t = new Translator(this, f);
                        RunDml(t.Delete(s.DeleteSpecification), t, f);
                        return Flow.Next;
                    }
                case DeclareVariableStatement s:
                    foreach (DeclareVariableElement d in s.Declarations)
                    {
                        SqlType type = SqlType.FromReference(d.DataType);
                        if (f.Vars.ContainsKey(d.VariableName.Value)) throw new TsqlException(134, "The variable name '" + d.VariableName.Value + "' has already been declared. Variable names must be unique within a query batch or stored procedure.");
                        Variable v = new Variable { Name = d.VariableName.Value, Type = type };
                        f.Vars[v.Name] = v;
                        if (d.Value != null) v.Value = type.Convert(Eval(d.Value, f));
                    }
                    return Flow.Next;
                case SetVariableStatement s: SetVariable(s, f); return Flow.Next;
                case IfStatement s:
                    if (EvalBool(s.Predicate, f)) return Exec(s.ThenStatement, f);
                    if (s.ElseStatement != null) return Exec(s.ElseStatement, f);
                    return Flow.Next;
                case WhileStatement s:
                    while (EvalBool(s.Predicate, f))
                    {
                        Flow fl = Exec(s.Statement, f);
                        if (fl == Flow.Break) break;
                        if (fl == Flow.Return) return fl;
                    }
                    return Flow.Next;
                case BeginEndBlockStatement s: return RunList(s.StatementList.Statements, f);
                case BreakStatement _: return Flow.Break;
                case ContinueStatement _: return Flow.Continue;
                case ReturnStatement s:
                    f.ReturnValue = s.Expression == null ? null : Eval(s.Expression, f);
                    return Flow.Return;
                case RaiseErrorStatement s: RaiseError(s, f); return Flow.Next;
                case ExecuteStatement s: ExecStatement(s.ExecuteSpecification, f, null); return Flow.Next;
                case CreateTableStatement s: CreateTable(s, f); return Flow.Next;
                case AlterTableAddTableElementStatement s: AlterAdd(s, f); return Flow.Next;
                case AlterTableAlterColumnStatement s: AlterColumn(s, f); return Flow.Next;
                case DropTableStatement s: DropTables(s, f); return Flow.Next;
                case CreateIndexStatement s: CreateIndex(s, f); return Flow.Next;
                case DropIndexStatement s: DropIndex(s, f); return Flow.Next;
                case CreateViewStatement s: CreateView(s, s.SchemaObjectName, f); return Flow.Next;
                case DropViewStatement s: DropViews(s, f); return Flow.Next;
                case CreateProcedureStatement s: StoreModule(s, s.ProcedureReference.Name, "P", f); return Flow.Next;
                case CreateFunctionStatement s: StoreModule(s, s.Name, FunctionKind(s), f); return Flow.Next;
                case DropProcedureStatement s: DropModules(s, f, "P"); return Flow.Next;
                case DropFunctionStatement s: DropModules(s, f, "F"); return Flow.Next;
                case CreateSchemaStatement s:
                    if (s.StatementList != null && s.StatementList.Statements.Count > 0) throw Translator.NotSupported(s, "CREATE SCHEMA with statements");
                    return Flow.Next;
                case BeginTransactionStatement s:
                    if (!FmtOnly) BeginTransaction(s.Name == null ? null : s.Name.Value);
                    return Flow.Next;
                case CommitTransactionStatement _:
                    if (!FmtOnly) CommitTransaction(false);
                    return Flow.Next;
                case RollbackTransactionStatement s:
                    if (!FmtOnly) RollbackTransaction(s.Name == null ? null : s.Name.Value);
                    return Flow.Next;
                case UseStatement s:
                    if (f.IsProc || f.IsFunction) throw new TsqlException(154, "a USE database statement is not allowed in a procedure, function or trigger.");
                    Use(s.DatabaseName.Value);
                    f.Database = Database;
                    return Flow.Next;
                case CreateDatabaseStatement s: CreateDatabase(s.DatabaseName.Value); return Flow.Next;
                case DropDatabaseStatement s:
                    foreach (Identifier d in s.Databases) DropDatabase(d.Value, s.IsIfExists);
                    return Flow.Next;
                case BackupDatabaseStatement s:
                    {
                        if (s.Devices.Count != 1 || s.Devices[0].DeviceType != DeviceType.Disk || s.Devices[0].PhysicalDevice == null) throw Translator.NotSupported(s, "BACKUP to anything but one DISK file");
                        Backup(NameOf(s.DatabaseName, f), SqlType.ValueToString(Eval(s.Devices[0].PhysicalDevice, f)));
                        return Flow.Next;
                    }
                case RestoreStatement s: Restore(s, f); return Flow.Next;
                case PredicateSetStatement s: SetOption(s); return Flow.Next;
                case SetIdentityInsertStatement s:
                    {
                        Translator t = new Translator(this, f);
                        TableName tn = t.ResolveTable(s.Table);
                        IdentityInsertTable = s.IsOn ? tn.DbAlias + "." + tn.Table : null;
                        return Flow.Next;
                    }
                case DeclareCursorStatement s: DeclareCursor(s.Name.Value, s.CursorDefinition); return Flow.Next;
                case OpenCursorStatement s: OpenCursor(CursorName(s.Cursor), f); return Flow.Next;
                case FetchCursorStatement s: FetchCursor(s, f); return Flow.Next;
                case CloseCursorStatement s: CursorOf(CursorName(s.Cursor)).Rows = null; return Flow.Next;
                case DeallocateCursorStatement s: _cursors.Remove(CursorName(s.Cursor)); return Flow.Next;
                default:
                    throw Translator.NotSupported(st, "this statement");
            }
        }

        private string NameOf(IdentifierOrValueExpression n, Frame f)
        {
            if (n.Identifier != null) return n.Identifier.Value;
            return SqlType.ValueToString(Eval(n.ValueExpression, f));
        }

        private void SetOption(PredicateSetStatement s)
        {
            SetOptions o = s.Options;
            if ((o & ~(SetOptions.FmtOnly | SetOptions.NoBrowsetable)) != 0) throw Translator.NotSupported(s, "this SET option");
            if ((o & SetOptions.FmtOnly) != 0) FmtOnly = s.IsOn;
            if ((o & SetOptions.NoBrowsetable) != 0) BrowseMode = s.IsOn;
        }

        private void RaiseError(RaiseErrorStatement s, Frame f)
        {
            object first = Eval(s.FirstParameter, f);
            string msg;
            int number = 50000;
            if (first is long l)
            {
                number = (int)l;
                msg = "Error " + l + " raised.";
            }
            else
            {
                msg = SqlType.ValueToString(first) ?? "";
                List<object> args = s.OptionalParameters.Select(p => Eval(p, f)).ToList();
                StringBuilder sb = new StringBuilder();
                int ai = 0;
                for (int i = 0; i < msg.Length; i++)
                {
                    if (msg[i] == '%' && i + 1 < msg.Length)
                    {
                        if (msg[i + 1] == '%') { sb.Append('%'); i++; continue; }
                        int j = i + 1;
                        while (j < msg.Length && "-+ #0123456789.*lhI64".IndexOf(msg[j]) >= 0) j++;
                        if (j < msg.Length && "sdiuxXo".IndexOf(msg[j]) >= 0)
                        {
                            sb.Append(ai < args.Count ? SqlType.ValueToString(args[ai]) ?? "(null)" : "(null)");
                            ai++;
                            i = j;
                            continue;
                        }
                    }
                    sb.Append(msg[i]);
                }
                msg = sb.ToString();
            }
            int severity = System.Convert.ToInt32(Eval(s.SecondParameter, f), CultureInfo.InvariantCulture);
            int state = System.Convert.ToInt32(Eval(s.ThirdParameter, f), CultureInfo.InvariantCulture);
            if (severity <= 10)
            {
                SendInfo(number, msg);
                return;
            }
            throw new TsqlException(number, Math.Min(severity, 18), Math.Max(1, state), msg);
        }
        #endregion

        #region values
        /// <summary>Evaluates a scalar expression (literals and variables directly, the rest through SQLite).</summary>
        public object Eval(ScalarExpression e, Frame f)
        {
            switch (e)
            {
                case IntegerLiteral i:
                    {
                        long l;
                        if (long.TryParse(i.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out l)) return l;
                        break;
                    }
                case StringLiteral s: return s.Value;
                case NullLiteral _: return null;
                case VariableReference v:
                    {
                        Variable var;
                        if (!f.Vars.TryGetValue(v.Name, out var)) throw new TsqlException(137, "Must declare the scalar variable \"" + v.Name + "\".");
                        return var.Value;
                    }
                case UnaryExpression u when u.UnaryExpressionType == UnaryExpressionType.Negative && u.Expression is IntegerLiteral il:
                    return -long.Parse(il.Value, CultureInfo.InvariantCulture);
            }
            Translator t = new Translator(this, f);
            string sql = "SELECT " + t.Expr(e);
            return Run(() =>
            {
                using (Stmt st = Db.Prepare(sql))
                {
                    Bind(st, t.Params);
                    return st.Step() ? st.Value(0) : null;
                }
            });
        }

        public bool EvalBool(BooleanExpression b, Frame f)
        {
            Translator t = new Translator(this, f);
            string sql = "SELECT CASE WHEN " + t.Bool(b) + " THEN 1 ELSE 0 END";
            return Run(() =>
            {
                using (Stmt st = Db.Prepare(sql))
                {
                    Bind(st, t.Params);
                    return st.Step() && System.Convert.ToInt64(st.Value(0)) == 1;
                }
            });
        }

        public static void Bind(Stmt st, Dictionary<string, object> ps)
        {
            foreach (KeyValuePair<string, object> kv in ps) st.BindIfPresent(kv.Key, kv.Value);
        }

        private void SetVariable(SetVariableStatement s, Frame f)
        {
            if (s.CursorDefinition != null) throw Translator.NotSupported(s, "cursor variables");
            if (s.Identifier != null || s.FunctionCallExists) throw Translator.NotSupported(s, "this SET form");
            Variable v;
            if (!f.Vars.TryGetValue(s.Variable.Name, out v)) throw new TsqlException(137, "Must declare the scalar variable \"" + s.Variable.Name + "\".");
            object value;
            if (s.AssignmentKind == AssignmentKind.Equals)
            {
                value = Eval(s.Expression, f);
            }
            else
            {
                Translator t = new Translator(this, f);
                string sql = "SELECT " + t.Compound(s.AssignmentKind, t.Expr(s.Variable), s.Variable, t.Expr(s.Expression), s.Expression);
                value = Run(() =>
                {
                    using (Stmt st = Db.Prepare(sql))
                    {
                        Bind(st, t.Params);
                        return st.Step() ? st.Value(0) : null;
                    }
                });
            }
            v.Value = v.Type.Convert(value);
        }
        #endregion

        #region queries
        private void ExecSelect(SelectStatement s, Frame f)
        {
            if (s.Into != null)
            {
                SelectInto(s, f);
                return;
            }
            if (s.ComputeClauses != null && s.ComputeClauses.Count > 0) throw Translator.NotSupported(s, "COMPUTE");
            QuerySpecification qs = s.QueryExpression as QuerySpecification;
            if (qs != null && qs.SelectElements.Any(e => e is SelectSetVariable))
            {
                AssignSelect(s, qs, f);
                return;
            }
            if (f.IsFunction) throw new TsqlException(444, "Select statements included within a function cannot return data to a client.");
            Translator t = new Translator(this, f);
            string sql = t.SelectStatementSql(s);
            ResultSet rs = RunQuery(sql, t, FmtOnly, BrowseMode);
            RowCount = rs.Rows.Count;
            if (_capture != null)
            {
                _capture.Add(rs);
                return;
            }
            if (_client != null)
            {
                _client.SendResult(rs, f.InProc);
                _client.SendDone(0xC1, rs.Rows.Count, f.InProc);
            }
        }

        private void AssignSelect(SelectStatement s, QuerySpecification qs, Frame f)
        {
            Translator t = new Translator(this, f);
            List<VariableReference> targets = new List<VariableReference>();
            string with = "";
            if (s.WithCtesAndXmlNamespaces != null) throw Translator.NotSupported(s, "WITH with variable assignment");
            // SELECT @v = @v + col FROM ... (accumulating over the rows) is not kept: each row would see the old value
            HashSet<string> assigned = new HashSet<string>(qs.SelectElements.OfType<SelectSetVariable>().Select(e => e.Variable.Name), StringComparer.OrdinalIgnoreCase);
            if (qs.FromClause != null && qs.SelectElements.OfType<SelectSetVariable>().Any(e => Translator.Text(e.Expression).Split(new[] { ' ', '(', ')', '+', ',', '-', '*', '/' }, StringSplitOptions.RemoveEmptyEntries).Any(w => assigned.Contains(w))))
            {
                throw Translator.NotSupported(s, "SELECT @variable = ... that accumulates a variable over rows");
            }
            QueryInfo qi = t.Specification(qs, targets);
            string sql = with + qi.Sql;
            if (s.QueryExpression.OrderByClause != null || qs.TopRowFilter != null)
            {
                string order = "";
                if (s.QueryExpression.OrderByClause != null) order = " ORDER BY " + string.Join(", ", s.QueryExpression.OrderByClause.OrderByElements.Select(o => t.Expr(o.Expression) + (o.SortOrder == SortOrder.Descending ? " DESC" : "")));
                if (qs.TopRowFilter != null) order += " LIMIT " + t.Expr(qs.TopRowFilter.Expression);
                sql += order;
            }
            object[] last = null;
            long count = 0;
            Run(() =>
            {
                using (Stmt st = Db.Prepare(sql))
                {
                    Bind(st, t.Params);
                    while (st.Step())
                    {
                        last = st.Row();
                        count++;
                    }
                }
            });
            RowCount = count;
            if (last == null) return;
            for (int i = 0; i < targets.Count; i++)
            {
                Variable v;
                if (!f.Vars.TryGetValue(targets[i].Name, out v)) throw new TsqlException(137, "Must declare the scalar variable \"" + targets[i].Name + "\".");
                v.Value = v.Type.Convert(last[i]);
            }
        }

        public ResultSet RunQuery(string sql, Translator t, bool fmtOnly, bool browse)
        {
            return Run(() =>
            {
                using (Stmt st = Db.Prepare(sql))
                {
                    Bind(st, t.Params);
                    List<object[]> rows = new List<object[]>();
                    if (!fmtOnly)
                    {
                        while (st.Step()) rows.Add(st.Row());
                    }
                    return BuildResult(st, t.Hints, rows, browse);
                }
            });
        }

        private ResultSet BuildResult(Stmt st, Dictionary<string, SqlType> hints, List<object[]> rows, bool browse)
        {
            ResultSet rs = new ResultSet { Rows = rows };
            int n = st.ColumnCount;
            Dictionary<string, List<ColumnInfo>> colCache = new Dictionary<string, List<ColumnInfo>>();
            for (int i = 0; i < n; i++)
            {
                string name = st.ColumnName(i);
                SqlType type = SqlType.Parse(st.DeclType(i));
                SqlType hint;
                if (type == null && name != null && hints.TryGetValue(name, out hint)) type = hint;
                type = Reconcile(type, rows, i);
                ResultColumn col = new ResultColumn { Name = name != null && name.StartsWith("__expr") ? "" : name, Type = type };
                string table = st.TableName(i);
                if (browse && table != null && !table.StartsWith("__cat_"))
                {
                    // base table and key of the column, for CommandBehavior.KeyInfo
                    string alias = st.DatabaseName(i);
                    string origin = st.OriginName(i);
                    string key = alias + "." + table;
                    List<ColumnInfo> info;
                    if (!colCache.TryGetValue(key, out info))
                    {
                        info = TableColumns(alias, table);
                        colCache[key] = info;
                    }
                    ColumnInfo ci = info.FirstOrDefault(c => string.Equals(c.Name, origin, StringComparison.OrdinalIgnoreCase));
                    if (rs.BrowseTables == null) rs.BrowseTables = new List<string>();
                    int idx = rs.BrowseTables.IndexOf(table);
                    if (idx < 0) { rs.BrowseTables.Add(table); idx = rs.BrowseTables.Count - 1; }
                    col.BrowseTable = idx + 1;
                    col.BaseColumn = origin;
                    col.IsKey = ci != null && ci.Pk > 0;
                }
                rs.Columns.Add(col);
            }
            if (browse && rs.BrowseTables == null) rs.BrowseTables = new List<string>();
            return rs;
        }

        /// <summary>Checks a column type against the stored values (SQLite keeps any value in any column).</summary>
        private static SqlType Reconcile(SqlType t, List<object[]> rows, int i)
        {
            bool hasLong = false, hasDouble = false, hasText = false, hasBlob = false, badDate = false, badNumber = false, badGuid = false;
            int maxLen = 0;
            long maxAbs = 0;
            foreach (object[] r in rows)
            {
                object v = r[i];
                if (v == null) continue;
                if (v is long l) { hasLong = true; maxAbs = Math.Max(maxAbs, l == long.MinValue ? long.MaxValue : Math.Abs(l)); }
                else if (v is double) hasDouble = true;
                else if (v is string s)
                {
                    hasText = true;
                    maxLen = Math.Max(maxLen, s.Length);
                    if (t != null && t.IsDate) { DateTime d; if (!SqlType.TryParseDate(s, out d)) badDate = true; }
                    if (t != null && t.IsNumeric && t.Kind != TypeKind.Bit) { double d; if (!SqlType.TryParseNumber(s, out d)) badNumber = true; }
                    if (t != null && t.Kind == TypeKind.Bit && !string.Equals(s, "true", StringComparison.OrdinalIgnoreCase) && !string.Equals(s, "false", StringComparison.OrdinalIgnoreCase)) { double d; if (!SqlType.TryParseNumber(s, out d)) badNumber = true; }
                    if (t != null && t.Kind == TypeKind.Guid) { Guid g; if (!Guid.TryParse(s, out g)) badGuid = true; }
                }
                else if (v is byte[] b) { hasBlob = true; maxLen = Math.Max(maxLen, b.Length); }
            }
            if (t == null)
            {
                if (hasBlob) return SqlType.VarBinaryMax;
                if (hasText) return maxLen > 4000 ? SqlType.NVarCharMax : SqlType.NVarChar(Math.Max(1, maxLen));
                if (hasDouble) return SqlType.Float;
                if (hasLong) return maxAbs > int.MaxValue ? SqlType.BigInt : SqlType.Int;
                return SqlType.Int;
            }
            if (t.Kind == TypeKind.Variant)
            {
                if (hasBlob) return SqlType.VarBinaryMax;
                if (hasText) return SqlType.NVarCharMax;
                if (hasDouble) return SqlType.Float;
                return SqlType.BigInt;
            }
            if (badDate || badNumber || badGuid || (hasBlob && !t.IsBinary && !t.IsString)) return maxLen > 4000 ? SqlType.NVarCharMax : SqlType.NVarChar(Math.Max(1, maxLen));
            if (t.IsInteger && t.Kind != TypeKind.Bit && hasDouble) return SqlType.Decimal(38, 6);
            if (t.Kind == TypeKind.Int && maxAbs > int.MaxValue) return SqlType.BigInt;
            if (t.IsString && t.Length >= 0 && maxLen > t.Length)
            {
                SqlType c = t.Clone();
                c.Length = maxLen > 4000 ? -1 : maxLen;
                return c;
            }
            if (t.IsBinary && t.Length >= 0 && maxLen > t.Length)
            {
                SqlType c = t.Clone();
                c.Length = maxLen > 8000 ? -1 : maxLen;
                return c;
            }
            return t;
        }

        private void RunDml(DmlPlan plan, Translator t, Frame f)
        {
            if (FmtOnly) return;
            if (plan.ExecSource != null)
            {
                InsertExec(plan, f);
                return;
            }
            int changes = GuardLentRows(f.IsFunction ? "temp" : plan.DbAlias, () => Run(() =>
            {
                using (Stmt st = Db.Prepare(plan.Sql))
                {
                    Bind(st, t.Params);
                    while (st.Step()) { }
                    return Db.Changes;
                }
            }));
            RowCount = changes;
            if (plan.IdentityTable != null && changes > 0)
            {
                long rowid = Db.LastInsertRowId;
                LastIdentity = Run(() => Db.Scalar("SELECT " + Translator.Quote(plan.IdentityColumn) + " FROM " + Translator.Quote(plan.DbAlias) + "." + Translator.Quote(plan.IdentityTable) + " WHERE rowid = @r", "@r", rowid));
            }
            if (_client != null && !f.IsFunction) _client.SendDone(plan.CurCmd, changes, f.InProc);
        }

        private void InsertExec(DmlPlan plan, Frame f)
        {
            List<ResultSet> captured = new List<ResultSet>();
            ExecStatement(plan.ExecSource, f, captured);
            int count = 0;
            foreach (ResultSet rs in captured)
            {
                if (rs.Columns.Count != plan.ExecColumns.Count) throw new TsqlException(213, "Column name or number of supplied values does not match table definition.");
                string sql = "INSERT INTO " + plan.ExecTarget + " (" + string.Join(", ", plan.ExecColumns.Select(Translator.Quote)) + ") VALUES (" + string.Join(", ", plan.ExecColumns.Select((c, i) => "@v" + i)) + ")";
                count += GuardLentRows(plan.DbAlias, () => Run(() =>
                {
                    int n = 0;
                    using (Stmt st = Db.Prepare(sql))
                    {
                        foreach (object[] row in rs.Rows)
                        {
                            st.Reset();
                            for (int i = 0; i < row.Length; i++) st.BindIfPresent("@v" + i, row[i]);
                            while (st.Step()) { }
                            n++;
                        }
                    }
                    return n;
                }));
            }
            RowCount = count;
            if (_client != null) _client.SendDone(0xC3, count, f.InProc);
        }
        #endregion

        #region cursors
        private sealed class Cursor
        {
            public CursorDefinition Definition;
            public List<object[]> Rows;
            public int Position;
        }

        private readonly Dictionary<string, Cursor> _cursors = new Dictionary<string, Cursor>(StringComparer.OrdinalIgnoreCase);

        private static string CursorName(CursorId c)
        {
            if (c.Name.Identifier != null) return c.Name.Identifier.Value;
            throw Translator.NotSupported(c, "cursor variables");
        }

        private Cursor CursorOf(string name)
        {
            Cursor c;
            if (!_cursors.TryGetValue(name, out c)) throw new TsqlException(16916, "A cursor with the name '" + name + "' does not exist.");
            return c;
        }

        private void DeclareCursor(string name, CursorDefinition def)
        {
            if (_cursors.ContainsKey(name)) throw new TsqlException(16915, "A cursor with the name '" + name + "' already exists.");
            _cursors[name] = new Cursor { Definition = def };
        }

        private void OpenCursor(string name, Frame f)
        {
            Cursor c = CursorOf(name);
            if (c.Rows != null) throw new TsqlException(16905, "The cursor is already open.");
            Translator t = new Translator(this, f);
            string sql = t.SelectStatementSql(c.Definition.Select);
            c.Rows = RunQuery(sql, t, false, false).Rows;
            c.Position = -1;
        }

        private void FetchCursor(FetchCursorStatement s, Frame f)
        {
            Cursor c = CursorOf(CursorName(s.Cursor));
            if (c.Rows == null) throw new TsqlException(16917, "Cursor is not open.");
            FetchOrientation o = s.FetchType == null ? FetchOrientation.Next : s.FetchType.Orientation;
            switch (o)
            {
                case FetchOrientation.None:
                case FetchOrientation.Next: c.Position++; break;
                case FetchOrientation.Prior: c.Position--; break;
                case FetchOrientation.First: c.Position = 0; break;
                case FetchOrientation.Last: c.Position = c.Rows.Count - 1; break;
                default: throw Translator.NotSupported(s, "this FETCH");
            }
            if (c.Position < 0 || c.Position >= c.Rows.Count)
            {
                c.Position = Math.Max(-1, Math.Min(c.Position, c.Rows.Count));
                FetchStatus = -1;
                return;
            }
            FetchStatus = 0;
            object[] row = c.Rows[c.Position];
            if (s.IntoVariables.Count > 0 && s.IntoVariables.Count != row.Length) throw new TsqlException(16924, "Cursorfetch: The number of variables declared in the INTO list must match that of selected columns.");
            for (int i = 0; i < s.IntoVariables.Count; i++)
            {
                Variable v;
                if (!f.Vars.TryGetValue(s.IntoVariables[i].Name, out v)) throw new TsqlException(137, "Must declare the scalar variable \"" + s.IntoVariables[i].Name + "\".");
                v.Value = v.Type.Convert(row[i]);
            }
        }
        #endregion
    }
}
