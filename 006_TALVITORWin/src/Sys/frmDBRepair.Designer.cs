namespace TALVITOR.Win.Sys
{
    partial class frmDBRepair
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.btnEnter = new TALVITOR.Win.Forms.CLButton();
            this.clLabel1 = new TALVITOR.Win.Forms.CLLabel();
            this.clLabel2 = new TALVITOR.Win.Forms.CLLabel();
            this.btnCancel = new TALVITOR.Win.Forms.CLButton();
            this.SuspendLayout();
            // 
            // btnEnter
            // 
            this.btnEnter.Location = new System.Drawing.Point(52, 88);
            this.btnEnter.Name = "btnEnter";
            this.btnEnter.Size = new System.Drawing.Size(107, 33);
            this.btnEnter.TabIndex = 0;
            this.btnEnter.Text = "开始修复(&B)";
            this.btnEnter.Click += new System.EventHandler(this.btnEnter_Click);
            // 
            // clLabel1
            // 
            this.clLabel1.Appearance.Image = global::TALVITOR.Win.Properties.Resources.question;
            this.clLabel1.Appearance.Options.UseImage = true;
            this.clLabel1.Appearance.Options.UseTextOptions = true;
            this.clLabel1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.clLabel1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.clLabel1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.clLabel1.Location = new System.Drawing.Point(31, 12);
            this.clLabel1.Name = "clLabel1";
            this.clLabel1.Size = new System.Drawing.Size(52, 58);
            this.clLabel1.TabIndex = 1;
            this.clLabel1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // clLabel2
            // 
            this.clLabel2.Appearance.Options.UseTextOptions = true;
            this.clLabel2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.clLabel2.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.clLabel2.Location = new System.Drawing.Point(103, 33);
            this.clLabel2.Name = "clLabel2";
            this.clLabel2.Size = new System.Drawing.Size(132, 14);
            this.clLabel2.TabIndex = 2;
            this.clLabel2.Text = "确定要修复账套数据吗？";
            this.clLabel2.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(185, 88);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(107, 33);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "退出(X)";
            // 
            // frmDBRepair
            // 
            this.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(360, 133);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.clLabel2);
            this.Controls.Add(this.clLabel1);
            this.Controls.Add(this.btnEnter);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDBRepair";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "账套数据修复";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private TALVITOR.Win.Forms.CLButton btnEnter;
        private TALVITOR.Win.Forms.CLLabel clLabel1;
        private TALVITOR.Win.Forms.CLLabel clLabel2;
        private TALVITOR.Win.Forms.CLButton btnCancel;
    }
}
