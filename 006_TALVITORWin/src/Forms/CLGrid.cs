/*
 * Extends the DevExpress grid control with helpers that build the main view's columns, formats,
 * footer and group summaries and cell editors from settings DataTables, fill rows from reference
 * lookups, compute formula columns, search cells and export the view to a RenderTable for
 * printing. Members work on MainView cast to GridView, and band handling applies when it is a
 * BandedGridView. The format, summary, formula and visibility methods find columns by the cfldcode
 * field names that CreateGridColumns assigns, so they act only on columns already created, and
 * TryBestFitColumns depends on the width flag it records. Per-column print and sum flags travel in
 * each column's Tag as a GridColumnOption, which ToRenderTable reads to decide printed width.
 * Reference lookups build SQL through CreateSelectSql, run it with ReferenceBaseItem.ExecuteTable
 * and copy the mapped fields into the grid's DataRow.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Utils;
using DevExpress.XtraGrid.Repository;
using DevExpress.XtraEditors.Repository;
using DevExpress.Data;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using TALVITOR.Entity;
using TALVITOR.Utility;
using DevExpress.XtraGrid.Views.BandedGrid;
using TALVITOR.DAL.BaseItem;
using TALVITOR.DBUtility;
using TALVITOR.Report;
using DevExpress.Utils.Drawing;

namespace TALVITOR.Win.Forms
{
    /// <summary>
    /// 自定义的grid，创建列，创建合计，
    /// 增加匹配列并将匹配的值填充到Grid内
    /// 原则为：
    /// 1）FillRefrenceItemToGridRow传入小于0的行号时，自动新建一个行后填充
    /// 2）如已经属于修改或者新建状态，则使用原FocusedRowhandle操作
    /// </summary>
    public class CLGrid : GridControl
    {
        /// <summary>
        /// Set at the end of CreateGridColumns: true only when every column it created had a
        /// configured width of 100, which TryBestFitColumns takes as the signal to best-fit instead
        /// of keeping the configured widths.
        /// </summary>
        private bool _needAutoFitColumns = false;
        /// <summary>
        /// Backing value of DrawRowIndex; it changes together with the subscription of
        /// gridview_CustomDrawRowIndicator, so through this property the handler is attached at
        /// most once.
        /// </summary>
        private bool _drawindex = false;

        public CLGrid()
            : base()
        {
        }

        /// <summary>
        /// 鼠标所在行
        /// </summary>
        public int MouseRow
        {
            get
            {
                // The cursor's screen position is converted to client coordinates before
                // hit-testing, since CalcHitInfo works in the control's own coordinates; the
                // handle is returned as the hit info reports it, so callers must check it before
                // treating it as a data row.
                GridHitInfo hit = (MainView as GridView).CalcHitInfo(this.PointToClient(Control.MousePosition));
                return hit.RowHandle;
            }
        }

        /// <summary>
        /// 鼠标所在列
        /// </summary>
        public GridColumn MouseCol
        {
            get
            {
                // Same hit test as MouseRow; the column is whatever the hit info reports, so
                // callers should null-check it when the pointer may lie outside the column area.
                GridHitInfo hit = (MainView as GridView).CalcHitInfo(this.PointToClient(Control.MousePosition));
                return hit.Column;
            }
        }

        /// <summary>
        /// 结束编辑
        /// </summary>
        /// <returns></returns>
        public bool FinishEditing()
        {
            // Commits the pending edit rather than discarding it; the overload below has the three
            // paths.
            return FinishEditing(false);
        }

        /// <summary>
        /// 结束编辑
        /// </summary>
        /// <param name="cancel"></param>
        /// <returns></returns>
        public bool FinishEditing(bool cancel)
        {
            GridView gridView = MainView as GridView;
            // Three cases with an open editor: cancel, modified value, or untouched value; without
            // an editor only the row itself is committed.
            if (gridView.IsEditing)
            {
                if (cancel)
                {
                    // Cancel path: the editor is closed first, then the row's pending changes are
                    // rolled back; this still returns true.
                    gridView.HideEditor();
                    gridView.CancelUpdateCurrentRow();
                }
                else if (gridView.EditingValueModified)
                {
                    // PostEditor writes the editor value into the cell and UpdateCurrentRow
                    // commits the row; if either refuses (for example on validation) the editor
                    // stays open and false is returned so the user can correct the value.
                    if (gridView.PostEditor() && gridView.UpdateCurrentRow())
                    {
                        gridView.HideEditor();
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    // Editor open but its value unchanged: closing it is enough, nothing needs
                    // posting.
                    gridView.HideEditor();
                }
            }
            else
            {
                // No open editor, but the focused row may still hold uncommitted changes such as a
                // new row; they are committed here and a refusal is reported as false.
                if (!gridView.UpdateCurrentRow())
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 清除数据
        /// </summary>
        public void ClearDataSource()
        {
            // BeginUpdate and EndUpdate suspend repainting while rows are removed; EndUpdate sits
            // in finally so the grid is released even when Clear throws.
            this.BeginUpdate();
            try
            {
                if (this.DataSource != null)
                {
                    // Only rows are removed; columns and the binding stay. For a DataView the
                    // whole underlying table is cleared, including rows the view filters out, and
                    // any other kind of data source is left untouched.
                    if (this.DataSource is DataTable)
                    {
                        (this.DataSource as DataTable).Clear();
                    }
                    else if (this.DataSource is DataView)
                    {
                        (this.DataSource as DataView).Table.Clear();
                    }
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                this.EndUpdate();
            }
        }

        /// <summary>
        /// 创建复选列到gridview的第0列
        /// 执行前最好先刷新数据源下的各行的确认列的值
        /// </summary>
        public void CreateSelectColumnToGrid(bool gridEditable)
        {
            GridView gridView = MainView as GridView;
            // The column is created only once, keyed by its field name, so repeated calls just
            // re-check the data table further down.
            if (gridView.Columns["bselected"] == null)
            {
                GridColumn gc = null;
                // Banded views need BandedGridColumn instances, so the column type follows the
                // view type.
                if (gridView is BandedGridView)
                {
                    gc = new BandedGridColumn();
                }
                else
                {
                    gc = new GridColumn();
                }
                RepositoryItemCheckEdit re = new RepositoryItemCheckEdit();
                gc.ColumnEdit = re;
                gc.FieldName = "bselected";
                gc.Visible = true;
                gc.VisibleIndex = 0;
                gc.Width = 50;
                gc.Caption = "选择";
                gc.Fixed = FixedStyle.Left;
                // AllowPrint false in the Tag makes ToRenderTable give this column zero width,
                // keeping the checkboxes out of printed output.
                gc.Tag = new GridColumnOption { AllowPrint = false };
                gridView.Columns.Insert(0, gc);
                // For a read-only grid the view is switched to editable so the checkbox can be
                // toggled, then every existing column is locked and only the new selection column
                // is unlocked again.
                if (!gridEditable)
                {
                    gridView.OptionsBehavior.Editable = true;
                    foreach (GridColumn gcItem in gridView.Columns)
                    {
                        gcItem.OptionsColumn.AllowEdit = false;
                    }
                    gc.OptionsColumn.AllowEdit = true;
                }
                else if (!gridView.OptionsBehavior.Editable)
                {
                    gridView.OptionsBehavior.Editable = true;
                }
            }
            // The data side needs a matching bool column; when it is added, existing rows start as
            // false instead of DBNull so their checkboxes show an unchecked state.
            if (DataSource != null)
            {
                DataTable dt = null;
                if (DataSource is DataView)
                {
                    dt = (DataSource as DataView).Table;
                }
                else
                {
                    dt = DataSource as DataTable;
                }
                if (!dt.Columns.Contains("bselected"))
                {
                    DataColumn dc = dt.Columns.Add("bselected", typeof(bool));
                    foreach (DataRow dr in dt.Rows)
                    {
                        dr[dc] = false;
                    }
                }
            }
        }

        /// <summary>
        /// 提供是弹出按钮编辑的点击处理
        /// </summary>
        /// <param name="gridRowHandle"></param>
        /// <param name="colName"></param>
        /// <param name="referenceItemValue"></param>
        public void PerformReferenceBaseItem(int gridRowHandle, string colName, string referenceItemValue)
        {
            GridView gridView = MainView as GridView;
            // Only columns whose editor is a CLRepositoryItemButtonEdit can be driven this way;
            // other columns are ignored.
            CLRepositoryItemButtonEdit buttonEdit = gridView.Columns[colName].ColumnEdit as CLRepositoryItemButtonEdit;
            if (buttonEdit == null)
            {
                return;
            }
            // A non-negative handle must point at a data row and is focused first, since only the
            // view is passed on and focusing is how this row is singled out; a negative handle
            // leaves the focus as it is.
            if (gridRowHandle >= 0)
            {
                if (gridView.GetDataRow(gridRowHandle) == null)
                {
                    return;
                }
                if (gridView.FocusedRowHandle != gridRowHandle)
                {
                    gridView.FocusedRowHandle = gridRowHandle;
                }
            }
            buttonEdit.PerformReferenceBaseItem(gridView, referenceItemValue);
        }

        /// <summary>
        /// 填充匹配行的信息
        /// </summary>
        /// <param name="gridRowHandle"></param>
        /// <param name="referenceBaseItem"></param>
        /// <param name="lstGridColumns"></param>
        /// <param name="keyValue"></param>
        public void FillRefrenceItemToGridRow(int gridRowHandle, ReferenceBaseItem referenceBaseItem, List<ReferenceGridColumn> lstGridColumns, string keyValue)
        {
            // Nothing to map or nothing to look up in: returns without touching the grid, not even
            // adding a row.
            if (lstGridColumns.Count == 0 || referenceBaseItem == null)
            {
                return;
            }
            GridView gridView = MainView as GridView;
            // A negative handle means fill a fresh row: a new row is added unless the focused row
            // already has pending changes, in which case that row is reused; UpdateCurrentRow
            // commits it so FocusedRowHandle then gives the handle to fill.
            if (gridRowHandle < 0)
            {
                if (!gridView.FocusedRowModified)
                {
                    gridView.AddNewRow();
                }
                gridView.UpdateCurrentRow();
                gridRowHandle = gridView.FocusedRowHandle;
            }
            // An empty key clears every mapped grid column to DBNull instead of querying.
            if (keyValue.Length == 0)
            {
                FillRefrenceItemToGridRow(gridRowHandle, lstGridColumns, null);
                return;
            }
            // The key is placed inside the quoted SQL literal with single quotes doubled, so ab'c
            // becomes 'ab''c'. Only the first returned row is used; no rows clears the mapped
            // columns.
            DataTable dtValue = referenceBaseItem.ExecuteTable(string.Format(CreateSelectSql(referenceBaseItem, lstGridColumns), keyValue.Replace("'", "''")));
            if (dtValue.Rows.Count > 0)
            {
                FillRefrenceItemToGridRow(gridRowHandle, lstGridColumns, dtValue.Rows[0]);
            }
            else
            {
                FillRefrenceItemToGridRow(gridRowHandle, lstGridColumns, null);
            }
        }

        /// <summary>
        /// Fills consecutive grid rows from a list of keys, one lookup per key, starting at
        /// gridRowHandle (or at a new or focused row when negative, as in the single-key overload)
        /// and appending rows when the keys run past the last row.
        /// </summary>
        public void FillRefrenceItemToGridRow(int gridRowHandle, ReferenceBaseItem referenceBaseItem, List<ReferenceGridColumn> lstGridColumns, List<string> lstKeyValue)
        {
            if (lstGridColumns.Count == 0 || referenceBaseItem == null)
            {
                return;
            }
            GridView gridView = MainView as GridView;
            if (gridRowHandle < 0)
            {
                if (!gridView.FocusedRowModified)
                {
                    gridView.AddNewRow();
                }
                gridView.UpdateCurrentRow();
                gridRowHandle = gridView.FocusedRowHandle;
            }
            // A null or empty key list clears the start row's mapped columns, like an empty single
            // key.
            if (lstKeyValue == null || lstKeyValue.Count == 0)
            {
                FillRefrenceItemToGridRow(gridRowHandle, lstGridColumns, null);
                return;
            }
            // The SQL template is built once and reused for every key.
            string sql = CreateSelectSql(referenceBaseItem, lstGridColumns);
            // i is the row being filled; it advances only when a key finds a match, so a key
            // without result leaves its row to the next key. Example: start 3, keys A found, B not
            // found, C found fill rows 3 and 4.
            int i = gridRowHandle;
            DataRow row;
            DataTable dtValue;
            foreach (string keyValue in lstKeyValue)
            {
                row = gridView.GetDataRow(i);
                // Past the last row a new row is added and committed, then row i is read again,
                // which expects the new row to sit at handle i; a negative handle after adding
                // ends the whole fill.
                if (row == null)
                {
                    gridView.AddNewRow();
                    gridView.UpdateCurrentRow();
                    gridRowHandle = gridView.FocusedRowHandle;
                    if (gridRowHandle < 0)
                    {
                        return;
                    }
                    row = gridView.GetDataRow(i);
                }
                // Null keys are queried as an empty string; quotes are doubled as in the
                // single-key overload.
                dtValue = referenceBaseItem.ExecuteTable(string.Format(sql, (keyValue ?? string.Empty).Replace("'", "''")));
                if (dtValue.Rows.Count > 0)
                {
                    FillRefrenceItemToGridRow(row, lstGridColumns, dtValue.Rows[0]);
                    i++;
                }
            }

        }

        /// <summary>
        /// Resolves a row handle to its DataRow and delegates; handles without a DataRow, such as
        /// group rows or invalid handles, are ignored.
        /// </summary>
        public void FillRefrenceItemToGridRow(int gridRowHandle, List<ReferenceGridColumn> lstGridColumns, DataRow rowData)
        {
            GridView gridView = MainView as GridView;
            DataRow row = gridView.GetDataRow(gridRowHandle);
            if (row == null)
            {
                return;
            }
            FillRefrenceItemToGridRow(row, lstGridColumns, rowData);
        }

        /// <summary>
        /// Copies each ReferenceFieldName value of rowData into the grid row's GridFieldName
        /// column, or writes DBNull into all mapped columns when rowData is null; every mapped name
        /// must exist on the rows it is read from or written to.
        /// </summary>
        public void FillRefrenceItemToGridRow(DataRow rowGrid, List<ReferenceGridColumn> lstGridColumns, DataRow rowData)
        {
            if (rowData == null)
            {
                foreach (ReferenceGridColumn rgc in lstGridColumns)
                {
                    rowGrid[rgc.GridFieldName] = DBNull.Value;
                }
            }
            else
            {
                foreach (ReferenceGridColumn rgc in lstGridColumns)
                {
                    rowGrid[rgc.GridFieldName] = rowData[rgc.ReferenceFieldName];
                }
            }
            {
                // An open editor is synced to the focused cell's new value, closed and the row
                // committed, so the grid shows the copied data rather than the editor's earlier
                // text.
                GridView gridView = MainView as GridView;
                if (gridView.IsEditing)
                {
                    gridView.EditingValue = gridView.GetFocusedValue();
                    gridView.HideEditor();
                    gridView.UpdateCurrentRow();
                }
            }
        }

        /// <summary>
        /// Builds a query from the mapped ReferenceFieldName values, TableName and PrimaryKey with
        /// a {0} placeholder for the key. Example: fields code and name on table T with key id give
        /// select code,name from T where id='{0}', later filled by string.Format.
        /// </summary>
        private string CreateSelectSql(ReferenceBaseItem referenceBaseItem, List<ReferenceGridColumn> lstGridColumns)
        {
            GridView g = this.MainView as GridView;
            StringBuilder sbCols = new StringBuilder();
            foreach (ReferenceGridColumn rgc in lstGridColumns)
            {
                if (sbCols.Length > 0)
                {
                    sbCols.Append(",");
                }
                sbCols.Append(rgc.ReferenceFieldName);
            }
            sbCols.Append(" from ");
            sbCols.Append(referenceBaseItem.TableName);
            sbCols.Append(" where ");
            sbCols.Append(referenceBaseItem.PrimaryKey + "='{0}'");
            return "select " + sbCols.ToString();
        }

        public void CreateGridColumns(DataTable tblColsSetting)
        {
            // Defaults: one header row, hidden columns skipped, no sort order applied.
            CreateGridColumns(tblColsSetting, 1, false, false);
        }

        public void CreateGridColumns(DataTable tblColsSetting, int fixRowCount, bool createHidenCol)
        {
            CreateGridColumns(tblColsSetting, fixRowCount, createHidenCol, false);
        }

        public void CreateGridColumns(DataTable tblColsSetting, int fixRowCount, bool createHidenCol, bool createSortCol)
        {
            // A null settings table leaves the existing columns untouched.
            if (tblColsSetting == null)
            {
                return;
            }
            // Existing columns, and bands for banded views, are removed first so each call
            // rebuilds the layout; a plain GridView has no bands, so a multi-row header request is
            // reduced to one row.
            bool isBanded = false;
            if (MainView is BandedGridView)
            {
                isBanded = true;
                (MainView as BandedGridView).Columns.Clear();
                (MainView as BandedGridView).Bands.Clear();
            }
            else if (MainView is GridView)
            {
                if (fixRowCount > 1)
                {
                    fixRowCount = 1;
                }
                (MainView as GridView).Columns.Clear();
            }
            // BeginInit and EndInit batch the view changes; EndInit sits in finally so the view is
            // released even when a settings row fails to convert.
            this.MainView.BeginInit();
            try
            {
                // column_count starts at -1 so the first visible column gets VisibleIndex 0;
                // preGrouptext and gb carry the current band across rows so adjacent captions with
                // the same prefix share one band.
                int column_count = -1;
                string preGrouptext = string.Empty;
                GridBand gb = null;
                // Stays true only while every created column has width 100; the first other width
                // turns it off for the whole call.
                bool autoWitdth = true;

                // Rows are processed in icolpos order, which fixes both the visible order and the
                // band order.
                DataRow[] drs = tblColsSetting.Select("", "icolpos");
                foreach (DataRow dr in drs)
                {
                    // Without createHidenCol, a row is skipped only when it is both invisible and
                    // not flagged bsysflag; system-flagged rows are still created, as hidden
                    // columns when bvisible is false.
                    if (!createHidenCol && !TypeConvert.ToBool(dr["bvisible"]) && !TypeConvert.ToBool(dr["bsysflag"]))
                    {
                        continue;
                    }
                    GridColumn gc = null;
                    if (isBanded)
                    {
                        gc = new BandedGridColumn();
                    }
                    else
                    {
                        gc = new GridColumn();
                    }
                    gc.Width = TypeConvert.ToInt(dr["icolwidth"]);
                    if (autoWitdth && gc.Width != 100)
                    {
                        autoWitdth = false;
                    }
                    gc.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                    gc.AppearanceHeader.Options.UseTextOptions = true;

                    HorzAlignment columnAlign = HorzAlignment.Default;
                    int align = TypeConvert.ToInt(dr["itextalign"]);
                    // itextalign codes 1, 4 and 7 map to near, center and far; any other value
                    // keeps the default alignment.
                    switch (align)
                    {
                        case 1:
                            columnAlign = HorzAlignment.Near;
                            break;
                        case 4:
                            columnAlign = HorzAlignment.Center;
                            break;
                        case 7:
                            columnAlign = HorzAlignment.Far;
                            break;
                    }
                    gc.AppearanceCell.TextOptions.HAlignment = columnAlign;
                    gc.AppearanceCell.Options.UseTextOptions = true;
                    if (TypeConvert.ToBool(dr["bfixed"]))
                    {
                        gc.Fixed = FixedStyle.Left;
                    }
                    string format = TypeConvert.ToString(dr["cformat"]);
                    // An empty cformat leaves the column unformatted; otherwise SetColumnFormat
                    // infers the format kind from the pattern.
                    if (format.Length > 0)
                    {
                        SetColumnFormat(gc, format);
                    }
                    // Hidden columns are still added to the view so their data stays reachable,
                    // but they get no VisibleIndex and do not advance the count.
                    if (TypeConvert.ToBool(dr["bvisible"]))
                    {
                        column_count++;
                        gc.Visible = true;
                        gc.VisibleIndex = column_count;
                    }
                    else
                    {
                        gc.Visible = false;
                    }
                    gc.FieldName = TypeConvert.ToString(dr["cfldcode"]);
                    if (TypeConvert.ToBool(dr["bmergerow"]))
                    {
                        gc.OptionsColumn.AllowMerge = DefaultBoolean.True;
                    }
                    // Print, sum, subtotal and merge flags are stored in the Tag as a
                    // GridColumnOption; ToRenderTable reads AllowPrint from it to decide the
                    // printed width.
                    GridColumnOption option = default(GridColumnOption);
                    option.AllowPrint = TypeConvert.ToBool(dr["bprint"]);
                    option.AllowSum = TypeConvert.ToBool(dr["bneedsum"]);
                    option.AllowSubSum = TypeConvert.ToBool(dr["bneedsubsum"]);
                    option.AllowMerge = TypeConvert.ToBool(dr["bmergerow"]);
                    option.SummaryType = SumTypeEnum.None;
                    gc.Tag = option;
                    (MainView as GridView).Columns.Add(gc);

                    // With one header row the caption is used as it is. With more, hidden columns
                    // stop here (no band, no sort) and a caption Group.Field is split at the first
                    // dot into band caption and column caption.
                    if (fixRowCount <= 1)
                    {
                        gc.Caption = TypeConvert.ToString(dr["ccaption"]);
                    }
                    else
                    {
                        if (!gc.Visible)
                        {
                            continue;
                        }
                        string captionText = TypeConvert.ToString(dr["ccaption"]);
                        string groupCaptionText = string.Empty;
                        string fieldCaptionText = string.Empty;
                        int p = captionText.IndexOf('.');
                        if (p == -1)
                        {
                            groupCaptionText = fieldCaptionText = captionText;
                        }
                        else
                        {
                            groupCaptionText = captionText.Substring(0, p);
                            fieldCaptionText = captionText.Substring(p + 1);
                        }
                        // A new band starts for a caption without a dot or when the prefix differs
                        // from the previous one. Example: Amount.Qty, Amount.Price, Note give band
                        // Amount with columns Qty and Price, then band Note with column Note;
                        // equal prefixes that are not adjacent produce two bands.
                        if (p == -1 || preGrouptext != groupCaptionText)
                        {
                            gb = new GridBand();
                            gb.Caption = groupCaptionText;
                            gb.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                            gb.AppearanceHeader.Options.UseTextOptions = true;
                            (MainView as BandedGridView).Bands.Add(gb);

                            preGrouptext = groupCaptionText;
                        }
                        gc.Caption = fieldCaptionText;
                        gb.Columns.Add(gc as BandedGridColumn);
                        // A fixed column pins its whole band to the left.
                        if (TypeConvert.ToBool(dr["bfixed"]))
                        {
                            gb.Fixed = FixedStyle.Left;
                        }
                    }
                    // Sorting is applied only when requested and only to visible columns with a
                    // non-empty corder; asc in any letter case is ascending, every other value
                    // descending.
                    if (createSortCol && TypeConvert.ToBool(dr["bvisible"]) && TypeConvert.ToString(dr["corder"]).Length > 0)
                    {
                        if (TypeConvert.ToString(dr["corder"]).Equals("asc", StringComparison.OrdinalIgnoreCase))
                        {
                            gc.SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
                        }
                        else
                        {
                            gc.SortOrder = DevExpress.Data.ColumnSortOrder.Descending;
                        }
                    }
                }
                // Recorded for TryBestFitColumns.
                _needAutoFitColumns = autoWitdth;
            }
            catch
            {
                throw;
            }
            finally
            {
                this.MainView.EndInit();
            }
        }

        public void ResetGridColumnsVisible(DataTable tblColsSetting)
        {
            // Reapplies bvisible to existing columns in the table's row order, not icolpos,
            // numbering visible columns from 0; rows without a matching grid column are skipped
            // and take no index.
            GridView gridView = MainView as GridView;
            int column_count = 0;
            foreach (DataRow dr in tblColsSetting.Rows)
            {
                GridColumn col = gridView.Columns[dr["cfldcode"].ToString()];
                if (col != null)
                {
                    if (TypeConvert.ToBool(dr["bvisible"]))
                    {
                        col.Visible = true;
                        col.VisibleIndex = column_count;
                        column_count++;
                    }
                    else
                    {
                        col.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// 使用查询定义页的格式化定义列
        /// </summary>
        /// <param name="tblQueryItem"></param>
        /// <param name="isStoreProcedureQuery"></param>
        public void SetColumnFormatByQueryItem(DataTable tblQueryItem, bool isStoreProcedureQuery)
        {
            GridView g = this.MainView as GridView;
            // Only selected items with a non-empty cformat are applied; the comparison cformat>''
            // excludes empty and null formats.
            DataRow[] drsQueryItem = tblQueryItem.Select("bselect=1 and cformat>''");
            foreach (DataRow dr in drsQueryItem)
            {
                string format = dr["cformat"].ToString();
                //判断是否是AppSetting的项目
                if (PubConstant.AppSettingCache.Contains(format))
                {
                    format = PubConstant.AppSettingCache[format].ToString();
                }
                string fieldName = dr["cfldcode"].ToString();
                // idatatype decides the format kind: DateTime gives a date format, every other
                // data type is treated as numeric.
                DataTypeEnum dataTypeEnum = (DataTypeEnum)TypeConvert.ToInt(dr["idatatype"]);
                FormatType dataType;
                if (dataTypeEnum == DataTypeEnum.DateTime)
                {
                    dataType = FormatType.DateTime;
                }
                else
                {
                    dataType = FormatType.Numeric;
                }
                // For stored-procedure queries whose cgroupby is var, the format goes to every
                // grid column whose field name starts with the field code, ignoring case, e.g.
                // code amt matches amt01 and amt02; only display and summary formats are set
                // there, not the group format.
                if (isStoreProcedureQuery && TypeConvert.ToString(dr["cgroupby"]).Equals("var", StringComparison.OrdinalIgnoreCase))
                {
                    foreach (GridColumn gcItem in g.Columns)
                    {
                        if (gcItem.FieldName.StartsWith(fieldName, StringComparison.OrdinalIgnoreCase))
                        {
                            gcItem.DisplayFormat.FormatType = dataType;
                            gcItem.DisplayFormat.FormatString = format;
                            gcItem.SummaryItem.DisplayFormat = "{0:" + format + "}";
                        }
                    }
                }
                else
                {
                    // Otherwise only the column with exactly that field name, if present, gets
                    // display, group and summary formats.
                    GridColumn gc = g.Columns[fieldName];
                    if (gc != null)
                    {
                        gc.GroupFormat.FormatType = gc.DisplayFormat.FormatType = dataType;
                        gc.GroupFormat.FormatString = gc.DisplayFormat.FormatString = format;
                        gc.SummaryItem.DisplayFormat = "{0:" + format + "}";
                    }
                }
            }
        }

        /// <summary>
        /// 使用ColumnSetting定义页中的设置定义列格式
        /// </summary>
        /// <param name="tblColumnsSetting"></param>
        public void SetColumnFormatByColumnSettings(DataTable tblColumnsSetting)
        {
            GridView g = this.MainView as GridView;
            // Only rows with a non-empty cformat; a format found in the application-setting cache
            // is replaced by its cached value.
            DataRow[] drsQueryItem = tblColumnsSetting.Select("cformat>''");
            foreach (DataRow dr in drsQueryItem)
            {
                string format = dr["cformat"].ToString();
                //判断是否是AppSetting的项目
                if (PubConstant.AppSettingCache.Contains(format))
                {
                    format = PubConstant.AppSettingCache[format].ToString();
                }
                string fieldName = dr["cfldcode"].ToString();
                FormatType dataType;
                // This table carries no data type, so the kind is guessed from the pattern: a
                // format starting with yy is a date, anything else numeric, e.g. yyyy-MM-dd versus
                // #,##0.00.
                if (format.StartsWith("yy"))
                {
                    dataType = FormatType.DateTime;
                }
                else
                {
                    dataType = FormatType.Numeric;
                }
                GridColumn gc = g.Columns[fieldName];
                if (gc != null)
                {
                    gc.GroupFormat.FormatType = gc.DisplayFormat.FormatType = dataType;
                    gc.GroupFormat.FormatString = gc.DisplayFormat.FormatString = format;
                    gc.SummaryItem.DisplayFormat = "{0:" + format + "}";
                }
            }
        }

        /// <summary>
        /// 按列名设置字段的格式
        /// </summary>
        /// <param name="colName"></param>
        /// <param name="format"></param>
        public void SetColumnFormat(string colName, string format)
        {
            // An unknown column name yields null, which the overload ignores.
            SetColumnFormat((MainView as GridView).Columns[colName], format);
        }

        /// <summary>
        /// 设置字段的格式
        /// </summary>
        /// <param name="gc"></param>
        /// <param name="format"></param>
        public void SetColumnFormat(GridColumn gc, string format)
        {
            // A null column is ignored.
            if (gc == null)
            {
                return;
            }
            // A format starting with s may be an application-setting key; when the setting exists
            // its value replaces the format and the first character is re-read from it.
            char first = format[0];
            if (first == 's')
            {
                object objFormat = PubConstant.GetAppSetting(format);
                if (objFormat != null)
                {
                    format = objFormat.ToString();
                    first = format[0];
                }
            }

            // The kind is inferred only when the column has none yet, so an earlier type is kept:
            // a leading 0, # or . means numeric, anything else date and time. Example: 0.00 is
            // numeric, HH:mm is date and time.
            if (gc.DisplayFormat.FormatType == FormatType.None && format.Length > 0)
            {
                if (first == '0' || first == '#' || first == '.')
                {
                    gc.DisplayFormat.FormatType = FormatType.Numeric;
                }
                else
                {
                    gc.DisplayFormat.FormatType = FormatType.DateTime;
                }
            }
            gc.DisplayFormat.FormatString = format;
            // The column's editor gets the same display and edit formats, so editing uses the same
            // pattern as display.
            if (gc.ColumnEdit != null)
            {
                gc.ColumnEdit.DisplayFormat.FormatType = gc.DisplayFormat.FormatType;
                gc.ColumnEdit.DisplayFormat.FormatString = format;
                gc.ColumnEdit.EditFormat.FormatType = gc.DisplayFormat.FormatType;
                gc.ColumnEdit.EditFormat.FormatString = format;
            }
            // Summary and group rows use the same pattern, e.g. #,##0 gives the summary format
            // {0:#,##0}.
            gc.SummaryItem.DisplayFormat = "{0:" + format + "}";
            gc.GroupFormat.FormatType = gc.DisplayFormat.FormatType;
            gc.GroupFormat.FormatString = format;
        }

        /// <summary>
        /// 按查询项目创建合计列
        /// </summary>
        /// <param name="tblQueryItem"></param>
        /// <param name="tblColumnsSetting"></param>
        public void CreateSummaryByQueryItem(DataTable tblQueryItem, DataTable tblColumnsSetting)
        {
            GridView g = this.MainView as GridView;
            GridGroupSummaryItemCollection sumGroupIc = null;
            // An existing non-empty group-summary collection is reused and cleared, otherwise a
            // new one bound to the view is made; either way it is rebuilt here and assigned back
            // further down.
            if (g.GroupSummary.Count > 0)
            {
                sumGroupIc = g.GroupSummary;
            }
            if (sumGroupIc == null)
            {
                sumGroupIc = new GridGroupSummaryItemCollection(g);
            }
            else
            {
                sumGroupIc.Clear();
            }
            // Columns flagged bneedsum, ordered by isubsumindex when that column exists, otherwise
            // in table order.
            DataRow[] drsQueryItem = tblColumnsSetting.Select("bneedsum>0", tblColumnsSetting.Columns.Contains("isubsumindex") ? "isubsumindex" : "");
            bool hasVarColumn = false;
            foreach (DataRow dr in drsQueryItem)
            {
                // Rows.Find needs a primary key on tblQueryItem; settings rows without a matching
                // query item are skipped.
                DataRow drItem = tblQueryItem.Rows.Find(dr["cfldcode"].ToString());
                if (drItem == null)
                {
                    continue;
                }
                GridColumn gc = g.Columns[dr["cfldcode"].ToString()];
                SummaryItemType summaryType = SummaryItemType.Sum;
                // ineedsum is stored one above the SummaryItemType value, so ineedsum 1 gives enum
                // value 0 and 0 or below keeps Sum; ToRenderTable applies the opposite shift of
                // one.
                int neetSum = TypeConvert.ToInt(drItem["ineedsum"]);
                if (neetSum > 0)
                {
                    summaryType = (SummaryItemType)(neetSum - 1);
                }
                // An existing column gets both a group-summary item, shown under each group with
                // its display format, and a footer summary; hasVarColumn records that at least one
                // group item was added.
                if (gc != null)
                {
                    gc.OptionsColumn.AllowGroup = DefaultBoolean.True;
                    sumGroupIc.Add(summaryType, dr["cfldcode"].ToString(), gc, gc.SummaryItem.DisplayFormat);
                    hasVarColumn = true;
                    gc.SummaryItem.FieldName = gc.FieldName;
                    gc.SummaryItem.SummaryType = summaryType;
                }
                else if (TypeConvert.ToString(drItem["cgroupby"]).Equals("var"))
                {
                    // For a var field without a column of its own, the footer summary goes to
                    // generated columns that start with the field code and are not settings rows
                    // themselves; cfldcode becomes the settings table's primary key when it has
                    // none so Rows.Find can test this, and the key stays on the caller's table.
                    if (tblColumnsSetting.PrimaryKey.Length == 0)
                    {
                        tblColumnsSetting.PrimaryKey = new DataColumn[] { tblColumnsSetting.Columns["cfldcode"] };
                    }
                    string fieldName = dr["cfldcode"].ToString();
                    foreach (GridColumn item in g.Columns)
                    {
                        if (item.FieldName.StartsWith(fieldName) && tblColumnsSetting.Rows.Find(item.FieldName) == null)
                        {
                            item.SummaryItem.FieldName = item.FieldName;
                            item.SummaryItem.SummaryType = summaryType;
                        }
                    }
                }
            }
            // When any sum is configured, the first visible column gets a custom footer label if
            // it carries no summary, plus a group-footer label when group items exist; the loop
            // stops at the first visible column either way.
            if (drsQueryItem.Length > 0)
            {
                for (int i = 0; i < g.Columns.Count; i++)
                {
                    if (g.Columns[i].Visible)
                    {
                        if (g.Columns[i].SummaryItem.SummaryType == DevExpress.Data.SummaryItemType.None)
                        {
                            g.Columns[i].SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Custom;
                            g.Columns[i].SummaryItem.DisplayFormat = "合计:";
                            if (hasVarColumn)
                            {
                                sumGroupIc.Add(DevExpress.Data.SummaryItemType.Custom, g.Columns[i].FieldName, g.Columns[i], "小计:");
                            }
                        }
                        break;
                    }
                }
                // Footer and group footers are turned on and the rebuilt group items assigned to
                // the view.
                g.OptionsView.ShowFooter = true;
                g.GroupSummary.Assign(sumGroupIc);
                g.GroupFooterShowMode = GroupFooterShowMode.VisibleAlways;
                // Columns flagged bneedsubsum=1 become the grouping: GroupCount is set to their
                // number and each is added ascending to SortInfo, in isubsumindex order when
                // available.
                drsQueryItem = tblColumnsSetting.Select("bneedsubsum=1", tblColumnsSetting.Columns.Contains("isubsumindex") ? "isubsumindex" : "");
                g.GroupCount = drsQueryItem.Length;
                foreach (DataRow dr in drsQueryItem)
                {
                    g.SortInfo.Add(g.Columns[dr["cfldcode"].ToString()], ColumnSortOrder.Ascending);
                }
            }
            else
            {
                // No summed columns: grouping, footer and group footers are all switched off.
                g.GroupCount = 0;
                g.OptionsView.ShowFooter = false;
                g.GroupFooterShowMode = GroupFooterShowMode.Hidden;
            }
        }

        /// <summary>
        /// 使用ColumnSetting定义页中的设置创建合计
        /// </summary>
        /// <param name="tblColumnsSetting"></param>
        public void CreateSummaryByColumnSettings(DataTable tblColumnsSetting)
        {
            GridView g = this.MainView as GridView;
            GridGroupSummaryItemCollection sumGroupIc = null;
            if (g.GroupSummary.Count > 0)
            {
                sumGroupIc = g.GroupSummary;
            }
            if (sumGroupIc == null)
            {
                sumGroupIc = new GridGroupSummaryItemCollection(g);
            }
            else
            {
                sumGroupIc.Clear();
            }
            // Unlike CreateSummaryByQueryItem, every flagged column sums and grouping is left
            // unchanged; a group-summary item is added only for columns flagged bneedsubsum.
            DataRow[] drsQueryItem = tblColumnsSetting.Select("bneedsum>0");
            bool hasVarColumn = false;
            foreach (DataRow dr in drsQueryItem)
            {
                GridColumn gc = g.Columns[dr["cfldcode"].ToString()];
                if (gc != null)
                {
                    SummaryItemType summaryType = SummaryItemType.Sum;
                    if (TypeConvert.ToBool(dr["bneedsubsum"]))
                    {
                        gc.OptionsColumn.AllowGroup = DefaultBoolean.True;
                        sumGroupIc.Add(summaryType, dr["cfldcode"].ToString(), gc, gc.SummaryItem.DisplayFormat);
                        hasVarColumn = true;
                    }
                    gc.SummaryItem.FieldName = gc.FieldName;
                    gc.SummaryItem.SummaryType = summaryType;
                }
            }
            // Same first-visible-column label rule as in CreateSummaryByQueryItem.
            if (drsQueryItem.Length > 0)
            {
                for (int i = 0; i < g.Columns.Count; i++)
                {
                    if (g.Columns[i].Visible)
                    {
                        if (g.Columns[i].SummaryItem.SummaryType == DevExpress.Data.SummaryItemType.None)
                        {
                            g.Columns[i].SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Custom;
                            g.Columns[i].SummaryItem.DisplayFormat = "合计:";
                            if (hasVarColumn)
                            {
                                sumGroupIc.Add(DevExpress.Data.SummaryItemType.Custom, g.Columns[i].FieldName, g.Columns[i], "小计:");
                            }
                        }
                        break;
                    }
                }
                g.OptionsView.ShowFooter = true;
                g.GroupSummary.Assign(sumGroupIc);
                g.GroupFooterShowMode = GroupFooterShowMode.VisibleAlways;
            }
            else
            {
                g.OptionsView.ShowFooter = false;
                g.GroupFooterShowMode = GroupFooterShowMode.Hidden;
            }
        }

        public void CreateSummary(List<string> gridColumnsOfNeedSummary)
        {
            GridView g = this.MainView as GridView;
            GridGroupSummaryItemCollection sumGroupIc = null;
            if (g.GroupSummary.Count > 0)
            {
                sumGroupIc = g.GroupSummary;
            }
            if (sumGroupIc == null)
            {
                sumGroupIc = new GridGroupSummaryItemCollection(g);
            }
            else
            {
                sumGroupIc.Clear();
            }
            // Each named column gets a footer Sum, or Count when its type is string; unknown names
            // are ignored. No group items are added, so the group-summary collection assigned
            // below ends up empty.
            foreach (string fieldName in gridColumnsOfNeedSummary)
            {
                GridColumn gc = g.Columns[fieldName];
                if (gc != null)
                {
                    SummaryItemType summaryType = SummaryItemType.Sum;
                    if (gc.ColumnType == typeof(string))
                    {
                        summaryType = SummaryItemType.Count;
                    }
                    gc.SummaryItem.FieldName = gc.FieldName;
                    gc.SummaryItem.SummaryType = summaryType;
                }
            }
            // The label and footer switch depend on the list length, not on how many names
            // matched, so a list of unknown names still turns the footer on.
            if (gridColumnsOfNeedSummary.Count > 0)
            {
                for (int i = 0; i < g.Columns.Count; i++)
                {
                    if (g.Columns[i].Visible)
                    {
                        if (g.Columns[i].SummaryItem.SummaryType == DevExpress.Data.SummaryItemType.None)
                        {
                            g.Columns[i].SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Custom;
                            g.Columns[i].SummaryItem.DisplayFormat = "合计:";
                        }
                        break;
                    }
                }
                g.OptionsView.ShowFooter = true;
                g.GroupSummary.Assign(sumGroupIc);
                g.GroupFooterShowMode = GroupFooterShowMode.VisibleAlways;
            }
            else
            {
                g.OptionsView.ShowFooter = false;
                g.GroupFooterShowMode = GroupFooterShowMode.Hidden;
            }
        }

        #region UI event
        private void gvData_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Before an editor opens on a formatted, non-empty cell, the cell value is replaced
            // with its display text, so editing starts from the formatted text, e.g. 1234.5 shown
            // as 1,234.50 is written back as 1,234.50.
            GridView gridView = sender as GridView;
            if (gridView.FocusedColumn.DisplayFormat.FormatString.Length > 0 && gridView.GetFocusedDisplayText().Length > 0)
            {
                gridView.SetRowCellValue(gridView.FocusedRowHandle, gridView.FocusedColumn, gridView.GetFocusedDisplayText());
            }
        }

        #endregion

        /// <summary>
        /// 设置表格中各列的宽度
        /// 创建列时各列宽度均为默认值100时自动调整列宽.
        /// </summary>
        public void TryBestFitColumns()
        {
            // Best-fit runs only when CreateGridColumns found every width at 100; otherwise the
            // configured widths stay.
            if (_needAutoFitColumns)
            {
                (MainView as GridView).BestFitColumns();
            }
        }

        /// <summary>
        /// 创建tablerender对象
        /// </summary>
        /// <returns></returns>
        public RenderTable ToRenderTable(bool printRowId)
        {
            GridView gridView = this.MainView as GridView;
            // Result rows are the header rows plus one per view row; columns are all view columns
            // plus one when row numbers are printed.
            int rowCount = this.MainView.RowCount;
            int fixRowCount = 0;
            int columnCount = gridView.Columns.Count;
            bool grouped = false;
            // Banded view: header depth is the RowCount of the first visible band and of each
            // first visible child below it, plus one row for column captions; e.g. a top band with
            // RowCount 1 and no children gives 2 header rows. Plain view: one header row.
            if (MainView is BandedGridView)
            {
                BandedGridView vi = this.MainView as BandedGridView;
                GridBand band = vi.Bands.FirstVisibleBand;
                fixRowCount += band.RowCount;
                while (band.Children.Count > 0)
                {
                    band = band.Children.FirstVisibleBand;
                    fixRowCount += band.RowCount;
                }
                fixRowCount++;
                grouped = true;
            }
            else if (MainView is GridView)
            {
                fixRowCount = 1;
            }
            int addCols = printRowId ? 1 : 0;
            RenderTable result = new RenderTable(rowCount + fixRowCount, columnCount + addCols);
            result.FixRowsCount = fixRowCount;
            if (printRowId)
            {
                // The row-number column widens with the digit count: 250 rows have 3 digits,
                // giving 15 + 15 = 30.
                result.Cols[0].Width = 15 + 5 * gridView.RowCount.ToString().Length;
            }
            List<GridColumn> lstGc = new List<GridColumn>();
            if (grouped)
            {
                BandedGridView bgv = this.MainView as BandedGridView;
                // colIndex starts after the row-number column; lstGc collects columns in band
                // order so data columns line up with their header cells.
                int colIndex = addCols;
                for (int i = 0; i < bgv.Bands.Count; i++)
                {
                    GridBand band = bgv.Bands[i];
                    // Row 0 holds band captions, spanning down when the band is taller than one
                    // row.
                    result[0, colIndex].Text = band.Caption;
                    if (band.RowCount > 1)
                    {
                        result[0, colIndex].SpanRowCount = band.RowCount;
                    }

                    if (band.Columns.Count > 0)
                    {
                        if (band.Columns.Count == 1)
                        {
                            // A single-column band that repeats its column's caption shows it
                            // once, spanning into the caption row (its existing span plus one, or
                            // two); otherwise the column caption goes into row 1.
                            if (band.Caption == band.Columns[0].Caption)
                            {
                                if (result[0, colIndex].SpanRowCount > 1)
                                {
                                    result[0, colIndex].SpanRowCount += 1;
                                }
                                else
                                {
                                    result[0, colIndex].SpanRowCount = 2;
                                }
                            }
                            else
                            {
                                result[1, colIndex].Text = band.Columns[0].Caption;
                            }
                            lstGc.Add(band.Columns[0]);
                            colIndex++;
                        }
                        else
                        {
                            // A multi-column band spans across its columns, whose captions fill
                            // row 1.
                            result[0, colIndex].SpanColCount = band.Columns.Count;
                            for (int k = 0; k < band.Columns.Count; k++)
                            {
                                result[1, colIndex].Text = band.Columns[k].Caption;
                                lstGc.Add(band.Columns[k]);
                                colIndex++;
                            }
                        }
                    }
                    else if (band.Children.Count > 1)
                    {
                        // A band with only child bands spans one cell per child, each child's
                        // caption in row 1; all columns of every child are collected, while
                        // colIndex moves one cell per child.
                        result[0, colIndex].SpanColCount = band.Children.Count;
                        for (int k = 0; k < band.Children.Count; k++)
                        {
                            result[1, colIndex].Text = band.Children[k].Caption;
                            colIndex++;
                            for (int m = 0; m < band.Children[k].Columns.Count; m++)
                            {
                                lstGc.Add(band.Children[k].Columns[m]);
                            }
                        }
                    }
                }
            }
            else
            {
                // Plain view: captions in row 0, columns in view order.
                for (int i = 0; i < columnCount; i++)
                {
                    result[0, i + addCols].Text = gridView.Columns[i].Caption;
                    lstGc.Add(gridView.Columns[i]);
                }
            }
            // Header row height follows the view's column panel height when that is set.
            if (gridView.ColumnPanelRowHeight > 0)
            {
                result.FixRowHeight = gridView.ColumnPanelRowHeight;
            }

            if (printRowId)
            {
                for (int i = 0; i < gridView.RowCount; i++)
                {
                    result[i + fixRowCount, 0].Text = (i + 1).ToString();
                }
            }
            for (int i = 0; i < lstGc.Count; i++)
            {
                GridColumn gc = lstGc[i];
                // Printed width is the on-screen width, or 0 when the column is hidden; when the
                // Tag holds a GridColumnOption, its AllowPrint decides instead of Visible.
                bool isVisible = gc.Visible;
                if (gc.Tag != null && gc.Tag is GridColumnOption)
                {
                    isVisible = ((GridColumnOption)gc.Tag).AllowPrint;
                }
                result.Cols[i + addCols].Width = isVisible ? gc.VisibleWidth : 0;
                // Row height is copied once, at the first column, when the view sets one.
                if (i == 0 && gridView.RowHeight > 0)
                {
                    result.RowHeight = gridView.RowHeight;
                }
                // Zero-width columns get no alignment and no cell text.
                if (result.Cols[i + addCols].Width > 0)
                {
                    result.Cols[i + addCols].FixAlign = TextAlignEnum.Center;
                    // Center and far alignments print centered and right; near and default print
                    // left.
                    if (gc.AppearanceCell.TextOptions.HAlignment == HorzAlignment.Center)
                    {
                        result.Cols[i + addCols].TextAlign = TextAlignEnum.Center;
                    }
                    else if (gc.AppearanceCell.TextOptions.HAlignment == HorzAlignment.Far)
                    {
                        result.Cols[i + addCols].TextAlign = TextAlignEnum.Right;
                    }
                    else
                    {
                        result.Cols[i + addCols].TextAlign = TextAlignEnum.Left;
                    }
                    // Bool cells print a check mark for true and nothing otherwise.
                    if (gc.ColumnType == typeof(bool))
                    {
                        for (int j = 0; j < gridView.RowCount; j++)
                        {
                            result[j + fixRowCount, i + addCols].Text = TypeConvert.ToBool(gridView.GetRowCellValue(j, gc)) ? "√" : "";
                        }
                    }
                    else
                    {
                        // Summary text and type are copied for the printed footer; the type is
                        // shifted up by one, mirroring the ineedsum offset in
                        // CreateSummaryByQueryItem.
                        if (gc.SummaryItem.SummaryType != SummaryItemType.None)
                        {
                            result.Cols[i + addCols].SummaryText = gc.SummaryText;
                            result.Cols[i + addCols].SumType = (SumTypeEnum)gc.SummaryItem.SummaryType + 1;
                        }
                        // With merging on, runs of equal non-empty display text are joined: temp
                        // is the first cell of the current run and mergedRow counts its extra
                        // rows. Example: A, A, B, B, B gives row 0 a span of 2 and row 2 a span of
                        // 3.
                        bool mergeRows = gc.OptionsColumn.AllowMerge == DefaultBoolean.True;
                        int mergedRow = 0;
                        TableCell temp = null;
                        for (int j = 0; j < gridView.RowCount; j++)
                        {
                            string text = gridView.GetRowCellDisplayText(j, gc);
                            result[j + fixRowCount, i + addCols].Text = text;
                            if (mergeRows && text.Length > 0)
                            {
                                if (temp == null)
                                {
                                    temp = result[j + fixRowCount, i + addCols];
                                }
                                else if (temp.Text != text)
                                {
                                    if (mergedRow > 0) temp.SpanRowCount = mergedRow + 1;
                                    temp = result[j + fixRowCount, i + addCols];
                                    mergedRow = 0;
                                }
                                else
                                {
                                    mergedRow++;
                                }
                            }
                        }
                        // Closes the last run, which no differing text ended inside the loop.
                        if (mergeRows && temp != null && mergedRow > 0) temp.SpanRowCount = mergedRow + 1;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 计算Grid列各公式列的值
        /// </summary>
        /// <param name="tblColumnsSetting"></param>
        public void CalcGridFormulaColumns(DataTable tblColumnsSetting)
        {
            GridView gv = MainView as GridView;
            // Formula columns, flagged bformula, are evaluated in icolpos order, so a formula can
            // use a formula column computed before it.
            DataRow[] drs = tblColumnsSetting.Select("bformula=1", "icolpos");
            if (drs.Length == 0)
            {
                return;
            }
            // Results go into the table behind the DataSource, whether it is bound directly or
            // through a DataView.
            DataTable dataTable = null;
            if (DataSource is DataView)
            {
                dataTable = (DataSource as DataView).Table;
            }
            else
            {
                dataTable = DataSource as DataTable;
            }
            List<string> subList = new List<string>();
            // dtCalc is an empty table used only so DataTable.Compute can evaluate each row's
            // expression.
            DataTable dtCalc = new DataTable();
            // BeginUpdate and EndUpdate suppress repaints while cells are written; EndUpdate runs
            // in finally.
            gv.BeginUpdate();
            try
            {
                foreach (DataRow dr in drs)
                {
                    string cqry = TypeConvert.ToString(dr["cqryfield"]);
                    string gridColName = dr["cfldcode"].ToString();
                    // A formula column missing from the data table is added as decimal so results
                    // can be stored.
                    if (!dataTable.Columns.Contains(gridColName))
                    {
                        dataTable.Columns.Add(gridColName, typeof(decimal));
                    }
                    bool useCurrentRowCol = false;
                    StringBuilder sb = new StringBuilder();
                    subList.Clear();
                    // cqryfield refers to columns as [name]. Splitting on [ and cutting at ] turns
                    // [qty]*[price] into {0}*{1} with subList qty, price; a reference to an
                    // unknown grid column abandons this formula.
                    string[] items = cqry.Split('[');
                    bool hasErr = false;
                    foreach (string item in items)
                    {
                        int p = item.IndexOf(']');
                        if (p == -1)
                        {
                            sb.Append(item);
                        }
                        else
                        {
                            string colName = item.Substring(0, p);
                            if (gv.Columns[colName] == null)
                            {
                                hasErr = true;
                                break;
                            }
                            // A reference to the formula's own column means the value of the
                            // previous row, which allows running totals.
                            if (gridColName.Equals(colName, StringComparison.OrdinalIgnoreCase))
                            {
                                useCurrentRowCol = true;
                            }
                            sb.Append("{" + subList.Count.ToString() + "}");
                            subList.Add(colName);
                            sb.Append(item.Substring(p + 1));
                        }
                    }
                    if (!hasErr)
                    {
                        // The target column's display format, if any, is applied to each result.
                        string format = gv.Columns[gridColName].DisplayFormat.FormatString;
                        cqry = sb.ToString();
                        // Rows are processed top to bottom, so a self-reference reads the value
                        // written for row i-1 in this same pass. Example: bal = [bal]+[amt] with
                        // amt 5 then 3 gives 5 then 8; row 0 uses 0 for the self-reference.
                        for (int i = 0; i < gv.RowCount; i++)
                        {
                            string dispSql = string.Empty;
                            if (subList.Count > 0)
                            {
                                List<string> lstString = new List<string>();
                                foreach (string colName in subList)
                                {
                                    if (useCurrentRowCol && colName.ToString().Equals(gridColName, StringComparison.OrdinalIgnoreCase))
                                    {
                                        if (i == 0)
                                        {
                                            lstString.Add("0");
                                        }
                                        else
                                        {
                                            int preRowNo = i - 1;
                                            if (gv.Columns[colName].ColumnType == typeof(decimal))
                                            {
                                                // Decimal columns are read as display text,
                                                // converted to decimal and back to text before
                                                // entering the expression.
                                                lstString.Add(TypeConvert.ToDecimal(gv.GetRowCellDisplayText(preRowNo, colName)).ToString());
                                            }
                                            else
                                            {
                                                lstString.Add(gv.GetRowCellDisplayText(preRowNo, colName));
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (gv.Columns[colName].ColumnType == typeof(decimal))
                                        {
                                            lstString.Add(TypeConvert.ToDecimal(gv.GetRowCellDisplayText(i, colName)).ToString());
                                        }
                                        else
                                        {
                                            // Other column types enter the expression as their
                                            // display text unchanged.
                                            lstString.Add(gv.GetRowCellDisplayText(i, colName));
                                        }
                                    }
                                }
                                dispSql = string.Format(cqry, lstString.ToArray());
                            }
                            else
                            {
                                dispSql = cqry;
                            }
                            try
                            {
                                // Compute evaluates the substituted expression; a row whose
                                // expression fails to evaluate or convert is skipped and its cell
                                // keeps its value.
                                string value = dtCalc.Compute(dispSql, string.Empty).ToString();
                                if (format.Length > 0)
                                {
                                    value = TypeConvert.ToDecimal(value).ToString(format);
                                }
                                gv.SetRowCellValue(i, gridColName, value);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                gv.EndUpdate();
            }
        }

        /// <summary>
        /// 创建参照列，
        /// </summary>
        /// <param name="gc"></param>
        /// <param name="fieldName"></param>
        /// <param name="referenceCode"></param>
        /// <param name="referenceFilter"></param>
        /// <param name="multiSelect"></param>
        /// <param name="lstSelectGridColumnNames"></param>
        public CLRepositoryItemButtonEdit CreateRepositoryItem(GridColumn gc, string fieldName, string referenceCode, string referenceFilter, bool multiSelect, List<ReferenceGridColumn> lstSelectGridColumnNames)
        {
            // Creates a reference button editor, registers it in the grid's RepositoryItems and
            // assigns it to the column; the column mappings are added to the editor's own list,
            // not shared with the caller's list.
            CLRepositoryItemButtonEdit caEdit = new CLRepositoryItemButtonEdit();
            caEdit.ReferenceCode = referenceCode;
            caEdit.ReferenceFilterSql = referenceFilter;
            caEdit.MultiSelect = multiSelect;
            if (lstSelectGridColumnNames != null && lstSelectGridColumnNames.Count > 0)
            {
                caEdit.lstSelectGridColumnNames.AddRange(lstSelectGridColumnNames);
            }
            this.RepositoryItems.AddRange(new RepositoryItem[] { caEdit });
            gc.ColumnEdit = caEdit;
            return caEdit;
        }

        public CLRepositoryItemButtonEdit CreateRepositoryItem(GridColumn gc, string fieldName, string referenceCode, string referenceFilter, bool multiSelect, bool fillMultiRow, List<ReferenceGridColumn> lstSelectGridColumnNames)
        {
            CLRepositoryItemButtonEdit caEdit = new CLRepositoryItemButtonEdit();
            caEdit.ReferenceCode = referenceCode;
            caEdit.ReferenceFilterSql = referenceFilter;
            caEdit.MultiSelect = multiSelect;
            // Same as the previous overload, but also sets AutoFillMultiGridRow.
            caEdit.AutoFillMultiGridRow = fillMultiRow;
            if (lstSelectGridColumnNames != null && lstSelectGridColumnNames.Count > 0)
            {
                caEdit.lstSelectGridColumnNames.AddRange(lstSelectGridColumnNames);
            }
            this.RepositoryItems.AddRange(new RepositoryItem[] { caEdit });
            gc.ColumnEdit = caEdit;
            return caEdit;
        }

        /// <summary>
        /// 创建一个下拉框
        /// </summary>
        /// <param name="gc"></param>
        /// <param name="refList"></param>
        /// <returns></returns>
        public CLRepositoryItemComboBox CreateRepositoryItemComboBox(GridColumn gc, string refList)
        {
            CLRepositoryItemComboBox cbItem = new CLRepositoryItemComboBox();
            // Items in refList are separated by |. A non-empty first item disables typing so only
            // list values can be chosen; a leading | (empty first item) keeps free typing.
            // Example: A|B is pick-only, |A|B is editable.
            string[] items = refList.Split('|');
            if (items.Length == 0)
            {
                return cbItem;
            }
            cbItem.Items.AddRange(items);
            if (items[0].Length > 0)
            {
                cbItem.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            }
            this.RepositoryItems.AddRange(new RepositoryItem[] { cbItem });
            gc.ColumnEdit = cbItem;
            return cbItem;
        }

        /// <summary>
        /// 创建文本编辑器
        /// </summary>
        /// <param name="gc"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public CLRepositoryItemTextEdit CreateRepositoryItemText(GridColumn gc, DataTypeEnum type)
        {
            CLRepositoryItemTextEdit edit = new CLRepositoryItemTextEdit();
            edit.DataType = type;
            this.RepositoryItems.AddRange(new RepositoryItem[] { edit });
            gc.ColumnEdit = edit;
            return edit;
        }

        /// <summary>
        /// 创建日期编辑器
        /// </summary>
        /// <param name="gc"></param>
        /// <param name="format"></param>
        /// <returns></returns>
        public CLRepositoryItemDateEdit CreateRepositoryItemDateEdit(GridColumn gc, string format)
        {
            // The same pattern serves as display format and edit mask.
            CLRepositoryItemDateEdit edit = new CLRepositoryItemDateEdit();
            edit.DisplayFormat.FormatType = FormatType.DateTime;
            edit.EditMask = edit.DisplayFormat.FormatString = format;
            this.RepositoryItems.AddRange(new RepositoryItem[] { edit });
            gc.ColumnEdit = edit;
            return edit;
        }

        /// <summary>
        /// 创建时间编辑器
        /// </summary>
        /// <param name="gc"></param>
        /// <returns></returns>
        public CLRepositoryItemTimeEdit CreateRepositoryItemTimeEdit(GridColumn gc)
        {
            CLRepositoryItemTimeEdit edit = new CLRepositoryItemTimeEdit();
            edit.DisplayFormat.FormatType = FormatType.DateTime;
            // Fixed 24-hour hours and minutes pattern for both display and input.
            edit.EditMask = edit.DisplayFormat.FormatString = "HH:mm";
            this.RepositoryItems.AddRange(new RepositoryItem[] { edit });
            gc.ColumnEdit = edit;
            return edit;
        }

        /// <summary>
        /// 创建按钮编辑器，用于手工添加的按钮功能
        /// </summary>
        /// <param name="gc"></param>
        /// <param name="caption"></param>
        /// <returns></returns>
        public RepositoryItemButtonEdit CreateRepositoryItemButton(GridColumn gc, string caption)
        {
            // One glyph button showing caption with the text area hidden, so the cell acts as a
            // button; the editor is registered even when gc is null so the caller can assign it
            // later.
            RepositoryItemButtonEdit btn = new RepositoryItemButtonEdit();
            btn.AutoHeight = false;
            btn.Buttons.Clear();
            btn.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, caption, -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null),});
            btn.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.RepositoryItems.AddRange(new RepositoryItem[] { btn });
            if (gc != null)
            {
                gc.ColumnEdit = btn;
            }
            return btn;
        }

        /// <summary>
        /// 在表格中查找文本，重复查找时从上次位置继续
        /// </summary>
        /// <param name="text"></param>
        /// <param name="curRow"></param>
        /// <param name="curCol"></param>
        /// <param name="pretext"></param>
        public void FindChar(string text, ref int curRow, ref int curCol, ref string pretext)
        {
            // Empty search text does nothing and keeps the position.
            if (text.Length == 0)
            {
                return;
            }
            GridView gridView = this.MainView as GridView;
            // New text restarts at the first cell; the same text as last time resumes one row
            // below the last hit, moving to the top of the next column past the last row and back
            // to column 0 past the last column.
            if (text != pretext)
            {
                curRow = 0;
                curCol = 0;
                pretext = text;
            }
            else
            {
                curRow = curRow + 1;
                if (curRow >= gridView.RowCount)
                {
                    curRow = 0;
                    curCol = curCol + 1;
                    if (curCol >= gridView.Columns.Count)
                    {
                        curCol = 0;
                    }
                }
            }
            // The search runs column by column, top to bottom, from the resume point to the end;
            // later columns start at row 0. Matching is a case-sensitive substring test on display
            // text.
            for (int k = curCol; k < gridView.Columns.Count; k++)
            {
                if (k > curCol)
                {
                    curRow = 0;
                }
                GridColumn col = gridView.Columns[k];
                for (int l = curRow; l < gridView.RowCount; l++)
                {
                    if (gridView.GetRowCellDisplayText(l, col).IndexOf(text) >= 0)
                    {
                        // A hit is selected, focused and stored in curRow and curCol for the next
                        // call; the control takes focus so the selection shows.
                        gridView.SelectCell(l, col);
                        gridView.FocusedRowHandle = l;
                        gridView.FocusedColumn = col;
                        curRow = l;
                        curCol = k;
                        if (!this.Focused)
                        {
                            this.Focus();
                        }
                        return;
                    }
                }
            }
            // No hit up to the end: curRow -1 with curCol 0 makes the next call with the same text
            // start again at row 0 of column 0.
            curRow = -1;
            curCol = 0;
        }

        /// <summary>
        /// 是否绘制行号
        /// </summary>
        [Browsable(false)]
        [DefaultValue(false)]
        public bool DrawRowIndex
        {
            get
            {
                return _drawindex;
            }
            set
            {
                // The handler is attached or detached only on an actual change; with no MainView
                // the setter returns before storing, so the property keeps its old value.
                if (_drawindex != value)
                {
                    if (MainView == null)
                    {
                        return;
                    }
                    if (value)
                    {
                        (MainView as GridView).CustomDrawRowIndicator += new RowIndicatorCustomDrawEventHandler(gridview_CustomDrawRowIndicator);
                    }
                    else
                    {
                        (MainView as GridView).CustomDrawRowIndicator -= new RowIndicatorCustomDrawEventHandler(gridview_CustomDrawRowIndicator);
                    }
                }
                _drawindex = value;
            }
        }

        private void gridview_CustomDrawRowIndicator(object sender, RowIndicatorCustomDrawEventArgs e)
        {
            int handle = e.RowHandle;
            // Data rows show their one-based position, e.g. handle 0 shows 1; negative handles
            // keep the default indicator text.
            if (handle >= 0)
            {
                handle = handle + 1;
                e.Info.DisplayText = handle.ToString();
            }
        }

        /// <summary>
        /// 最优的indicator-width
        /// </summary>
        public void BestIndicatorWidth() {
            GridView gridView = this.MainView as GridView;
            // Width grows 10 pixels per digit beyond two: up to 99 rows stays 30, while 1234 rows
            // have 4 digits and give 30 + 20 = 50.
            int val = gridView.RowCount.ToString().Length - 2;
            gridView.IndicatorWidth = 30 + (val > 0 ? val : 0) * 10;
        }
    }
}
