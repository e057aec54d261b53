/*
 * Lets the user name an image file and pick a resource class for it in a modal dialog. The
 * constructor pre-fills the image name from the file path and fills the class list from the
 * `ImageResource` object the caller supplies. The confirm button checks the name against that same
 * object before closing with OK. The caller then reads `ClassName` and `ImageName`.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

using TALVITOR.Utility;
using TALVITOR.DAL.Sys;
using TALVITOR.Win.Forms;

namespace TALVITOR.Win.Designer
{
    /// <summary>
    /// Image resource property
    /// </summary>
    public class frmImageResourceProperty : CLForm
    {
        /// <summary>
        /// Data-access object passed in by the caller; the constructor uses it to load the class
        /// list, and `btnEnter_Click` uses it to check for duplicate names.
        /// </summary>
        private ImageResource _dalImage = null;

        private IContainer components = null;
        private CLGroupBox clGroupBox1;
        private CLComboBox cmbClass;
        private CLLabel clLabel1;
        private CLButton btnCancel;
        private CLButton btnEnter;
        private CLTextBox txtImageName;
        private CLLabel clLabel2;
        private CLTextBox txtFileName;
        private CLLabel clLabel3;

        public frmImageResourceProperty(ImageResource dalImage, string imageFileName, string defaultClassName)
        {
            InitializeComponent();

            try
            {
                _dalImage = dalImage;
                this.txtFileName.Text = imageFileName;

                // The name is the text between the last backslash and the last dot; for example,
                // "C:\img\logo.png" gives slashIndex 6 and dot 11, so nameLength is 5 and
                // Substring(7, 4) is "logo".
                int slashIndex = imageFileName.LastIndexOf('\\');
                int nameLength;
                // A path with no backslash, or one only at index 0, leaves the name blank; a path
                // with no dot after the backslash makes nameLength zero or negative and also
                // leaves it blank.
                if (slashIndex > 0)
                {
                    nameLength = imageFileName.LastIndexOf('.') - slashIndex;
                    if (nameLength > 0)
                    {
                        this.txtImageName.Text = imageFileName.Substring(slashIndex + 1, nameLength - 1);
                    }
                }

                // Column 0 of each row is taken as the class name, and the default is preselected
                // only on an exact match.
                DataTable classTable = _dalImage.LoadImageClass();
                foreach (DataRow row in classTable.Rows)
                {
                    this.cmbClass.Properties.Items.Add(row[0].ToString());
                    if (defaultClassName.Length > 0 && defaultClassName == row[0].ToString())
                    {
                        this.cmbClass.Text = row[0].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure here only shows the message, so the dialog still opens with whatever
                // fields were filled before the error.
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }

        /// <summary>
        /// class name of imageresource
        /// </summary>
        public string ClassName
        {
            get { return this.cmbClass.Text; }
        }

        /// <summary>
        /// image name
        /// </summary>
        public string ImageName
        {
            get { return this.txtImageName.Text; }
        }


        /// <summary>
        /// The dialog closes with OK only when the name is non-empty and `ExistImageName` reports
        /// it unused; every other path returns and leaves the dialog open for correction.
        /// </summary>
        private void btnEnter_Click(object sender, EventArgs e)
        {
            if (this.txtImageName.Text.Length == 0)
            {
                MsgBox.ShowErrorMessage("请填写图片名称！", "图片");
                return;
            }

            try
            {
                //check if exist the name
                if (_dalImage.ExistImageName(this.txtImageName.Text))
                {
                    MsgBox.ShowErrorMessage("已经存在的图片名称，请更改！", "图片");
                    return;
                }
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
                return;
            }

            this.DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.clGroupBox1 = new CLGroupBox();
            this.cmbClass = new CLComboBox();
            this.clLabel1 = new CLLabel();
            this.btnCancel = new CLButton();
            this.btnEnter = new CLButton();
            this.clLabel2 = new CLLabel();
            this.txtImageName = new CLTextBox();
            this.txtFileName = new CLTextBox();
            this.clLabel3 = new CLLabel();
            ((ISupportInitialize)(this.clGroupBox1)).BeginInit();
            this.clGroupBox1.SuspendLayout();
            ((ISupportInitialize)(this.cmbClass.Properties)).BeginInit();
            ((ISupportInitialize)(this.txtImageName.Properties)).BeginInit();
            ((ISupportInitialize)(this.txtFileName.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // clGroupBox1
            // 
            this.clGroupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.clGroupBox1.Controls.Add(this.txtFileName);
            this.clGroupBox1.Controls.Add(this.clLabel3);
            this.clGroupBox1.Controls.Add(this.txtImageName);
            this.clGroupBox1.Controls.Add(this.clLabel2);
            this.clGroupBox1.Controls.Add(this.cmbClass);
            this.clGroupBox1.Controls.Add(this.clLabel1);
            this.clGroupBox1.Location = new Point(10, 8);
            this.clGroupBox1.Name = "clGroupBox1";
            this.clGroupBox1.Size = new Size(405, 126);
            this.clGroupBox1.TabIndex = 1;
            this.clGroupBox1.Text = "属性";
            // 
            // cmbClass
            // 
            this.cmbClass.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cmbClass.Location = new Point(70, 32);
            this.cmbClass.Name = "cmbClass";
            this.cmbClass.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo)});
            this.cmbClass.Size = new Size(157, 21);
            this.cmbClass.TabIndex = 2;
            // 
            // clLabel1
            // 
            this.clLabel1.Location = new Point(9, 35);
            this.clLabel1.Name = "clLabel1";
            this.clLabel1.Size = new Size(48, 14);
            this.clLabel1.TabIndex = 2;
            this.clLabel1.Text = "资源分类";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(221, 142);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 30);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "取消(&C)";
            // 
            // btnEnter
            // 
            this.btnEnter.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnEnter.Location = new Point(119, 142);
            this.btnEnter.Name = "btnEnter";
            this.btnEnter.Size = new Size(75, 30);
            this.btnEnter.TabIndex = 2;
            this.btnEnter.Text = "确认(&E)";
            this.btnEnter.Click += new EventHandler(this.btnEnter_Click);
            // 
            // clLabel2
            // 
            this.clLabel2.Location = new Point(9, 66);
            this.clLabel2.Name = "clLabel2";
            this.clLabel2.Size = new Size(48, 14);
            this.clLabel2.TabIndex = 3;
            this.clLabel2.Text = "图片名称";
            // 
            // txtImageName
            // 
            this.txtImageName.Location = new Point(70, 63);
            this.txtImageName.Name = "txtImageName";
            this.txtImageName.Size = new Size(157, 21);
            this.txtImageName.TabIndex = 4;
            // 
            // txtFileName
            // 
            this.txtFileName.Location = new Point(70, 93);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.Size = new Size(304, 21);
            this.txtFileName.TabIndex = 6;
            // 
            // clLabel3
            // 
            this.clLabel3.Location = new Point(9, 96);
            this.clLabel3.Name = "clLabel3";
            this.clLabel3.Size = new Size(48, 14);
            this.clLabel3.TabIndex = 5;
            this.clLabel3.Text = "图片路径";
            // 
            // frmImageResourceProperty
            // 
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(427, 180);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.clGroupBox1);
            this.Controls.Add(this.btnEnter);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmImageSourceProperty";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "图片属性";
            ((ISupportInitialize)(this.clGroupBox1)).EndInit();
            this.clGroupBox1.ResumeLayout(false);
            this.clGroupBox1.PerformLayout();
            ((ISupportInitialize)(this.cmbClass.Properties)).EndInit();
            ((ISupportInitialize)(this.txtImageName.Properties)).EndInit();
            ((ISupportInitialize)(this.txtFileName.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
