/*
 * Loads one report query from qrydict, with its items from qrydict_detail and its joined tables
 * from qrydict_table, into fields and DataTables, and turns it into SQL text. LoadQuery fills the
 * header fields, tblitem, tblsource and tblColsSetting over one connection. CreateSelectSql then
 * builds a select template with {0} and {1} slots from the column settings and source rows, and
 * rebuilds the data-grant condition. CreateFilterSql builds the where or having clause that
 * callers put into those slots. The item, source and settings tables are shared state, so the
 * filter, group and select helpers only work after a successful load.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using TALVITOR.DBUtility;
using TALVITOR.Entity;
using TALVITOR.Utility;

namespace TALVITOR.DAL.Designer
{
    /// <summary>
    /// Every member runs its SQL through ExecuteTable, ExecuteScalar, ExecuteNonQuery and the _conn
    /// connection, all inherited from BaseData, so each statement goes to the database of that
    /// connection.
    /// </summary>
    public class QueryApply : BaseData
    {
        private int _qryId;
        private string cqryname;
        private string cqrycaption;
        private string csubid;
        private string cprimarytable;
        private string cprimaryfacttable;
        private bool bchartreport;
        private bool ballowautogroup;
        private QueryCommandTypeEnum icommandtype;
        private string ccommandtext;
        private string coriginalselectsql;//包含sql语句的模版字段
        private bool bsysflag;
        private int iheaderrows;
        private int iheadercols;
        private int itoprows;
        private int itopcols;
        private int ibodyrows;
        private int ibodyfixrows;
        private int ibodycols;
        private int ibodypagerows;
        private int ibottomrows;
        private int ibottomcols;
        private int ifooterrows;
        private int ifootercols;
        private bool bneedpagesum;
        private bool bneedsum;
        private bool ballowresetcolumn;
        private bool brelation;
        private string crelationobj;
        private string crelationcolumn;//Query2的关联列
        private string crelationtargetcolumn;//来源于Query1的关联列
        private bool bprintrowid;        
        private string csumcaption;
        private string cpagesumcaption;
        private int isumheight;
        private bool bsumdefaultfont;
        private string csumfontfamily;
        private int ifixrows;           //定位的行数
        private int ifixrowheight;      //固定区域高度，默认值：21；
        private int irowheight;         //自定义表格行高，默认值：21；
        private string cheadfontfamily;    //自定义表头行的字型，默认为宋体；
        private string cbodyfontfamily;    //自定义表体的字型，默认为宋体；
        private int ishowdatatime;      //是否显示数据的时间信息
        private int idbfrom;//数据来源于整个数据库，还是某个种类的其中，还只是该店数据
        private string cchartparas;//图形报表参数
        private string cqryparas;

        private DataTable tblitem;//所选字段
        private DataTable tblsource;//数据源
        /// <summary>
        /// Loaded apart from tblitem and holding only the items with bselect=1, ordered by iOrder
        /// and keyed by cFldCode. CreateSelectSql reads it and HiddenNoLimitColumns changes its
        /// flags, and callers that lay out columns read it through this public field.
        /// </summary>
        public DataTable tblColsSetting;
        /// <summary>
        /// The statement template from the last CreateSelectSql. It is null until that method runs,
        /// and empty when no column passed its filters.
        /// </summary>
        private string sql_select;
        /// <summary>
        /// The data-grant condition from the last CreateDataGrandSql. CreateFilterSql AND-s it into
        /// the Row/Column filter, so it must be current before a filter is built.
        /// </summary>
        private string _filterdatagrant = string.Empty;
        /// <summary>
        /// The items (qrydict_detail) under the screens' names and, for the code below, as cExpCode,
        /// cTableAlias, cField, cSortFlag, bUsually, cValue1 and iId; the filter screen reads cValue2..4 as cfilter1..3.
        /// </summary>
        private const string ItemColumns = "*, cqryfield cExpCode, ctblcode cTableAlias, cgroupby cField, cordertype cSortFlag, busuallyfilter bUsually, cfilter0 cValue1, iindex iId, cValue2 cfilter1, cValue3 cfilter2, cValue4 cfilter3";

        /// <summary>
        /// Returns the matching rows of tblitem sorted by iOrder. With justGetUsuallyFilterItem
        /// only rows whose bUsually reads 'True' are kept. Both is tested first and maps to the
        /// 'Row' and 'Column' items, not to the enum's own name.
        /// </summary>
        public DataRow[] GetQueryFilterItem(FilterPart filterPart, bool justGetUsuallyFilterItem)
        {
            if (filterPart == FilterPart.Both)
            {
                return tblitem.Select("cField in ('Row','Column')" + (justGetUsuallyFilterItem ? " and bUsually = 'True' " : string.Empty), "iOrder");
            }
            // Common stands for the items of every filter part, where and having alike.
            if (filterPart == FilterPart.Common)
            {
                filterPart = FilterPart.WhereClause | FilterPart.Having;
            }
            // Combined parts select the items of every part named, for example cField in
            // ('FilterByUserCondition','FilterByCustomerLayout').
            return tblitem.Select("cField in ('" + filterPart.ToString().Replace(", ", "','") + "') " + (justGetUsuallyFilterItem ? " and bUsually = 'True' " : string.Empty), "iOrder");
        }

        /// <summary>
        /// Matches iPrintPart against the numeric value of the section, so section values and
        /// stored numbers must stay in step. No sort order is given to Select.
        /// </summary>
        public DataRow[] GetQueryPringItem(ReportSectionEnum section)
        {
            return tblitem.Select("iPrintPart=" + ((int)section).ToString());
        }

        /// <summary>
        /// Reads the item rows loaded in LoadQuery, not tblColsSetting, so flag changes made
        /// through HiddenNoLimitColumns do not show here.
        /// </summary>
        public DataRow[] GetQuerySelectItem()
        {
            return tblitem.Select("bselect=1");
        }

        /// <summary>
        /// The data-grant items are those whose cField (the cgroupby column) is 'DataGrand'.
        /// CreateDataGrandSql turns them into the grant condition.
        /// </summary>
        public DataRow[] GetQueryDataGrandItem()
        {
            return tblitem.Select("cField='DataGrand'");
        }

        /// <summary>
        /// 所选字段
        /// </summary>
        public DataTable QueryItemsTable
        {
            get { return tblitem; }
        }

        /// <summary>
        /// Only visible items come back. Hidden ones are dropped unless IncludeHiddenItem is true.
        /// The groupby text goes into the filter as given.
        /// </summary>
        public DataRow[] GetQueryGroupItem(string groupby,bool IncludeHiddenItem)
        {
            return tblitem.Select("cField='" + groupby + "'" + " and bVisible='True' " + (IncludeHiddenItem?"":" and bHidden='False' "));
        }

        /// <summary>
        /// Rows.Find needs the cFldCode primary key set by LoadQuery, so this can only be called
        /// after a query has been loaded.
        /// </summary>
        public DataRow FindRow(string cfldcode)
        {
            return tblitem.Rows.Find(cfldcode);
        }
        /// <summary>
        /// 数据源
        /// </summary>
        public DataTable QuerySourceTable
        {
            get { return tblsource; }            
        }

        #region Properties

        public int QryId
        {
            get { return _qryId; }
            set { _qryId = value; }
        }


        public string QryName
        {
            get { return cqryname; }
            set { cqryname = value; }
        }

        /// <summary>
        /// LoadQuery fills this from cHjCaption, the same column that PageSumCaption is loaded
        /// from.
        /// </summary>
        public string QryCaption
        {
            get { return cqrycaption; }
            set { cqrycaption = value; }
        }

        public string Sub
        {
            get { return csubid; }
            set { csubid = value; }
        }

        /// <summary>
        /// LoadQuery sets this and PrimaryFactTable to cPrimaryFactTable. PrimaryFactTable is then
        /// replaced by the first source table when there is one, while this keeps the stored value.
        /// CreateSelectSql uses this one as the whole from clause when there are no source rows.
        /// </summary>
        public string PrimaryTable
        {
            get { return cprimarytable; }
            set { cprimarytable = value; }
        }

        public string PrimaryFactTable
        {
            get { return cprimaryfacttable; }
            set { cprimaryfacttable = value; }
        }

        public bool IsChartReport
        {
            get { return bchartreport; }
            set { bchartreport = value; }
        }

        public bool AllowAutoGroup
        {
            get { return ballowautogroup; }
            set { ballowautogroup = value; }
        }

        public QueryCommandTypeEnum CommandType
        {
            get { return icommandtype; }
            set { icommandtype = value; }
        }

        /// <summary>
        /// 指定Query的命令
        /// </summary>
        public string CommandText
        {
            get { return ccommandtext; }
            set { ccommandtext = value;}
        }

        //包含sql语句的模版字段
        public string OriginalSelectSql
        {
            get { return coriginalselectsql; }
            set { coriginalselectsql = value; }
          
        }

        public bool SysFlag
        {
            get { return bsysflag; }
            set { bsysflag = value; }
        }

        public int HeaderRows
        {
            get { return iheaderrows; }
            set { iheaderrows = value; }
        }

        public int HeaderCols
        {
            get { return iheadercols; }
            set { iheadercols = value; }
        }

        public int TopRows
        {
            get { return itoprows; }
            set { itoprows = value; }
        }

        public int TopCols
        {
            get { return itopcols; }
            set { itopcols = value; }
        }

        public int BodyRows
        {
            get { return ibodyrows; }
            set { ibodyrows = value; }
        }

        public int BodyFixRows
        {
            get { return ibodyfixrows; }
            set { ibodyfixrows = value; }
        }

        public int BodyCols
        {
            get { return ibodycols; }
            set { ibodycols = value; }
        }

        public int BodyPageRows
        {
            get { return ibodypagerows; }
            set { ibodypagerows = value; }
        }

        public int BottomRows
        {
            get { return ibottomrows; }
            set { ibottomrows = value; }
        }

        public int BottomCols
        {
            get { return ibottomcols; }
            set { ibottomcols = value; }
        }

        public int FooterRows
        {
            get { return ifooterrows; }
            set { ifooterrows = value; }
        }

        public int FooterCols
        {
            get { return ifootercols; }
            set { ifootercols = value; }
        }

        public bool NeedPageSum
        {
            get { return bneedpagesum; }
            set { bneedpagesum = value; }
        }

        public bool NeedSum
        {
            get { return bneedsum; }
            set { bneedsum = value; }
        }

        public bool AllowResetColumn
        {
            get { return ballowresetcolumn; }
            set { ballowresetcolumn = value; }
        }

        public bool AllowRelation
        {
            get { return brelation; }
            set { brelation = value; }
        }

        public string RelationObject
        {
            get { return crelationobj; }
            set { crelationobj = value; }
        }

        public string RelationColumn
        {
            get { return crelationcolumn; }
            set { crelationcolumn = value; }
        }

        public string RelationTargetColumn
        {
            get { return crelationtargetcolumn; }
            set { crelationtargetcolumn = value; }
        }

        /// <summary>
        /// Read-only. Only LoadQuery and _Init set it.
        /// </summary>
        public bool AllowPrintRowid
        {
            get { return bprintrowid; }
        }

        public string SumCaption
        {
            get { return csumcaption; }
            set { csumcaption = value; }
        }

        public string PageSumCaption
        {
            get { return cpagesumcaption; }
            set { cpagesumcaption = value; }
        }

        public int PageSumRowHeight
        {
            get { return isumheight; }
            set { isumheight = value; }
        }

        public bool PageSumIsDefaultFont
        {
            get { return bsumdefaultfont; }
            set { bsumdefaultfont = value; }
        }

        public string PageSumFontFamily
        {
            get { return csumfontfamily; }
            set { csumfontfamily = value; }
        }

        public int FixRows
        {
            get { return ifixrows; }
            set { ifixrows = value; }
        }

        public int FixRowHeight
        {
            get { return ifixrowheight; }
            set { ifixrowheight = value; }
        }

        public int RowHeight
        {
            get { return irowheight; }
            set { irowheight = value; }
        }

        public string HeadFontFamily
        {
            get { return cheadfontfamily; }
            set { cheadfontfamily = value; }
        }

        public string BodyFontFamily
        {
            get { return cbodyfontfamily; }
            set { cbodyfontfamily = value; }
        }

        public int ShowDataTime
        {
            get { return ishowdatatime; }
            set { ishowdatatime = value; }
        }

        public int DBSourseFrom
        {
            get { return idbfrom; }
            set { idbfrom = value; }
        }

        public string ChartParaString
        {
            get { return cchartparas; }
            set { cchartparas = value; }
        }

        public string QueryParaString
        {
            get { return cqryparas; }
            set { cqryparas = value; }
        }

        /// <summary>
        /// Empty or null until CreateSelectSql has run. Callers must fill {0} and {1}, for example
        /// with string.Format.
        /// </summary>
        public string SelectSqlString
        {
            get { return sql_select; }
        }
        #endregion

        /// <summary>
        /// Resets every header field to the defaults used for a new query: auto group on, sum
        /// default font on, one fixed row, row heights of 21. Clear empties the item and source
        /// tables but keeps their columns and keys. tblColsSetting is left as it is.
        /// </summary>
        private void _Init()
        {
            _qryId = 0;
            cqryname = "";
            cqrycaption = "";
            csubid = "";
            cprimarytable = "";
            cprimaryfacttable = string.Empty;
            bchartreport = false;
            ballowautogroup = true;
            icommandtype = 0;
            ccommandtext = "";
            coriginalselectsql = string.Empty;
            bsysflag = false;
            iheaderrows = 0;
            iheadercols = 0;
            itoprows = 0;
            itopcols = 0;
            ibodyrows = 0;
            ibodyfixrows = 0;
            ibodycols = 0;
            ibodypagerows = 0;
            ibottomrows = 0;
            ibottomcols = 0;
            ifooterrows = 0;
            ifootercols = 0;
            bneedpagesum = false;
            bneedsum = false;
            ballowresetcolumn = false;
            brelation = false;
            crelationobj = string.Empty;
            crelationcolumn = string.Empty;
            crelationtargetcolumn = string.Empty;
            bprintrowid = false;
            csumcaption = string.Empty;
            cpagesumcaption = string.Empty;
            isumheight = 0;
            bsumdefaultfont = true;
            ifixrows = 1;
            ifixrowheight = 21;
            irowheight = 21;
            cheadfontfamily = string.Empty;
            cbodyfontfamily = string.Empty;
            ishowdatatime = 0;
            idbfrom = 0;
            cchartparas = string.Empty;
            cqryparas = string.Empty;
            if (tblitem != null)
            {
                tblitem.Clear();
            }
            if (tblsource != null)
            {
                tblsource.Clear();
            }
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal. For example,
        /// it's becomes it''s. Null comes back as null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        #region 装载
        /// <summary>
        /// Loads by id only. The name and sub are passed as empty strings, so an id of 0 just
        /// resets the object.
        /// </summary>
        public void LoadQuery(int qryId)
        {
            LoadQuery(qryId,string.Empty,string.Empty);
        }

        /// <summary>
        /// Loads by name. An empty subid matches any cSub and takes the first row the database
        /// returns.
        /// </summary>
        public void LoadQuery(string qryname, string subid)
        {
            LoadQuery(0, qryname, subid);
        }

        /// <summary>
        /// An id of 0 with an empty name means no query, and the fields are reset. A positive id
        /// wins over the name. Otherwise the name, and the sub when it is given, choose the row.
        /// </summary>
        private void LoadQuery(int qryId, string qryname, string subid)
        {
            if (qryId == 0 && qryname.Length == 0)
            {
                _Init();
                return;
            }

            // Open returns whether it opened the connection. Only then is it closed in finally, so
            // a connection that was already open is left open for its owner. The header, item,
            // source and settings reads all share it.
            bool bconnect = _conn.Open();
            try
            {
                DataTable tbl = null;
                if (qryId > 0)
                {
                    tbl = ExecuteTable("select iQryId,cSub,cOriginalSelectSql,cQueryName,iCommandType,cCommandText,cHderFontFamily,cBodyFontFamily,"
                                        + "cPrimaryFactTable,bSysflag,bChartReport,cChartParas,bAllowAutoGroup,"
                                        + "iHeaderRows,iHeaderCols,iTopRows,iTopCols," +
                                        "iBodyRows,iBodyFixRows,iBodyCols,iBodyPageRows,"
                                        + "iBottomRows,iBottomCols,iFooterRows,iFooterCols,"
                                        + "bNeedHjRow,bNeedSumRow,bAllowResetColumn,bRelation,cRelationTable,cRelationColumn,cRelationKeyColumn,bPrintRowid,"
                                        + "cSumCaption,cHjCaption,iSumRowHeight,bSumDefaultFont,cSumFontFamily,"
                                        + "iFixRows,iFixRowHeight,iRowHeight,cHeadFontFamily,cBodyFontFamily,iShowDataTime,iDataFrom,cParameter "
                                        + "from qrydict where iQryId=" + qryId.ToString());
                }
                else
                {
                    tbl = ExecuteTable("select iQryId,cSub,cOriginalSelectSql,cQueryName,iCommandType,cCommandText,cHderFontFamily,cBodyFontFamily,"
                                        + "cPrimaryFactTable,bSysflag,bChartReport,cChartParas,bAllowAutoGroup,"
                                        + "iHeaderRows,iHeaderCols,iTopRows,iTopCols," +
                                        "iBodyRows,iBodyFixRows,iBodyCols,iBodyPageRows,"
                                        + "iBottomRows,iBottomCols,iFooterRows,iFooterCols,"
                                        + "bNeedHjRow,bNeedSumRow,bAllowResetColumn,bRelation,cRelationTable,cRelationColumn,cRelationKeyColumn,bPrintRowid,"
                                        + "cSumCaption,cHjCaption,iSumRowHeight,bSumDefaultFont,cSumFontFamily,"
                                        + "iFixRows,iFixRowHeight,iRowHeight,cHeadFontFamily,cBodyFontFamily,iShowDataTime,iDataFrom,cParameter "
                                        + "from qrydict where cQueryName='" + EscapeSql(qryname) + "'"
                                        + (subid.Length > 0 ? " and cSub='" + EscapeSql(subid) + "'" : "")
                        );
                }
                // No matching row throws, and the message names the query. The fields keep their
                // old values then, because nothing was assigned yet.
                if (tbl.Rows.Count == 0)
                {
                    throw new Exception("查询名称为[" + qryname + "]的查询不存在!");
                }
                else
                {
                    DataRow dr = tbl.Rows[0];
                    _qryId = TALVITOR.Utility.TypeConvert.ToInt(dr["iQryId"]);
                    cqryname = TALVITOR.Utility.TypeConvert.ToString(dr["cQueryName"]);
                    // The caption and the page-sum caption both come from cHjCaption.
                    cqrycaption = TALVITOR.Utility.TypeConvert.ToString(dr["cHjCaption"]);
                    csubid = TALVITOR.Utility.TypeConvert.ToString(dr["cSub"]);
                    // Both names start as cPrimaryFactTable. The fact table may be replaced below
                    // by the first joined source table.
                    cprimarytable = cprimaryfacttable = TALVITOR.Utility.TypeConvert.ToString(dr["cPrimaryFactTable"]);
                    this.icommandtype = (QueryCommandTypeEnum)TALVITOR.Utility.TypeConvert.ToInt(dr["iCommandType"]);
                    ccommandtext = TALVITOR.Utility.TypeConvert.ToString(dr["cCommandText"]);
                    coriginalselectsql = TALVITOR.Utility.TypeConvert.ToString(dr["cOriginalSelectSql"]);
                    this.bsysflag = TALVITOR.Utility.TypeConvert.ToBool(dr["bSysflag"]);
                    this.bchartreport = TALVITOR.Utility.TypeConvert.ToBool(dr["bChartReport"]);
                    this.cchartparas = TALVITOR.Utility.TypeConvert.ToString(dr["cChartParas"]);
                    this.ballowautogroup = TALVITOR.Utility.TypeConvert.ToBool(dr["bAllowAutoGroup"]);
                    this.iheaderrows = TALVITOR.Utility.TypeConvert.ToInt(dr["iHeaderRows"]);
                    this.iheadercols = TALVITOR.Utility.TypeConvert.ToInt(dr["iHeaderCols"]);
                    this.itoprows = TALVITOR.Utility.TypeConvert.ToInt(dr["iTopRows"]);
                    this.itopcols = TALVITOR.Utility.TypeConvert.ToInt(dr["iTopCols"]);
                    this.ibodyrows = TALVITOR.Utility.TypeConvert.ToInt(dr["iBodyRows"]);
                    this.ibodyfixrows = TALVITOR.Utility.TypeConvert.ToInt(dr["iBodyFixRows"]);
                    this.ibodycols = TALVITOR.Utility.TypeConvert.ToInt(dr["iBodyCols"]);
                    this.ibodypagerows = TALVITOR.Utility.TypeConvert.ToInt(dr["iBodyPageRows"]);
                    this.ibottomrows = TALVITOR.Utility.TypeConvert.ToInt(dr["iBottomRows"]);
                    this.ibottomcols = TALVITOR.Utility.TypeConvert.ToInt(dr["iBottomCols"]);
                    this.ifooterrows = TALVITOR.Utility.TypeConvert.ToInt(dr["iFooterRows"]);
                    this.ifootercols = TALVITOR.Utility.TypeConvert.ToInt(dr["iFooterCols"]);
                    this.bneedpagesum = TALVITOR.Utility.TypeConvert.ToBool(dr["bNeedHjRow"]);
                    this.bneedsum = TALVITOR.Utility.TypeConvert.ToBool(dr["bNeedSumRow"]);
                    this.ballowresetcolumn = TALVITOR.Utility.TypeConvert.ToBool(dr["bAllowResetColumn"]);
                    this.brelation = TALVITOR.Utility.TypeConvert.ToBool(dr["bRelation"]);
                    this.crelationobj = TALVITOR.Utility.TypeConvert.ToString(dr["cRelationTable"]);
                    this.crelationcolumn = TALVITOR.Utility.TypeConvert.ToString(dr["cRelationColumn"]);
                    this.crelationtargetcolumn = TALVITOR.Utility.TypeConvert.ToString(dr["cRelationKeyColumn"]);
                    this.bprintrowid = TALVITOR.Utility.TypeConvert.ToBool(dr["bPrintRowid"]);
                    this.csumcaption = TALVITOR.Utility.TypeConvert.ToString(dr["cSumCaption"]);
                    this.cpagesumcaption = TALVITOR.Utility.TypeConvert.ToString(dr["cHjCaption"]);
                    this.isumheight = TALVITOR.Utility.TypeConvert.ToInt(dr["iSumRowHeight"]);
                    this.bsumdefaultfont = TALVITOR.Utility.TypeConvert.ToBool(dr["bSumDefaultFont"]);
                    this.csumfontfamily = TALVITOR.Utility.TypeConvert.ToString(dr["cSumFontFamily"]);
                    // When the value can't be converted, these fall back to the 1, 21 and 21 that
                    // _Init uses.
                    this.ifixrows = TypeConvert.ToInt(dr["iFixRows"], 1);
                    this.ifixrowheight = TypeConvert.ToInt(dr["iFixRowHeight"], 21);
                    this.irowheight = TypeConvert.ToInt(dr["iRowHeight"], 21);
                    this.cheadfontfamily = TALVITOR.Utility.TypeConvert.ToString(dr["cHeadFontFamily"]);
                    this.cbodyfontfamily = TALVITOR.Utility.TypeConvert.ToString(dr["cBodyFontFamily"]);
                    // The three values are read only when the result has an iShowDataTime column.
                    // Otherwise they keep what they held before this load.
                    if (tbl.Columns.Contains("iShowDataTime"))
                    {
                        this.ishowdatatime = TALVITOR.Utility.TypeConvert.ToInt(dr["iShowDataTime"]);
                        this.idbfrom = TALVITOR.Utility.TypeConvert.ToInt(dr["iDataFrom"]);
                        this.cqryparas = TALVITOR.Utility.TypeConvert.ToString(dr["cParameter"]);
                    }
                    //加载查询项
                    tblitem = ExecuteTable("select " + ItemColumns + " from qrydict_detail where iQryId=" + _qryId.ToString());

                    //加载数据源
                    tblsource = ExecuteTable("select * from qrydict_table where iQryId=" + _qryId.ToString()
                                        + " order by iOrder");

                    // Source rows come ordered by iOrder, so the first one is the base table of
                    // the from clause. Its cFieldName becomes the primary fact table.
                    if (tblsource.Rows.Count > 0)
                    {
                        cprimaryfacttable = TALVITOR.Utility.TypeConvert.ToString(this.tblsource.Rows[0]["cFieldName"]);
                    }

                    // Setting these keys throws when two items share a cFldCode or two source rows
                    // share an iOrder, so the stored rows must be unique on them. FindRow and
                    // CreateSelectSql rely on the item key.
                    this.tblitem.PrimaryKey = new DataColumn[] { this.tblitem.Columns["cFldCode"] };
                    // Several joins may start from the same table, so the source rows are keyed by their order.
                    this.tblsource.PrimaryKey = new DataColumn[] { this.tblsource.Columns["iOrder"] };

                    // Loaded last because it needs the _qryId read above. It runs on the same open
                    // connection.
                    this.LoadColumnSettings();
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                if (bconnect == true)
                {
                    _conn.Close();
                }
            }
        }

        /// <summary>
        /// Frees the three tables and loads again by name and sub, not by id. Changes saved by
        /// SetItemVisible show up after this.
        /// </summary>
        public void Reload()
        {
            if (tblitem != null)
            {
                tblitem.Dispose();
                tblsource.Dispose();
                tblColsSetting.Dispose();
            }

            LoadQuery(this.cqryname, this.csubid);
        }

        /// <summary>
        /// Unlike LoadQuery, both the name and the sub are always part of the filter, so an empty
        /// subid only matches rows whose cSub is empty.
        /// </summary>
        public int GetQueryIdByName(string qryname, string subid)
        {
            string[] s = new string[5]{"select iQryId from qrydict where cQueryName='",
                EscapeSql(qryname),
                "' and cSub='",
                EscapeSql(subid),
                "'"};
            return TALVITOR.Utility.TypeConvert.ToInt(ExecuteScalar(string.Concat(s)));
        }

        /// <summary>
        /// Uses the current _qryId and replaces the table wholesale, so any flags set on the old
        /// table are lost. Duplicate cFldCode values make the key assignment throw.
        /// </summary>
        private void LoadColumnSettings()
        {
            // The column settings are the query's select items, keyed by cFldCode like tblitem.
            tblColsSetting = ExecuteTable("select " + ItemColumns + " from qrydict_detail where bselect=1 and iQryId=" + _qryId.ToString() + " order by iOrder");
            tblColsSetting.PrimaryKey = new DataColumn[] { tblColsSetting.Columns["cFldCode"] };
        }
        #endregion

        /// <summary>
        /// Builds with no update table, so no table.* column leads the select list.
        /// </summary>
        public void CreateSelectSql(bool RefreshColumnSettings)
        {
            CreateSelectSql(RefreshColumnSettings, string.Empty);
        }
        /// <summary>
        /// 生成选项。
        /// </summary>
        /// <param name="RefreshColumnSettings"></param>
        /// <param name="updateTableName"></param>
        public void CreateSelectSql(bool RefreshColumnSettings,string updateTableName)
        {
            // Column settings are reloaded when asked for or when they have never been loaded.
            if (RefreshColumnSettings || tblColsSetting == null)
            {
                this.LoadColumnSettings();
            }

            // Only a Text query (0, as the designer saves a plain query) is built from its items. For
            // a stored procedure (1) or any other type the stored command text is used as is: no
            // columns, joins or data-grant SQL are built, and _filterdatagrant keeps its previous value.
            if (icommandtype != QueryCommandTypeEnum.Text)
            {
                sql_select = ccommandtext;
                return;
            }

            // The select list, from clause, group by and order by are built in separate buffers
            // and joined at the end. Each buffer adds its keyword only before its first entry.
            StringBuilder sb_sel = new StringBuilder();
            StringBuilder sb_frm = new StringBuilder();
            StringBuilder sb_grp = new StringBuilder();
            StringBuilder sb_ord = new StringBuilder();
            // With an update table the select list starts with updateTableName.*, and columns
            // already covered by it are left out below.
            bool hasUpdateTable = updateTableName.Length > 0;
            bool isFirstColumn = true;

            // A user order, when the settings have an iUserOrder column, comes before the designer
            // order iOrder.
            string sortColumns = tblColsSetting.Columns.Contains("iUserOrder") ? "iUserOrder,iOrder" : "iOrder";
            DataRow[] drs = tblColsSetting.Select("", sortColumns);
            string fldName, fldExp, sortFlag;
            int dotIndex;
            DataRow itemRow;

            foreach (DataRow r in drs)
            {
                // Deleted items never take part in the select, group or order clauses.
                if (TypeConvert.ToBool(r["bDeleted"]))
                {
                    continue;
                }

                // When columns can be reset, items that are neither visible nor system items are
                // left out. System items stay even when hidden.
                if (ballowresetcolumn && !TypeConvert.ToBool(r["bVisible"]) && !TypeConvert.ToBool(r["bSysflag"]))
                {
                    continue;
                }

                if (sb_sel.Length == 0)
                {
                    sb_sel.Append("select ");
                    // The select keyword is written by the first item that passes the filters, so
                    // an empty result means no column qualified.
                    if (ccommandtext.Length > 0 && ccommandtext.ToLower() == "distinct")
                    {
                        sb_sel.Append("distinct ");
                    }
                    if (hasUpdateTable)
                    {
                        sb_sel.Append(updateTableName + ".*");
                        isFirstColumn = false;
                    }
                }
                else
                {
                    isFirstColumn = false;
                }

                fldExp = r["cExpCode"].ToString();
                // Any expression with an @ goes through VariableHelper before use, and the
                // substituted text is what the select, order and group clauses get.
                if (fldExp.IndexOf('@') >= 0)
                {
                    fldExp = TALVITOR.DBUtility.VariableHelper.GetVariableValue(fldExp);
                }
                fldName = r["cFldCode"].ToString();
                sortFlag = TypeConvert.ToString(r["cSortFlag"]);

                // A blank expression, or one equal to the field code, is written as the bare field
                // code and sorted by that code.
                if (fldExp.Length == 0 || fldExp == fldName)
                {
                    if (!isFirstColumn)
                    {
                        sb_sel.Append(",");
                    }
                    sb_sel.Append(fldName);

                    if (sortFlag.Length > 0)
                    {
                        sb_ord.Append(sb_ord.Length == 0 ? " order by " : ",");
                        sb_ord.Append(fldName + " " + sortFlag);
                    }
                }
                else
                {
                    dotIndex = fldExp.IndexOf('.');
                    // Skips an expression like updateTable.field whose field part matches the
                    // code, case-insensitively, because updateTable.* already brings it. Its sort
                    // and group entries are still added.
                    bool needColumn = !(hasUpdateTable && dotIndex != -1
                                    && fldExp.Equals(updateTableName + "." + fldName, StringComparison.OrdinalIgnoreCase));
                    if (needColumn)
                    {
                        if (!isFirstColumn)
                        {
                            sb_sel.Append(",");
                        }
                        sb_sel.Append(fldExp);
                        // An alias is added unless the expression already ends in .fieldcode. For
                        // example, exp sum(a.iQty) with code iQty gives sum(a.iQty) iQty, while
                        // a.cName with code cName is written alone. Access gets the as keyword.
                        if (dotIndex == -1 || fldExp.Substring(dotIndex + 1) != fldName)
                        {
                            sb_sel.Append(_conn.DBProvider == DBProviderEnum.Access ? " as " : " ");
                            sb_sel.Append(fldName);
                        }
                    }

                    if (sortFlag.Length > 0)
                    {
                        sb_ord.Append(sb_ord.Length == 0 ? " order by " : ",");
                        sb_ord.Append(fldExp + " " + sortFlag);
                    }
                }

                // Grouping comes from the item's cField in tblitem, compared case-insensitively
                // with group. The substituted expression is used, or the code when the expression
                // is blank.
                itemRow = tblitem.Rows.Find(fldName);
                if (itemRow != null && itemRow["cField"].ToString().ToLower() == "group")
                {
                    sb_grp.Append(sb_grp.Length == 0 ? " group by " : ",");
                    sb_grp.Append(fldExp.Length == 0 ? fldName : fldExp);
                }
            }

            // All clause text is lowercased for the join pruning below. The search is a plain
            // substring search, so any occurrence of an alias keeps its join.
            string usedText = sb_sel.ToString().ToLower() + sb_grp.ToString().ToLower() + sb_ord.ToString().ToLower();
            // Without source rows the stored primary table forms the whole from clause, with no
            // joins and no hints.
            if (tblsource.Rows.Count == 0)
            {
                sb_frm.Append(cprimarytable);
            }
            else
            {
                string tableAlias, joinAlias, joinColumn1, joinColumn2;
                foreach (DataRow r in tblsource.Rows)
                {
                    // The right-hand alias is the join alias, or the join table's name when it has
                    // none. It is lowercased to match usedText.
                    joinAlias = (r["cJoinAlias"].ToString().Length > 0 ? r["cJoinAlias"].ToString() : r["cJoinTable"].ToString()).ToLower();

                    // The first source row writes the base table with its alias. It then falls
                    // through and appends its own join like every later row.
                    if (sb_frm.Length == 0)
                    {
                        sb_frm.Append(r["cFieldName"].ToString().ToLower());
                        sb_frm.Append(" ");
                        sb_frm.Append(r["cAlias"].ToString().ToLower());
                        if (_conn.DBProvider == DBProviderEnum.SqlServer)
                        {
                            sb_frm.Append(" with(nolock)");
                        }
                    }
                    else
                    {
                        // A later join is dropped unless it is marked must-join, its alias shows
                        // up in the built clauses, or some item expression mentions alias.
                        if (!TypeConvert.ToBool(r["bMustJoin"])
                            && usedText.IndexOf(joinAlias) == -1
                            && tblitem.Select("cExpCode like '%" + joinAlias + ".%'").Length == 0)
                        {
                            continue;
                        }

                        // Access needs nested joins, so what is built so far is wrapped before
                        // each later join. For example, (t a inner join u b on a.x = b.x) inner
                        // join v c on ...
                        if (_conn.DBProvider == DBProviderEnum.Access)
                        {
                            sb_frm.Insert(0, "(");
                            sb_frm.Append(")");
                        }
                    }

                    // Unqualified left-hand join columns get the source table's alias, or its
                    // table name when the alias is blank. Unqualified right-hand columns get the
                    // join alias.
                    tableAlias = (r["cAlias"].ToString().Length > 0 ? r["cAlias"].ToString() : r["cFieldName"].ToString()).ToLower();
                    sb_frm.Append(" ");
                    sb_frm.Append(r["cJoinType"].ToString());
                    sb_frm.Append(" ");
                    sb_frm.Append(r["cJoinTable"].ToString().ToLower());
                    sb_frm.Append(" ");
                    sb_frm.Append(r["cJoinAlias"].ToString().ToLower());
                    if (_conn.DBProvider == DBProviderEnum.SqlServer)
                    {
                        sb_frm.Append(" with(nolock)");
                    }
                    sb_frm.Append(" on ");

                    // Up to three column pairs (1/2, 3/4, 5/6) are joined with and. A column that
                    // already contains a dot is written as it stands.
                    joinColumn1 = r["cJoinColumn1"].ToString();
                    joinColumn2 = r["cJoinColumn2"].ToString();
                    if (joinColumn1.Length > 0)
                    {
                        if (joinColumn1.IndexOf('.') == -1)
                        {
                            sb_frm.Append(tableAlias);
                            sb_frm.Append(".");
                        }
                        sb_frm.Append(joinColumn1);
                        sb_frm.Append(" = ");
                        if (joinColumn2.IndexOf('.') == -1)
                        {
                            sb_frm.Append(joinAlias);
                            sb_frm.Append(".");
                        }
                        sb_frm.Append(joinColumn2);
                    }

                    if (r["cJoinColumn3"].ToString().Length > 0)
                    {
                        sb_frm.Append(" and ");
                        if (r["cJoinColumn3"].ToString().IndexOf('.') == -1)
                        {
                            sb_frm.Append(tableAlias);
                            sb_frm.Append(".");
                        }
                        sb_frm.Append(r["cJoinColumn3"].ToString());
                        sb_frm.Append(" = ");
                        if (r["cJoinColumn4"].ToString().IndexOf('.') == -1)
                        {
                            sb_frm.Append(joinAlias);
                            sb_frm.Append(".");
                        }
                        sb_frm.Append(r["cJoinColumn4"].ToString());
                    }

                    if (r["cJoinColumn5"].ToString().Length > 0)
                    {
                        sb_frm.Append(" and ");
                        if (r["cJoinColumn5"].ToString().IndexOf('.') == -1)
                        {
                            sb_frm.Append(tableAlias);
                            sb_frm.Append(".");
                        }
                        sb_frm.Append(r["cJoinColumn5"].ToString());
                        sb_frm.Append(" = ");
                        if (r["cJoinColumn6"].ToString().IndexOf('.') == -1)
                        {
                            sb_frm.Append(joinAlias);
                            sb_frm.Append(".");
                        }
                        sb_frm.Append(r["cJoinColumn6"].ToString());
                    }

                    // A free-form join condition is added last. It gets a leading and only when
                    // the first column pair was written.
                    if (TypeConvert.ToString(r["cJoinCondition"]).Length > 0)
                    {
                        if (joinColumn1.Length > 0)
                        {
                            sb_frm.Append(" and ");
                        }
                        sb_frm.Append(r["cJoinCondition"].ToString());
                    }
                }
            }

            // With no qualifying column the template is empty rather than a statement with no
            // select list.
            if (sb_sel.Length == 0)
            {
                sql_select = "";
            }
            else
            {
                // The callers format the statement with their where clause (keyword included) at {0}
                // and their having clause at {1}. With select "a,b", from "t x", group " group by a"
                // and order " order by b desc", the result is "select a,b from t x {0}  group by a
                // {1}  order by b desc".
                sql_select = sb_sel.ToString() + " from " + sb_frm.ToString() + " {0} " + sb_grp.ToString() + " {1} " + sb_ord.ToString();
            }

            // The data-grant condition is rebuilt after every Text build. This may also hide money
            // columns in tblColsSetting after the select list above is already built.
            this.CreateDataGrandSql();
        }

        /// <summary>
        /// 构建过滤器。
        /// </summary>
        /// <param name="filterPart"></param>
        /// <returns></returns>
        public string CreateFilterSql(FilterPart filterPart)
        {
            // Each item can give up to four conditions, one per value column. Conditions in the
            // same value column are AND-ed into one group, and the groups are OR-ed. Items flagged
            // bNoFilter are skipped.
            DataRow[] rs = GetQueryFilterItem(filterPart, false);
            StringBuilder[] sbs = new StringBuilder[4];
            int i;
            for (i = 0; i < 4; i++)
            {
                sbs[i] = new StringBuilder();
            }

            string tableAlias = "";
            string[] sfs = new string[4];
            foreach (DataRow r in rs)
            {
                if (TypeConvert.ToBool(r["bNoFilter"]))
                {
                    continue;
                }

                sfs[0] = r["cValue1"].ToString();
                sfs[1] = r["cValue2"].ToString();
                sfs[2] = r["cValue3"].ToString();
                sfs[3] = r["cValue4"].ToString();

                // Example: item a.iQty with value 1 "> 5", and item cName with value 1 "like 'x%'"
                // and value 2 "= 'y'". The groups are then "a.iQty > 5 and cName like 'x%'" and
                // "cName = 'y'".
                for (i = 0; i < 4; i++)
                {
                    if (sfs[i].Length <= 0)
                    {
                        continue;
                    }

                    if (sbs[i].Length > 0)
                    {
                        sbs[i].Append(" and ");
                    }

                    // The table alias qualifies cExpCode when it is not blank. The value is
                    // written right after it, so it must carry its own operator.
                    tableAlias = r["cTableAlias"].ToString();
                    if (tableAlias.Length > 0)
                    {
                        sbs[i].Append(tableAlias);
                        sbs[i].Append(".");
                    }
                    sbs[i].Append(TypeConvert.ToString(r["cExpCode"]));
                    sbs[i].Append(" ");

                    // A value goes through VariableHelper only when its @ comes after the first
                    // character. A value that starts with @ is written unchanged.
                    if (sfs[i].IndexOf('@') > 0)
                    {
                        sbs[i].Append(TALVITOR.DBUtility.VariableHelper.GetVariableValue(sfs[i]));
                    }
                    else
                    {
                        sbs[i].Append(sfs[i]);
                    }
                }
            }

            // The example above becomes (a.iQty > 5 and cName like 'x%') or (cName = 'y').
            StringBuilder sb = new StringBuilder();
            for (int k = 0; k < 4; k++)
            {
                if (sbs[k].Length <= 0)
                {
                    continue;
                }

                if (sb.Length > 0)
                {
                    sb.Append(" or ");
                }
                sb.Append("(");
                sb.Append(sbs[k].ToString());
                sb.Append(")");
            }

            // Only the combined Row/Column filter carries the data-grant condition. It is AND-ed
            // after the OR groups, which are put in parentheses first so that it holds for every
            // group.
            if (filterPart == FilterPart.Both)
            {
                string datagrantSql = this.GetDataGrandSql();
                if (datagrantSql.Length > 0)
                {
                    if (sb.Length > 0)
                    {
                        sb.Insert(0, "(");
                        sb.Append(") and ");
                    }
                    sb.Append(datagrantSql);
                }
            }

            // With no condition and no grant, an empty string comes back, so callers can put it
            // into {0} or {1} unchanged.
            if (sb.Length <= 0)
            {
                return string.Empty;
            }

            // A Having part leads with "having", every other part with "where", for example "
            // where (...)".
            return (filterPart == FilterPart.Having ? " having (" : " where (") + sb.ToString() + ")";
        }

        /// <summary>
        /// 生成数据权限的过滤SQL。
        /// </summary>
        public void CreateDataGrandSql()
        {
            // Cleared first, so a query without grant items, or a user without grant control,
            // leaves no old condition behind.
            _filterdatagrant = string.Empty;
            DataRow[] dataGrandItems = this.GetQueryDataGrandItem();
            if (dataGrandItems.Length == 0)
            {
                return;
            }

            // -1 means the money grant has not been asked yet. It is set to 1 or 0 the first time
            // a @MONEY item is met, so the check runs at most once.
            int hiddenmoney = -1;
            StringBuilder re = new StringBuilder();
            TALVITOR.DAL.Sys.DataItemGrant dig = new TALVITOR.DAL.Sys.DataItemGrant(this._conn);
            // When grants are not controlled at all, the method returns before opening the grant
            // connection and keeps the empty condition.
            if (!dig.NeedControlGrant())
            {
                return;
            }

            // As in LoadQuery, the connection is closed only if this call opened it. The grant
            // checks below all run on it.
            bool bOpen = dig.Connect.Open();
            try
            {
                string fieldName, sqlGrant;
                foreach (DataRow r in dataGrandItems)
                {
                    fieldName = r["cFldCode"].ToString();
                    // Items whose code starts with @MONEY add no SQL. They only decide whether
                    // unpermitted price columns get hidden.
                    if (fieldName.StartsWith("@MONEY"))
                    {
                        if (hiddenmoney == -1)
                        {
                            hiddenmoney = dig.NeedControlGrant("@MONEY") ? 1 : 0;
                        }
                    }
                    else
                    {
                        if (dig.NeedControlGrant(fieldName))
                        {
                            // Each controlled field adds the condition built for the logged-in
                            // user from its code, table alias and expression. Non-empty conditions
                            // are AND-ed together.
                            sqlGrant = dig.CreateGrantFilterSql(LoginInformation.LoginUserId, fieldName, TypeConvert.ToString(r["cTableAlias"]), TypeConvert.ToString(r["cExpCode"]), true);
                            if (sqlGrant.Length > 0)
                            {
                                if (re.Length > 0)
                                {
                                    re.Append(" and ");
                                }
                                re.Append(sqlGrant);
                            }
                        }
                    }
                }

                // Hiding happens once, after the loop, and only when the money grant is
                // controlled.
                if (hiddenmoney == 1)
                {
                    HiddenNoLimitColumns();
                }

                // Stored only when every item succeeded. On an exception the field stays empty
                // from the reset above.
                _filterdatagrant = re.ToString();
            }
            catch
            {
                throw;
            }
            finally
            {
                if (bOpen)
                {
                    dig.Connect.Close();
                }
            }
        }

        private void HiddenNoLimitColumns()
        {
            // Goes over the select items sorted by cFldCode. For each price-type number it asks
            // whether the logged-in user may see that price type, and hides the user's unpermitted
            // columns in tblColsSetting.
            DataRow[] drs = this.tblitem.Select("bselect=1", "cFldCode");
            if (drs.Length == 0)
            {
                return;
            }

            int hiddenmoney = -1;
            bool nohasdataGrant = false;
            TALVITOR.DAL.Sys.DataItemGrant dig = new TALVITOR.DAL.Sys.DataItemGrant(this._conn);
            foreach (DataRow r in drs)
            {
                // The price-type number is read from the tenth character of the field code onward.
                // Codes that are too short to have that part, or have no number there, are
                // skipped.
                int w = TypeConvert.ToInt(r["cFldCode"].ToString().PadRight(9).Substring(9), -1);
                if (w < 0)
                {
                    continue;
                }

                // The grant check is asked again only when the number differs from the previous
                // row's number. For example, codes abcdefghi1, abcdefghi1, abcdefghi2 cause two
                // checks.
                if (w != hiddenmoney)
                {
                    hiddenmoney = w;
                    nohasdataGrant = !dig.HadPriceDataGrant(LoginInformation.LoginUserId, (TALVITOR.Entity.PriceEnum)w);
                }

                if (!nohasdataGrant)
                {
                    continue;
                }

                // Only the settings row changes: bVisible and bHidden both become false. tblitem
                // and the database keep their values.
                DataRow dr = this.tblColsSetting.Rows.Find(r["cFldCode"]);
                if (dr != null)
                {
                    dr["bVisible"] = false;
                    dr["bHidden"] = false;
                }
            }
        }

        /// <summary>
        /// Holds what the last CreateDataGrandSql built, or the earlier value when the last build
        /// was for a non-Text query.
        /// </summary>
        public string GetDataGrandSql()
        {
            return _filterdatagrant;
        }

        /// <summary>
        /// 分解图形报表参数
        /// </summary>
        /// <param name="paraString"></param>
        /// <param name="chartType"></param>
        /// <param name="xcolData"></param>
        /// <param name="xcolCaption"></param>
        /// <param name="ycolCaption"></param>
        /// <param name="dataRate"></param>
        /// <param name="lstDataCols"></param>
        public void GetChartParameters(string paraString, ref int chartType, ref int showType, ref int seriesObj, ref string seriesColName, ref string xcolData, ref string xcolCaption, ref string ycolCaption, ref int dataRate, ref List<string> lstDataCols)
        {
            // Parses comma-separated key=value pairs. Entries without exactly one = are skipped,
            // and keys are trimmed and matched case-sensitively. Unknown keys, and keys missing
            // from the string, leave the ref values as they came in.
            if (lstDataCols == null)
            {
                lstDataCols = new List<string>();
            }

            // Example: "chartType=2, xdata=cName, dspscale=0, allcaption=a|b" sets chartType 2,
            // xcolData cName and dataRate 1, and adds a and b to the list.
            string[] paras = paraString.Split(new char[] { ',' });
            string value = null;
            string[] itemparas;
            string[] integers;
            for (int i = 0; i < paras.Length; i++)
            {
                value = paras[i];
                itemparas = value.Split(new char[] { '=' });
                if (itemparas.Length == 2)
                {
                    #region 解释图形报表参数

                    switch (itemparas[0].Trim())
                    {
                        case "chartType"://图形类型
                            chartType = TypeConvert.ToInt(itemparas[1]);
                            break;
                        case "showTyle"://显示方式
                            showType = TypeConvert.ToInt(itemparas[1]);
                            break;
                        case "seriesObj"://数据系列类型
                            seriesObj = TypeConvert.ToInt(itemparas[1]);
                            break;
                        case "seriesField"://数据系列字段
                            seriesColName = itemparas[1].Trim();
                            break;
                        case "xdata"://x轴数据字段
                            xcolData = itemparas[1].Trim();
                            break;
                        case "xcaption"://x轴标题
                            xcolCaption = itemparas[1].Trim();
                            break;
                        case "ycaption"://y轴标题
                            ycolCaption = itemparas[1].Trim();
                            break;
                        // A zero, negative or unreadable scale becomes 1, so callers can divide by
                        // it.
                        case "dspscale"://数据比例
                            dataRate = TypeConvert.ToInt(itemparas[1].Trim());
                            if (dataRate <= 0)
                            {
                                dataRate = 1;
                            }
                            break;
                        case "allcaption"://数据系列
                            // The series captions are added to the list, not put in its place, so
                            // a list passed in keeps its earlier entries.
                            integers = itemparas[1].Trim().Split(new char[] { '|' });
                            lstDataCols.AddRange(integers);
                            break;
                        default:
                            break;
                    }

                    #endregion
                }
            }
        }

        /// <summary>
        /// 分解图形报表参数(图形类型、系列方式、系列字段、X轴字段、X轴与Y轴标题、数据系列)
        /// </summary>
        public void GetChartParameters(string paraString, ref int chartType, ref int seriesObj, ref string seriesColName, ref string xcolData, ref string xcolCaption, ref string ycolCaption, ref List<string> lstDataCols)
        {
            // The show type and scale go to locals that are dropped afterwards. They start at 0
            // and 1 only to fill the longer overload's ref parameters.
            int showType = 0;
            int dataRate = 1;
            GetChartParameters(paraString, ref chartType, ref showType, ref seriesObj, ref seriesColName, ref xcolData, ref xcolCaption, ref ycolCaption, ref dataRate, ref lstDataCols);
        }

        #region 设置查询项

        public void SetItemVisible(int index, bool visible)
        {
            // Writes straight to qrydict_detail for the loaded query. tblitem and tblColsSetting
            // don't change until Reload or LoadColumnSettings runs.
            ExecuteNonQuery("update qrydict_detail set bVisible=" + (visible ? "1" : "0") + " "
                            + "where iQryId=" + _qryId.ToString() + " and iindex=" + index.ToString());
        }
        #endregion

        /// <summary>
        /// Runs the given statement and returns its first value as a string. The parameter hides
        /// the sql_select field, which is neither read nor changed here.
        /// </summary>
        public string GetDefaultSqlValue(string sql_select)
        {
            return TALVITOR.Utility.TypeConvert.ToString(ExecuteScalar(sql_select));
        }
        /// <summary>
        /// 取Query的存储过程参数。
        /// </summary>
        /// <param name="procName">存储过程名称</param>
        /// <returns></returns>
        public DataTable LoadStoreProcParameters(string procName)
        {
            // Keyed on cParameter, so duplicate parameter names for one procedure make the key
            // assignment throw.
            DataTable tbl = ExecuteTable("select cParameter from qrydict_detail where cqryfield='" + EscapeSql(procName) + "' and iGrantCol=6");
            tbl.PrimaryKey = new DataColumn[] { tbl.Columns[0] };
            return tbl;
        }

        public string GetQueryName(int qryId)
        {
            // Reads the same cHjCaption column that LoadQuery uses for QryCaption.
            return Utility.TypeConvert.ToString(ExecuteScalar("select cHjCaption from qrydict where iQryId=" + qryId.ToString()));
        }
        /// <summary>
        /// 取树形引用的关联表。
        /// </summary>
        /// <returns></returns>
        public string GetReferenceFactTableName(string referenctCode)
        {
            // When several queries share the name, the scalar takes the first returned row's table
            // name.
            return Utility.TypeConvert.ToString(ExecuteScalar("select cFactTablename from qrydict where cQueryName='" + EscapeSql(referenctCode) + "'"));
        }

        public bool CheckPrintDataGrant(int userid, ref bool allowPrint,ref bool allowExport)
        {
            // Uses a grant object built without this query's connection. The fourth flag it
            // returns is dropped.
            bool h = false;
            TALVITOR.DAL.Sys.DataItemGrant dig = new TALVITOR.DAL.Sys.DataItemGrant();
            return dig.GetPrintDataGrant(userid, ref allowPrint, ref allowExport, ref h);
        }
        /// <summary>
        /// 插入打印日志以控制打印的次数。
        /// </summary>
        /// <param name="type"></param>
        /// <param name="orderCode"></param>
        /// <param name="maker"></param>
        public long InsertPrintLog(string type, string orderCode, string maker)
        {
            // The insert and select @@IDENTITY run as one batch, so the id of the new log row
            // comes back. The maker text is converted to a number before it is written.
            return Utility.TypeConvert.ToLng(ExecuteScalar("insert into fmprintlog(cType,cCode,iMakerUser ) values('"
                                + EscapeSql(type) + "','" + EscapeSql(orderCode) + "'," + Utility.TypeConvert.ToLng(maker).ToString() + ");select @@IDENTITY"));
        }

        /// <summary>
        /// 删除打印日志。
        /// </summary>
        /// <param name="logid"></param>
        public void DeletePrintLog(long logid)
        {
            // Removes one log row by the id InsertPrintLog returned.
            ExecuteNonQuery("delete from fmprintlog where iLogId=" + logid.ToString());
        }

        /// <summary>
        /// 取系统图片资源。
        /// </summary>
        /// <param name="imageindex"></param>
        /// <returns></returns>
        public byte[] GetSystemResourceImage(int imageindex)
        {
            // Returns null when no picture row matches or its image column is NULL. Otherwise the
            // stored value is cast to a byte array.
            object re = this.ExecuteScalar("select iImageObj from syspic where iPicIndex=" + imageindex.ToString());
            if (re == null || re == DBNull.Value)
            {
                return null;
            }

            return (byte[])re;
        }
        #region 操作窗项集合
        /// <summary>
        /// 取窗项集合。
        /// </summary>
        /// <returns></returns>
        public List<TALVITOR.Entity.ParameterInfo> LoadQueryParaItems()
        {
            List<TALVITOR.Entity.ParameterInfo> re = new List<TALVITOR.Entity.ParameterInfo>();
            // The query's parameter items are those with cField QueryFilter, in iOrder. Each
            // becomes a ParameterInfo from its index, expression and first filter value.
            DataRow[] drs = this.tblitem.Select("cField='QueryFilter'", "iOrder");
            TALVITOR.Entity.ParameterInfo piValue;
            foreach (DataRow dr in drs)
            {
                piValue = new TALVITOR.Entity.ParameterInfo(TALVITOR.Utility.TypeConvert.ToInt(dr["iId"]).ToString(), TALVITOR.Utility.TypeConvert.ToString(dr["cExpCode"]), TALVITOR.Utility.TypeConvert.ToString(dr["cValue1"]));
                re.Add(piValue);
            }
            return re;
        }
        /// <summary>
        /// 取Query关联动作
        /// </summary>
        /// <param name="qryId"></param>
        /// <returns></returns>
        public DataTable LoadQueryActions(int qryId)
        {
            // Uses the id passed in, not the loaded query's id, so it works without a prior
            // LoadQuery.
            return ExecuteTable("select * from qrydict_action where iQryId=" + qryId.ToString() + " order by iId");
        }
        #endregion
    }
}
