namespace TALVITOR.Win.DesignerWorkFlow
{
    partial class frmSelectQueryForFlow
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
            this.components = new System.ComponentModel.Container();
            this.clGroupBox1 = new TALVITOR.Win.Forms.CLGroupBox();
            this.tlMenu = new TALVITOR.Win.Forms.CLTreeList();
            this.clGroupBox2 = new TALVITOR.Win.Forms.CLGroupBox();
            this.lstSelected = new TALVITOR.Win.Forms.CLListBox();
            this.btnInsert = new TALVITOR.Win.Forms.CLButton();
            this.btnRemove = new TALVITOR.Win.Forms.CLButton();
            this.btnEnter = new TALVITOR.Win.Forms.CLButton();
            this.btnCancel = new TALVITOR.Win.Forms.CLButton();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).BeginInit();
            this.clGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tlMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox2)).BeginInit();
            this.clGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lstSelected)).BeginInit();
            this.SuspendLayout();
            // 
            // clGroupBox1
            // 
            this.clGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.clGroupBox1.Controls.Add(this.tlMenu);
            this.clGroupBox1.Location = new System.Drawing.Point(6, 5);
            this.clGroupBox1.Name = "clGroupBox1";
            this.clGroupBox1.Size = new System.Drawing.Size(225, 305);
            this.clGroupBox1.TabIndex = 0;
            this.clGroupBox1.Text = "待选菜单";
            // 
            // tlMenu
            // 
            this.tlMenu.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlMenu.Location = new System.Drawing.Point(2, 23);
            this.tlMenu.Name = "tlMenu";
            this.tlMenu.OptionsBehavior.Editable = false;
            this.tlMenu.OptionsBehavior.ImmediateEditor = false;
            this.tlMenu.OptionsBehavior.MoveOnEdit = false;
            this.tlMenu.OptionsSelection.InvertSelection = true;
            this.tlMenu.OptionsView.ShowColumns = false;
            this.tlMenu.OptionsView.ShowVertLines = false;
            this.tlMenu.Size = new System.Drawing.Size(221, 280);
            this.tlMenu.TabIndex = 1;
            this.tlMenu.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.tlMenu_MouseDoubleClick);
            // 
            // clGroupBox2
            // 
            this.clGroupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.clGroupBox2.Controls.Add(this.lstSelected);
            this.clGroupBox2.Location = new System.Drawing.Point(278, 5);
            this.clGroupBox2.Name = "clGroupBox2";
            this.clGroupBox2.Size = new System.Drawing.Size(189, 305);
            this.clGroupBox2.TabIndex = 1;
            this.clGroupBox2.Text = "已选的列表";
            // 
            // lstSelected
            // 
            this.lstSelected.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstSelected.Location = new System.Drawing.Point(2, 23);
            this.lstSelected.Name = "lstSelected";
            this.lstSelected.Size = new System.Drawing.Size(185, 280);
            this.lstSelected.TabIndex = 0;
            this.lstSelected.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lstSelected_MouseDoubleClick);
            // 
            // btnInsert
            // 
            this.btnInsert.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnInsert.Location = new System.Drawing.Point(236, 112);
            this.btnInsert.Name = "btnInsert";
            this.btnInsert.Size = new System.Drawing.Size(37, 27);
            this.btnInsert.TabIndex = 2;
            this.btnInsert.Text = ">";
            this.btnInsert.Click += new System.EventHandler(this.btnInsert_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnRemove.Location = new System.Drawing.Point(236, 145);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(37, 27);
            this.btnRemove.TabIndex = 3;
            this.btnRemove.Text = "<";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnEnter
            // 
            this.btnEnter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEnter.Location = new System.Drawing.Point(476, 42);
            this.btnEnter.Name = "btnEnter";
            this.btnEnter.Size = new System.Drawing.Size(75, 27);
            this.btnEnter.TabIndex = 4;
            this.btnEnter.Text = "确定(&E)";
            this.btnEnter.Click += new System.EventHandler(this.btnEnter_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(476, 75);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 27);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "返回(&C)";
            // 
            // frmSelectQueryForFlow
            // 
            this.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(560, 315);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnEnter);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnInsert);
            this.Controls.Add(this.clGroupBox2);
            this.Controls.Add(this.clGroupBox1);
            this.Name = "frmSelectQueryForFlow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "报表选择";
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).EndInit();
            this.clGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tlMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox2)).EndInit();
            this.clGroupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lstSelected)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private TALVITOR.Win.Forms.CLGroupBox clGroupBox1;
        private TALVITOR.Win.Forms.CLTreeList tlMenu;
        private TALVITOR.Win.Forms.CLGroupBox clGroupBox2;
        private TALVITOR.Win.Forms.CLListBox lstSelected;
        private TALVITOR.Win.Forms.CLButton btnInsert;
        private TALVITOR.Win.Forms.CLButton btnRemove;
        private TALVITOR.Win.Forms.CLButton btnEnter;
        private TALVITOR.Win.Forms.CLButton btnCancel;
    }
}
