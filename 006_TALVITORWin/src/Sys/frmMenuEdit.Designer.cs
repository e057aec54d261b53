namespace TALVITOR.Win.Sys
{
    partial class frmMenuEdit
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
            this.clGroupBox1 = new TALVITOR.Win.Forms.CLGroupBox();
            this.cmenuname = new TALVITOR.Win.Forms.CLButtonEdit();
            this.iorder = new TALVITOR.Win.Forms.CLButtonEdit();
            this.cmenuid = new TALVITOR.Win.Forms.CLButtonEdit();
            this.btnEnter = new TALVITOR.Win.Forms.CLButton();
            this.btnCancel = new TALVITOR.Win.Forms.CLButton();
            this.bbegingroup = new TALVITOR.Win.Forms.CLCheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).BeginInit();
            this.clGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bbegingroup.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // clGroupBox1
            // 
            this.clGroupBox1.Controls.Add(this.bbegingroup);
            this.clGroupBox1.Controls.Add(this.cmenuname);
            this.clGroupBox1.Controls.Add(this.iorder);
            this.clGroupBox1.Controls.Add(this.cmenuid);
            this.clGroupBox1.Location = new System.Drawing.Point(12, 12);
            this.clGroupBox1.Name = "clGroupBox1";
            this.clGroupBox1.Size = new System.Drawing.Size(298, 134);
            this.clGroupBox1.TabIndex = 0;
            this.clGroupBox1.Text = "目录信息";
            // 
            // cmenuname
            // 
            this.cmenuname.BackColor = System.Drawing.Color.Transparent;
            this.cmenuname.Caption = "目录名称";
            this.cmenuname.EditValue = "";
            this.cmenuname.Location = new System.Drawing.Point(16, 94);
            this.cmenuname.Name = "cmenuname";
            this.cmenuname.SelectedItem = null;
            this.cmenuname.Size = new System.Drawing.Size(270, 20);
            this.cmenuname.TabIndex = 2;
            // 
            // iorder
            // 
            this.iorder.BackColor = System.Drawing.Color.Transparent;
            this.iorder.Caption = "显示顺序";
            this.iorder.EditValue = "";
            this.iorder.Location = new System.Drawing.Point(16, 68);
            this.iorder.Name = "iorder";
            this.iorder.SelectedItem = null;
            this.iorder.Size = new System.Drawing.Size(197, 20);
            this.iorder.TabIndex = 1;
            // 
            // cmenuid
            // 
            this.cmenuid.BackColor = System.Drawing.Color.Transparent;
            this.cmenuid.Caption = "目录编码";
            this.cmenuid.EditValue = "";
            this.cmenuid.Location = new System.Drawing.Point(16, 42);
            this.cmenuid.Name = "cmenuid";
            this.cmenuid.SelectedItem = null;
            this.cmenuid.Size = new System.Drawing.Size(197, 20);
            this.cmenuid.TabIndex = 0;
            // 
            // btnEnter
            // 
            this.btnEnter.Location = new System.Drawing.Point(325, 27);
            this.btnEnter.Name = "btnEnter";
            this.btnEnter.Size = new System.Drawing.Size(75, 23);
            this.btnEnter.TabIndex = 1;
            this.btnEnter.Text = "确认(&E)";
            this.btnEnter.Click += new System.EventHandler(this.btnEnter_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(325, 65);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "取消(&C)";
            // 
            // bbegingroup
            // 
            this.bbegingroup.Location = new System.Drawing.Point(219, 43);
            this.bbegingroup.Name = "bbegingroup";
            this.bbegingroup.Properties.Caption = "分组";
            this.bbegingroup.Size = new System.Drawing.Size(53, 19);
            this.bbegingroup.TabIndex = 53;
            this.bbegingroup.Visible = false;
            // 
            // frmMenuEdit
            // 
            this.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(412, 163);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnEnter);
            this.Controls.Add(this.clGroupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMenuEdit";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "目录";
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).EndInit();
            this.clGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bbegingroup.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private TALVITOR.Win.Forms.CLGroupBox clGroupBox1;
        private TALVITOR.Win.Forms.CLButtonEdit cmenuname;
        private TALVITOR.Win.Forms.CLButtonEdit iorder;
        private TALVITOR.Win.Forms.CLButtonEdit cmenuid;
        private TALVITOR.Win.Forms.CLButton btnEnter;
        private TALVITOR.Win.Forms.CLButton btnCancel;
        private TALVITOR.Win.Forms.CLCheckBox bbegingroup;
    }
}
