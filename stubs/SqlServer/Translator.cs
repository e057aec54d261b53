// Stand-in for SQL Server: prints the T-SQL syntax tree (Microsoft.SqlServer.TransactSql.ScriptDom)
// as SQLite SQL. Tables become "d_<database>"."table", #temp tables temp."#name", variables
// become bound parameters, T-SQL functions map to SQLite ones or to tsql_* functions of the
// session (Functions.cs). A form it does not know is an error, never a silent guess.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn
{
    /// <summary>A table or derived table visible to column references.</summary>
    public sealed class Source
    {
        public string Name;
        public string DbAlias;
        public string Table;
        public Dictionary<string, SqlType> Columns;
    }

    public sealed class Scope
    {
        public Scope Parent;
        public List<Source> Sources = new List<Source>();
        public Dictionary<string, QueryInfo> Ctes;
    }

    public sealed class QueryInfo
    {
        public string Sql;
        public List<string> Names = new List<string>();
        public List<SqlType> Types = new List<SqlType>();
    }

    /// <summary>A resolved table name.</summary>
    public sealed class TableName
    {
        public string DbName;
        public string DbAlias;
        public string Table;
        public string Implicit;
        public bool IsTemp;
        public bool IsCatalog;
        public string Sql { get { return Translator.Quote(DbAlias) + "." + Translator.Quote(Table); } }
    }

    public sealed partial class Translator
    {
        private readonly Session S;
        private readonly Frame F;
        public readonly Dictionary<string, object> Params = new Dictionary<string, object>();
        private readonly Dictionary<string, string> _varParam = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>Types of the outermost query's columns by output name.</summary>
        public readonly Dictionary<string, SqlType> Hints = new Dictionary<string, SqlType>(StringComparer.OrdinalIgnoreCase);
        private int _exprCount;
        private Scope _scope;
        /// <summary>True while printing a view body: names are left unqualified.</summary>
        public bool ViewMode;
        /// <summary>Set when a view body reads another database's table (see Session.OtherDatabaseView).</summary>
        public bool OtherDatabase;

        public Translator(Session s, Frame f)
        {
            S = s;
            F = f;
        }

        public static string Quote(string id)
        {
            return "\"" + id.Replace("\"", "\"\"") + "\"";
        }

        public static string Literal(string s)
        {
            return "'" + s.Replace("'", "''") + "'";
        }

        public static TsqlException NotSupported(TSqlFragment f, string what)
        {
            string text = f == null ? "" : Text(f);
            if (text.Length > 200) text = text.Substring(0, 200) + "...";
            return new TsqlException(50000, "The SQL Server stand-in does not support " + what + (text.Length > 0 ? ": " + text : "")) { Line = f == null ? 1 : Math.Max(1, f.StartLine) };
        }

        /// <summary>The original text of a fragment.</summary>
        public static string Text(TSqlFragment f)
        {
            if (f.ScriptTokenStream == null || f.FirstTokenIndex < 0) return f.GetType().Name;
            StringBuilder sb = new StringBuilder();
            for (int i = f.FirstTokenIndex; i <= f.LastTokenIndex; i++) sb.Append(f.ScriptTokenStream[i].Text);
            return sb.ToString();
        }

        public string Param(object value)
        {
            string name = "@p" + (Params.Count + 1);
            Params[name] = value;
            return name;
        }

        #region names
        private static readonly HashSet<string> LegacyCatalogs = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "sysobjects", "syscolumns", "sysdatabases", "sysfiles", "sysindexes",
        };

        public static readonly HashSet<string> SysCatalogs = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "objects", "columns", "parameters", "table_types",
        };

        public static readonly HashSet<string> InfoCatalogs = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "columns",
        };

        public TableName ResolveTable(SchemaObjectName n)
        {
            if (n.ServerIdentifier != null) throw NotSupported(n, "linked servers");
            string baseName = n.BaseIdentifier.Value;
            string schema = n.SchemaIdentifier == null || n.SchemaIdentifier.Value.Length == 0 ? null : n.SchemaIdentifier.Value;
            string dbName = n.DatabaseIdentifier == null || n.DatabaseIdentifier.Value.Length == 0 ? F.Database : n.DatabaseIdentifier.Value;
            if (baseName.StartsWith("#"))
            {
                return new TableName { DbAlias = "temp", Table = baseName, Implicit = baseName, IsTemp = true, DbName = "tempdb" };
            }
            bool isCatalog = false;
            string view = null;
            if (schema != null && string.Equals(schema, "sys", StringComparison.OrdinalIgnoreCase) && SysCatalogs.Contains(baseName))
            {
                isCatalog = true;
                view = "sys." + baseName.ToLowerInvariant();
            }
            else if (schema != null && string.Equals(schema, "INFORMATION_SCHEMA", StringComparison.OrdinalIgnoreCase))
            {
                if (!InfoCatalogs.Contains(baseName)) throw NotSupported(n, "this INFORMATION_SCHEMA view");
                isCatalog = true;
                view = "information_schema." + baseName.ToLowerInvariant();
            }
            else if ((schema == null || string.Equals(schema, "dbo", StringComparison.OrdinalIgnoreCase)) && LegacyCatalogs.Contains(baseName))
            {
                isCatalog = true;
                view = baseName.ToLowerInvariant();
            }
            string realDb = S.Server.DatabaseName(dbName);
            if (realDb == null)
            {
                if (string.Equals(dbName, "tempdb", StringComparison.OrdinalIgnoreCase)) throw NotSupported(n, "tempdb objects");
                throw new TsqlException(911, "Database '" + dbName + "' does not exist. Make sure that the name is entered correctly.");
            }
            if (isCatalog)
            {
                if (ViewMode) throw NotSupported(n, "catalog views inside a view");
                string t = Catalog.Materialize(S, realDb, view);
                return new TableName { DbName = realDb, DbAlias = "temp", Table = t, Implicit = baseName, IsCatalog = true };
            }
            string table = schema == null || schema.Length == 0 || string.Equals(schema, "dbo", StringComparison.OrdinalIgnoreCase) ? baseName : schema + "." + baseName;
            return new TableName { DbName = realDb, DbAlias = S.Alias(realDb), Table = table, Implicit = baseName };
        }

        /// <summary>Table reference text for FROM/DML, and whether it needs an explicit alias.</summary>
        public string TableSql(TableName t)
        {
            if (ViewMode && !t.IsTemp)
            {
                if (!string.Equals(t.DbName, F.Database, StringComparison.OrdinalIgnoreCase)) OtherDatabase = true;
                return Quote(t.Table);
            }
            return t.Sql;
        }
        #endregion

        #region column lookup and typing
        private Dictionary<string, SqlType> SourceColumns(Source src)
        {
            if (src.Columns == null)
            {
                src.Columns = new Dictionary<string, SqlType>(StringComparer.OrdinalIgnoreCase);
                foreach (ColumnInfo c in S.TableColumns(src.DbAlias, src.Table)) src.Columns[c.Name] = c.Type;
            }
            return src.Columns;
        }

        private SqlType ColumnTypeOf(MultiPartIdentifier id)
        {
            int n = id.Count;
            string col = id.Identifiers[n - 1].Value;
            string qual = n >= 2 ? id.Identifiers[n - 2].Value : null;
            for (Scope sc = _scope; sc != null; sc = sc.Parent)
            {
                foreach (Source src in sc.Sources)
                {
                    if (qual != null && !string.Equals(src.Name, qual, StringComparison.OrdinalIgnoreCase)) continue;
                    SqlType t;
                    if (SourceColumns(src).TryGetValue(col, out t)) return t;
                }
            }
            return null;
        }

        private static int Rank(SqlType t)
        {
            switch (t.Kind)
            {
                case TypeKind.DateTime: case TypeKind.SmallDateTime: case TypeKind.Date: case TypeKind.Time: return 10;
                case TypeKind.Float: return 9;
                case TypeKind.Real: return 8;
                case TypeKind.Decimal: return 7;
                case TypeKind.Money: return 6;
                case TypeKind.BigInt: return 5;
                case TypeKind.Int: return 4;
                case TypeKind.SmallInt: return 3;
                case TypeKind.TinyInt: return 2;
                case TypeKind.Bit: return 1;
                case TypeKind.Guid: return 0;
                default: return -1;
            }
        }

        /// <summary>The type of an expression mixing two types, by SQL Server's precedence.</summary>
        public static SqlType Combine(SqlType a, SqlType b)
        {
            if (a == null) return b;
            if (b == null) return a;
            int ra = Rank(a), rb = Rank(b);
            if (ra < 0 && rb < 0)
            {
                if (a.Length < 0 || b.Length < 0) return SqlType.NVarCharMax;
                return SqlType.NVarChar(Math.Max(a.Length, b.Length));
            }
            if (a.Kind == TypeKind.Decimal && b.Kind == TypeKind.Decimal)
            {
                int s = Math.Max(a.Scale, b.Scale);
                return SqlType.Decimal(Math.Min(38, Math.Max(a.Precision - a.Scale, b.Precision - b.Scale) + s), s);
            }
            return (ra >= rb ? a : b).WithoutIdentity();
        }

        public SqlType TypeOf(ScalarExpression e)
        {
            switch (e)
            {
                case null: return null;
                case ColumnReferenceExpression c:
                    if (c.MultiPartIdentifier == null) return null;
                    {
                        SqlType t = ColumnTypeOf(c.MultiPartIdentifier);
                        return t == null ? null : t.WithoutIdentity();
                    }
                case IntegerLiteral i:
                    {
                        long l;
                        return long.TryParse(i.Value, out l) && (l > int.MaxValue || l < int.MinValue) ? SqlType.BigInt : SqlType.Int;
                    }
                case NumericLiteral nl:
                    {
                        string v = nl.Value.TrimStart('-', '+');
                        int dot = v.IndexOf('.');
                        int scale = dot < 0 ? 0 : v.Length - dot - 1;
                        int prec = Math.Max(v.Replace(".", "").TrimStart('0').Length, scale + 1);
                        return SqlType.Decimal(Math.Min(38, prec), scale);
                    }
                case RealLiteral _: return SqlType.Float;
                case MoneyLiteral _: return new SqlType(TypeKind.Money, 0, 19, 4);
                case StringLiteral s: return new SqlType(s.IsNational ? TypeKind.NVarChar : TypeKind.VarChar, Math.Max(1, s.Value.Length));
                case BinaryLiteral _: return SqlType.VarBinaryMax;
                case NullLiteral _: return null;
                case VariableReference v:
                    {
                        Variable var;
                        return F.Vars.TryGetValue(v.Name, out var) ? var.Type : null;
                    }
                case GlobalVariableExpression g:
                    switch (g.Name.ToUpperInvariant())
                    {
                        case "@@IDENTITY": return SqlType.Decimal(38, 0);
                        case "@@VERSION": case "@@SERVERNAME": case "@@SERVICENAME": case "@@LANGUAGE": return SqlType.NVarChar(128);
                        default: return SqlType.Int;
                    }
                case ParenthesisExpression p: return TypeOf(p.Expression);
                case UnaryExpression u: return TypeOf(u.Expression);
                case BinaryExpression b:
                    {
                        SqlType l = TypeOf(b.FirstExpression), r = TypeOf(b.SecondExpression);
                        if (b.BinaryExpressionType == BinaryExpressionType.Add && l != null && r != null && l.IsString && r.IsString)
                        {
                            if (l.Length < 0 || r.Length < 0) return SqlType.NVarCharMax;
                            return SqlType.NVarChar(Math.Min(4000, l.Length + r.Length));
                        }
                        if (b.BinaryExpressionType >= BinaryExpressionType.BitwiseAnd) return SqlType.Int;
                        if (l != null && l.IsDate && r != null && r.IsDate && b.BinaryExpressionType == BinaryExpressionType.Subtract) return SqlType.DateTime;
                        if (l != null && l.IsString && (r == null || r.IsString)) return l;
                        SqlType c = Combine(l != null && l.IsString ? null : l, r != null && r.IsString ? null : r);
                        if (c != null && c.Kind == TypeKind.Decimal && b.BinaryExpressionType == BinaryExpressionType.Divide) return SqlType.Decimal(38, Math.Max(6, c.Scale));
                        if (c != null && c.Kind == TypeKind.Decimal && b.BinaryExpressionType == BinaryExpressionType.Multiply && l != null && r != null && l.Kind == TypeKind.Decimal && r.Kind == TypeKind.Decimal)
                            return SqlType.Decimal(38, Math.Min(38, l.Scale + r.Scale));
                        return c;
                    }
                case CastCall cc: return SqlType.FromReference(cc.DataType);
                case ConvertCall cv: return SqlType.FromReference(cv.DataType);
                case SearchedCaseExpression sc:
                    {
                        SqlType t = TypeOf(sc.ElseExpression);
                        foreach (SearchedWhenClause w in sc.WhenClauses) t = Combine(t, TypeOf(w.ThenExpression));
                        return t;
                    }
                case SimpleCaseExpression sc:
                    {
                        SqlType t = TypeOf(sc.ElseExpression);
                        foreach (SimpleWhenClause w in sc.WhenClauses) t = Combine(t, TypeOf(w.ThenExpression));
                        return t;
                    }
                case CoalesceExpression ce:
                    {
                        SqlType t = null;
                        foreach (ScalarExpression x in ce.Expressions) t = Combine(t, TypeOf(x));
                        return t;
                    }
                case NullIfExpression ni: return TypeOf(ni.FirstExpression);
                case IIfCall ii: return Combine(TypeOf(ii.ThenExpression), TypeOf(ii.ElseExpression));
                case LeftFunctionCall lf: return TypeOf(lf.Parameters[0]);
                case RightFunctionCall rf: return TypeOf(rf.Parameters[0]);
                case ParameterlessCall pc: return pc.ParameterlessCallType == ParameterlessCallType.CurrentTimestamp ? SqlType.DateTime : SqlType.NVarChar(128);
                case ScalarSubquery sq:
                    {
                        Scope saved = _scope;
                        try
                        {
                            QueryInfo qi = QueryTypes(sq.QueryExpression);
                            return qi.Types.Count > 0 ? qi.Types[0] : null;
                        }
                        catch (TsqlException) { return null; }
                        finally { _scope = saved; }
                    }
                case FunctionCall fc: return FunctionType(fc);
                default: return null;
            }
        }

        /// <summary>Output column types of a query without printing it (for scalar subqueries).</summary>
        private QueryInfo QueryTypes(QueryExpression q)
        {
            Dictionary<string, object> saveParams = new Dictionary<string, object>(Params);
            int saveExpr = _exprCount;
            QueryInfo qi = Query(q, false);
            Params.Clear();
            foreach (var kv in saveParams) Params[kv.Key] = kv.Value;
            _exprCount = saveExpr;
            return qi;
        }
        #endregion

        #region queries
        public string SelectStatementSql(SelectStatement s)
        {
            string with = With(s.WithCtesAndXmlNamespaces);
            QueryInfo qi = Query(s.QueryExpression, false);
            for (int i = 0; i < qi.Names.Count; i++)
            {
                if (qi.Names[i] != null && qi.Types[i] != null && !Hints.ContainsKey(qi.Names[i])) Hints[qi.Names[i]] = qi.Types[i];
            }
            return with + qi.Sql;
        }

        private string With(WithCtesAndXmlNamespaces w)
        {
            if (w == null) return "";
            if (w.XmlNamespaces != null) throw NotSupported(w, "XMLNAMESPACES");
            StringBuilder sb = new StringBuilder("WITH RECURSIVE ");
            bool first = true;
            if (_scope == null) _scope = new Scope();
            if (_scope.Ctes == null) _scope.Ctes = new Dictionary<string, QueryInfo>(StringComparer.OrdinalIgnoreCase);
            foreach (CommonTableExpression cte in w.CommonTableExpressions)
            {
                if (!first) sb.Append(", ");
                first = false;
                string name = cte.ExpressionName.Value;
                // a recursive CTE sees itself with the column names of its anchor member
                QueryInfo pre = new QueryInfo();
                foreach (Identifier c in cte.Columns) { pre.Names.Add(c.Value); pre.Types.Add(null); }
                _scope.Ctes[name] = pre;
                QueryInfo qi = Query(cte.QueryExpression, false);
                if (cte.Columns.Count > 0)
                {
                    for (int i = 0; i < cte.Columns.Count && i < qi.Names.Count; i++) qi.Names[i] = cte.Columns[i].Value;
                }
                _scope.Ctes[name] = qi;
                sb.Append(Quote(name));
                if (cte.Columns.Count > 0) sb.Append("(" + string.Join(", ", cte.Columns.Select(c => Quote(c.Value))) + ")");
                sb.Append(" AS (" + qi.Sql + ")");
            }
            return sb.ToString() + " ";
        }

        public QueryInfo Query(QueryExpression q, bool branch)
        {
            switch (q)
            {
                case QuerySpecification qs:
                    {
                        QueryInfo qi = Specification(qs, null);
                        string order = OrderAndLimit(q, qs.TopRowFilter);
                        qi.Sql += order;
                        if (branch && order.Length > 0) qi.Sql = "SELECT * FROM (" + qi.Sql + ")";
                        return qi;
                    }
                case QueryParenthesisExpression qp:
                    {
                        QueryInfo qi = Query(qp.QueryExpression, branch);
                        string order = OrderAndLimit(q, null);
                        if (order.Length > 0) qi.Sql = "SELECT * FROM (" + qi.Sql + ")" + order;
                        return qi;
                    }
                case BinaryQueryExpression bq:
                    {
                        QueryInfo a = Query(bq.FirstQueryExpression, true);
                        QueryInfo b = Query(bq.SecondQueryExpression, true);
                        string op;
                        switch (bq.BinaryQueryExpressionType)
                        {
                            case BinaryQueryExpressionType.Union: op = bq.All ? " UNION ALL " : " UNION "; break;
                            case BinaryQueryExpressionType.Except: op = " EXCEPT "; break;
                            default: op = " INTERSECT "; break;
                        }
                        for (int i = 0; i < a.Types.Count && i < b.Types.Count; i++) a.Types[i] = Combine(a.Types[i], b.Types[i]);
                        a.Sql = a.Sql + op + b.Sql;
                        string order = OrderAndLimit(q, null);
                        if (order.Length > 0)
                        {
                            a.Sql += order;
                            if (branch) a.Sql = "SELECT * FROM (" + a.Sql + ")";
                        }
                        return a;
                    }
                default:
                    throw NotSupported(q, "this query form");
            }
        }

        private string OrderAndLimit(QueryExpression q, TopRowFilter top)
        {
            StringBuilder sb = new StringBuilder();
            if (q.ForClause != null) throw NotSupported(q.ForClause, "FOR XML/BROWSE");
            if (q.OrderByClause != null)
            {
                sb.Append(" ORDER BY ");
                sb.Append(string.Join(", ", q.OrderByClause.OrderByElements.Select(o => Expr(o.Expression) + (o.SortOrder == SortOrder.Descending ? " DESC" : ""))));
            }
            if (top != null)
            {
                if (top.Percent)
                {
                    // TOP 100 PERCENT (all rows, kept for its ORDER BY) is the only percent form in use
                    if (!(top.Expression is IntegerLiteral il && il.Value == "100")) throw NotSupported(top, "TOP n PERCENT below 100");
                }
                else sb.Append(" LIMIT " + Expr(top.Expression));
            }
            else if (q.OffsetClause != null)
            {
                sb.Append(" LIMIT " + (q.OffsetClause.FetchExpression == null ? "-1" : Expr(q.OffsetClause.FetchExpression)));
                sb.Append(" OFFSET " + Expr(q.OffsetClause.OffsetExpression));
            }
            return sb.ToString();
        }

        /// <summary>A SELECT block; assignTargets collects SELECT @v = ... elements instead of printing them.</summary>
        public QueryInfo Specification(QuerySpecification qs, List<VariableReference> assignTargets)
        {
            Scope outer = _scope;
            _scope = new Scope { Parent = outer };
            try
            {
                string from = "";
                if (qs.FromClause != null)
                {
                    from = " FROM " + string.Join(", ", qs.FromClause.TableReferences.Select(t => TableRef(t)));
                }
                QueryInfo qi = new QueryInfo();
                List<string> cols = new List<string>();
                foreach (SelectElement el in qs.SelectElements)
                {
                    switch (el)
                    {
                        case SelectScalarExpression se:
                            {
                                if (assignTargets != null) throw new TsqlException(141, "A SELECT statement that assigns a value to a variable must not be combined with data-retrieval operations.");
                                string alias = se.ColumnName == null ? null : se.ColumnName.Value;
                                string sql = Expr(se.Expression);
                                SqlType type = TypeOf(se.Expression);
                                string name = alias;
                                if (name == null && se.Expression is ColumnReferenceExpression cr && cr.MultiPartIdentifier != null && cr.ColumnType == ColumnType.Regular)
                                {
                                    // a bare column keeps its name
                                    name = cr.MultiPartIdentifier.Identifiers[cr.MultiPartIdentifier.Count - 1].Value;
                                }
                                else if (name == null)
                                {
                                    alias = "__expr" + (++_exprCount);
                                    name = alias;
                                }
                                cols.Add(alias == null ? sql : sql + " AS " + Quote(alias));
                                qi.Names.Add(name);
                                qi.Types.Add(type);
                                break;
                            }
                        case SelectStarExpression star:
                            {
                                if (assignTargets != null) throw new TsqlException(141, "A SELECT statement that assigns a value to a variable must not be combined with data-retrieval operations.");
                                if (star.Qualifier == null)
                                {
                                    cols.Add("*");
                                    foreach (Source src in _scope.Sources) AddStarColumns(qi, src);
                                }
                                else
                                {
                                    string q = star.Qualifier.Identifiers[star.Qualifier.Count - 1].Value;
                                    cols.Add(Quote(q) + ".*");
                                    foreach (Source src in _scope.Sources)
                                    {
                                        if (string.Equals(src.Name, q, StringComparison.OrdinalIgnoreCase)) AddStarColumns(qi, src);
                                    }
                                }
                                break;
                            }
                        case SelectSetVariable sv:
                            {
                                if (assignTargets == null) throw new TsqlException(141, "A SELECT statement that assigns a value to a variable must not be combined with data-retrieval operations.");
                                string val = Expr(sv.Expression);
                                if (sv.AssignmentKind != AssignmentKind.Equals) val = Compound(sv.AssignmentKind, Expr(sv.Variable), sv.Variable, val, sv.Expression);
                                cols.Add(val);
                                assignTargets.Add(sv.Variable);
                                qi.Names.Add(sv.Variable.Name);
                                qi.Types.Add(TypeOf(sv.Expression));
                                break;
                            }
                        default:
                            throw NotSupported(el, "this select element");
                    }
                }
                StringBuilder sb = new StringBuilder("SELECT ");
                if (qs.UniqueRowFilter == UniqueRowFilter.Distinct) sb.Append("DISTINCT ");
                sb.Append(string.Join(", ", cols));
                sb.Append(from);
                if (qs.WhereClause != null) sb.Append(" WHERE " + Where(qs.WhereClause));
                if (qs.GroupByClause != null)
                {
                    if (qs.GroupByClause.All || qs.GroupByClause.GroupByOption != GroupByOption.None) throw NotSupported(qs.GroupByClause, "this GROUP BY form");
                    sb.Append(" GROUP BY ");
                    sb.Append(string.Join(", ", qs.GroupByClause.GroupingSpecifications.Select(g =>
                    {
                        if (!(g is ExpressionGroupingSpecification eg)) throw NotSupported(g, "this GROUP BY form");
                        return Expr(eg.Expression);
                    })));
                }
                if (qs.HavingClause != null) sb.Append(" HAVING " + Bool(qs.HavingClause.SearchCondition));
                if (qs.WindowClause != null) throw NotSupported(qs.WindowClause, "WINDOW");
                qi.Sql = sb.ToString();
                return qi;
            }
            finally
            {
                _scope = outer;
            }
        }

        private void AddStarColumns(QueryInfo qi, Source src)
        {
            if (src.Table != null)
            {
                foreach (ColumnInfo c in S.TableColumns(src.DbAlias, src.Table))
                {
                    qi.Names.Add(c.Name);
                    qi.Types.Add(c.Type);
                }
            }
            else if (src.Columns != null)
            {
                foreach (var kv in src.Columns)
                {
                    qi.Names.Add(kv.Key);
                    qi.Types.Add(kv.Value);
                }
            }
        }

        public string Where(WhereClause w)
        {
            if (w.Cursor != null) throw NotSupported(w, "WHERE CURRENT OF");
            return Bool(w.SearchCondition);
        }

        /// <summary>Prints a FROM item and adds its sources to the current scope.</summary>
        public string TableRef(TableReference t)
        {
            switch (t)
            {
                case NamedTableReference nt:
                    {
                        string alias = nt.Alias == null ? null : nt.Alias.Value;
                        SchemaObjectName so = nt.SchemaObject;
                        if (nt.TableSampleClause != null || nt.TemporalClause != null) throw NotSupported(nt, "TABLESAMPLE/temporal tables");
                        if (so.SchemaIdentifier == null && so.DatabaseIdentifier == null)
                        {
                            QueryInfo cte = FindCte(so.BaseIdentifier.Value);
                            if (cte != null)
                            {
                                Source cs = new Source { Name = alias ?? so.BaseIdentifier.Value, Columns = new Dictionary<string, SqlType>(StringComparer.OrdinalIgnoreCase) };
                                for (int i = 0; i < cte.Names.Count; i++) if (cte.Names[i] != null) cs.Columns[cte.Names[i]] = cte.Types[i];
                                _scope.Sources.Add(cs);
                                return Quote(so.BaseIdentifier.Value) + (alias != null ? " AS " + Quote(alias) : "");
                            }
                        }
                        TableName tn = ResolveTable(so);
                        if (!tn.IsTemp && !tn.IsCatalog) tn = S.OtherDatabaseView(tn) ?? tn;
                        string name = alias ?? tn.Implicit;
                        _scope.Sources.Add(new Source { Name = name, DbAlias = tn.DbAlias, Table = tn.Table });
                        bool needAlias = alias != null || !string.Equals(tn.Table, tn.Implicit, StringComparison.OrdinalIgnoreCase);
                        return TableSql(tn) + (needAlias ? " AS " + Quote(name) : "");
                    }
                case QualifiedJoin qj:
                    {
                        string left = TableRef(qj.FirstTableReference);
                        string right = TableRef(qj.SecondTableReference);
                        string kind;
                        switch (qj.QualifiedJoinType)
                        {
                            case QualifiedJoinType.Inner: kind = " JOIN "; break;
                            case QualifiedJoinType.LeftOuter: kind = " LEFT JOIN "; break;
                            case QualifiedJoinType.RightOuter: kind = " RIGHT JOIN "; break;
                            default: kind = " FULL JOIN "; break;
                        }
                        return left + kind + right + " ON " + Bool(qj.SearchCondition);
                    }
                case UnqualifiedJoin uj:
                    {
                        if (uj.UnqualifiedJoinType != UnqualifiedJoinType.CrossJoin) throw NotSupported(uj, "CROSS/OUTER APPLY");
                        return TableRef(uj.FirstTableReference) + " CROSS JOIN " + TableRef(uj.SecondTableReference);
                    }
                case JoinParenthesisTableReference jp:
                    return "(" + TableRef(jp.Join) + ")";
                case QueryDerivedTable qd:
                    {
                        if (qd.Columns.Count > 0) throw NotSupported(qd, "column lists on derived tables");
                        Scope saved = _scope;
                        QueryInfo qi;
                        try
                        {
                            qi = Query(qd.QueryExpression, false);
                        }
                        finally
                        {
                            _scope = saved;
                        }
                        Source src = new Source { Name = qd.Alias.Value, Columns = new Dictionary<string, SqlType>(StringComparer.OrdinalIgnoreCase) };
                        for (int i = 0; i < qi.Names.Count; i++) if (qi.Names[i] != null && !src.Columns.ContainsKey(qi.Names[i])) src.Columns[qi.Names[i]] = qi.Types[i];
                        _scope.Sources.Add(src);
                        return "(" + qi.Sql + ") AS " + Quote(qd.Alias.Value);
                    }
                case SchemaObjectFunctionTableReference ft:
                    {
                        if (ft.Columns.Count > 0) throw NotSupported(ft, "column lists on table functions");
                        List<object> args = ft.Parameters.Select(p => S.Eval(p, F)).ToList();
                        string temp = S.TableFunction(ft.SchemaObject, args, F);
                        string name = ft.Alias == null ? ft.SchemaObject.BaseIdentifier.Value : ft.Alias.Value;
                        _scope.Sources.Add(new Source { Name = name, DbAlias = "temp", Table = temp });
                        return "temp." + Quote(temp) + " AS " + Quote(name);
                    }
                default:
                    throw NotSupported(t, "this FROM item");
            }
        }

        private QueryInfo FindCte(string name)
        {
            for (Scope sc = _scope; sc != null; sc = sc.Parent)
            {
                QueryInfo qi;
                if (sc.Ctes != null && sc.Ctes.TryGetValue(name, out qi)) return qi;
            }
            return null;
        }
        #endregion
    }
}
