/*
 * Shows a dialog for picking an image either from a local file or from images stored in a database
 * table and grouped by class. The resource side keeps two parallel lists, with names in lstImage
 * and ids in lstImgIndex at the same positions, and both are rebuilt whenever the class combo
 * changes. Selecting a row loads that row's stored bytes into picImage and records its id in
 * _imgIndex. Adding a file builds a 300-pixel thumbnail, stores it through the ImageResource
 * object and selects it, and callers read FromSource, SelectedImageIndex and Image once the dialog
 * returns OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using TALVITOR.DAL.Sys;
using TALVITOR.Utility;
using TALVITOR.Win.Forms;
using DevExpress.XtraEditors.Controls;

namespace TALVITOR.Win.Designer
{
    /// <summary>
    /// 图片选择
    /// </summary>
    public class frmImageResource : CLForm
    {
        private IContainer components;
        private CLGroupBox clGroupBox1;
        private CLGroupBox clGroupBox2;
        private CLCheckBox chkStretch;
        private CLPictureBox picImage;
        private CLButton btnDeleteImage;
        private CLButton btnAddImage;
        private CLListBox lstImage;
        private CLComboBox cmbClass;
        private CLButton btnSelect;
        private CLButton btnCancel;
        private CLButton btnClearLocalImage;
        private CLButton btnAddLocalImage;
        private System.Windows.Forms.RadioButton rbFrom1;
        private System.Windows.Forms.RadioButton rbFrom0;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.clGroupBox1 = new TALVITOR.Win.Forms.CLGroupBox();
            this.rbFrom1 = new System.Windows.Forms.RadioButton();
            this.rbFrom0 = new System.Windows.Forms.RadioButton();
            this.btnClearLocalImage = new TALVITOR.Win.Forms.CLButton();
            this.btnAddLocalImage = new TALVITOR.Win.Forms.CLButton();
            this.btnDeleteImage = new TALVITOR.Win.Forms.CLButton();
            this.btnAddImage = new TALVITOR.Win.Forms.CLButton();
            this.lstImage = new TALVITOR.Win.Forms.CLListBox();
            this.cmbClass = new TALVITOR.Win.Forms.CLComboBox();
            this.clGroupBox2 = new TALVITOR.Win.Forms.CLGroupBox();
            this.chkStretch = new TALVITOR.Win.Forms.CLCheckBox();
            this.picImage = new TALVITOR.Win.Forms.CLPictureBox();
            this.btnSelect = new TALVITOR.Win.Forms.CLButton();
            this.btnCancel = new TALVITOR.Win.Forms.CLButton();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).BeginInit();
            this.clGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lstImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbClass.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox2)).BeginInit();
            this.clGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkStretch.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picImage.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // clGroupBox1
            // 
            this.clGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.clGroupBox1.Controls.Add(this.rbFrom1);
            this.clGroupBox1.Controls.Add(this.rbFrom0);
            this.clGroupBox1.Controls.Add(this.btnClearLocalImage);
            this.clGroupBox1.Controls.Add(this.btnAddLocalImage);
            this.clGroupBox1.Controls.Add(this.btnDeleteImage);
            this.clGroupBox1.Controls.Add(this.btnAddImage);
            this.clGroupBox1.Controls.Add(this.lstImage);
            this.clGroupBox1.Controls.Add(this.cmbClass);
            this.clGroupBox1.Location = new System.Drawing.Point(5, 5);
            this.clGroupBox1.Name = "clGroupBox1";
            this.clGroupBox1.Size = new System.Drawing.Size(167, 297);
            this.clGroupBox1.TabIndex = 0;
            this.clGroupBox1.Text = "已保存列表";
            // 
            // rbFrom1
            // 
            this.rbFrom1.AutoSize = true;
            this.rbFrom1.BackColor = System.Drawing.Color.Transparent;
            this.rbFrom1.Checked = true;
            this.rbFrom1.Location = new System.Drawing.Point(7, 71);
            this.rbFrom1.Name = "rbFrom1";
            this.rbFrom1.Size = new System.Drawing.Size(95, 16);
            this.rbFrom1.TabIndex = 27;
            this.rbFrom1.TabStop = true;
            this.rbFrom1.Text = "系统资源图片";
            this.rbFrom1.UseVisualStyleBackColor = false;
            // 
            // rbFrom0
            // 
            this.rbFrom0.AutoSize = true;
            this.rbFrom0.BackColor = System.Drawing.Color.Transparent;
            this.rbFrom0.Location = new System.Drawing.Point(6, 24);
            this.rbFrom0.Name = "rbFrom0";
            this.rbFrom0.Size = new System.Drawing.Size(71, 16);
            this.rbFrom0.TabIndex = 26;
            this.rbFrom0.Text = "本地资源";
            this.rbFrom0.UseVisualStyleBackColor = false;
            this.rbFrom0.CheckedChanged += new System.EventHandler(this.rbFrom0_CheckedChanged);
            // 
            // btnClearLocalImage
            // 
            this.btnClearLocalImage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnClearLocalImage.Enabled = false;
            this.btnClearLocalImage.Location = new System.Drawing.Point(85, 45);
            this.btnClearLocalImage.Name = "btnClearLocalImage";
            this.btnClearLocalImage.Size = new System.Drawing.Size(57, 19);
            this.btnClearLocalImage.TabIndex = 8;
            this.btnClearLocalImage.Text = "清除(&C)";
            this.btnClearLocalImage.Click += new System.EventHandler(this.btnClearLocalImage_Click);
            // 
            // btnAddLocalImage
            // 
            this.btnAddLocalImage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAddLocalImage.Enabled = false;
            this.btnAddLocalImage.Location = new System.Drawing.Point(23, 45);
            this.btnAddLocalImage.Name = "btnAddLocalImage";
            this.btnAddLocalImage.Size = new System.Drawing.Size(57, 19);
            this.btnAddLocalImage.TabIndex = 7;
            this.btnAddLocalImage.Text = "导入(&I)";
            this.btnAddLocalImage.Click += new System.EventHandler(this.btnAddLocalImage_Click);
            // 
            // btnDeleteImage
            // 
            this.btnDeleteImage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDeleteImage.Location = new System.Drawing.Point(62, 273);
            this.btnDeleteImage.Name = "btnDeleteImage";
            this.btnDeleteImage.Size = new System.Drawing.Size(50, 19);
            this.btnDeleteImage.TabIndex = 3;
            this.btnDeleteImage.Text = "删除";
            this.btnDeleteImage.Click += new System.EventHandler(this.btnDeleteImage_Click);
            // 
            // btnAddImage
            // 
            this.btnAddImage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAddImage.Location = new System.Drawing.Point(7, 273);
            this.btnAddImage.Name = "btnAddImage";
            this.btnAddImage.Size = new System.Drawing.Size(50, 19);
            this.btnAddImage.TabIndex = 2;
            this.btnAddImage.Text = "新增";
            this.btnAddImage.Click += new System.EventHandler(this.btnAddImage_Click);
            // 
            // lstImage
            // 
            this.lstImage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstImage.Location = new System.Drawing.Point(7, 112);
            this.lstImage.Name = "lstImage";
            this.lstImage.Size = new System.Drawing.Size(154, 156);
            this.lstImage.TabIndex = 2;
            this.lstImage.DoubleClick += new System.EventHandler(this.lstImage_DoubleClick);
            this.lstImage.SelectedIndexChanged += new System.EventHandler(this.lstImage_SelectedIndexChanged);
            // 
            // cmbClass
            // 
            this.cmbClass.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbClass.Location = new System.Drawing.Point(6, 89);
            this.cmbClass.Name = "cmbClass";
            this.cmbClass.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbClass.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.cmbClass.Size = new System.Drawing.Size(155, 21);
            this.cmbClass.TabIndex = 2;
            this.cmbClass.SelectedIndexChanged += new System.EventHandler(this.cmbClass_SelectedIndexChanged);
            // 
            // clGroupBox2
            // 
            this.clGroupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.clGroupBox2.Controls.Add(this.chkStretch);
            this.clGroupBox2.Controls.Add(this.picImage);
            this.clGroupBox2.Location = new System.Drawing.Point(177, 5);
            this.clGroupBox2.Name = "clGroupBox2";
            this.clGroupBox2.Size = new System.Drawing.Size(312, 262);
            this.clGroupBox2.TabIndex = 1;
            this.clGroupBox2.Text = "图片";
            // 
            // chkStretch
            // 
            this.chkStretch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkStretch.Location = new System.Drawing.Point(5, 243);
            this.chkStretch.Name = "chkStretch";
            this.chkStretch.Properties.Caption = "拉伸显示";
            this.chkStretch.Size = new System.Drawing.Size(83, 19);
            this.chkStretch.TabIndex = 1;
            this.chkStretch.CheckedChanged += new System.EventHandler(this.chkStretch_CheckedChanged);
            // 
            // picImage
            // 
            this.picImage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.picImage.ImageIndex = 0;
            this.picImage.Location = new System.Drawing.Point(5, 26);
            this.picImage.Name = "picImage";
            this.picImage.Properties.Appearance.BackColor = System.Drawing.Color.White;
            this.picImage.Properties.Appearance.Options.UseBackColor = true;
            this.picImage.Properties.NullText = "请选择图像";
            this.picImage.Size = new System.Drawing.Size(302, 214);
            this.picImage.TabIndex = 0;
            // 
            // btnSelect
            // 
            this.btnSelect.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom));
            this.btnSelect.Location = new System.Drawing.Point(241, 275);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(86, 27);
            this.btnSelect.TabIndex = 3;
            this.btnSelect.Text = "选择(&S)";
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(347, 275);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(86, 27);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "返回(&C)";            
            // 
            // frmImageResource
            // 
            this.Appearance.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(493, 308);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSelect);
            this.Controls.Add(this.clGroupBox2);
            this.Controls.Add(this.clGroupBox1);
            this.Name = "frmImageResource";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "图片选择";
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).EndInit();
            this.clGroupBox1.ResumeLayout(false);
            this.clGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lstImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbClass.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox2)).EndInit();
            this.clGroupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkStretch.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picImage.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Data access object for the stored images, built in _init from _tableName; every load,
        /// create and delete goes through it.
        /// </summary>
        private ImageResource _dalImage;
        /// <summary>
        /// Id of the stored image last selected or created, with 0 meaning none; DeleteImage resets
        /// it to 0.
        /// </summary>
        private int _imgIndex;
        /// <summary>
        /// Ids of the rows listed in lstImage, kept at the same positions, so lstImgIndex[i] is the
        /// id of lstImage item i.
        /// </summary>
        private List<int> lstImgIndex;
        /// <summary>
        /// 0 when the local source is chosen, 1 for stored resource images.
        /// </summary>
        public int FromSource
        {
            get
            {
                return rbFrom0.Checked ? 0 : 1;
            }
        }
        public int SelectedImageIndex
        {
            get
            {
                return _imgIndex;
            }
        }
        /// <summary>
        /// The image currently shown: a stored image, a thumbnail of a local file, or null if
        /// nothing is shown.
        /// </summary>
        public Image Image
        {
            get
            {
                return picImage.Image;
            }
        }
        /// <summary>
        /// Opens with no initial image, so stored resource images are the starting source.
        /// </summary>
        public frmImageResource(string tableName)
            : this(tableName, null)
        {
        }
        /// <summary>
        /// Table name handed to ImageResource; it must be set before _init runs.
        /// </summary>
        private string _tableName = string.Empty;
        /// <summary>
        /// 初始化
        /// </summary>
        public frmImageResource(string tableName, Image image)
        {
            InitializeComponent();
            try
            {
                this._tableName = tableName;
                _init();
                // Checking rbFrom0 first fires rbFrom0_CheckedChanged, which clears the picture
                // and disables the clear button, so the image and the button state are set only
                // after the switch.
                if (image != null)
                {
                    rbFrom0.Checked = true;
                    btnClearLocalImage.Enabled = true;
                    picImage.Image = image;
                }
            }
            catch (Exception err)
            {
                MsgBox.ShowErrorMessage(err.Message, this.Text);
                Close();
                Dispose();
            }
        }
        /// <summary>
        /// Opens on a stored image by id; with onlyFromResource the local-source option cannot be
        /// picked.
        /// </summary>
        public frmImageResource(string tableName, int imgIndex, bool onlyFromResource)
        {
            InitializeComponent();
            try
            {
                this._tableName = tableName;
                _init();
                if (onlyFromResource)
                {
                    rbFrom0.Enabled = false;
                }
                // Ids of 0 or below leave the class empty and nothing selected.
                if (imgIndex > 0)
                {
                    DataTable dt = _dalImage.LoadImage(imgIndex);
                    if (dt.Rows.Count > 0)
                    {
                        // Setting the class reloads lstImgIndex through
                        // cmbClass_SelectedIndexChanged, so the loop below searches that class's
                        // ids; selecting the match then runs LoadImage, which sets _imgIndex and
                        // shows the image.
                        cmbClass.Text = TypeConvert.ToString(dt.Rows[0]["cclass"]);
                        for (int i = 0; i < lstImgIndex.Count; i++)
                        {
                            if (lstImgIndex[i] == imgIndex)
                            {
                                lstImage.SelectedIndex = i;
                            }
                        }
                    }
                    rbFrom1.Checked = true;
                    btnClearLocalImage.Enabled = true;
                }
            }
            catch (Exception err)
            {
                MsgBox.ShowErrorMessage(err.Message, this.Text);
                Close();
                Dispose();
            }
        }

        #region 事件
        /// <summary>
        /// Called by both full constructors before any other setup.
        /// </summary>
        private void _init()
        {
            //初始化上传资源数据访问层
            _dalImage = new ImageResource(_tableName);
            // Created before the combo selection below, because selecting index 0 fires
            // cmbClass_SelectedIndexChanged, which clears and fills this list.
            lstImgIndex = new List<int>();
            //加载系统资源分类-图库分类
            DataTable dt = _dalImage.LoadImageClass();
            // The leading empty item stands for images with no class; selecting it lists those
            // images straight away.
            cmbClass.Properties.Items.Add(string.Empty);
            cmbClass.SelectedIndex = 0;
            foreach (DataRow dr in dt.Rows)
            {
                // Empty class names are skipped because the empty item is already first.
                if (dr[0].ToString().Length != 0)
                {
                    cmbClass.Properties.Items.Add(dr[0].ToString());
                }
            }
        }
        /// <summary>
        /// Stores an image under a class and shows it in the list, adding the class to the combo
        /// when needed.
        /// </summary>
        private void AddImage(string classname, string imagename, string extensionName, Byte[] image)
        {
            bool isBeen = false;
            // An empty class counts as present because the combo always holds the empty item.
            if (classname.Length > 0)
            {
                for (int i = 0; i < cmbClass.Properties.Items.Count; i++)
                {
                    if (classname == cmbClass.Properties.Items[i].ToString())
                    {
                        isBeen = true;
                        break;
                    }
                }
            }
            else
            {
                isBeen = true;
            }
            try
            {
                // On failure nothing is added to the combo or the list.
                _imgIndex = _dalImage.CreateImage(classname, imagename, image, extensionName, string.Empty);
            }
            catch (Exception err)
            {
                MsgBox.ShowErrorMessage(err.Message, this.Text);
                return;
            }
            // A class not yet in the combo is added. A class other than the one shown is made
            // current; that reloads the list from the database, and the reload selects the new row
            // because _imgIndex already holds its number.
            if (!isBeen)
            {
                cmbClass.Properties.Items.Add(classname);
            }
            if (classname != cmbClass.Text)
            {
                cmbClass.Text = classname;
            }
            else
            {
                // For the class shown the new row is appended locally, keeping both lists in the
                // same order. Selecting it loads and shows the stored thumbnail.
                lstImgIndex.Add(_imgIndex);
                lstImage.Items.Add(imagename);
                lstImage.SelectedIndex = lstImage.Items.Count - 1;
            }
        }
        /// <summary>
        /// Removes the selected row from the database, then from both lists.
        /// </summary>
        private void DeleteImage()
        {
            try
            {
                if (lstImage.Items.Count > 0)
                {
                    // Callers check that a row is selected, so SelectedIndex is a valid position
                    // here.
                    int newImageIndex = lstImgIndex[lstImage.SelectedIndex];
                    _dalImage.DeleteImage(newImageIndex);
                    picImage.Image = null;
                    _imgIndex = 0;
                    // The id is removed before the name so the lists stay aligned if removing the
                    // name moves the selection and LoadImage runs.
                    lstImgIndex.Remove(newImageIndex);
                    lstImage.Items.RemoveAt(lstImage.SelectedIndex);
                }
            }
            catch (Exception err)
            {
                MsgBox.ShowErrorMessage(err.Message, this.Text);
            }
        }
        private void LoadImage()
        {
            // Loads nothing when no row is selected.
            if (lstImage.SelectedItem != null && lstImage.ItemCount > lstImage.SelectedIndex)
            {
                try
                {
                    // The id is recorded before the load, so SelectedImageIndex follows the
                    // selection even when no row comes back.
                    _imgIndex = lstImgIndex[lstImage.SelectedIndex];
                    DataTable dt = _dalImage.LoadImage(lstImgIndex[lstImage.SelectedIndex]);
                    if (dt.Rows.Count > 0)
                    {
                        picImage.Image = TypeConvert.BytetoImage((Byte[])dt.Rows[0]["pimage"]);
                    }
                }
                catch (Exception err)
                {
                    MsgBox.ShowErrorMessage(err.Message, this.Text);
                }
            }
        }
        /// <summary>
        /// Imports a file as a new stored image after asking for its class and name.
        /// </summary>
        private void btnAddImage_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Bitmap|*.bmp|GIF|*.gif|JPEG|*.jpg|所有图片类型|*.*";
            // FilterIndex is 1-based: Bitmap is 1, GIF 2, JPEG 3, so 4 starts on the all-files
            // entry.
            openFileDialog.FilterIndex = 4;
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // The property dialog is given the current class as a starting value.
                frmImageResourceProperty frmProperty = new frmImageResourceProperty(_dalImage,openFileDialog.FileName, TypeConvert.ToString(cmbClass.Text));
                if (frmProperty.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        //获取文件扩展名
                        string extensionName = System.IO.Path.GetExtension(openFileDialog.FileName);
                        //打开图片文件
                        Image image = System.Drawing.Image.FromFile(openFileDialog.FileName);
                        //生成缩略图
                        Image thumb = ImageHelper.BuildThumbnailImage(image, 300, Color.White);
                        //释放原始文件
                        image.Dispose();
                        //显示缩略图
                        picImage.Image = thumb;
                        //转换为字节流
                        Byte[] stream = TypeConvert.ImagetoByte(thumb, extensionName);
                        // A null byte array means the thumbnail could not be converted, and
                        // nothing is stored.
                        if (stream == null)
                        {
                            MsgBox.ShowErrorMessage("所选文件，不是合法的图片！", "图片");
                            return;
                        }
                        AddImage(frmProperty.ClassName, frmProperty.ImageName, extensionName, stream);
                    }
                    catch (Exception err)
                    {

                        MsgBox.ShowErrorMessage(err.Message, this.Text);
                    }
                }
            }
        }

        private void btnDeleteImage_Click(object sender, EventArgs e)
        {
            if (lstImage.SelectedItem != null)
            {
                if (MsgBox.ShowQuestionMessage("确定要删除所选图片吗？", "图片") == DialogResult.Yes)
                {
                    DeleteImage();
                }
            }
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            // With the local source the dialog closes with OK even when no image is shown, so
            // Image can be null; with stored images a row must be selected.
            if (rbFrom0.Checked || lstImage.SelectedItem != null)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Rebuilds both parallel lists for the chosen class; an empty class lists images stored
        /// without one.
        /// </summary>
        private void cmbClass_SelectedIndexChanged(object sender, EventArgs e)
        {
            //加载图片分类下图片列表
            lstImage.Items.Clear();
            // Both lists are cleared together so positions keep matching.
            lstImgIndex.Clear();
            try
            {
                DataTable dt = _dalImage.LoadImageList(cmbClass.Text);
                foreach (DataRow dr in dt.Rows)
                {
                    lstImgIndex.Add(TypeConvert.ToInt(dr["iimgindex"]));
                    lstImage.Items.Add(dr["cimgname"].ToString());
                    // Reselects the row whose id is in _imgIndex, such as an image AddImage just
                    // created in another class; the selection runs LoadImage.
                    if (_imgIndex > 0 && _imgIndex == TypeConvert.ToInt(dr["iimgindex"]))
                    {
                        lstImage.SelectedIndex = lstImage.Items.Count - 1;
                    }
                }
            }
            catch (Exception err)
            {
                MsgBox.ShowErrorMessage(err.Message, this.Text);
            }
        }

        private void lstImage_SelectedIndexChanged(object sender, EventArgs e)
        {
            //加载图片
            LoadImage();
        }

        /// <summary>
        /// A double click acts like the Select button.
        /// </summary>
        private void lstImage_DoubleClick(object sender, EventArgs e)
        {
            if (lstImage.SelectedItem != null)
            {
                btnSelect.PerformClick();
            }
        }

        private void chkStretch_CheckedChanged(object sender, EventArgs e)
        {
            if (chkStretch.Checked)
            {
                picImage.Properties.SizeMode = PictureSizeMode.Stretch;
            }
            else
            {
                picImage.Properties.SizeMode = PictureSizeMode.Clip;
            }
        }

        /// <summary>
        /// Runs when rbFrom0 is checked or unchecked, so it handles both directions of a source
        /// switch; each switch clears the shown image.
        /// </summary>
        private void rbFrom0_CheckedChanged(object sender, EventArgs e)
        {
            picImage.Image = null;
            // Local mode enables import only; clear stays off until a file is imported.
            if (rbFrom0.Checked)
            {
                btnAddLocalImage.Enabled = true;
                btnClearLocalImage.Enabled = false;
                cmbClass.Enabled = false;
                lstImage.Enabled = false;
                btnAddImage.Enabled = false;
                btnDeleteImage.Enabled = false;
            }
            else
            {
                btnAddLocalImage.Enabled = false;
                btnClearLocalImage.Enabled = false;

                cmbClass.Enabled = true;
                lstImage.Enabled = true;
                btnAddImage.Enabled = true;
                btnDeleteImage.Enabled = true;
                // Going back to stored images shows the row still selected, if any.
                if (lstImage.SelectedItems.Count > 0)
                {
                    LoadImage();
                }
            }
        }

        private void btnClearLocalImage_Click(object sender, EventArgs e)
        {
            picImage.Image = null;
            btnClearLocalImage.Enabled = false;
        }

        /// <summary>
        /// Shows a 300-pixel thumbnail of a local file without storing it; callers get it through
        /// Image.
        /// </summary>
        private void btnAddLocalImage_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Bitmap|*.bmp|GIF|*.gif|JPEG|*.jpg|所有图片类型|*.*";
            openFileDialog.FilterIndex = 4;
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    //打开图片文件
                    Image image = System.Drawing.Image.FromFile(openFileDialog.FileName);
                    //生成缩略图
                    Image thumb = ImageHelper.BuildThumbnailImage(image, 300, Color.White);
                    //释放原始文件
                    image.Dispose();
                    //显示缩略图
                    picImage.Image = thumb;
                    btnClearLocalImage.Enabled = true;
                }
                catch (Exception err)
                {
                    MsgBox.ShowErrorMessage(err.Message, this.Text);
                }
            }
        }
        #endregion
    }
}
