/*
 * Lets the user browse, add, replace and delete image resources kept as database rows with files
 * on an FTP server, and pick one to return to the caller. The class combo box drives everything:
 * changing it reloads lstImage and the parallel id list lstImgIndex from the data layer, and
 * selecting a list entry loads that image from FTP into picImage. Add, modify and delete each open
 * a data-layer transaction, do the database change and the FTP transfer, and commit only when both
 * succeed. _imgIndex holds the id of the current image and is what SelectedImageIndex returns
 * after OK.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using TALVITOR.Utility;
using TALVITOR.Win.Forms;

namespace TALVITOR.Win.FTP
{
    #region frmFTPResource
    public partial class frmFTPImageResource : CLForm
    {
        /// <summary>
        /// Data-layer object bound to _tableName; it is created in _init and serves every load,
        /// create, modify, delete and transaction call on this form.
        /// </summary>
        private TALVITOR.DAL.Sys.FTPResource _dalImage = null;
        private FTPHelper ftpHelper;
        /// <summary>
        /// Id of the image currently shown or just created; 0 means none. LoadImage and AddImage
        /// set it, DeleteImage resets it, and cmbClass_SelectedIndexChanged uses it to reselect a
        /// row after a reload.
        /// </summary>
        private int _imgIndex = 0;
        /// <summary>
        /// Resource ids kept in step with lstImage: entry i is the id of list item i, so every add,
        /// remove or clear must touch both lists.
        /// </summary>
        private System.Collections.Generic.List<int> lstImgIndex;

        #region IDispose

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Releases the designer-created components when the form is disposed explicitly.
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        private bool _useInPOS = false;
        /// <summary>
        /// Passed to CreateResource for each image added through this form.
        /// </summary>
        public bool UseInPOS
        {
            get { return _useInPOS; }
            set { _useInPOS = value; }
        }

        /// <summary>
        /// 选择的图片序号
        /// </summary>
        public int SelectedImageIndex
        {
            get { return _imgIndex; }
        }

        /// <summary>
        /// 选择的图片
        /// </summary>
        public Image Image
        {
            get { return picImage.Image; }
        }

        /// <summary>
        /// 图片资源选择窗体
        /// </summary>
        public frmFTPImageResource(string tableName)
            : this(tableName, null)
        {
        }

        private string _tableName = string.Empty;
        /// <summary>
        /// 图片资源选择
        /// </summary>
        /// <param name="tableName">表名：bas_foreignresource、bas_goods、bas_document</param>
        /// <param name="image">新增的图片</param>
        public frmFTPImageResource(string tableName, System.Drawing.Image image)
        {
            InitializeComponent();
            try
            {
                // _tableName must be set before _init, because the data-layer object is built from
                // it.
                _tableName = tableName;
                _init();
                if (image != null)
                {
                    this.picImage.Image = image;
                }
            }
            catch (Exception ex)
            {
                // On any setup failure the form shows the error, then closes and disposes itself,
                // so the caller gets back a disposed form.
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
                this.Close();
                this.Dispose();
            }
        }

        /// <summary>
        /// Opens with an existing resource preselected: its class is read from the database, and
        /// setting the combo text is what fills lstImage for that class.
        /// </summary>
        public frmFTPImageResource(string tableName, int resourceIndex)
        {
            InitializeComponent();
            try
            {
                _tableName = tableName;
                _init();
                if (resourceIndex > 0)
                {
                    DataTable dt = _dalImage.LoadResource(resourceIndex);
                    if (dt.Rows.Count > 0)
                    {
                        this.cmbClass.Text = TypeConvert.ToString(dt.Rows[0]["cclass"]);
                        // This search finds a match only if setting cmbClass.Text has already
                        // refilled lstImgIndex; with no break, the last matching position wins.
                        for (int i = 0; i < lstImgIndex.Count; i++)
                        {
                            if (lstImgIndex[i] == resourceIndex)
                            {
                                // Selecting the row fires lstImage_SelectedIndexChanged, which
                                // loads and shows the image.
                                lstImage.SelectedIndex = i;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
                this.Close();
                this.Dispose();
            }
        }

        private void _init()
        {
            this._dalImage = new TALVITOR.DAL.Sys.FTPResource(_tableName);
            this.ftpHelper = new FTPHelper();
            // The id list is created before SelectedIndex is set below, since
            // cmbClass_SelectedIndexChanged clears and refills it if it runs then.
            lstImgIndex = new System.Collections.Generic.List<int>();
            DataTable dt = _dalImage.LoadResourceClass();
            // A leading empty entry stands for the empty class; selecting it at index 0 loads the
            // images whose class is empty.
            this.cmbClass.Properties.Items.Add(string.Empty);
            this.cmbClass.SelectedIndex = 0;
            foreach (DataRow row in dt.Rows)
            {
                // Rows with an empty class name are skipped so the empty entry above is not listed
                // twice.
                if (row[0].ToString().Length == 0) continue;
                this.cmbClass.Properties.Items.Add(row[0].ToString());
            }
        }

        /// <summary>
        /// 添加图片
        /// </summary>
        private void AddImage(string classname, string imagename, string extensionName, string fileName)
        {
            // exists records whether the class is already in the combo box; an empty class counts
            // as existing, because the empty entry is always first.
            bool exists = false;
            if (classname.Length > 0)
            {
                for (int i = 0; i < cmbClass.Properties.Items.Count; i++)
                {
                    if (classname == cmbClass.Properties.Items[i].ToString())
                    {
                        exists = true;
                        break;
                    }
                }
            }
            else
            {
                exists = true;
            }
            this._dalImage.BeginTran();
            try
            {
                // The new row id becomes _imgIndex; the upload is keyed by this id, the table name
                // and the class, and the commit follows only if both steps succeed.
                this._imgIndex = this._dalImage.CreateResource(classname, imagename, _useInPOS, extensionName, string.Empty);
                ftpHelper.UploadFtpResourceFile(this._imgIndex, _tableName, classname, fileName);
                this._dalImage.CommitTran();
            }
            catch
            {
                // On failure the database insert is rolled back and the exception passes to the
                // click handler, so neither list is changed.
                this._dalImage.RollbackTran();
                throw;
            }

            // For a new class, the name is added to the combo box and made current, and the method
            // returns without touching lstImage; the reload for that class reselects the row whose
            // id equals _imgIndex.
            if (!exists)
            {
                this.cmbClass.Properties.Items.Add(classname);
                this.cmbClass.Text = classname;
                return;
            }

            // Adds the id and the name together to keep both lists aligned, then selects the new
            // last item, which loads it into picImage.
            lstImgIndex.Add(_imgIndex);
            lstImage.Items.Add(imagename);
            lstImage.SelectedIndex = lstImage.Items.Count-1;
        }

        private void ModifyImage(string extensionName, string fileName)
        {
            int resourceIndex = 0;
            // The id is taken only when the list has items; otherwise resourceIndex stays 0 and
            // nothing is changed.
            if (this.lstImage.Items.Count > 0)
                resourceIndex = lstImgIndex[this.lstImage.SelectedIndex];
            if (resourceIndex == 0) return;

            // Database update and FTP upload run in one transaction; a failure rolls back and
            // rethrows to btnModifyImage_Click.
            this._dalImage.BeginTran();
            try
            {
                this._dalImage.ModifyResource(resourceIndex, extensionName);
                ftpHelper.UploadFtpResourceFile(_imgIndex, _tableName, this.cmbClass.Text, fileName);
                this._dalImage.CommitTran();
            }
            catch
            {
                this._dalImage.RollbackTran();
                throw;
            }
        }

        private void DeleteImage()
        {
            if (this.lstImage.Items.Count > 0)
            {
                int resourceIndex = lstImgIndex[this.lstImage.SelectedIndex];
                // The row is read before deleting because its class and extension are needed to
                // locate the FTP file; if it is gone, the method does nothing.
                DataTable dt = this._dalImage.LoadResource(resourceIndex);
                if (dt.Rows.Count == 0) return;
                DataRow row = dt.Rows[0];

                this._dalImage.BeginTran();
                try
                {
                    this._dalImage.DeleteResource(resourceIndex);
                    ftpHelper.DeleteFtpResourceFile(resourceIndex, _tableName, TypeConvert.ToString(row["cclass"]), TypeConvert.ToString(row["cextname"]));
                    this._dalImage.CommitTran();
                }
                catch
                {
                    this._dalImage.RollbackTran();
                    throw;
                }
                // Screen state is cleared only after the commit; if an exception escapes, both
                // lists and the picture stay as they were.
                this.picImage.Image = null;
                this._imgIndex = 0;
                // Removes the id by value and the list item by position, keeping the two lists
                // aligned.
                lstImgIndex.Remove(resourceIndex);
                this.lstImage.Items.RemoveAt(this.lstImage.SelectedIndex);
            }
        }

        private void LoadImage()
        {
            // Guards against no selection and against a selected index beyond the list, so the
            // lstImgIndex lookup below stays in range.
            if (this.lstImage.SelectedItem != null && this.lstImage.ItemCount>this.lstImage.SelectedIndex)
            {
                try
                {
                    // _imgIndex is updated before the load, so the selection counts even if the
                    // FTP fetch fails.
                    this._imgIndex = lstImgIndex[this.lstImage.SelectedIndex];
                    DataTable dt = this._dalImage.LoadResource(lstImgIndex[this.lstImage.SelectedIndex]);
                    if (dt.Rows.Count > 0)
                    {
                        DataRow row = dt.Rows[0];
                        Image image = ftpHelper.GetFTPImage(this._imgIndex, _tableName, TypeConvert.ToString(row["cclass"]), TypeConvert.ToString(row["cextname"]), picImage.BackColor, false);
                        this.picImage.Image = image;
                    }
                }
                catch (Exception ex)
                {
                    // Load errors are only shown; the previous picture stays in picImage.
                    MsgBox.ShowErrorMessage(ex.Message, this.Text);
                }
            }
        }

        private void btnAddImage_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.OpenFileDialog openfile = new OpenFileDialog();
            openfile.Filter = "Bitmap|*.bmp|GIF|*.gif|JPEG|*.jpg|PNG|*.png|所有图片类型|*.*";
            // FilterIndex is 1-based, so 5 picks the last filter, all files.
            openfile.FilterIndex = 5;
            if (openfile.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                frmFTPResourceProperty frm = new frmFTPResourceProperty(this._dalImage, openfile.FileName, this.cmbClass.Text);
                if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    try
                    {
                        string extensionName = System.IO.Path.GetExtension(openfile.FileName);
                        Image tmpImage = Image.FromFile(openfile.FileName);
                        // The file is scaled to a 300-pixel thumbnail on white and the original is
                        // disposed at once; the thumbnail is what picImage shows.
                        Image tmpImage1 = ImageHelper.BuildThumbnailImage(tmpImage, 300, Color.White);
                        tmpImage.Dispose();
                        // The byte conversion only checks that the file is a valid image; the
                        // upload below sends the original file from its path.
                        byte[] imageData = TypeConvert.ImagetoByte(tmpImage1, extensionName);
                        if (imageData == null)
                        {
                            MsgBox.ShowErrorMessage("所选文件，不是合法的图片！", "图片");
                            return;
                        }

                        // The class and name come from the property dialog, not from the combo
                        // box, so a new class can be created here.
                        AddImage(frm.ClassName, frm.ImageName, extensionName, openfile.FileName);
                        picImage.Image = tmpImage1;
                    }
                    catch (Exception ex)
                    {
                        MsgBox.ShowErrorMessage(ex.Message, this.Text);
                    }
                }
            }
        }

        private void btnModifyImage_Click(object sender, EventArgs e)
        {
            if (this.lstImage.SelectedItem != null)
            {
                // Asks for confirmation before choosing a replacement file for the selected image.
                if (MsgBox.ShowQuestionMessage("确定要更改所选图片吗？", "图片") == DialogResult.Yes)
                {
                    OpenFileDialog openfile = new OpenFileDialog();
                    openfile.Filter = "Bitmap|*.bmp|GIF|*.gif|JPEG|*.jpg|PNG|*.png|所有图片类型|*.*";
                    openfile.FilterIndex = 5;
                    if (openfile.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        try
                        {
                            string extensionName = System.IO.Path.GetExtension(openfile.FileName);
                            Image tmpImage = Image.FromFile(openfile.FileName);
                            Image tmpImage1 = ImageHelper.BuildThumbnailImage(tmpImage, 300, Color.White);
                            tmpImage.Dispose();
                            byte[] imageData = TypeConvert.ImagetoByte(tmpImage1, extensionName);
                            if (imageData == null)
                            {
                                MsgBox.ShowErrorMessage("所选文件，不是合法的图片！", "图片");
                                return;
                            }

                            // The image is replaced under the same resource; only the stored
                            // extension changes and the file is uploaded again.
                            ModifyImage(extensionName, openfile.FileName);
                            picImage.Image = tmpImage1;
                        }
                        catch (Exception ex)
                        {
                            MsgBox.ShowErrorMessage(ex.Message, this.Text);
                        }
                    }
                }
            }
        }

        private void btnDeleteImage_Click(object sender, EventArgs e)
        {
            if (this.lstImage.SelectedItem != null)
            {
                if (MsgBox.ShowQuestionMessage("确定要删除所选图片吗？", "图片") == DialogResult.Yes)
                {
                    try
                    {
                        // Errors from the transaction end up here and are shown as a message; the
                        // form stays open.
                        this.DeleteImage();
                    }
                    catch (Exception ex)
                    {
                        MsgBox.ShowErrorMessage(ex.Message, this.Text);
                    }
                }
            }
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            // OK is set only when an image is selected; the caller then reads SelectedImageIndex
            // and Image.
            if (this.lstImage.SelectedItem != null)
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void cmbClass_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Both lists are cleared together before the reload so they stay aligned even if the
            // load fails.
            this.lstImage.Items.Clear();
            lstImgIndex.Clear();
            try
            {
                DataTable dt = _dalImage.LoadResourceList(this.cmbClass.Text);
                foreach (DataRow row in dt.Rows)
                {
                    lstImgIndex.Add(TypeConvert.ToInt(row["id"]));
                    this.lstImage.Items.Add(row["cresourcename"].ToString());
                    // If an image id is already current, its row is reselected while the list is
                    // built, which triggers LoadImage.
                    if (_imgIndex > 0)
                    {
                        if (_imgIndex == TypeConvert.ToInt(row["id"]))
                        {
                            this.lstImage.SelectedIndex = this.lstImage.Items.Count - 1;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MsgBox.ShowErrorMessage(ex.Message, this.Text);
            }
        }

        private void lstImage_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadImage();
        }

        private void lstImage_DoubleClick(object sender, EventArgs e)
        {
            // A double-click on a selected entry acts as the select button.
            if (this.lstImage.SelectedItem != null)
                this.btnSelect.PerformClick();
        }

        private void chkStretch_CheckedChanged(object sender, EventArgs e)
        {
            // Checked stretches the image to fill the box; unchecked shows it at actual size,
            // cropped to the box.
            if (this.chkStretch.Checked)
                this.picImage.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
            else
                this.picImage.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Clip;
        }
    }
    #endregion
}
