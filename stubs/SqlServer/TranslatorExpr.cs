// Stand-in for SQL Server: expressions, predicates and built-in functions printed as SQLite SQL.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn
{
    public sealed partial class Translator
    {
        public string Expr(ScalarExpression e)
        {
            switch (e)
            {
                case ColumnReferenceExpression c: return Column(c);
                case IntegerLiteral i: return i.Value;
                case NumericLiteral n: return n.Value;
                case RealLiteral r: return r.Value;
                case MoneyLiteral m: return m.Value.Replace("$", "").Replace("¥", "");
                case StringLiteral s: return Literal(s.Value);
                case NullLiteral _: return "NULL";
                case BinaryLiteral b:
                    {
                        string hex = b.Value.Substring(2);
                        if (hex.Length % 2 == 1) hex = "0" + hex;
                        return "X'" + hex + "'";
                    }
                case DefaultLiteral d: throw NotSupported(d, "DEFAULT here");
                case VariableReference v: return Variable(v);
                case GlobalVariableExpression g: return Global(g);
                case ParenthesisExpression p: return "(" + Expr(p.Expression) + ")";
                case UnaryExpression u:
                    switch (u.UnaryExpressionType)
                    {
                        case UnaryExpressionType.Negative: return "-" + Expr(u.Expression);
                        case UnaryExpressionType.Positive: return Expr(u.Expression);
                        default: return "~" + Expr(u.Expression);
                    }
                case BinaryExpression b: return Binary(b);
                case CastCall cc: return Convert(cc.DataType, cc.Parameter, null);
                case ConvertCall cv: return Convert(cv.DataType, cv.Parameter, cv.Style);
                case SearchedCaseExpression sc:
                    {
                        StringBuilder sb = new StringBuilder("CASE");
                        foreach (SearchedWhenClause w in sc.WhenClauses) sb.Append(" WHEN " + Bool(w.WhenExpression) + " THEN " + Expr(w.ThenExpression));
                        if (sc.ElseExpression != null) sb.Append(" ELSE " + Expr(sc.ElseExpression));
                        return sb.Append(" END").ToString();
                    }
                case SimpleCaseExpression sc:
                    {
                        StringBuilder sb = new StringBuilder("CASE " + Expr(sc.InputExpression));
                        SqlType it = TypeOf(sc.InputExpression);
                        foreach (SimpleWhenClause w in sc.WhenClauses) sb.Append(" WHEN " + Compared(w.WhenExpression, it) + " THEN " + Expr(w.ThenExpression));
                        if (sc.ElseExpression != null) sb.Append(" ELSE " + Expr(sc.ElseExpression));
                        return sb.Append(" END").ToString();
                    }
                case CoalesceExpression ce: return "coalesce(" + string.Join(", ", ce.Expressions.Select(Expr)) + ")";
                case NullIfExpression ni: return "nullif(" + Expr(ni.FirstExpression) + ", " + Expr(ni.SecondExpression) + ")";
                case IIfCall ii: return "CASE WHEN " + Bool(ii.Predicate) + " THEN " + Expr(ii.ThenExpression) + " ELSE " + Expr(ii.ElseExpression) + " END";
                case LeftFunctionCall lf: return "tsql_left(" + Expr(lf.Parameters[0]) + ", " + Expr(lf.Parameters[1]) + ")";
                case RightFunctionCall rf: return "tsql_right(" + Expr(rf.Parameters[0]) + ", " + Expr(rf.Parameters[1]) + ")";
                case ParameterlessCall pc:
                    switch (pc.ParameterlessCallType)
                    {
                        case ParameterlessCallType.CurrentTimestamp: return GetDate;
                        case ParameterlessCallType.CurrentDate: return "strftime('%Y-%m-%d 00:00:00.000','now','localtime')";
                        default: return Literal(S.User);
                    }
                case ScalarSubquery sq:
                    {
                        Scope saved = _scope;
                        try { return "(" + Query(sq.QueryExpression, false).Sql + ")"; }
                        finally { _scope = saved; }
                    }
                case FunctionCall fc: return Function(fc);
                default:
                    throw NotSupported(e, "this expression");
            }
        }

        public const string GetDate = "strftime('%Y-%m-%d %H:%M:%f','now','localtime')";
        public const string NewId = "upper(substr(hex(randomblob(16)),1,8)||'-'||substr(hex(randomblob(2)),1,4)||'-4'||substr(hex(randomblob(2)),2,3)||'-'||substr('89AB',1+abs(random()%4),1)||substr(hex(randomblob(2)),2,3)||'-'||hex(randomblob(6)))";

        private string Column(ColumnReferenceExpression c)
        {
            if (c.ColumnType == ColumnType.Wildcard) return "*";
            if (c.ColumnType != ColumnType.Regular || c.MultiPartIdentifier == null) throw NotSupported(c, "this column reference");
            IList<Identifier> ids = c.MultiPartIdentifier.Identifiers;
            int n = ids.Count;
            if (n == 1)
            {
                return Quote(ids[0].Value);
            }
            return Quote(ids[n - 2].Value) + "." + Quote(ids[n - 1].Value);
        }

        private string Variable(VariableReference v)
        {
            string p;
            if (_varParam.TryGetValue(v.Name, out p)) return p;
            Variable var;
            if (!F.Vars.TryGetValue(v.Name, out var)) throw new TsqlException(137, "Must declare the scalar variable \"" + v.Name + "\".") { Line = v.StartLine };
            p = Param(var.Value);
            _varParam[v.Name] = p;
            return p;
        }

        private string Global(GlobalVariableExpression g)
        {
            switch (g.Name.ToUpperInvariant())
            {
                case "@@IDENTITY": return Param(S.LastIdentity);
                case "@@ROWCOUNT": return S.RowCount.ToString(CultureInfo.InvariantCulture);
                case "@@ERROR": return S.LastError.ToString(CultureInfo.InvariantCulture);
                case "@@TRANCOUNT": return S.TranCount.ToString(CultureInfo.InvariantCulture);
                case "@@SPID": return S.Spid.ToString(CultureInfo.InvariantCulture);
                case "@@FETCH_STATUS": return S.FetchStatus.ToString(CultureInfo.InvariantCulture);
                case "@@VERSION": return Literal("Microsoft SQL Server 2012 - 11.0.3128 (SQL Server stand-in on SQLite)");
                case "@@SERVERNAME": return Literal(Server.ServerName);
                case "@@SERVICENAME": return Literal("MSSQLSERVER");
                case "@@LANGUAGE": return Literal("us_english");
                case "@@DATEFIRST": return "7";
                case "@@MAX_PRECISION": return "38";
                case "@@NESTLEVEL": return "0";
                case "@@OPTIONS": return "0";
                case "@@PROCID": return "0";
                default: throw NotSupported(g, "this @@ function");
            }
        }

        private string Binary(BinaryExpression b)
        {
            string l = Expr(b.FirstExpression), r = Expr(b.SecondExpression);
            switch (b.BinaryExpressionType)
            {
                case BinaryExpressionType.Add:
                    {
                        SqlType lt = TypeOf(b.FirstExpression), rt = TypeOf(b.SecondExpression);
                        bool ls = lt != null && lt.IsString, rs = rt != null && rt.IsString;
                        if (ls && rs) return "(" + l + " || " + r + ")";
                        if ((ls && b.SecondExpression is NullLiteral) || (rs && b.FirstExpression is NullLiteral)) return "NULL";
                        if (lt != null && rt != null && lt.IsNumeric && rt.IsNumeric) return "(" + l + " + " + r + ")";
                        if (lt != null && lt.IsDate && rt != null && rt.IsNumeric) return "tsql_dateadd('day', " + r + ", " + l + ")";
                        return "tsql_add(" + l + ", " + r + ")";
                    }
                case BinaryExpressionType.Subtract:
                    {
                        SqlType lt = TypeOf(b.FirstExpression), rt = TypeOf(b.SecondExpression);
                        if (lt != null && lt.IsDate && rt != null && rt.IsNumeric) return "tsql_dateadd('day', -(" + r + "), " + l + ")";
                        return "(" + l + " - " + r + ")";
                    }
                case BinaryExpressionType.Multiply: return "(" + l + " * " + r + ")";
                case BinaryExpressionType.Divide:
                    {
                        // T-SQL: integer / integer stays integer; decimal division keeps fractions
                        return "tsql_div(" + l + ", " + r + ")";
                    }
                case BinaryExpressionType.Modulo: return "(" + l + " % " + r + ")";
                case BinaryExpressionType.BitwiseAnd: return "(" + l + " & " + r + ")";
                case BinaryExpressionType.BitwiseOr: return "(" + l + " | " + r + ")";
                case BinaryExpressionType.BitwiseXor: return "((" + l + " | " + r + ") - (" + l + " & " + r + "))";
                default: throw NotSupported(b, "this operator");
            }
        }

        public string Compound(AssignmentKind kind, string target, ScalarExpression targetExpr, string value, ScalarExpression valueExpr)
        {
            switch (kind)
            {
                case AssignmentKind.AddEquals:
                    {
                        SqlType t = TypeOf(targetExpr);
                        if (t != null && t.IsString) return "(" + target + " || " + value + ")";
                        if (t != null && t.IsNumeric) return "(" + target + " + " + value + ")";
                        return "tsql_add(" + target + ", " + value + ")";
                    }
                case AssignmentKind.SubtractEquals: return "(" + target + " - " + value + ")";
                case AssignmentKind.MultiplyEquals: return "(" + target + " * " + value + ")";
                case AssignmentKind.DivideEquals: return "tsql_div(" + target + ", " + value + ")";
                case AssignmentKind.ModEquals: return "(" + target + " % " + value + ")";
                case AssignmentKind.ConcatEquals: return "(" + target + " || " + value + ")";
                default: throw NotSupported(valueExpr, "this compound assignment");
            }
        }

        private string Convert(DataTypeReference dt, ScalarExpression value, ScalarExpression style)
        {
            SqlType t = SqlType.FromReference(dt);
            string v = Expr(value);
            SqlType from = TypeOf(value);
            string fromDate = from != null && from.IsDate ? "1" : "0";
            return "tsql_convert(" + Literal(t.ToString()) + ", " + v + ", " + (style == null ? "NULL" : Expr(style)) + ", " + fromDate + ")";
        }

        /// <summary>An operand compared with a value of type other: a date string becomes the stored date form.</summary>
        private string Compared(ScalarExpression e, SqlType other)
        {
            if (other != null && other.IsDate && e is StringLiteral s)
            {
                DateTime d;
                if (SqlType.TryParseDate(s.Value, out d))
                {
                    return Literal(other.Kind == TypeKind.Time ? d.ToString("HH:mm:ss.fff", CultureInfo.InvariantCulture) : SqlType.FormatDate(other.Kind == TypeKind.Date ? d.Date : d));
                }
                throw new TsqlException(241, "Conversion failed when converting date and/or time from character string.");
            }
            return Expr(e);
        }

        public string Bool(BooleanExpression b)
        {
            switch (b)
            {
                case BooleanComparisonExpression c:
                    {
                        SqlType lt = TypeOf(c.FirstExpression), rt = TypeOf(c.SecondExpression);
                        string l = Compared(c.FirstExpression, rt), r = Compared(c.SecondExpression, lt);
                        string op;
                        switch (c.ComparisonType)
                        {
                            case BooleanComparisonType.Equals: op = " = "; break;
                            case BooleanComparisonType.GreaterThan: op = " > "; break;
                            case BooleanComparisonType.LessThan: op = " < "; break;
                            case BooleanComparisonType.GreaterThanOrEqualTo: op = " >= "; break;
                            case BooleanComparisonType.LessThanOrEqualTo: op = " <= "; break;
                            case BooleanComparisonType.NotEqualToBrackets:
                            case BooleanComparisonType.NotEqualToExclamation: op = " <> "; break;
                            case BooleanComparisonType.NotLessThan: op = " >= "; break;
                            case BooleanComparisonType.NotGreaterThan: op = " <= "; break;
                            default: throw NotSupported(c, "this comparison");
                        }
                        // string equality ignores case, as under a _CI_ collation
                        if (lt != null && rt != null && lt.IsString && rt.IsString && op != " = " && op != " <> ") return l + " COLLATE NOCASE" + op + r;
                        if (lt != null && rt != null && lt.IsString && rt.IsString) return l + op + r + " COLLATE NOCASE";
                        return l + op + r;
                    }
                case BooleanBinaryExpression bb:
                    return Bool(bb.FirstExpression) + (bb.BinaryExpressionType == BooleanBinaryExpressionType.And ? " AND " : " OR ") + Bool(bb.SecondExpression);
                case BooleanNotExpression bn: return "NOT " + Bool(bn.Expression);
                case BooleanParenthesisExpression bp: return "(" + Bool(bp.Expression) + ")";
                case BooleanIsNullExpression bi: return Expr(bi.Expression) + (bi.IsNot ? " IS NOT NULL" : " IS NULL");
                case LikePredicate lp:
                    {
                        string v = Expr(lp.FirstExpression);
                        string pattern = Expr(lp.SecondExpression);
                        string esc = lp.EscapeExpression == null ? "NULL" : Expr(lp.EscapeExpression);
                        bool simple = lp.SecondExpression is StringLiteral sl && sl.Value.IndexOf('[') < 0 && lp.EscapeExpression == null;
                        string test = simple ? v + " LIKE " + pattern : "tsql_like(" + v + ", " + pattern + ", " + esc + ")";
                        return lp.NotDefined ? "NOT (" + test + ")" : test;
                    }
                case InPredicate ip:
                    {
                        string v = Expr(ip.Expression);
                        string list;
                        if (ip.Subquery != null)
                        {
                            Scope saved = _scope;
                            try { list = Query(ip.Subquery.QueryExpression, false).Sql; }
                            finally { _scope = saved; }
                        }
                        else
                        {
                            SqlType t = TypeOf(ip.Expression);
                            list = string.Join(", ", ip.Values.Select(x => Compared(x, t)));
                        }
                        return v + (ip.NotDefined ? " NOT IN (" : " IN (") + list + ")";
                    }
                case ExistsPredicate ep:
                    {
                        Scope saved = _scope;
                        try { return "EXISTS (" + Query(ep.Subquery.QueryExpression, false).Sql + ")"; }
                        finally { _scope = saved; }
                    }
                case BooleanTernaryExpression bt:
                    {
                        SqlType t = TypeOf(bt.FirstExpression);
                        string s = Expr(bt.FirstExpression) + (bt.TernaryExpressionType == BooleanTernaryExpressionType.NotBetween ? " NOT BETWEEN " : " BETWEEN ")
                            + Compared(bt.SecondExpression, t) + " AND " + Compared(bt.ThirdExpression, t);
                        return s;
                    }
                case SubqueryComparisonPredicate sp:
                    {
                        if (sp.SubqueryComparisonPredicateType == SubqueryComparisonPredicateType.None)
                        {
                            Scope saved = _scope;
                            try
                            {
                                string sub = "(" + Query(sp.Subquery.QueryExpression, false).Sql + ")";
                                string op = sp.ComparisonType == BooleanComparisonType.Equals ? " = " : sp.ComparisonType == BooleanComparisonType.GreaterThan ? " > " :
                                    sp.ComparisonType == BooleanComparisonType.LessThan ? " < " : sp.ComparisonType == BooleanComparisonType.GreaterThanOrEqualTo ? " >= " :
                                    sp.ComparisonType == BooleanComparisonType.LessThanOrEqualTo ? " <= " : " <> ";
                                return Expr(sp.Expression) + op + sub;
                            }
                            finally { _scope = saved; }
                        }
                        throw NotSupported(sp, "ALL/ANY/SOME subquery comparisons");
                    }
                default:
                    throw NotSupported(b, "this condition");
            }
        }

        #region functions
        private string Function(FunctionCall fc)
        {
            string name = fc.FunctionName.Value;
            if (fc.CallTarget != null)
            {
                if (!(fc.CallTarget is MultiPartIdentifierCallTarget mt)) throw NotSupported(fc, "method calls");
                return UserFunction(mt.MultiPartIdentifier, fc);
            }
            string u = name.ToUpperInvariant();
            IList<ScalarExpression> p = fc.Parameters;
            Func<int, string> a = i => Expr(p[i]);
            string over = fc.OverClause == null ? "" : Over(fc.OverClause);
            if (fc.WithinGroupClause != null) throw NotSupported(fc, "WITHIN GROUP");
            switch (u)
            {
                case "COUNT":
                    return "count(" + (fc.UniqueRowFilter == UniqueRowFilter.Distinct ? "DISTINCT " : "") + (p.Count == 0 ? "*" : a(0)) + ")" + over;
                case "SUM":
                case "MIN":
                case "MAX":
                    return u.ToLowerInvariant() + "(" + (fc.UniqueRowFilter == UniqueRowFilter.Distinct ? "DISTINCT " : "") + a(0) + ")" + over;
                case "ROW_NUMBER":
                    if (fc.OverClause == null) throw NotSupported(fc, u + " without OVER");
                    return u.ToLowerInvariant() + "(" + string.Join(", ", p.Select(Expr)) + ")" + over;
                case "ISNULL": return "ifnull(" + a(0) + ", " + a(1) + ")";
                case "GETDATE": return GetDate;
                case "NEWID": return NewId;
                case "LEN": return "tsql_len(" + a(0) + ")";
                case "SUBSTRING": return "substr(" + a(0) + ", " + a(1) + (p.Count > 2 ? ", " + a(2) : "") + ")";
                case "UPPER": case "RTRIM": case "REPLACE":
                    return u.ToLowerInvariant() + "(" + string.Join(", ", p.Select(Expr)) + ")";
                case "REPLICATE": return "tsql_replicate(" + a(0) + ", " + a(1) + ")";
                case "YEAR": case "MONTH": return "tsql_datepart('" + u.ToLowerInvariant() + "', " + a(0) + ")";
                case "DATEDIFF": return "tsql_datediff(" + DatePart(p[0]) + ", " + DateArg(p[1]) + ", " + DateArg(p[2]) + ")";
                case "OBJECT_ID": return "tsql_object_id(" + string.Join(", ", p.Select(Expr)) + ")";
                case "OBJECT_NAME": return "tsql_object_name(" + a(0) + ")";
                case "OBJECTPROPERTY": return "tsql_objectproperty(" + a(0) + ", " + a(1) + ")";
                case "IDENT_CURRENT": return "tsql_ident_current(" + a(0) + ")";
                case "SCOPE_IDENTITY": return Param(S.LastIdentity);
                default:
                    {
                        string udf = S.FindUserFunction(F.Database, null, name);
                        if (udf != null) return UserFunction(null, fc);
                        throw new TsqlException(195, "'" + name + "' is not a recognized built-in function name.") { Line = fc.StartLine };
                    }
            }
        }

        public static SqlType BuiltinType(string u, SqlType arg0)
        {
            switch (u)
            {
                case "COUNT": case "LEN": case "DATEDIFF": case "YEAR": case "MONTH": case "ROW_NUMBER": case "OBJECT_ID": case "OBJECTPROPERTY":
                    return SqlType.Int;
                case "GETDATE": return SqlType.DateTime;
                case "NEWID": return SqlType.Guid;
                case "SCOPE_IDENTITY": case "IDENT_CURRENT": return SqlType.Decimal(38, 0);
                case "SUM":
                    if (arg0 == null) return null;
                    if (arg0.Kind == TypeKind.Decimal) return SqlType.Decimal(38, arg0.Scale);
                    if (arg0.IsInteger && arg0.Kind != TypeKind.BigInt) return SqlType.Int;
                    return arg0.WithoutIdentity();
                case "MIN": case "MAX": case "ISNULL":
                    return arg0 == null ? null : arg0.WithoutIdentity();
                case "SUBSTRING": case "UPPER": case "RTRIM":
                    return arg0 != null && arg0.IsString ? arg0 : SqlType.NVarChar(4000);
                case "REPLACE": case "REPLICATE": case "OBJECT_NAME":
                    return SqlType.NVarChar(4000);
                default: return null;
            }
        }

        private SqlType FunctionType(FunctionCall fc)
        {
            string u = fc.FunctionName.Value.ToUpperInvariant();
            if (fc.CallTarget != null)
            {
                MultiPartIdentifierCallTarget mt = fc.CallTarget as MultiPartIdentifierCallTarget;
                if (mt == null) return null;
                return S.UserFunctionType(mt.MultiPartIdentifier, fc.FunctionName.Value, F);
            }
            if (u == "ISNULL")
            {
                SqlType t = TypeOf(fc.Parameters[0]);
                return t != null ? t.WithoutIdentity() : TypeOf(fc.Parameters[1]);
            }
            SqlType arg0 = fc.Parameters.Count > 0 ? TypeOf(fc.Parameters[0]) : null;
            SqlType r = BuiltinType(u, arg0);
            if (r == null && u != "SUM" && u != "MIN" && u != "MAX" && BuiltinType(u, SqlType.Int) == null)
            {
                return S.UserFunctionType(null, fc.FunctionName.Value, F);
            }
            return r;
        }

        private string DatePart(ScalarExpression p)
        {
            if (p is ColumnReferenceExpression c && c.MultiPartIdentifier != null && c.MultiPartIdentifier.Count == 1) return Literal(c.MultiPartIdentifier.Identifiers[0].Value.ToLowerInvariant());
            if (p is StringLiteral s) return Literal(s.Value.ToLowerInvariant());
            string text = Text(p).Trim();
            if (System.Text.RegularExpressions.Regex.IsMatch(text, "^[A-Za-z_]+$")) return Literal(text.ToLowerInvariant());
            throw NotSupported(p, "this date part");
        }

        private string DateArg(ScalarExpression p)
        {
            if (p is StringLiteral s) return Compared(s, SqlType.DateTime);
            return Expr(p);
        }

        private string Over(OverClause o)
        {
            if (o.WindowName != null) throw NotSupported(o, "named windows");
            StringBuilder sb = new StringBuilder(" OVER (");
            if (o.Partitions.Count > 0) sb.Append("PARTITION BY " + string.Join(", ", o.Partitions.Select(Expr)));
            if (o.OrderByClause != null)
            {
                if (o.Partitions.Count > 0) sb.Append(" ");
                sb.Append("ORDER BY " + string.Join(", ", o.OrderByClause.OrderByElements.Select(x => Expr(x.Expression) + (x.SortOrder == SortOrder.Descending ? " DESC" : ""))));
            }
            if (o.WindowFrameClause != null) throw NotSupported(o.WindowFrameClause, "window frames");
            return sb.Append(")").ToString();
        }

        private string UserFunction(MultiPartIdentifier target, FunctionCall fc)
        {
            string db = F.Database;
            string schema = null;
            if (target != null)
            {
                int n = target.Count;
                schema = target.Identifiers[n - 1].Value;
                if (n >= 2) db = target.Identifiers[n - 2].Value;
                if (n >= 3) throw NotSupported(fc, "linked servers");
            }
            string realDb = S.Server.DatabaseName(db);
            if (realDb == null) throw new TsqlException(911, "Database '" + db + "' does not exist. Make sure that the name is entered correctly.");
            string sqlName = S.FindUserFunction(realDb, schema, fc.FunctionName.Value);
            if (sqlName == null)
            {
                throw new TsqlException(4121, "Cannot find either column \"" + (schema ?? "dbo") + "\" or the user-defined function or aggregate \"" + (schema ?? "dbo") + "." + fc.FunctionName.Value + "\", or the name is ambiguous.") { Line = fc.StartLine };
            }
            return Quote(sqlName) + "(" + string.Join(", ", fc.Parameters.Select(Expr)) + ")";
        }
        #endregion
    }
}
