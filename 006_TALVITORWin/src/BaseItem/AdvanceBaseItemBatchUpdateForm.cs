/*
 * Collects the settings for a batch update of the records in a query's primary table: which field
 * to change, whether to replace text or assign a value, the value or the replace pair, and which
 * rows to change. The constructor fills the field combo from the query's item metadata. Each field
 * selection then reconfigures the value editor from that field's data type and reference settings,
 * and locks the mode to assignment unless the field is a plain text field. The confirm button
 * validates the input and asks for confirmation before closing with OK. The caller then reads the
 * public properties, which read the controls directly.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using TALVITOR.Entity;
using TALVITOR.DAL.Designer;
namespace TALVITOR.Win.BaseItem
{
    public partial class AdvanceBaseItemBatchUpdateForm 
        : Forms.CLForm
    {
        /// <summary>
        /// Supplies the field metadata rows (FindRow, QueryItemsTable) and the primary table name,
        /// which decides which fields offer simple-code generation.
        /// </summary>
        private QueryApply _dalQry;
        /// <summary>
        /// Created on the first selected field whose code contains "define", then reused for later
        /// selections.
        /// </summary>
        private UserDefine _dalUserdefine;
        /// <summary>
        /// Optional list of field codes to offer; null or empty means the metadata filter in _init
        /// decides which fields appear.
        /// </summary>
        private List<string> _lstAllowUpdateField;

        /// <summary>
        /// 批量修改的目标项目的代码
        /// </summary>
        public string UpdateFldCode
        {
            get
            {
                // Maps the combo position to the field code through the parallel lstField list;
                // with no selection the index is -1 and the lookup throws, so read it only after
                // the dialog closed with OK, which requires a selection.
                return lstField[cmbField.SelectedIndex];
            }
        }
        /// <summary>
        /// 当前治选项，是替换还是赋值
        /// </summary>
        public int UpdateType
        {
            get
            {
                // 0 means replace and 1 means assign, matching the item order of rgUpdateType;
                // fields that are not plain text force 1.
                return rgUpdateType.SelectedIndex; 
            }
        }
        public object UpdateValue
        {
            get
            {
                // A non-empty reference code means the editor is in reference mode, where the
                // stored key rather than the displayed text is the value to write;
                // cmbField_SelectedIndexChanged resets the code on every field change.
                if (txtValue.ReferenceCode.Length > 0)
                {
                    return txtValue.KeyValue;
                }
                else
                {
                    return txtValue.EditValue;
                }
            }
        }
        /// <summary>
        /// 替换前的值
        /// </summary>
        public string ReplaceOriginText
        {
            get
            {
                return txtReplace0.Text;
            }
        }
        /// <summary>
        /// 替换后的值
        /// </summary>
        public string ReplaceResultText
        {
            get
            {
                return txtReplace1.Text;
            }
        }
        public bool UpdateSimpleCode
        {
            get
            {
                // Meaningful only for the three simple-code fields that make the checkbox visible;
                // every field change unchecks it.
                return chkUpdateSmpCode.Checked;
            }
        }
        /// <summary>
        /// 用哪个字段的拼音考虑简码
        /// </summary>
        public string UpdateSimpleCodeFromFieldName
        {
            get
            {
                // Returns the name field whose pinyin feeds the simple code, for the same three
                // tables whose simple-code fields show the checkbox; any other table yields an
                // empty string.
                if (_dalQry.PrimaryTable.Equals("customer", StringComparison.OrdinalIgnoreCase))
                {
                    return "ccusname";
                }
                else if (_dalQry.PrimaryTable.Equals("inventory", StringComparison.OrdinalIgnoreCase))
                {
                    return "cinvname";
                }
                else if (_dalQry.PrimaryTable.Equals("person", StringComparison.OrdinalIgnoreCase))
                {
                    return "cpsnname";
                }
                return string.Empty;
            }
        }
        /// <summary>
        /// 要修改的范围
        /// </summary>
        public int UpdateRange
        {
            get
            {
                // EditValue holds the item value, not the index; the items use values 0, 1 and 2,
                // equal to their positions, so this matches the index the constructor sets.
                return (int)rgRange.EditValue;
            }
        }

        /// <summary>
        /// Parallel to cmbField's items: entry i is the field code for combo item i, so both are
        /// cleared and appended together.
        /// </summary>
        private List<string> lstField = new List<string>();
        /// <summary>
        /// 初始化实例
        /// </summary>
        /// <param name="dalQry">设计器类</param>
        /// <param name="defaultUpdateRange">默认修改范围</param>
        public AdvanceBaseItemBatchUpdateForm(QueryApply dalQry, int defaultUpdateRange)
        {
            InitializeComponent();
            try
            {
                _dalQry = dalQry;
                // Values outside 0 to 2 leave the designer default, EditValue 2, which is the last
                // option.
                if (defaultUpdateRange >= 0
                    && defaultUpdateRange < 3)
                {
                    rgRange.SelectedIndex = defaultUpdateRange;
                }
                _init();
            }
            catch (Exception ex)
            {
                // Any failure while setting up the fields shows the message, then closes and
                // disposes the form before the constructor returns.
                MsgBox.ShowQuestionMessage(ex.Message, Text);
                Close();
                Dispose();
            }
        }

        /// <summary>
        /// Works like the other constructor but offers only the given field codes, in the order
        /// given; codes unknown to the query are skipped.
        /// </summary>
        public AdvanceBaseItemBatchUpdateForm(QueryApply dalQry, List<string> lstAllowUpdateField, int defaultUpdateRange)
        {
            InitializeComponent();
            try
            {
                _dalQry = dalQry;
                _lstAllowUpdateField = lstAllowUpdateField;
                if (defaultUpdateRange >= 0
                    && defaultUpdateRange < 3)
                {
                    rgRange.SelectedIndex = defaultUpdateRange;
                }
                _init();
            }
            catch (Exception ex)
            {
                MsgBox.ShowQuestionMessage(ex.Message, Text);
                Close();
                Dispose();
            }
        }
        /// <summary>
        /// 初始化窗体控件
        /// </summary>
        private void _init()
        {
            // Both lists are rebuilt from scratch so their indexes stay aligned.
            this.cmbField.Properties.Items.Clear();
            this.lstField.Clear();
            chkUpdateSmpCode.Visible = false;            
            if (_lstAllowUpdateField != null && _lstAllowUpdateField.Count > 0)
            {
                foreach (string item in _lstAllowUpdateField)
                {
                    // A code without a metadata row is dropped from both lists, which keeps them
                    // aligned.
                    System.Data.DataRow dr = _dalQry.FindRow(item);
                    if (dr != null)
                    {
                        this.cmbField.Properties.Items.Add(dr["ccaption"]);
                        lstField.Add(dr["cfldcode"].ToString());
                    }
                }
            }
            else
            {
                // Takes the used fields of the primary table that are visible or are not system
                // fields (a null bsysflag counts as 0), ordered by column position.
                System.Data.DataRow[] drs = _dalQry.QueryItemsTable.Select("ctblcode='" + _dalQry.PrimaryTable + "' and buse=1 and (bvisible=1 or isnull(bsysflag,0)=0)", "icolpos");
                foreach (System.Data.DataRow item in drs)
                {
                    this.cmbField.Properties.Items.Add(item["ccaption"]);
                    lstField.Add(item["cfldcode"].ToString());
                }
            }
        }

        private void cmbField_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbField.SelectedIndex == -1)
                return;
            // Each selection starts without the simple-code option; only the three simple-code
            // fields turn it back on.
            chkUpdateSmpCode.Visible = false; chkUpdateSmpCode.Checked = false;
            string cfldcode = lstField[cmbField.SelectedIndex];
            System.Data.DataRow drSel = _dalQry.FindRow(cfldcode);
            if (drSel == null)
                return;
            // Drops the previous field's list items before the editor is reconfigured, because the
            // list and Bool branches below append with AddRange.
            if (this.txtValue.AsTextEditType == Win.Forms.TextEditTypeEnum.ComboBoxEdit)
                 txtValue.Items.Clear();
            // Cleared so that UpdateValue returns EditValue unless this field sets up a reference.
            txtValue.ReferenceCode = string.Empty;
            // The metadata data type picks the editor: strings branch further on the reference
            // type, dates get a date editor, Bool gets a fixed three-choice list, and any other
            // type gets a text box.
            txtValue.DataType = (DataTypeEnum)Utility.TypeConvert.ToInt(drSel["idatatype"]);
            if (txtValue.DataType == DataTypeEnum.String)
            {
                int irefertype = Utility.TypeConvert.ToInt(drSel["irefertype"]);
                if (irefertype == 1)
                {//参照
                    txtValue.AsTextEditType = Win.Forms.TextEditTypeEnum.ButtonEdit;
                    txtValue.ReferenceCode = Utility.TypeConvert.ToString(drSel["creferqry"]);
                    txtValue.ReferenceFilterSql = Utility.TypeConvert.ToString(drSel["creferfilter"]);
                }
                else if (irefertype == 7)
                {//下拉列表
                    txtValue.AsTextEditType = Win.Forms.TextEditTypeEnum.ComboBoxEdit;
                    string crefexplain = Utility.TypeConvert.ToString(drSel["creferlist"]);
                    // A leading separator marks a list that also accepts typed text; Split keeps
                    // it as an empty first item, so "|A|B" gives "", "A" and "B".
                    if (crefexplain.StartsWith("|"))
                    {
                        txtValue.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
                    }
                    else
                    { txtValue.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor; }
                    txtValue.Items.AddRange(crefexplain.Split('|'));
                }
                else
                {
                    txtValue.AsTextEditType = Win.Forms.TextEditTypeEnum.TextEdit;
                    // The simple-code field of each of these tables can instead be filled from the
                    // name's pinyin, with the name field chosen by UpdateSimpleCodeFromFieldName.
                    if ((_dalQry.PrimaryTable.Equals("customer", StringComparison.OrdinalIgnoreCase) && cfldcode.Equals("ccussmpname"))
                        || (_dalQry.PrimaryTable.Equals("inventory", StringComparison.OrdinalIgnoreCase) && cfldcode.Equals("cinvsmpcode"))
                        || (_dalQry.PrimaryTable.Equals("person", StringComparison.OrdinalIgnoreCase) && cfldcode.Equals("cpsnsmpname")))
                    {
                        chkUpdateSmpCode.Visible = true;
                    }
                    else  if (cfldcode.IndexOf("define", StringComparison.OrdinalIgnoreCase) != -1)
                    {	//查询条件中的 自定义XX	
                        if (_dalUserdefine == null)
                            _dalUserdefine = new UserDefine();
                        // Looks up the user-defined field definition by table and query field;
                        // with no definition the editor stays a plain string text box.
                        System.Data.DataRow drUser = _dalUserdefine.LoadUserDefineByTableName(
                            _dalQry.PrimaryTable,
                            drSel["cqryfield"].ToString());
                        if (drUser != null)
                        {
                            // Maps the definition's type label to String, Int, Numeric (shown with
                            // up to six decimals) or DateTime with a date editor; an unknown label
                            // falls back to String.
                            switch (drUser["cdatatype"].ToString())
                            {
                                case "文本":
                                    txtValue.DataType = DataTypeEnum.String; break;
                                case "整型":
                                    txtValue.DataType = DataTypeEnum.Int; break;
                                case "数字":
                                    txtValue.DataType = DataTypeEnum.Numeric;
                                    txtValue.FormatString = "0.######";
                                    break;
                                case "日期":
                                    txtValue.AsTextEditType = Win.Forms.TextEditTypeEnum.DateEdit;
                                    txtValue.DataType = DataTypeEnum.DateTime;
                                    break;
                                default:
                                    txtValue.DataType = DataTypeEnum.String; break;
                            }
                            int idatasource = Utility.TypeConvert.ToInt(drUser["idatasource"]);
                            // Data source 1 binds a reference table and 2 a predefined '|' list,
                            // handled like the metadata list above; any other value keeps the text
                            // box.
                            if (idatasource > 0)
                            {
                                if (idatasource == 1)
                                {//参照表
                                    txtValue.AsTextEditType = Win.Forms.TextEditTypeEnum.ButtonEdit;
                                    txtValue.ReferenceCode = Utility.TypeConvert.ToString(drUser["creftable"]);
                                }
                                else if (idatasource == 2)
                                {//预定义
                                    string crefexplain = Utility.TypeConvert.ToString(drUser["creflist"]);
                                    txtValue.AsTextEditType = Win.Forms.TextEditTypeEnum.ComboBoxEdit;
                                    if (crefexplain.StartsWith("|"))
                                    {
                                        txtValue.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
                                    }
                                    else
                                    {
                                        txtValue.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
                                    }
                                    txtValue.Items.AddRange(crefexplain.Split('|'));
                                }
                            }
                        }
                    }
                }
            }
            else if (txtValue.DataType == DataTypeEnum.DateTime)
            {
                txtValue.AsTextEditType = Win.Forms.TextEditTypeEnum.DateEdit;
            }
            else if (txtValue.DataType == DataTypeEnum.Bool)
            {
                txtValue.AsTextEditType = Win.Forms.TextEditTypeEnum.ComboBoxEdit;
                txtValue.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
                // The empty first item lets the value be cleared.
                txtValue.Items.AddRange(new object[] { "", "是", "否" });
            }
            else
            {
                txtValue.AsTextEditType = Win.Forms.TextEditTypeEnum.TextEdit;
            }
            //只有String类型才允许替换
            if( txtValue.AsTextEditType == Win.Forms.TextEditTypeEnum.TextEdit 
                && txtValue.DataType == DataTypeEnum.String)
            {//支持替换操作
                // Replacement applies only to plain string text boxes; reference, list, date,
                // numeric and Bool editors force assignment.
                rgUpdateType.Enabled = true;
            }
            else
            {//强制赋值操作
                // Changing the index to 1 raises rgUpdateType_SelectedIndexChanged, which shows
                // the value editor and hides the replace boxes.
                rgUpdateType.SelectedIndex = 1;
                rgUpdateType.Enabled = false;
            }
            // Clears the previous field's value so it is not written to the newly chosen field.
            txtValue.Text = txtValue.KeyValue = string.Empty;
        }

        private void btnEnter_Click(object sender, EventArgs e)
        {
            if (cmbField.SelectedIndex == -1)
            {
                MsgBox.ShowErrorMessage("请选择要修改的项目!", Text);
                return;
            }
            // Simple-code generation needs no typed input, so it skips the check; in replace mode
            // only the original text is required, and an empty replacement is allowed.
            if (chkUpdateSmpCode.Visible && chkUpdateSmpCode.Checked) { }
            else
            {
                if (rgUpdateType.SelectedIndex == 0)
                {
                    if (txtReplace0.Text.Length == 0)
                    {
                        MsgBox.ShowErrorMessage( "请输入替换前的文本!", Text);
                        txtReplace0.Focus();
                        return;
                    }
                }
            }
            StringBuilder sb = new StringBuilder();
            sb.Append("确认要将");
            // The confirmation reads as the range description, the field caption in brackets, then
            // a tail that depends on the mode.
            sb.Append(this.rgRange.Properties.Items[rgRange.SelectedIndex].Description);
            sb.Append("["); sb.Append(cmbField.Text); sb.Append("]");
            if (chkUpdateSmpCode.Visible && chkUpdateSmpCode.Checked)
            {
                sb.Append("批量更改为名称的简码?");
            }
            else if (rgUpdateType.SelectedIndex == 1)
            {
                sb.Append("批量修改为");
                if (txtValue.Text.Length == 0)
                {
                    sb.Append("[空]?");
                }
                else
                {
                    sb.Append("["); sb.Append(txtValue.Text); sb.Append("]?");
                }
            }
            else
            {
                sb.Append("值为\"");
                sb.Append(txtReplace0.Text);
                sb.Append("\"批量替换为\"");
                sb.Append(txtReplace1.Text);
                sb.Append("\"吗？");
            }
            // Only a Yes answer closes the dialog with OK; No leaves it open for further edits.
            if (MsgBox.ShowQuestionMessage( sb.ToString(), Text) == DialogResult.Yes)
            {
                DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void rgUpdateType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The value editor and the replace boxes share the same position, so only one of the
            // two is visible at a time.
            this.txtValue.Visible = rgUpdateType.SelectedIndex == 1;
            this.txtReplace0.Visible = this.txtReplace1.Visible = rgUpdateType.SelectedIndex == 0;
        }
    }
}
