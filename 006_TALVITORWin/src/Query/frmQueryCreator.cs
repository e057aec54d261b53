/*
 * Runs a two-step wizard that creates a report definition (a main row, its column and parameter
 * items) and a menu entry that opens it. Step 0 on pan0 takes the menu id, caption, subsystem and
 * query type. Step 1 shows either the field grid on pan1 for an ordinary query or the cross-table
 * settings on pan2. A stored-procedure query is created straight from step 0. curindex records the
 * step, and btnEnter_Click and btnBack_Click move between the steps. CreateTable and
 * CreateRDRecordCrossTable fill _dalQuery's TblMain and TblItem, save them in a transaction shared
 * with the menu DAL, and set DialogResult.OK on success.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using TALVITOR.Win.Forms;
using TALVITOR.Win.Properties;
using TALVITOR.Entity;
using TALVITOR.DAL.Designer;
using TALVITOR.Utility;
using TALVITOR.DAL.Sys;
using TALVITOR.DAL.BaseItemChain;

namespace TALVITOR.Win.Query
{
    public partial class frmQueryCreator : CLForm
    {
        /// <summary>
        /// Supplied by the caller and used by every step. Its TblMain and TblItem are cleared and
        /// refilled on each create attempt, it runs the save transaction, and its Connect is handed
        /// to the POS menu, voucher type and user-define DALs built here.
        /// </summary>
        TALVITOR.DAL.Designer.Query _dalQuery;

        /// <summary>
        /// Created only in the non-POS branch of _init, so it stays null for POS menus; every use
        /// below is guarded by isPOS.
        /// </summary>
        TALVITOR.DAL.Sys.MenuItem _dalMenu;
        /// <summary>
        /// Created only when isPOS is true, on the query DAL's connection. No BeginTran, CommitTran
        /// or RollbackTran is called on it here; only _dalQuery and, for non-POS, _dalMenu get
        /// those calls.
        /// </summary>
        POSMenuItem _dalPOSMenu;

        /// <summary>
        /// Must not be null, because the constructor calls StartsWith on it. When it is non-empty,
        /// its first two characters are used as the subsystem code, so it is expected to have at
        /// least two characters. When it is empty, the subsystem comes from the csubid combo.
        /// </summary>
        string _parentMenuId = string.Empty;

        /// <summary>
        /// Set once in the constructor and never changed afterwards. It picks the menu DAL, the
        /// duplicate-name check and the menu-creation call, and it decides whether _dalMenu's
        /// transaction is used.
        /// </summary>
        bool isPOS;
        /// <summary>
        /// Shared by both cross-item combos. It is set right after the "other item" field picker
        /// returns OK and the combo's last item is renamed. The next SelectedIndexChanged on that
        /// last item then clears the flag and returns instead of reopening the picker.
        /// </summary>
        bool isselected_otheritem;//自定义的选项，是否已选择其中一个

        /// <summary>
        /// Parallel to lvInvFree: index i in both lists refers to the same free item, holding the
        /// column code here and the caption in the list box. The cross-table builder relies on this
        /// to turn checked boxes into column names.
        /// </summary>
        List<string> lstInvFree;//存储所有的存货自由项，以便于更新数组时用

        /// <summary>
        /// Wizard step: 0 while pan0 is shown, 1 once pan1 or pan2 is shown. btnEnter_Click raises
        /// it from 0 to 1 and btnBack_Click lowers it from 1 to 0.
        /// </summary>
        int curindex;

        /// <summary>
        /// 创建查询表
        /// </summary>
        /// <param name="dalQuery"></param>
        /// <param name="parentMenuId"></param>
        public frmQueryCreator(TALVITOR.DAL.Designer.Query dalQuery, string parentMenuId)
        {
            // Must run first, because _init adds items to controls that InitializeComponent
            // creates.
            InitializeComponent();

            this._dalQuery = dalQuery;
            this._parentMenuId = parentMenuId;
            // Case-insensitive, so both "SP01" and "sp01" mark a POS menu. It is computed before
            // _init because _init branches on it.
            this.isPOS = _parentMenuId.StartsWith("SP", StringComparison.OrdinalIgnoreCase);

            _init();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        void _init()
        {
            //初始化查询类型
            this.icommandtype.Items.AddRange(new object[] { "普通查询表", "存储过程查询表" });
            // Index 0 is the ordinary query and 1 the stored-procedure query. A third entry, the
            // supply-chain cross table, is appended later by csubid_SelectedIndexChanged, and only
            // for certain subsystems.
            this.icommandtype.SelectedIndex = 0;

            if (isPOS)
            {
                // The POS menu DAL reuses the query DAL's connection instead of opening its own.
                this._dalPOSMenu = new POSMenuItem(this._dalQuery.Connect);

                // The new menu id and its order index both come from the menu DAL based on the
                // parent menu. The order index is kept as text and turned back into an int with
                // TypeConvert.ToInt when the menu is created.
                this.cmenuid.Text = this._dalPOSMenu.NewMenuID(this._parentMenuId);
                this.imenuorderindex.Text = this._dalPOSMenu.NewMenuOrderIndex(this._parentMenuId).ToString();

                // POS menus get a single fixed subsystem entry in the same "[code]name" form the
                // non-POS branch builds. "SP" is not in csubid_SelectedIndexChanged's list, so the
                // cross-table query type is never offered here.
                this.csubid.Items.Add("[SP]门店报表");
                this.csubid.SelectedIndex = 0;

                // The grouping and franchisee check boxes are hidden in the designer and appear
                // only for POS menus. bbegingroup.Checked is still passed to CreateMyMenu for
                // non-POS menus, where it stays unchecked.
                this.bbegingroup.Visible = true;
                this.buseinfranchisee.Visible = true;
            }
            else
            {
                // Unlike the POS DAL, this one is built without the query DAL's connection, and
                // CreateTable opens and commits its transaction separately from _dalQuery's.
                this._dalMenu = new TALVITOR.DAL.Sys.MenuItem();
                this.cmenuid.Text = _dalMenu.NewMenuID(_parentMenuId);
                this.imenuorderindex.Text = _dalMenu.NewMenuOrderIndex(_parentMenuId).ToString();


                //初始化所属的子系统
                DataTable tblSYstem = this._dalQuery.LoadSub();
                // Column 0 of each LoadSub row is the subsystem code and column 1 its name, shown
                // as "[code]name". GetKeyFromComboItem is later used to read the code back from
                // the selected text.
                foreach (DataRow dwSYstem in tblSYstem.Rows)
                {
                    this.csubid.Items.Add("[" + dwSYstem[0].ToString() + "]" + dwSYstem[1].ToString());
                }

                // With a parent menu, its two-character prefix preselects the matching subsystem.
                // With an empty parent, nothing is preselected and the user must pick one.
                if (_parentMenuId.Length > 0)
                    this.csubid.SelectComboItem(_parentMenuId.Substring(0, 2));
            }
        }

        private void icommandtype_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ordinary queries may merge identical rows, stored-procedure queries need a procedure
            // name, and any other index (the cross table at index 2) hides both controls because
            // that type uses a fixed procedure name.
            if (this.icommandtype.SelectedIndex == 0)
            {
                this.bdistinct.Visible = true;
                this.ccommandtext.Visible = false;
            }
            else if (this.icommandtype.SelectedIndex == 1)
            {
                this.ccommandtext.Visible = true;
                this.bdistinct.Visible = false;
            }
            else
            {
                this.ccommandtext.Visible = false;
                this.bdistinct.Visible = false;
            }

        }

        /// <summary>
        /// Builds and saves an ordinary or stored-procedure query. It is called from step 1 for
        /// ordinary queries and directly from step 0 for stored procedures. Save failures are
        /// caught here, shown and rolled back, and the form stays open.
        /// </summary>
        private void CreateTable()
        {
            #region 先清除所有数据

            // Clearing first means a retry after a failed save starts from empty tables instead of
            // adding a second main row and duplicate items.
            this._dalQuery.TblMain.Clear();
            this._dalQuery.TblItem.Clear();

            #endregion


            // Fetched once, this id ties the main row to every item row built below.
            int iqryid = this._dalQuery.NewQueryId();

            // The subsystem code is taken from the parent menu id, whose first two characters also
            // open the new menu's report; without a parent menu it is taken from the combo.
            string subid = _parentMenuId.Length == 0 ? this.csubid.GetKeyFromComboItem(this.csubid.Text) : _parentMenuId.Substring(0, 2);


            #region 创建ds_queryMain

            // Both the internal name and the display caption are taken from the caption box.
            DataRow workRows = this._dalQuery.TblMain.NewRow();
            workRows["iqryid"] = iqryid;
            workRows["cqryname"] = this.cqrycaption.Text;
            workRows["cqrycaption"] = this.cqrycaption.Text;
            workRows["csubid"] = subid;
            // For a stored-procedure query pan1 is never shown. This column then holds whatever
            // table was last picked, if the user visited pan1 and went back, and nothing
            // otherwise.
            workRows["cprimarytable"] = this.ctblcode.KeyValue;// 查询对应数据库表名
            // The combo index is stored directly: 0 for an ordinary query, 1 for a stored
            // procedure.
            workRows["icommandtype"] = this.icommandtype.SelectedIndex;
            // Ordinary query with "merge identical" checked gives "distinct". Ordinary query
            // without it gives ccommandtext.Text, which is initialised to "" in the designer.
            // Stored procedure hides bdistinct, so the typed procedure name is used.
            workRows["ccommandtext"] = (this.bdistinct.Checked && this.bdistinct.Visible) ? "distinct" : ccommandtext.Text;// 查询语句或存储过程名称

            workRows["bsysflag"] = false;
            workRows["ballowresetcolumn"] = true;
            workRows["brelation"] = false;
            workRows["bneedpagesum"] = true; //每页小计
            workRows["bneedsum"] = true; //总计

            workRows["bprintrowid"] = false;
            // Both the fixed-row height and the data-row height are set to 21 for every report
            // created here.
            workRows["ifixrowheight"] = 21;
            workRows["irowheight"] = 21;

            this._dalQuery.TblMain.Rows.Add(workRows);
            #endregion

            #region 创建ds_queryItem

            // Item rows are made only for ordinary queries. A stored-procedure query gets the main
            // row alone. RowCount > 0 also means the grid has a DataTable bound, since only
            // ctblcode_ButtonClicked sets its DataSource.
            if (this.icommandtype.SelectedIndex == 0 && this.gvField.RowCount > 0)
            {
                // index starts at 1 and is incremented before use, so the first selected field
                // gets position 2, the second 3, and so on. Positions follow the row order of the
                // bound table.
                int index = 1;
                DataTable tbl = gridField.DataSource as DataTable;
                foreach (DataRow dw in tbl.Rows)
                {
                    // Unchecked rows are skipped, so their fields never reach ds_queryitem. With
                    // nothing checked, only the main row is saved.
                    if(TypeConvert.ToBool(dw["bselect"]))
                    {
                        index++;
                        DataRow myrows = this._dalQuery.TblItem.NewRow();

                        myrows["bselect"] = true;
                        myrows["bvisible"] = true;
                        myrows["buse"] = true;
                        myrows["bfilterbyuser"] = false;
                        myrows["bprint"] = true;
                        myrows["bmustsel"] = false;

                        // The chained assignment gives the query field and the field code the same
                        // raw column name from the source table.
                        myrows["cqryfield"] = myrows["cfldcode"] = dw["cfieldname"];
                        myrows["ccaption"] = dw["cfieldnamecn"];
                        myrows["ctblcode"] = this.ctblcode.KeyValue;
                        // The data type is copied from the hidden idatatype grid column, which
                        // LoadSourceField is expected to return along with cfieldname and
                        // cfieldnamecn.
                        myrows["idatatype"] = dw["idatatype"];

                        myrows["cformat"] = "";
                        myrows["itextalign"] = 4;//居中显示
                        myrows["cordertype"] = "";
                        myrows["cgroupby"] = "";
                        myrows["ineedsum"] = 0;
                        myrows["cfilter0"] = "";
                        myrows["irefertype"] = 0;
                        myrows["creferqry"] = "";
                        myrows["creferfilter"] = "";
                        myrows["creferlist"] = "";
                        myrows["cdefaultvalue"] = "";
                        myrows["cdatagrant"] = "";
                        myrows["bsingle"] = true;

                        // Each item row carries the same new query id and uses its running
                        // position both as the item index and as the column position.
                        myrows["iqryid"] = iqryid;
                        myrows["iindex"] = index;
                        myrows["icolpos"] = index;
                        this._dalQuery.TblItem.Rows.Add(myrows);
                    }
                }
            }

            #endregion

            // For non-POS menus, two transactions are opened before the try block: one on the
            // query DAL and one on the menu DAL. Any exception in the block rolls back both.
            this._dalQuery.BeginTran();
            if (!isPOS)
                this._dalMenu.BeginTran();

            try
            {
                // Persists the TblMain and TblItem rows built above before the menu that points at
                // the query is created.
                this._dalQuery.UpdateQuery();

                if (isPOS)
                {
                    // For POS menus, the order index text is converted back to an int, and the
                    // grouping and franchisee flags come from the two check boxes shown only in
                    // POS mode.
                    this._dalPOSMenu.CreatePOSMenu(this.cmenuid.Text, this.cqrycaption.Text, true,
                        TypeConvert.ToInt(this.imenuorderindex.Text), this.bbegingroup.Checked, this.buseinfranchisee.Checked);
                }
                else
                {
                    //同步创建所有的帐套
                    this._dalQuery.AyncOtherAccountQuery(subid, this.cqrycaption.Text, false, false);
                    this._dalMenu.CreateMyMenu(this.cmenuid.Text, this.cqrycaption.Text, true, 5, this.bbegingroup.Checked, TypeConvert.ToInt(this.imenuorderindex.Text));
                }

                // Commits the query DAL first and, for non-POS menus, the menu DAL second,
                // matching the order the two transactions were opened.
                this._dalQuery.CommitTran();
                if (!isPOS)
                    this._dalMenu.CommitTran();
            }
            catch (Exception exp)
            {
                this._dalQuery.RollbackTran();
                if (!isPOS)
                    this._dalMenu.RollbackTran();
                // The error is shown and the method returns without setting DialogResult, so the
                // dialog stays open for another attempt. btnEnter_Click's catch therefore only
                // sees exceptions raised before the transaction starts.
                MsgBox.ShowErrorMessage(exp.Message, this.Text);
                return;
            }

            // Setting DialogResult on a modal form closes it, and the caller receives OK.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Opens the source-table picker. The IsDisposed check skips ShowDialog when the picker is
        /// already disposed once its constructor returns.
        /// </summary>
        private void ctblcode_ButtonClicked(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            frmRefSourceTable frm = new frmRefSourceTable(this._dalQuery);
            if (frm.IsDisposed)
                return;

            if (frm.ShowDialog() == DialogResult.OK)
            {
                // The picker's Chinese table name is shown, while KeyValue keeps the real table
                // name. CreateTable writes that name to cprimarytable and to each item's ctblcode.
                this.ctblcode.Text = frm.SelectedTableNameCN;
                this.ctblcode.KeyValue = frm.SelectedTableName;

                // A bselect column is added to the loaded field list and set to true on every row,
                // so all fields start out selected.
                DataTable tblSource = this._dalQuery.LoadSourceField(this.ctblcode.KeyValue);
                tblSource.Columns.Add("bselect", typeof(bool));

                foreach (DataRow dw in tblSource.Rows)
                {
                    dw["bselect"] = true;
                }

                // The previous table is disposed before rebinding, so picking another source table
                // discards earlier selections and edits.
                if (this.gridField.DataSource != null)
                {
                    (this.gridField.DataSource as DataTable).Dispose();
                }

                this.gridField.DataSource = tblSource;
            }
        }

        /// <summary>
        /// Sets or clears every field's selection flag in the bound table. It does nothing before a
        /// source table has been picked.
        /// </summary>
        private void SelectAll(bool select)
        {
            if (this.gridField.DataSource == null)
                return;

            DataTable myTable = this.gridField.DataSource as DataTable;
            foreach (DataRow dw in myTable.Rows)
            {
                dw["bselect"] = select;
            }
        }

        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            this.SelectAll(true);
        }

        private void btnSelectNone_Click(object sender, EventArgs e)
        {
            this.SelectAll(false);
        }

        

        /// <summary>
        /// 加载供应链交叉表的相关参数
        /// </summary>
        void InitCrossPara()
        {
            // The order of these five statistic objects matters: CreateRDRecordCrossTable reads
            // them by position. Index 0 sets hasqty, 1 hasSum, 2 hasWeight, 3 hasmoney and 4
            // hasprice, and the price check needs indices 1 and 3.
            this.lvObject.Items.AddRange(new object[] { "件数", "数量", "重量", "金额", "单价" });

            // Both axes share this list. The last entry must stay last, because the combo handlers
            // and the parameter rows treat SelectedIndex == Count-1 as the custom field. The other
            // texts must match the switch cases in CreateRDRecordCrossTable exactly.
            object[] items = new object[] { "存货", "存货分类","日期", "月份", "部门", "业务员", "往来单位", "往来单位分类", "专营业务员", "分管部门", "仓库", "单据类型", "收发类型", "其他项目..." };
            this.cmbCrossItem_h.Items.AddRange(items);
            this.cmbCrossItem_v.Items.AddRange(items);

            this.cmbDeptType.Items.AddRange(new object[] { "单据部门", "分管部门" });
            this.cmbEmpType.Items.AddRange(new object[] { "单据业务员", "专营业务员" });
            // CreateRDRecordCrossTable turns the selected index into the business direction
            // parameter: 0 gives 1, 1 gives -1, 2 gives 0, and 3 to 6 are passed through
            // unchanged, so the sales-order entry at index 3 gives 3.
            this.cmbrdflag.Items.AddRange(new object[] { "入库", "出库", "无业务方向", "销售订单业务", "采购订单业务", "生产订单业务", "委外订单业务" });

            this.cmbDeptType.SelectedIndex = 0;
            this.cmbEmpType.SelectedIndex = 0;
            // The default "no direction" entry at index 2 makes the parameter 0.
            this.cmbrdflag.SelectedIndex = 2;//无业务方向

            // "数量" at index 1 starts checked, so the at-least-one-object check passes unless the
            // user clears it.
            this.lvObject.Items[1].CheckState = CheckState.Checked;

            // Column 0 of each voucher type row becomes one checkable business type. The checked
            // ones are later quoted into the order-style list parameter.
            TALVITOR.DAL.Designer.VoucherType dalDocType = new TALVITOR.DAL.Designer.VoucherType(this._dalQuery.Connect);
            DataTable dtblShow = dalDocType.LoadVoucherTypeListOfRDRecord();

            foreach (DataRow dw in dtblShow.Rows)
            {
                this.lvOrderStyle.Items.Add(dw[0].ToString());
            }

            #region 加载自由项

            // Free items come back as code in column 0 and caption in column 1. Captions go into
            // lvInvFree and codes into lstInvFree in the same order, so the two stay
            // index-aligned.
            UserDefine dalUserDefine = new UserDefine(this._dalQuery.Connect);
            DataTable tbl = dalUserDefine.GetInventoryFreeItems();
            this.lstInvFree = new List<string>();
            foreach (DataRow dw in tbl.Rows)
            {
                //自由项的名称
                this.lvInvFree.Items.Add(dw[1].ToString(), true);
                lstInvFree.Add(dw[0].ToString());//如cinvfree1
            }

            #endregion
        }

        /// <summary>
        /// 创建供应链交叉表
        /// </summary>
        void CreateRDRecordCrossTable()
        {
            #region 基本信息

            #region 参数验证
            // The number of checked statistic objects does three jobs: zero stops creation, and
            // more than one switches the report to two fixed rows and dotted statistic captions.
            int countselect = 0;
            for (int i = 0; i < this.lvObject.Items.Count; i++)
            {
                if (this.lvObject.Items[i].CheckState == CheckState.Checked)
                {
                    countselect++;
                }
            }
            if (countselect == 0)
                throw new Exception("请选择要统计的对象!");

            // These exceptions reach btnEnter_Click's catch, which shows the message. Focus is
            // moved to the empty combo first so the user lands on it.
            if(this.cmbCrossItem_h.SelectedIndex==-1)
            {
                this.cmbCrossItem_h.Focus();
                throw new Exception("请选择" + this.cmbCrossItem_h.Caption + "!");
            }

            if (this.cmbCrossItem_v.SelectedIndex == -1)
            {
                this.cmbCrossItem_v.Focus();
                throw new Exception("请选择" + this.cmbCrossItem_v.Caption + "!");
            }

            // Each checked business type is wrapped in four single quotes on each side and joined
            // with commas. For types A and B the builder holds ''''A'''',''''B''''. Once embedded
            // in the '''…''' literal below, SQL unescaping stores '''A'',''B''' in the parameter
            // row.
            StringBuilder sbOrderStyles=new StringBuilder();
            for (int i = 0; i < this.lvOrderStyle.Items.Count; i++)
            {
                if (this.lvOrderStyle.Items[i].CheckState == CheckState.Checked)
                {
                    if (sbOrderStyles.Length > 0)
                        sbOrderStyles.Append(",");

                    sbOrderStyles.Append("''''" + this.lvOrderStyle.Items[i].Value.ToString() + "''''");
                }
            }
            if (sbOrderStyles.Length == 0)
                throw new Exception("请选择要统计的业务类型!");

            // Index 4 is the unit price, which may only be chosen together with index 1 (quantity)
            // and index 3 (amount).
            if (this.lvObject.Items[4].CheckState == CheckState.Checked)
            {
                if (this.lvObject.Items[1].CheckState == CheckState.Unchecked || this.lvObject.Items[3].CheckState == CheckState.Unchecked)
                    throw new Exception("当选择要统计单价时,必须同时选择数量和金额!");
            }
          

            int iqryid = this._dalQuery.NewQueryId();
            // Without a parent menu the subsystem code is taken from the combo.
            string subid = _parentMenuId.Length == 0 ? this.csubid.GetKeyFromComboItem(this.csubid.Text) : _parentMenuId.Substring(0, 2);

            #endregion

            #endregion

            #region 创建ds_queryMain

            // The tables are cleared only after validation has passed, so every attempt starts
            // from empty tables.
            this._dalQuery.TblMain.Clear();
            this._dalQuery.TblItem.Clear();

            DataRow workRows = this._dalQuery.TblMain.NewRow();
            workRows["iqryid"] = iqryid;
            workRows["cqryname"] = this.cqrycaption.Text;
            workRows["cqrycaption"] = this.cqrycaption.Text;
            workRows["csubid"] = subid;
            workRows["cprimarytable"] = string.Empty;// 查询对应数据库表名
            // Recorded as a stored-procedure query (1), even though the wizard offered it as the
            // third type.
            workRows["icommandtype"] = 1;
            // Subsystem "IA", in any case, selects ia_crossgrouprdrecords; every other subsystem
            // selects st_crossgrouprdrecords.
            workRows["ccommandtext"] = subid.Equals("IA",StringComparison.OrdinalIgnoreCase)?"ia_crossgrouprdrecords":"st_crossgrouprdrecords";// 查询语句或存储过程名称

            workRows["bsysflag"] = false;
            workRows["ballowresetcolumn"] = true;
            workRows["brelation"] = false;
            workRows["bneedpagesum"] = true; //每页小计
            workRows["bneedsum"] = true; //总计

            workRows["bprintrowid"] = false;
            // Sized to fit the header and footer items appended below. Header_0_0 spans 6 columns
            // in row 0, two headers sit in row 1, and Footer_0_0 to Footer_0_4 fill 5 columns of
            // one footer row.
            workRows["iheaderrows"] = 2;
            workRows["iheadercols"] = 6;
            workRows["ifooterrows"] = 1;
            workRows["ifootercols"] = 5;
            // Two fixed rows are used when two or more statistic objects are checked, otherwise
            // one. For example, quantity plus amount gives 2, and quantity alone gives 1.
            workRows["ifixrows"] = (countselect > 1)?2:1;
            workRows["ifixrowheight"] = 21;
            workRows["irowheight"] = 21;

            this._dalQuery.TblMain.Rows.Add(workRows);

            #endregion

            #region 创建ds_queryItem

            // TblItem receives only the single row-axis column built here. Every other item is
            // written as raw SQL into sbSqls, which runs after UpdateQuery in the same
            // transaction.
            int index = 0;
            StringBuilder sbSqls = new StringBuilder();
            StringBuilder sbFreeItemschecked = new StringBuilder();
            
            //固定显示的列
            DataRow workRows1 = this._dalQuery.TblItem.NewRow();
            // The row-axis column takes position 1.
            index++;

            workRows1["bselect"] = true;
            workRows1["bvisible"] = true;
            workRows1["buse"] = true;
            workRows1["bfilterbyuser"] = false;
            workRows1["bprint"] = true;
            workRows1["bmustsel"] = false;

            // Only the "other item" branch uses this; it holds the field name the picker stored in
            // the vertical combo's Tag.
            string strCrossItem;
            // Chooses the row-axis field from the vertical combo's display text. "存货" also queues
            // the inventory attribute columns and collects the checked free items. Cases sharing a
            // caption ("业务员" and "专营业务员", "部门" and "分管部门") differ only in the field they read.
            switch (this.cmbCrossItem_v.Text)
            {
                case "存货":
                    workRows1["cfldcode"] = "cinvname";
                    workRows1["ccaption"] = "品名";
                    workRows1["cqryfield"] = "cinvname";


                    #region 创建存货属性信息

                    // Inserts code, style and unit at positions 6 to 8, with the code at column
                    // position 1. The ten free-item columns go in at 13 to 22 with bselect 1 but
                    // bvisible, buse, bfilterbyuser and bprint 0, so they stay hidden until the
                    // update statements below switch on the checked ones.
                    sbSqls.Append("insert into ds_queryitem(iqryid, iindex, icolpos, ctblcode, cfldcode, cqryfield, ccaption, idatatype, bselect, bvisible, buse, bfilterbyuser, bprint, ineedsum, bmustsel, cordertype, iorderindex, cgroupby, cfilter0, cfilter1, cfilter2, cfilter3, creferqry, creferfilter, irefertype, creferlist, bsingle, bsysflag, cformat, cdefaultvalue, cdatagrant, iitempart, irow, icol, irowspan, icolspan, bhasborder, iwidth, iheight, itextalign, bdefaultfont)\n"
                        + "select " + iqryid.ToString() + " ,6,6,'','cinvstyle','cinvstyle','规格型号',1,1,1,1,0,0,0,1,NULL,0,'',NULL,NULL,NULL,NULL,NULL,NULL,0,NULL,1,0,NULL,NULL,NULL,NULL,0,0,0,0,0,NULL,NULL,4,1"
                        + "\nunion all\nselect " + iqryid.ToString() + ",7,7,'','cinvunit','cinvunit','单位',1,1,1,1,0,0,0,1,NULL,0,'',NULL,NULL,NULL,NULL,NULL,NULL,0,NULL,1,0,NULL,NULL,NULL,NULL,0,0,0,0,0,NULL,NULL,4,1"
                        + "\nunion all\nselect " + iqryid.ToString() + ",8,1,'','cinvcode','cinvcode','存货编码',1,1,1,1,0,0,0,1,NULL,0,'',NULL,NULL,NULL,NULL,NULL,NULL,0,NULL,1,0,NULL,NULL,NULL,NULL,0,0,0,0,0,NULL,NULL,4,1"
                        + "\nunion all\nselect " + iqryid.ToString() + ",13,13,'','cinvfree1','cinvfree1','存货自由项1',1,1,0,0,0,0,0,0,NULL,0,'',NULL,NULL,NULL,NULL,'',NULL,1,'',1,0,NULL,NULL,NULL,NULL,0,0,0,0,0,NULL,NULL,4,1"
                        + "\nunion all\nselect " + iqryid.ToString() + ",14,14,'','cinvfree2','cinvfree2','存货自由项2',1,1,0,0,0,0,0,0,NULL,0,'',NULL,NULL,NULL,NULL,'',NULL,1,'',1,0,NULL,NULL,NULL,NULL,0,0,0,0,0,NULL,NULL,4,1"
                        + "\nunion all\nselect " + iqryid.ToString() + ",15,15,'','cinvfree3','cinvfree3','存货自由项3',1,1,0,0,0,0,0,0,NULL,0,'',NULL,NULL,NULL,NULL,'',NULL,1,'',1,0,NULL,NULL,NULL,NULL,0,0,0,0,0,NULL,NULL,4,1"
                        + "\nunion all\nselect " + iqryid.ToString() + ",16,16,'','cinvfree4','cinvfree4','存货自由项4',1,1,0,0,0,0,0,0,NULL,0,'',NULL,NULL,NULL,NULL,'',NULL,1,'',1,0,NULL,NULL,NULL,NULL,0,0,0,0,0,NULL,NULL,4,1"
                        + "\nunion all\nselect " + iqryid.ToString() + ",17,17,'','cinvfree5','cinvfree5','存货自由项5',1,1,0,0,0,0,0,0,NULL,0,'',NULL,NULL,NULL,NULL,'',NULL,1,'',1,0,NULL,NULL,NULL,NULL,0,0,0,0,0,NULL,NULL,4,1"
                        + "\nunion all\nselect " + iqryid.ToString() + ",18,18,'','cinvfree6','cinvfree6','存货自由项6',1,1,0,0,0,0,0,0,NULL,0,'',NULL,NULL,NULL,NULL,'',NULL,1,'',1,0,NULL,NULL,NULL,NULL,0,0,0,0,0,NULL,NULL,4,1"
                        + "\nunion all\nselect " + iqryid.ToString() + ",19,19,'','cinvfree7','cinvfree7','存货自由项7',1,1,0,0,0,0,0,0,NULL,0,'',NULL,NULL,NULL,NULL,'',NULL,1,'',1,0,NULL,NULL,NULL,NULL,0,0,0,0,0,NULL,NULL,4,1"
                        + "\nunion all\nselect " + iqryid.ToString() + ",20,20,'','cinvfree8','cinvfree8','存货自由项8',1,1,0,0,0,0,0,0,NULL,0,'',NULL,NULL,NULL,NULL,'',NULL,1,'',1,0,NULL,NULL,NULL,NULL,0,0,0,0,0,NULL,NULL,4,1"
                        + "\nunion all\nselect " + iqryid.ToString() + ",21,21,'','cinvfree9','cinvfree9','存货自由项9',1,1,0,0,0,0,0,0,NULL,0,'',NULL,NULL,NULL,NULL,'',NULL,1,'',1,0,NULL,NULL,NULL,NULL,0,0,0,0,0,NULL,NULL,4,1"
                        + "\nunion all\nselect " + iqryid.ToString() + ",22,22,'','cinvfree10','cinvfree10','存货自由项10',1,1,0,0,0,0,0,0,NULL,0,'',NULL,NULL,NULL,NULL,'',NULL,1,'',1,0,NULL,NULL,NULL,NULL,0,0,0,0,0,NULL,NULL,4,1");
                    #region 加载自由项
                    // Uses the shared index to map checked boxes to codes. If the first and third
                    // free items are checked with codes cinvfree1 and cinvfree3, the result is
                    // ",t0.cinvfree1,t0.cinvfree3", leading comma included. This runs only for the
                    // "存货" case, so other row axes leave the list empty.
                    for (int i = 0; i < this.lvInvFree.Items.Count;i++ )
                    {
                        if (this.lvInvFree.Items[i].CheckState == CheckState.Checked)
                        {
                            sbFreeItemschecked.Append(",t0." + lstInvFree[i]);//如t0.cinvfree1
                        }
                    }

                    #endregion
                    #endregion

                    break;
                case "日期":
                    workRows1["cfldcode"] = "cdate";
                    workRows1["ccaption"] = "日期";
                    workRows1["cqryfield"] = "cdate";
                    break;
                case "月份":
                    workRows1["cfldcode"] = "imonth";
                    workRows1["ccaption"] = "月份";
                    workRows1["cqryfield"] = "imonth";
                    break;
                case "存货分类":
                    workRows1["cfldcode"] = "cinvcname";
                    workRows1["ccaption"] = "存货分类";
                    workRows1["cqryfield"] = "cinvcname";
                    break;
                case "部门":
                    workRows1["cfldcode"] = "cdepname";
                    workRows1["ccaption"] = "部门";
                    workRows1["cqryfield"] = "cdepname";
                    break;
                case "业务员":
                    workRows1["cfldcode"] = "cpsnname";
                    workRows1["ccaption"] = "业务员";
                    workRows1["cqryfield"] = "cpsnname";
                    break;
                case "专营业务员":
                    workRows1["cfldcode"] = "ccusps";
                    workRows1["ccaption"] = "业务员";
                    workRows1["cqryfield"] = "ccusps";
                    break;
                case "分管部门":
                    workRows1["cfldcode"] = "scucdep";
                    workRows1["ccaption"] = "部门";
                    workRows1["cqryfield"] = "scucdep";
                    break;
                case "往来单位":
                    workRows1["cfldcode"] = "ccusname";
                    workRows1["ccaption"] = "往来单位";
                    workRows1["cqryfield"] = "ccusname";
                    break;
                case "往来单位分类":
                    workRows1["cfldcode"] = "ccuscname";
                    workRows1["ccaption"] = "单位分类";
                    workRows1["cqryfield"] = "ccuscname";
                    break;
                case "单据类型":
                    workRows1["cfldcode"] = "corderstyle";
                    workRows1["ccaption"] = "单据类型";
                    workRows1["cqryfield"] = "corderstyle";
                    break;
                case "收发类型":
                    workRows1["cfldcode"] = "crsname";
                    workRows1["ccaption"] = "收发类别";
                    workRows1["cqryfield"] = "crsname";
                    break;
                case "仓库":
                    workRows1["cfldcode"] = "cwhname";
                    workRows1["ccaption"] = "仓库";
                    workRows1["cqryfield"] = "cwhname";
                    break;
                default:
                    // Reached for the renamed last entry. The field name after its first '.'
                    // becomes cfldcode, and the full name stays in cqryfield: a Tag of "a.b" gives
                    // cfldcode "b". With no dot, IndexOf returns -1, so the whole string is kept.
                    if (this.cmbCrossItem_v.SelectedIndex == this.cmbCrossItem_v.Items.Count - 1)
                    {
                        //其他选项，“其他项目...”
                        strCrossItem = this.cmbCrossItem_v.Tag.ToString();
                        workRows1["cfldcode"] = strCrossItem.Substring(strCrossItem.IndexOf('.') + 1);
                        workRows1["ccaption"] = this.cmbCrossItem_v.Text.Substring(this.cmbCrossItem_v.Text.IndexOf('.') + 1);
                        workRows1["cqryfield"] = strCrossItem;
                    }
                    break;
            }

            // The row-axis column is bound to no table and uses data type 1, whichever axis item
            // was chosen.
            workRows1["ctblcode"] = string.Empty;
            workRows1["idatatype"] = 1;

            workRows1["cformat"] = "";
            workRows1["itextalign"] = 4;//居中显示
            workRows1["cordertype"] = "";
            workRows1["cgroupby"] = "";
            workRows1["ineedsum"] = 0;
            workRows1["cfilter0"] = "";
            workRows1["irefertype"] = 0;
            workRows1["creferqry"] = "";
            workRows1["creferfilter"] = "";
            workRows1["creferlist"] = "";
            workRows1["cdefaultvalue"] = "";
            workRows1["cdatagrant"] = "";
            workRows1["bsingle"] = true;

            workRows1["iqryid"] = iqryid;
            workRows1["iindex"] = index;
            workRows1["icolpos"] = index;
            this._dalQuery.TblItem.Rows.Add(workRows1);

            #endregion


            // Maps the combo position to the business direction written into the irdflag parameter
            // row below. For example, "出库" at index 1 gives -1.
            int rdflag=0;
            switch (this.cmbrdflag.SelectedIndex)
            {
                case 0:
                    rdflag = 1;
                    break;
                case 1:
                    rdflag = -1;
                    break;
                case 2:
                    rdflag = 0;
                    break;
                default:
                    rdflag = this.cmbrdflag.SelectedIndex;
                    break;
            }


            #region 填充统计项目的查询项

            // Each checked statistic takes the next position from 31 for its per-cell column. Its
            // total column has a fixed position from 36 to 40. With quantity and amount checked:
            // num 31, sum 32, dtotalnum 37, dtotalsum 39, and with averages on, avgnum 33 and
            // avgsum 34.
            index = 31;//查询项从31开始
            #region 创建选择项
            bool hasSum = false;//是否存在合计项
            bool hasqty = false;
            bool hasWeight = false;
            bool hasmoney = false;
            bool hasprice = false;
            // The five flags are read by list position, in the order InitCrossPara added the
            // objects.
            if (this.lvObject.Items[0].CheckState == CheckState.Checked)
            {
                hasqty = true;
            }
            if (this.lvObject.Items[1].CheckState == CheckState.Checked)
            {
                hasSum = true;
            }
            if (this.lvObject.Items[2].CheckState == CheckState.Checked)
            {
                hasWeight = true;
            }
            if (this.lvObject.Items[3].CheckState == CheckState.Checked)
            {
                hasmoney = true;
            }
            if (this.lvObject.Items[4].CheckState == CheckState.Checked)
            {
                hasprice = true;
            }

            // Prefix for every statistic caption. With more than one object checked, or with daily
            // averages on, it is "?." (quantity becomes "?.数量"); otherwise it is "?" (giving
            // "?数量"). The totals use a fixed "合计." prefix instead.
            string sumClause = (countselect>1 || this.chkCalcAvg.Checked)?"?.":"?";

            #region 件数统计
            if (hasqty)
            {
                // Per-cell columns carry idatatype 4, ineedsum 1, cgroupby 'var', a named format
                // key and text alignment 7. The matching total column repeats these but has a NULL
                // cgroupby and a fixed position.
                sbSqls.Append("\ninsert into ds_queryitem(iqryid, iindex, icolpos, ctblcode, cfldcode, cqryfield, ccaption, idatatype, bselect, bvisible, buse, bfilterbyuser, bprint, ineedsum, bmustsel, cordertype, iorderindex, cgroupby, cfilter0, cfilter1, cfilter2, cfilter3, creferqry, creferfilter, irefertype, creferlist, bsingle, bsysflag, cformat, cdefaultvalue, cdatagrant, iitempart, irow, icol, irowspan, icolspan, bhasborder, iwidth, iheight, itextalign, bdefaultfont)"
                    + " values (" + iqryid.ToString() + "," + index.ToString() + "," + index.ToString() + ",'','quantity','quantity','" + sumClause + "件数',4,1,1,1,0,0,1,0,NULL,0,'var',NULL,NULL,NULL,NULL,NULL,NULL,0,NULL,1,0,'squantityformat',NULL,NULL,NULL,0,0,0,0,0,NULL,NULL,7,1)");
                index = index + 1;
                sbSqls.Append("\ninsert into ds_queryitem(iqryid, iindex, icolpos, ctblcode, cfldcode, cqryfield, ccaption, idatatype, bselect, bvisible, buse, bfilterbyuser, bprint, ineedsum, bmustsel, cordertype, iorderindex, cgroupby, cfilter0, cfilter1, cfilter2, cfilter3, creferqry, creferfilter, irefertype, creferlist, bsingle, bsysflag, cformat, cdefaultvalue, cdatagrant, iitempart, irow, icol, irowspan, icolspan, bhasborder, iwidth, iheight, itextalign, bdefaultfont)"
                    + " values (" + iqryid.ToString() + ",36,36,'','dtotalquantity','dtotalquantity','合计.件数',4,1,1,1,0,0,1,0,NULL,0,NULL,NULL,NULL,NULL,NULL,NULL,NULL,0,NULL,1,0,'squantityformat',NULL,NULL,NULL,0,0,0,0,0,NULL,NULL,7,1)");
            }

            #endregion


            #region 数量统计
            // This block is driven by index 1 ("数量") and writes the num and dtotalnum columns with
            // the snumformat key.
            if (hasSum)
            {
                sbSqls.Append("\ninsert into ds_queryitem(iqryid, iindex, icolpos, ctblcode, cfldcode, cqryfield, ccaption, idatatype, bselect, bvisible, buse, bfilterbyuser, bprint, ineedsum, bmustsel, cordertype, iorderindex, cgroupby, cfilter0, cfilter1, cfilter2, cfilter3, creferqry, creferfilter, irefertype, creferlist, bsingle, bsysflag, cformat, cdefaultvalue, cdatagrant, iitempart, irow, icol, irowspan, icolspan, bhasborder, iwidth, iheight, itextalign, bdefaultfont)"
                        + " values (" + iqryid.ToString() + "," + index.ToString() + "," + index.ToString() + ",'','num','num','" + sumClause + "数量',4,1,1,1,0,0,1,0,NULL,0,'var',NULL,NULL,NULL,NULL,NULL,NULL,0,NULL,1,0,'snumformat',NULL,NULL,NULL,0,0,0,0,0,NULL,NULL,7,1)");
                index = index + 1;
                sbSqls.Append("\ninsert into ds_queryitem(iqryid, iindex, icolpos, ctblcode, cfldcode, cqryfield, ccaption, idatatype, bselect, bvisible, buse, bfilterbyuser, bprint, ineedsum, bmustsel, cordertype, iorderindex, cgroupby, cfilter0, cfilter1, cfilter2, cfilter3, creferqry, creferfilter, irefertype, creferlist, bsingle, bsysflag, cformat, cdefaultvalue, cdatagrant, iitempart, irow, icol, irowspan, icolspan, bhasborder, iwidth, iheight, itextalign, bdefaultfont)"
                    + " values (" + iqryid.ToString() + ",37,37,'','dtotalnum','dtotalnum','合计.数量',4,1,1,1,0,0,1,0,NULL,0,'',NULL,NULL,NULL,NULL,NULL,NULL,0,NULL,1,0,'snumformat',NULL,NULL,NULL,0,0,0,0,0,NULL,NULL,7,1)");
            }
            #endregion

            #region 重量计算
            if (hasWeight)
            {
                sbSqls.Append("\ninsert into ds_queryitem(iqryid, iindex, icolpos, ctblcode, cfldcode, cqryfield, ccaption, idatatype, bselect, bvisible, buse, bfilterbyuser, bprint, ineedsum, bmustsel, cordertype, iorderindex, cgroupby, cfilter0, cfilter1, cfilter2, cfilter3, creferqry, creferfilter, irefertype, creferlist, bsingle, bsysflag, cformat, cdefaultvalue, cdatagrant, iitempart, irow, icol, irowspan, icolspan, bhasborder, iwidth, iheight, itextalign, bdefaultfont)"
                     + " values (" + iqryid.ToString() + "," + index.ToString() + "," + index.ToString() + ",'','weight','weight','" + sumClause + "重量',4,1,1,1,0,0,1,0,NULL,0,'var',NULL,NULL,NULL,NULL,NULL,NULL,0,NULL,1,0,'sweightformat',NULL,NULL,NULL,0,0,0,0,0,NULL,NULL,7,1)");
                index = index + 1;
                sbSqls.Append("\ninsert into ds_queryitem(iqryid, iindex, icolpos, ctblcode, cfldcode, cqryfield, ccaption, idatatype, bselect, bvisible, buse, bfilterbyuser, bprint, ineedsum, bmustsel, cordertype, iorderindex, cgroupby, cfilter0, cfilter1, cfilter2, cfilter3, creferqry, creferfilter, irefertype, creferlist, bsingle, bsysflag, cformat, cdefaultvalue, cdatagrant, iitempart, irow, icol, irowspan, icolspan, bhasborder, iwidth, iheight, itextalign, bdefaultfont)"
                    + " values (" + iqryid.ToString() + ",38,38,'','dtotalweight','dtotalweight','合计.重量',4,1,1,1,0,0,1,0,NULL,0,NULL,NULL,NULL,NULL,NULL,NULL,NULL,0,NULL,1,0,'sweightformat',NULL,NULL,NULL,0,0,0,0,0,NULL,NULL,7,1)");
            }
            #endregion

            #region 金额统计
            if (hasmoney)
            {
                sbSqls.Append("\ninsert into ds_queryitem(iqryid, iindex, icolpos, ctblcode, cfldcode, cqryfield, ccaption, idatatype, bselect, bvisible, buse, bfilterbyuser, bprint, ineedsum, bmustsel, cordertype, iorderindex, cgroupby, cfilter0, cfilter1, cfilter2, cfilter3, creferqry, creferfilter, irefertype, creferlist, bsingle, bsysflag, cformat, cdefaultvalue, cdatagrant, iitempart, irow, icol, irowspan, icolspan, bhasborder, iwidth, iheight, itextalign, bdefaultfont)"
                    + " values (" + iqryid.ToString() + "," + index.ToString() + "," + index.ToString() + ",'','sum','sum','" + sumClause + "金额',4,1,1,1,0,0,1,0,NULL,0,'var',NULL,NULL,NULL,NULL,NULL,NULL,0,NULL,1,0,'ssumformat',NULL,NULL,NULL,0,0,0,0,0,NULL,NULL,7,1)");
                index = index + 1;
                sbSqls.Append("\ninsert into ds_queryitem(iqryid, iindex, icolpos, ctblcode, cfldcode, cqryfield, ccaption, idatatype, bselect, bvisible, buse, bfilterbyuser, bprint, ineedsum, bmustsel, cordertype, iorderindex, cgroupby, cfilter0, cfilter1, cfilter2, cfilter3, creferqry, creferfilter, irefertype, creferlist, bsingle, bsysflag, cformat, cdefaultvalue, cdatagrant, iitempart, irow, icol, irowspan, icolspan, bhasborder, iwidth, iheight, itextalign, bdefaultfont)"
                    + " values (" + iqryid.ToString() + ",39,39,'','dtotalsum','dtotalsum','合计.金额',4,1,1,1,0,0,1,0,NULL,0,NULL,NULL,NULL,NULL,NULL,NULL,NULL,0,NULL,1,0,'ssumformat',NULL,NULL,NULL,0,0,0,0,0,NULL,NULL,7,1)");
            }
            #endregion

            #region 单价计算
            // Price rows are the only statistic items written with bmustsel 1.
            if (hasprice)
            {
                sbSqls.Append("\ninsert into ds_queryitem(iqryid, iindex, icolpos, ctblcode, cfldcode, cqryfield, ccaption, idatatype, bselect, bvisible, buse, bfilterbyuser, bprint, ineedsum, bmustsel, cordertype, iorderindex, cgroupby, cfilter0, cfilter1, cfilter2, cfilter3, creferqry, creferfilter, irefertype, creferlist, bsingle, bsysflag, cformat, cdefaultvalue, cdatagrant, iitempart, irow, icol, irowspan, icolspan, bhasborder, iwidth, iheight, itextalign, bdefaultfont)"
                    + " values (" + iqryid.ToString() + "," + index.ToString() + "," + index.ToString() + ",'','price','price','" + sumClause + "单价',4,1,1,1,0,0,1,1,NULL,0,'var',NULL,NULL,NULL,NULL,NULL,NULL,0,NULL,1,0,'spriceformat',NULL,NULL,NULL,0,0,0,0,0,NULL,NULL,7,1)");
                index = index + 1;
                sbSqls.Append("\ninsert into ds_queryitem(iqryid, iindex, icolpos, ctblcode, cfldcode, cqryfield, ccaption, idatatype, bselect, bvisible, buse, bfilterbyuser, bprint, ineedsum, bmustsel, cordertype, iorderindex, cgroupby, cfilter0, cfilter1, cfilter2, cfilter3, creferqry, creferfilter, irefertype, creferlist, bsingle, bsysflag, cformat, cdefaultvalue, cdatagrant, iitempart, irow, icol, irowspan, icolspan, bhasborder, iwidth, iheight, itextalign, bdefaultfont)"
                    + " values (" + iqryid.ToString() + ",40,40,'','dtotalprice','dtotalprice','合计.单价',4,1,1,1,0,0,1,1,NULL,0,NULL,NULL,NULL,NULL,NULL,NULL,NULL,0,NULL,1,0,'spriceformat',NULL,NULL,NULL,0,0,0,0,0,NULL,NULL,7,1)");
            }
            #endregion



            #region 日均账表
            // Daily averages exist for pieces, quantity, weight and amount but not for price. They
            // continue the running position after the per-cell columns, so they sit after any
            // statistics already placed.
            if (this.chkCalcAvg.Checked)
            {
                if (hasqty)
                {
                    sbSqls.Append("\ninsert into ds_queryitem(iqryid, iindex, icolpos, ctblcode, cfldcode, cqryfield, ccaption, idatatype, bselect, bvisible, buse, bfilterbyuser, bprint, ineedsum, bmustsel, cordertype, iorderindex, cgroupby, cfilter0, cfilter1, cfilter2, cfilter3, creferqry, creferfilter, irefertype, creferlist, bsingle, bsysflag, cformat, cdefaultvalue, cdatagrant, iitempart, irow, icol, irowspan, icolspan, bhasborder, iwidth, iheight, itextalign, bdefaultfont)"
                        + " values (" + iqryid.ToString() + "," + index.ToString() + "," + index.ToString() + ",'','avgquantity','avgquantity','" + sumClause + "日均件数',4,1,1,1,0,0,1,0,NULL,0,'var',NULL,NULL,NULL,NULL,NULL,NULL,0,NULL,1,0,'squantityformat',NULL,NULL,NULL,0,0,0,0,0,NULL,NULL,7,1)");
                    index = index + 1;
                }

                if (hasSum)
                {
                    sbSqls.Append("\ninsert into ds_queryitem(iqryid, iindex, icolpos, ctblcode, cfldcode, cqryfield, ccaption, idatatype, bselect, bvisible, buse, bfilterbyuser, bprint, ineedsum, bmustsel, cordertype, iorderindex, cgroupby, cfilter0, cfilter1, cfilter2, cfilter3, creferqry, creferfilter, irefertype, creferlist, bsingle, bsysflag, cformat, cdefaultvalue, cdatagrant, iitempart, irow, icol, irowspan, icolspan, bhasborder, iwidth, iheight, itextalign, bdefaultfont)"
                            + " values (" + iqryid.ToString() + "," + index.ToString() + "," + index.ToString() + ",'','avgnum','avgnum','" + sumClause + "日均数量',4,1,1,1,0,0,1,0,NULL,0,'var',NULL,NULL,NULL,NULL,NULL,NULL,0,NULL,1,0,'snumformat',NULL,NULL,NULL,0,0,0,0,0,NULL,NULL,7,1)");
                    index = index + 1;
                }

                if (hasWeight)
                {
                    sbSqls.Append("\ninsert into ds_queryitem(iqryid, iindex, icolpos, ctblcode, cfldcode, cqryfield, ccaption, idatatype, bselect, bvisible, buse, bfilterbyuser, bprint, ineedsum, bmustsel, cordertype, iorderindex, cgroupby, cfilter0, cfilter1, cfilter2, cfilter3, creferqry, creferfilter, irefertype, creferlist, bsingle, bsysflag, cformat, cdefaultvalue, cdatagrant, iitempart, irow, icol, irowspan, icolspan, bhasborder, iwidth, iheight, itextalign, bdefaultfont)"
                         + " values (" + iqryid.ToString() + "," + index.ToString() + "," + index.ToString() + ",'','avgweight','avgweight','" + sumClause + "日均重量',4,1,1,1,0,0,1,0,NULL,0,'var',NULL,NULL,NULL,NULL,NULL,NULL,0,NULL,1,0,'sweightformat',NULL,NULL,NULL,0,0,0,0,0,NULL,NULL,7,1)");
                    index = index + 1;
                }

                if (hasmoney)
                {
                    sbSqls.Append("\ninsert into ds_queryitem(iqryid, iindex, icolpos, ctblcode, cfldcode, cqryfield, ccaption, idatatype, bselect, bvisible, buse, bfilterbyuser, bprint, ineedsum, bmustsel, cordertype, iorderindex, cgroupby, cfilter0, cfilter1, cfilter2, cfilter3, creferqry, creferfilter, irefertype, creferlist, bsingle, bsysflag, cformat, cdefaultvalue, cdatagrant, iitempart, irow, icol, irowspan, icolspan, bhasborder, iwidth, iheight, itextalign, bdefaultfont)"
                                  + " values (" + iqryid.ToString() + "," + index.ToString() + "," + index.ToString() + ",'','avgsum','avgsum','" + sumClause + "日均金额',4,1,1,1,0,0,1,0,NULL,0,'var',NULL,NULL,NULL,NULL,NULL,NULL,0,NULL,1,0,'ssumformat',NULL,NULL,NULL,0,0,0,0,0,NULL,NULL,7,1)");
                    index = index + 1;
                }

               
            }

            #endregion

            #endregion


            // Starts a single INSERT ... SELECT whose union covers positions 60 to 108. It uses a
            // wider column list than the statistic inserts, adding busuallyfilter and cfontfamily.
            // Each parameter row has cgroupby 'where' and puts its value template in cfilter0.
            sbSqls.Append("\ninsert into ds_queryitem(iqryid, iindex, icolpos, ctblcode, cfldcode, cqryfield, ccaption, idatatype, bselect, bvisible, buse,busuallyfilter, bfilterbyuser, bprint, ineedsum, bmustsel, cordertype, iorderindex, cgroupby, cfilter0, cfilter1, cfilter2, cfilter3, creferqry, creferfilter, irefertype, creferlist, bsingle, bsysflag, cformat, cdefaultvalue, cdatagrant, iitempart, irow, icol, irowspan, icolspan, bhasborder, iwidth, iheight, itextalign, bdefaultfont,cfontfamily)");
            // The date range defaults to monthstartdate and monthenddate. The end date's template
            // adds 23:59:59, so the whole last day is included.
            sbSqls.Append("\nselect " + iqryid + ",60,1,'','dstartdate','dstartdate','开始日期',5,0,0,1,1,1,1,0,1,'',0,'where','''?''',NULL,NULL,NULL,'','',0,'',1,0,'','monthstartdate','',0,1,1,0,0,0,88,23,1,0,'宋体,9,0,0,0,0'");
            sbSqls.Append("\nunion all\nselect " + iqryid + ",61,2,'','denddate','denddate','结束日期',5,0,0,1,1,1,1,0,1,NULL,0,'where','''? 23:59:59''',NULL,NULL,NULL,NULL,NULL,0,NULL,1,0,NULL,'monthenddate',NULL,0,1,3,0,0,0,88,23,1,0,'宋体,9,0,0,0,0'");
            // Carries the quoted business-type list built during validation. SQL unescaping leaves
            // a doubly quoted, comma-separated list in cfilter0.
            sbSqls.Append("\nunion all\nselect " + iqryid + ",62,3,'','corderstylelist','corderstylelist','业务类型列表',1,0,0,1,1,0,0,0,0,NULL,NULL,'where','''" + sbOrderStyles.ToString()+"''',NULL,NULL,NULL,NULL,NULL,0,'',1,0,NULL,'',NULL,0,0,0,0,0,0,0,0,1,0,null");
             sbSqls.Append("\nunion all\nselect " + iqryid + ",63,5,'','cinvccode_1','cinvccode','存货分类',1,0,0,1,1,1,0,0,0,NULL,0,'where','''?''',NULL,NULL,NULL,'ref_inventoryclass_a',NULL,1,NULL,0,0,NULL,NULL,NULL,0,2,3,1,0,0,NULL,NULL,1,1,null");   
            sbSqls.Append("\nunion all\nselect " + iqryid + ",64,6,'','cinvcode_1','cinvcode','存货',1,0,0,1,0,1,1,0,0,NULL,0,'where','''?''',NULL,NULL,NULL,'ref_inventory',NULL,1,NULL,0,0,NULL,NULL,NULL,0,2,3,1,0,0,NULL,NULL,1,1,null");
            sbSqls.Append("\nunion all\nselect " + iqryid + ",65,7,'','ccusccode','ccusccode','单位分类',1,0,0,1,0,1,0,0,0,NULL,0,'where','''?''',NULL,NULL,NULL,'ref_customerclass_a','',1,NULL,0,0,NULL,NULL,NULL,0,2,1,1,4,0,0,0,1,0,null");
            sbSqls.Append("\nunion all\nselect " + iqryid + ",66,8,'','ccuscode_1','ccuscode','往来单位',1,0,0,1,0,1,0,0,0,NULL,0,'where','''?''',NULL,NULL,NULL,'ref_customer','',1,NULL,0,0,NULL,NULL,NULL,0,0,0,0,0,0,0,0,1,0,null");
            sbSqls.Append("\nunion all\nselect " + iqryid + ",68,9,'','cdepcode_1','cdepcode','部门',1,0,0,1,0,1,0,0,0,'',0,'where','''?''',NULL,NULL,NULL,'ref_department_a','',1,'',1,0,'','','',0,2,1,1,4,0,0,0,1,0,null");
            sbSqls.Append("\nunion all\nselect " + iqryid + ",69,10,'','cpsncode_1','cpsncode','业务员',1,0,0,1,0,1,0,0,0,'',0,'where','''?''',NULL,NULL,NULL,'ref_person','bemployee=1 and bstopflag=0',1,'',1,0,'','','',0,2,1,1,4,0,0,0,1,0,null");
            sbSqls.Append("\nunion all\nselect " + iqryid + ",70,11,'','cwhcode_1','cwhcode','仓库',1,0,0,1,0,1,0,0,0,'',0,'where','''?''',NULL,NULL,NULL,'ref_warehouse','',1,'',1,0,'','','',0,2,1,1,4,0,0,0,1,0,null");
            sbSqls.Append("\nunion all\nselect " + iqryid + ",71,12,'','crscode_1','crscode','收发类别',1,0,0,1,0,1,0,0,0,'',0,'where','''?''',NULL,NULL,NULL,'ref_rsstyle','',1,'',1,0,'','','',0,2,1,1,4,0,0,0,1,0,null");
            // The axis parameters store the picked field name from Tag when the last "other item"
            // entry is chosen, otherwise the display text. For example, picking "部门" horizontally
            // stores '部门', quotes included.
            sbSqls.Append("\nunion all\nselect " + iqryid + ",72,13,'','h_item','h_item','横向项目',1,0,0,1,0,0,0,0,0,NULL,NULL,'where','''" + (this.cmbCrossItem_h.SelectedIndex == this.cmbCrossItem_h.Items.Count - 1 ? this.cmbCrossItem_h.Tag.ToString() : this.cmbCrossItem_h.Text) + "''',NULL,NULL,NULL,NULL,NULL,0,NULL,1,0,NULL,NULL,NULL,0,0,0,0,0,0,0,0,1,0,null");
            sbSqls.Append("\nunion all\nselect " + iqryid + ",73,14,'','v_item','v_item','纵向项目',1,0,0,1,0,0,0,0,0,NULL,NULL,'where','''" + (this.cmbCrossItem_v.SelectedIndex == this.cmbCrossItem_v.Items.Count - 1 ? this.cmbCrossItem_v.Tag.ToString() : this.cmbCrossItem_v.Text) + "''',NULL,NULL,NULL,NULL,NULL,0,NULL,1,0,NULL,NULL,NULL,0,0,0,0,0,0,0,0,1,0,null");
            // The direction value is written without extra quoting, so -1, 0, 1 or 3 to 6 is
            // stored as plain text.
            sbSqls.Append("\nunion all\nselect " + iqryid + ",74,15,'','irdflag','irdflag','业务方向',3,0,0,1,0,0,0,0,0,NULL,NULL,'where','" + rdflag.ToString() + "',NULL,NULL,NULL,NULL,NULL,0,NULL,1,0,NULL,NULL,NULL,0,0,0,0,0,0,0,0,1,0,null");
            sbSqls.Append("\nunion all\nselect " + iqryid + ",75,16,'','bauditing','bauditing','是否审核',6,0,0,1,0,1,0,0,0,NULL,NULL,'where','?',NULL,NULL,NULL,NULL,NULL,0,'',1,0,NULL,'',NULL,0,0,0,0,0,0,0,0,1,0,null");
            // Each flag is stored as the text 1 or 0 from the object checks above, telling the
            // procedure which measures to compute.
            sbSqls.Append("\nunion all\nselect " + iqryid + ",76,17,'','bhasquantity','bhasquantity','是否统计件数',6,0,0,1,0,0,0,0,0,NULL,NULL,'where'," + (hasqty?"'1'":"'0'") + ",NULL,NULL,NULL,NULL,NULL,0,NULL,1,0,NULL,NULL,NULL,0,0,0,0,0,0,0,0,1,0,null");
            sbSqls.Append("\nunion all\nselect " + iqryid + ",77,18,'','bhasnum','bhasnum','是否统计数量',6,0,0,1,0,0,0,0,0,NULL,NULL,'where'," + (hasSum ? "'1'" : "'0'") + ",NULL,NULL,NULL,NULL,NULL,0,NULL,1,0,NULL,NULL,NULL,0,0,0,0,0,0,0,0,1,0,null");
            sbSqls.Append("\nunion all\nselect " + iqryid + ",78,19,'','bhasweight','bhasweight','是否统计重量',6,0,0,1,0,0,0,0,0,NULL,NULL,'where'," + (hasWeight ? "'1'" : "'0'") + ",NULL,NULL,NULL,NULL,NULL,0,NULL,1,0,NULL,NULL,NULL,0,0,0,0,0,0,0,0,1,0,null");
            sbSqls.Append("\nunion all\nselect " + iqryid + ",79,20,'','bhassum','bhassum','是否统计金额',6,0,0,1,0,0,0,0,0,NULL,NULL,'where'," + (hasmoney ? "'1'" : "'0'") + ",NULL,NULL,NULL,NULL,NULL,0,NULL,1,0,NULL,NULL,NULL,0,0,0,0,0,0,0,0,1,0,null");
            sbSqls.Append("\nunion all\nselect " + iqryid + ",80,21,'','bhasprice','bhasprice','是否统计单价',6,0,0,1,0,0,0,0,0,NULL,NULL,'where'," + (hasprice ? "'1'" : "'0'") + ",NULL,NULL,NULL,NULL,NULL,0,NULL,1,0,NULL,NULL,NULL,0,0,0,0,0,0,0,0,1,0,null");
            // Index 1 of each type combo (分管部门 or 专营业务员) gives 1; the default index 0 gives 0.
            sbSqls.Append("\nunion all\nselect " + iqryid + ",81,22,'','ideptype','ideptype','部门类型',3,0,0,1,0,0,0,0,0,NULL,NULL,'where'," + (this.cmbDeptType.SelectedIndex == 1 ? "'1'" : "'0'") + ",NULL,NULL,NULL,NULL,NULL,0,NULL,1,0,NULL,NULL,NULL,0,0,0,0,0,0,0,0,1,0,null");
            sbSqls.Append("\nunion all\nselect " + iqryid + ",82,23,'','ipsntype','ipsntype','业务员类型',3,0,0,1,0,0,0,0,0,NULL,NULL,'where'," + (this.cmbEmpType.SelectedIndex == 1 ? "'1'" : "'0'") + ",NULL,NULL,NULL,NULL,NULL,0,NULL,1,0,NULL,NULL,NULL,0,0,0,0,0,0,0,0,1,0,null");
            // The free-item column list is stored wrapped in single quotes, for example
            // ',t0.cinvfree1'. With no free items checked it is stored as '' (two quote
            // characters).
            sbSqls.Append("\nunion all\nselect " + iqryid + ",83,24,'','freeitems','freeitems','自由项列表',1,0,0,1,0,0,0,0,0,NULL,NULL,'where','''" + sbFreeItemschecked.ToString() + "''',NULL,NULL,NULL,NULL,NULL,0,NULL,1,0,NULL,NULL,NULL,0,0,0,0,0,0,0,0,1,0,null");

            #region 加载存货自由项填充字符串
            // Ten filter items for free items 1 to 10, tied to table alias t0, with a like
            // template. They are written with buse 0 and become usable only through the later
            // updates for checked free items.
            sbSqls.Append("\nunion all\nselect " + iqryid.ToString() + ",84,84,'t0','cinvfree1_1','cinvfree1','存货自由项1',1,0,0,0,0,1,0,0,0,NULL,0,'where','like ''?''',NULL,NULL,NULL,'',NULL,1,'',1,0,NULL,NULL,NULL,NULL,0,0,0,0,0,NULL,NULL,4,1,null"
                + "\nunion all\nselect " + iqryid.ToString() + ",85,85,'t0','cinvfree2_1','cinvfree2','存货自由项2',1,0,0,0,0,1,0,0,0,NULL,0,'where','like ''?''',NULL,NULL,NULL,'',NULL,1,'',1,0,NULL,NULL,NULL,NULL,0,0,0,0,0,NULL,NULL,4,1,null"
                + "\nunion all\nselect " + iqryid.ToString() + ",86,86,'t0','cinvfree3_1','cinvfree3','存货自由项3',1,0,0,0,0,1,0,0,0,NULL,0,'where','like ''?''',NULL,NULL,NULL,'',NULL,1,'',1,0,NULL,NULL,NULL,NULL,0,0,0,0,0,NULL,NULL,4,1,null"
                + "\nunion all\nselect " + iqryid.ToString() + ",87,87,'t0','cinvfree4_1','cinvfree4','存货自由项4',1,0,0,0,0,1,0,0,0,NULL,0,'where','like ''?''',NULL,NULL,NULL,'',NULL,1,'',1,0,NULL,NULL,NULL,NULL,0,0,0,0,0,NULL,NULL,4,1,null"
                + "\nunion all\nselect " + iqryid.ToString() + ",88,88,'t0','cinvfree5_1','cinvfree5','存货自由项5',1,0,0,0,0,1,0,0,0,NULL,0,'where','like ''?''',NULL,NULL,NULL,'',NULL,1,'',1,0,NULL,NULL,NULL,NULL,0,0,0,0,0,NULL,NULL,4,1,null"
                + "\nunion all\nselect " + iqryid.ToString() + ",89,89,'t0','cinvfree6_1','cinvfree6','存货自由项6',1,0,0,0,0,1,0,0,0,NULL,0,'where','like ''?''',NULL,NULL,NULL,'',NULL,1,'',1,0,NULL,NULL,NULL,NULL,0,0,0,0,0,NULL,NULL,4,1,null"
                + "\nunion all\nselect " + iqryid.ToString() + ",90,90,'t0','cinvfree7_1','cinvfree7','存货自由项7',1,0,0,0,0,1,0,0,0,NULL,0,'where','like ''?''',NULL,NULL,NULL,'',NULL,1,'',1,0,NULL,NULL,NULL,NULL,0,0,0,0,0,NULL,NULL,4,1,null"
                + "\nunion all\nselect " + iqryid.ToString() + ",91,91,'t0','cinvfree8_1','cinvfree8','存货自由项8',1,0,0,0,0,1,0,0,0,NULL,0,'where','like ''?''',NULL,NULL,NULL,'',NULL,1,'',1,0,NULL,NULL,NULL,NULL,0,0,0,0,0,NULL,NULL,4,1,null"
                + "\nunion all\nselect " + iqryid.ToString() + ",92,92,'t0','cinvfree9_1','cinvfree9','存货自由项9',1,0,0,0,0,1,0,0,0,NULL,0,'where','like ''?''',NULL,NULL,NULL,'',NULL,1,'',1,0,NULL,NULL,NULL,NULL,0,0,0,0,0,NULL,NULL,4,1,null"
                + "\nunion all\nselect " + iqryid.ToString() + ",93,93,'t0','cinvfree10_1','cinvfree10','存货自由项10',1,0,0,0,0,1,0,0,0,NULL,0,'where','like ''?''',NULL,NULL,NULL,'',NULL,1,'',1,0,NULL,NULL,NULL,NULL,0,0,0,0,0,NULL,NULL,4,1,null"
                + "\nunion all\nselect " + iqryid.ToString() + ",94,94,'','filtersql','filtersql','其他条件',1,0,0,1,0,0,0,0,0,NULL,0,'where','@filtersql',NULL,NULL,NULL,NULL,NULL,1,NULL,1,0,NULL,NULL,NULL,NULL,0,0,0,0,0,NULL,NULL,4,1,null"
                );

            #endregion

            // Records whether daily averages were requested, as 1 or 0.
            sbSqls.Append("\nunion all\nselect " + iqryid.ToString() + ",95,22,'','bcalcavg','bcalcavg','是否计算日均值',6,0,0,1,0,0,0,0,0,NULL,NULL,'where','"+(this.chkCalcAvg.Checked?"1":"0")+"',NULL,NULL,NULL,NULL,NULL,0,NULL,1,0,NULL,NULL,NULL,0,0,0,0,0,0,0,0,1,0,null");

            #region 创建表头项

            
            // Quotes in the caption are doubled so the title stays a valid SQL literal. Header_0_0
            // holds the report title at row 0, column 0, spanning 6 columns. The Header_r_c and
            // Footer_r_c names match each item's irow and icol values.
            sbSqls.Append("\nunion all\nselect " + iqryid.ToString() + ",101,101,'','Header_0_0','" + this.cqrycaption.Text.Replace("'", "''") + "','',1,0,0,1,0,0,1,0,1,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,0,NULL,NULL,NULL,0,0,0,1,6,0,88,50,4,0,'楷体_GB2312,16,1,0,0,0'");
            sbSqls.Append("\nunion all\nselect " + iqryid.ToString() + ",102,102,'','Header_1_0','开始日期:','',1,0,0,1,0,0,1,0,1,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,0,NULL,NULL,NULL,0,1,0,0,0,0,88,23,7,0,'宋体,9,0,0,0,0'");
            sbSqls.Append("\nunion all\nselect " + iqryid.ToString() + ",103,103,'','Header_1_2','结束日期:','',1,0,0,1,0,0,1,0,1,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,0,NULL,NULL,NULL,0,1,2,0,0,0,80,23,7,0,'宋体,9,0,0,0,0'");

            #region 表尾项

            //尾部项
            sbSqls.Append("\nunion all\nselect " + iqryid.ToString() + ",104,104,'','Footer_0_0','制表人','',1,0,0,1,0,0,1,0,1,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,0,NULL,NULL,NULL,4,0,0,0,0,0,15,21,7,0,'宋体,9,0,0,0,0'");

            // The five footer items sit in item part 4, row 0, columns 0 to 4, matching
            // ifooterrows 1 and ifootercols 5 set on the main row.
            sbSqls.Append("\nunion all\nselect " + iqryid.ToString() + ",105,105,'','Footer_0_1','user','',1,0,0,1,0,0,1,0,1,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,0,NULL,NULL,NULL,4,0,1,0,0,0,20,21,1,0,'宋体,9,0,0,0,0'");
            
            sbSqls.Append("\nunion all\nselect " + iqryid.ToString() + ",106,106,'','Footer_0_2','第[pagenum]页 共[pagetotal]页','',1,0,0,1,0,0,1,0,1,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,0,NULL,NULL,NULL,4,0,2,0,0,0,30,21,4,0,'宋体,9,0,0,0,0'");

            sbSqls.Append("\nunion all\nselect " + iqryid.ToString() + ",107,107,'','Footer_0_3','【打印日期】','',1,0,0,1,0,0,1,0,1,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,0,NULL,NULL,NULL,4,0,3,0,0,0,20,21,7,0,'宋体,9,0,0,0,0'");

            sbSqls.Append("\nunion all\nselect " + iqryid.ToString() + ",108,108,'','Footer_0_4','datenow','',1,0,0,1,0,0,1,0,1,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,0,NULL,NULL,NULL,4,0,4,0,0,0,29,21,1,0,'宋体,9,0,0,0,0'");

            #endregion

            #endregion

           

            //如果没有存货自由项可统计，则隐藏这些统计项
            if (sbFreeItemschecked.Length > 0)
            {
                // Runs only when some free item was collected, which happens only with "存货" as the
                // row axis, so the cinvfree display columns exist. Each checked item shows its
                // display column with the list caption and enables its _1 filter item. Quotes in
                // captions are doubled.
                for (int i = 0; i < this.lvInvFree.Items.Count; i++)
                {
                    if (this.lvInvFree.Items[i].CheckState == CheckState.Checked)
                    {
                        //显示选择的自由项列
                        sbSqls.Append("\nupdate ds_queryitem set ccaption='" + this.lvInvFree.Items[i].Description.Replace("'", "''") + "',bvisible=1,buse=1,bprint=1 where iqryid=" + iqryid.ToString() + " and cfldcode='" + lstInvFree[i] + "'");
                        sbSqls.Append("\nupdate ds_queryitem set ccaption='" + this.lvInvFree.Items[i].Description.Replace("'", "''") + "',buse=1 where iqryid=" + iqryid.ToString() + " and cfldcode='" + lstInvFree[i] + "_1'");//筛选
                    }
                }
            }
            #endregion


            #region 创建系统菜单

            // Same transaction pattern as CreateTable. The main row and the single TblItem row are
            // saved first, then the raw SQL batch runs inside the same query-DAL transaction, then
            // the menu is created.
            this._dalQuery.BeginTran();
            if (!isPOS)
                this._dalMenu.BeginTran();

            try
            {
                this._dalQuery.UpdateQuery();

                // Runs every insert and update collected in sbSqls as one batch. If any statement
                // fails, the catch below rolls back the main row and the menu as well.
                this._dalQuery.ExecuteNonQuery(sbSqls.ToString());

                if (isPOS)
                {
                    this._dalPOSMenu.CreatePOSMenu(this.cmenuid.Text, this.cqrycaption.Text, true,
                        TypeConvert.ToInt(this.imenuorderindex.Text), this.bbegingroup.Checked, this.buseinfranchisee.Checked);
                }
                else
                {
                    //同步创建所有的帐套
                    this._dalQuery.AyncOtherAccountQuery(subid, this.cqrycaption.Text, false, false);
                    this._dalMenu.CreateMyMenu(this.cmenuid.Text, this.cqrycaption.Text, true, 5, this.bbegingroup.Checked, TypeConvert.ToInt(this.imenuorderindex.Text));
                }

                this._dalQuery.CommitTran();
                if (!isPOS)
                    this._dalMenu.CommitTran();
            }
            catch (Exception exp)
            {
                this._dalQuery.RollbackTran();
                if (!isPOS)
                    this._dalMenu.RollbackTran();
                // The error is shown and DialogResult stays unset, so the form stays on the
                // cross-table page for another try.
                MsgBox.ShowErrorMessage(exp.Message, this.Text);
                return;
            }

            this.DialogResult = DialogResult.OK;

            #endregion
        }

        /// <summary>
        /// Offers the supply-chain cross table only for subsystems ST, SA, PU, OM, PO, IA and MP.
        /// The Contains check stops the entry being added twice when switching between listed
        /// subsystems.
        /// </summary>
        private void csubid_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.csubid.SelectedIndex == -1)
                return;

            string sub = this.csubid.GetKeyFromComboItem(this.csubid.Text);
            if (sub == "ST" || sub == "SA" || sub == "PU" || sub == "OM" || sub == "PO" || sub == "IA" || sub == "MP")
            {
                if (!this.icommandtype.Items.Contains("供应链交叉表"))
                {
                    this.icommandtype.Items.Add("供应链交叉表");
                }
            }
            else
            {
                // Removes the extra entry only when it is there, that is when more than the two
                // base types are listed.
                if (this.icommandtype.Items.Count > 2)
                {
                    this.icommandtype.Items.Remove("供应链交叉表");
                }
            }
        }

        /// <summary>
        /// Choosing the last vertical entry opens a field picker limited to rdrecord and rdrecords.
        /// On OK the entry is renamed to the field's caption and the field name goes into Tag. The
        /// index is still Count-1 after renaming, so later checks still treat it as the custom
        /// field.
        /// </summary>
        private void cmbCrossItem_v_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.cmbCrossItem_v.SelectedIndex == this.cmbCrossItem_v.Items.Count - 1)
            {
                if (isselected_otheritem)
                {
                    isselected_otheritem = false;
                    return;
                }
                List<String> lstTempTables = new List<string>();
                lstTempTables.Add("rdrecord");
                lstTempTables.Add("rdrecords");

                frmRefSourceField frmSourceField = new frmRefSourceField(this._dalQuery, lstTempTables);
                if (frmSourceField.ShowDialog() == DialogResult.OK)
                {
                    isselected_otheritem = true;//自定义其他选项，已经选择

                    //更新其他项目显示属性，按加载项目如：本位币折算率en as 其他项目...
                    this.cmbCrossItem_v.Items[this.cmbCrossItem_v.SelectedIndex] = this.cmbCrossItem_v.Text = frmSourceField.SelectedFieldNameCN;

                    this.cmbCrossItem_v.Tag = frmSourceField.SelectedFieldName;
                }
            }
            else//如果是选择存货，则展示存货自由项
            {
                // The free-item list matters only when free items were loaded and the row axis is
                // "存货". The label's visibility is the state flag, so the size change is applied
                // once per switch.
                if (this.lvInvFree.Items.Count > 0)
                {
                    if (this.cmbCrossItem_v.Text == "存货")
                    {
                        if (!this.lblInvFree.Visible)
                        {
                            this.lblInvFree.Visible = true;
                            this.lvInvFree.Visible = true;
                            // Shrinks the statistic list by 110 pixels to make room for the
                            // free-item list: a height of 203 at y 93 becomes 93, ending at y 186,
                            // above the label at y 189. Switching away adds the 110 back.
                            this.lvObject.Size = new Size(this.lvObject.Width, this.lvObject.Height - 110);
                        }
                    }
                    else
                    {
                        //不为存货，则隐藏存货自由项
                        if (this.lblInvFree.Visible)
                        {
                            this.lvObject.Size = new Size(this.lvObject.Width, this.lvObject.Height + 110);
                            this.lblInvFree.Visible = false;
                            this.lvInvFree.Visible = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same custom-field picker as the vertical axis, sharing the isselected_otheritem flag.
        /// There is no free-item handling for the horizontal axis.
        /// </summary>
        private void cmbCrossItem_h_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.cmbCrossItem_h.SelectedIndex == this.cmbCrossItem_h.Items.Count - 1)
            {
                if (isselected_otheritem)
                {
                    isselected_otheritem = false;
                    return;
                }
                List<String> lstTempTables = new List<string>();
                lstTempTables.Add("rdrecord");
                lstTempTables.Add("rdrecords");

                frmRefSourceField frmSourceField = new frmRefSourceField(this._dalQuery, lstTempTables);
                if (frmSourceField.ShowDialog() == DialogResult.OK)
                {
                    isselected_otheritem = true;//自定义其他选项，已经选择

                    //更新其他项目显示属性，按加载项目如：本位币折算率en as 其他项目...
                    this.cmbCrossItem_h.Items[this.cmbCrossItem_h.SelectedIndex] = this.cmbCrossItem_h.Text = frmSourceField.SelectedFieldNameCN;

                    this.cmbCrossItem_h.Tag = frmSourceField.SelectedFieldName;
                }
            }
        }

        /// <summary>
        /// Drives the wizard forward. Step 0 validates and either moves to pan1 or pan2, or creates
        /// a stored-procedure query at once. Step 1 asks for confirmation and builds either an
        /// ordinary query or the cross table.
        /// </summary>
        private void btnEnter_Click(object sender, EventArgs e)
        {
            switch (this.curindex)
            {
                case 0:
                    {
                        // The caption becomes both the report name and the menu text, so it cannot
                        // be empty.
                        if (this.cqrycaption.Text.Length == 0)
                        {
                            MsgBox.ShowErrorMessage("请填写" + this.cqrycaption.Caption, "账表");
                            this.cqrycaption.Focus();
                            return;
                        }

                        //是否重名

                        if (isPOS)
                        {
                            // Checked against the menu that matches the menu type, using the
                            // generated menu id together with the caption.
                            if (this._dalPOSMenu.ExistsMenuName(this.cmenuid.Text, this.cqrycaption.Text))
                            {
                                MsgBox.ShowErrorMessage("已经存在名称为" + this.cqrycaption.Text + "的菜单，无法创建该账表！", "账表");
                                this.cqrycaption.Focus();
                                return;
                            }
                        }
                        else
                        {
                            if (this._dalMenu.ExistsMenuName(this.cmenuid.Text, this.cqrycaption.Text))
                            {
                                MsgBox.ShowErrorMessage("已经存在名称为" + this.cqrycaption.Text + "的菜单，无法创建该账表！", "账表");
                                this.cqrycaption.Focus();
                                return;
                            }
                        }

                        if (this.icommandtype.SelectedIndex == 0)
                        {
                            this.pan1.Visible = true;
                            this.pan0.Visible = false;
                            this.btnBack.Visible = true;
                            this.btnEnter.Text = "确定(&E)";
                            this.lblTitle.Text = "设置基本参数";
                        }
                        else if (this.icommandtype.SelectedIndex == 1)
                        {
                            // A stored-procedure query needs the procedure name before anything is
                            // saved.
                            if (this.ccommandtext.Text.Length == 0)
                            {
                                MsgBox.ShowErrorMessage("请填写存储过程名称", "存储过程");
                                this.ccommandtext.Focus();
                                return;
                            }

                            if (MsgBox.ShowQuestionMessage("确定要创建存储过程类型的账表吗?请确认存储过程已建立!", "存储过程") == DialogResult.No)
                                return;
                            // CreateTable catches its own save errors; this catch only sees
                            // exceptions raised before its transaction starts.
                            try
                            {
                                this.CreateTable();
                            }
                            catch (Exception exp)
                            {
                                MsgBox.ShowErrorMessage(exp.Message, this.Text);
                            }
                            return;
                        }
                        else if (this.icommandtype.Text == "供应链交叉表")
                        {
                            // An empty business-type list is treated as "cross parameters not
                            // loaded yet", so InitCrossPara runs before the cross page is first
                            // shown. If loading throws, the wizard stays on step 0.
                            if (this.lvOrderStyle.Items.Count == 0)
                            {
                                //加载必要参数
                                try
                                {
                                    this.InitCrossPara();
                                }
                                catch (Exception exp)
                                {
                                    MsgBox.ShowErrorMessage(exp.Message, this.Text);
                                    return;
                                }
                            }
                            this.pan2.Visible = true;
                            this.pan0.Visible = false;
                            this.btnBack.Visible = true;
                            this.btnEnter.Text = "确定(&E)";
                            this.lblTitle.Text = "设置交叉表参数";
                            // The description label is changed for the cross page and restored by
                            // btnBack_Click.
                            this.lblDescript.Text = "设置供应链交叉表的参数,系统将根据参数自动创建交叉查询表";
                        }

                        // Reached only by the ordinary and cross-table branches. The
                        // stored-procedure branch returns above, so the step stays 0.
                        curindex = curindex + 1;
                    } break;
                case 1:
                    {
                        // Both second-step pages share this confirmation. Answering No leaves the
                        // page unchanged.
                        if (MessageBox.Show("确定要开始创建查询表吗?", "查询表", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            //1.创建主表
                            //2.创建数据项
                            try
                            {
                                // The type is chosen by the combo text, since the cross-table
                                // entry is added at runtime. Every other type on this step is an
                                // ordinary query, because stored procedures never reach step 1.
                                if (this.icommandtype.Text == "供应链交叉表")
                                {
                                    CreateRDRecordCrossTable();
                                }
                                else
                                {
                                    this.CreateTable();
                                }
                            }
                            catch (Exception exp)
                            {
                                // Shows validation messages thrown by CreateRDRecordCrossTable and
                                // any error raised before the save transaction starts.
                                MsgBox.ShowErrorMessage(exp.Message, this.Text);
                            }
                        }

                    } break;
                default: break;
            }
        }

        /// <summary>
        /// Only step 1 can go back. Both second-step panels are hidden whichever was shown, and the
        /// title, description and button text are reset to their designer values.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            switch (curindex)
            {
                case 1:
                    {
                        this.pan0.Visible = true;
                        this.pan1.Visible = false;
                        this.pan2.Visible = false;
                        this.btnBack.Visible = false;
                        this.btnEnter.Text = "下一步(&N)";
                        this.lblTitle.Text = "选择数据表";
                        this.lblDescript.Text = "可利用该向导创建简单的查询表，如果要更进一步设计查询表，请创建完成后，编辑账表";
                        curindex = curindex - 1;
                    } break;
                default: break;
            }
        }
    }
}
