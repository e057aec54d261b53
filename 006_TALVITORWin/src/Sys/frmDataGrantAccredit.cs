/*
 * Edits one user's data permissions for one grant type at a time. The constructor stores the
 * data-access object, user and grant id, then fills the grant combo, keeping lstGrant parallel to
 * its items. Choosing a grant type loads that type's source items and the user's grant rows into
 * the tree, with one read and one write checkbox per item. Editing cells keeps write-implies-read
 * and pushes changes down to child nodes. Enter writes the tree back into _tblUserGrant, keyed by
 * enumcodevalue, and saves the changed rows in one transaction before closing with OK.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using TALVITOR.Utility;
using TALVITOR.DAL.Sys;
using TALVITOR.Entity;
using DevExpress.XtraTreeList.Nodes;

namespace TALVITOR.Win.Sys
{
    public partial class frmDataGrantAccredit : TALVITOR.Win.Forms.CLForm
    {
        #region 变量

        /// <summary>
        /// Data-access object passed in by the caller; it supplies every load, the save and the
        /// transaction calls.
        /// </summary>
        private DataItemGrant _dalGrant;
        /// <summary>
        /// The user's grant rows for the selected grant type, reloaded on each combo change and
        /// edited in place by the save methods.
        /// </summary>
        private DataTable _tblUserGrant;
        private int _userId;
        /// <summary>
        /// Grant ids in the same order as cmbGrants items, so cmbGrants.SelectedIndex indexes it
        /// directly.
        /// </summary>
        private List<string> lstGrant;
        /// <summary>
        /// Grant type currently shown; it is written into granttypecode on new rows and changes
        /// whenever the combo selection does.
        /// </summary>
        private string _grantId = string.Empty;

        #endregion

        #region 构造函数

        /// <summary>
        /// Any exception during setup is shown in a message box rather than thrown, so the form
        /// still opens, possibly with an empty combo.
        /// </summary>
        public frmDataGrantAccredit(DataItemGrant dalGrant, int userId, string userName, string grandId)
        {
            InitializeComponent();
            try
            {
                _dalGrant = dalGrant;
                _grantId = grandId;
                _userId = userId;
                txtUser.Text = userName;
                _init();
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }

        #endregion

        #region 私有函数

        /// <summary>
        /// Fills the combo and the parallel id list, and preselects the entry whose id matches the
        /// constructor's grant id.
        /// </summary>
        private void _init()
        {
            lstGrant = new List<string>();
            DataTable dtbGrants = _dalGrant.LoadDataGrants(0, true);
            foreach (DataRow rowGrant in dtbGrants.Rows)
            {
                cmbGrants.Items.Add(rowGrant["cgrantname"]);
                lstGrant.Add(TypeConvert.ToString(rowGrant["cgrantid"]));
                // The id is added to lstGrant before SelectedIndex is set, so a selection handler
                // that indexes lstGrant with the new index finds this entry.
                if (TypeConvert.ToString(rowGrant["cgrantid"]) == _grantId)
                    cmbGrants.SelectedIndex = cmbGrants.Items.Count - 1;
            }
        }

        /// <summary>
        /// Rebuilds the tree for the selected grant type; it does nothing when nothing is selected
        /// or the source table comes back null, and in that case the current nodes stay as they
        /// are.
        /// </summary>
        private void LoadGrantDataItems()
        {
            if (cmbGrants.SelectedIndex == -1)
                return;

            DataTable tblGrant = null;
            bool multiGrade = false;
            string grantEnums = string.Empty;
            // The call fills the source table, whether its items are hierarchical, and a
            // grant-enum string through ref parameters; grantEnums is not used afterwards.
            _dalGrant.LoadDataGrantSourceTable(lstGrant[cmbGrants.SelectedIndex], ref tblGrant, ref multiGrade, ref grantEnums);
            if (tblGrant == null)
                return;

            tlGrantData.Nodes.Clear();
            tlGrantData.BeginUnboundLoad();
            try
            {
                tlGrantData.Nodes.Clear();
                _tblUserGrant = _dalGrant.LoadUserDataGrantList(_userId, lstGrant[cmbGrants.SelectedIndex]);
                // Rows.Find below needs a primary key, so enumcodevalue becomes the key when the
                // loaded table has none; duplicate values would make this assignment throw.
                if (_tblUserGrant.PrimaryKey.Length == 0)
                    _tblUserGrant.PrimaryKey = new DataColumn[] { _tblUserGrant.Columns["enumcodevalue"] };
                // All source rows are passed in table order; the column count decides whether
                // column 1 is added to the display text.
                LoadGrantDataItems(tblGrant.Select(), multiGrade, tblGrant.Columns.Count);
            }
            catch
            {
                throw;
            }
            finally
            {
                tlGrantData.EndUnboundLoad();
            }
        }

        /// <summary>
        /// Appends one node per source row with its read and write state; in multi-grade mode the
        /// hierarchy comes from code prefixes, so rows must arrive parent-first.
        /// </summary>
        private void LoadGrantDataItems(DataRow[] rowsData, bool multiGrade, int colCount)
        {
            bool allGrant = false;
            // A single row whose enumcodevalue is "*" means everything is granted, so every item is shown
            // as readable and writable and the all checkbox is ticked.
            if (_tblUserGrant.Rows.Count == 1 && TypeConvert.ToString(_tblUserGrant.Rows[0]["enumcodevalue"]) == "*")
            {
                allGrant = true;
            }
            chkAccreditAll.Checked = allGrant;

            string valueItem = string.Empty;
            TreeListNode node = null;
            bool read = false;
            bool write = false;
            if (multiGrade)
            {
                foreach (DataRow rowData in rowsData)
                {
                    valueItem = TypeConvert.ToString(rowData[0]);
                    read = allGrant;
                    write = allGrant;
                    if (!allGrant)
                    {
                        // Items with no grant row stay unchecked.
                        DataRow rowDataGrant = _tblUserGrant.Rows.Find(valueItem);
                        if (rowDataGrant != null)
                        {
                            read = TypeConvert.ToBool(rowDataGrant["allowread"]);
                            write = TypeConvert.ToBool(rowDataGrant["allowwrite"]);
                        }
                    }
                    // Climbs from the last appended node to the nearest ancestor whose code is
                    // shorter than this one. Trace with codes 01, 0101, 02: 0101 stays under 01 (2
                    // < 4), while 02 climbs past 0101 and 01 to null and becomes a root.
                    while (node != null && node.Tag.ToString().Length >= valueItem.Length)
                        node = node.ParentNode;

                    // 数据项显示名称
                    string itemText = valueItem;
                    if (colCount > 1)
                        itemText = "[" + valueItem + "]" + TypeConvert.ToString(rowData[1]);

                    if (node == null)
                        node = tlGrantData.AppendNode(new object[] { itemText, read, write }, -1);
                    else
                    {
                        // A code that does not start with the ancestor's code is skipped, and node
                        // still points at that ancestor for the next row.
                        if (valueItem.IndexOf(node.Tag.ToString()) != 0)
                            continue;

                        node = tlGrantData.AppendNode(new object[] { itemText, read, write }, node);
                    }
                    // Tag keeps the raw code; the prefix walk, the save and the primary-key lookup
                    // all read it.
                    node.Tag = valueItem;
                }
            }
            else
            {
                // Flat mode: every item becomes a root node.
                foreach (DataRow rowData in rowsData)
                {
                    valueItem = TypeConvert.ToString(rowData[0]);
                    string itemText = valueItem;
                    read = allGrant;
                    write = allGrant;
                    if (!allGrant)
                    {
                        DataRow rowDataGrant = _tblUserGrant.Rows.Find(valueItem);
                        if (rowDataGrant != null)
                        {
                            read = TypeConvert.ToBool(rowDataGrant["allowread"]);
                            write = TypeConvert.ToBool(rowDataGrant["allowwrite"]);
                        }
                    }
                    if (colCount > 1)
                        itemText = "[" + valueItem + "]" + TypeConvert.ToString(rowData[1]);
                    node = tlGrantData.AppendNode(new object[] { itemText, read, write }, -1);
                    node.Tag = valueItem;
                }
            }
        }

        /// <summary>
        /// Turns the tree or the all checkbox into row changes on _tblUserGrant, then saves them;
        /// exceptions reach btnEnter_Click.
        /// </summary>
        private void SaveGrantDataItems()
        {
            if (cmbGrants.SelectedIndex == -1 || _tblUserGrant == null)
                return;
            if (chkAccreditAll.Checked)
            {
                // The user already holds the single "*" row, so there is nothing to change.
                if (_tblUserGrant.Rows.Count == 1 && TypeConvert.ToString(_tblUserGrant.Rows[0]["enumcodevalue"]) == "*")
                    return;
                // Every item row is removed and replaced by one "*" row with read and write set.
                foreach (DataRow rowGrant in _tblUserGrant.Rows)
                    rowGrant.Delete();

                DataRow newRow = _tblUserGrant.NewRow();
                newRow["userid"] = _userId;
                newRow["granttypecode"] = _grantId;
                newRow["enumcodevalue"] = "*";
                newRow["allowread"] = true;
                newRow["allowwrite"] = true;
                _tblUserGrant.Rows.Add(newRow);
            }
            else
            {
                if (_grantId == "user")
                {
                    foreach (TreeListNode itemNode in tlGrantData.Nodes)
                    {
                        if (TypeConvert.ToInt(itemNode.Tag) == _userId)
                        {
                            if (TypeConvert.ToBool(itemNode.GetValue("bread")))
                                itemNode.SetValue("bread", true);
                            if (TypeConvert.ToBool(itemNode.GetValue("bwrite")))
                                itemNode.SetValue("bwrite", true);
                            break;
                        }
                    }
                }

                // Leaving the all mode drops the "*" row so per-item rows can take its place.
                if (_tblUserGrant.Rows.Count == 1 && TypeConvert.ToString(_tblUserGrant.Rows[0]["enumcodevalue"]) == "*")
                    _tblUserGrant.Rows[0].Delete();
                foreach (TreeListNode itemNode in tlGrantData.Nodes)
                    SaveGrantDataItem(itemNode);
            }
            // GetChanges returns null when no row was added, modified or deleted, so an unchanged
            // table opens no transaction.
            if (_tblUserGrant.GetChanges() != null)
            {
                _dalGrant.BeginTran();
                try
                {
                    _dalGrant.UpdateUserDataGrantList(_tblUserGrant);
                    _dalGrant.CommitTran();
                    // Changes are accepted only after commit; on failure the rollback runs and the
                    // pending changes stay in the table.
                    _tblUserGrant.AcceptChanges();
                }
                catch
                {
                    _dalGrant.RollbackTran();
                    throw;
                }
            }
        }

        /// <summary>
        /// Recursive: it adds, updates or deletes this node's row, then does the same for each
        /// child, whatever the parent's state.
        /// </summary>
        private void SaveGrantDataItem(TreeListNode curNode)
        {
            bool read = TypeConvert.ToBool(curNode.GetValue("bread"));
            bool write = TypeConvert.ToBool(curNode.GetValue("bwrite"));
            string itemValue = curNode.Tag.ToString();
            DataRow rowGrant = _tblUserGrant.Rows.Find(itemValue);
            // A row exists only while at least one right is granted; clearing both deletes it.
            if (read || write)
            {
                if (rowGrant == null)
                {
                    rowGrant = _tblUserGrant.NewRow();
                    rowGrant["userid"] = _userId;
                    rowGrant["granttypecode"] = _grantId;
                    rowGrant["enumcodevalue"] = itemValue;
                    rowGrant["allowread"] = read;
                    rowGrant["allowwrite"] = write;
                    _tblUserGrant.Rows.Add(rowGrant);
                }
                else
                {
                    // Values are assigned only when they differ, so unchanged rows are not marked
                    // Modified and do not appear in GetChanges.
                    if (TypeConvert.ToBool(rowGrant["allowread"]) != read)
                        rowGrant["allowread"] = read;
                    if (TypeConvert.ToBool(rowGrant["allowwrite"]) != write)
                        rowGrant["allowwrite"] = write;
                }
            }
            else if (rowGrant != null)
                rowGrant.Delete();

            if (curNode.Nodes.Count > 0)
            {
                foreach (TreeListNode childNode in curNode.Nodes)
                    SaveGrantDataItem(childNode);
            }
        }

        private void SetAllNodeGrant(bool read, bool write)
        {
            try
            {
                foreach (TreeListNode itemNode in tlGrantData.Nodes)
                    SetNodeGrant(itemNode, read, write);
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, "全选");
            }
        }

        /// <summary>
        /// Sets both rights on a node and on all its descendants, depth first.
        /// </summary>
        private void SetNodeGrant(TreeListNode curNode, bool read, bool write)
        {
            curNode.SetValue("bread", read);
            curNode.SetValue("bwrite", write);
            if (curNode.Nodes.Count > 0)
            {
                foreach (TreeListNode childNode in curNode.Nodes)
                    SetNodeGrant(childNode, read, write);
            }
        }

        #endregion

        /// <summary>
        /// Keeps _grantId in step with the combo before reloading, because the save writes _grantId
        /// into new rows.
        /// </summary>
        private void cmbGrants_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (cmbGrants.SelectedIndex >= 0)
                    _grantId = lstGrant[cmbGrants.SelectedIndex];
                else
                    _grantId = string.Empty;
                LoadGrantDataItems();
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }

        private void btnSelectAllRead_Click(object sender, EventArgs e)
        {
            SetAllNodeGrant(true, false);
        }

        private void btnSelectAllWrite_Click(object sender, EventArgs e)
        {
            SetAllNodeGrant(true, true);
        }

        private void btnSelectNone_Click(object sender, EventArgs e)
        {
            SetAllNodeGrant(false, false);
        }

        /// <summary>
        /// The load code also sets this checkbox after clearing the tree, so when the handler runs
        /// then it finds no nodes to change and only the editability and button states take effect.
        /// </summary>
        private void chkAccreditAll_CheckedChanged(object sender, EventArgs e)
        {
            if (chkAccreditAll.Checked)
                SetAllNodeGrant(true, true);
            else
                SetAllNodeGrant(false, false);
            // While everything is granted the tree is read-only and the bulk buttons are disabled,
            // since the save ignores per-item values in that mode.
            tlGrantData.OptionsBehavior.Editable = !chkAccreditAll.Checked;
            btnSelectAllRead.Enabled = btnSelectAllWrite.Enabled = btnSelectNone.Enabled = !chkAccreditAll.Checked;
        }

        /// <summary>
        /// Writes one field on every descendant of the node but not on the node itself.
        /// </summary>
        private void SetChildNodeCheck(TreeListNode node, string fieldName, bool check)
        {
            foreach (TreeListNode childNode in node.Nodes)
            {
                childNode.SetValue(fieldName, check);
                if (childNode.Nodes.Count > 0)
                    SetChildNodeCheck(childNode, fieldName, check);
            }
        }
        /// <summary>
        /// Runs before the edited value is stored. It keeps write implying read: ticking write also
        /// ticks read, and unticking read also unticks write, on the node and all its descendants.
        /// </summary>
        private void tlGrantData_CellValueChanging(object sender, DevExpress.XtraTreeList.CellValueChangedEventArgs e)
        {
            try
            {
                if (e.Column.FieldName == "bwrite")
                {
                    if (TypeConvert.ToBool(e.Value) && !TypeConvert.ToBool(e.Node.GetValue("bread")))
                    {
                        e.Node.SetValue("bread", true);
                        if (e.Node.Nodes.Count > 0)
                            SetChildNodeCheck(e.Node, "bread", true);
                    }
                }
                else if (e.Column.FieldName == "bread")
                {
                    if (!TypeConvert.ToBool(e.Value) && TypeConvert.ToBool(e.Node.GetValue("bwrite")))
                    {
                        e.Node.SetValue("bwrite", false);
                        if (e.Node.Nodes.Count > 0)
                            SetChildNodeCheck(e.Node, "bwrite", false);
                    }
                }
                // For a parent node the new value is copied to every descendant and set on the
                // node at once; for example, unticking read on 01 clears read on 0101 as well.
                if (e.Node.Nodes.Count > 0)
                {
                    SetChildNodeCheck(e.Node, e.Column.FieldName, TypeConvert.ToBool(e.Value));
                    e.Node.SetValue(e.Column.FieldName, e.Value);
                }
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }

        /// <summary>
        /// The dialog closes with OK only after a successful save; on error the message is shown
        /// and the form stays open.
        /// </summary>
        private void btnEnter_Click(object sender, EventArgs e)
        {
            try
            {
                SaveGrantDataItems();
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, "授权");
            }
        }
    }
}
