namespace TALVITOR.DAL.BaseItem.Sql
{
    /// <summary>
    /// 旧版单价与成本查询的存储过程名
    /// </summary>
    public static class Sql88
    {
        /// <summary>进价</summary>
        public const string GetPurchasePrice = "Sql88_GetPurchasePrice";
        /// <summary>售价</summary>
        public const string GetSalePrice = "Sql88_GetSalePrice";
        /// <summary>零售价</summary>
        public const string GetFuquansSalePrice = "Sql88_GetFuquansSalePrice";
        /// <summary>最近一次进价</summary>
        public const string KJ_PUR_PRICE_LAST_TIME = "Sql88_GetPurchasePriceLastTime";
        /// <summary>最近一次售价</summary>
        public const string KJ_SALE_PRICE_LAST_TIME = "Sql88_GetSalePriceLastTime";
        /// <summary>客户的存货编码</summary>
        public const string GetInventoryOtherCode = "Sql88_GetInventoryOtherCode";
        /// <summary>成本价</summary>
        public const string GetCostPrice = "Sql88_GetCostPrice";
    }
}
