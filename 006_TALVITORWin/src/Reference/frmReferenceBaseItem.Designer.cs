namespace TALVITOR.Win.Reference
{
    partial class frmReferenceBaseItem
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.clPanel1 = new TALVITOR.Win.Forms.CLPanel();
            this.btnEdit = new TALVITOR.Win.Forms.CLButton();
            this.chkShowStop = new TALVITOR.Win.Forms.CLCheckBox();
            this.btnFind = new TALVITOR.Win.Forms.CLButton();
            this.txtFind = new TALVITOR.Win.Forms.CLTextBox();
            this.clLabel1 = new TALVITOR.Win.Forms.CLLabel();
            this.clPanel2 = new TALVITOR.Win.Forms.CLPanel();
            this.lblCount = new TALVITOR.Win.Forms.CLLabel();
            this.btnCancel = new TALVITOR.Win.Forms.CLButton();
            this.btnEnter = new TALVITOR.Win.Forms.CLButton();
            this.tlParent = new TALVITOR.Win.Forms.CLTreeList();
            this.splitterControl1 = new DevExpress.XtraEditors.SplitterControl();
            this.grid = new TALVITOR.Win.Forms.CLGrid();
            this.gvData = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.clPanel1)).BeginInit();
            this.clPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowStop.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFind.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clPanel2)).BeginInit();
            this.clPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tlParent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvData)).BeginInit();
            this.SuspendLayout();
            // 
            // clPanel1
            // 
            this.clPanel1.Controls.Add(this.btnEdit);
            this.clPanel1.Controls.Add(this.chkShowStop);
            this.clPanel1.Controls.Add(this.btnFind);
            this.clPanel1.Controls.Add(this.txtFind);
            this.clPanel1.Controls.Add(this.clLabel1);
            this.clPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.clPanel1.Location = new System.Drawing.Point(0, 0);
            this.clPanel1.Name = "clPanel1";
            this.clPanel1.Size = new System.Drawing.Size(624, 38);
            this.clPanel1.TabIndex = 0;
            // 
            // clLabel1
            // 
            this.clLabel1.Location = new System.Drawing.Point(10, 12);
            this.clLabel1.Name = "clLabel1";
            this.clLabel1.Size = new System.Drawing.Size(36, 14);
            this.clLabel1.TabIndex = 0;
            this.clLabel1.Text = "查找";
            // 
            // txtFind
            // 
            this.txtFind.Location = new System.Drawing.Point(48, 9);
            this.txtFind.Name = "txtFind";
            this.txtFind.Size = new System.Drawing.Size(200, 20);
            this.txtFind.TabIndex = 1;
            this.txtFind.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtFind_KeyDown);
            // 
            // btnFind
            // 
            this.btnFind.Location = new System.Drawing.Point(254, 7);
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new System.Drawing.Size(70, 24);
            this.btnFind.TabIndex = 2;
            this.btnFind.Text = "查找(&F)";
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            // 
            // chkShowStop
            // 
            this.chkShowStop.Location = new System.Drawing.Point(332, 9);
            this.chkShowStop.Name = "chkShowStop";
            this.chkShowStop.Properties.Caption = "显示停用";
            this.chkShowStop.Size = new System.Drawing.Size(80, 19);
            this.chkShowStop.TabIndex = 3;
            this.chkShowStop.CheckedChanged += new System.EventHandler(this.chkShowStop_CheckedChanged);
            // 
            // btnEdit
            // 
            this.btnEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEdit.Location = new System.Drawing.Point(532, 7);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(80, 24);
            this.btnEdit.TabIndex = 4;
            this.btnEdit.Text = "编辑档案";
            this.btnEdit.Visible = false;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // clPanel2
            // 
            this.clPanel2.Controls.Add(this.lblCount);
            this.clPanel2.Controls.Add(this.btnCancel);
            this.clPanel2.Controls.Add(this.btnEnter);
            this.clPanel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.clPanel2.Location = new System.Drawing.Point(0, 376);
            this.clPanel2.Name = "clPanel2";
            this.clPanel2.Size = new System.Drawing.Size(624, 40);
            this.clPanel2.TabIndex = 3;
            // 
            // lblCount
            // 
            this.lblCount.Location = new System.Drawing.Point(10, 14);
            this.lblCount.Name = "lblCount";
            this.lblCount.Size = new System.Drawing.Size(120, 14);
            this.lblCount.TabIndex = 0;
            // 
            // btnEnter
            // 
            this.btnEnter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEnter.Location = new System.Drawing.Point(452, 8);
            this.btnEnter.Name = "btnEnter";
            this.btnEnter.Size = new System.Drawing.Size(75, 25);
            this.btnEnter.TabIndex = 1;
            this.btnEnter.Text = "确定(&E)";
            this.btnEnter.Click += new System.EventHandler(this.btnEnter_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(537, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "取消(&C)";
            // 
            // tlParent
            // 
            this.tlParent.Dock = System.Windows.Forms.DockStyle.Left;
            this.tlParent.Location = new System.Drawing.Point(0, 38);
            this.tlParent.Name = "tlParent";
            this.tlParent.OptionsBehavior.Editable = false;
            this.tlParent.OptionsView.ShowColumns = false;
            this.tlParent.OptionsView.ShowVertLines = false;
            this.tlParent.Size = new System.Drawing.Size(170, 338);
            this.tlParent.TabIndex = 1;
            this.tlParent.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.tlParent_FocusedNodeChanged);
            // 
            // splitterControl1
            // 
            this.splitterControl1.Location = new System.Drawing.Point(170, 38);
            this.splitterControl1.Name = "splitterControl1";
            this.splitterControl1.Size = new System.Drawing.Size(5, 338);
            this.splitterControl1.TabIndex = 4;
            this.splitterControl1.TabStop = false;
            // 
            // grid
            // 
            this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid.Location = new System.Drawing.Point(175, 38);
            this.grid.MainView = this.gvData;
            this.grid.Name = "grid";
            this.grid.Size = new System.Drawing.Size(449, 338);
            this.grid.TabIndex = 2;
            this.grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvData});
            this.grid.DoubleClick += new System.EventHandler(this.grid_DoubleClick);
            this.grid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grid_KeyDown);
            // 
            // gvData
            // 
            this.gvData.GridControl = this.grid;
            this.gvData.IndicatorWidth = 30;
            this.gvData.Name = "gvData";
            this.gvData.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gvData.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gvData.OptionsBehavior.Editable = false;
            this.gvData.OptionsView.EnableAppearanceEvenRow = true;
            this.gvData.OptionsView.ShowGroupPanel = false;
            this.gvData.RowHeight = 23;
            // 
            // frmReferenceBaseItem
            // 
            this.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(624, 416);
            this.Controls.Add(this.grid);
            this.Controls.Add(this.splitterControl1);
            this.Controls.Add(this.tlParent);
            this.Controls.Add(this.clPanel2);
            this.Controls.Add(this.clPanel1);
            this.MinimizeBox = false;
            this.Name = "frmReferenceBaseItem";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "档案参照";
            this.Shown += new System.EventHandler(this.frmReferenceBaseItem_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.clPanel1)).EndInit();
            this.clPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkShowStop.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFind.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clPanel2)).EndInit();
            this.clPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tlParent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvData)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private TALVITOR.Win.Forms.CLPanel clPanel1;
        private TALVITOR.Win.Forms.CLLabel clLabel1;
        private TALVITOR.Win.Forms.CLTextBox txtFind;
        private TALVITOR.Win.Forms.CLButton btnFind;
        private TALVITOR.Win.Forms.CLCheckBox chkShowStop;
        private TALVITOR.Win.Forms.CLButton btnEdit;
        private TALVITOR.Win.Forms.CLPanel clPanel2;
        private TALVITOR.Win.Forms.CLLabel lblCount;
        private TALVITOR.Win.Forms.CLButton btnEnter;
        private TALVITOR.Win.Forms.CLButton btnCancel;
        private TALVITOR.Win.Forms.CLTreeList tlParent;
        private DevExpress.XtraEditors.SplitterControl splitterControl1;
        private TALVITOR.Win.Forms.CLGrid grid;
        private DevExpress.XtraGrid.Views.Grid.GridView gvData;
    }
}
