/*
 * Lets the user pick one account set and run one operation on it, chosen by the operation name
 * passed to the constructor: view, delete, stop, reuse, backup, restore, repair, clear or
 * carry-over. InitData sets the title and the first button caption for that operation. GetAccounts
 * fills the radio group with the account sets that operation may act on. The caption of btnEnter
 * doubles as the wizard step: while it reads "下一步", a click opens the backup or restore options
 * panel, and after that a click runs the operation. Account records go through the Account object,
 * while database backup, restore, file listing and drop go through a SQLDBManager built on the
 * master connection.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using TALVITOR.Utility;
using TALVITOR;
using TALVITOR.DAL;
using TALVITOR.DAL.Sys;
using TALVITOR.Win.Forms;

namespace TALVITOR.Win.AccManager
{
    public class frmDBManager : CLForm
    {
        #region 窗体设计器生成的代码
        private System.ComponentModel.IContainer components;
        private CLGroupBox groupBox2;
        private CLButton btnRefresh;
        private ListView lvFiles;
        private ImageList imageList1;
        private CLLabel label10;
        private CLButton btnFile;
        private CLTextBox txtFile;
        private CLLabel label11;
        private CLButton btnPrevious;
        private CLLabel label5;
        private CLListBox lbDatabases;
        private CLLabel label3;
        private CLCheckBox chkCarry;
        private CLButton button1;
        private CLLabel label1;
        private CLGroupBox groupBox1;
        private RadioButton rdAppend;
        private RadioButton radioButton1;
        private CLButton btnPath;
        private CLTextBox txtPath;
        private CLButton btnEnter;
        private CLCheckBox chkBackup;
        private PictureBox pictureBox1;
        private CLGroupBox clGroupBox1;
        private CLRadioGroup rgAccounts;
        /// <summary>
        /// Account-set data access used for loading the list, status changes, record deletion,
        /// clearing, repair and carry-over; created in InitData.
        /// </summary>
        private TALVITOR.DAL.Sys.Account cls;
        /// <summary>
        /// Database-level manager used for backup, restore, backup-file listing and dropping a
        /// database; its connection string is requested for the master database rather than for an
        /// account set's own database.
        /// </summary>
        private SQLDBManager clsdb;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The account picker (clGroupBox1), backup options (groupBox1) and restore options
        /// (groupBox2) share one position and size. The two option panels start hidden and are
        /// added to the form ahead of clGroupBox1, so they sit above it in z-order and cover it
        /// when shown. chkBackup and chkCarry also share one spot and both start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDBManager));
            this.pictureBox1 = new PictureBox();
            this.imageList1 = new ImageList(this.components);
            this.chkBackup = new CLCheckBox();
            this.btnEnter = new CLButton();
            this.button1 = new CLButton();
            this.groupBox1 = new CLGroupBox();
            this.label5 = new CLLabel();
            this.lbDatabases = new CLListBox();
            this.label3 = new CLLabel();
            this.rdAppend = new RadioButton();
            this.radioButton1 = new RadioButton();
            this.btnPath = new CLButton();
            this.txtPath = new CLTextBox();
            this.label1 = new CLLabel();
            this.btnPrevious = new CLButton();
            this.groupBox2 = new CLGroupBox();
            this.btnRefresh = new CLButton();
            this.lvFiles = new ListView();
            this.label10 = new CLLabel();
            this.btnFile = new CLButton();
            this.txtFile = new CLTextBox();
            this.label11 = new CLLabel();
            this.chkCarry = new CLCheckBox();
            this.clGroupBox1 = new CLGroupBox();
            this.rgAccounts = new CLRadioGroup();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkBackup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lbDatabases)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox2)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFile.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCarry.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).BeginInit();
            this.clGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rgAccounts.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.BorderStyle = BorderStyle.Fixed3D;
            this.pictureBox1.Image = (Image)resources.GetObject("pictureBox1.Image");
            this.pictureBox1.Location = new Point(4, 5);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(184, 308);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = (ImageListStreamer)resources.GetObject("imageList1.ImageStream");
            this.imageList1.TransparentColor = Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            // 
            // chkBackup
            // 
            this.chkBackup.EditValue = true;
            this.chkBackup.Location = new Point(6, 248);
            this.chkBackup.Name = "chkBackup";
            this.chkBackup.Properties.Caption = "删除前备份数据库";
            this.chkBackup.Size = new Size(136, 19);
            this.chkBackup.TabIndex = 4;
            this.chkBackup.Visible = false;
            this.chkBackup.CheckedChanged += new EventHandler(this.chkBackup_CheckedChanged);
            // 
            // btnEnter
            // 
            this.btnEnter.Location = new Point(308, 289);
            this.btnEnter.Name = "btnEnter";
            this.btnEnter.Size = new Size(80, 24);
            this.btnEnter.TabIndex = 5;
            this.btnEnter.Text = "确定(&E)";
            this.btnEnter.Click += new EventHandler(this.btnEnter_Click);
            // 
            // button1
            // 
            this.button1.Location = new Point(407, 289);
            this.button1.Name = "button1";
            this.button1.Size = new Size(80, 24);
            this.button1.TabIndex = 8;
            this.button1.Text = "取消(&C)";
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.lbDatabases);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.rdAppend);
            this.groupBox1.Controls.Add(this.radioButton1);
            this.groupBox1.Controls.Add(this.btnPath);
            this.groupBox1.Controls.Add(this.txtPath);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new Point(194, 5);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(297, 272);
            this.groupBox1.TabIndex = 9;
            this.groupBox1.Text = "备份选项";
            this.groupBox1.Visible = false;
            // 
            // label5
            // 
            this.label5.Appearance.Options.UseTextOptions = true;
            this.label5.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.label5.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.label5.Location = new Point(16, 191);
            this.label5.Name = "label5";
            this.label5.Size = new Size(24, 14);
            this.label5.TabIndex = 8;
            this.label5.Text = "重写";
            this.label5.TextAlign = ContentAlignment.TopLeft;
            // 
            // lbDatabases
            // 
            this.lbDatabases.ItemHeight = 12;
            this.lbDatabases.Location = new Point(16, 103);
            this.lbDatabases.Name = "lbDatabases";
            this.lbDatabases.Size = new Size(272, 76);
            this.lbDatabases.TabIndex = 7;
            // 
            // label3
            // 
            this.label3.Appearance.Options.UseTextOptions = true;
            this.label3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.label3.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.label3.Location = new Point(16, 78);
            this.label3.Name = "label3";
            this.label3.Size = new Size(24, 14);
            this.label3.TabIndex = 5;
            this.label3.Text = "列表";
            this.label3.TextAlign = ContentAlignment.TopLeft;
            // 
            // rdAppend
            // 
            this.rdAppend.Checked = true;
            this.rdAppend.Location = new Point(152, 220);
            this.rdAppend.Name = "rdAppend";
            this.rdAppend.Size = new Size(128, 24);
            this.rdAppend.TabIndex = 4;
            this.rdAppend.TabStop = true;
            this.rdAppend.Text = "追加到备份文件";
            // 
            // radioButton1
            // 
            this.radioButton1.Location = new Point(24, 220);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new Size(128, 24);
            this.radioButton1.TabIndex = 3;
            this.radioButton1.Text = "重写现有备份文件";
            // 
            // btnPath
            // 
            this.btnPath.Location = new Point(271, 47);
            this.btnPath.Name = "btnPath";
            this.btnPath.Size = new Size(18, 20);
            this.btnPath.TabIndex = 2;
            this.btnPath.Text = "...";
            this.btnPath.Click += new EventHandler(this.btnPath_Click);
            // 
            // txtPath
            // 
            this.txtPath.Location = new Point(15, 47);
            this.txtPath.Name = "txtPath";
            this.txtPath.Size = new Size(256, 21);
            this.txtPath.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.Appearance.Options.UseTextOptions = true;
            this.label1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.label1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.label1.Location = new Point(15, 30);
            this.label1.Name = "label1";
            this.label1.Size = new Size(28, 14);
            this.label1.TabIndex = 0;
            this.label1.Text = "路径:";
            this.label1.TextAlign = ContentAlignment.TopLeft;
            // 
            // btnPrevious
            // 
            this.btnPrevious.Location = new Point(221, 289);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new Size(80, 24);
            this.btnPrevious.TabIndex = 10;
            this.btnPrevious.Text = "上一步";
            this.btnPrevious.Visible = false;
            this.btnPrevious.Click += new EventHandler(this.btnPrevious_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnRefresh);
            this.groupBox2.Controls.Add(this.lvFiles);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.btnFile);
            this.groupBox2.Controls.Add(this.txtFile);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Location = new Point(194, 5);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(297, 272);
            this.groupBox2.TabIndex = 11;
            this.groupBox2.Text = "恢复选项";
            this.groupBox2.Visible = false;
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new Point(216, 72);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new Size(72, 24);
            this.btnRefresh.TabIndex = 6;
            this.btnRefresh.Text = "刷新列表";
            this.btnRefresh.Click += new EventHandler(this.btnRefresh_Click);
            // 
            // lvFiles
            // 
            this.lvFiles.FullRowSelect = true;
            this.lvFiles.HideSelection = false;
            this.lvFiles.Location = new Point(16, 104);
            this.lvFiles.MultiSelect = false;
            this.lvFiles.Name = "lvFiles";
            this.lvFiles.Size = new Size(272, 160);
            this.lvFiles.SmallImageList = this.imageList1;
            this.lvFiles.TabIndex = 4;
            this.lvFiles.UseCompatibleStateImageBehavior = false;
            this.lvFiles.View = View.Details;
            // 
            // label10
            // 
            this.label10.Appearance.Options.UseTextOptions = true;
            this.label10.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.label10.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.label10.Location = new Point(16, 78);
            this.label10.Name = "label10";
            this.label10.Size = new Size(48, 14);
            this.label10.TabIndex = 2;
            this.label10.Text = "文件内容";
            this.label10.TextAlign = ContentAlignment.TopLeft;
            // 
            // btnFile
            // 
            this.btnFile.Location = new Point(271, 47);
            this.btnFile.Name = "btnFile";
            this.btnFile.Size = new Size(18, 20);
            this.btnFile.TabIndex = 5;
            this.btnFile.Click += new EventHandler(this.btnFile_Click);
            // 
            // txtFile
            // 
            this.txtFile.Location = new Point(15, 47);
            this.txtFile.Name = "txtFile";
            this.txtFile.Size = new Size(256, 21);
            this.txtFile.TabIndex = 1;
            this.txtFile.Enter += new EventHandler(this.txtFile_Enter);
            this.txtFile.Validated += new EventHandler(this.txtFile_Validated);
            // 
            // label11
            // 
            this.label11.Appearance.Options.UseTextOptions = true;
            this.label11.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.label11.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.label11.Location = new Point(15, 30);
            this.label11.Name = "label11";
            this.label11.Size = new Size(52, 14);
            this.label11.TabIndex = 0;
            this.label11.Text = "备份文件:";
            this.label11.TextAlign = ContentAlignment.TopLeft;
            // 
            // chkCarry
            // 
            this.chkCarry.Location = new Point(6, 248);
            this.chkCarry.Name = "chkCarry";
            this.chkCarry.Properties.Caption = "恢复的同时，还原所有结转数据";
            this.chkCarry.Size = new Size(260, 19);
            this.chkCarry.TabIndex = 12;
            this.chkCarry.Visible = false;
            // 
            // clGroupBox1
            // 
            this.clGroupBox1.Controls.Add(this.rgAccounts);
            this.clGroupBox1.Controls.Add(this.chkBackup);
            this.clGroupBox1.Controls.Add(this.chkCarry);
            this.clGroupBox1.Location = new Point(194, 5);
            this.clGroupBox1.Name = "clGroupBox1";
            this.clGroupBox1.Size = new Size(297, 272);
            this.clGroupBox1.TabIndex = 13;
            this.clGroupBox1.Text = "账套选择";
            // 
            // rgAccounts
            // 
            this.rgAccounts.Location = new Point(6, 27);
            this.rgAccounts.Name = "rgAccounts";
            this.rgAccounts.Size = new Size(284, 215);
            this.rgAccounts.TabIndex = 13;
            // 
            // frmDBManager
            // 
            this.Appearance.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(500, 327);
            this.Controls.Add(this.btnPrevious);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.btnEnter);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.clGroupBox1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmDBManager";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "年度帐套列表";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkBackup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lbDatabases)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox2)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFile.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCarry.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clGroupBox1)).EndInit();
            this.clGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rgAccounts.Properties)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// Operation name that selects the behaviour of InitData, GetAccounts and btnEnter_Click. A
        /// name matching none of the switch labels leaves the designer title in place and makes the
        /// confirm button do nothing.
        /// </summary>
        private string _opName = "view";
        /// <summary>
        /// Database name of the account set being restored, set by GetInfotoRestore;
        /// GetRestoreFiles keeps only backup sets recorded for this database, and RestoreAccount
        /// restores into it.
        /// </summary>
        private string _DatabaseName = "";
        /// <summary>
        /// Opens in view mode, where confirming only closes the form.
        /// </summary>
        public frmDBManager()
        {
            InitializeComponent();
            InitData();
            GetAccounts();
        }
        /// <summary>
        /// InitializeComponent must run first because InitData changes captions, visibility and
        /// columns of the designer-created controls; _opName is assigned before InitData and
        /// GetAccounts since both branch on it.
        /// </summary>
        public frmDBManager(string opName)
        {
            InitializeComponent();
            _opName = opName;
            InitData();
            GetAccounts();
        }
        /// <summary>
        /// Must run before GetAccounts, which reads account sets through the cls object created
        /// here.
        /// </summary>
        private void InitData()
        {

            cls = new Account();
            clsdb = new SQLDBManager(TALVITOR.DBUtility.PubConstant.GetConnectionString(TALVITOR.DBUtility.DatabaseType.SqlServer, "master"), TALVITOR.DBUtility.PubConstant.GetDBProvider(TALVITOR.DBUtility.DatabaseType.SqlServer));
            switch (_opName)
            {
                case "view":
                    Text = "浏览帐套列表";
                    break;
                case "delete":
                    Text = "删除帐套";
                    btnEnter.Text = "下一步";
                    chkBackup.Visible = true;
                    break;
                case "stop":
                    Text = "停用帐套";
                    break;
                case "reuse":
                    Text = "重新使用帐套";
                    break;
                case "backup":
                    Text = "备份帐套";
                    btnEnter.Text = "下一步";
                    break;
                case "restore":
                    Text = "恢复帐套";
                    btnEnter.Text = "下一步";
                    // Restore mode gets two columns, each about half the list width: the backup
                    // set's position within the file and its finish date, filled in that order by
                    // GetRestoreFiles.
                    lvFiles.Columns.Add("文件号", lvFiles.Width / 2, HorizontalAlignment.Center);
                    lvFiles.Columns.Add("备份日期", lvFiles.Width / 2 - 4, HorizontalAlignment.Left);
                    break;
                case "repair":
                    Text = "修复帐套数据";
                    break;
                case "clear":
                    Text = "清除帐套数据";
                    break;
                case "account":
                    Text = "结转帐套数据";
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the radio group from scratch. Each item's value is the database name (cdbname)
        /// and its description reads "[code]name", e.g. code 001 and name Shop give "[001]Shop";
        /// other methods parse the account code back out of this description.
        /// </summary>
        private void GetAccounts()
        {
            this.rgAccounts.Properties.Items.Clear();
            DataTable dt = null;
            // Reuse mode lists the stopped account sets, stop mode calls LoadAccounts with false,
            // and every other mode calls it with true.
            if (_opName == "reuse")
            {
                dt = cls.LoadStopAccounts();
            }
            else if (_opName == "stop")
            {
                dt = cls.LoadAccounts(false);
            }
            else
            {
                dt = cls.LoadAccounts(true);
            }

            foreach (DataRow dr in dt.Rows)
            {
                rgAccounts.Properties.Items.Add(new RadioGroupItem(dr["cdbname"].ToString(), "[" + dr["cacccode"].ToString() + "]" + dr["caccname"].ToString()));

                // The account set of the current login is preselected; if several rows match, the
                // last one wins.
                if (dr["cacccode"].ToString() == TALVITOR.DBUtility.LoginInformation.AccountCode)
                {
                    rgAccounts.SelectedIndex = rgAccounts.Properties.Items.Count - 1;
                }
            }
            // With no login match the first item is chosen, so btnEnter has a selection whenever
            // the list is not empty.
            if (rgAccounts.SelectedIndex == -1 && rgAccounts.Properties.Items.Count > 0)
            {
                rgAccounts.SelectedIndex = 0;
            }

        }

        /// <summary>
        /// Lists the backup sets inside the file named in txtFile that belong to _DatabaseName,
        /// comparing names case-insensitively. The list is cleared first, so an empty path or a
        /// null table leaves it empty.
        /// </summary>
        private void GetRestoreFiles()
        {
            lvFiles.Items.Clear();
            if (txtFile.Text.Length == 0) return;
            DataTable dt = clsdb.GetRestoreFiles(txtFile.Text);
            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    if (_DatabaseName.Equals(dr["DatabaseName"].ToString(), StringComparison.OrdinalIgnoreCase))
                    {
                        // The first column text is the position, which RestoreAccount reads back
                        // from the selected item's Text and converts to an integer; image index 0
                        // is the image loaded into imageList1.
                        ListViewItem li = new ListViewItem(new string[] { dr["position"].ToString(), dr["backupfinishdate"].ToString() }, 0);
                        li.Tag = dr["position"];
                        lvFiles.Items.Add(li);
                    }
                }
                // The last matching row is selected by default, so confirming without a click
                // restores the last backup set the query returned.
                if (lvFiles.Items.Count > 0)
                {
                    lvFiles.Items[lvFiles.Items.Count - 1].Selected = true;
                }
            }
        }

        /// <summary>
        /// Second step of backup, also used by delete when backing up first. It shows the backup
        /// panel, switches the button to confirm and fills the path from GetDBPath. It then lists
        /// exactly one file, the database name plus ".bak", which BackupAccounts later splits back
        /// into the database name.
        /// </summary>
        private void GetInfotoBackup()
        {
            if (rgAccounts.SelectedIndex < 0) return;
            btnPrevious.Visible = true;
            groupBox1.Visible = true;
            btnEnter.Text = "确定(&E)";
            string dbname = rgAccounts.Properties.Items[rgAccounts.SelectedIndex].Value.ToString();
            txtPath.Text = clsdb.GetDBPath(dbname);
            lbDatabases.Items.Clear();
            lbDatabases.Items.Add(rgAccounts.Properties.Items[rgAccounts.SelectedIndex].Value.ToString() + ".bak");
        }

        /// <summary>
        /// Second step of restore: records the selected database name and shows the restore panel.
        /// It proposes the file "&lt;name&gt;.bak" inside the directory returned by GetDBPath, then
        /// lists that file's backup sets for this database.
        /// </summary>
        private void GetInfotoRestore()
        {
            if (rgAccounts.SelectedIndex < 0) return;
            _DatabaseName = rgAccounts.Properties.Items[rgAccounts.SelectedIndex].Value.ToString();
            btnPrevious.Visible = true;
            groupBox2.Visible = true;
            btnEnter.Text = "确定(&E)";
            lvFiles.Items.Clear();
            txtFile.Text = System.IO.Path.Combine(this.clsdb.GetDBPath(_DatabaseName), _DatabaseName + ".bak");
            GetRestoreFiles();
        }

        /// <summary>
        /// 删除账套
        /// </summary>
        private void DeleteAccounts()
        {
            // Deletes the selected account set: its record through cls and its database through
            // clsdb. It throws for the default account set, and returns silently when nothing is
            // selected or no code can be parsed.
            if (rgAccounts.SelectedIndex < 0) return;
            string accCode = StringHelper.GetCodeFromComboString(rgAccounts.Properties.Items[rgAccounts.SelectedIndex].Description);
            if (accCode.Length == 0) return;
            string defAccCode = cls.GetDefaultAccountCode();
            if (defAccCode == accCode)
            {
                throw new Exception("主要的零售数据库账套，无法删除！");
            }
            // The record deletion runs inside cls's transaction, which is committed only after the
            // database drop returns. If either call throws, the transaction is rolled back and the
            // exception is rethrown to btnEnter_Click, which shows it and keeps the form open.
            cls.BeginTran();
            try
            {
                cls.DeleteAccountItem(accCode);
                clsdb.DeleteDatabase(rgAccounts.Properties.Items[rgAccounts.SelectedIndex].Value.ToString());
                cls.CommitTran();
            }
            catch (Exception Err)
            {
                cls.RollbackTran();
                throw;
            }
        }

        /// <summary>
        /// 清空账套数据
        /// </summary>
        private void ClearAccounts()
        {
            // Clears the account set's data only after a yes/no question. A "No" or an error just
            // returns, because the error is shown here and not rethrown, so btnEnter_Click closes
            // the form in both cases.
            if (rgAccounts.SelectedIndex < 0) return;
            //从下拉框文本里获取账套号
            string accCode = StringHelper.GetCodeFromComboString(rgAccounts.Properties.Items[rgAccounts.SelectedIndex].Description);
            if (accCode.Length == 0) return;


            if (MsgBox.ShowQuestionMessage("确认要清除数据吗？清除后将无法恢复！", "清空数据库") == DialogResult.No)
            {
                return;
            }

            try
            {
                cls.ClearAccountData(accCode);
            }
            catch (Exception Err)
            {
                MsgBox.ShowErrorMessage(Err.Message, Text);
            }
        }

        /// <summary>
        /// 备份账套
        /// </summary>
        private void BackupAccounts()
        {
            // Makes the folder end in a backslash, e.g. "D:\bak" becomes "D:\bak\", so the file
            // name can be appended directly. An empty path skips directory creation and passes an
            // empty file path to BackupDatabase.
            string paths = txtPath.Text;
            if (paths != "" && paths.Substring(paths.Length - 1) != "\\")
            {
                paths += "\\";
            }
            if (paths.Length > 0)
            {
                //创建存储备份文件的目录
                System.IO.Directory.CreateDirectory(paths);
            }
            //循环处理备份每一个数据库
            for (int i = 0; i < lbDatabases.Items.Count; i++)
            {
                string filename = lbDatabases.Items[i].ToString();
                // The database name is the text before the first dot, e.g. "Shop.bak" gives
                // "Shop"; rdAppend decides between appending to the file and overwriting it.
                string database = filename.Substring(0, filename.IndexOf("."));
                clsdb.BackupDatabase(database, paths == "" ? "" : paths + filename, rdAppend.Checked);
            }
        }

        /// <summary>
        /// 恢复账套
        /// </summary>
        private void RestoreAccount()
        {
            // The backup set position comes from the first selected row's text; an empty list or
            // no selection throws before the wait dialog opens.
            string position = "";
            for (int i = 0; i < lvFiles.Items.Count; i++)
            {
                if (lvFiles.Items[i].Selected)
                {
                    position = lvFiles.Items[i].Text; break;
                }
            }
            if (position.Length == 0)
            {
                throw new Exception("没有可恢复的备份文件，请重新选择备份文件");
            }
            // The wait dialog is closed in finally, so it also disappears when RestoreDatabase
            // throws; the exception then reaches btnEnter_Click.
            MsgBox.CreateWaitDialog("正在恢复账套，请等待");
            try
            {
                clsdb.RestoreDatabase(_DatabaseName, txtFile.Text, Convert.ToInt32(position));
            }
            catch
            {
                throw;
            }
            finally
            {
                MsgBox.StopWaitDialog();
            }
        }

        /// <summary>
        /// 停用账套
        /// </summary>
        private void StopAccounts()
        {
            // Marks the account set stopped by passing true to SetAccountStatus, while
            // ReuseAccounts passes false. Errors are shown here and not rethrown, so the caller
            // closes the form either way.
            if (rgAccounts.SelectedIndex < 0) return;
            //从下拉框文本里获取账套号
            string accCode = StringHelper.GetCodeFromComboString(rgAccounts.Properties.Items[rgAccounts.SelectedIndex].Description);
            if (accCode.Length == 0) return;
            try
            {
                cls.SetAccountStatus(accCode, true);
            }
            catch (Exception Err)
            {
                MsgBox.ShowErrorMessage(Err.Message, Text);
            }
        }

        /// <summary>
        /// 重用账套
        /// </summary>
        private void ReuseAccounts()
        {
            if (rgAccounts.SelectedIndex < 0) return;
            string accCode = StringHelper.GetCodeFromComboString(rgAccounts.Properties.Items[rgAccounts.SelectedIndex].Description);
            if (accCode.Length == 0) return;
            try
            {
                cls.SetAccountStatus(accCode, false);
            }
            catch (Exception Err)
            {
                MsgBox.ShowErrorMessage(Err.Message, Text);
            }
        }

        /// <summary>
        /// 修复数据
        /// </summary>
        private bool RepairDatabase()
        {
            // Returns true only when the repair call completed, so btnEnter_Click reports success
            // and closes only then. A declined question or a shown error returns false and keeps
            // the form open.
            if (rgAccounts.SelectedIndex < 0) return false;
            //从下拉框文本里获取账套号
            string accCode = StringHelper.GetCodeFromComboString(rgAccounts.Properties.Items[rgAccounts.SelectedIndex].Description);
            if (accCode.Length == 0) return false;
            if (MsgBox.ShowQuestionMessage("确认要修复数据吗？", Text) == DialogResult.No)
            {
                return false;
            }
            try
            {
                cls.RepairAccount(accCode);
                return true;
            }
            catch (Exception Err)
            {
                MsgBox.ShowErrorMessage(Err.Message, Text);
                return false;
            }
        }
        #endregion

        #region 主要操作
        private void frmDBManager_Load(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Puts the chosen folder into txtPath; cancelling leaves the path unchanged. The dialog
        /// hides its new-folder button, but BackupAccounts creates whatever folder the path names.
        /// </summary>
        private void btnPath_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.Description = "请选择文件夹路径:";
            fbd.ShowNewFolderButton = false;
            fbd.RootFolder = Environment.SpecialFolder.Desktop;
          
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                this.txtPath.Text = fbd.SelectedPath;
            }
        }
        /// <summary>
        /// Runs the selected operation, and does nothing when no account set is selected. Delete,
        /// backup and restore use the button caption as their step marker: "下一步" means run the
        /// first step, anything else means execute.
        /// </summary>
        private void btnEnter_Click(object sender, EventArgs e)
        {
            if (rgAccounts.SelectedIndex < 0)
            {
                return; 
            }
            switch (_opName)
            {
                case "view":
                    this.Close();
                    break;
                case "delete":
                    if (btnEnter.Text == "下一步")
                    {
                        // The default account check is repeated here so the user is stopped before
                        // the backup panel, not only when DeleteAccounts runs.
                        string defAccCode = cls.GetDefaultAccountCode();
                        if (defAccCode == StringHelper.GetCodeFromComboString(rgAccounts.Properties.Items[rgAccounts.SelectedIndex].Description))
                        {
                            MsgBox.ShowErrorMessage("主要的数据库账套，无法删除！", this.Text);
                            return;
                        }
                        // If backup is checked, the backup panel opens; either way the click ends
                        // here, and the next click, under the confirm caption, asks and then runs
                        // the operation.
                        if (chkBackup.Checked)
                        {
                            GetInfotoBackup();
                        }
                        return;
                    }
                    else if (MsgBox.ShowQuestionMessage("确定要删除" + rgAccounts.Properties.Items[rgAccounts.SelectedIndex].Description + "吗？", "帐套删除") == DialogResult.No)
                    {
                        return;
                    }
                    try
                    {
                        // Backup runs before deletion; if it throws, DeleteAccounts is not reached
                        // and the form stays open.
                        if (chkBackup.Checked)
                        {
                            BackupAccounts();
                        }
                        DeleteAccounts();
                    }
                    catch (Exception Err)
                    {
                        MsgBox.ShowErrorMessage(Err.Message, Text);
                        return;
                    }
                    MsgBox.ShowInformationMessage("据库已经删除完成!", "删除");
                    this.Close();
                    break;
                case "stop":
                    try
                    {
                        StopAccounts();
                    }
                    catch (Exception Err)
                    {
                        MsgBox.ShowErrorMessage(Err.Message, Text);
                        return;
                    }
                    this.Close();
                    break;
                case "reuse":
                    try
                    {
                        ReuseAccounts();
                    }
                    catch (Exception Err)
                    {
                        MsgBox.ShowErrorMessage(Err.Message, Text);
                        return;
                    }
                    this.Close();
                    break;
                case "backup":
                    if ("下一步" == btnEnter.Text)
                    {
                        GetInfotoBackup();
                        return;
                    }
                    try
                    {
                        BackupAccounts();
                    }
                    catch (Exception Err)
                    {
                        MsgBox.ShowErrorMessage(Err.Message, Text);
                        return;
                    }
                    MsgBox.ShowInformationMessage("数据库备份完成!", "备份");
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                    break;
                case "restore":
                    if (btnEnter.Text == "下一步")
                    {
                        try
                        {
                            GetInfotoRestore();
                        }
                        catch (Exception Err)
                        {
                            MsgBox.ShowErrorMessage(Err.Message, Text);
                            return;
                        }
                    }
                    else
                    {
                        // This check applies only while the restore panel is visible; an empty
                        // file path stops here and moves focus to the box.
                        if (groupBox2.Visible && txtFile.Text == "")
                        {
                            MsgBox.ShowErrorMessage("请输入恢复的路径!", "帐套");
                            txtFile.Focus();
                            return;
                        }
                        if (MsgBox.ShowQuestionMessage("确定要进行数据恢复操作吗?", "恢复") == DialogResult.No)
                        {
                            return;
                        }
                        try
                        {
                            RestoreAccount();
                        }
                        catch (Exception Err)
                        {
                            MsgBox.ShowErrorMessage(Err.Message, Text);
                            return;
                        }

                        MsgBox.ShowInformationMessage("年度帐套数据恢复完成！", "恢复");
                        this.DialogResult = DialogResult.OK;
                        this.Close();
                    }
                    break;
                case "repair":
                    try
                    {
                        if (!RepairDatabase()) return;
                    }
                    catch (Exception Err)
                    {
                        MsgBox.ShowErrorMessage(Err.Message, Text);
                        return;
                    }
                    MsgBox.ShowInformationMessage("年度帐套数据修复完成！", "修复");
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                    break;
                case "clear":
                    try
                    {
                        ClearAccounts();
                    }
                    catch (Exception Err)
                    {
                        MsgBox.ShowErrorMessage(Err.Message, Text);
                        return;
                    }
                    this.Close();
                    break;
                case "account":
                    // The account set is carried over to the end of its last close, or of last
                    // year when it has none.
                    try
                    {
                        // The account code is parsed from the selected item's description, and the
                        // year passed is the current calendar year from the local clock.
                        cls.CarryOverData(StringHelper.GetCodeFromComboString(rgAccounts.Properties.Items[rgAccounts.SelectedIndex].Description),
                            DateTime.Now.Year, string.Empty, TALVITOR.DBUtility.LoginInformation.LoginUserShowName, false);
                    }
                    catch (Exception Err)
                    {
                        MsgBox.ShowErrorMessage(Err.Message, Text);
                        return;
                    }
                    MsgBox.ShowInformationMessage("年度帐套数据结转完成！", "结转");
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                    break;
            }
        }

        /// <summary>
        /// Returns to the account picker: hides both option panels and restores the "下一步" caption
        /// so the next click repeats the first step.
        /// </summary>
        private void btnPrevious_Click(object sender, EventArgs e)
        {
            clGroupBox1.Visible = true;
            groupBox1.Visible = false;
            groupBox2.Visible = false;
            btnPrevious.Visible = false;
            btnEnter.Text = "下一步";
        }        

        /// <summary>
        /// In delete mode this caption decides the flow: checked keeps the two-step path through
        /// the backup panel, unchecked makes the next click confirm and delete directly.
        /// </summary>
        private void chkBackup_CheckedChanged(object sender, EventArgs e)
        {
            if (chkBackup.Checked)
            {
                btnEnter.Text = "下一步";
            }
            else
            {
                btnEnter.Text = "确定(&E)";
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.Close();
        }


        private void btnRefresh_Click(object sender, EventArgs e)
        {
            GetRestoreFiles();
        }

        private void btnFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.DefaultExt = "bak";
            ofd.Filter = "bak文件|*.bak|(所有类型)|*.*";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                this.txtFile.Text = ofd.FileName;
                GetRestoreFiles();
            }
        }

        /// <summary>
        /// Remembers the text on entry so txtFile_Validated reloads the list only when the path was
        /// actually edited.
        /// </summary>
        private void txtFile_Enter(object sender, EventArgs e)
        {
            txtFile.Tag = txtFile.Text;
        }

        private void txtFile_Validated(object sender, EventArgs e)
        {
            if ((string)txtFile.Tag != txtFile.Text)
            {
                GetRestoreFiles();
            }
        }
        /// <summary>
        /// Turns the Enter key into a Tab key press so focus moves to the next control.
        /// </summary>
        private void frmDBManager_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ('\r' == e.KeyChar)
            {
                SendKeys.Send("{Tab}");
            }
        }
        #endregion
    }
}
