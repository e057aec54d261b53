/*
 * Reads the store table TBMBASE and two lookup tables through the inherited ExecuteScalar and
 * ExecuteTable helpers, building each query as a SQL string.
 */
using TALVITOR.DAL.BaseItem;
using TALVITOR.DBUtility;
using TALVITOR.Entity;
using TALVITOR.Utility;
using System;

using System.Data;

namespace TALVITOR.DAL.BaseItemChain
{
    public class Shop : CommonBaseItem
    {

        /// <summary>
        /// 构造函数(门店档案表TBMBASE)
        /// </summary>
        public Shop()
            : base("TBMBASE")
        {
            _Init();
        }

        private void _Init()
        {
     
        }

        #region Function

        /// <summary>
        /// 判断SignId是否已经存在
        /// </summary>
        public bool ExistSignID(string originShopCode, string newSignID)
        {
            // True when a row other than the shop with originShopCode already holds newSignID;
            // null arguments become empty strings and each single quote is doubled, so O'K is sent
            // as 'O''K'.
            return null != ExecuteScalar("SELECT SIGN_VALUE FROM TBMBASE WHERE SIGN_VALUE='" + (newSignID ?? string.Empty).Replace("'", "''") + "' AND  SHOP_CODE != '" + (originShopCode ?? string.Empty).Replace("'", "''") +"'");      
        }


        public DataTable LoadPriceClass()
        {
            // Price classes come back ordered by SEQ_NO.
            return ExecuteTable("SELECT * FROM TBMSHOPPRICECLASS ORDER BY SEQ_NO");
        }

        public DataTable LoadTerm()
        {
            return ExecuteTable("SELECT * FROM TBCOMREALM WHERE REALM_TYPE='TS'");
        }


        public int GetShopCount()
        {
            return TypeConvert.ToInt(ExecuteScalar("select count(1) from TBMBASE t where " + PubConstant.FactoryName + "'"));
        }

        #endregion
    }
}
