namespace TALVITOR.DAL.Designer
{
    /// <summary>
    /// 查询设计(Query)所用的表名
    /// </summary>
    public static class TableOrViewName
    {
        /// <summary>
        /// 查询设计表(Designer架构)
        /// </summary>
        public static class Designer
        {
            // The designed queries are the ones QueryApply runs.
            public const string Designer_Query = "qrydict";
            public const string Designer_QueryItem = "qrydict_detail";
            public const string Designer_QuerySourceTable = "qrydict_table";
            public const string Designer_DataType = "Designer.DataType";
            public const string Designer_RDRecord = "Designer.RDRecord";
        }

        /// <summary>
        /// 存货相关表
        /// </summary>
        public static class Inventory
        {
            public const string Inventory_SupplierPriceType = "Inventory_SupplierPriceType";
        }

        /// <summary>
        /// 系统表；Sys_Sub在系统库中
        /// </summary>
        public static class Sys
        {
            public const string Sys_Account = "Sys_Account";
            public const string Sys_AllTables = "Sys_AllTables";
            public const string Sys_AllFields = "Sys_AllFields";
            public const string Sys_DataGrant = "Sys_DataGrant";
            public const string Sys_Sub = "t_sys_sub";
            public const string Sys_TableRelationShips = "Sys_TableRelationShips";
        }
    }
}
