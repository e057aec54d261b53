/*
 * Reads, deletes and saves the CardTypeItem rows for one card type code, on top of the CardType
 * base item. One CardTypeItem adapter is built in the constructor and reused for every save. Reads
 * and deletes build their SQL text with the code quote-escaped.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OracleClient;
using TALVITOR.Entity;

namespace TALVITOR.DAL.BaseItemChain
{
    public class CardType : BaseItem.CommonBaseItem
    {
        private DbDataAdapter daItem;

        /// <summary>
        /// 构造函数(卡类型表CardType)
        /// </summary>
        public CardType()
            : base("CardType")
        {
            _Init();
        }

        private void _Init()
        {
            if (daItem == null)
            {
                daItem = CreateDataAdapter("CardTypeItem", string.Empty, true);
            }
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside one quoted SQL literal; null stays
        /// null and then puts nothing between the quotes.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        public DataTable LoadCardTypeItemList(string cardTypeCode)
        {
            return ExecuteTable("Select * from CardTypeItem where CardTypeCode='" + EscapeSqlText(cardTypeCode) + "'");
        }

        public void DeleteCardTypeItemList(string cardTypeCode)
        {
            string sql = "Delete CardTypeItem where CardTypeCode='" + EscapeSqlText(cardTypeCode) + "'";
            ExecuteNonQuery(sql);
        }

        public void UpdateCardTypeItemList(DataTable tblCardTypeItem)
        {
            UpdateDataTable(daItem, tblCardTypeItem, "CardTypeItem");
        }
    }
}
