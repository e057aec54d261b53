/*
 * Edits decimal-place counts and number format strings for several kinds of figures, such as
 * quantity, price and amount. Each value is stored in an application settings store under group
 * "AA", keyed by its control's Name. The constructor loads every value. Changing a count rebuilds
 * the format string of its paired text box. Confirming writes all values in one transaction and
 * closes the dialog with OK. An up-down named "iXxxScale" is paired with the text box named
 * "sXxxFormat".
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TALVITOR.Entity;
using TALVITOR.Utility;
using TALVITOR.DAL;
using TALVITOR.DAL.Sys;

namespace TALVITOR.Win.Sys
{
    /// <summary>
    /// 系统数据精度设置窗体
    /// </summary>
    public class frmDataScale : TALVITOR.Win.Forms.CLForm
    {
        /// <summary>
        /// Settings data-access object, created in the constructor and used by both LoadSale and
        /// SaveSale.
        /// </summary>
        AppSetting _dalAppSetting;

        private System.ComponentModel.IContainer components = null;
        private TALVITOR.Win.Forms.CLGroupBox clGroupBox1;
        private TALVITOR.Win.Forms.CLButton btnCancel;
        private TALVITOR.Win.Forms.CLButton btnEnter;
        private TALVITOR.Win.Forms.CLTextBox sWeightFormat;
        private TALVITOR.Win.Forms.CLNumericUpDown iWeightScale;
        private TALVITOR.Win.Forms.CLLabel label10;
        private TALVITOR.Win.Forms.CLTextBox sUnitRateFormat;
        private TALVITOR.Win.Forms.CLTextBox sQuantityFormat;
        private TALVITOR.Win.Forms.CLTextBox sSumFormat;
        private TALVITOR.Win.Forms.CLTextBox sInvoicePriceFormat;
        private TALVITOR.Win.Forms.CLTextBox sPriceFormat;
        private TALVITOR.Win.Forms.CLTextBox sNumFormat;
        private TALVITOR.Win.Forms.CLNumericUpDown iTaxRateScale;
        private TALVITOR.Win.Forms.CLNumericUpDown iUnitRateScale;
        private TALVITOR.Win.Forms.CLNumericUpDown iQuantityScale;
        private TALVITOR.Win.Forms.CLNumericUpDown iSumScale;
        private TALVITOR.Win.Forms.CLNumericUpDown iInvoicePriceScale;
        private TALVITOR.Win.Forms.CLNumericUpDown iPriceScale;
        private TALVITOR.Win.Forms.CLLabel label9;
        private TALVITOR.Win.Forms.CLLabel label8;
        private TALVITOR.Win.Forms.CLNumericUpDown iNumScale;
        private TALVITOR.Win.Forms.CLLabel label7;
        private TALVITOR.Win.Forms.CLLabel label6;
        private TALVITOR.Win.Forms.CLLabel label5;
        private TALVITOR.Win.Forms.CLLabel label4;
        private TALVITOR.Win.Forms.CLLabel label3;
        private TALVITOR.Win.Forms.CLLabel label2;
        private TALVITOR.Win.Forms.CLLabel label1;
        private TALVITOR.Win.Forms.CLTextBox sTaxRateFormat;

        /// <summary>
        /// 构造方法
        /// </summary>
        public frmDataScale()
        {
            InitializeComponent();
            // If creating the store or loading fails, the error is shown and the form still opens
            // with its designer defaults.
            try
            {
                _dalAppSetting = new AppSetting();
                LoadSale();
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }

        /// <summary>
        /// 加载精度参数到窗体
        /// </summary>
        private void LoadSale()
        {
            // Only text boxes and up-downs inside clGroupBox1 are read, and labels are skipped.
            // Because the control Name is the setting key, renaming a control changes which
            // setting it reads and writes.
            foreach (Control ctl in clGroupBox1.Controls)
            {
                if (ctl is TALVITOR.Win.Forms.CLTextBox)
                {
                    ctl.Text = _dalAppSetting.GetValue("AA", ctl.Name);
                }
                else if (ctl is TALVITOR.Win.Forms.CLNumericUpDown)
                {
                    (ctl as TALVITOR.Win.Forms.CLNumericUpDown).Value = TypeConvert.ToDecimal(_dalAppSetting.GetValue("AA", ctl.Name));
                }
            }
        }

        /// <summary>
        /// 保存精度参数
        /// </summary>
        private void SaveSale()
        {
            //开始事务
            _dalAppSetting.BeginTran();
            // All writes share one transaction. On any failure it is rolled back and the exception
            // is rethrown, so btnEnter_Click reports it and the dialog stays open.
            try
            {
                //保存系统设置参数            
                foreach (Control ctl in clGroupBox1.Controls)
                {
                    if (ctl is TALVITOR.Win.Forms.CLTextBox)
                    {
                        _dalAppSetting.SetValue("AA", ctl.Name, ctl.Text);
                    }
                    else if (ctl is TALVITOR.Win.Forms.CLNumericUpDown)
                    {
                        _dalAppSetting.SetValue("AA", ctl.Name, (ctl as TALVITOR.Win.Forms.CLNumericUpDown).Value.ToString());
                    }
                }
                //提交事务
                _dalAppSetting.CommitTran();
            }
            catch
            {
                //回滚事务
                _dalAppSetting.RollbackTran();
                throw;
            }
        }
        /// <summary>
        /// Derives the paired text box from the up-down's name, for example "iPriceScale" becomes
        /// "iPriceFormat", then "PriceFormat", then "sPriceFormat". Returns null when no control
        /// has that name.
        /// </summary>
        public TALVITOR.Win.Forms.CLTextBox GetTextBox(TALVITOR.Win.Forms.CLNumericUpDown updown)
        {
            string point = updown.Name;    
            point = point.Replace("Scale", "Format");
            Control contrl = clGroupBox1.Controls["s" + point.Substring(1)];
            if (contrl == null) { return null; }
            return contrl as TALVITOR.Win.Forms.CLTextBox;
        }

        private void Scale_ValueChanged(object sender, EventArgs e)
        {
            // While the form is hidden, as during LoadSale in the constructor, loaded counts do
            // not overwrite the loaded format strings.
            if (!this.Visible)
                return;
            TALVITOR.Win.Forms.CLTextBox txt = GetTextBox(sender as TALVITOR.Win.Forms.CLNumericUpDown);
            if (txt == null)
                return;
            int maxCount=TypeConvert.ToInt((sender as TALVITOR.Win.Forms.CLNumericUpDown).Value);
            // Zero decimal places clears the format string.
            if (maxCount == 0)
            {
                txt.Text = string.Empty;
                return;
            }
            // Price, invoice price and sum always keep two fixed decimals: 4 gives "0.00##" and 1
            // gives "0.0". Other fields use only optional digits, so 3 gives "0.###". The designer
            // caps every up-down at 6, so 2 + maxCount stays within the 8-character templates.
            if (txt.Name == "sPriceFormat" || txt.Name == "sInvoicePriceFormat" || txt.Name == "sSumFormat")
            {
                txt.Text = "0.00####".Substring(0, 2 + maxCount);
            }
            else
            {
                txt.Text = "0.######".Substring(0, 2 + maxCount);
            }
        }

        /// <summary>
        /// Closes with OK only after SaveSale succeeds. Otherwise it shows the error and leaves the
        /// form open.
        /// </summary>
        private void btnEnter_Click(object sender, EventArgs e)
        {
            try
            {
                SaveSale();
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message,"保存");
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: every up-down allows 0 to 6 and is wired to Scale_ValueChanged.
        /// btnCancel closes with Cancel and does not save.
        /// </summary>
        private void InitializeComponent()
        {
            this.clGroupBox1 = new TALVITOR.Win.Forms.CLGroupBox();
            this.sWeightFormat = new TALVITOR.Win.Forms.CLTextBox();
            this.iWeightScale = new TALVITOR.Win.Forms.CLNumericUpDown();
            this.label10 = new TALVITOR.Win.Forms.CLLabel();
            this.sTaxRateFormat = new TALVITOR.Win.Forms.CLTextBox();
            this.sUnitRateFormat = new TALVITOR.Win.Forms.CLTextBox();
            this.sQuantityFormat = new TALVITOR.Win.Forms.CLTextBox();
            this.sSumFormat = new TALVITOR.Win.Forms.CLTextBox();
            this.sInvoicePriceFormat = new TALVITOR.Win.Forms.CLTextBox();
            this.sPriceFormat = new TALVITOR.Win.Forms.CLTextBox();
            this.sNumFormat = new TALVITOR.Win.Forms.CLTextBox();
            this.iTaxRateScale = new TALVITOR.Win.Forms.CLNumericUpDown();
            this.iUnitRateScale = new TALVITOR.Win.Forms.CLNumericUpDown();
            this.iQuantityScale = new TALVITOR.Win.Forms.CLNumericUpDown();
            this.iSumScale = new TALVITOR.Win.Forms.CLNumericUpDown();
            this.iInvoicePriceScale = new TALVITOR.Win.Forms.CLNumericUpDown();
            this.iPriceScale = new TALVITOR.Win.Forms.CLNumericUpDown();
            this.label9 = new TALVITOR.Win.Forms.CLLabel();
            this.label8 = new TALVITOR.Win.Forms.CLLabel();
            this.iNumScale = new TALVITOR.Win.Forms.CLNumericUpDown();
            this.label7 = new TALVITOR.Win.Forms.CLLabel();
            this.label6 = new TALVITOR.Win.Forms.CLLabel();
            this.label5 = new TALVITOR.Win.Forms.CLLabel();
            this.label4 = new TALVITOR.Win.Forms.CLLabel();
            this.label3 = new TALVITOR.Win.Forms.CLLabel();
            this.label2 = new TALVITOR.Win.Forms.CLLabel();
            this.label1 = new TALVITOR.Win.Forms.CLLabel();
            this.btnCancel = new TALVITOR.Win.Forms.CLButton();
            this.btnEnter = new TALVITOR.Win.Forms.CLButton();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).BeginInit();
            this.clGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sWeightFormat.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.iWeightScale.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sTaxRateFormat.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sUnitRateFormat.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sQuantityFormat.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sSumFormat.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sInvoicePriceFormat.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sPriceFormat.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sNumFormat.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.iTaxRateScale.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.iUnitRateScale.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.iQuantityScale.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.iSumScale.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.iInvoicePriceScale.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.iPriceScale.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.iNumScale.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // clGroupBox1
            // 
            this.clGroupBox1.Controls.Add(this.sWeightFormat);
            this.clGroupBox1.Controls.Add(this.iWeightScale);
            this.clGroupBox1.Controls.Add(this.label10);
            this.clGroupBox1.Controls.Add(this.sTaxRateFormat);
            this.clGroupBox1.Controls.Add(this.sUnitRateFormat);
            this.clGroupBox1.Controls.Add(this.sQuantityFormat);
            this.clGroupBox1.Controls.Add(this.sSumFormat);
            this.clGroupBox1.Controls.Add(this.sInvoicePriceFormat);
            this.clGroupBox1.Controls.Add(this.sPriceFormat);
            this.clGroupBox1.Controls.Add(this.sNumFormat);
            this.clGroupBox1.Controls.Add(this.iTaxRateScale);
            this.clGroupBox1.Controls.Add(this.iUnitRateScale);
            this.clGroupBox1.Controls.Add(this.iQuantityScale);
            this.clGroupBox1.Controls.Add(this.iSumScale);
            this.clGroupBox1.Controls.Add(this.iInvoicePriceScale);
            this.clGroupBox1.Controls.Add(this.iPriceScale);
            this.clGroupBox1.Controls.Add(this.label9);
            this.clGroupBox1.Controls.Add(this.label8);
            this.clGroupBox1.Controls.Add(this.iNumScale);
            this.clGroupBox1.Controls.Add(this.label7);
            this.clGroupBox1.Controls.Add(this.label6);
            this.clGroupBox1.Controls.Add(this.label5);
            this.clGroupBox1.Controls.Add(this.label4);
            this.clGroupBox1.Controls.Add(this.label3);
            this.clGroupBox1.Controls.Add(this.label2);
            this.clGroupBox1.Controls.Add(this.label1);
            this.clGroupBox1.Location = new System.Drawing.Point(10, 10);
            this.clGroupBox1.Name = "clGroupBox1";
            this.clGroupBox1.Size = new System.Drawing.Size(273, 252);
            this.clGroupBox1.TabIndex = 0;
            this.clGroupBox1.Text = "精度列表";
            // 
            // sWeightFormat
            // 
            this.sWeightFormat.Location = new System.Drawing.Point(169, 207);
            this.sWeightFormat.Name = "sWeightFormat";
            this.sWeightFormat.Size = new System.Drawing.Size(87, 21);
            this.sWeightFormat.TabIndex = 15;
            // 
            // iWeightScale
            // 
            this.iWeightScale.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.iWeightScale.Location = new System.Drawing.Point(92, 207);
            this.iWeightScale.Name = "iWeightScale";
            this.iWeightScale.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.iWeightScale.Properties.Mask.EditMask = "0";
            this.iWeightScale.Properties.MaxValue = new decimal(new int[] { 6, 0, 0, 0 });
            this.iWeightScale.Size = new System.Drawing.Size(71, 21);
            this.iWeightScale.TabIndex = 14;
            this.iWeightScale.ValueChanged += new System.EventHandler(this.Scale_ValueChanged);
            // 
            // label10
            // 
            this.label10.Appearance.Options.UseTextOptions = true;
            this.label10.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.label10.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.label10.Location = new System.Drawing.Point(25, 208);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(60, 14);
            this.label10.TabIndex = 49;
            this.label10.Text = "重量小数位";
            this.label10.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // sTaxRateFormat
            // 
            this.sTaxRateFormat.Location = new System.Drawing.Point(169, 183);
            this.sTaxRateFormat.Name = "sTaxRateFormat";
            this.sTaxRateFormat.Size = new System.Drawing.Size(87, 21);
            this.sTaxRateFormat.TabIndex = 13;
            // 
            // sUnitRateFormat
            // 
            this.sUnitRateFormat.Location = new System.Drawing.Point(169, 160);
            this.sUnitRateFormat.Name = "sUnitRateFormat";
            this.sUnitRateFormat.Size = new System.Drawing.Size(87, 21);
            this.sUnitRateFormat.TabIndex = 11;
            // 
            // sQuantityFormat
            // 
            this.sQuantityFormat.Location = new System.Drawing.Point(169, 137);
            this.sQuantityFormat.Name = "sQuantityFormat";
            this.sQuantityFormat.Size = new System.Drawing.Size(87, 21);
            this.sQuantityFormat.TabIndex = 9;
            // 
            // sSumFormat
            // 
            this.sSumFormat.Location = new System.Drawing.Point(169, 114);
            this.sSumFormat.Name = "sSumFormat";
            this.sSumFormat.Size = new System.Drawing.Size(87, 21);
            this.sSumFormat.TabIndex = 7;
            // 
            // sInvoicePriceFormat
            // 
            this.sInvoicePriceFormat.Location = new System.Drawing.Point(169, 91);
            this.sInvoicePriceFormat.Name = "sInvoicePriceFormat";
            this.sInvoicePriceFormat.Size = new System.Drawing.Size(87, 21);
            this.sInvoicePriceFormat.TabIndex = 5;
            // 
            // sPriceFormat
            // 
            this.sPriceFormat.Location = new System.Drawing.Point(169, 68);
            this.sPriceFormat.Name = "sPriceFormat";
            this.sPriceFormat.Size = new System.Drawing.Size(87, 21);
            this.sPriceFormat.TabIndex = 3;
            // 
            // sNumFormat
            // 
            this.sNumFormat.Location = new System.Drawing.Point(169, 45);
            this.sNumFormat.Name = "sNumFormat";
            this.sNumFormat.Size = new System.Drawing.Size(87, 21);
            this.sNumFormat.TabIndex = 1;
            // 
            // iTaxRateScale
            // 
            this.iTaxRateScale.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.iTaxRateScale.Location = new System.Drawing.Point(92, 183);
            this.iTaxRateScale.Name = "iTaxRateScale";
            this.iTaxRateScale.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.iTaxRateScale.Properties.Mask.EditMask = "0";
            this.iTaxRateScale.Properties.MaxValue = new decimal(new int[] { 6, 0, 0, 0 });
            this.iTaxRateScale.Size = new System.Drawing.Size(71, 21);
            this.iTaxRateScale.TabIndex = 12;
            this.iTaxRateScale.ValueChanged += new System.EventHandler(this.Scale_ValueChanged);
            // 
            // iUnitRateScale
            // 
            this.iUnitRateScale.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.iUnitRateScale.Location = new System.Drawing.Point(92, 160);
            this.iUnitRateScale.Name = "iUnitRateScale";
            this.iUnitRateScale.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.iUnitRateScale.Properties.Mask.EditMask = "0";
            this.iUnitRateScale.Properties.MaxValue = new decimal(new int[] { 6, 0, 0, 0 });
            this.iUnitRateScale.Size = new System.Drawing.Size(71, 21);
            this.iUnitRateScale.TabIndex = 10;
            this.iUnitRateScale.ValueChanged += new System.EventHandler(this.Scale_ValueChanged);
            // 
            // iQuantityScale
            // 
            this.iQuantityScale.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.iQuantityScale.Location = new System.Drawing.Point(92, 137);
            this.iQuantityScale.Name = "iQuantityScale";
            this.iQuantityScale.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.iQuantityScale.Properties.Mask.EditMask = "0";
            this.iQuantityScale.Properties.MaxValue = new decimal(new int[] { 6, 0, 0, 0 });
            this.iQuantityScale.Size = new System.Drawing.Size(71, 21);
            this.iQuantityScale.TabIndex = 8;
            this.iQuantityScale.ValueChanged += new System.EventHandler(this.Scale_ValueChanged);
            // 
            // iSumScale
            // 
            this.iSumScale.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.iSumScale.Location = new System.Drawing.Point(92, 114);
            this.iSumScale.Name = "iSumScale";
            this.iSumScale.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.iSumScale.Properties.Mask.EditMask = "0";
            this.iSumScale.Properties.MaxValue = new decimal(new int[] { 6, 0, 0, 0 });
            this.iSumScale.Size = new System.Drawing.Size(71, 21);
            this.iSumScale.TabIndex = 6;
            this.iSumScale.ValueChanged += new System.EventHandler(this.Scale_ValueChanged);
            // 
            // iInvoicePriceScale
            // 
            this.iInvoicePriceScale.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.iInvoicePriceScale.Location = new System.Drawing.Point(92, 91);
            this.iInvoicePriceScale.Name = "iInvoicePriceScale";
            this.iInvoicePriceScale.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.iInvoicePriceScale.Properties.Mask.EditMask = "0";
            this.iInvoicePriceScale.Properties.MaxValue = new decimal(new int[] { 6, 0, 0, 0 });
            this.iInvoicePriceScale.Size = new System.Drawing.Size(71, 21);
            this.iInvoicePriceScale.TabIndex = 4;
            this.iInvoicePriceScale.ValueChanged += new System.EventHandler(this.Scale_ValueChanged);
            // 
            // iPriceScale
            // 
            this.iPriceScale.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.iPriceScale.Location = new System.Drawing.Point(92, 68);
            this.iPriceScale.Name = "iPriceScale";
            this.iPriceScale.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.iPriceScale.Properties.Mask.EditMask = "0";
            this.iPriceScale.Properties.MaxValue = new decimal(new int[] { 6, 0, 0, 0 });
            this.iPriceScale.Size = new System.Drawing.Size(71, 21);
            this.iPriceScale.TabIndex = 2;
            this.iPriceScale.ValueChanged += new System.EventHandler(this.Scale_ValueChanged);
            // 
            // label9
            // 
            this.label9.Appearance.Options.UseTextOptions = true;
            this.label9.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.label9.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.label9.Location = new System.Drawing.Point(112, 26);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(24, 14);
            this.label9.TabIndex = 35;
            this.label9.Text = "位数";
            this.label9.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // label8
            // 
            this.label8.Appearance.Options.UseTextOptions = true;
            this.label8.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.label8.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.label8.Location = new System.Drawing.Point(193, 26);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(24, 14);
            this.label8.TabIndex = 34;
            this.label8.Text = "格式";
            this.label8.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // iNumScale
            // 
            this.iNumScale.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.iNumScale.Location = new System.Drawing.Point(92, 45);
            this.iNumScale.Name = "iNumScale";
            this.iNumScale.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.iNumScale.Properties.Mask.EditMask = "0";
            this.iNumScale.Properties.MaxValue = new decimal(new int[] { 6, 0, 0, 0 });
            this.iNumScale.Size = new System.Drawing.Size(71, 21);
            this.iNumScale.TabIndex = 0;
            this.iNumScale.ValueChanged += new System.EventHandler(this.Scale_ValueChanged);
            // 
            // label7
            // 
            this.label7.Appearance.Options.UseTextOptions = true;
            this.label7.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.label7.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.label7.Location = new System.Drawing.Point(25, 185);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(60, 14);
            this.label7.TabIndex = 32;
            this.label7.Text = "税率小数位";
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // label6
            // 
            this.label6.Appearance.Options.UseTextOptions = true;
            this.label6.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.label6.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.label6.Location = new System.Drawing.Point(15, 162);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(72, 14);
            this.label6.TabIndex = 31;
            this.label6.Text = "转换率小数位";
            this.label6.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // label5
            // 
            this.label5.Appearance.Options.UseTextOptions = true;
            this.label5.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.label5.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.label5.Location = new System.Drawing.Point(25, 139);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(60, 14);
            this.label5.TabIndex = 30;
            this.label5.Text = "件数小数位";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // label4
            // 
            this.label4.Appearance.Options.UseTextOptions = true;
            this.label4.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.label4.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.label4.Location = new System.Drawing.Point(25, 116);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(60, 14);
            this.label4.TabIndex = 29;
            this.label4.Text = "金额小数位";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // label3
            // 
            this.label3.Appearance.Options.UseTextOptions = true;
            this.label3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.label3.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.label3.Location = new System.Drawing.Point(4, 93);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(84, 14);
            this.label3.TabIndex = 28;
            this.label3.Text = "开票单价小数位";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // label2
            // 
            this.label2.Appearance.Options.UseTextOptions = true;
            this.label2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.label2.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.label2.Location = new System.Drawing.Point(25, 69);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(60, 14);
            this.label2.TabIndex = 27;
            this.label2.Text = "单价小数位";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // label1
            // 
            this.label1.Appearance.Options.UseTextOptions = true;
            this.label1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.label1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.label1.Location = new System.Drawing.Point(25, 46);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 14);
            this.label1.TabIndex = 26;
            this.label1.Text = "数量小数位";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(293, 73);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(79, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "取消(&C)";
            // 
            // btnEnter
            // 
            this.btnEnter.Location = new System.Drawing.Point(293, 36);
            this.btnEnter.Name = "btnEnter";
            this.btnEnter.Size = new System.Drawing.Size(79, 23);
            this.btnEnter.TabIndex = 1;
            this.btnEnter.Text = "确认(&E)";
            this.btnEnter.Click += new System.EventHandler(this.btnEnter_Click);
            // 
            // frmDataScale
            // 
            this.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(382, 274);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnEnter);
            this.Controls.Add(this.clGroupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDataScale";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "系统数据精度设置";
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).EndInit();
            this.clGroupBox1.ResumeLayout(false);
            this.clGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sWeightFormat.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.iWeightScale.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sTaxRateFormat.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sUnitRateFormat.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sQuantityFormat.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sSumFormat.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sInvoicePriceFormat.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sPriceFormat.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sNumFormat.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.iTaxRateScale.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.iUnitRateScale.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.iQuantityScale.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.iSumScale.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.iInvoicePriceScale.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.iPriceScale.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.iNumScale.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
