namespace TALVITOR.DAL.Designer
{
    /// <summary>
    /// 查询设计(Query)所用表的字段名
    /// </summary>
    public static class PubSQLColumn
    {
        #region 查询主体(qrydict)
        public const string Query_QueryId = "iQryId";
        public const string Query_QueryCode = "cQueryName";
        public const string Query_SubId = "cSub";
        public const string Query_IsStop = "IsStop";
        public const string Query_SortIndex = "SortIndex";
        #endregion

        #region 查询项目(qrydict_detail)
        public const string QueryItem_ItemNo = "cfldcode";
        public const string QueryItem_ItemCode = "ItemCode";
        public const string QueryItem_ItemName = "ItemName";
        public const string QueryItem_ItemDataIndex = "ItemDataIndex";
        public const string QueryItem_SQLString = "SQLString";
        public const string QueryItem_ParaType = "ParaType";
        public const string QueryItem_ParaValue = "ParaValue";
        public const string QueryItem_Precision = "Precision";
        public const string QueryItem_ShowAlign = "ShowAlign";
        public const string QueryItem_ShowData = "ShowData";
        public const string QueryItem_ShowOrder = "ShowOrder";
        public const string QueryItem_ShowZeroIsEmpty = "ShowZeroIsEmpty";
        public const string QueryItem_SortIndex = "iindex";
        public const string QueryItem_UseThousandsSeparator = "UseThousandsSeparator";
        public const string QueryItem_AddNew = "AddNew";
        public const string QueryItem_Edit = "Edit";
        public const string QueryItem_IsData = "IsData";
        public const string QueryItem_IsHide = "IsHide";
        public const string QueryItem_IsNameField = "IsNameField";
        public const string QueryItem_IsParameter = "IsParameter";
        public const string QueryItem_IsReadOnly = "IsReadOnly";
        public const string QueryItem_IsSortTotalField = "IsSortTotalField";
        #endregion

        #region 查询数据源(qrydict_table)
        public const string QuerySourceTable_SourceIndex = "irelationindex";
        #endregion

        #region 系统表
        public const string AllTables_TableName = "TableName";
        public const string AllTables_IsStop = "IsStop";
        public const string AllTables_IsVoucherClass = "IsVoucherClass";
        public const string AllTables_SortIndex = "SortIndex";
        /// <summary>
        /// 账套编码(系统库ACCOUNT表，Sys.Account.LoadAccountList的结果)
        /// </summary>
        public const string Account_AccountCode = "ACCT_CODE";
        public const string Account_Status = "Status";
        public const string DataType_SortIndex = "SortIndex";
        public const string Sub_Status = "status";
        public const string SupplierPriceType_PriceType = "PriceType";
        public const string TableRelationShips_KeyField = "KeyField";
        public const string TableRelationShips_ParentKeyField = "ParentKeyField";
        public const string TableRelationShips_ParentTable = "ParentTable";
        #endregion
    }
}
