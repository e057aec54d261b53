// Stand-in for SQL Server: INSERT, UPDATE and DELETE printed as SQLite statements.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn
{
    /// <summary>A DML statement ready for SQLite.</summary>
    public sealed class DmlPlan
    {
        public string Sql;
        public int CurCmd;
        /// <summary>Set for inserts into a table with an identity column.</summary>
        public string IdentityTable;
        public string IdentityColumn;
        public string DbAlias;
        /// <summary>INSERT ... EXEC: the procedure call and the target.</summary>
        public ExecuteSpecification ExecSource;
        public List<string> ExecColumns;
        public string ExecTarget;
    }

    public sealed partial class Translator
    {
        private TableName DmlTarget(TableReference target, out string sqlRef, out Source src)
        {
            if (target is NamedTableReference nt)
            {
                if (nt.SchemaObject.SchemaIdentifier == null && nt.SchemaObject.DatabaseIdentifier == null && FindCte(nt.SchemaObject.BaseIdentifier.Value) != null)
                {
                    throw NotSupported(nt, "changing data through a common table expression");
                }
                TableName tn = ResolveTable(nt.SchemaObject);
                if (tn.IsCatalog) throw new TsqlException(259, "Ad hoc updates to system catalogs are not allowed.");
                sqlRef = TableSql(tn);
                src = new Source { Name = nt.Alias != null ? nt.Alias.Value : tn.Implicit, DbAlias = tn.DbAlias, Table = tn.Table };
                return tn;
            }
            throw NotSupported(target, "this target table");
        }

        public DmlPlan Insert(InsertSpecification ins)
        {
            if (ins.OutputClause != null || ins.OutputIntoClause != null) throw NotSupported(ins.OutputClause ?? (TSqlFragment)ins.OutputIntoClause, "OUTPUT");
            if (ins.TopRowFilter != null) throw NotSupported(ins.TopRowFilter, "INSERT TOP");
            string target;
            Source src;
            TableName tn = DmlTarget(ins.Target, out target, out src);
            List<ColumnInfo> tcols = S.TableColumns(tn.DbAlias, tn.Table);
            if (tcols.Count == 0) throw new TsqlException(208, "Invalid object name '" + tn.Implicit + "'.") { Line = ins.StartLine };
            ColumnInfo identity = tcols.FirstOrDefault(c => c.Type.Identity);
            List<string> cols;
            if (ins.Columns.Count > 0)
            {
                cols = ins.Columns.Select(c => c.MultiPartIdentifier.Identifiers[c.MultiPartIdentifier.Count - 1].Value).ToList();
                foreach (string c in cols)
                {
                    if (!tcols.Any(x => string.Equals(x.Name, c, StringComparison.OrdinalIgnoreCase)))
                        throw new TsqlException(207, "Invalid column name '" + c + "'.") { Line = ins.StartLine };
                }
                if (identity != null && cols.Any(c => string.Equals(c, identity.Name, StringComparison.OrdinalIgnoreCase))
                    && !string.Equals(S.IdentityInsertTable, tn.DbAlias + "." + tn.Table, StringComparison.OrdinalIgnoreCase))
                {
                    throw new TsqlException(544, "Cannot insert explicit value for identity column in table '" + tn.Implicit + "' when IDENTITY_INSERT is set to OFF.") { Line = ins.StartLine };
                }
            }
            else
            {
                cols = tcols.Where(c => !c.Type.Identity || string.Equals(S.IdentityInsertTable, tn.DbAlias + "." + tn.Table, StringComparison.OrdinalIgnoreCase)).Select(c => c.Name).ToList();
            }
            Dictionary<string, SqlType> colTypes = tcols.ToDictionary(c => c.Name, c => c.Type, StringComparer.OrdinalIgnoreCase);
            DmlPlan plan = new DmlPlan { CurCmd = 0xC3, DbAlias = tn.DbAlias };
            if (identity != null)
            {
                plan.IdentityTable = tn.Table;
                plan.IdentityColumn = identity.Name;
            }
            StringBuilder sb = new StringBuilder("INSERT INTO " + target);
            switch (ins.InsertSource)
            {
                case ValuesInsertSource vs:
                    {
                        if (vs.IsDefaultValues)
                        {
                            sb.Append(" DEFAULT VALUES");
                            break;
                        }
                        // DEFAULT in VALUES: the column is left out (one row only)
                        List<int> keep = Enumerable.Range(0, cols.Count).ToList();
                        if (vs.RowValues.Count == 1)
                        {
                            keep = keep.Where(i => i >= vs.RowValues[0].ColumnValues.Count || !(vs.RowValues[0].ColumnValues[i] is DefaultLiteral)).ToList();
                        }
                        foreach (RowValue rv in vs.RowValues)
                        {
                            if (rv.ColumnValues.Count != cols.Count)
                            {
                                throw new TsqlException(ins.Columns.Count > 0 ? 109 : 213, ins.Columns.Count > 0 ? "There are more columns in the INSERT statement than values specified in the VALUES clause. The number of values in the VALUES clause must match the number of columns specified in the INSERT statement."
                                    : "Column name or number of supplied values does not match table definition.") { Line = ins.StartLine };
                            }
                        }
                        if (keep.Count == 0)
                        {
                            sb.Append(" DEFAULT VALUES");
                            break;
                        }
                        sb.Append(" (" + string.Join(", ", keep.Select(i => Quote(cols[i]))) + ") VALUES ");
                        Scope saved = _scope;
                        _scope = new Scope { Parent = saved };
                        try
                        {
                            sb.Append(string.Join(", ", vs.RowValues.Select(rv => "(" + string.Join(", ", keep.Select(i => Value(rv.ColumnValues[i], colTypes[cols[i]]))) + ")")));
                        }
                        finally { _scope = saved; }
                        break;
                    }
                case SelectInsertSource ss:
                    {
                        sb.Append(" (" + string.Join(", ", cols.Select(Quote)) + ") ");
                        Scope saved = _scope;
                        try { sb.Append(Query(ss.Select, false).Sql); }
                        finally { _scope = saved; }
                        break;
                    }
                case ExecuteInsertSource es:
                    plan.ExecSource = es.Execute;
                    plan.ExecColumns = cols;
                    plan.ExecTarget = target;
                    return plan;
                default:
                    throw NotSupported(ins.InsertSource, "this INSERT source");
            }
            plan.Sql = sb.ToString();
            return plan;
        }

        /// <summary>A value stored into a column: date strings take the stored date form.</summary>
        private string Value(ScalarExpression e, SqlType target)
        {
            if (e is DefaultLiteral) throw NotSupported(e, "DEFAULT in a multi-row VALUES list");
            if (target != null && target.IsDate && e is StringLiteral) return Compared(e, target);
            if (target != null && target.Kind == TypeKind.Guid && e is StringLiteral gs)
            {
                Guid g;
                if (Guid.TryParse(gs.Value, out g)) return Literal(g.ToString().ToUpperInvariant());
            }
            return Expr(e);
        }

        public DmlPlan Update(UpdateSpecification up)
        {
            if (up.OutputClause != null || up.OutputIntoClause != null) throw NotSupported(up.OutputClause ?? (TSqlFragment)up.OutputIntoClause, "OUTPUT");
            Scope saved = _scope;
            _scope = new Scope { Parent = saved };
            try
            {
                TableName tn;
                string targetSql;
                Source tsrc;
                string targetName = null;
                string fromSql = null;
                if (up.FromClause != null)
                {
                    fromSql = string.Join(", ", up.FromClause.TableReferences.Select(t => TableRef(t)));
                    targetName = TargetInFrom(up.Target);
                }
                if (targetName != null)
                {
                    Source found = _scope.Sources.First(x => string.Equals(x.Name, targetName, StringComparison.OrdinalIgnoreCase));
                    tn = new TableName { DbAlias = found.DbAlias, Table = found.Table, Implicit = found.Table };
                    targetSql = ViewMode ? Quote(found.Table) : Quote(found.DbAlias) + "." + Quote(found.Table);
                }
                else
                {
                    tn = DmlTarget(up.Target, out targetSql, out tsrc);
                    if (fromSql != null)
                    {
                        // target not named in FROM: joined to it, as SQL Server does
                        _scope.Sources.Insert(0, tsrc);
                        fromSql = targetSql + " AS " + Quote(tsrc.Name) + ", " + fromSql;
                        targetName = tsrc.Name;
                    }
                    else
                    {
                        _scope.Sources.Add(tsrc);
                    }
                }
                Dictionary<string, SqlType> colTypes = S.TableColumns(tn.DbAlias, tn.Table).ToDictionary(c => c.Name, c => c.Type, StringComparer.OrdinalIgnoreCase);
                List<string> setCols = new List<string>();
                List<string> values = new List<string>();
                foreach (SetClause sc in up.SetClauses)
                {
                    AssignmentSetClause a = sc as AssignmentSetClause;
                    if (a == null || a.Column == null || a.Variable != null) throw NotSupported(sc, "this SET clause");
                    string col = a.Column.MultiPartIdentifier.Identifiers[a.Column.MultiPartIdentifier.Count - 1].Value;
                    SqlType ct;
                    if (!colTypes.TryGetValue(col, out ct)) throw new TsqlException(207, "Invalid column name '" + col + "'.") { Line = sc.StartLine };
                    if (ct.Identity) throw new TsqlException(8102, "Cannot update identity column '" + col + "'.") { Line = sc.StartLine };
                    string v = a.NewValue is DefaultLiteral ? null : Value(a.NewValue, ct);
                    if (v == null) throw NotSupported(a.NewValue, "SET column = DEFAULT");
                    if (a.AssignmentKind != AssignmentKind.Equals) v = Compound(a.AssignmentKind, Expr(a.Column), a.Column, v, a.NewValue);
                    setCols.Add(col);
                    values.Add(v);
                }
                string where = up.WhereClause == null ? null : Where(up.WhereClause);
                string limit = up.TopRowFilter == null ? null : Expr(up.TopRowFilter.Expression);
                StringBuilder sb = new StringBuilder();
                if (fromSql == null)
                {
                    string alias = null;
                    if (up.Target is NamedTableReference nt && !string.Equals(tn.Table, tn.Implicit, StringComparison.OrdinalIgnoreCase)) alias = tn.Implicit;
                    sb.Append("UPDATE " + targetSql + (alias != null ? " AS " + Quote(alias) : "") + " SET ");
                    sb.Append(string.Join(", ", setCols.Select((c, i) => Quote(c) + " = " + values[i])));
                    if (limit != null)
                    {
                        sb.Append(" WHERE rowid IN (SELECT rowid FROM " + targetSql + (alias != null ? " AS " + Quote(alias) : "") + (where != null ? " WHERE " + where : "") + " LIMIT " + limit + ")");
                    }
                    else if (where != null) sb.Append(" WHERE " + where);
                }
                else
                {
                    sb.Append("UPDATE " + targetSql + " AS \"__tgt\" SET ");
                    sb.Append(string.Join(", ", setCols.Select((c, i) => Quote(c) + " = \"__j\".\"v" + i + "\"")));
                    sb.Append(" FROM (SELECT " + Quote(targetName) + ".rowid AS \"__rid\"");
                    for (int i = 0; i < values.Count; i++) sb.Append(", " + values[i] + " AS \"v" + i + "\"");
                    sb.Append(" FROM " + fromSql + (where != null ? " WHERE " + where : "") + (limit != null ? " LIMIT " + limit : "") + ") AS \"__j\" WHERE \"__tgt\".rowid = \"__j\".\"__rid\"");
                }
                return new DmlPlan { Sql = sb.ToString(), CurCmd = 0xC5 };
            }
            finally
            {
                _scope = saved;
            }
        }

        /// <summary>The FROM source an UPDATE/DELETE target names (alias or table), or null.</summary>
        private string TargetInFrom(TableReference target)
        {
            NamedTableReference nt = target as NamedTableReference;
            if (nt == null || nt.SchemaObject.DatabaseIdentifier != null) return null;
            string name = nt.SchemaObject.BaseIdentifier.Value;
            Source s = _scope.Sources.FirstOrDefault(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));
            if (s == null || s.Table == null) return null;
            return s.Name;
        }

        public DmlPlan Delete(DeleteSpecification del)
        {
            if (del.OutputClause != null || del.OutputIntoClause != null) throw NotSupported(del.OutputClause ?? (TSqlFragment)del.OutputIntoClause, "OUTPUT");
            Scope saved = _scope;
            _scope = new Scope { Parent = saved };
            try
            {
                string limit = del.TopRowFilter == null ? null : Expr(del.TopRowFilter.Expression);
                if (del.FromClause == null)
                {
                    string targetSql;
                    Source src;
                    TableName tn = DmlTarget(del.Target, out targetSql, out src);
                    _scope.Sources.Add(src);
                    string alias = !string.Equals(tn.Table, tn.Implicit, StringComparison.OrdinalIgnoreCase) ? " AS " + Quote(tn.Implicit) : "";
                    string where = del.WhereClause == null ? null : Where(del.WhereClause);
                    string sql = "DELETE FROM " + targetSql + alias;
                    if (limit != null) sql += " WHERE rowid IN (SELECT rowid FROM " + targetSql + alias + (where != null ? " WHERE " + where : "") + " LIMIT " + limit + ")";
                    else if (where != null) sql += " WHERE " + where;
                    return new DmlPlan { Sql = sql, CurCmd = 0xC4 };
                }
                string fromSql = string.Join(", ", del.FromClause.TableReferences.Select(t => TableRef(t)));
                string targetName = TargetInFrom(del.Target);
                string realTarget;
                if (targetName != null)
                {
                    Source found = _scope.Sources.First(x => string.Equals(x.Name, targetName, StringComparison.OrdinalIgnoreCase));
                    realTarget = ViewMode ? Quote(found.Table) : Quote(found.DbAlias) + "." + Quote(found.Table);
                }
                else
                {
                    Source src;
                    DmlTarget(del.Target, out realTarget, out src);
                    _scope.Sources.Insert(0, src);
                    fromSql = realTarget + " AS " + Quote(src.Name) + ", " + fromSql;
                    targetName = src.Name;
                }
                string w = del.WhereClause == null ? null : Where(del.WhereClause);
                string s2 = "DELETE FROM " + realTarget + " WHERE rowid IN (SELECT " + Quote(targetName) + ".rowid FROM " + fromSql + (w != null ? " WHERE " + w : "") + (limit != null ? " LIMIT " + limit : "") + ")";
                return new DmlPlan { Sql = s2, CurCmd = 0xC4 };
            }
            finally
            {
                _scope = saved;
            }
        }
    }
}
