namespace TALVITOR.DAL.Designer
{
    /// <summary>
    /// 表格报表设计(GridReport)所用的表名、字段名与语句。语句中的@RTP_ID由调用者替换为查询号。
    /// </summary>
    public static class DALRptConsant
    {
        public const string RptMainTableName = "SysRptMain";
        public const string RptItemTableName = "SysRptItem";
        public const string RptId = "RTP_Id";
        public const string RptItemCode = "ItemCode";
        /// <summary>
        /// 报表主表中报表数据来源的查询号
        /// </summary>
        public const string RptQueryId = "QryId";
        public const string SourceItemName = "SourceItemName";
        /// <summary>
        /// 报表数据来源查询的可选项目(查询的Select项)
        /// </summary>
        public const string SelectRptItemSql = "SELECT cCaption AS SourceItemName,cFldCode AS ItemCode,iOrder FROM qrydict_detail WHERE bselect=1 AND iQryId=@RTP_ID ORDER BY iOrder";
        public const string SelectRptqueryLen = "SELECT COUNT(*) FROM qrydict_detail WHERE bselect=1 AND iQryId=@RTP_ID";
    }
}
