using System.Collections.Generic;
using System.Drawing;
using TALVITOR.DAL.BaseItem;
using TALVITOR.Win.BaseItem;
using TALVITOR.Win.Forms;

namespace TALVITOR
{
    /// <summary>
    /// 客户档案(简)：客户列表与行内编辑面板
    /// </summary>
    public class frmCustomerSmp : AdvanceBaseItemFormSmp
    {
        public frmCustomerSmp(string menuId)
            : base(menuId, "客户档案")
        {
            _dalBase = new Customer();
            // The first tree column names the edit box that takes the class of a new customer.
            AddEdit("GroupCode", "分类", 10);
            AddEdit("CusCode", "编码", 190);
            AddEdit("CusName", "名称", 370);
            AddEdit("Phone", "电话", 550);
            InitBaseItemPara("客户档案(简)");
            lstParentColumns = new List<BaseItemGridColumn>();
            lstParentColumns.Add(new BaseItemGridColumn("GroupCode", "分类编码", 80, "cuscode"));
            lstParentColumns.Add(new BaseItemGridColumn("cusname", "分类名称", 120));
            LoadParentList("customerclass", "客户分类");
        }

        private void AddEdit(string fieldName, string caption, int left)
        {
            CLButtonEdit txt = new CLButtonEdit();
            txt.Name = fieldName;
            txt.Caption = caption;
            txt.Location = new Point(left, 8);
            txt.Size = new Size(170, 20);
            panEdit.Controls.Add(txt);
        }

        protected override bool DeleteItem(object primaryKeyValue)
        {
            (_dalBase as CommonBaseItem).DeleteRow(primaryKeyValue);
            return true;
        }
    }
}
