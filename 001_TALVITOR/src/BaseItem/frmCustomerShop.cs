using TALVITOR.DAL.BaseItem;
using TALVITOR.Win.BaseItem;

namespace TALVITOR
{
    /// <summary>
    /// 客户门店：客户与门店的档案关系(CustomerShop)
    /// </summary>
    public class frmCustomerShop : frmBaseItemRelation
    {
        public frmCustomerShop(string menuId)
            : base("客户门店", menuId)
        {
            _baseItemTableName = "CustomerShop";
            _primaryFieldName1 = "CusCode";
            _primaryFieldName2 = "ShopCode";
            _dalBaseUpdate = new BaseItemRelation(_baseItemTableName);
            InitPara();
        }

        /// <summary>
        /// The grid columns are those of the query; no column needs its own editor.
        /// </summary>
        protected override void InitGridColumns()
        {
        }
    }
}
