/*
 * Provides a grid cell button editor that resolves typed text or a pop-up selection against a
 * reference code and writes the result into the editor text or into mapped columns of the focused
 * grid row. The editor, grid and view are bound lazily by the first value-changing or button-click
 * event, and the grid's editor validation is hooked at that time. Typed text is resolved during
 * validation, while the button opens a selection dialog. The lookup object and the dialog are
 * cached in fields and rebuilt when ReferenceCode changes. BeforeReference and AfterReference
 * events bracket each lookup.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using DevExpress.XtraEditors.DXErrorProvider;
using System.Data;
using DevExpress.XtraEditors.Controls;
using TALVITOR.Win.Forms;
using TALVITOR.DAL.BaseItem;
using TALVITOR.Utility;
using TALVITOR.Win.Properties;
using TALVITOR.Win.Reference;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using System.ComponentModel;

namespace TALVITOR.Win.Forms
{
    /// <summary>
    /// 参照编辑用的按钮控件
    /// </summary>
    public class CLRepositoryItemButtonEdit : DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit
    {
        private DevExpress.XtraEditors.ButtonEdit _edit;
        private CLGrid _gridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView _gridView;
        /// <summary>
        /// Mappings from grid fields to reference result fields; when empty, results go only into
        /// the editor text, otherwise they are filled into the focused grid row.
        /// </summary>
        private List<ReferenceGridColumn> _lstGridColumns = new List<ReferenceGridColumn>();
        private bool _multiSelect;
        private bool _fillMultiRow = true;
        private string _referenceCode = string.Empty;
        private string _referenceFilterSql = string.Empty;
        private string _referenceDispCol = string.Empty;
        private bool _referenceRefreshWhenShowForm = false;
        /// <summary>
        /// Primary key of the last resolved record: column 0 of a single matched row or the
        /// dialog's primary value, and empty after clearing.
        /// </summary>
        private string _keyvalue = string.Empty;
        /// <summary>
        /// Selection dialog kept between lookups so it is not rebuilt each time; the button path
        /// disposes and recreates it when the reference code differs.
        /// </summary>
        private frmReferenceBaseItem frm = null;
        /// <summary>
        /// Cached lookup object for the current reference code; it is recreated whenever its
        /// ReferenceCode no longer matches _referenceCode.
        /// </summary>
        private ReferenceBaseItem rf = null;

        [Description("参照档案是否允许多选")]
        [DefaultValue(false)]
        public bool MultiSelect
        {
            get { return _multiSelect; }
            set { _multiSelect = value; }
        }

        [Description("参照档案多行结果填入对应的多行表格单元中")]
        [DefaultValue(true)]
        public bool AutoFillMultiGridRow
        {
            get { return _fillMultiRow; }
            set { _fillMultiRow = value; }
        }
        /// <summary>
        /// Returns the live list rather than a copy, so callers configure the column mappings by
        /// adding entries to it.
        /// </summary>
        public List<ReferenceGridColumn> lstSelectGridColumnNames
        {
            get { return _lstGridColumns ; }
        }

        public CLRepositoryItemButtonEdit()
            : base()
        {
            // Only event handlers are wired here; the editor instance and its grid are unknown
            // until an event supplies the sender, so binding happens in _initgrid.
            this.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(CLRepositoryItemButtonEdit_EditValueChanging);
            this.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(CLRepositoryItemButtonEdit_ButtonClick);
        }

      

        /// <summary>
        /// 参照的编码档案对象
        /// </summary>
        [DefaultValue("")]
        [Description("参照系统已经定义了的参照档案")]
        public string ReferenceCode
        {
            get { return _referenceCode; }
            set { _referenceCode = value; }
        }

        /// <summary>
        /// 参照过滤器，如：r_in_warehouse.operation_state=1
        /// </summary>
        [Description("参照档案的条件语句")]
        [DefaultValue("")]
        public string ReferenceFilterSql
        {
            get { return _referenceFilterSql; }
            set { _referenceFilterSql = value; }
        }

        /// <summary>
        /// 参照时显示的字段列
        /// </summary>
        [DefaultValue("")]
        [Description("参照档案的显示的列对象")]
        public string ReferenceDisplayColName
        {
            get { return _referenceDispCol; }
            set { _referenceDispCol = value; }
        }


        [DefaultValue(false)]
        [Description("参照档案每次打开是否都实时更新")]
        public bool ReferenceRefreshWhenShowForm
        {
            get { return _referenceRefreshWhenShowForm; }
            set { _referenceRefreshWhenShowForm = value; }
        }

        /// <summary>
        /// 最后一次查找的关键值，用于在弹出窗口多物资选择完成后读取使用
        /// </summary>
        [Description("参照档案读取成功后的关键字段值")]
        [Browsable(false)]
        public string KeyValue
        {
            get { return _keyvalue; }
            set { _keyvalue = value; }
        }

        /// <summary>
        /// 编码档案参照完成后触发,返回的事件参数是当前的单击的参照基础档案交易对象
        /// 参照基础档案类：ReferenceBaseItem
        /// 基础档案交易对象ReferenceBaseItems属性可以获取该编码档案下的所有档案对象
        /// 可以使用参照档案基础类对所有档案进行操作处理。
        /// </summary>
        public event EventHandler ReferenceBaseItem;

        /// <summary>
        /// 参照完成后触发无参数
        /// </summary>
        public event EventHandler AfterReference;

        /// <summary>
        /// 参照开始前触发
        /// </summary>
        public event EventHandler BeforeReference;

        /// <summary>
        ///用户编辑参照档案时事件触发
        ///传递的实参：按下ctrl点击参照档案时触发，传递参照的档案对象
        ///通过该事件用户自己实现编辑过程
        /// </summary>
        public event CancelEventHandler EditReferencedBaseItem;
        /// <summary>
        /// Raised while the selection dialog is open, because the same handler is attached to the
        /// dialog's EditingRefItem event; setting Cancel in the args is left to the subscriber.
        /// </summary>
        protected virtual void OnEditReferencedBaseItem(System.ComponentModel.CancelEventArgs e)
        {
            if (EditReferencedBaseItem != null)
                EditReferencedBaseItem(this, e);
        }



        /// <summary>
        /// 使用表格单元做显示参照返回的结果
        /// </summary>
        /// <param name="gridView">当前被编辑的表格</param>
        /// <param name="referenceItemValue">参照档案的值</param>
        public void PerformReferenceBaseItem(DevExpress.XtraGrid.Views.Grid.GridView gridView, string referenceItemValue)
        {
            // The lookup object is rebuilt when missing or created for a different code, and the
            // reference table parameters are initialised only when column mappings exist.
            if (rf == null || rf.ReferenceCode!=_referenceCode)
            {
                rf = new ReferenceBaseItem(_referenceCode);
                if (_lstGridColumns.Count > 0)
                    rf.InitRefTablePara(false);
            }
            (gridView.GridControl as CLGrid).FillRefrenceItemToGridRow(gridView.FocusedRowHandle, rf, _lstGridColumns, referenceItemValue);
            if (AfterReference != null)
                AfterReference(this, new EventArgs());
        }

        /// <summary>
        /// 使用编辑框做显示参照返回的结果
        /// </summary>
        /// <param name="referenceItemValue">参照档案的值</param>      
        public void PerformReferenceBaseItem(string referenceItemValue)
        {
            // Relies on _edit having been bound by an earlier editor event, and does nothing when
            // no reference code is set.
            if (_referenceCode.Length > 0)
            {
                // An empty value clears both the text and the key, then reports completion without
                // running a lookup.
                if (referenceItemValue.Length == 0)
                {
                    _edit.Text = string.Empty;
                    _keyvalue = string.Empty;
                    if (AfterReference != null)
                        AfterReference(this, new EventArgs());
                    return;
                }
                else
                {
                    // The old text is kept so that a failed silent lookup restores it; for
                    // example, if "A1" is shown and "ZZ" matches nothing, the text returns to
                    // "A1".
                    string bakType = _edit.Text;
                    _edit.Text = referenceItemValue;
                    if (!ReferenceBaseItemByValue(false))
                        _edit.Text = bakType;
                }
            }
        }

        protected virtual void OnReferenceBaseItem(EventArgs e)
        {
            if (ReferenceBaseItem != null)
                ReferenceBaseItem(this, e);
        }

        /// <summary>
        /// 通过文本框内容参照档案
        /// </summary>
        /// <returns></returns>
        private bool ReferenceBaseItemByValue()
        {
            // The parameterless form is the interactive variant, which may show error messages and
            // the selection dialog.
            return ReferenceBaseItemByValue(true);
        }

        /// <summary>
        /// 通过文本框内容参照档案
        /// </summary>
        /// <param name="ReferencebyUser">是否使用弹出方式选择参照,如果为True则优先选择弹出方式</param>
        /// <returns></returns>
        private bool ReferenceBaseItemByValue(bool ReferencebyUser)
        {
            if (BeforeReference != null)
                BeforeReference(this, new EventArgs());
            try
            {
                // Empty text clears the mapped columns of the focused row by passing a null row,
                // and counts as a successful lookup.
                if (_edit.Text.Length == 0)
                {
                    _keyvalue = string.Empty;
                    _gridControl.FillRefrenceItemToGridRow(_gridView.FocusedRowHandle, _lstGridColumns, (DataRow)null);
                    if (AfterReference != null)
                        AfterReference(this, new EventArgs());
                    return true;
                }
                if (rf == null || rf.ReferenceCode != _referenceCode)
                {
                    rf = new ReferenceBaseItem(_referenceCode);
                    if (_lstGridColumns.Count > 0)
                        rf.InitRefTablePara(false);
                }
                DataTable dt = rf.ReferenceBaseItemByValue(_edit.Text, _referenceFilterSql);
                // The number of matched rows decides the path: none fails, one resolves directly,
                // and several need a dialog choice.
                if (dt.Rows.Count == 0)
                {
                    if (ReferencebyUser)
                        MsgBox.ShowErrorMessage("找不到对应的编码档案:" + _edit.Text, "编码参照");
                    return false;
                }
                else if (dt.Rows.Count == 1)
                {
                    // The key is taken from the first column of the result, so the lookup's table
                    // is expected to put the primary value first.
                    _keyvalue = dt.Rows[0][0].ToString();
                    if (_lstGridColumns.Count == 0)
                    {
                        if (_referenceDispCol.Length == 0)
                            _edit.Text = TypeConvert.ToString(dt.Rows[0][0]);
                        else
                            _edit.Text = TypeConvert.ToString(dt.Rows[0][_referenceDispCol]);
                    }
                    else
                    {
                        _gridControl.FillRefrenceItemToGridRow(_gridView.FocusedRowHandle, rf, _lstGridColumns, _keyvalue);
                        // After the row is filled, the editor shows the focused cell's display
                        // text, so it matches what the grid now holds.
                        _edit.Text = _gridView.GetFocusedDisplayText();
                    }
                    if (AfterReference != null)
                        AfterReference(this, new EventArgs());
                }
                else
                {
                    // Without user interaction an ambiguous match cannot be resolved and counts as
                    // a failure.
                    if (ReferencebyUser)
                    {
                        if ((frm == null))
                        {
                            // The typed text is wrapped in percent signs and passed as the
                            // dialog's search pattern.
                            frm = new frmReferenceBaseItem(_referenceCode, _referenceFilterSql, "%" + _edit.Text + "%");
                            if (EditReferencedBaseItem != null)
                                frm.EditingRefItem += new CancelEventHandler(EditReferencedBaseItem);
                        }
                        else
                        {
                            frm.RefreshData(_referenceFilterSql, "%" + _edit.Text + "%");
                        }

                        // In this path a dialog is configured with MultiSelect false whenever the
                        // MultiSelect property is set, and a single primary value is read back.
                        if (_multiSelect)
                            frm.MultiSelect = false;
                        if (frm.ShowDialog() == DialogResult.OK)
                        {
                            _keyvalue = frm.SelectedValueOfPrimary;
                            if (_lstGridColumns.Count == 0)
                            {
                                if (_referenceDispCol.Length == 0)
                                    _edit.Text = frm.SelectedValueOfDisp1;
                                else
                                    _edit.Text = frm.GetSelectedValue(_referenceDispCol);
                            }
                            else
                            {
                                _gridControl.FillRefrenceItemToGridRow(_gridView.FocusedRowHandle, rf, _lstGridColumns, _keyvalue);
                            }
                            if (AfterReference != null)
                                AfterReference(this, new EventArgs());
                        }
                        else
                            return false;
                    }
                    else
                        return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any failure during lookup returns false; a message is shown only in interactive
                // mode, so silent callers learn of it only through the return value.
                if (ReferencebyUser)
                    MsgBox.ShowErrorMessage(ex.Message, "编码参照");
                return false;
            }

        }

        /// <summary>
        /// 通过弹出窗口参照编码档案
        /// </summary>
        private void ReferenceBaseItemByForm()
        {
            if (BeforeReference != null)
                BeforeReference(this, new EventArgs());

            try
            {
                // The dialog is reused while the reference code matches, and the previous one is
                // disposed before a replacement is built.
                if (frm == null || frm.ReferenctCode != _referenceCode)
                {
                    if (frm != null)
                        frm.Dispose();
                    frm = new frmReferenceBaseItem(_referenceCode, _referenceFilterSql);
                    // The lookup object is taken from the dialog only when none exists yet, so an
                    // existing rf is not replaced here.
                    if (rf == null)
                        rf = frm.ReferenceBaseItem;
                    if (EditReferencedBaseItem != null)
                        frm.EditingRefItem += new CancelEventHandler(EditReferencedBaseItem);
                }
                else
                {
                    // Reapplies the filter with an empty search text; the last argument decides
                    // whether data is reloaded each time the form opens.
                    frm.RefreshData(_referenceFilterSql, "", _referenceRefreshWhenShowForm);
                }

                if (_multiSelect)
                    frm.MultiSelect = true;
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, "参照");
                // On a setup error the dialog is not shown and AfterReference is not raised.
                return;
            }

            // The focused row is captured before the modal dialog opens, and the result is filled
            // into that row.
            int argHandle = _gridView.FocusedRowHandle;
            if (frm.ShowDialog() == DialogResult.OK)
            {
                if (_multiSelect)
                {
                    // Multi-selection has no single text result to display, so mapped columns are
                    // required before anything is filled.
                    if (_lstGridColumns.Count == 0)
                    {
                        MsgBox.ShowErrorMessage("你必须指定参照后填入的列集合！", "参照");
                        return;
                    }
                    if (_fillMultiRow)
                    {
                        // The whole list of selected primary values is passed in one call, which
                        // lets the grid spread the records across rows starting at argHandle.
                        _gridControl.FillRefrenceItemToGridRow(argHandle, rf, _lstGridColumns, frm.SelectedListValueOfPrimary);
                    }
                    else
                    {
                        // Otherwise the selected values of the first mapping's reference field are
                        // combined into one string for the editor.
                        _edit.Text = frm.GetSelectValueListString(_lstGridColumns[0].ReferenceFieldName);
                        // The combined text is written back into the cell only when the focused
                        // column actually uses this repository item.
                        if ((_gridView.FocusedColumn.ColumnEdit != null) && (_gridView.FocusedColumn.ColumnEdit == this))
                            _gridView.SetFocusedValue(_edit.Text);
                    }
                }
                else
                {
                    _keyvalue = frm.SelectedValueOfPrimary;
                    if (_lstGridColumns.Count == 0)
                    {
                        if (_referenceDispCol.Length == 0)
                            _edit.Text = frm.SelectedValueOfDisp1;
                        else
                            _edit.Text = frm.GetSelectedValue(_referenceDispCol);
                    }
                    else
                    {                        
                        _gridControl.FillRefrenceItemToGridRow(argHandle, rf, _lstGridColumns, _keyvalue);
                    }
                }
                if (AfterReference != null)
                    AfterReference(this, new EventArgs());
            }
        }

        /// <summary>
        /// Runs its body once: after _gridView is set, later events skip binding, so the validation
        /// handler is attached only once; the editor's Parent is expected to be a CLGrid.
        /// </summary>
        private void _initgrid(object sender)
        {
            if (_gridView == null)
            {
                _edit = sender as DevExpress.XtraEditors.ButtonEdit;
                _gridControl = _edit.Parent as CLGrid;
                _gridView = (DevExpress.XtraGrid.Views.Grid.GridView)_gridControl.MainView;
                _gridView.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(_gridView_ValidatingEditor);
            }

        }

        private void CLRepositoryItemButtonEdit_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            _initgrid(sender);
        }

        private void CLRepositoryItemButtonEdit_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            _initgrid(sender);
            if (_referenceCode.Length > 0)
                ReferenceBaseItemByForm();
            // ReferenceBaseItem is raised after every button click, even when no reference code is
            // set and no dialog opened.
            OnReferenceBaseItem(new EventArgs());
        }

        /// <summary>
        /// Validation resolves typed text interactively; a failed lookup marks the value invalid
        /// with an error text instead of accepting unresolved input.
        /// </summary>
        private void _gridView_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {
            if ((_referenceCode.Length > 0))
            {
                // The view's validation event fires for every column, so only columns whose editor
                // is this item are checked.
                if (_gridView.FocusedColumn.ColumnEdit != null)
                {
                    if (_gridView.FocusedColumn.ColumnEdit == this)
                        if (!ReferenceBaseItemByValue(true))
                        {
                            e.Valid = false;
                            e.ErrorText = "请重新录入";
                        }
                }
            }
        }
    }


    public class CLNumericUpDown : SpinEdit
    {
    }

    public class CLMemoEdit : MemoEdit
    {
    }
}
