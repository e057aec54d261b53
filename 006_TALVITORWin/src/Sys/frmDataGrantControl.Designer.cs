namespace TALVITOR.Win.Sys
{
    partial class frmDataGrantControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.clGroupBox1 = new TALVITOR.Win.Forms.CLGroupBox();
            this.gridItem = new TALVITOR.Win.Forms.CLGrid();
            this.gvItem = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gc_bcontrol = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gc_cgrantname = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gc_cgrantid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.clGroupBox2 = new TALVITOR.Win.Forms.CLGroupBox();
            this.lblGrantMemo = new TALVITOR.Win.Forms.CLLabel();
            this.btnCancel = new TALVITOR.Win.Forms.CLButton();
            this.btnEnter = new TALVITOR.Win.Forms.CLButton();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).BeginInit();
            this.clGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox2)).BeginInit();
            this.clGroupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // clGroupBox1
            // 
            this.clGroupBox1.Controls.Add(this.gridItem);
            this.clGroupBox1.Location = new System.Drawing.Point(5, 3);
            this.clGroupBox1.Name = "clGroupBox1";
            this.clGroupBox1.Size = new System.Drawing.Size(367, 221);
            this.clGroupBox1.TabIndex = 0;
            this.clGroupBox1.Text = "数据权限列表";
            // 
            // gridItem
            // 
            this.gridItem.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridItem.Location = new System.Drawing.Point(2, 23);
            this.gridItem.MainView = this.gvItem;
            this.gridItem.Name = "gridItem";
            this.gridItem.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit2});
            this.gridItem.Size = new System.Drawing.Size(363, 196);
            this.gridItem.TabIndex = 8;
            this.gridItem.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvItem});
            // 
            // gvItem
            // 
            this.gvItem.Appearance.ColumnFilterButton.BackColor = System.Drawing.Color.FromArgb(243, 244, 250);
            this.gvItem.Appearance.ColumnFilterButton.BackColor2 = System.Drawing.Color.FromArgb(154, 153, 182);
            this.gvItem.Appearance.ColumnFilterButton.BorderColor = System.Drawing.Color.FromArgb(243, 244, 250);
            this.gvItem.Appearance.ColumnFilterButton.ForeColor = System.Drawing.Color.Black;
            this.gvItem.Appearance.ColumnFilterButton.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.gvItem.Appearance.ColumnFilterButton.Options.UseBackColor = true;
            this.gvItem.Appearance.ColumnFilterButton.Options.UseBorderColor = true;
            this.gvItem.Appearance.ColumnFilterButton.Options.UseForeColor = true;
            this.gvItem.Appearance.ColumnFilterButtonActive.BackColor = System.Drawing.Color.White;
            this.gvItem.Appearance.ColumnFilterButtonActive.BackColor2 = System.Drawing.Color.FromArgb(198, 198, 215);
            this.gvItem.Appearance.ColumnFilterButtonActive.BorderColor = System.Drawing.Color.White;
            this.gvItem.Appearance.ColumnFilterButtonActive.ForeColor = System.Drawing.Color.Black;
            this.gvItem.Appearance.ColumnFilterButtonActive.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.gvItem.Appearance.ColumnFilterButtonActive.Options.UseBackColor = true;
            this.gvItem.Appearance.ColumnFilterButtonActive.Options.UseBorderColor = true;
            this.gvItem.Appearance.ColumnFilterButtonActive.Options.UseForeColor = true;
            this.gvItem.Appearance.Empty.BackColor = System.Drawing.Color.White;
            this.gvItem.Appearance.Empty.Options.UseBackColor = true;
            this.gvItem.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(243, 244, 250);
            this.gvItem.Appearance.EvenRow.ForeColor = System.Drawing.Color.Black;
            this.gvItem.Appearance.EvenRow.Options.UseBackColor = true;
            this.gvItem.Appearance.EvenRow.Options.UseForeColor = true;
            this.gvItem.Appearance.FilterCloseButton.BackColor = System.Drawing.Color.FromArgb(243, 244, 250);
            this.gvItem.Appearance.FilterCloseButton.BackColor2 = System.Drawing.Color.FromArgb(154, 153, 182);
            this.gvItem.Appearance.FilterCloseButton.BorderColor = System.Drawing.Color.FromArgb(243, 244, 250);
            this.gvItem.Appearance.FilterCloseButton.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.gvItem.Appearance.FilterCloseButton.Options.UseBackColor = true;
            this.gvItem.Appearance.FilterCloseButton.Options.UseBorderColor = true;
            this.gvItem.Appearance.FilterPanel.BackColor = System.Drawing.Color.FromArgb(133, 131, 161);
            this.gvItem.Appearance.FilterPanel.ForeColor = System.Drawing.Color.White;
            this.gvItem.Appearance.FilterPanel.Options.UseBackColor = true;
            this.gvItem.Appearance.FilterPanel.Options.UseForeColor = true;
            this.gvItem.Appearance.FixedLine.BackColor = System.Drawing.Color.FromArgb(124, 124, 148);
            this.gvItem.Appearance.FixedLine.Options.UseBackColor = true;
            this.gvItem.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(178, 180, 191);
            this.gvItem.Appearance.FocusedRow.ForeColor = System.Drawing.Color.Black;
            this.gvItem.Appearance.FocusedRow.Options.UseBackColor = true;
            this.gvItem.Appearance.FocusedRow.Options.UseForeColor = true;
            this.gvItem.Appearance.FooterPanel.BackColor = System.Drawing.Color.FromArgb(243, 244, 250);
            this.gvItem.Appearance.FooterPanel.BackColor2 = System.Drawing.Color.FromArgb(154, 153, 182);
            this.gvItem.Appearance.FooterPanel.BorderColor = System.Drawing.Color.FromArgb(243, 244, 250);
            this.gvItem.Appearance.FooterPanel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.gvItem.Appearance.FooterPanel.Options.UseBackColor = true;
            this.gvItem.Appearance.FooterPanel.Options.UseBorderColor = true;
            this.gvItem.Appearance.GroupButton.BackColor = System.Drawing.Color.FromArgb(215, 215, 229);
            this.gvItem.Appearance.GroupButton.BorderColor = System.Drawing.Color.FromArgb(215, 215, 229);
            this.gvItem.Appearance.GroupButton.ForeColor = System.Drawing.Color.Black;
            this.gvItem.Appearance.GroupButton.Options.UseBackColor = true;
            this.gvItem.Appearance.GroupButton.Options.UseBorderColor = true;
            this.gvItem.Appearance.GroupButton.Options.UseForeColor = true;
            this.gvItem.Appearance.GroupFooter.BackColor = System.Drawing.Color.FromArgb(215, 215, 229);
            this.gvItem.Appearance.GroupFooter.BorderColor = System.Drawing.Color.FromArgb(215, 215, 229);
            this.gvItem.Appearance.GroupFooter.ForeColor = System.Drawing.Color.Black;
            this.gvItem.Appearance.GroupFooter.Options.UseBackColor = true;
            this.gvItem.Appearance.GroupFooter.Options.UseBorderColor = true;
            this.gvItem.Appearance.GroupFooter.Options.UseForeColor = true;
            this.gvItem.Appearance.GroupPanel.BackColor = System.Drawing.Color.FromArgb(133, 131, 161);
            this.gvItem.Appearance.GroupPanel.ForeColor = System.Drawing.Color.FromArgb(243, 244, 250);
            this.gvItem.Appearance.GroupPanel.Options.UseBackColor = true;
            this.gvItem.Appearance.GroupPanel.Options.UseForeColor = true;
            this.gvItem.Appearance.GroupRow.BackColor = System.Drawing.Color.FromArgb(215, 215, 229);
            this.gvItem.Appearance.GroupRow.BorderColor = System.Drawing.Color.FromArgb(215, 215, 229);
            this.gvItem.Appearance.GroupRow.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.gvItem.Appearance.GroupRow.ForeColor = System.Drawing.Color.Black;
            this.gvItem.Appearance.GroupRow.Options.UseBackColor = true;
            this.gvItem.Appearance.GroupRow.Options.UseBorderColor = true;
            this.gvItem.Appearance.GroupRow.Options.UseFont = true;
            this.gvItem.Appearance.GroupRow.Options.UseForeColor = true;
            this.gvItem.Appearance.HeaderPanel.BackColor = System.Drawing.Color.FromArgb(243, 244, 250);
            this.gvItem.Appearance.HeaderPanel.BackColor2 = System.Drawing.Color.FromArgb(154, 153, 182);
            this.gvItem.Appearance.HeaderPanel.BorderColor = System.Drawing.Color.FromArgb(243, 244, 250);
            this.gvItem.Appearance.HeaderPanel.ForeColor = System.Drawing.Color.Black;
            this.gvItem.Appearance.HeaderPanel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.gvItem.Appearance.HeaderPanel.Options.UseBackColor = true;
            this.gvItem.Appearance.HeaderPanel.Options.UseBorderColor = true;
            this.gvItem.Appearance.HeaderPanel.Options.UseForeColor = true;
            this.gvItem.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(218, 219, 226);
            this.gvItem.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.FromArgb(133, 131, 161);
            this.gvItem.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.gvItem.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.gvItem.Appearance.HorzLine.BackColor = System.Drawing.Color.FromArgb(164, 164, 188);
            this.gvItem.Appearance.HorzLine.Options.UseBackColor = true;
            this.gvItem.Appearance.OddRow.BackColor = System.Drawing.Color.White;
            this.gvItem.Appearance.OddRow.ForeColor = System.Drawing.Color.Black;
            this.gvItem.Appearance.OddRow.Options.UseBackColor = true;
            this.gvItem.Appearance.OddRow.Options.UseForeColor = true;
            this.gvItem.Appearance.Preview.BackColor = System.Drawing.Color.FromArgb(250, 250, 253);
            this.gvItem.Appearance.Preview.ForeColor = System.Drawing.Color.FromArgb(163, 165, 177);
            this.gvItem.Appearance.Preview.Options.UseBackColor = true;
            this.gvItem.Appearance.Preview.Options.UseForeColor = true;
            this.gvItem.Appearance.Row.BackColor = System.Drawing.Color.White;
            this.gvItem.Appearance.Row.ForeColor = System.Drawing.Color.Black;
            this.gvItem.Appearance.Row.Options.UseBackColor = true;
            this.gvItem.Appearance.Row.Options.UseForeColor = true;
            this.gvItem.Appearance.RowSeparator.BackColor = System.Drawing.Color.White;
            this.gvItem.Appearance.RowSeparator.Options.UseBackColor = true;
            this.gvItem.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(195, 197, 205);
            this.gvItem.Appearance.SelectedRow.ForeColor = System.Drawing.Color.Black;
            this.gvItem.Appearance.SelectedRow.Options.UseBackColor = true;
            this.gvItem.Appearance.SelectedRow.Options.UseForeColor = true;
            this.gvItem.Appearance.VertLine.BackColor = System.Drawing.Color.FromArgb(164, 164, 188);
            this.gvItem.Appearance.VertLine.Options.UseBackColor = true;
            this.gvItem.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gc_bcontrol,
            this.gc_cgrantname,
            this.gc_cgrantid});
            this.gvItem.GridControl = this.gridItem;
            this.gvItem.Name = "gvItem";
            this.gvItem.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gvItem.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gvItem.OptionsCustomization.AllowColumnMoving = false;
            this.gvItem.OptionsCustomization.AllowFilter = false;
            this.gvItem.OptionsCustomization.AllowGroup = false;
            this.gvItem.OptionsCustomization.AllowQuickHideColumns = false;
            this.gvItem.OptionsCustomization.AllowSort = false;
            this.gvItem.OptionsMenu.EnableColumnMenu = false;
            this.gvItem.OptionsMenu.EnableFooterMenu = false;
            this.gvItem.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvItem.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            this.gvItem.OptionsMenu.ShowGroupSortSummaryItems = false;
            this.gvItem.OptionsView.EnableAppearanceEvenRow = true;
            this.gvItem.OptionsView.ShowGroupPanel = false;
            this.gvItem.RowHeight = 21;
            this.gvItem.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvItem_FocusedRowChanged);
            // 
            // gc_bcontrol
            // 
            this.gc_bcontrol.AppearanceHeader.Options.UseTextOptions = true;
            this.gc_bcontrol.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gc_bcontrol.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gc_bcontrol.Caption = "控制";
            this.gc_bcontrol.ColumnEdit = this.repositoryItemCheckEdit2;
            this.gc_bcontrol.FieldName = "bcontrol";
            this.gc_bcontrol.Name = "gc_bcontrol";
            this.gc_bcontrol.Visible = true;
            this.gc_bcontrol.VisibleIndex = 0;
            this.gc_bcontrol.Width = 42;
            // 
            // repositoryItemCheckEdit2
            // 
            this.repositoryItemCheckEdit2.AutoHeight = false;
            this.repositoryItemCheckEdit2.Name = "repositoryItemCheckEdit2";
            // 
            // gc_cgrantname
            // 
            this.gc_cgrantname.AppearanceCell.Options.UseTextOptions = true;
            this.gc_cgrantname.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gc_cgrantname.AppearanceHeader.Options.UseTextOptions = true;
            this.gc_cgrantname.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gc_cgrantname.Caption = "权限名称";
            this.gc_cgrantname.FieldName = "cgrantname";
            this.gc_cgrantname.Name = "gc_cgrantname";
            this.gc_cgrantname.OptionsColumn.AllowEdit = false;
            this.gc_cgrantname.Visible = true;
            this.gc_cgrantname.VisibleIndex = 1;
            this.gc_cgrantname.Width = 345;
            // 
            // gc_cgrantid
            // 
            this.gc_cgrantid.Caption = "cgrantid";
            this.gc_cgrantid.FieldName = "cgrantid";
            this.gc_cgrantid.Name = "gc_cgrantid";
            // 
            // clGroupBox2
            // 
            this.clGroupBox2.Controls.Add(this.lblGrantMemo);
            this.clGroupBox2.Location = new System.Drawing.Point(5, 228);
            this.clGroupBox2.Name = "clGroupBox2";
            this.clGroupBox2.Size = new System.Drawing.Size(367, 56);
            this.clGroupBox2.TabIndex = 1;
            this.clGroupBox2.Text = "描述";
            // 
            // lblGrantMemo
            // 
            this.lblGrantMemo.Appearance.Options.UseTextOptions = true;
            this.lblGrantMemo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblGrantMemo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblGrantMemo.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblGrantMemo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblGrantMemo.Location = new System.Drawing.Point(12, 22);
            this.lblGrantMemo.Name = "lblGrantMemo";
            this.lblGrantMemo.Size = new System.Drawing.Size(340, 29);
            this.lblGrantMemo.TabIndex = 0;
            this.lblGrantMemo.Text = "clLabel1";
            this.lblGrantMemo.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(377, 57);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(82, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "取消(&C)";
            // 
            // btnEnter
            // 
            this.btnEnter.Location = new System.Drawing.Point(377, 23);
            this.btnEnter.Name = "btnEnter";
            this.btnEnter.Size = new System.Drawing.Size(82, 23);
            this.btnEnter.TabIndex = 3;
            this.btnEnter.Text = "确认(&E)";
            this.btnEnter.Click += new System.EventHandler(this.btnEnter_Click);
            // 
            // frmDataGrantControl
            // 
            this.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(467, 290);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnEnter);
            this.Controls.Add(this.clGroupBox2);
            this.Controls.Add(this.clGroupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDataGrantControl";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "数据权限控制";
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).EndInit();
            this.clGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox2)).EndInit();
            this.clGroupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private TALVITOR.Win.Forms.CLGroupBox clGroupBox1;
        private TALVITOR.Win.Forms.CLGroupBox clGroupBox2;
        private TALVITOR.Win.Forms.CLButton btnCancel;
        private TALVITOR.Win.Forms.CLButton btnEnter;
        private TALVITOR.Win.Forms.CLGrid gridItem;
        private DevExpress.XtraGrid.Views.Grid.GridView gvItem;
        private DevExpress.XtraGrid.Columns.GridColumn gc_bcontrol;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit2;
        private DevExpress.XtraGrid.Columns.GridColumn gc_cgrantname;
        private DevExpress.XtraGrid.Columns.GridColumn gc_cgrantid;
        private TALVITOR.Win.Forms.CLLabel lblGrantMemo;
    }
}
