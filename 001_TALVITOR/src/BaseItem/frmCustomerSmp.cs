using System.Collections.Generic;
using System.Data;
using System.Drawing;
using TALVITOR.DAL.BaseItem;
using TALVITOR.Entity;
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
            // The first tree column names the edit box that takes the class of a new customer; it
            // picks from the customer class reference and keeps the class code.
            CLButtonEdit txtClass = AddEdit("GroupCode", "分类", false, 10);
            txtClass.AsTextEditType = TextEditTypeEnum.ButtonEdit;
            txtClass.ReferenceCode = "customerclass";
            AddEdit("CusCode", "编码", false, 190);
            AddEdit("CusName", "名称", false, 370);
            AddEdit("Phone", "电话", true, 550);
            InitBaseItemPara("客户档案(简)");
            lstParentColumns = new List<BaseItemGridColumn>();
            lstParentColumns.Add(new BaseItemGridColumn("GroupCode", "分类编码", 80, "cuscode"));
            lstParentColumns.Add(new BaseItemGridColumn("cusname", "分类名称", 120));
            LoadParentList("customerclass", "客户分类");
        }

        private CLButtonEdit AddEdit(string fieldName, string caption, bool allowEmpty, int left)
        {
            CLButtonEdit txt = new CLButtonEdit();
            txt.Name = fieldName;
            txt.Caption = caption;
            txt.AllowEmpty = allowEmpty;
            txt.Location = new Point(left, 8);
            txt.Size = new Size(170, 20);
            panEdit.Controls.Add(txt);
            return txt;
        }

        /// <summary>
        /// A new customer starts unaudited and in use, as on frmCustomerEdit.
        /// </summary>
        protected override void SetItemValueToDataRow(DataRow drow)
        {
            base.SetItemValueToDataRow(drow);
            if (_status == OrderStatusEnum.Add)
            {
                drow["iauditing"] = 0;
                drow["bstopflag"] = false;
            }
        }

        /// <summary>
        /// 快速筛选：编码或名称包含所输入的文本
        /// </summary>
        protected override string GetFilterByUser(string findChar)
        {
            if (findChar.Length == 0)
            {
                return string.Empty;
            }
            string text = findChar.Replace("'", "''");
            return "(Customer.CusCode like '%" + text + "%' or Customer.CusName like '%" + text + "%')";
        }

        protected override bool DeleteItem(object primaryKeyValue)
        {
            (_dalBase as CommonBaseItem).DeleteRow(primaryKeyValue);
            return true;
        }
    }
}
