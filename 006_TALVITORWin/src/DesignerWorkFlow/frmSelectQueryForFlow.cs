using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using TALVITOR.DAL.Designer;
using TALVITOR.Utility;
using TALVITOR.Win.Forms;

namespace TALVITOR.Win.DesignerWorkFlow
{
    /// <summary>
    /// 报表选择：勾选要在流程中显示的账表菜单(流程的'Q'项目)
    /// </summary>
    public partial class frmSelectQueryForFlow : CLForm
    {
        private WorkFlow _dalFlow;
        private List<string> lstMenuId;
        private bool _haschange;

        public frmSelectQueryForFlow(TALVITOR.Entity.WorkFlowType flowType, int flowId)
        {
            InitializeComponent();
            try
            {
                _dalFlow = new WorkFlow(flowType);
                _dalFlow.LoadWorkFlow(flowId);
                if (_dalFlow.TblMain.Rows.Count == 0)
                { throw new Exception("读取流程信息失败！"); }

                // Section 'Q' rows are the flow's reports; they fill the chosen list in tab order.
                lstMenuId = new List<string>();
                foreach (DataRow dr in _dalFlow.TblItem.Select("citemsection='Q'", "itabindex"))
                {
                    lstMenuId.Add(TypeConvert.ToString(dr["cmenuid"]));
                    lstSelected.Items.Add(TypeConvert.ToString(dr["citemname"]));
                }

                LoadMenuList();
            }
            catch (Exception ex)
            { MsgBox.ShowErrorMessage(ex.Message, this.Text); }
        }

        private void LoadMenuList()
        {
            List<BaseItem.BaseItemGridColumn> lstColumns = new List<BaseItem.BaseItemGridColumn>();
            lstColumns.Add(new BaseItem.BaseItemGridColumn("cmenuname", "功能名称", 150));
            lstColumns.Add(new BaseItem.BaseItemGridColumn("cmenuid", "菜单ID", 0));
            this.tlMenu.CreateTreeColumn(lstColumns);

            DataTable tblMenu = _dalFlow.LoadUserAllMenuList(TALVITOR.DBUtility.LoginInformation.LoginUserId);
            foreach (DataRow dr in tblMenu.Select("igrade=0", "iorder"))
            {
                TreeListNode node = this.tlMenu.AppendNode(new object[] { TypeConvert.ToString(dr["cmenuname"]), TypeConvert.ToString(dr["cmenuid"]) }, null);
                node.ImageIndex = node.SelectImageIndex = 1;
                if (!AppendToSubItem(tblMenu, "cmenuid like '" + TypeConvert.ToString(dr["cmenuid"]).Replace("'", "''") + "%'", 1, node))
                {
                    this.tlMenu.Nodes.Remove(node);
                }
            }
        }

        /// <summary>
        /// Only report menus (a command that opens frmBaseQuery) are listed; a folder without any
        /// report under it is left out. Returns whether anything was added under parentNode.
        /// </summary>
        private bool AppendToSubItem(DataTable tblMenu, string filterSql, int grade, TreeListNode parentNode)
        {
            bool hasItem = false;
            foreach (DataRow dr in tblMenu.Select(filterSql + " and igrade=" + grade.ToString(), "cparentmenuid, iorder"))
            {
                bool endGrade = TypeConvert.ToBool(dr["bendgrade"]);
                if (endGrade && TypeConvert.ToString(dr["ccommand"]).IndexOf("frmBaseQuery", StringComparison.OrdinalIgnoreCase) < 0)
                {
                    continue;
                }
                TreeListNode nodeItem = this.tlMenu.AppendNode(new object[] { TypeConvert.ToString(dr["cmenuname"]), TypeConvert.ToString(dr["cmenuid"]) }, parentNode);
                nodeItem.Tag = dr["cmenuid"];
                if (endGrade)
                {
                    nodeItem.ImageIndex = nodeItem.SelectImageIndex = 0;
                }
                else
                {
                    nodeItem.ImageIndex = nodeItem.SelectImageIndex = 1;
                    if (!AppendToSubItem(tblMenu, "cmenuid like '" + TypeConvert.ToString(dr["cmenuid"]).Replace("'", "''") + "%'", grade + 1, nodeItem))
                    {
                        parentNode.Nodes.Remove(nodeItem);
                        continue;
                    }
                }
                hasItem = true;
            }
            return hasItem;
        }

        private void SelectNodeToList(TreeListNode node)
        {
            // Only report leaves can be chosen, and each one once.
            if (node == null || node.Nodes.Count > 0 || node.Tag == null)
            { return; }
            string menuId = TypeConvert.ToString(node.Tag);
            if (lstMenuId.Contains(menuId))
            { return; }
            lstMenuId.Add(menuId);
            lstSelected.Items.Add(node.GetDisplayText(0));
            this._haschange = true;
        }

        private void RemoveNodeFromList()
        {
            // The id goes first: removing the list item changes SelectedIndex.
            if (lstSelected.SelectedIndex >= 0)
            {
                lstMenuId.RemoveAt(lstSelected.SelectedIndex);
                lstSelected.Items.RemoveAt(lstSelected.SelectedIndex);
                this._haschange = true;
            }
        }

        private void tlMenu_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                DevExpress.XtraTreeList.TreeListHitInfo hInfo = this.tlMenu.CalcHitInfo(this.tlMenu.PointToClient(MousePosition));
                this.SelectNodeToList(hInfo.Node);
            }
        }

        private void lstSelected_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (lstSelected.IndexFromPoint(e.Location) == lstSelected.SelectedIndex)
            {
                this.RemoveNodeFromList();
            }
        }

        private void btnInsert_Click(object sender, EventArgs e)
        {
            this.SelectNodeToList(tlMenu.FocusedNode);
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            this.RemoveNodeFromList();
        }

        private void btnEnter_Click(object sender, EventArgs e)
        {
            if (!this._haschange)
            { this.Close(); return; }

            try
            {
                // The old 'Q' rows are replaced by the chosen list; nothing is saved until
                // UpdateData runs in the transaction below.
                foreach (DataRow dr in _dalFlow.TblItem.Select("citemsection='Q'"))
                {
                    dr.Delete();
                }
                int flowId = TypeConvert.ToInt(_dalFlow.TblMain.Rows[0]["iflowid"]);
                int itemId = TypeConvert.ToInt(_dalFlow.TblItem.Compute("max(iitemid)", "")) + 1;
                for (int i = 0; i < lstMenuId.Count; i++)
                {
                    DataRow dr = _dalFlow.TblItem.NewRow();
                    dr["iflowid"] = flowId;
                    dr["citemsection"] = "Q";
                    dr["iitemid"] = itemId++;
                    dr["cmenuid"] = lstMenuId[i];
                    dr["citemcaption"] = dr["citemname"] = lstSelected.Items[i].ToString();
                    dr["itabindex"] = i;
                    dr["iitemtype"] = 0;
                    // The desktop groups reports by this image name, one icon per group.
                    dr["bresourceimage"] = true;
                    dr["cresourceimagename"] = _dalFlow.GetMenuImageName(lstMenuId[i]);
                    // Reports are listed one under another, 26 units apart, as the desktop draws
                    // them.
                    dr["icox"] = 60;
                    dr["icoy"] = 50 + 26 * i;
                    dr["iwidth"] = 138;
                    dr["iheight"] = 23;
                    _dalFlow.TblItem.Rows.Add(dr);
                }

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
