using System;
using System.Data;
using TALVITOR.DAL.BaseItem;
using TALVITOR.Win.BaseItem;

namespace TALVITOR
{
    /// <summary>
    /// 客户价格：客户与存货的价格关系(CusInvPrice)，System_GetPrice 从中取客户价
    /// </summary>
    public class frmCustomerPrice : frmBaseItemRelation
    {
        public frmCustomerPrice(string menuId)
            : base("客户价格", menuId)
        {
            _baseItemTableName = "CusInvPrice";
            _primaryFieldName1 = "CusCode";
            _primaryFieldName2 = "InvCode";
            _dalBaseUpdate = new BaseItemRelation(_baseItemTableName);
            InitPara();
        }

        /// <summary>
        /// The grid columns are those of the query; no column needs its own editor.
        /// </summary>
        protected override void InitGridColumns()
        {
        }

        /// <summary>
        /// A row added here is a sale price (PriceType 2) for any unit, valid from today on.
        /// </summary>
        protected override void SearchQuery(bool rebuildFilterSql)
        {
            base.SearchQuery(rebuildFilterSql);
            DataTable table = (DataTable)grid.DataSource;
            table.Columns["PriceType"].DefaultValue = 2;
            table.Columns["InvUnit"].DefaultValue = string.Empty;
            table.Columns["SDate"].DefaultValue = DateTime.Today;
            table.Columns["EDate"].DefaultValue = new DateTime(2099, 12, 31);
            table.Columns["DisRate"].DefaultValue = 100m;
            table.Columns["Promotion"].DefaultValue = false;
        }
    }
}
