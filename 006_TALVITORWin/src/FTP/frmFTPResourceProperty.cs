/*
 * A dialog collects a class and a name for one image file. The constructor puts the file path in
 * the path box and suggests a name. It fills the class combo from the first column of the table
 * that LoadResourceClass returns. Clicking Enter rejects an empty name, or a name that
 * ExistResourceName reports as taken; otherwise it sets DialogResult to OK, and the caller then
 * reads ClassName and ImageName.
 */
using System;
using System.Data;
using System.Windows.Forms;
using TALVITOR.DAL.Sys;
using TALVITOR.Win.Forms;

namespace TALVITOR.Win.FTP
{
    public partial class frmFTPResourceProperty : CLForm
    {
        private FTPResource _dalImage;

        /// <summary>
        /// 图片资源分类名称
        /// </summary>
        public string ClassName
        {
            get { return cmbClass.Text; }
        }

        /// <summary>
        /// 图片资源名称
        /// </summary>
        public string ImageName
        {
            get { return txtImageName.Text; }
        }

        public frmFTPResourceProperty(FTPResource dalImage, string imageFileName, string defaultClassName)
        {
            InitializeComponent();
            try
            {
                _dalImage = dalImage;
                txtFileName.Text = imageFileName;
                // Suggests the text between the last path separator and the last dot as the name, so
                // "C:\img\cola.png" gives "cola"; without a separator past the first character, or
                // a dot after it, the box stays empty.
                int index = imageFileName.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
                if(index > 0)
                {
                    int length = imageFileName.LastIndexOf('.') - index;
                    // A dot right after the separator gives a length of 1, and therefore an empty
                    // suggested name.
                    if(length > 0)
                    {
                        txtImageName.Text = imageFileName.Substring(index + 1, length - 1);
                    }
                }
                DataTable dtClass = _dalImage.LoadResourceClass();
                foreach (DataRow row in dtClass.Rows)
                {
                    cmbClass.Properties.Items.Add(row[0].ToString());
                    // An empty default class leaves the combo text unset. The comparison is exact,
                    // so a default that differs in case or spacing selects nothing.
                    if(defaultClassName.Length > 0 && defaultClassName == row[0].ToString())
                        cmbClass.Text = row[0].ToString();
                }
            }
            catch (Exception ex)
            {
                // A failure while loading classes is only shown, so the dialog still opens with
                // whatever was filled before the error.
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }

        private void btnEnter_Click(object sender, EventArgs e)
        {
            // Only length is checked, so a name made only of spaces passes this test.
            if (txtImageName.Text.Length == 0)
            {
                MsgBox.ShowErrorMessage("请填写图片名称！", "图片");
                return;
            }
            try
            {
                if (_dalImage.ExistResourceName(txtImageName.Text))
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
            // The class text is not validated here, so ClassName may be empty when the result is
            // OK.
            this.DialogResult = DialogResult.OK;
        }
    }
}
