namespace TALVITOR.Win.FTP
{
    partial class frmFtpUploadByTaskQueue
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
            this.gvTask = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcRemote = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLocal = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnClose = new TALVITOR.Win.Forms.CLButton();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.lblMessage = new TALVITOR.Win.Forms.CLLabel();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvTask)).BeginInit();
            this.SuspendLayout();
            // 
            // grid
            // 
            this.grid.Location = new System.Drawing.Point(8, 8);
            this.grid.MainView = this.gvTask;
            this.grid.Name = "grid";
            this.grid.Size = new System.Drawing.Size(480, 240);
            this.grid.TabIndex = 0;
            this.grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvTask});
            // 
            // gvTask
            // 
            this.gvTask.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcRemote,
            this.gcLocal,
            this.gcStatus});
            this.gvTask.GridControl = this.grid;
            this.gvTask.IndicatorWidth = 30;
            this.gvTask.Name = "gvTask";
            this.gvTask.OptionsBehavior.Editable = false;
            this.gvTask.OptionsView.EnableAppearanceEvenRow = true;
            this.gvTask.OptionsView.ShowGroupPanel = false;
            this.gvTask.RowHeight = 23;
            // 
            // gcRemote
            // 
            this.gcRemote.Caption = "远程目录";
            this.gcRemote.FieldName = "cremotedirectory";
            this.gcRemote.Name = "gcRemote";
            this.gcRemote.Visible = true;
            this.gcRemote.VisibleIndex = 0;
            this.gcRemote.Width = 130;
            // 
            // gcLocal
            // 
            this.gcLocal.Caption = "本地文件";
            this.gcLocal.FieldName = "clocalfilename";
            this.gcLocal.Name = "gcLocal";
            this.gcLocal.Visible = true;
            this.gcLocal.VisibleIndex = 1;
            this.gcLocal.Width = 230;
            // 
            // gcStatus
            // 
            this.gcStatus.Caption = "状态";
            this.gcStatus.FieldName = "cstatus";
            this.gcStatus.Name = "gcStatus";
            this.gcStatus.Visible = true;
            this.gcStatus.VisibleIndex = 2;
            this.gcStatus.Width = 100;
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(404, 278);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(84, 25);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "关闭(&C)";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(8, 256);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(480, 18);
            this.progressBar1.TabIndex = 2;
            // 
            // lblMessage
            // 
            this.lblMessage.Location = new System.Drawing.Point(8, 284);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(380, 14);
            this.lblMessage.TabIndex = 3;
            this.lblMessage.Text = "正在上传未完成的文件，请稍候...";
            // 
            // frmFtpUploadByTaskQueue
            // 
            this.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(496, 312);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.grid);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFtpUploadByTaskQueue";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FTP上传";
            this.Shown += new System.EventHandler(this.frmFtpUploadByTaskQueue_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmFtpUploadByTaskQueue_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvTask)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private TALVITOR.Win.Forms.CLGrid grid;
        private DevExpress.XtraGrid.Views.Grid.GridView gvTask;
        private DevExpress.XtraGrid.Columns.GridColumn gcRemote;
        private DevExpress.XtraGrid.Columns.GridColumn gcLocal;
        private DevExpress.XtraGrid.Columns.GridColumn gcStatus;
        private TALVITOR.Win.Forms.CLButton btnClose;
        private System.Windows.Forms.ProgressBar progressBar1;
        private TALVITOR.Win.Forms.CLLabel lblMessage;
    }
}
