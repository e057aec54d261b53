using System.Collections.Generic;
using System.Drawing;
using TALVITOR.DAL.BaseItem;
using TALVITOR.Win.BaseItem;
using TALVITOR.Win.Forms;

namespace TALVITOR
{
    /// <summary>
    /// 客户档案：按客户分类列出客户，编辑窗体为frmCustomerEdit
    /// </summary>
    public class frmCustomer : AdvanceBaseItemForm
    {
        public frmCustomer(string menuId)
            : base(menuId, "客户档案")
        {
            _dalBase = new Customer();
            lstParentColumns = new List<BaseItemGridColumn>();
            // The class code is selected as GroupCode, the customer field that CreateParentFilter
            // matches a class node on.
            lstParentColumns.Add(new BaseItemGridColumn("GroupCode", "分类编码", 80, "cuscode"));
            lstParentColumns.Add(new BaseItemGridColumn("cusname", "分类名称", 120));
            LoadParentList("customerclass", "客户分类");
        }

        protected override void CreateEditForm()
        {
            _editForm = new frmCustomerEdit((CommonBaseItem)_dalBase, _menuId);
        }
    }

    /// <summary>
    /// 客户档案编辑：编码、名称、分类、电话、地址
    /// </summary>
    public class frmCustomerEdit : AdvanceBaseItemFormEdit
    {
        public frmCustomerEdit(CommonBaseItem dalTable, string menuId)
            : base(dalTable, menuId)
        {
            this.Text = "客户档案";
            // The key box must sit in clGroupBox1, where NewCode looks for it.
            AddEdit(clGroupBox1, "CusCode", "编码", false, new Point(8, 28), 150);
            AddEdit(clGroupBox1, "CusName", "名称", false, new Point(165, 28), 160);
            _txtParent = AddEdit(xtraTabPage1, "GroupCode", "分类", false, new Point(10, 12), 290);
            _txtParent.AsTextEditType = TextEditTypeEnum.ButtonEdit;
            _txtParent.ReferenceCode = "customerclass";
            AddEdit(xtraTabPage1, "Phone", "电话", true, new Point(10, 40), 290);
            AddEdit(xtraTabPage1, "Address", "地址", true, new Point(10, 68), 290);
            InitBaseItemPara();
        }

        private static CLButtonEdit AddEdit(System.Windows.Forms.Control parent, string fieldName, string caption, bool allowEmpty, Point location, int width)
        {
            CLButtonEdit txt = new CLButtonEdit();
            txt.Name = fieldName;
            txt.Caption = caption;
            txt.AllowEmpty = allowEmpty;
            txt.Location = location;
            txt.Size = new Size(width, 20);
            parent.Controls.Add(txt);
            return txt;
        }
    }
}
