namespace TALVITOR.DAL.BaseItemChain
{
    /// <summary>
    /// 门店资料的表名与字段名
    /// </summary>
    public static class BaseShopInfo
    {
        /// <summary>门店表</summary>
        public const string tableShopInfo = "ShopInfo";
        /// <summary>门店与线路的对照表</summary>
        public const string tableRShopRoute = "ShopRoute";
        public const string colShopId = "ShopId";
        public const string colShopCode = "ShopCode";
        public const string colIsActive = "IsActive";
    }

    /// <summary>
    /// 数据库中使用的标志值
    /// </summary>
    public static class CLDBConstant
    {
        /// <summary>
        /// 启用标志
        /// </summary>
        public static class ActiveFlag
        {
            /// <summary>启用</summary>
            public const string Yes = "1";
        }
    }
}
