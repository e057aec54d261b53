/*
 * Lists voucher types in a tree grouped by application name, shows the settings of the focused
 * voucher in the editors on the tab page, and writes them back when the save button is clicked.
 * Focusing a second-level node fills tblVoucherTypeItem through the data access object, and
 * LoadVoucherType copies its first row into the controls. SaveVoucherType copies the controls back
 * into every row inside a transaction. The code-prefix combos, the shared manual-prefix and
 * date-format editors and the serial fields keep the preview labels along the bottom of the tab up
 * to date. Saving does nothing until a voucher node has been focused and its table loaded.
 */
using System;
using System.Data;
using System.Windows.Forms;
using TALVITOR.Win.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Nodes;
using TALVITOR.Utility;
using System.Collections.Generic;

namespace TALVITOR.Win.Designer
{
    /// <summary>
    /// 业务类型属性设置
    /// </summary>
    public partial class frmVoucherType : CLForm
    {
        /// <summary>
        /// Created in _init and used both for loading the tree and single vouchers and for the
        /// transactional save.
        /// </summary>
        private DAL.Designer.VoucherType _dalType = null;
        /// <summary>
        /// Rows of the currently focused voucher; LoadVoucherType reads only row 0, while
        /// SaveVoucherType writes the same values into every row.
        /// </summary>
        private DataTable tblVoucherTypeItem = null;
        /// <summary>
        /// Maps an ipricestyle combo index to the stored price code, e.g. index 5 gives code 7;
        /// codes 5 and 6 have no entry.
        /// </summary>
        private List<int> lstPriceType = null;
        /// <summary>
        /// Application of the last loaded voucher; ChangeAppName compares against it to skip
        /// rebuilding the prefix lists.
        /// </summary>
        private string _curAppName = string.Empty;
        public frmVoucherType()
        {
            InitializeComponent();
            // A failure while building the tree is reported, but the form is still constructed.
            try { _init(); }
            catch (Exception ex) { MsgBox.ShowErrorMessage(ex.Message, this.Text); }
        }

        #region 私有函数

        private void _init()
        {
            TreeListNode parentNode = null, childNode = null;
            string appname = string.Empty;

            // Item order matters: the prefix handler selects index 2, the full year-month-day
            // form, by default.
            this.cdateformat.Items.AddRange(new object[] { "年", "年月", "年月日" });

            ipricestyle.Items.AddRange(new object[] { "成本价", "采购价", "销售价", "委外加工价", "委外返工价", "委外赔偿价", "零售结算价", "零售价", "门店退货结算价" });
            lstPriceType = new List<int>();
            // Must keep the same count and order as the nine ipricestyle items, because the index
            // into one is used as the index into the other.
            lstPriceType.AddRange(new[] { 0, 1, 2, 3, 4, 7, 8, 9, 10 });

            ipsncheck.Items.AddRange(new object[] { "口令认证", "磁卡认证", "混合认证" });
            // Stored personcheck is this index plus one, so 1 to 3 are modes and 0 means off.
            ipsncheck.SelectedIndex = 0;

            tlVoucherType.Columns.Add().Caption = "业务类型列表";
            tlVoucherType.Columns[0].Visible = true;
            tlVoucherType.Columns[0].VisibleIndex = 0;

            // 单据列表
            _dalType = new DAL.Designer.VoucherType();
            DataTable dt = _dalType.LoadVoucherTypeList();
            // Relies on rows arriving grouped by cappname: a name that reappears after a different
            // one starts another top-level node.
            foreach (DataRow rowItem in dt.Rows)
            {
                // 新增一级节点
                if (appname != rowItem["cappname"].ToString())
                {
                    appname = rowItem["cappname"].ToString();
                    parentNode = tlVoucherType.AppendNode(new object[] { appname }, -1);
                    // Folder icon 0 for application nodes; voucher nodes get 2, which the expand
                    // and collapse handlers use to recognise leaves.
                    parentNode.StateImageIndex = parentNode.ImageIndex = parentNode.SelectImageIndex = 0;
                }
                childNode = tlVoucherType.AppendNode(new object[] { rowItem["cvouchershowname"] }, parentNode);
                childNode.StateImageIndex = childNode.ImageIndex = childNode.SelectImageIndex = 2;
            }
            // 只有一个应用系统时 自动 定位到第一个单据
            if (tlVoucherType.Nodes.Count == 1 && tlVoucherType.Nodes[0].Nodes.Count > 0)
                tlVoucherType.FocusedNode = tlVoucherType.Nodes[0].Nodes[0];
        }

        private void tlVoucherType_AfterExpand(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
        {
            // Voucher leaves keep their document icon; only application nodes switch to the open
            // folder.
            if (e.Node.StateImageIndex != 2)
            {
                e.Node.ImageIndex = 1;
                e.Node.StateImageIndex = 1;
                e.Node.SelectImageIndex = 1;
            }
        }

        private void tlVoucherType_AfterCollapse(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
        {
            if (e.Node.StateImageIndex != 2)
            {
                e.Node.ImageIndex = 0;
                e.Node.StateImageIndex = 0;
                e.Node.SelectImageIndex = 0;
            }
        }
        private void tlVoucherType_AfterFocusNode(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
        {
            try
            {
                // Level 0 nodes are applications, so focusing one leaves the previously loaded
                // voucher in place.
                if (e.Node.Level == 1)
                {
                    // The lookup is by display text, so show names need to be unique for the right
                    // voucher to load.
                    tblVoucherTypeItem = _dalType.LoadVoucherTypebyShowName(e.Node.GetDisplayText(0));
                    LoadVoucherType();
                }
            }
            catch (Exception ex) { MsgBox.ShowErrorMessage(ex.Message, "卡片读取"); }
        }

        /// <summary>
        /// 选择单据类型后加载单据属性
        /// </summary>
        private void LoadVoucherType()
        {
            // An empty result leaves the controls showing whatever was loaded before.
            if (tblVoucherTypeItem == null || tblVoucherTypeItem.Rows.Count == 0)
                return;
            DataRow row = tblVoucherTypeItem.Rows[0];

            // Runs before the prefix combos get their text, since it may clear and refill their
            // item lists.
            ChangeAppName(TALVITOR.Utility.TypeConvert.ToString(row["cappname"]));
            lblTitle.Text = "   " + _curAppName + "->" + TALVITOR.Utility.TypeConvert.ToString(row["cvouchershowname"]);
            bautoaudit.Checked = row["bautoaudit"].ToBool();
            bwhcheck.Checked = row["bwhcheck"].ToBool();
            bacccheck.Checked = row["bacccheck"].ToBool();
            bfinishflag.Checked = row["bfinishflag"].ToBool();
            ballowprintbeforeaudit.Checked = row["ballowprintbeforeaudit"].ToBool();
            bdisableprintafterfinish.Checked = row["bdisabletaxedprint"].ToBool();
            balloweditimage.Checked = row["bAllowchangeimage"].ToBool();
            bimagefromftp.Checked = row["bimagefromftp"].ToBool();
            ballowreddata.Checked = row["balloworedrecord"].ToBool();

            // A stored code is turned back into a combo index, e.g. 8 gives index 6; -1 clears the
            // selection, and a code missing from the list also yields -1.
            ipricestyle.SelectedIndex = row["ipricestyle"].ToInt(-1) == -1 ? -1 : lstPriceType.IndexOf(row["ipricestyle"].ToInt());

            // Some tables have no personcheck column; the option is then hidden and disabled, and
            // SaveVoucherType skips it because bpsncheck is not visible.
            if (!tblVoucherTypeItem.Columns.Contains("personcheck"))
                ipsncheck.Visible = bpsncheck.Enabled = bpsncheck.Visible = false;
            else
            {
                // A positive value turns the option on and picks the mode, e.g. 2 selects index 1.
                bpsncheck.Checked = row["personcheck"].ToInt() > 0;
                if (bpsncheck.Checked)
                    ipsncheck.SelectedIndex = row["personcheck"].ToInt() - 1;
            }
            // Stored values 0, 1 and 2 match the values of the three radio items.
            iorderby.EditValue = row["iorderby"].ToInt();
            bautocreatecode.EditValue = row["bautocreatecode"].ToBool();
            ballowchangecodebyuser.Checked = row["bAllowchangebyuser"].ToBool();

            ccodeprefix0.Text = TALVITOR.Utility.TypeConvert.ToString(row["ccodeprefix0"]);
            ccodeprefix1.Text = TALVITOR.Utility.TypeConvert.ToString(row["ccodeprefix1"]);
            ccodeprefix2.Text = TALVITOR.Utility.TypeConvert.ToString(row["ccodeprefix2"]);
            cuserdefineprefix.Text = TALVITOR.Utility.TypeConvert.ToString(row["cuserdefineprefix"]);
            if (cdateformat.Visible)
            {
                // Stored formats use .NET tokens, shown as Chinese units, e.g. "yyyyMMdd" becomes
                // "年月日".
                string strFormat = TALVITOR.Utility.TypeConvert.ToString(row["cdateformat"]);
                strFormat = strFormat.Replace("yyyy", "年");
                strFormat = strFormat.Replace("MM", "月");
                strFormat = strFormat.Replace("dd", "日");
                cdateformat.Text = strFormat;
            }
            iserialdecimal.Text = row["iserialdecimal"].ToInt().ToString();
            iserialstartid.Text = row["iserialstartid"].ToInt().ToString();
        }

        /// <summary>
        /// 保存当前的单据属性
        /// </summary>
        private void SaveVoucherType()
        {
            if (tblVoucherTypeItem == null || tblVoucherTypeItem.Rows.Count == 0)
                return;

            string strDateFormat = string.Empty;
            // Reverse of the load mapping, e.g. "年月" becomes "yyyyMM"; when the editor is hidden
            // an empty format is stored.
            if (cdateformat.Visible)
            {
                strDateFormat = cdateformat.Text;
                strDateFormat = strDateFormat.Replace("年", "yyyy");
                strDateFormat = strDateFormat.Replace("月", "MM");
                strDateFormat = strDateFormat.Replace("日", "dd");
            }

            string strPrefix = string.Empty;
            // The manual prefix is stored only while its editor is shown, otherwise an empty
            // string.
            if (cuserdefineprefix.Visible)
                strPrefix = cuserdefineprefix.Text;

            // Every row receives identical values, so all rows of the voucher stay in step.
            foreach (DataRow rowItem in tblVoucherTypeItem.Rows)
            {
                rowItem["bautoaudit"] = bautoaudit.Checked;     // 自动审核
                rowItem["bwhcheck"] = bwhcheck.Checked;     // 仓库审核
                rowItem["bacccheck"] = bacccheck.Checked;       // 财务确认
                rowItem["bfinishflag"] = bfinishflag.Checked;   // 单据完成
                rowItem["ballowprintbeforeaudit"] = ballowprintbeforeaudit.Checked; // 允许审核前打印
                rowItem["bdisabletaxedprint"] = bdisableprintafterfinish.Checked; // 完成后不允许打印
                rowItem["bAllowchangeimage"] = balloweditimage.Checked;   // 允许编辑图片
                rowItem["bimagefromftp"] = bimagefromftp.Checked;       // 图片保存到图片服务器
                rowItem["balloworedrecord"] = ballowreddata.Checked;  // 允许红字录入

                // Stores 0 when unchecked, else the selected mode plus one, e.g. the third mode
                // stores 3.
                if (bpsncheck.Visible)
                    rowItem["personcheck"] = bpsncheck.Checked ? ipsncheck.SelectedIndex + 1 : 0;

                // Index back to code, e.g. index 6 stores 8.
                rowItem["ipricestyle"] = ipricestyle.SelectedIndex == -1 ? -1 : lstPriceType[ipricestyle.SelectedIndex];   // 对应价格类型

                rowItem["iorderby"] = TALVITOR.Utility.TypeConvert.ToInt(iorderby.EditValue);
                rowItem["bautocreatecode"] = TALVITOR.Utility.TypeConvert.ToBool(bautocreatecode.EditValue);
                rowItem["bAllowchangebyuser"] = ballowchangecodebyuser.Checked;
                rowItem["ccodeprefix0"] = ccodeprefix0.Text;
                rowItem["ccodeprefix1"] = ccodeprefix1.Text;
                rowItem["ccodeprefix2"] = ccodeprefix2.Text;
                rowItem["cdateformat"] = strDateFormat;
                rowItem["cuserdefineprefix"] = strPrefix;
                rowItem["iserialdecimal"] = TALVITOR.Utility.TypeConvert.ToInt(iserialdecimal.Text);
                rowItem["iserialstartid"] = TALVITOR.Utility.TypeConvert.ToInt(iserialstartid.Text);
            }
            // The save is atomic at the database level; on failure the rollback runs and the
            // exception reaches btnEnter_Click, but the in-memory rows keep their edited values.
            _dalType.BeginTran();
            try
            {
                _dalType.SaveVoucherType(tblVoucherTypeItem);
                _dalType.CommitTran();
            }
            catch { _dalType.RollbackTran(); throw; }
        }

        private void ChangeAppName(string appName)
        {
            // Vouchers of the same application share one item list, so nothing is cleared when
            // switching between them.
            if (appName == _curAppName)
                return;
            _curAppName = appName;

            // Flags that choose which optional segments the prefix combos offer.
            bool bDepartment = true;
            bool bSalesman = true;
            bool bFreight = true;
            bool bSettlement = true;

            // 定义单据编码前缀
            if (appName == "库存")
            {
                // Inventory offers neither counterparty nor settlement segments; production drops
                // only settlement, so later items move to lower indexes there.
                bFreight = false;
                bSettlement = false;
            }
            else if (appName == "生产")
                bSettlement = false;

            var items = new List<string>();
            // Index 0 is the blank choice and index 1 manual entry; the duplicate check in
            // ccodeprefix_SelectedIndexChanged treats index 0 as unused.
            items.Add(string.Empty);
            items.Add("手动输入");
            if (bDepartment) items.Add("部门");
            if (bSalesman) items.Add("业务员");
            if (bFreight) items.Add("往来单位");
            if (bSettlement) items.Add("结算方式");
            items.Add("单据前缀");
            items.Add("发生日期");
            items.Add("制单人");

            // All three combos get the same list, so equal SelectedIndex values mean the same
            // segment.
            this.ccodeprefix0.Items.Clear();
            this.ccodeprefix1.Items.Clear();
            this.ccodeprefix2.Items.Clear();
            this.ccodeprefix0.Items.AddRange(items);
            this.ccodeprefix1.Items.AddRange(items);
            this.ccodeprefix2.Items.AddRange(items);
        }

        /// <summary>
        /// 用户是否可更改编码状态（自动编码时才可操作）
        /// </summary>
        private void bautocreatecode_EditValueChanged(object sender, EventArgs e)
        {
            ballowchangecodebyuser.Visible = TALVITOR.Utility.TypeConvert.ToBool(bautocreatecode.EditValue);
        }

        /// <summary>
        /// 更改编码前、后缀
        /// </summary>
        private void ccodeprefix_SelectedIndexChanged(object sender, EventArgs e)
        {
            // 编码规则重复时恢复为空白项
            if ((ccodeprefix0.SelectedIndex > 0 && (ccodeprefix0.SelectedIndex == ccodeprefix1.SelectedIndex
                    || ccodeprefix0.SelectedIndex == ccodeprefix2.SelectedIndex))
                    || (ccodeprefix1.SelectedIndex > 0 && ccodeprefix1.SelectedIndex == ccodeprefix2.SelectedIndex))
            {
                ((CLButtonEdit)sender).SelectedIndex = 0;
                // E.g. with prefix 1 set to department, choosing department for prefix 2 resets
                // prefix 2 to blank, and the preview label is not updated.
                return;
            }

            // 重新定义“自定义编码”、“编码日期格式”显示定义位置
            var cc = sender as CLButtonEdit;
            // The manual-prefix and date-format editors are single controls moved beside whichever
            // row uses them; matching Top identifies that row, so they are hidden when its choice
            // changes.
            if (cc.Top == cuserdefineprefix.Top)
                cuserdefineprefix.Visible = false;
            if (cc.Top == cdateformat.Top)
                cdateformat.Visible = false;

            CLLabel lblControl = null;
            // Picks the preview label belonging to the combo that raised the event.
            if (cc.Handle == ccodeprefix0.Handle)
                lblControl = lblPrefix0;
            else if (cc.Handle == ccodeprefix1.Handle)
                lblControl = lblPrefix1;
            else if (cc.Handle == ccodeprefix2.Handle)
                lblControl = lblPrefix2;

            // Choices are recognised by their display text, so renaming items in ChangeAppName
            // must be mirrored here.
            if (cc.Text == "手动输入")
            {
                cuserdefineprefix.Top = cc.Top;
                cuserdefineprefix.Visible = true;
                lblControl.Text = cuserdefineprefix.Text;
            }
            else if (cc.Text == "发生日期")
            {
                cdateformat.Top = cc.Top;
                cdateformat.Visible = true;
                // Defaults a new date segment to the full year-month-day form.
                cdateformat.SelectedIndex = 2;
                lblControl.Text = cdateformat.Text;
            }
            else
                lblControl.Text = cc.Text;
        }

        /// <summary>
        /// 编码前缀修改
        /// </summary>
        private void cuserdefineprefix_TextChange(object sender, EventArgs e)
        {
            if (!cuserdefineprefix.Visible)
                return;
            CLLabel lblControl = null;
            // The editor's current Top tells which prefix row, and so which preview label, it
            // belongs to.
            int iTop = cuserdefineprefix.Top;

            if (ccodeprefix0.Top == iTop)
                lblControl = lblPrefix0;
            else if (ccodeprefix1.Top == iTop)
                lblControl = lblPrefix1;
            else if (ccodeprefix2.Top == iTop)
                lblControl = lblPrefix2;

            if (lblControl != null)
                lblControl.Text = cuserdefineprefix.Text;
        }

        /// <summary>
        /// 编码日期格式修改
        /// </summary>
        private void cdateformat_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!cdateformat.Visible)
                return;
            CLLabel lblControl = null;
            // Same row lookup as for the manual prefix, applied to the date-format editor.
            int iTop = cdateformat.Top;

            if (ccodeprefix0.Top == iTop)
                lblControl = lblPrefix0;
            else if (ccodeprefix1.Top == iTop)
                lblControl = lblPrefix1;
            else if (ccodeprefix2.Top == iTop)
                lblControl = lblPrefix2;

            if (lblControl != null)
                lblControl.Text = cdateformat.Text;
        }

        /// <summary>
        /// 流水解释显示
        /// </summary>
        private void txtSerial_TextChange(object sender, EventArgs e)
        {
            try
            {
                // E.g. length 4 and start 12 pad to "00000000012", whose last four characters
                // "0012" are shown; 1 is passed as the default start.
                int ilen = TALVITOR.Utility.TypeConvert.ToInt(iserialdecimal.Text);
                int istart = TALVITOR.Utility.TypeConvert.ToInt(iserialstartid.Text, 1);
                string strValue = "000000000" + istart.ToString();
                // Lengths of 11 or more leave the label unchanged, and a negative length makes
                // Substring throw, which the catch reports.
                if (strValue.Length > ilen)
                    lblPrefix3.Text = strValue.Substring(strValue.Length - ilen);
            }
            catch (Exception ex) { MsgBox.ShowErrorMessage(ex.Message, this.Text); }
        }
        #endregion 私有函数

        #region 按钮事件
        private void btnEnter_Click(object sender, EventArgs e)
        {
            // Only voucher nodes have a loaded table to save; application nodes are ignored.
            if (tlVoucherType.FocusedNode.Level == 1)
            {
                try
                {
                    SaveVoucherType();
                    MsgBox.ShowInformationMessage("单据属性更改完成！", "单据属性");
                }
                catch (Exception ex)
                { MsgBox.ShowErrorMessage(ex.Message, "保存"); }
            }
        }

        #endregion 按钮事件

        private void bpsncheck_CheckedChanged(object sender, EventArgs e)
        {
            // The authentication mode only matters when confirmation is switched on.
            ipsncheck.Visible = bpsncheck.Checked;
        }


    }
}
