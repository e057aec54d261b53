/*
 * Reads print templates and records print logs in a database through BaseData's ExecuteTable,
 * ExecuteScalar and ExecuteNonQuery helpers, building SQL text by concatenation with SqlText
 * doubling single quotes. LoadExpressPrintModule fills the instance fields with one template's
 * page size, margins and item rows, and the read-only properties expose those fields, which hold
 * their default values until a load succeeds. The other methods query template names and flags,
 * add and remove rows in printlist and printslist, and read print counts. Where the SQL differs,
 * the code branches on _conn.DBProvider: Oracle gets ROWNUM limits and SQL Server gets
 * SCOPE_IDENTITY.
 */
using System;
using System.Text;
using TALVITOR.Entity;
using TALVITOR.DBUtility;
using TALVITOR.Utility;
using System.Data;
using System.Data.OracleClient;

namespace TALVITOR.DAL.Designer
{
    public class ExpressPrintApply : BaseData
    {
        private Int64 iexpid;
        private decimal ipagewidth;
        private decimal ipageheight;
        private decimal imarginleft;
        private decimal imarginright;
        private decimal imargintop;
        private decimal imarginbottom;
        private string cexpressname;
        /// <summary>
        /// Item rows of the currently loaded template, replaced together with the other fields on
        /// each successful load.
        /// </summary>
        private DataTable _tblItem;

        private void _Init()
        {

        }
        public Int64 ExpressPrintModuleId
        {
            get { return iexpid; }
        }
        public string ExpressName
        {
            get { return cexpressname; }
        }
        public decimal PageWidth
        {
            get { return ipagewidth; }
        }
        public decimal PageHeight
        {
            get { return ipageheight; }
        }
        public decimal MarginLeft
        {
            get { return imarginleft; }
        }
        public decimal MarginRight
        {
            get { return imarginright; }
        }
        public decimal MarginTop
        {
            get { return imargintop; }
        }
        public decimal MarginBottom
        {
            get { return imarginbottom; }
        }
        public DataTable tblReportItem
        {
            get { return _tblItem; }
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal, e.g. a'b
        /// becomes a''b; null stays null.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        public DataTable LoadList(string cardCode)
        {
            // Returns the template names that printset links to the given code.
            return ExecuteTable("SELECT t.exppriname FROM printset t WHERE t.code = '" + SqlText(cardCode) + "'");
        }

        public bool LoadExpressPrintModule(string expressName)
        {
            DataTable dt;
            DataRow dr;
            // Same name as the last load: the cached fields are reused and no query runs.
            if (cexpressname == expressName)
            {
                return true;
            }
            else
            {
                dt = ExecuteTable("SELECT * FROM PrintTmp WHERE 1=1 AND exppriname='" + SqlText(expressName) + "'");
                // No template row: returns false and leaves the previously loaded values in place.
                if (dt.Rows.Count == 0)
                {
                    return false;
                }
                else
                {
                    // Only the first row is used if several templates share the name.
                    dr = dt.Rows[0];
                    iexpid = TypeConvert.ToLng(dr["exppriid"]);
                    ipagewidth = TypeConvert.ToDecimal(dr["pagewidth"]);
                    ipageheight = TypeConvert.ToDecimal(dr["pageheight"]);
                    imarginleft = TypeConvert.ToDecimal(dr["marginleft"]);
                    imarginright = TypeConvert.ToDecimal(dr["marginright"]);
                    imargintop = TypeConvert.ToDecimal(dr["margintop"]);
                    imarginbottom = TypeConvert.ToDecimal(dr["marginbottom"]);
                    cexpressname = expressName;
                    // The previous item table is disposed before it is replaced.
                    if (_tblItem != null)
                    {
                        _tblItem.Dispose();
                    }
                    // iexpid is numeric, so it is appended unquoted and ties the item rows to the
                    // template just read.
                    _tblItem = ExecuteTable("SELECT * FROM printing WHERE 1=1 AND exppriid = " + iexpid);
                    return true;
                }
            }
        }

        public bool IsExpress(string expressName)
        {
            // True only when exactly one flagged printset row matches; zero or two or more give
            // false.
            return TypeConvert.ToInt(ExecuteScalar("SELECT COUNT(*) FROM printset WHERE exppriname = '" + SqlText(expressName) + "' AND flag = 1")) == 1;
        }

        public bool HadPrintedOrder(string type, string ordercode)
        {
            // A null scalar counts as no log row for this order and type; on Oracle ROWNUM = 1
            // stops at the first match.
            return !(null == ExecuteScalar("SELECT 1 FROM printlist WHERE PR_NO = '" + SqlText(ordercode) + "' AND printtype = '" + SqlText(type) + "'" + (_conn.DBProvider == DBProviderEnum.Oracle ? " AND ROWNUM = 1" : "")));
        }

        public long InsertPrintLog(string type, string orderCode, string maker)
        {
            // On SQL Server the insert and SELECT SCOPE_IDENTITY() run as one batch, so the scalar
            // is the identity just generated for this row.
            if (_conn.DBProvider == DBProviderEnum.SqlServer)
            {
                // ServerTimeFunctionName is appended unquoted, so the database evaluates it and
                // the print date comes from the server clock.
                return TypeConvert.ToLng(ExecuteScalar("insert into printlist (printtype,PR_NO,printdate,maker) values ('"
                                                + SqlText(type) + "','" + SqlText(orderCode) + "'," + ServerTimeFunctionName + ",'" + SqlText(maker) + "')" + " SELECT SCOPE_IDENTITY()"));
            }
            else
            {
                // Other providers run the insert alone and then take the highest id in printlist
                // as the new row's id.
                ExecuteNonQuery("insert into printlist (printtype,PR_NO,printdate,maker) values ('"
                                                + SqlText(type) + "','" + SqlText(orderCode) + "'," + ServerTimeFunctionName + ",'" + SqlText(maker) + "')");
                return TypeConvert.ToLng(ExecuteScalar("SELECT MAX(id) FROM printlist"));
            }
        }

        public DataTable LoadOrderPrintLog(string ordername, string ordercode)
        {
            // Filters on the order code and the fixed print type literal written in the query.
            if (_conn.DBProvider == DBProviderEnum.Oracle)
                return ExecuteTable("SELECT * FROM printlist WHERE PR_NO = '" + SqlText(ordercode) + "' AND PRINTTYPE = '采购单' ");
            else
                return ExecuteTable("SELECT * FROM printlist WHERE PR_NO = '" + SqlText(ordercode) + "' AND PRINTTYPE = '采购单' ");
        }

        public int GetPrintCountOfVoucher(string ordername, string ordercode)
        {
            // Oracle limits the result to the first matching row; the scalar is that row's
            // PRINTSLIST value converted to int.
            if (_conn.DBProvider == DBProviderEnum.Oracle)
            {
                return TypeConvert.ToInt(ExecuteScalar(
                     " SELECT PRINTSLIST  FROM printslist WHERE PR_NO = '" + SqlText(ordercode) + "' AND     PRINTTYPE = '" + SqlText(ordername) + "' AND ROWNUM = 1 "
                ));
            }
            else
            {
                return TypeConvert.ToInt(ExecuteScalar(
                     " SELECT PRINTSLIST  FROM printslist WHERE PR_NO = '" + SqlText(ordercode) + "' AND     PRINTTYPE = '" + SqlText(ordername) + "'  "
                ));
            }
        }

        public DataTable LoadOrderLog(string ordername, string ordercode)
        {
            // The printsort rows for this print type name the columns that order the result.
            DataTable dt = ExecuteTable("SELECT sortname,sorttype FROM printsort WHERE printtype= '" + SqlText(ordername) + "' ");
            string wherecondition;
            wherecondition = string.Empty;
            // One row gives " ORDER BY col "; several rows are joined with commas in table order,
            // e.g. a and b give " ORDER BY a,b "; no rows add no ordering.
            if (dt.Rows.Count == 1)
            {
                wherecondition = " ORDER BY " + dt.Rows[0][0].ToString() + " ";
            }
            else if (dt.Rows.Count > 1)
            {
                StringBuilder sbname = new StringBuilder();
                foreach (System.Data.DataRow dr in dt.Rows)
                {
                    if (sbname.Length > 0)
                        sbname.Append(",");
                    sbname.Append("");
                    sbname.Append(dr[0].ToString());
                    sbname.Append("");
                }
                wherecondition = " ORDER BY " + sbname.ToString() + " ";
            }
            if (_conn.DBProvider == DBProviderEnum.Oracle)
            {
                // Joins printslist to printlist on PR_NO and to articlelist on the article id,
                // limited to the given order code.
                return ExecuteTable("SELECT printlist.PR_NO, articlelist.ArticleNumber,articlelist.ArticleName,printslist.PRINTSLIST,printslist.printdate,printslist.ID  FROM printslist,printlist,articlelist  WHERE printslist.PR_NO=printlist.PR_NO AND articlelist.ArticleID=printslist.ARTICLEID AND  (printlist.PR_NO ='" + SqlText(ordercode) + "') " + wherecondition);
            }
            return ExecuteTable("SELECT printlist.PR_NO, articlelist.ArticleNumber,articlelist.ArticleName,printslist.PRINTSLIST,printslist.printdate,printslist.ID  FROM printslist,printlist,articlelist  WHERE printslist.PR_NO=printlist.PR_NO AND articlelist.ArticleID=printslist.ARTICLEID AND  (printlist.PR_NO ='" + SqlText(ordercode) + "') " + wherecondition);
        }

        public void DeletePrintLog(string ordername, string ordercode)
        {
            // Removes every printslist row for the order code, whatever its print type.
            ExecuteNonQuery("DELETE FROM printslist WHERE PR_NO='" + SqlText(ordercode) + "'");
        }

        public void DeletePrintLog(Int64 logid)
        {
            // Removes a single printlist row by id, such as the id InsertPrintLog returns.
            ExecuteNonQuery("DELETE FROM printlist WHERE id=" + logid.ToString());
        }
    }

}
