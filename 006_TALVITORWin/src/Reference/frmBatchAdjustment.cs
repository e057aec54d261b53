/*
 * Modal dialog that collects batch price-adjustment parameters: a target and a base price item
 * from caller-supplied lists, a rate, an amount and, depending on the price type, a date or time
 * range. Only btnEnter_Click sets DialogResult.OK, and only after its checks pass. The caller then
 * reads the public properties, each of which reads the controls' current text when accessed.
 */
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TALVITOR.Win.Forms;
using TALVITOR.Utility;

namespace TALVITOR.Win.Reference
{
    public class frmBatchAdjustment : CLForm
    {
        /// <summary>
        /// A priceType of 1 shows the date editors and 2 shows the time editors. A value above 2
        /// keeps the second tab with all four editors hidden. A value of 0 or below removes that
        /// tab, and btnEnter_Click uses the removal to decide whether both combo selections are
        /// required.
        /// </summary>
        public frmBatchAdjustment(List<string> lstBaseItem, List<string> lstTargetItem, int priceType)
        {
            InitializeComponent();           
            // Items keep list order, so the SelectIndex properties are positions in lstBaseItem
            // and lstTargetItem, with -1 meaning nothing chosen.
            this.cmbBasePrice.Items.AddRange(lstBaseItem.ToArray());
            this.cmbTargetPrice.Items.AddRange(lstTargetItem.ToArray());
            _priceType = priceType;
            if (priceType > 0)
            {
                this.dstartdate.Visible = this.denddate.Visible = (priceType == 1);
                this.dstarttime.Visible = this.dendtime.Visible = (priceType == 2);
            }
            else
                this.clTabControl1.TabPages.Remove(this.xtraTabPage2);
        }

        public int TargetItemSelectIndex
        {
            get { return this.cmbTargetPrice.SelectedIndex; }
        }

        public int BaseItemSelectIndex
        {
            get { return this.cmbBasePrice.SelectedIndex; }
        }

        public string TargetItemSelectText
        {
            get { return this.cmbTargetPrice.Text; }
        }

        public string BaseItemSelectText
        {
            get { return this.cmbBasePrice.Text; }
        }

        /// <summary>
        /// The form does not apply the rate; label3 shows the intended formula, e.g. base 10, rate
        /// 20, amount 1.5 gives 10*1.2+1.5 = 13.5.
        /// </summary>
        public decimal AdjustRate
        {
            get { return TypeConvert.ToDecimal(this.dRate.Text); }
        }

        public decimal AdjustPrice
        {
            get { return TypeConvert.ToDecimal(this.dSum.Text); }
        }

        public string StartDate
        {
            get { return this.dstartdate.Text; }
        }

        public string EndDate
        {
            get { return this.denddate.Text; }
        }

        /// <summary>
        /// When both times are still "00:00:00", StartTime and EndTime both return empty to mean no
        /// time range. If either end differs, both return their text as shown, so 00:00:00 to
        /// 18:00:00 returns "00:00:00" here.
        /// </summary>
        public string StartTime
        {
            get {
                if (this.dstarttime.Text == "00:00:00" && this.dendtime.Text == "00:00:00")
                    return string.Empty;
                
                return this.dstarttime.Text; 
            }
        }
        
        public string EndTime
        {
            get { 
                if(this.dstarttime.Text == "00:00:00" && this.dendtime.Text == "00:00:00")
                    return string.Empty;
                
                return this.dendtime.Text; 
            }
        }

        #region 前台代码

        private void InitializeComponent()
        {
            this.clTabControl1 = new TALVITOR.Win.Forms.CLTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.label3 = new System.Windows.Forms.Label();
            this.dSum = new TALVITOR.Win.Forms.CLButtonEdit();
            this.dRate = new TALVITOR.Win.Forms.CLButtonEdit();
            this.cmbBasePrice = new TALVITOR.Win.Forms.CLButtonEdit();
            this.cmbTargetPrice = new TALVITOR.Win.Forms.CLButtonEdit();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.dendtime = new TALVITOR.Win.Forms.CLButtonEdit();
            this.dstarttime = new TALVITOR.Win.Forms.CLButtonEdit();
            this.denddate = new TALVITOR.Win.Forms.CLButtonEdit();
            this.dstartdate = new TALVITOR.Win.Forms.CLButtonEdit();
            this.btnCancel = new TALVITOR.Win.Forms.CLButton();
            this.btnEnter = new TALVITOR.Win.Forms.CLButton();
            ((System.ComponentModel.ISupportInitialize)(this.clTabControl1)).BeginInit();
            this.clTabControl1.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            this.xtraTabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // clTabControl1
            // 
            this.clTabControl1.Location = new System.Drawing.Point(7, 6);
            this.clTabControl1.Name = "clTabControl1";
            this.clTabControl1.SelectedTabPage = this.xtraTabPage1;
            this.clTabControl1.Size = new System.Drawing.Size(412, 129);
            this.clTabControl1.TabIndex = 0;
            this.clTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2});
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.label3);
            this.xtraTabPage1.Controls.Add(this.dSum);
            this.xtraTabPage1.Controls.Add(this.dRate);
            this.xtraTabPage1.Controls.Add(this.cmbBasePrice);
            this.xtraTabPage1.Controls.Add(this.cmbTargetPrice);
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Size = new System.Drawing.Size(405, 99);
            this.xtraTabPage1.Text = "单价调整";
            // 
            // label3
            // 
            this.label3.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.label3.Location = new System.Drawing.Point(16, 74);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(312, 19);
            this.label3.TabIndex = 3;
            this.label3.Text = "调整价格 = 调整基准*(1+调整率%) + 调整额";
            // 
            // dSum
            // 
            this.dSum.BackColor = System.Drawing.Color.Transparent;
            this.dSum.Caption = "调整额";
            this.dSum.DataType = TALVITOR.Entity.DataTypeEnum.Numeric;
            this.dSum.EditValue = "";
            this.dSum.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.dSum.Location = new System.Drawing.Point(219, 47);
            this.dSum.Name = "dSum";
            this.dSum.Size = new System.Drawing.Size(170, 20);
            this.dSum.TabIndex = 3;
            // 
            // dRate
            // 
            this.dRate.BackColor = System.Drawing.Color.Transparent;
            this.dRate.Caption = "调整率(%)";
            this.dRate.DataType = TALVITOR.Entity.DataTypeEnum.Double;
            this.dRate.EditValue = "";
            this.dRate.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.dRate.Location = new System.Drawing.Point(12, 47);
            this.dRate.Name = "dRate";
            this.dRate.Size = new System.Drawing.Size(180, 20);
            this.dRate.TabIndex = 2;
            // 
            // cmbBasePrice
            // 
            this.cmbBasePrice.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ComboBoxEdit;
            this.cmbBasePrice.BackColor = System.Drawing.Color.Transparent;
            this.cmbBasePrice.Caption = "调整基准";
            this.cmbBasePrice.Location = new System.Drawing.Point(208, 19);
            this.cmbBasePrice.Name = "cmbBasePrice";
            this.cmbBasePrice.Size = new System.Drawing.Size(181, 20);
            this.cmbBasePrice.TabIndex = 1;
            this.cmbBasePrice.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // cmbTargetPrice
            // 
            this.cmbTargetPrice.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.ComboBoxEdit;
            this.cmbTargetPrice.BackColor = System.Drawing.Color.Transparent;
            this.cmbTargetPrice.Caption = "调整对象";
            this.cmbTargetPrice.Location = new System.Drawing.Point(18, 19);
            this.cmbTargetPrice.Name = "cmbTargetPrice";
            this.cmbTargetPrice.Size = new System.Drawing.Size(174, 20);
            this.cmbTargetPrice.TabIndex = 0;
            this.cmbTargetPrice.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Controls.Add(this.dendtime);
            this.xtraTabPage2.Controls.Add(this.dstarttime);
            this.xtraTabPage2.Controls.Add(this.denddate);
            this.xtraTabPage2.Controls.Add(this.dstartdate);
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new System.Drawing.Size(405, 99);
            this.xtraTabPage2.Text = "促销期段调整";
            // 
            // dendtime
            // 
            this.dendtime.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.TimeEdit;
            this.dendtime.BackColor = System.Drawing.Color.Transparent;
            this.dendtime.Caption = "结束时间";
            this.dendtime.EditValue = new System.DateTime(2010, 9, 11, 0, 0, 0, 0);
            this.dendtime.Location = new System.Drawing.Point(202, 26);
            this.dendtime.Name = "dendtime";
            this.dendtime.Size = new System.Drawing.Size(181, 20);
            this.dendtime.TabIndex = 5;
            this.dendtime.Text = "00:00:00";
            // 
            // dstarttime
            // 
            this.dstarttime.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.TimeEdit;
            this.dstarttime.BackColor = System.Drawing.Color.Transparent;
            this.dstarttime.Caption = "开始时间";
            this.dstarttime.EditValue = new System.DateTime(2010, 9, 11, 0, 0, 0, 0);
            this.dstarttime.Location = new System.Drawing.Point(13, 26);
            this.dstarttime.Name = "dstarttime";
            this.dstarttime.Size = new System.Drawing.Size(173, 20);
            this.dstarttime.TabIndex = 4;
            this.dstarttime.Text = "00:00:00";
            // 
            // denddate
            // 
            this.denddate.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.DateEdit;
            this.denddate.BackColor = System.Drawing.Color.Transparent;
            this.denddate.Caption = "结束日期";
            this.denddate.EditValue = "2010-09-11";
            this.denddate.Location = new System.Drawing.Point(202, 26);
            this.denddate.Name = "denddate";
            this.denddate.Size = new System.Drawing.Size(181, 20);
            this.denddate.TabIndex = 3;
            this.denddate.Text = "2010-09-11";
            // 
            // dstartdate
            // 
            this.dstartdate.AsTextEditType = TALVITOR.Win.Forms.TextEditTypeEnum.DateEdit;
            this.dstartdate.BackColor = System.Drawing.Color.Transparent;
            this.dstartdate.Caption = "开始日期";
            this.dstartdate.EditValue = "2010-09-11";
            this.dstartdate.Location = new System.Drawing.Point(13, 26);
            this.dstartdate.Name = "dstartdate";
            this.dstartdate.Size = new System.Drawing.Size(173, 20);
            this.dstartdate.TabIndex = 2;
            this.dstartdate.Text = "2010-09-11";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(213, 141);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(91, 27);
            this.btnCancel.TabIndex = 15;
            this.btnCancel.Text = "取消(&C)";
            // 
            // btnEnter
            // 
            this.btnEnter.Location = new System.Drawing.Point(104, 141);
            this.btnEnter.Name = "btnEnter";
            this.btnEnter.Size = new System.Drawing.Size(91, 27);
            this.btnEnter.TabIndex = 14;
            this.btnEnter.Text = "确定(&E)";
            this.btnEnter.Click += new System.EventHandler(this.btnEnter_Click);
            // 
            // frmBatchAdjustment
            // 
            this.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(422, 177);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnEnter);
            this.Controls.Add(this.clTabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBatchAdjustment";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "批量调整";
            ((System.ComponentModel.ISupportInitialize)(this.clTabControl1)).EndInit();
            this.clTabControl1.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            this.xtraTabPage2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Validates before closing. A failed check shows a message and returns, and btnEnter has
        /// no DialogResult of its own, so the dialog stays open.
        /// </summary>
        private void btnEnter_Click(object sender, EventArgs e)
        {
            bool haveParam = true;
            // Parameters count as missing only when rate and amount both convert to 0 and the
            // period fields are also empty. With priceType above 2, a zero rate and amount are
            // still accepted.
            if (TypeConvert.ToDecimal(this.dSum.Text) == 0 && TypeConvert.ToDecimal(this.dRate.Text) == 0)
            {
                if (_priceType > 0)
                {
                    if (_priceType == 1)
                    {
                        if (this.dstartdate.Text.Length == 0 && this.denddate.Text.Length == 0)
                            haveParam = false;
                    }
                    else if (_priceType == 2)
                    {
                        if (this.dstarttime.Text.Length == 0 && this.dendtime.Text.Length == 0)
                            haveParam = false;
                    }
                }
                else
                {
                    // With no rate, no amount and no period, adjusting a price from itself changes
                    // nothing, so an identical target and base count as no parameter.
                    haveParam = this.cmbTargetPrice.Text != this.cmbBasePrice.Text;
                }
            }
            // The second tab is missing only when priceType was 0 or below, and only then are both
            // selections required. These checks run before the no-parameter message.
            if (!clTabControl1.TabPages.Contains(xtraTabPage2))
            {
                if (cmbTargetPrice.SelectedIndex == -1)
                {
                    MsgBox.ShowErrorMessage("请选择要调整的对象！", this.Text);
                    cmbTargetPrice.Focus();
                    return;
                }
                if (this.cmbBasePrice.SelectedIndex == -1)
                {
                    MsgBox.ShowErrorMessage("请选择调整基准！", this.Text);
                    cmbBasePrice.Focus();
                    return;
                }
            }
            if (!haveParam)
            {
                MsgBox.ShowErrorMessage("你没有填写任何要调整的参数！", this.Text);
                return;
            }
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private TALVITOR.Win.Forms.CLTabControl clTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private System.Windows.Forms.Label label3;
        private TALVITOR.Win.Forms.CLButtonEdit dSum;
        private TALVITOR.Win.Forms.CLButtonEdit dRate;
        private TALVITOR.Win.Forms.CLButtonEdit cmbBasePrice;
        private TALVITOR.Win.Forms.CLButtonEdit cmbTargetPrice;
        private TALVITOR.Win.Forms.CLButtonEdit denddate;
        private TALVITOR.Win.Forms.CLButtonEdit dstartdate;
        private TALVITOR.Win.Forms.CLButton btnCancel;
        private TALVITOR.Win.Forms.CLButton btnEnter;
        private TALVITOR.Win.Forms.CLButtonEdit dendtime;
        private TALVITOR.Win.Forms.CLButtonEdit dstarttime;
        /// <summary>
        /// Copy of the constructor's priceType, read by btnEnter_Click to choose which period
        /// fields to test.
        /// </summary>
        private int _priceType;
    }
}
