/*
 * A modal entry dialog: a CLSoftKeyboard types into a CLButtonEdit whose DataType the caller sets,
 * and the confirm button closes the dialog with OK. For any type except String, the text is
 * converted to a decimal in InputValue, while InputString always returns the raw text. KeyPreview
 * lets frmInputNumber_KeyUp see keys before the controls do.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TALVITOR.Entity;
using TALVITOR.Win.Forms;
using TALVITOR.Utility;
using System.ComponentModel;
using DevExpress.XtraEditors;


namespace TALVITOR.Win.POSControls
{
    public class frmInputNumber : TALVITOR.Win.Forms.CLForm
    {
        #region 表单设计器生成的代码
        private System.ComponentModel.IContainer components;

        private TALVITOR.Win.Forms.CLButtonEdit txtInputNumer;
        private CLSoftKeyboard key;
        private TALVITOR.Win.Forms.CLGroupBox clGroupBox1;
        private TALVITOR.Win.Forms.CLButton btnEnter;
        private TALVITOR.Win.Forms.CLButton btnCancel;


        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            this.txtInputNumer = new TALVITOR.Win.Forms.CLButtonEdit();
            this.key = new TALVITOR.Win.POSControls.CLSoftKeyboard();
            this.clGroupBox1 = new TALVITOR.Win.Forms.CLGroupBox();
            this.btnEnter = new TALVITOR.Win.Forms.CLButton();
            this.btnCancel = new TALVITOR.Win.Forms.CLButton();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).BeginInit();
            this.clGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtInputNumer
            // 
            this.txtInputNumer.BackColor = System.Drawing.Color.Transparent;
            this.txtInputNumer.Caption = "";
            this.txtInputNumer.EditValue = "";
            this.txtInputNumer.Font = new System.Drawing.Font("宋体", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtInputNumer.Location = new System.Drawing.Point(13, 28);
            this.txtInputNumer.Name = "txtInputNumer";
            this.txtInputNumer.Size = new System.Drawing.Size(289, 34);
            this.txtInputNumer.TabIndex = 0;
            this.txtInputNumer.TextFont = new System.Drawing.Font("宋体", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            // 
            // key
            // 
            this.key.CurText = this.txtInputNumer;
            this.key.HasClearAll = true;
            this.key.HasReturn = true;
            this.key.HasSelectAll = true;
            this.key.Location = new System.Drawing.Point(12, 69);
            this.key.Margin = new System.Windows.Forms.Padding(0);
            this.key.Name = "key";
            this.key.Size = new System.Drawing.Size(295, 232);
            this.key.SoftKeyboardType = TALVITOR.Win.POSControls.SoftKeyboardType.Normal;
            this.key.TabIndex = 1;
            // 
            // clGroupBox1
            // 
            this.clGroupBox1.Controls.Add(this.txtInputNumer);
            this.clGroupBox1.Controls.Add(this.key);
            this.clGroupBox1.Location = new System.Drawing.Point(8, 8);
            this.clGroupBox1.Name = "clGroupBox1";
            this.clGroupBox1.Size = new System.Drawing.Size(315, 306);
            this.clGroupBox1.TabIndex = 0;
            this.clGroupBox1.Text = "请输入";
            // 
            // btnEnter
            // 
            this.btnEnter.Location = new System.Drawing.Point(336, 35);
            this.btnEnter.Name = "btnEnter";
            this.btnEnter.Size = new System.Drawing.Size(94, 42);
            this.btnEnter.TabIndex = 1;
            this.btnEnter.Text = "确定(&E)";
            this.btnEnter.Click += new System.EventHandler(this.btnEnter_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(336, 90);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(94, 42);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "取消(&C)";
            // 
            // frmInputNumber
            // 
            this.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AcceptButton = this.btnEnter;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(442, 318);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnEnter);
            this.Controls.Add(this.clGroupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmInputNumber";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "frmInputNumber";
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmInputNumber_KeyUp);
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).EndInit();
            this.clGroupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        public frmInputNumber(string title, DataTypeEnum dataType)
            :this(title, dataType, string.Empty)
        {
        }

        public frmInputNumber(string title, DataTypeEnum dataType, string defalutValue)
        {
            InitializeComponent();
            this.Text = title;
            this.txtInputNumer.DataType = dataType;
            this.key.CurText = this.txtInputNumer;
            this.txtInputNumer.Text = defalutValue;
        }
      

        private void btnEnter_Click(object sender, EventArgs e)
        {
            // For String entry InputValue keeps its default of 0, so callers must read InputString
            // instead.
            if (this.txtInputNumer.DataType != DataTypeEnum.String)
                this.inputValue = TypeConvert.ToDecimal(this.txtInputNumer.Text);
            this.DialogResult = DialogResult.OK;
        }
        decimal inputValue;
        public decimal InputValue
        {
            get { return this.inputValue; }
        }

        public string InputString
        {
            get { return this.txtInputNumer.Text; }
        }
        
        private void frmInputNumber_KeyUp(object sender, KeyEventArgs e)
        {
            // Escape or Page Up closes the dialog, which a modal form reports as Cancel; Page Down
            // presses the confirm button only if it is enabled.
            if (e.KeyCode == Keys.Escape || e.KeyCode == Keys.Prior)
            {
                this.Close();
            }
            else if (e.KeyCode == Keys.Next)
            {
                if (this.btnEnter.Enabled)
                    this.btnEnter.PerformClick();
            }
        }
    }
}
