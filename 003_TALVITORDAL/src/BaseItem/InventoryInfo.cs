using System;

namespace TALVITOR.DAL.BaseItem
{
    /// <summary>
    /// 存货信息(存货编码、自由项、单位及查询出的价格、折扣、成本和重量)，
    /// InventoryHelper 的方法按引用传入并填写查询结果
    /// </summary>
    public struct InventoryInfo
    {
        /// <summary>存货编码</summary>
        public string InvCode;
        /// <summary>自由项1-10</summary>
        public string InvFree1;
        public string InvFree2;
        public string InvFree3;
        public string InvFree4;
        public string InvFree5;
        public string InvFree6;
        public string InvFree7;
        public string InvFree8;
        public string InvFree9;
        public string InvFree10;
        /// <summary>单据使用的计量单位</summary>
        public string InvUnit_A;
        /// <summary>单价</summary>
        public decimal NewPrice;
        /// <summary>折扣率</summary>
        public decimal DisRate;
        /// <summary>成本</summary>
        public decimal Cost;
        /// <summary>重量</summary>
        public decimal InvWeight;
        /// <summary>是否促销价</summary>
        public bool Promotion;
        /// <summary>客户的存货编码</summary>
        public string OtherCode;
    }
}
