/*
 * Loads a designer report definition from DD_RPT, its items from DD_RPTITEM and, when the report
 * is bound to a query, that query's items from DD_QUERYITEM and its TABNAME from DD_QUERY, then
 * exposes them through read-only properties and key lookups. LoadReportItems has to run before
 * FindItemRow, because _tblItem stays null until then. The rest of the class reads and writes the
 * PUB_PRTLOG print log, keyed by a document type (PTYPE) and a document code (PEXTENT). SQL Server
 * gets different join and insert text from other providers. Print permission checks are passed on
 * to Sys.DataItemGrant, and string values go into SQL through SqlText.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OracleClient;
using TALVITOR.DBUtility;
using TALVITOR.Utility;

namespace TALVITOR.DAL.Designer
{
    /// <summary>
    ///使用设计器自定义报表来实现业务功能，有些业务功能要在报表上面自定义报表
    ///是内部用的，不对外开放
    /// </summary>
    public class GridReportApply:BaseData 
    {
        #region ***字段***
        /// <summary>
        /// 本报表对于表
        /// </summary>
        int irptid;
        /// <summary>
        /// Set only by LoadReportItems when a DD_RPT row is found; otherwise it keeps its earlier
        /// value, which is 0 for a new instance.
        /// </summary>
        public int ReportID
        {
            get {return irptid;}
        }

        /// <summary>
        /// 本报表对于的所有者视图对象
        /// </summary>
        int iqryid;
        public int QueryId
        {
            get {return iqryid;}
        }
        /// <summary>
        /// Filled from the ROWS and COLS columns of DD_RPT, but the Rows and Cols setters can
        /// overwrite them; nothing here writes them back to the database.
        /// </summary>
        int irows, icols;
        /// <summary>
        /// Report items in ROW, COL order, keyed on ITEM_CODE so FindItemRow can look them up.
        /// </summary>
        DataTable _tblItem;
        DataTable _tblQueryItem;//视图每一项
        /// <summary>
        /// Holds DD_QUERY.TABNAME and is assigned only when the report has a QRYID above zero.
        /// </summary>
        string _primaryTblInSql;
        #endregion  ***字段***


        #region ***属性****
        /// <summary>
        /// 报表的行数
        /// </summary>
        public int Rows
        {
            get { return irows;  }
            set { this.irows=value ; }
        }
        /// <summary>
        /// 报表的列数
        /// </summary>
        public int Cols
        {
            get {  return icols; }
             set {this.icols =value; }
        }
        /// <summary>
        /// 本报表的项目
        /// </summary>
        public DataTable tblReportItem
        {
            get { return _tblItem; }
        }
         /// <summary>
        /// 本报表的项目对于的视图的项目
        /// </summary>
        public DataTable tblSourceQueryItem
        {
            get { return _tblQueryItem ; }
        }

        /// <summary>
        /// 主要是Grand数据对象的条件中查询使用
        /// </summary>
        public string PrimaryTblInSql
        {
            get { return _primaryTblInSql; }
        }
        #endregion ***属性****

        #region ***方法****
        private void _Init()
        {
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlText(string value)
        {
            // Doubles each single quote so a value stays inside its quoted SQL literal, e.g. a'b
            // becomes a''b; null passes through as null.
            return value == null ? null : value.Replace("'", "''");
        }

        #region 视图转换报表

        public int GetReportIdByQueryId(int qryId)
        {
            // The integer id is appended directly, so no quoting is needed here.
            return TypeConvert.ToInt(ExecuteScalar("SELECT RPTID FROM DD_RPT WHERE QRYID=" + qryId.ToString()));
        }
        /// <summary>
        /// 装入视图的信息项目
        /// </summary>
        /// <param name="reportID"></param>
        public void LoadReportItems(int reportID)
        {  
            DataTable tbl ;
            DataRow row;
            tbl = ExecuteTable("SELECT * FROM DD_RPT WHERE RPTID=" + reportID.ToString());
            // With no matching report row, every field keeps its previous value, so the state of
            // an earlier load remains.
            if (tbl.Rows.Count == 0)
                return;
            irptid = reportID;
            //如果找到,对外赋值
            row=tbl.Rows[0]; 
            iqryid =TypeConvert.ToInt( row["QRYID"]);
            irows = TypeConvert.ToInt(row["ROWS"]);
            icols=TypeConvert.ToInt(row ["COLS"]);
 
            //加载项目,对应的视图
            _tblItem = ExecuteTable("SELECT * FROM DD_RPTITEM WHERE RPTID=" + irptid.ToString() +" ORDER BY ROW,COL");
            // The key is set only if the loaded table has none, which lets Rows.Find work on
            // ITEM_CODE; duplicate ITEM_CODE values would make setting the key throw.
            if (_tblItem.PrimaryKey.Length == 0)
                _tblItem.PrimaryKey =new DataColumn[] { _tblItem.Columns["ITEM_CODE"] };
            // The query tables are read only when QRYID > 0; otherwise _tblQueryItem and
            // _primaryTblInSql keep what they held before (null for a new instance).
            if (iqryid > 0)
            {
                _tblQueryItem = ExecuteTable("SELECT * FROM DD_QUERYITEM WHERE QRYID=" + iqryid.ToString() + " ORDER BY ORDERNUM");
                _tblQueryItem.PrimaryKey = new DataColumn[] { _tblQueryItem.Columns["FLDCODE"] };
                _primaryTblInSql = TypeConvert.ToString (ExecuteScalar("SELECT TABNAME FROM DD_QUERY WHERE QRYID="+iqryid.ToString ()));
            }

        }
        #endregion

        public DataRow FindItemRow(string itemcode)
        {
         
           // Rows.Find returns null when no item has this code. A NullReferenceException is raised
           // if no report has been loaded yet, because _tblItem is still null.
           return (DataRow) _tblItem.Rows.Find(new Object[] { itemcode });
         
  
        }
        public DataRow FindQueryItemRow(string fldCode)
        {
        
            if (null == _tblQueryItem)
                return null;
            // Returns null both when no query was loaded and when no FLDCODE matches.
            return (DataRow)_tblQueryItem.Rows.Find(new Object[] { fldCode });
            
          
        }
        #region 报表取得图片
        /// <summary>
        /// 根据图标编号查找图片字节流
        /// </summary>

        /// <param name="imageindex">图标编号</param>
        /// <returns></returns>
        public byte[] GetOrderImage(int imageindex)
        {
            Object o;
            // The image is looked up in SYSDATA.V_VOUSTYLE_ALL by its NO column.
            o = ExecuteScalar("SELECT image FROM SYSDATA.V_VOUSTYLE_ALL WHERE NO=" + imageindex.ToString());

            // A null result and a DBNull image both map to null, so callers only need to test one
            // case.
            if (o == null)
                return null;
            if (o == DBNull.Value)
                return null;
            else
                return (byte[])o;
        }
        #endregion
        /// <summary>
        ///查询用户对于明细权限的是否允许打印、允许导出，仅允许打印一次
        /// </summary>
        /// <param name="userid">用户ID</param>
        /// <param name="bAllowPrint">是可允许打印</param>
        /// <param name="bAllowExport">是否允许导出</param>
        /// <param name="bOnlyAllowPrintOneTime">是否只允许用户打印一次</param>
        /// <returns></returns>
        public bool GetPrintDataGrant(int userid,ref bool bAllowPrint,ref bool bAllowExport,ref bool bOnlyAllowPrintOneTime)
        {
            Sys.DataItemGrant chk = new Sys.DataItemGrant();
            // The return value and all three ref flags come from Sys.DataItemGrant unchanged.
            return chk.GetPrintDataGrant(userid, ref bAllowPrint,ref bAllowExport, ref bOnlyAllowPrintOneTime);
        }


        /// <summary>
        /// 判断对象编号是否已经打印过了
        /// </summary>
        /// <param name="type">单据类型</param>
        /// <param name="ordercode">单据编号</param>
        /// <returns></returns>
        public bool HadPrintedOrder(string type, string ordercode) 
        {
            // Any count above zero means this type and code pair has been printed at least once.
            return TypeConvert.ToInt(ExecuteScalar("SELECT COUNT(LOGID) FROM PUB_PRTLOG WHERE PEXTENT = '"
                + SqlText(ordercode) + "' AND PTYPE = '" + SqlText(type) + "'")) > 0;

 
        }
        /// <summary>
        /// 插入打印的日志
        /// </summary>
        /// <param name="type">单据类型</param>
        /// <param name="orderCode">单据编号</param>
        /// <param name="maker">打印人</param>
        /// <returns></returns>
        public long InsertPrintLog(string type, string orderCode,string maker)
        {
 
            // On SQL Server the insert and the select run as one batch, and the new LOGID is read
            // back through @@IDENTITY. VALUES has no column list, so the order type, code, server
            // time, maker must match the column order of PUB_PRTLOG.
            if (_conn.DBProvider  == DBProviderEnum.SqlServer)
            {
                string sql = "INSERT INTO PUB_PRTLOG VALUES ('" +
                    SqlText(type) + "', '" + SqlText(orderCode) + "', " + ServerTimeFunctionName + ", '" +
                    SqlText(maker) + "')  SELECT LOGID FROM PUB_PRTLOG WHERE LOGID=@@IDENTITY ";
                return TypeConvert.ToLng(ExecuteScalar(sql));
            }
            else
            {
                // Other providers run the insert on its own, then return the largest LOGID in the
                // table as the new id.
                string sql = "INSERT INTO PUB_PRTLOG VALUES ('" +
                    SqlText(type) + "', '" + SqlText(orderCode) + "', " + ServerTimeFunctionName + ", '" +
                    SqlText(maker) + "' ) ";
                ExecuteNonQuery(sql);
                return TypeConvert.ToLng(ExecuteScalar("SELECT MAX(LOGID) FROM PUB_PRTLOG"));
            }
 
        }
        /// <summary>
         /// 取得打印的日志信息
         /// </summary>
         /// <param name="ordername">单据类型</param>
         /// <param name="ordercode">单据编号</param>
         /// <returns></returns>
        public DataTable LoadOrderPrintLog(string ordername, string ordercode)
        {
 
            if (_conn.DBProvider  == DBProviderEnum.SqlServer) 
            {
                // The left outer join keeps log rows whose MAKER has no SYS_USER match, with null
                // USERNAME and DNAME. The comma join used for other providers drops those rows.
                return ExecuteTable("SELECT LOGID, USERNAME, DNAME, PMDATE FROM PUB_PRTLOG "
                               + "LEFT OUTER JOIN SYS_USER ON PUB_PRTLOG.MAKER = SYS_USER.USERCODE "
                               + "WHERE PEXTENT = '" + SqlText(ordercode) + "' AND PTYPE = '" + SqlText(ordername)
                               + "' ORDER BY LOGID");
            }
            else
            {
                return ExecuteTable("SELECT LOGID, USERNAME, DNAME, PMDATE FROM PUB_PRTLOG,SYS_USER "
                               + "WHERE PUB_PRTLOG .MAKER = SYS_USER.USERCODE "
                               + "AND PEXTENT = '" + SqlText(ordercode) + "' AND PTYPE = '" + SqlText(ordername)
                               + "'ORDER BY LOGID");
            }
        }
        /// <summary>
        /// 取得打印的日志信息
        /// </summary>
         /// <param name="ordername">单据类型</param>
         /// <param name="ordercode">单据编号</param>
        /// <returns>打印的次数</returns>
        public int GetPrintCountOfVoucher(string ordername, string ordercode)
        {
 
            // The join differs by provider just as in LoadOrderPrintLog. With 3 log rows of which
            // one has an unknown maker, SQL Server counts 3 and other providers count 2.
            if (_conn.DBProvider  == DBProviderEnum.SqlServer)
            {
                return TypeConvert.ToInt(
                    ExecuteScalar("SELECT COUNT(LOGID)  FROM PUB_PRTLOG "
                               + "LEFT OUTER JOIN SYS_USER ON PUB_PRTLOG.MAKER = SYS_USER.USERCODE "
                               + "WHERE PEXTENT = '" + SqlText(ordercode) + "' AND PTYPE = '" + SqlText(ordername) + "'")
                               );
            }
            else
            {
                return TypeConvert.ToInt(
                       ExecuteScalar("SELECT COUNT(LOGID) FROM PUB_PRTLOG,SYS_USER "
                               + "WHERE PUB_PRTLOG .MAKER = SYS_USER.USERCODE "
                               + "AND PEXTENT = '" + SqlText(ordercode) + "' AND PTYPE = '" + SqlText(ordername) + "'")
                               );
            }
        }

        /// <summary>
        /// 读取打印的日志信息
        /// </summary>
         /// <param name="ordername">单据类型</param>
         /// <param name="ordercode">单据编号</param>
        /// <returns>打印的日志信息</returns>
        public DataTable LoadOrderLog(string ordername, string ordercode)
        {
            // Extra columns come from DD_VP.COLS for this type and are used only when exactly one
            // DD_VP row matches. For example, COLS "A,B" gives "SELECT
            // LOGID,MAKER,PMDATE,A,B,CREATOR"; zero or several rows leave only the three base
            // columns.
            DataTable tbl = ExecuteTable("SELECT COLS FROM DD_VP WHERE PROJECTNAME='" + SqlText(ordername) + "'");
            string cols=string.Empty;
            if (tbl.Rows.Count == 1)
                cols = "," + tbl.Rows[0][0].ToString() + ",CREATOR"; //打印日志中显示的列
 
            if (_conn.DBProvider ==DBProviderEnum.SqlServer  )
            {
 
 
                // Here the user join is on CREATOR rather than MAKER, with the same left-join and
                // inner-join split between providers.
                return ExecuteTable("SELECT LOGID,MAKER,PMDATE" + cols + " FROM PUB_PRTLOG "
                                 + "LEFT OUTER JOIN SYS_USER ON PUB_PRTLOG.CREATOR = SYS_USER.USERCODE "
                                 + "WHERE PEXTENT = '" + SqlText(ordercode) + "'  AND PTYPE = '" + SqlText(ordername) + "' ORDER BY LOGID");
            }
            else
            {
                return ExecuteTable("SELECT LOGID,MAKER,PMDATE" + cols + " FROM PUB_PRTLOG,SYS_USER "
                                  + "WHERE PUB_PRTLOG .CREATOR = SYS_USER.USERCODE "
                                  + "AND PEXTENT = '" + SqlText(ordercode) + "'  AND PTYPE = '" + SqlText(ordername) + "'ORDER BY LOGID");
            }
        }
        /// <summary>
        /// 删除打印的日志信息
        /// </summary>
        /// <param name="ordername">单据类型</param>
        /// <param name="ordercode">单据编号</param>
        public void DeletePrintLog(string ordername, string ordercode)
        {
            // Removes every log row for the type and code pair, so HadPrintedOrder and
            // GetPrintCountOfVoucher then report nothing printed.
            ExecuteNonQuery("DELETE FROM PUB_PRTLOG WHERE PTYPE='"
                +SqlText(ordername) +"' AND PEXTENT='"+SqlText(ordercode)+"'");
        }
        /// <summary>
        /// 根据打印日志编号删除打印的日志信息
        /// </summary>
        /// <param name="logid">日志编号</param>
        public void DeletePrintLog(long logid)
        {
             
             
            // Removes a single entry, such as one whose id was returned by InsertPrintLog.
            ExecuteNonQuery("DELETE FROM PUB_PRTLOG WHERE LOGID=" + logid.ToString() );
            
        }
        #endregion ***方法****



    }
}
