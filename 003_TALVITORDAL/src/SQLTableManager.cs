/*
 * Builds T-SQL schema-change scripts as strings for a caller to run. Each method wraps its
 * statements in one EXEC sp_executesql N'...' literal and returns it without touching a database.
 * Table creation and column addition name each default constraint DK_<table>_<column>, and
 * DropColumn looks for exactly that name so it can remove the default before the column. Primary
 * keys are named PK_<table>, indexes PK_<table>_<first column> and foreign keys
 * FC_<foreign>_<primary>. The index and foreign key builders drop an existing object of the same
 * name first, so their scripts can be run again.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using TALVITOR.Utility;
using TALVITOR.DBUtility;
using TALVITOR.Entity;

namespace TALVITOR.DAL
{
    public class SQLTableManager
    {
        /// <summary>
        /// Emits CREATE TABLE, then an ALTER TABLE for the primary key, then one ALTER TABLE adding
        /// all default constraints, all in one batch. A null pkcols throws NullReferenceException
        /// at the Length check, and an empty one yields a table with no key.
        /// </summary>
        public string CreateTable(string tablename, SQLTableColumn[] columns, string[] pkcols)
        {
            StringBuilder query = new StringBuilder();
            StringBuilder constraint;
            bool hasColumns;
            bool hasConstraints;
            bool hasKeys;

            query.Append("EXEC sp_executesql N'");
            query.Append("CREATE TABLE " + tablename + " (");
            // Defaults are gathered in a separate builder because they can only be added once the
            // table exists. It is appended only if at least one default was found.
            constraint = new StringBuilder();
            constraint.Append(" ALTER TABLE " + tablename + " ADD ");
            hasColumns = false;
            hasConstraints = false;
            foreach (SQLTableColumn c in columns)
            {
                if (hasColumns) query.Append(", ");
                hasColumns = true;
                query.Append("[" + c.colname + "] " + c.datatype);
                // Size and scale become a length suffix: size 10 with scale 2 gives (10,2), size
                // 50 with scale 0 gives (50), and size 0 adds nothing, so scale is then ignored.
                if (c.size > 0)
                {
                    query.Append("(" + c.size);
                    if (c.scale > 0) query.Append("," + c.scale);
                    query.Append(")");
                }
                if (!c.allownull)
                {
                    query.Append(" NOT NULL");
                }
                else
                {
                    query.Append(" NULL");
                }
                // An identity column never gets a default constraint, even if defaultvalue is set.
                // An empty defaultvalue is treated the same as null.
                if (c.identity)
                {
                    query.Append(" IDENTITY (1, 1)");
                }
                else if (c.defaultvalue != null)
                {
                    if (c.defaultvalue.Length > 0)
                    {
                        if (hasConstraints) constraint.Append(", ");
                        hasConstraints = true;
                        // Quotes in the default are doubled because the whole script sits inside
                        // the N'...' literal, so a default of 'x' is written as ''x''.
                        constraint.Append("CONSTRAINT [DK_" + tablename + "_" + c.colname + "] DEFAULT " + c.defaultvalue.Replace("'", "''") + " FOR [" + c.colname + "]");
                    }
                }
            }
            query.Append(")");

            if (pkcols.Length > 0)
            {
                query.Append(" ALTER TABLE " + tablename + " ADD CONSTRAINT [PK_" + tablename + "] PRIMARY KEY (");
                hasKeys = false;
                foreach (string pk in pkcols)
                {
                    if (hasKeys) query.Append(", ");
                    hasKeys = true;
                    query.Append("[" + pk + "]");
                }
                query.Append(")");
            }
            if (hasConstraints)
            {
                query.Append(constraint.ToString());
                query.Append(";");
            }
            query.Append("'");

            return query.ToString();
        }
        public string DropTable(string tablename)
        {
            StringBuilder query;

            query = new StringBuilder();
            query.Append("EXEC sp_executesql N'");
            query.Append("DROP TABLE ");
            query.Append(tablename);
            query.Append("';");

            return query.ToString();
        }

        /// <summary>
        /// Builds one ALTER TABLE ADD that lists every column, followed by a second ALTER TABLE for
        /// the defaults. Unlike CreateTable, it writes no NULL, NOT NULL or IDENTITY clause.
        /// </summary>
        public string AddColumns(string tablename, SQLTableColumn[] columns) 
        {
            StringBuilder query, constraint;
            bool hasConstraints, hasColumns;
            SQLTableColumn col;
            int i;

            query = new StringBuilder();
            query.Append("EXEC sp_executesql N'");
            query.Append("ALTER TABLE " + tablename + " ADD ");
            constraint = new StringBuilder();
            constraint.Append(" ALTER TABLE " + tablename + " ADD ");
            hasConstraints = false;
            hasColumns = false;

            for (i = 0; i < columns.Length; i++)
            {
                col = columns[i];
                if (hasColumns) query.Append(", ");
                hasColumns = true;
                query.Append("[" + col.colname + "] ");
                query.Append(col.datatype);
                if (col.size > 0)
                {
                    query.Append("(" + col.size);
                    if (col.scale > 0)
                    {
                        query.Append("," + col.scale);
                    }
                    query.Append(")");
                }
                if (col.defaultvalue != null && col.defaultvalue.Length > 0) 
                {
                    if (hasConstraints) constraint.Append(", ");
                    constraint.Append("CONSTRAINT [DK_" + tablename + "_" + col.colname + "] DEFAULT " + col.defaultvalue.Replace("'","''") + " FOR [" + col.colname + "]");
                    hasConstraints = true;
                }
            }
            // The semicolon ends the column statement so that the default-constraint statement can
            // follow in the same batch.
            query.Append(";");
            if (hasConstraints)
            {
                query.Append(constraint.ToString());
                query.Append(";");
            }
            query.Append("'");

            return query.ToString();
        }

        /// <summary>
        /// Changes the type, length and nullability of one column. Any default constraint on it is
        /// left as it is.
        /// </summary>
        public string AlterColumn(string tablename, SQLTableColumn col)
        {
            StringBuilder query = new StringBuilder();

            query.Append("EXEC sp_executesql N'");
            query.Append("ALTER TABLE " + tablename + " ALTER COLUMN [");
            query.Append(col.colname + "] ");
            query.Append(col.datatype);
            if (col.size > 0)
            {
                query.Append("(" + col.size.ToString());
                if (col.scale > 0)
                {
                    query.Append("," + col.scale.ToString());
                }
                query.Append(")");
            }
            if (!col.allownull)
            {
                query.Append(" NOT NULL");
            }
            else
            {
                query.Append(" NULL");
            }
            query.Append("'");

            return query.ToString();
        }

        /// <summary>
        /// SQL Server will not drop a column while a default constraint is bound to it. So the DK_
        /// default made by CreateTable or AddColumns is dropped first, but only when sysobjects
        /// lists it with type D. A default under any other name is not found by this check.
        /// </summary>
        public string DropColumn(string tablename, string colname)
        {
            StringBuilder query = new StringBuilder();
            string sidx = "";

            sidx = "DK_" + tablename + "_" + colname;
            query.Append("EXEC sp_executesql N'");
            // ''D'' and the quoted name are the doubled-quote forms of 'D' and the name inside the
            // outer literal.
            query.Append("IF EXISTS (SELECT * FROM sysobjects WHERE name = ''" + sidx + "'' AND xtype = ''D'') ");
            query.Append("ALTER TABLE " + tablename + " DROP CONSTRAINT [" + sidx + "] ");
            query.Append("ALTER TABLE " + tablename + " DROP COLUMN [");
            query.Append(colname);
            query.Append("]");
            query.Append("'");

            return query.ToString();
        }

        /// <summary>
        /// The index name comes from the first column, so table Orders with columns CustId and Date
        /// gives PK_Orders_CustId. An empty pkcols throws IndexOutOfRangeException at pkcols[0].
        /// </summary>
        public string CreateIndex(string tablename, string[] pkcols)
        {
            StringBuilder query = new StringBuilder();
            string sidx = "";
            int i;

            sidx = "PK_" + tablename + "_" + pkcols[0];
            query.Append("EXEC sp_executesql N'");
            // Dropping an index of the same name first lets the call be repeated to rebuild the
            // index with a new column list.
            query.Append("IF EXISTS (SELECT * FROM sysindexes WHERE name = ''" + sidx + "'') DROP INDEX [" + tablename + "].[" + sidx + "] ");
            query.Append("CREATE INDEX [" + sidx + "] ON [" + tablename + "] (");
            for (i = 0; i < pkcols.Length; i++)
            {
                if (i > 0) query.Append(", ");
                query.Append(pkcols[i]);
            }
            query.Append(")");
            query.Append("'");

            return query.ToString();
        }

        /// <summary>
        /// The constraint name depends only on the two table names, so a second key between the
        /// same pair of tables replaces the first. Each flag adds its cascade rule on its own, and
        /// both can be set together.
        /// </summary>
        public string CreateForeignKey(string foreign_table, string primary_table, string foreign_field, string primary_field, bool SyncUpdate, bool SyncDelete)
        {
            StringBuilder query = new StringBuilder();
            string sidx = "";

            sidx = "FC_" + foreign_table + "_" + primary_table;
            query.Append("EXEC sp_executesql N'");
            query.Append("IF EXISTS (SELECT * FROM sysobjects WHERE name = ''" + sidx + "'' AND xtype = ''F'') ");
            query.Append("ALTER TABLE " + foreign_table + " DROP CONSTRAINT [" + sidx + "] ");
            query.Append("ALTER TABLE " + foreign_table + " ADD CONSTRAINT [" + sidx + "]");
            query.Append(" FOREIGN KEY (");
            query.Append(foreign_field);
            query.Append(") REFERENCES ");
            query.Append(primary_table);
            query.Append(" (");
            query.Append(primary_field);
            query.Append(")");
            if (SyncUpdate)
            {
                query.Append(" ON UPDATE CASCADE");
            }
            if (SyncDelete)
            {
                query.Append(" ON DELETE CASCADE");
            }
            query.Append("'");

            return query.ToString();
        }
    }
}
