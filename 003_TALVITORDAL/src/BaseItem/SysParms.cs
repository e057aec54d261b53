using System;
using TALVITOR.DBUtility;

namespace TALVITOR.DAL.BaseItem
{
    /// <summary>
    /// 存货价格使用的系统参数，取自参数缓存(tbl_sysset 的同名参数)
    /// </summary>
    public static class SysParms
    {
        /// <summary>参与单价计算的自由项列表，以逗号分隔</summary>
        public static string InvFreeItems
        {
            get { return PubConstant.GetAppSetting("InvFreeItems"); }
        }

        /// <summary>
        /// 五个价格来源是否启用，每位一个：1客户价格 2客户分类价格 3客户折扣 4客户分类折扣 5客户存货折扣
        /// </summary>
        public static string UsePriceEnable
        {
            get { return PubConstant.GetAppSetting("UsePriceEnable").PadRight(5, '0'); }
        }

        /// <summary>是否按计量单位定价(1是)</summary>
        public static int UseUnitPrice
        {
            get { return PubConstant.GetAppSettingInteger("UseUnitPrice"); }
        }

        /// <summary>非促销客户价格是否取存货最新价</summary>
        public static bool NonPromotionIncludePriceNew
        {
            get { return PubConstant.GetAppSettingBoolean("NonPromotionIncludePriceNew"); }
        }
    }
}
