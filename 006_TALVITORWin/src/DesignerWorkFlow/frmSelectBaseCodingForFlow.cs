/*
 * Lets the user choose leaf menus from a tree of menus the logged-in user can reach and saves them
 * as a work flow's 'B'-section items. The constructor loads the flow, fills two index-aligned
 * lists (menu ids in lstMenuId, display names in lstSelected) from the existing 'B' rows, then
 * builds the tree. Leaves are added by double-click, the insert button or drag-and-drop, and
 * removed by the remove button or by double-clicking a selected entry. On confirm, if anything
 * changed, every existing 'B' row is deleted and rebuilt from the two lists, then saved in one
 * transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using TALVITOR.Win.Forms;
using TALVITOR.DAL.Designer;

namespace TALVITOR.Win.DesignerWorkFlow
{
    public partial class frmSelectBaseCodingForFlow : CLForm
    {
        /// <summary>
        /// Holds the flow's TblMain and TblItem tables, which the confirm step edits and saves.
        /// </summary>
        private WorkFlow _dalFlow;
        /// <summary>
        /// Entry i is the menu id of lstSelected.Items[i]; add and remove keep the two in step, and
        /// the save loop relies on it.
        /// </summary>
        private List<string> lstMenuId;
        /// <summary>
        /// Set by every add or remove; while false, confirm closes without writing anything.
        /// </summary>
        private bool _haschange;
        /// <summary>
        /// Node under the cursor at the last left mouse press, or null; MouseMove uses it as the
        /// drag source.
        /// </summary>
        private DevExpress.XtraTreeList.Nodes.TreeListNode currentNode;

        public frmSelectBaseCodingForFlow(TALVITOR.Entity.WorkFlowType flowType, int flowId)
        {
            InitializeComponent();
            try
            {
                _dalFlow = new WorkFlow(flowType);
                _dalFlow.LoadWorkFlow(flowId);
                // An empty main table means the flow was not loaded; the throw jumps to the catch,
                // which shows the message and skips filling the lists and tree.
                if (_dalFlow.TblMain.Rows.Count == 0)
                { throw new Exception("读取流程信息失败！"); }

                lstMenuId = new List<string>();
                // The order of the rows returned here sets the starting order of both lists, so
                // index i in each refers to the same item.
                DataRow[] drs = _dalFlow.TblItem.Select("citemsection='B'");
                foreach (DataRow dr in drs)
                {
                    lstMenuId.Add(TALVITOR.Utility.TypeConvert.ToString(dr["cmenuid"]));
                    lstSelected.Items.Add(TALVITOR.Utility.TypeConvert.ToString(dr["citemname"]));
                }

                LoadMenuList();
            }
            catch (Exception ex)
            { MsgBox.ShowErrorMessage(ex.Message, this.Text); }
        }


        #region "流程方向图"

        /// <summary>
        /// Builds a name column and a zero-width id column, then starts the recursion at grade 1
        /// with no filter and no parent, so grade-1 rows become root nodes.
        /// </summary>
        private void LoadMenuList()
        {
            List<BaseItem.BaseItemGridColumn> lstColumns = new List<BaseItem.BaseItemGridColumn>();
            lstColumns.Add(new BaseItem.BaseItemGridColumn("cmenuname", "功能名称", 150));
            lstColumns.Add(new BaseItem.BaseItemGridColumn("cmenuid", "菜单ID", 0));
            this.tlMenu.CreateTreeColumn(lstColumns);

            DataTable tblMenu = _dalFlow.LoadUserBaseCodeMenuList(TALVITOR.DBUtility.LoginInformation.LoginUserId);
            AppendToSubItem(tblMenu, "", 1, null);
        }

        private void AppendToSubItem(DataTable tblMenu, string filterSql, int grade, DevExpress.XtraTreeList.Nodes.TreeListNode parentNode)
        {
            // Children are found by id prefix and grade, not by cparentmenuid. Example: the root
            // call gives " igrade=1"; for a folder with id "01" the next call gives "cmenuid like
            // '01%' and igrade=2", matching "0101" and "0102".
            DataRow[] drs = tblMenu.Select(filterSql + (filterSql.Length > 0 ? " and" : "") + " igrade=" + grade.ToString(), "cparentmenuid, iorder");
            if (drs.Length == 0)
            { return; }

            DevExpress.XtraTreeList.Nodes.TreeListNode nodeItem = null;
            try
            {
                foreach (DataRow dr in drs)
                {
                    nodeItem = this.tlMenu.AppendNode(new object[] { TALVITOR.Utility.TypeConvert.ToString(dr["cmenuname"]), TALVITOR.Utility.TypeConvert.ToString(dr["cmenuid"]) }, parentNode);
                    // SelectNodeToList reads this Tag back as the menu id.
                    nodeItem.Tag = dr["cmenuid"];

                    // Rows flagged bendgrade are leaves, so the recursion stops there.
                    if (TALVITOR.Utility.TypeConvert.ToBool(dr["bendgrade"]))
                    {//功能菜单项,不用再向下找数据了,直接设下图标
                        nodeItem.ImageIndex = 0;
                        nodeItem.SelectImageIndex = 0;
                    }
                    else
                    {
                        nodeItem.ImageIndex = nodeItem.SelectImageIndex = 1;
                        // The expand and collapse handlers switch folder nodes between image 1 and
                        // image 2.
                        nodeItem.StateImageIndex = 2;
                        this.AppendToSubItem(tblMenu, "cmenuid like '" + TALVITOR.Utility.TypeConvert.ToString(dr["cmenuid"]) + "%'", grade + 1, nodeItem);
                    }
                }
            }
            catch { throw; }
        }

        //图标的更换 因为原来的生成图标的方式，点击了旁边不能更新，所以用下面的方法更新Display.
        private void tlFlow_AfterCollapse(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
        {
            // Only nodes whose state image is not 0 are changed; collapsing sets all three image
            // indexes to 1.
            if (e.Node.StateImageIndex != 0)
            {
                e.Node.ImageIndex = e.Node.StateImageIndex = e.Node.SelectImageIndex = 1;
            }
        }

        private void tlFlow_AfterExpand(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
        {
            if (e.Node.StateImageIndex != 0)
            {
                // Expanding sets all three image indexes to 2.
                e.Node.ImageIndex = e.Node.StateImageIndex = e.Node.SelectImageIndex = 2;
            }
        }

        private void tlMenu_MouseDoubleClick(object sender, MouseEventArgs e)
        {//双击菜单项
            if (e.Button == MouseButtons.Left)
            {
                // The hit test uses the current cursor position in tree coordinates. A node with
                // children is ignored, so only leaves are added.
                DevExpress.XtraTreeList.TreeListHitInfo hInfo = this.tlMenu.CalcHitInfo(this.tlMenu.PointToClient(MousePosition));
                if (hInfo.Node != null && hInfo.Node.Nodes.Count == 0)
                {
                    this.SelectNodeToList(hInfo.Node);
                }
            }
        }


        private void tlMenu_MouseDown(object sender, MouseEventArgs e)
        {
            // Cleared on every press, so a right-button press or a press on empty space leaves no
            // drag source.
            currentNode = null;
            if (e.Button == MouseButtons.Left)
            {
                DevExpress.XtraTreeList.TreeListHitInfo hInfo = this.tlMenu.CalcHitInfo(this.tlMenu.PointToClient(MousePosition));
                currentNode = hInfo.Node;
                if (currentNode != null)
                {
                    currentNode.GetDisplayText(0);
                }
            }
        }

        private void tlMenu_MouseMove(object sender, MouseEventArgs e)
        {//按住菜单项的节点DRAG
            if (e.Button == MouseButtons.Left)
            {
                if (currentNode == null)
                { return; }
                // The drag starts only while the left button is held over a leaf, and it carries
                // the node itself.
                if (currentNode.Nodes.Count == 0)
                {
                    this.tlMenu.DoDragDrop(currentNode, DragDropEffects.Copy);
                }
            }
        }

        private void lstSelected_DragEnter(object sender, DragEventArgs e)
        {
            // DoDragDrop stores the node under its type's full name, so only drags from the tree
            // get the Copy effect.
            if (e.Data.GetDataPresent(typeof(DevExpress.XtraTreeList.Nodes.TreeListNode).ToString()))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        private void lstSelected_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(DevExpress.XtraTreeList.Nodes.TreeListNode).ToString()))
            {
                DevExpress.XtraTreeList.Nodes.TreeListNode node = (DevExpress.XtraTreeList.Nodes.TreeListNode)e.Data.GetData(typeof(DevExpress.XtraTreeList.Nodes.TreeListNode).ToString());
                if (node != null)
                {
                    this.SelectNodeToList(node);
                }
            }
        }
        #endregion

        private void btnInsert_Click(object sender, EventArgs e)
        {
            try
            {
                // Adds the focused node only if it is a leaf.
                if (tlMenu.FocusedNode != null && tlMenu.FocusedNode.Nodes.Count == 0)
                { this.SelectNodeToList(tlMenu.FocusedNode); }
            }
            catch (Exception ex)
            { MsgBox.ShowErrorMessage(ex.Message, this.Text); }

        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            try
            {
                this.RemoveNodeFromList();
            }
            catch (Exception ex)
            { MsgBox.ShowErrorMessage(ex.Message, this.Text); }
        }

        private void SelectNodeToList(DevExpress.XtraTreeList.Nodes.TreeListNode node)
        {
            if (node == null)
            { return; }

            string menuId = TALVITOR.Utility.TypeConvert.ToString(node.Tag);
            string menuName = node.GetDisplayText(0);

            // A menu id already in the list is ignored, so each menu appears once, whichever way
            // it is added.
            if (lstMenuId.Contains(menuId))
            { return; }

            lstMenuId.Add(menuId);
            lstSelected.Items.Add(menuName);
            this._haschange = true;
        }

        private void RemoveNodeFromList()
        {
            if (lstSelected.SelectedIndex >= 0)
            {
                // The id is removed first because removing the list item can change SelectedIndex.
                lstMenuId.RemoveAt(lstSelected.SelectedIndex);
                lstSelected.Items.RemoveAt(lstSelected.SelectedIndex);
                this._haschange = true;
            }
        }

        private void lstSelected_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Removes only when the double-click lands on the item that is already selected. A
            // click on empty space gives -1, and RemoveNodeFromList ignores a negative index.
            if (lstSelected.IndexFromPoint(e.Location) == lstSelected.SelectedIndex)
            {
                this.RemoveNodeFromList();
            }
        }

        private void btnEnter_Click(object sender, EventArgs e)
        {
            if (!this._haschange)
            { this.Close(); return; }

            try
            {
                //1、执行删除已有的基础档案菜单
                DataRow[] drs = _dalFlow.TblItem.Select("citemsection='B'");
                // Marks the existing 'B' rows for deletion before the new set is added.
                foreach (DataRow dr in drs)
                {
                    dr.Delete();
                }
                //2、执行新添加的基础档案
                int flowId = TALVITOR.Utility.TypeConvert.ToInt(_dalFlow.TblMain.Rows[0]["iflowid"]);
                // New item ids continue after the table's highest iitemid; for example, a maximum
                // of 7 gives 8, 9 and so on.
                int itemId = TALVITOR.Utility.TypeConvert.ToInt(_dalFlow.TblItem.Compute("max(iitemid)", "")) + 1;
                for (int i = 0; i < lstMenuId.Count; i++)
                {
                    DataRow dr = _dalFlow.TblItem.NewRow();
                    dr["iflowid"] = flowId;
                    dr["citemsection"] = "B";
                    dr["iitemid"] = itemId++;
                    dr["cmenuid"] = lstMenuId[i];
                    // The caption and the name both take the display text at the same index as
                    // lstMenuId[i].
                    dr["citemcaption"] = dr["citemname"] = lstSelected.Items[i].ToString();

                    dr["itabindex"] = i;
                    dr["iitemtype"] = 0;
                    string imageName = _dalFlow.GetMenuImageName(lstMenuId[i]);
                    dr["bresourceimage"] = true;
                    dr["cresourceimagename"] = imageName;
                    // Items are laid out in one row 90 pixels apart, each 85 wide: i=0 gives x=33,
                    // i=1 gives 123, i=2 gives 213.
                    dr["icox"] = 33 + 90 * i;
                    dr["icoy"] = 12;
                    dr["iwidth"] = 85;
                    dr["iheight"] = 58;

                    _dalFlow.TblItem.Rows.Add(dr);
                }

                // If the save fails, the transaction is rolled back and the error goes to the
                // outer catch. That shows the message and leaves the form open without setting
                // DialogResult OK.
                _dalFlow.BeginTran();
                try
                {
                    _dalFlow.UpdateData(); _dalFlow.CommitTran();
                }
                catch { _dalFlow.RollbackTran(); throw; }

                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            { MsgBox.ShowErrorMessage(ex.Message, this.Text); }
        }
    }
}
