namespace TALVITOR.Win.Sys
{
    partial class frmExecuteSQL
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.txtSQL = new TALVITOR.Win.Forms.CLMemoEdit();
            this.btnExcute = new TALVITOR.Win.Forms.CLButton();
            this.btnExit = new TALVITOR.Win.Forms.CLButton();
            this.btnImportSQL = new TALVITOR.Win.Forms.CLButton();
            ((System.ComponentModel.ISupportInitialize)(this.txtSQL.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // txtSQL
            // 
            this.txtSQL.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSQL.Location = new System.Drawing.Point(9, 8);
            this.txtSQL.Name = "txtSQL";
            this.txtSQL.Size = new System.Drawing.Size(524, 315);
            this.txtSQL.TabIndex = 0;
            // 
            // btnExcute
            // 
            this.btnExcute.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExcute.Location = new System.Drawing.Point(310, 328);
            this.btnExcute.Name = "btnExcute";
            this.btnExcute.Size = new System.Drawing.Size(103, 31);
            this.btnExcute.TabIndex = 1;
            this.btnExcute.Text = "开始执行(&E)";
            this.btnExcute.Click += new System.EventHandler(this.btnExcute_Click);
            // 
            // btnExit
            // 
            this.btnExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExit.Location = new System.Drawing.Point(419, 328);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(103, 31);
            this.btnExit.TabIndex = 2;
            this.btnExit.Text = "退出(&X)";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnImportSQL
            // 
            this.btnImportSQL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnImportSQL.Location = new System.Drawing.Point(12, 328);
            this.btnImportSQL.Name = "btnImportSQL";
            this.btnImportSQL.Size = new System.Drawing.Size(103, 31);
            this.btnImportSQL.TabIndex = 3;
            this.btnImportSQL.Text = "导入SQL文件";
            this.btnImportSQL.Click += new System.EventHandler(this.btnImportSQL_Click);
            // 
            // frmExecuteSQL
            // 
            this.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(540, 365);
            this.Controls.Add(this.btnImportSQL);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnExcute);
            this.Controls.Add(this.txtSQL);
            this.Name = "frmExecuteSQL";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "SQL语句执行器";
            ((System.ComponentModel.ISupportInitialize)(this.txtSQL.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private TALVITOR.Win.Forms.CLMemoEdit txtSQL;
        private TALVITOR.Win.Forms.CLButton btnExcute;
        private TALVITOR.Win.Forms.CLButton btnExit;
        private TALVITOR.Win.Forms.CLButton btnImportSQL;
    }
}
