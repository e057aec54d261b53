/*
 * Lets the user choose which data an export includes, then stores those choices. The constructor
 * calls _init, which loads the saved sale-price option and fills five check-box trees (inventory
 * classes, customer classes, warehouses, settlement styles, voucher types), then re-checks the
 * codes saved earlier. The caption of each tree's first column is the item name used both to load
 * and to save its codes. tl_AfterCheckNode keeps checks consistent across a tree, and
 * btnEnter_Click replaces all saved codes in one transaction.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTab;
using TALVITOR.DAL.Sys;
using TALVITOR.Win.Forms;

namespace TALVITOR.Win.DBIO
{
    public partial class frmExportDataSetting : CLForm
    {
        private DataItemIO _dalIO;
        /// <summary>
        /// Set while tl_AfterCheckNode changes node checks, so that any AfterCheckNode raised by
        /// those changes returns at once instead of cascading again.
        /// </summary>
        private bool startcheck=false;
        public frmExportDataSetting()
        {
            InitializeComponent();
            // If loading fails, the error is shown and the form is closed and disposed inside its
            // own constructor.
            try
            {
                _init();
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
                this.Close();
                this.Dispose();
            }
        }

        private void _init()
        {
            //初始化数据对象
            _dalIO = new DataItemIO();
            txtExpChangePriceType.Items.Add("参考售价");
            txtExpChangePriceType.Items.Add("最低售价");
            txtExpChangePriceType.Items.Add("参考成本*(100+销售加成率)/100");
            txtExpChangePriceType.Items.Add("零");

            // One connection serves every load below, and the finally block closes it even when a
            // load throws.
            _dalIO.Connect.Open();
            try
            {
                // A negative value means no price change. Otherwise the value is an index into the
                // four items above; for example, 2 selects the cost-times-markup formula. Checking
                // the box enables the combo through chkExpChangePrice_CheckedChanged.
                int iValueType = _dalIO.GetExpChangeSalePriceType();
                if (iValueType >= 0)
                {
                    chkExpChangePrice.Checked = true;
                    txtExpChangePriceType.SelectedIndex = iValueType;
                }

                tlInv.FillTreeNodeUnbound("存货分类", _dalIO.LoadInventoryClass(), true, true);
                tlCus.FillTreeNodeUnbound("客户分类", _dalIO.LoadCustomerClass(), true, true);
                tlWh.FillTreeNodeUnbound("仓库", _dalIO.LoadWarehouse(), true, false);
                tlSTS.FillTreeNodeUnbound("结算方式", _dalIO.LoadSettleStyle(), true, true);
                tlOP.FillTreeNodeUnbound("业务类型", _dalIO.LoadVoucherType(), false, false);

                // This must run after the trees are filled, because it finds nodes by their Tag
                // values.
                FillSelectCodeInTree(tlInv, rgInv);
                FillSelectCodeInTree(tlCus, rgCus);
                FillSelectCodeInTree(tlWh, rgWh);
                FillSelectCodeInTree(tlSTS, rgSTS);
                FillSelectCodeInTree(tlOP, rgOP);
            }
            catch { throw; }
            finally
            {
                _dalIO.Connect.Close();
            }
        }

        private void FillSelectCodeInTree(CLTreeList tree, CLRadioGroup rg)
        {
            // With no saved codes, the radio group and tree are left as they are. Otherwise the
            // second option is selected, and each node whose Tag equals a saved code is checked.
            // Codes with no matching node are skipped.
            DataTable dtbl = _dalIO.LoadExpSelectCode(tree.Columns[0].Caption);
            if (dtbl.Rows.Count == 0) return;

            rg.SelectedIndex = 1;

            // The root is checked before the saved codes are applied.
            tree.Nodes[0].Checked = true;
            foreach (DataRow row in dtbl.Rows)
            {
                DevExpress.XtraTreeList.Nodes.TreeListNode node =
                    tree.FindNodeByTagValue(row[0].ToString());
                if (node != null) node.Checked = true;
            }

        }

        #region 界面事件处理
        private void rgInv_SelectedIndexChanged(object sender, EventArgs e)
        {
            tlInv.Enabled = rgInv.SelectedIndex == 1;
        }

        private void rgWh_SelectedIndexChanged(object sender, EventArgs e)
        {
            tlWh.Enabled = rgWh.SelectedIndex == 1;
        }

        private void rgCus_SelectedIndexChanged(object sender, EventArgs e)
        {
            tlCus.Enabled = rgCus.SelectedIndex == 1;
        }

        private void rgOP_SelectedIndexChanged(object sender, EventArgs e)
        {
            tlOP.Enabled = rgOP.SelectedIndex == 1;
        }

        private void rgSTS_SelectedIndexChanged(object sender, EventArgs e)
        {
            tlSTS.Enabled = rgSTS.SelectedIndex == 1;
        }

        private void chkExpChangePrice_CheckedChanged(object sender, EventArgs e)
        {
            txtExpChangePriceType.Enabled = chkExpChangePrice.Checked;
        }

        private void tl_AfterCheckNode(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
        {
            if (startcheck) return;

            startcheck = true;
            // Copies the clicked node's state to every descendant, whatever their depth.
            foreach (TreeListNode node in e.Node.Nodes)
            {
                node.Checked = e.Node.Checked;
                if (node.Nodes.Count > 0)
                {
                    CheckedSubNode(node, e.Node.Checked);
                }
            }

            //是否勾选所有上级节点
            TreeListNode n = e.Node;
            // Checking a non-root node checks each unchecked ancestor up to the root. Unchecking
            // does not change any ancestors.
            if ((e.Node.Level > 0) && (e.Node.Checked))
            {
                while (n.Level > 0)
                {
                    n = n.ParentNode;
                    if (!n.Checked) n.Checked = true;
                }
            }
            startcheck = false;
        }

        /// <summary>
        /// Depth-first recursion that gives every node under curNode the same state.
        /// </summary>
        private void CheckedSubNode(TreeListNode curNode, bool check)
        {
            foreach (TreeListNode node in curNode.Nodes)
            {
                node.Checked = check;
                if (node.Nodes.Count > 0)
                {
                    CheckedSubNode(node, check);
                }
            }
        }

        private void btnEnter_Click(object sender, EventArgs e)
        {
            // The clear and all the saves share one transaction. On an error it is rolled back and
            // the dialog stays open, leaving the earlier settings untouched.
            _dalIO.BeginTran();

            try
            {
                _dalIO.ClearExpSelectCode();
                // "-1" is stored when the box is unchecked or no item is selected, which _init
                // reads back as no price change.
                _dalIO.SaveExpCode("bExpChangePrice", chkExpChangePrice.Checked
                    && (txtExpChangePriceType.SelectedIndex >= 0) ?
                    txtExpChangePriceType.SelectedIndex.ToString() : "-1");

                SaveExpCode(tlInv);
                SaveExpCode(tlCus);
                SaveExpCode(tlWh);
                SaveExpCode(tlSTS);
                SaveExpCode(tlOP);

                _dalIO.CommitTran();
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                _dalIO.RollbackTran();
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }

        private void SaveExpCode(TreeList tree)
        {
            // The walk starts at the first root, and the root node itself is never saved.
            SaveExpCode(tree.Nodes[0], tree.Columns[0].Caption);
        }

        /// <summary>
        /// Saves the Tag of every checked node at any depth. It still descends into unchecked
        /// nodes, so checked children under an unchecked parent are saved too.
        /// </summary>
        private void SaveExpCode(TreeListNode parentNode, string itemName)
        {
            foreach (TreeListNode node in parentNode.Nodes)
            {      
                if (node.Checked)
                {
                    _dalIO.SaveExpCode(itemName, node.Tag.ToString());
                }

                if (node.Nodes.Count > 0)
                {
                    SaveExpCode(node, itemName);
                }
            }
        }
        #endregion
    }
}
