namespace TALVITOR.Win.Query
{
    partial class frmQueryFilter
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
            this.queryFilterApply1 = new TALVITOR.Win.Query.QueryFilterApply();
            this.clPanel1 = new TALVITOR.Win.Forms.CLPanel();
            this.btnDesigner = new TALVITOR.Win.Forms.CLButton();
            this.btnEnter = new TALVITOR.Win.Forms.CLButton();
            this.btnCancel = new TALVITOR.Win.Forms.CLButton();
            ((System.ComponentModel.ISupportInitialize)(this.clPanel1)).BeginInit();
            this.clPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // queryFilterApply1
            // 
            this.queryFilterApply1.Appearance.Font = new System.Drawing.Font("宋体", 9F);
            this.queryFilterApply1.Appearance.Options.UseFont = true;
            this.queryFilterApply1.AutoScroll = true;
            this.queryFilterApply1.AutoFitSize = true;
            this.queryFilterApply1.dalQuery = null;
            this.queryFilterApply1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.queryFilterApply1.FilterItemCaptionMinWidth = 70;
            this.queryFilterApply1.FilterItemWidth = 200;
            this.queryFilterApply1.Location = new System.Drawing.Point(0, 0);
            this.queryFilterApply1.Name = "queryFilterApply1";
            this.queryFilterApply1.Size = new System.Drawing.Size(560, 200);
            this.queryFilterApply1.TabIndex = 0;
            // 
            // clPanel1
            // 
            this.clPanel1.Controls.Add(this.btnDesigner);
            this.clPanel1.Controls.Add(this.btnEnter);
            this.clPanel1.Controls.Add(this.btnCancel);
            this.clPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.clPanel1.Location = new System.Drawing.Point(0, 200);
            this.clPanel1.Name = "clPanel1";
            this.clPanel1.Size = new System.Drawing.Size(560, 40);
            this.clPanel1.TabIndex = 1;
            // 
            // btnDesigner
            // 
            this.btnDesigner.Location = new System.Drawing.Point(10, 8);
            this.btnDesigner.Name = "btnDesigner";
            this.btnDesigner.Size = new System.Drawing.Size(90, 25);
            this.btnDesigner.TabIndex = 2;
            this.btnDesigner.Text = "设计账表(&D)";
            this.btnDesigner.Click += new System.EventHandler(this.btnDesigner_Click);
            // 
            // btnEnter
            // 
            this.btnEnter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEnter.Location = new System.Drawing.Point(388, 8);
            this.btnEnter.Name = "btnEnter";
            this.btnEnter.Size = new System.Drawing.Size(75, 25);
            this.btnEnter.TabIndex = 0;
            this.btnEnter.Text = "确定(&E)";
            this.btnEnter.Click += new System.EventHandler(this.btnEnter_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(473, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "取消(&C)";
            // 
            // frmQueryFilter
            // 
            this.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(560, 240);
            this.Controls.Add(this.queryFilterApply1);
            this.Controls.Add(this.clPanel1);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmQueryFilter";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "过滤";
            this.Load += new System.EventHandler(this.frmQueryFilter_Load);
            this.Shown += new System.EventHandler(this.frmQueryFilter_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.clPanel1)).EndInit();
            this.clPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// 条件容器，调用者经它读写条件值和打印条件
        /// </summary>
        public TALVITOR.Win.Query.QueryFilterApply queryFilterApply1;
        private TALVITOR.Win.Forms.CLPanel clPanel1;
        private TALVITOR.Win.Forms.CLButton btnDesigner;
        private TALVITOR.Win.Forms.CLButton btnEnter;
        private TALVITOR.Win.Forms.CLButton btnCancel;
    }
}
