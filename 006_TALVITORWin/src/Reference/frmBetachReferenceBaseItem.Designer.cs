namespace TALVITOR.Win.Reference
{
    partial class frmBetachReferenceBaseItem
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
            this.clGroupBox1 = new TALVITOR.Win.Forms.CLGroupBox();
            this.btnSelect1 = new TALVITOR.Win.Forms.CLButton();
            this.btnRemove1 = new TALVITOR.Win.Forms.CLButton();
            this.gridItem1 = new TALVITOR.Win.Forms.CLGrid();
            this.gvItem1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcCode1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcName1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.clGroupBox2 = new TALVITOR.Win.Forms.CLGroupBox();
            this.btnSelect2 = new TALVITOR.Win.Forms.CLButton();
            this.btnRemove2 = new TALVITOR.Win.Forms.CLButton();
            this.gridItem2 = new TALVITOR.Win.Forms.CLGrid();
            this.gvItem2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcCode2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcName2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnEnter = new TALVITOR.Win.Forms.CLButton();
            this.btnCancel = new TALVITOR.Win.Forms.CLButton();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).BeginInit();
            this.clGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox2)).BeginInit();
            this.clGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvItem2)).BeginInit();
            this.SuspendLayout();
            // 
            // clGroupBox1
            // 
            this.clGroupBox1.Controls.Add(this.gridItem1);
            this.clGroupBox1.Controls.Add(this.btnRemove1);
            this.clGroupBox1.Controls.Add(this.btnSelect1);
            this.clGroupBox1.Location = new System.Drawing.Point(8, 8);
            this.clGroupBox1.Name = "clGroupBox1";
            this.clGroupBox1.Size = new System.Drawing.Size(270, 330);
            this.clGroupBox1.TabIndex = 0;
            // 
            // btnSelect1
            // 
            this.btnSelect1.Location = new System.Drawing.Point(8, 26);
            this.btnSelect1.Name = "btnSelect1";
            this.btnSelect1.Size = new System.Drawing.Size(70, 24);
            this.btnSelect1.TabIndex = 0;
            this.btnSelect1.Text = "选择...";
            this.btnSelect1.Click += new System.EventHandler(this.btnSelect1_Click);
            // 
            // btnRemove1
            // 
            this.btnRemove1.Location = new System.Drawing.Point(84, 26);
            this.btnRemove1.Name = "btnRemove1";
            this.btnRemove1.Size = new System.Drawing.Size(70, 24);
            this.btnRemove1.TabIndex = 1;
            this.btnRemove1.Text = "移除";
            this.btnRemove1.Click += new System.EventHandler(this.btnRemove1_Click);
            // 
            // gridItem1
            // 
            this.gridItem1.Location = new System.Drawing.Point(8, 56);
            this.gridItem1.MainView = this.gvItem1;
            this.gridItem1.Name = "gridItem1";
            this.gridItem1.Size = new System.Drawing.Size(254, 266);
            this.gridItem1.TabIndex = 2;
            this.gridItem1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvItem1});
            // 
            // gvItem1
            // 
            this.gvItem1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcCode1,
            this.gcName1});
            this.gvItem1.GridControl = this.gridItem1;
            this.gvItem1.Name = "gvItem1";
            this.gvItem1.OptionsBehavior.Editable = false;
            this.gvItem1.OptionsView.ShowGroupPanel = false;
            // 
            // gcCode1
            // 
            this.gcCode1.Caption = "编码";
            this.gcCode1.FieldName = "ccode";
            this.gcCode1.Name = "gcCode1";
            this.gcCode1.Visible = true;
            this.gcCode1.VisibleIndex = 0;
            this.gcCode1.Width = 90;
            // 
            // gcName1
            // 
            this.gcName1.Caption = "名称";
            this.gcName1.FieldName = "cname";
            this.gcName1.Name = "gcName1";
            this.gcName1.Visible = true;
            this.gcName1.VisibleIndex = 1;
            this.gcName1.Width = 140;
            // 
            // clGroupBox2
            // 
            this.clGroupBox2.Controls.Add(this.gridItem2);
            this.clGroupBox2.Controls.Add(this.btnRemove2);
            this.clGroupBox2.Controls.Add(this.btnSelect2);
            this.clGroupBox2.Location = new System.Drawing.Point(286, 8);
            this.clGroupBox2.Name = "clGroupBox2";
            this.clGroupBox2.Size = new System.Drawing.Size(270, 330);
            this.clGroupBox2.TabIndex = 1;
            // 
            // btnSelect2
            // 
            this.btnSelect2.Location = new System.Drawing.Point(8, 26);
            this.btnSelect2.Name = "btnSelect2";
            this.btnSelect2.Size = new System.Drawing.Size(70, 24);
            this.btnSelect2.TabIndex = 0;
            this.btnSelect2.Text = "选择...";
            this.btnSelect2.Click += new System.EventHandler(this.btnSelect2_Click);
            // 
            // btnRemove2
            // 
            this.btnRemove2.Location = new System.Drawing.Point(84, 26);
            this.btnRemove2.Name = "btnRemove2";
            this.btnRemove2.Size = new System.Drawing.Size(70, 24);
            this.btnRemove2.TabIndex = 1;
            this.btnRemove2.Text = "移除";
            this.btnRemove2.Click += new System.EventHandler(this.btnRemove2_Click);
            // 
            // gridItem2
            // 
            this.gridItem2.Location = new System.Drawing.Point(8, 56);
            this.gridItem2.MainView = this.gvItem2;
            this.gridItem2.Name = "gridItem2";
            this.gridItem2.Size = new System.Drawing.Size(254, 266);
            this.gridItem2.TabIndex = 2;
            this.gridItem2.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvItem2});
            // 
            // gvItem2
            // 
            this.gvItem2.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcCode2,
            this.gcName2});
            this.gvItem2.GridControl = this.gridItem2;
            this.gvItem2.Name = "gvItem2";
            this.gvItem2.OptionsBehavior.Editable = false;
            this.gvItem2.OptionsView.ShowGroupPanel = false;
            // 
            // gcCode2
            // 
            this.gcCode2.Caption = "编码";
            this.gcCode2.FieldName = "ccode";
            this.gcCode2.Name = "gcCode2";
            this.gcCode2.Visible = true;
            this.gcCode2.VisibleIndex = 0;
            this.gcCode2.Width = 90;
            // 
            // gcName2
            // 
            this.gcName2.Caption = "名称";
            this.gcName2.FieldName = "cname";
            this.gcName2.Name = "gcName2";
            this.gcName2.Visible = true;
            this.gcName2.VisibleIndex = 1;
            this.gcName2.Width = 140;
            // 
            // btnEnter
            // 
            this.btnEnter.Location = new System.Drawing.Point(570, 16);
            this.btnEnter.Name = "btnEnter";
            this.btnEnter.Size = new System.Drawing.Size(75, 25);
            this.btnEnter.TabIndex = 2;
            this.btnEnter.Text = "确定(&E)";
            this.btnEnter.Click += new System.EventHandler(this.btnEnter_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(570, 47);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "取消(&C)";
            // 
            // frmBetachReferenceBaseItem
            // 
            this.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(656, 346);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnEnter);
            this.Controls.Add(this.clGroupBox2);
            this.Controls.Add(this.clGroupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBetachReferenceBaseItem";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "批量增加";
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).EndInit();
            this.clGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox2)).EndInit();
            this.clGroupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvItem2)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private TALVITOR.Win.Forms.CLGroupBox clGroupBox1;
        private TALVITOR.Win.Forms.CLButton btnSelect1;
        private TALVITOR.Win.Forms.CLButton btnRemove1;
        private TALVITOR.Win.Forms.CLGrid gridItem1;
        private DevExpress.XtraGrid.Views.Grid.GridView gvItem1;
        private DevExpress.XtraGrid.Columns.GridColumn gcCode1;
        private DevExpress.XtraGrid.Columns.GridColumn gcName1;
        private TALVITOR.Win.Forms.CLGroupBox clGroupBox2;
        private TALVITOR.Win.Forms.CLButton btnSelect2;
        private TALVITOR.Win.Forms.CLButton btnRemove2;
        private TALVITOR.Win.Forms.CLGrid gridItem2;
        private DevExpress.XtraGrid.Views.Grid.GridView gvItem2;
        private DevExpress.XtraGrid.Columns.GridColumn gcCode2;
        private DevExpress.XtraGrid.Columns.GridColumn gcName2;
        private TALVITOR.Win.Forms.CLButton btnEnter;
        private TALVITOR.Win.Forms.CLButton btnCancel;
    }
}
