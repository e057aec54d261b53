// Stand-in for SQL Server: tables, indexes and views. Identity columns are kept by triggers and
// the __identity table of each database; ALTER TABLE forms SQLite lacks rebuild the table.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn
{
    public sealed class ColumnSpec
    {
        public string Name;
        public SqlType Type;
        public bool NotNull;
        public string DefaultSql;
    }

    public sealed class TableSpec
    {
        public List<ColumnSpec> Columns = new List<ColumnSpec>();
        public List<string> Pk = new List<string>();
        public List<List<string>> Uniques = new List<List<string>>();
    }

    public sealed partial class Session
    {
        public List<ColumnInfo> TableColumns(string alias, string table)
        {
            List<ColumnInfo> list = new List<ColumnInfo>();
            foreach (object[] r in Db.Query("PRAGMA " + Translator.Quote(alias) + ".table_info(" + Translator.Quote(table) + ")"))
            {
                list.Add(new ColumnInfo
                {
                    Name = (string)r[1],
                    Type = SqlType.Parse(r[2] as string) ?? SqlType.NVarCharMax,
                    NotNull = System.Convert.ToInt64(r[3]) != 0,
                    Default = r[4] as string,
                    Pk = (int)System.Convert.ToInt64(r[5]),
                });
            }
            return list;
        }

        private static bool IsStringKind(SqlType t)
        {
            return t.IsString || t.Kind == TypeKind.Guid;
        }

        private void CreateTable(CreateTableStatement s, Frame f)
        {
            if (s.SelectStatement != null || s.AsNode || s.AsEdge || s.AsFileTable) throw Translator.NotSupported(s, "this CREATE TABLE form");
            Translator t = new Translator(this, f);
            TableName tn = t.ResolveTable(s.SchemaObjectName);
            if (tn.IsCatalog) throw new TsqlException(2714, "There is already an object named '" + tn.Implicit + "' in the database.");
            if (FmtOnly) return;
            CreateTableFromDefinition(tn.DbAlias, tn.Table, s.Definition, f, tn.IsTemp);
            if (tn.IsTemp && (f.IsProc || f.IsFunction)) f.TempTables.Add(tn.Table);
        }

        public void CreateTableFromDefinition(string alias, string table, TableDefinition def, Frame f, bool temp)
        {
            if (TableExists(alias, table)) throw new TsqlException(2714, "There is already an object named '" + table + "' in the database.");
            TableSpec spec = new TableSpec();
            List<string[]> constraints = new List<string[]>();
            List<IndexDefinition> indexes = new List<IndexDefinition>();
            foreach (ColumnDefinition cd in def.ColumnDefinitions)
            {
                ColumnSpec c = ColumnFromDefinition(cd, f, table, spec, constraints);
                if (cd.Index != null) indexes.Add(cd.Index);
                spec.Columns.Add(c);
            }
            foreach (ConstraintDefinition cons in def.TableConstraints) AddConstraint(spec, cons, table, constraints, f);
            foreach (IndexDefinition ix in def.Indexes) indexes.Add(ix);
            Run(() =>
            {
                bool own = Db.AutoCommit;
                if (own) Db.Exec("SAVEPOINT create_table");
                try
                {
                    CreateFromSpec(alias, table, spec, f);
                    foreach (string[] c in constraints) RecordConstraint(alias, c[0], table, c[1], c[2]);
                    if (own) Db.Exec("RELEASE create_table");
                }
                catch
                {
                    if (own) Db.Exec("ROLLBACK TO create_table; RELEASE create_table");
                    throw;
                }
            });
            foreach (IndexDefinition ix in indexes)
            {
                string name = ix.Name.Value;
                string cols = string.Join(", ", ix.Columns.Select(c => Translator.Quote(c.Column.MultiPartIdentifier.Identifiers.Last().Value) + (c.SortOrder == SortOrder.Descending ? " DESC" : "")));
                Run(() => Db.Exec("CREATE " + (ix.Unique ? "UNIQUE " : "") + "INDEX " + Translator.Quote(alias) + "." + Translator.Quote(table + "$" + name) + " ON " + Translator.Quote(table) + " (" + cols + ")"));
            }
        }

        private ColumnSpec ColumnFromDefinition(ColumnDefinition cd, Frame f, string table, TableSpec spec, List<string[]> constraints)
        {
            if (cd.ComputedColumnExpression != null) throw Translator.NotSupported(cd, "computed columns");
            ColumnSpec c = new ColumnSpec { Name = cd.ColumnIdentifier.Value, Type = SqlType.FromReference(cd.DataType) };
            if (cd.IdentityOptions != null)
            {
                c.Type = c.Type.Clone();
                c.Type.Identity = true;
                if (cd.IdentityOptions.IdentitySeed != null) c.Type.Seed = System.Convert.ToInt64(Eval(cd.IdentityOptions.IdentitySeed, f), CultureInfo.InvariantCulture);
                if (cd.IdentityOptions.IdentityIncrement != null) c.Type.Increment = System.Convert.ToInt64(Eval(cd.IdentityOptions.IdentityIncrement, f), CultureInfo.InvariantCulture);
            }
            foreach (ConstraintDefinition cons in cd.Constraints)
            {
                switch (cons)
                {
                    case NullableConstraintDefinition n: c.NotNull = !n.Nullable; break;
                    case UniqueConstraintDefinition u:
                        if (u.IsPrimaryKey)
                        {
                            spec.Pk = new List<string> { c.Name };
                            c.NotNull = true;
                            constraints.Add(new[] { u.ConstraintIdentifier != null ? u.ConstraintIdentifier.Value : "PK_" + table, "PK", c.Name });
                        }
                        else
                        {
                            spec.Uniques.Add(new List<string> { c.Name });
                            if (u.ConstraintIdentifier != null) constraints.Add(new[] { u.ConstraintIdentifier.Value, "UQ", c.Name });
                        }
                        break;
                    case DefaultConstraintDefinition d:
                        c.DefaultSql = DefaultSql(d.Expression, f);
                        if (d.ConstraintIdentifier != null) constraints.Add(new[] { d.ConstraintIdentifier.Value, "D", c.Name });
                        break;
                    case CheckConstraintDefinition ck:
                        if (ck.ConstraintIdentifier != null) constraints.Add(new[] { ck.ConstraintIdentifier.Value, "C", c.Name });
                        break;
                    case ForeignKeyConstraintDefinition fk:
                        if (fk.ConstraintIdentifier != null) constraints.Add(new[] { fk.ConstraintIdentifier.Value, "F", c.Name });
                        break;
                    default:
                        throw Translator.NotSupported(cons, "this column constraint");
                }
            }
            if (cd.DefaultConstraint != null)
            {
                c.DefaultSql = DefaultSql(cd.DefaultConstraint.Expression, f);
                if (cd.DefaultConstraint.ConstraintIdentifier != null) constraints.Add(new[] { cd.DefaultConstraint.ConstraintIdentifier.Value, "D", c.Name });
            }
            return c;
        }

        private void AddConstraint(TableSpec spec, ConstraintDefinition cons, string table, List<string[]> constraints, Frame f)
        {
            switch (cons)
            {
                case UniqueConstraintDefinition u:
                    {
                        List<string> cols = u.Columns.Select(c => c.Column.MultiPartIdentifier.Identifiers.Last().Value).ToList();
                        if (u.IsPrimaryKey)
                        {
                            spec.Pk = cols;
                            foreach (ColumnSpec c in spec.Columns) if (cols.Contains(c.Name, StringComparer.OrdinalIgnoreCase)) c.NotNull = true;
                            constraints.Add(new[] { u.ConstraintIdentifier != null ? u.ConstraintIdentifier.Value : "PK_" + table, "PK", string.Join(",", cols) });
                        }
                        else
                        {
                            spec.Uniques.Add(cols);
                            if (u.ConstraintIdentifier != null) constraints.Add(new[] { u.ConstraintIdentifier.Value, "UQ", string.Join(",", cols) });
                        }
                        break;
                    }
                case DefaultConstraintDefinition d:
                    {
                        ColumnSpec c = spec.Columns.FirstOrDefault(x => string.Equals(x.Name, d.Column.Value, StringComparison.OrdinalIgnoreCase));
                        if (c == null) throw new TsqlException(1752, "Column '" + d.Column.Value + "' in table '" + table + "' is invalid for creating a default constraint.");
                        c.DefaultSql = DefaultSql(d.Expression, f);
                        if (d.ConstraintIdentifier != null) constraints.Add(new[] { d.ConstraintIdentifier.Value, "D", c.Name });
                        break;
                    }
                case CheckConstraintDefinition ck:
                    if (ck.ConstraintIdentifier != null) constraints.Add(new[] { ck.ConstraintIdentifier.Value, "C", "" });
                    break;
                case ForeignKeyConstraintDefinition fk:
                    if (fk.ConstraintIdentifier != null) constraints.Add(new[] { fk.ConstraintIdentifier.Value, "F", string.Join(",", fk.Columns.Select(c => c.Value)) });
                    break;
                default:
                    throw Translator.NotSupported(cons, "this table constraint");
            }
        }

        private string DefaultSql(ScalarExpression e, Frame f)
        {
            Translator t = new Translator(this, new Frame { Database = f.Database });
            string sql = t.Expr(e);
            if (t.Params.Count > 0) throw Translator.NotSupported(e, "this default value");
            return "(" + sql + ")";
        }

        private bool TableExists(string alias, string table)
        {
            return Db.Scalar("SELECT 1 FROM " + Translator.Quote(alias) + ".sqlite_master WHERE type IN ('table','view') AND name = @n COLLATE NOCASE", "@n", table) != null;
        }

        private void CreateFromSpec(string alias, string table, TableSpec spec, Frame f)
        {
            StringBuilder sb = new StringBuilder("CREATE TABLE " + Translator.Quote(alias) + "." + Translator.Quote(table) + " (");
            bool first = true;
            ColumnSpec identity = null;
            foreach (ColumnSpec c in spec.Columns)
            {
                if (!first) sb.Append(", ");
                first = false;
                sb.Append(Translator.Quote(c.Name) + " " + c.Type);
                if (c.Type.Identity)
                {
                    if (identity != null) throw new TsqlException(2744, "Multiple identity columns specified for table '" + table + "'. Only one identity column per table is allowed.");
                    identity = c;
                }
                else if (c.NotNull) sb.Append(" NOT NULL");
                if (c.DefaultSql != null) sb.Append(" DEFAULT " + (c.DefaultSql.StartsWith("(") ? c.DefaultSql : "(" + c.DefaultSql + ")"));
                if (IsStringKind(c.Type)) sb.Append(" COLLATE NOCASE");
            }
            if (spec.Pk.Count > 0) sb.Append(", PRIMARY KEY (" + string.Join(", ", spec.Pk.Select(Translator.Quote)) + ")");
            foreach (List<string> u in spec.Uniques) sb.Append(", UNIQUE (" + string.Join(", ", u.Select(Translator.Quote)) + ")");
            sb.Append(")");
            Db.Exec(sb.ToString());
            if (identity != null) CreateIdentity(alias, table, identity.Name, identity.Type.Seed, identity.Type.Increment, true);
        }

        private void CreateIdentity(string alias, string table, string col, long seed, long inc, bool reset)
        {
            string a = Translator.Quote(alias);
            bool temp = alias == "temp";
            if (reset) Db.Exec("INSERT OR REPLACE INTO " + a + ".__identity (tbl, col, seed, inc, cur) VALUES (@t, @c, @s, @i, NULL)", "@t", table, "@c", col, "@s", seed, "@i", inc);
            string tq = Translator.Quote(table), cq = Translator.Quote(col), tl = Translator.Literal(table);
            string prefix = temp ? "CREATE TEMP TRIGGER " : "CREATE TRIGGER " + a + ".";
            Db.Exec(prefix + Translator.Quote("__idn_" + table) + " AFTER INSERT ON " + tq + " FOR EACH ROW WHEN NEW." + cq + " IS NULL BEGIN "
                + "UPDATE __identity SET cur = CASE WHEN cur IS NULL THEN seed ELSE cur + inc END WHERE tbl = " + tl + "; "
                + "UPDATE " + tq + " SET " + cq + " = (SELECT cur FROM __identity WHERE tbl = " + tl + ") WHERE rowid = NEW.rowid; END");
            Db.Exec(prefix + Translator.Quote("__idv_" + table) + " AFTER INSERT ON " + tq + " FOR EACH ROW WHEN NEW." + cq + " IS NOT NULL BEGIN "
                + "UPDATE __identity SET cur = CASE WHEN cur IS NULL OR (inc > 0 AND NEW." + cq + " > cur) OR (inc < 0 AND NEW." + cq + " < cur) THEN NEW." + cq + " ELSE cur END WHERE tbl = " + tl + "; END");
        }

        private void RecordConstraint(string alias, string name, string table, string type, string col)
        {
            if (alias == "temp") return;
            Db.Exec("INSERT OR REPLACE INTO " + Translator.Quote(alias) + ".__constraints (name, tbl, type, col) VALUES (@n, @t, @y, @c)", "@n", name, "@t", table, "@y", type, "@c", col);
        }

        /// <summary>The table's definition read back from SQLite.</summary>
        private TableSpec ReadSpec(string alias, string table)
        {
            TableSpec spec = new TableSpec();
            List<ColumnInfo> cols = TableColumns(alias, table);
            foreach (ColumnInfo c in cols) spec.Columns.Add(new ColumnSpec { Name = c.Name, Type = c.Type, NotNull = c.NotNull, DefaultSql = c.Default });
            spec.Pk = cols.Where(c => c.Pk > 0).OrderBy(c => c.Pk).Select(c => c.Name).ToList();
            foreach (object[] ix in Db.Query("PRAGMA " + Translator.Quote(alias) + ".index_list(" + Translator.Quote(table) + ")"))
            {
                if ((ix[3] as string) != "u") continue;
                List<string> ucols = Db.Query("PRAGMA " + Translator.Quote(alias) + ".index_info(" + Translator.Quote((string)ix[1]) + ")").Select(r => (string)r[2]).ToList();
                spec.Uniques.Add(ucols);
            }
            return spec;
        }

        /// <summary>Makes the table anew from a changed definition, keeping rows, indexes and identity.</summary>
        private void Rebuild(string alias, string table, Action<TableSpec> change)
        {
            string a = Translator.Quote(alias);
            TableSpec spec = ReadSpec(alias, table);
            if (spec.Columns.Count == 0) throw new TsqlException(4902, "Cannot find the object \"" + table + "\" because it does not exist or you do not have permissions.");
            List<string> oldCols = spec.Columns.Select(c => c.Name).ToList();
            object identityCur = Db.Scalar("SELECT cur FROM " + a + ".__identity WHERE tbl = @t", "@t", table);
            change(spec);
            List<string> copy = spec.Columns.Select(c => c.Name).Where(n => oldCols.Contains(n, StringComparer.OrdinalIgnoreCase)).ToList();
            List<string> indexSql = Db.Query("SELECT sql FROM " + a + ".sqlite_master WHERE type = 'index' AND tbl_name = @t COLLATE NOCASE AND sql IS NOT NULL", "@t", table).Select(r => (string)r[0]).ToList();
            Run(() =>
            {
                bool own = Db.AutoCommit;
                Db.Exec("SAVEPOINT rebuild");
                try
                {
                    Db.Exec("PRAGMA legacy_alter_table = ON");
                    string tmp = "__rebuild_" + table;
                    CreateFromSpec(alias, tmp, spec, null);
                    Db.Exec("DROP TRIGGER IF EXISTS " + a + "." + Translator.Quote("__idn_" + tmp));
                    Db.Exec("DROP TRIGGER IF EXISTS " + a + "." + Translator.Quote("__idv_" + tmp));
                    Db.Exec("DELETE FROM " + a + ".__identity WHERE tbl = @t", "@t", tmp);
                    string cl = string.Join(", ", copy.Select(Translator.Quote));
                    if (copy.Count > 0) Db.Exec("INSERT INTO " + a + "." + Translator.Quote(tmp) + " (" + cl + ") SELECT " + cl + " FROM " + a + "." + Translator.Quote(table));
                    Db.Exec("DROP TABLE " + a + "." + Translator.Quote(table));
                    Db.Exec("ALTER TABLE " + a + "." + Translator.Quote(tmp) + " RENAME TO " + Translator.Quote(table));
                    foreach (string ix in indexSql)
                    {
                        string sql = Regex.Replace(ix, @"^CREATE\s+(UNIQUE\s+)?INDEX\s+", m => m.Value + a + ".", RegexOptions.IgnoreCase);
                        try { Db.Exec(sql); } catch (SqliteFailure) { }
                    }
                    ColumnSpec id = spec.Columns.FirstOrDefault(c => c.Type.Identity);
                    if (id != null)
                    {
                        bool had = identityCur != null || Db.Scalar("SELECT 1 FROM " + a + ".__identity WHERE tbl = @t", "@t", table) != null;
                        CreateIdentity(alias, table, id.Name, id.Type.Seed, id.Type.Increment, !had);
                        if (!oldCols.Contains(id.Name, StringComparer.OrdinalIgnoreCase))
                        {
                            // a new identity column numbers the existing rows
                            foreach (object[] r in Db.Query("SELECT rowid FROM " + a + "." + Translator.Quote(table) + " ORDER BY rowid"))
                            {
                                Db.Exec("UPDATE " + a + ".__identity SET cur = CASE WHEN cur IS NULL THEN seed ELSE cur + inc END WHERE tbl = @t", "@t", table);
                                Db.Exec("UPDATE " + a + "." + Translator.Quote(table) + " SET " + Translator.Quote(id.Name) + " = (SELECT cur FROM " + a + ".__identity WHERE tbl = @t) WHERE rowid = @r", "@t", table, "@r", r[0]);
                            }
                        }
                    }
                    else
                    {
                        Db.Exec("DELETE FROM " + a + ".__identity WHERE tbl = @t", "@t", table);
                    }
                    Db.Exec("RELEASE rebuild");
                }
                catch
                {
                    Db.Exec("ROLLBACK TO rebuild; RELEASE rebuild");
                    throw;
                }
                finally
                {
                    Db.Exec("PRAGMA legacy_alter_table = OFF");
                }
            });
        }

        private void AlterAdd(AlterTableAddTableElementStatement s, Frame f)
        {
            Translator t = new Translator(this, f);
            TableName tn = t.ResolveTable(s.SchemaObjectName);
            if (FmtOnly) return;
            List<ColumnInfo> existing = TableColumns(tn.DbAlias, tn.Table);
            if (existing.Count == 0) throw new TsqlException(4902, "Cannot find the object \"" + tn.Implicit + "\" because it does not exist or you do not have permissions.");
            List<string[]> constraints = new List<string[]>();
            foreach (ColumnDefinition cd in s.Definition.ColumnDefinitions)
            {
                if (existing.Any(c => string.Equals(c.Name, cd.ColumnIdentifier.Value, StringComparison.OrdinalIgnoreCase)))
                    throw new TsqlException(2705, "Column names in each table must be unique. Column name '" + cd.ColumnIdentifier.Value + "' in table '" + tn.Implicit + "' is specified more than once.");
                TableSpec dummy = new TableSpec();
                ColumnSpec c = ColumnFromDefinition(cd, f, tn.Table, dummy, constraints);
                bool simpleDefault = c.DefaultSql == null || Regex.IsMatch(c.DefaultSql, @"^\(\s*(-?[0-9.]+|'([^']|'')*'|NULL)\s*\)$", RegexOptions.IgnoreCase);
                if (!c.Type.Identity && dummy.Pk.Count == 0 && dummy.Uniques.Count == 0 && simpleDefault && (!c.NotNull || c.DefaultSql != null))
                {
                    string sql = "ALTER TABLE " + Translator.Quote(tn.DbAlias) + "." + Translator.Quote(tn.Table) + " ADD COLUMN " + Translator.Quote(c.Name) + " " + c.Type
                        + (c.NotNull ? " NOT NULL" : "") + (c.DefaultSql != null ? " DEFAULT " + c.DefaultSql.Substring(1, c.DefaultSql.Length - 2) : "") + (IsStringKind(c.Type) ? " COLLATE NOCASE" : "");
                    Run(() => Db.Exec(sql));
                }
                else
                {
                    if (c.NotNull && c.DefaultSql == null && !c.Type.Identity && System.Convert.ToInt64(Db.Scalar("SELECT count(*) FROM " + tn.Sql)) > 0)
                    {
                        throw new TsqlException(4901, "ALTER TABLE only allows columns to be added that can contain nulls, or have a DEFAULT definition specified, or the column being added is an identity or timestamp column, or alternatively if none of the previous conditions are satisfied the table must be empty to allow addition of this column. Column '" + c.Name + "' cannot be added to non-empty table '" + tn.Implicit + "' because it does not satisfy these conditions.");
                    }
                    Rebuild(tn.DbAlias, tn.Table, spec =>
                    {
                        spec.Columns.Add(c);
                        if (dummy.Pk.Count > 0) spec.Pk = dummy.Pk;
                        spec.Uniques.AddRange(dummy.Uniques);
                    });
                    if (c.DefaultSql != null && c.NotNull)
                    {
                        Run(() => Db.Exec("UPDATE " + tn.Sql + " SET " + Translator.Quote(c.Name) + " = " + c.DefaultSql + " WHERE " + Translator.Quote(c.Name) + " IS NULL"));
                    }
                }
            }
            foreach (ConstraintDefinition cons in s.Definition.TableConstraints)
            {
                if (cons is UniqueConstraintDefinition u && !u.IsPrimaryKey)
                {
                    string name = u.ConstraintIdentifier != null ? u.ConstraintIdentifier.Value : "UQ_" + tn.Table + "_" + (++_tempCounter);
                    string cols = string.Join(", ", u.Columns.Select(c => Translator.Quote(c.Column.MultiPartIdentifier.Identifiers.Last().Value)));
                    Run(() => Db.Exec("CREATE UNIQUE INDEX " + Translator.Quote(tn.DbAlias) + "." + Translator.Quote(tn.Table + "$" + name) + " ON " + Translator.Quote(tn.Table) + " (" + cols + ")"));
                    constraints.Add(new[] { name, "UQ", string.Join(",", u.Columns.Select(c => c.Column.MultiPartIdentifier.Identifiers.Last().Value)) });
                    continue;
                }
                if (cons is CheckConstraintDefinition || cons is ForeignKeyConstraintDefinition)
                {
                    TableSpec dummy = new TableSpec();
                    AddConstraint(dummy, cons, tn.Table, constraints, f);
                    continue;
                }
                if (cons is UniqueConstraintDefinition pk && TableColumns(tn.DbAlias, tn.Table).Any(c => c.Pk > 0))
                {
                    throw new TsqlException(1779, "Table '" + tn.Implicit + "' already has a primary key defined on it.");
                }
                Rebuild(tn.DbAlias, tn.Table, spec => AddConstraint(spec, cons, tn.Table, constraints, f));
            }
            Run(() => { foreach (string[] c in constraints) RecordConstraint(tn.DbAlias, c[0], tn.Table, c[1], c[2]); });
        }

        private void AlterColumn(AlterTableAlterColumnStatement s, Frame f)
        {
            if (s.DataType == null) throw Translator.NotSupported(s, "this ALTER COLUMN form");
            Translator t = new Translator(this, f);
            TableName tn = t.ResolveTable(s.SchemaObjectName);
            if (FmtOnly) return;
            string col = s.ColumnIdentifier.Value;
            SqlType type = SqlType.FromReference(s.DataType);
            bool? notNull = null;
            if (s.AlterTableAlterColumnOption == AlterTableAlterColumnOption.NotNull) notNull = true;
            else if (s.AlterTableAlterColumnOption == AlterTableAlterColumnOption.Null) notNull = false;
            if (!TableColumns(tn.DbAlias, tn.Table).Any(c => string.Equals(c.Name, col, StringComparison.OrdinalIgnoreCase)))
                throw new TsqlException(4924, "ALTER TABLE ALTER COLUMN failed because column '" + col + "' does not exist in table '" + tn.Implicit + "'.");
            if (notNull == true && System.Convert.ToInt64(Db.Scalar("SELECT count(*) FROM " + tn.Sql + " WHERE " + Translator.Quote(col) + " IS NULL")) > 0)
                throw new TsqlException(515, "Cannot insert the value NULL into column '" + col + "', table '" + tn.Implicit + "'; column does not allow nulls. UPDATE fails.");
            Rebuild(tn.DbAlias, tn.Table, spec =>
            {
                foreach (ColumnSpec c in spec.Columns)
                {
                    if (!string.Equals(c.Name, col, StringComparison.OrdinalIgnoreCase)) continue;
                    bool id = c.Type.Identity;
                    long seed = c.Type.Seed, inc = c.Type.Increment;
                    c.Type = type.Clone();
                    c.Type.Identity = id;
                    c.Type.Seed = seed;
                    c.Type.Increment = inc;
                    c.NotNull = notNull ?? false;
                }
            });
        }

        private void DropTables(DropTableStatement s, Frame f)
        {
            Translator t = new Translator(this, f);
            foreach (SchemaObjectName n in s.Objects)
            {
                TableName tn = t.ResolveTable(n);
                if (tn.IsCatalog) throw new TsqlException(3701, "Cannot drop the table '" + tn.Implicit + "', because it does not exist or you do not have permission.");
                if (FmtOnly) continue;
                if (Db.Scalar("SELECT 1 FROM " + Translator.Quote(tn.DbAlias) + ".sqlite_master WHERE type = 'table' AND name = @n COLLATE NOCASE", "@n", tn.Table) == null)
                {
                    if (s.IsIfExists) continue;
                    throw new TsqlException(3701, "Cannot drop the table '" + tn.Implicit + "', because it does not exist or you do not have permission.");
                }
                DropTable(tn.DbAlias, tn.Table);
            }
        }

        public void DropTable(string alias, string table)
        {
            string a = Translator.Quote(alias);
            Run(() =>
            {
                Db.Exec("DROP TABLE " + a + "." + Translator.Quote(table));
                Db.Exec("DELETE FROM " + a + ".__identity WHERE tbl = @t", "@t", table);
                if (alias != "temp") Db.Exec("DELETE FROM " + a + ".__constraints WHERE tbl = @t", "@t", table);
            });
        }

        private void CreateIndex(CreateIndexStatement s, Frame f)
        {
            if (s.FilterPredicate != null) throw Translator.NotSupported(s, "filtered indexes");
            Translator t = new Translator(this, f);
            TableName tn = t.ResolveTable(s.OnName);
            if (FmtOnly) return;
            string cols = string.Join(", ", s.Columns.Select(c => Translator.Quote(c.Column.MultiPartIdentifier.Identifiers.Last().Value) + (c.SortOrder == SortOrder.Descending ? " DESC" : "")));
            string sql = "CREATE " + (s.Unique ? "UNIQUE " : "") + "INDEX " + Translator.Quote(tn.DbAlias) + "." + Translator.Quote(tn.Table + "$" + s.Name.Value) + " ON " + Translator.Quote(tn.Table) + " (" + cols + ")";
            Run(() => Db.Exec(sql));
        }

        private void DropIndex(DropIndexStatement s, Frame f)
        {
            Translator t = new Translator(this, f);
            foreach (DropIndexClauseBase c in s.DropIndexClauses)
            {
                TableName tn;
                string index;
                if (c is DropIndexClause dc)
                {
                    tn = t.ResolveTable(dc.Object);
                    index = dc.Index.Value;
                }
                else if (c is BackwardsCompatibleDropIndexClause bc)
                {
                    ChildObjectName co = bc.Index;
                    // table.index or schema.table.index
                    tn = new Translator(this, f).ResolveTableParts(co);
                    index = co.ChildIdentifier != null ? co.ChildIdentifier.Value : co.BaseIdentifier.Value;
                }
                else throw Translator.NotSupported(c, "this DROP INDEX");
                if (FmtOnly) continue;
                string name = tn.Table + "$" + index;
                if (Db.Scalar("SELECT 1 FROM " + Translator.Quote(tn.DbAlias) + ".sqlite_master WHERE type='index' AND name = @n COLLATE NOCASE", "@n", name) == null)
                {
                    if (s.IsIfExists) continue;
                    throw new TsqlException(3701, "Cannot drop the index '" + tn.Implicit + "." + index + "', because it does not exist or you do not have permission.");
                }
                Run(() => Db.Exec("DROP INDEX " + Translator.Quote(tn.DbAlias) + "." + Translator.Quote(name)));
            }
        }

        private void CreateView(ViewStatementBody s, SchemaObjectName name, Frame f)
        {
            if (s.WithCheckOption || s.IsMaterialized) throw Translator.NotSupported(s, "WITH CHECK OPTION / materialized views");
            Translator rt = new Translator(this, f);
            TableName tn = rt.ResolveTable(name);
            if (tn.IsTemp || tn.IsCatalog) throw new TsqlException(4103, "\"" + tn.Implicit + "\": Temporary views are not allowed.");
            if (FmtOnly) return;
            Frame vf = new Frame { Database = tn.DbName };
            Translator t = new Translator(this, vf) { ViewMode = true };
            string sql = t.SelectStatementSql(s.SelectStatement);
            if (t.Params.Count > 0) throw Translator.NotSupported(s, "variables in a view");
            string a = Translator.Quote(tn.DbAlias);
            bool exists = Db.Scalar("SELECT 1 FROM " + a + ".__modules WHERE type = 'V' AND name = @n", "@n", tn.Table) != null;
            if (exists) throw new TsqlException(2714, "There is already an object named '" + tn.Implicit + "' in the database.");
            Run(() =>
            {
                // A SQLite view can't read another file, so such a view is kept in __modules only.
                if (!t.OtherDatabase) Db.Exec("CREATE VIEW " + a + "." + Translator.Quote(tn.Table) + (s.Columns.Count > 0 ? " (" + string.Join(", ", s.Columns.Select(c => Translator.Quote(c.Value))) + ")" : "") + " AS " + sql);
                Db.Exec("INSERT OR REPLACE INTO " + a + ".__modules (name, type, definition, crdate) VALUES (@n, 'V', @d, @c)", "@n", tn.Table, "@d", Translator.Text(s), "@c", SqlType.FormatDate(DateTime.Now));
            });
        }

        /// <summary>
        /// A view over another database's tables, read in this session through a temp view of its
        /// definition with every name qualified; null for any other object.
        /// </summary>
        public TableName OtherDatabaseView(TableName tn)
        {
            string a = Translator.Quote(tn.DbAlias);
            object def = Db.Scalar("SELECT definition FROM " + a + ".__modules WHERE type = 'V' AND name = @n AND NOT EXISTS (SELECT 1 FROM " + a + ".sqlite_master WHERE type = 'view' AND name = @n COLLATE NOCASE)", "@n", tn.Table);
            if (def == null) return null;
            ViewStatementBody v = (ViewStatementBody)Server.ParseModule((string)def);
            string sql = new Translator(this, new Frame { Database = tn.DbName }).SelectStatementSql(v.SelectStatement);
            string temp = "view$" + tn.DbName + "$" + tn.Table;
            Db.Exec("DROP VIEW IF EXISTS temp." + Translator.Quote(temp));
            Db.Exec("CREATE TEMP VIEW " + Translator.Quote(temp) + (v.Columns.Count > 0 ? " (" + string.Join(", ", v.Columns.Select(c => Translator.Quote(c.Value))) + ")" : "") + " AS " + sql);
            return new TableName { DbName = tn.DbName, DbAlias = "temp", Table = temp, Implicit = tn.Implicit };
        }

        private void DropViews(DropViewStatement s, Frame f)
        {
            Translator t = new Translator(this, f);
            foreach (SchemaObjectName n in s.Objects)
            {
                TableName tn = t.ResolveTable(n);
                if (FmtOnly) continue;
                string a = Translator.Quote(tn.DbAlias);
                if (Db.Scalar("SELECT 1 FROM " + a + ".__modules WHERE type = 'V' AND name = @n", "@n", tn.Table) == null)
                {
                    if (s.IsIfExists) continue;
                    throw new TsqlException(3701, "Cannot drop the view '" + tn.Implicit + "', because it does not exist or you do not have permission.");
                }
                Run(() =>
                {
                    Db.Exec("DROP VIEW IF EXISTS " + a + "." + Translator.Quote(tn.Table));
                    Db.Exec("DELETE FROM " + a + ".__modules WHERE name = @n AND type = 'V'", "@n", tn.Table);
                });
            }
        }

        private void SelectInto(SelectStatement s, Frame f)
        {
            Translator t = new Translator(this, f);
            TableName tn = t.ResolveTable(s.Into);
            if (tn.IsCatalog) throw new TsqlException(2714, "There is already an object named '" + tn.Implicit + "' in the database.");
            if (TableExists(tn.DbAlias, tn.Table)) throw new TsqlException(2714, "There is already an object named '" + tn.Implicit + "' in the database.");
            if (FmtOnly) return;
            string sql = t.SelectStatementSql(s);
            ResultSet rs = RunQuery(sql, t, FmtOnly, false);
            // identity survives when a column is copied straight from its table
            List<bool> identity = new List<bool>();
            Run(() =>
            {
                using (Stmt st = Db.Prepare(sql))
                {
                    for (int i = 0; i < st.ColumnCount; i++)
                    {
                        SqlType d = SqlType.Parse(st.DeclType(i));
                        identity.Add(d != null && d.Identity && st.OriginName(i) != null);
                    }
                }
            });
            TableSpec spec = new TableSpec();
            bool hasId = false;
            HashSet<string> names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < rs.Columns.Count; i++)
            {
                ResultColumn c = rs.Columns[i];
                if (string.IsNullOrEmpty(c.Name)) throw new TsqlException(1038, "An object or column name is missing or empty. For SELECT INTO statements, verify each column has a name.");
                if (!names.Add(c.Name)) throw new TsqlException(2705, "Column names in each table must be unique. Column name '" + c.Name + "' in table '" + tn.Implicit + "' is specified more than once.");
                SqlType type = c.Type.WithoutIdentity();
                if (identity[i] && !hasId)
                {
                    SqlType d = SqlType.Parse(DeclOf(sql, t, i));
                    type = d ?? type;
                    hasId = true;
                }
                spec.Columns.Add(new ColumnSpec { Name = c.Name, Type = type });
            }
            Run(() =>
            {
                CreateFromSpec(tn.DbAlias, tn.Table, spec, f);
                if (rs.Rows.Count > 0)
                {
                    string ins = "INSERT INTO " + tn.Sql + " (" + string.Join(", ", spec.Columns.Select(c => Translator.Quote(c.Name))) + ") VALUES (" + string.Join(", ", spec.Columns.Select((c, i) => "@v" + i)) + ")";
                    using (Stmt st = Db.Prepare(ins))
                    {
                        foreach (object[] row in rs.Rows)
                        {
                            st.Reset();
                            for (int i = 0; i < row.Length; i++) st.BindIfPresent("@v" + i, row[i]);
                            while (st.Step()) { }
                        }
                    }
                }
            });
            if (tn.IsTemp && (f.IsProc || f.IsFunction)) f.TempTables.Add(tn.Table);
            RowCount = rs.Rows.Count;
            if (_client != null) _client.SendDone(0xC3, rs.Rows.Count, f.InProc);
        }

        private string DeclOf(string sql, Translator t, int i)
        {
            using (Stmt st = Db.Prepare(sql)) return st.DeclType(i);
        }

        public void DropFrameTemps(Frame f)
        {
            foreach (string t in f.TempTables)
            {
                if (Db.Scalar("SELECT 1 FROM temp.sqlite_master WHERE type = 'table' AND name = @n", "@n", t) != null)
                {
                    try { DropTable("temp", t); } catch (TsqlException) { }
                }
            }
            f.TempTables.Clear();
        }
    }

    public sealed partial class Translator
    {
        /// <summary>table.index / schema.table.index of the old DROP INDEX form.</summary>
        public TableName ResolveTableParts(ChildObjectName co)
        {
            SchemaObjectName so = new SchemaObjectName();
            List<Identifier> ids = co.Identifiers.ToList();
            ids.RemoveAt(ids.Count - 1);
            foreach (Identifier i in ids) so.Identifiers.Add(i);
            return ResolveTable(so);
        }
    }
}
