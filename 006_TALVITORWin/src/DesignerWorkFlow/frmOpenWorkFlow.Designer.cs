namespace TALVITOR.Win.DesignerWorkFlow
{
    partial class frmOpenWorkFlow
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
            this.grid = new TALVITOR.Win.Forms.CLGrid();
            this.gvFlow = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcFlowName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcIndex = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcStop = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnEnter = new TALVITOR.Win.Forms.CLButton();
            this.btnCancel = new TALVITOR.Win.Forms.CLButton();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvFlow)).BeginInit();
            this.SuspendLayout();
            // 
            // grid
            // 
            this.grid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grid.Location = new System.Drawing.Point(8, 8);
            this.grid.MainView = this.gvFlow;
            this.grid.Name = "grid";
            this.grid.Size = new System.Drawing.Size(340, 300);
            this.grid.TabIndex = 0;
            this.grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvFlow});
            this.grid.DoubleClick += new System.EventHandler(this.grid_DoubleClick);
            // 
            // gvFlow
            // 
            this.gvFlow.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcFlowName,
            this.gcIndex,
            this.gcStop});
            this.gvFlow.GridControl = this.grid;
            this.gvFlow.Name = "gvFlow";
            this.gvFlow.OptionsBehavior.Editable = false;
            this.gvFlow.OptionsView.ShowGroupPanel = false;
            // 
            // gcFlowName
            // 
            this.gcFlowName.Caption = "流程名称";
            this.gcFlowName.FieldName = "cflowname";
            this.gcFlowName.Name = "gcFlowName";
            this.gcFlowName.Visible = true;
            this.gcFlowName.VisibleIndex = 0;
            this.gcFlowName.Width = 200;
            // 
            // gcIndex
            // 
            this.gcIndex.Caption = "顺序";
            this.gcIndex.FieldName = "iindex";
            this.gcIndex.Name = "gcIndex";
            this.gcIndex.Visible = true;
            this.gcIndex.VisibleIndex = 1;
            this.gcIndex.Width = 60;
            // 
            // gcStop
            // 
            this.gcStop.Caption = "停用";
            this.gcStop.FieldName = "bstopflag";
            this.gcStop.Name = "gcStop";
            this.gcStop.Visible = true;
            this.gcStop.VisibleIndex = 2;
            this.gcStop.Width = 50;
            // 
            // btnEnter
            // 
            this.btnEnter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEnter.Location = new System.Drawing.Point(356, 8);
            this.btnEnter.Name = "btnEnter";
            this.btnEnter.Size = new System.Drawing.Size(75, 25);
            this.btnEnter.TabIndex = 1;
            this.btnEnter.Text = "打开(&O)";
            this.btnEnter.Click += new System.EventHandler(this.btnEnter_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(356, 39);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "返回(&C)";
            // 
            // frmOpenWorkFlow
            // 
            this.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(440, 316);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnEnter);
            this.Controls.Add(this.grid);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmOpenWorkFlow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "打开流程";
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvFlow)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private TALVITOR.Win.Forms.CLGrid grid;
        private DevExpress.XtraGrid.Views.Grid.GridView gvFlow;
        private DevExpress.XtraGrid.Columns.GridColumn gcFlowName;
        private DevExpress.XtraGrid.Columns.GridColumn gcIndex;
        private DevExpress.XtraGrid.Columns.GridColumn gcStop;
        private TALVITOR.Win.Forms.CLButton btnEnter;
        private TALVITOR.Win.Forms.CLButton btnCancel;
    }
}
