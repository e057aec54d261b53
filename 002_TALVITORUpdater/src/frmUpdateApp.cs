/*
 * A dialog window that runs an update on a worker thread and shows progress on the form. The
 * worker thread downloads a file manifest, compares it with the local copy and fetches each newer
 * file, either by copying from a directory path (UpdateType 2) or over HTTP. UpdateDB also pulls
 * numbered SQL scripts, runs each in order against the database and records the version. The form
 * thread and the worker share the flags IsDoing and hasupdate, and every control write from the
 * worker goes through RunOnForm. Closing while IsDoing is set asks for confirmation, and a
 * completed update closes the dialog with OK.
 */
using System.Threading;
using System.Windows.Forms;

using System.Diagnostics;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Data;
using System.IO;
using System.Net;
namespace TALVITOR.Updater
{
    public class frmUpdateApp : ComponentFactory.Krypton.Toolkit.KryptonForm
    {
        /// <summary>
        /// Worker thread started by btnStart_Click or frmUpdateSmp_Shown; the catch blocks read its
        /// ThreadState to tell an abort apart from a real failure.
        /// </summary>
        Thread th = null;
        /// <summary>
        /// Table 0 of the freshly downloaded AppUpdateNew.xml, one row per file with BogusFile,
        /// FilePath and UWrite columns.
        /// </summary>
        DataTable tblfiles;
        /// <summary>
        /// True while UpdateFileAndDB is working; FormClosing reads it to ask before closing
        /// mid-update.
        /// </summary>
        bool IsDoing = false;



        /// <summary>
        /// Leading slash is part of the value; the URL-building code either keeps it or strips it
        /// with Substring(1) depending on how the server URL ends.
        /// </summary>
        string subpath = @"/Release";//启动程序所在的目录
        /// <summary>
        /// Set when files were replaced or scripts were pending; FormClosing turns it into
        /// DialogResult.OK.
        /// </summary>
        bool hasupdate = false;
        /// <summary>
        /// Passed to the constructor; when true the update starts by itself on Shown and the form
        /// closes itself after success.
        /// </summary>
        bool _running = false;
        /// <summary>
        /// Created on the first UpdateDB call; the script-running overloads use it to execute SQL
        /// and record versions.
        /// </summary>
        DBHelper dalVersioin;
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmUpdateApp));
            this.kryptonPanel1 = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonPanel2 = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.pb = new System.Windows.Forms.ProgressBar();
            this.lblstatus = new System.Windows.Forms.Label();
            this.btnStart = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.btnExit = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonPanel3 = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel2)).BeginInit();
            this.kryptonPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel3)).BeginInit();
            this.SuspendLayout();
            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.Controls.Add(this.kryptonLabel1);
            this.kryptonPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.kryptonPanel1.Location = new System.Drawing.Point(0, 0);
            this.kryptonPanel1.Name = "kryptonPanel1";
            this.kryptonPanel1.PanelBackStyle = (ComponentFactory.Krypton.Toolkit.PaletteBackStyle)70;
            this.kryptonPanel1.Size = new System.Drawing.Size(439, 45);
            this.kryptonPanel1.StateCommon.Color1 = System.Drawing.Color.DeepSkyBlue;
            this.kryptonPanel1.StateCommon.Color2 = System.Drawing.Color.WhiteSmoke;
            this.kryptonPanel1.TabIndex = 0;
            // 
            // kryptonLabel1
            // 
            this.kryptonLabel1.Location = new System.Drawing.Point(10, 5);
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Size = new System.Drawing.Size(143, 33);
            this.kryptonLabel1.StateCommon.ShortText.Color1 = System.Drawing.Color.White;
            this.kryptonLabel1.StateCommon.ShortText.Font = new System.Drawing.Font("微软雅黑", 15.75F, (System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic), System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.kryptonLabel1.Values.Text = "解除警告";
            this.kryptonLabel1.TabIndex = 0;
            // 
            // kryptonPanel2
            // 
            this.kryptonPanel2.Controls.Add(this.pb);
            this.kryptonPanel2.Controls.Add(this.lblstatus);
            this.kryptonPanel2.Location = new System.Drawing.Point(3, 50);
            this.kryptonPanel2.Name = "kryptonPanel2";
            this.kryptonPanel2.PanelBackStyle = (ComponentFactory.Krypton.Toolkit.PaletteBackStyle)8;
            this.kryptonPanel2.Size = new System.Drawing.Size(433, 63);
            this.kryptonPanel2.StateCommon.Color1 = System.Drawing.Color.FromArgb(241, 251, 255);
            this.kryptonPanel2.StateCommon.Color2 = System.Drawing.Color.FromArgb(241, 251, 255);
            this.kryptonPanel2.TabIndex = 1;
            // 
            // pb
            // 
            this.pb.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pb.Location = new System.Drawing.Point(38, 32);
            this.pb.Name = "pb";
            this.pb.Size = new System.Drawing.Size(386, 13);
            this.pb.TabIndex = 21;
            // 
            // lblstatus
            // 
            this.lblstatus.AutoSize = true;
            this.lblstatus.Location = new System.Drawing.Point(10, 10);
            this.lblstatus.Name = "lblstatus";
            this.lblstatus.Size = new System.Drawing.Size(53, 12);
            this.lblstatus.TabIndex = 20;
            this.lblstatus.Text = "label1";
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(238, 125);
            this.btnStart.Name = "btnStart";
            this.btnStart.PaletteMode = (ComponentFactory.Krypton.Toolkit.PaletteMode)7;
            this.btnStart.Size = new System.Drawing.Size(93, 35);
            this.btnStart.TabIndex = 2;
            this.btnStart.Values.Image = global::TALVITOR.Updater.Properties.Resources.btnStart_Image;
            this.btnStart.Values.Text = "开始";
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(337, 125);
            this.btnExit.Name = "btnExit";
            this.btnExit.PaletteMode = (ComponentFactory.Krypton.Toolkit.PaletteMode)7;
            this.btnExit.Size = new System.Drawing.Size(93, 35);
            this.btnExit.TabIndex = 3;
            this.btnExit.Values.Image = global::TALVITOR.Updater.Properties.Resources.btnExit_Image;
            this.btnExit.Values.Text = "退出";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // kryptonPanel3
            // 
            this.kryptonPanel3.Location = new System.Drawing.Point(2, 49);
            this.kryptonPanel3.Name = "kryptonPanel3";
            this.kryptonPanel3.Size = new System.Drawing.Size(435, 65);
            this.kryptonPanel3.StateCommon.Color1 = System.Drawing.Color.SkyBlue;
            this.kryptonPanel3.StateCommon.Color2 = System.Drawing.Color.SkyBlue;
            this.kryptonPanel3.TabIndex = 4;
            // 
            // frmUpdateApp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(253)))), ((int)(((byte)(255)))));
            this.ClientSize = new System.Drawing.Size(439, 169);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.kryptonPanel2);
            this.Controls.Add(this.kryptonPanel1);
            this.Controls.Add(this.kryptonPanel3);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmUpdateApp";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "解除警告";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmUpdateSmp_FormClosing);
            this.Shown += new System.EventHandler(this.frmUpdateSmp_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            this.kryptonPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel2)).EndInit();
            this.kryptonPanel2.ResumeLayout(false);
            this.kryptonPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel3)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components = null;
        private ComponentFactory.Krypton.Toolkit.KryptonPanel kryptonPanel1;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
        private ComponentFactory.Krypton.Toolkit.KryptonPanel kryptonPanel2;
        private System.Windows.Forms.Label lblstatus;
        private System.Windows.Forms.ProgressBar pb;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btnStart;
        private ComponentFactory.Krypton.Toolkit.KryptonButton btnExit;
        private ComponentFactory.Krypton.Toolkit.KryptonPanel kryptonPanel3;

        public frmUpdateApp(bool running) {
            InitializeComponent();
            try {
                _running = running;
            } catch { }
        }




        /// <summary>
        /// 更新文件
        /// </summary>
        public void UpdateFiles() {
            // Becomes true once any file is downloaded; only then is the new manifest promoted to
            // AppUpdate.xml.
            bool updated = false;//是否更行过文件
            bool isFTP = Properties.Settings.Default.UpdateType == 2;

            string url = GetRemoteURL();
            // UpdateType 2 treats the URL as a file-system path and copies with FileStream, so it
            // is joined with backslashes.
            if (isFTP) {
                if (url.Substring(url.Length - 1, 1) != @"\") {
                    url = url + @"\";
                }
            } else {
                if (url.Substring(url.Length - 1, 1) == @"/") {
                    url = url + subpath.Substring(1) + @"/";
                } else {
                    url = url + subpath + @"/";
                }
            }

            // The manifest is always fetched into AppUpdateNew.xml so the current AppUpdate.xml
            // stays as the baseline for comparison.
            WriteItemToGrid(true, string.Empty, 0);
            WriteItemToGrid(true, @"更新文件列表", 0);
            if (isFTP) {
                DownloadFileFromLocal(url + @"AppUpdate.xml", "", @"AppUpdateNew.xml");
            } else {
                DownloadFileFromNet(url + @"AppUpdate.xml", "", @"AppUpdateNew.xml");
            }

            XMLHelper xh = new XMLHelper();
            DataSet ds = xh.ReadXmlFromFile(@"AppUpdateNew.xml");
            //不存在更新文件
            if (ds == null || ds.Tables.Count == 0) {
                // No readable new manifest means nothing can be compared, so the method ends
                // without touching the local manifest.
                return;
            }
            bool isNew = false;
            tblfiles = ds.Tables[0];
            // A missing or empty local AppUpdate.xml marks a first install, and every listed file
            // is then downloaded.
            ds = xh.ReadXmlFromFile(@"AppUpdate.xml");
            if (ds == null || ds.Tables.Count == 0) {
                isNew = true;
            }
            DataTable tblOld = isNew ? null : ds.Tables[0];
            WriteItemToGrid(true, @"验证待更新文件", 0);

            IEnumerator ie = tblfiles.Rows.GetEnumerator();
            try {
                while (ie.MoveNext()) {
                    DataRow dr = (DataRow)ie.Current;
                    bool add = true;
                    // The file name comes from the BogusFile column; FilePath gives an optional
                    // subdirectory relative to both the server root and the local working
                    // directory.
                    string filename = dr["BogusFile"].ToString(); //获取文件名
                    // A .dll that is not already present locally is skipped entirely, so only DLLs
                    // the client already has are refreshed; any other file type is always
                    // considered.
                    if (!filename.EndsWith(".dll") || File.Exists(filename)) {
                        if (!isNew) {
                            // Only the first old-manifest row with the same name decides: if its
                            // UWrite time is the same as or later than the new row's, the file is
                            // current and is not downloaded. A file absent from the old manifest
                            // is downloaded.
                            IEnumerator ito = tblOld.Rows.GetEnumerator();
                            try {
                                while (ito.MoveNext()) {
                                    DataRow dr2 = (DataRow)ito.Current;
                                    if (dr2["BogusFile"].ToString() != filename) {
                                        continue;
                                    }
                                    if (Convert.ToDateTime(dr2["UWrite"]) >= Convert.ToDateTime(dr["UWrite"])) {
                                        add = false;
                                    }
                                    break;
                                }
                            } finally {
                                IDisposable disposable2 = ito as IDisposable;
                                if (disposable2 != null) {
                                    disposable2.Dispose();
                                }
                            }
                        }

                        if (add) {
                            // An empty FilePath puts the file in the working directory; otherwise
                            // the subdirectory is inserted between URL and name, e.g. FilePath
                            // "lib" gives ".../Release/lib/a.dll" locally stored as lib\a.dll.
                            string strUrl = dr["FilePath"].ToString();
                            if (isFTP) {
                                //进行本地的下载
                                DownloadFileFromLocal(url + (strUrl.Length == 0 ? "" : (strUrl + @"\")) + filename, strUrl, filename);
                            } else {
                                DownloadFileFromNet(url + (strUrl.Length == 0 ? "" : (strUrl + @"/")) + filename, strUrl, filename);
                            }
                            // Any download failure throws out of this loop, so updated is only
                            // reached for files that copied fully.
                            updated = true;
                        }
                    }
                }
            } finally {
                IDisposable disposable = ie as IDisposable;
                if (disposable != null) {
                    disposable.Dispose();
                }
            }

            WriteItemToGrid(true, "--已经完成", 0);
            // The progress bar is forced to full at the end regardless of the byte counts gathered
            // during downloads.
            RunOnForm(delegate { pb.Value = pb.Maximum; pb.Update(); });

            if (updated) {
                RunOnForm(delegate { lblstatus.Text = "解除警告#....第三方控件有更新,将会重新启动自动更新程序....."; });
                // The old manifest is replaced by the new one only after all downloads succeeded,
                // so a failed run leaves the old baseline and the same files are retried next
                // time.
                File.Delete(@"AppUpdate.xml");
                FileInfo fi = new FileInfo(@"AppUpdateNew.xml");
                fi.MoveTo(@"AppUpdate.xml");
                hasupdate = true;
            } else {
                RunOnForm(delegate { lblstatus.Text = "正在验证待更新文件#......"; });
            }

            // After a MoveTo the file is already gone; File.Delete does not throw for a missing
            // file, so this also removes the unused manifest when nothing was updated.
            File.Delete(@"AppUpdateNew.xml");
        }

        /// <summary>
        /// 从本地硬盘更新文件
        /// </summary>
        /// <param name="strUrl"></param>
        /// <param name="path"></param>
        /// <param name="filename"></param>
        private void DownloadFileFromLocal(string strUrl, string path, string filename) {
            // Copies one file from the source path into the working directory (or the FilePath
            // subdirectory), reporting byte progress on the form; any error closes both streams
            // and is rethrown to UpdateFiles.
            FileStream fs = null;
            FileStream fs2 = null;
            //写入进度条 0
            RunOnForm(delegate { pb.Value = 0; pb.Update(); lblstatus.Text = "正在更新#" + filename; });
            WriteItemToGrid(true, @"    正在更新" + filename, 0);

            // Throws IOException before anything is created if the target would resolve outside
            // the current directory.
            EnsureInCurrentDirectory(path, filename);
            if (path.Length > 0 && !Directory.Exists(path)) {
                Directory.CreateDirectory(path);
            }
            try {
                // The whole source is read into one buffer sized to the file, so the file length
                // must fit in an int for the progress bar and read count.
                fs = new FileStream(strUrl, FileMode.Open, FileAccess.Read);
                // FileMode.Create truncates an existing local file, so a failure after this point
                // leaves a partial file behind.
                fs2 = new FileStream(path.Length == 0 ? filename : path + @"\" + filename, FileMode.Create);
                long length = fs.Length;
                WriteItemToGrid(false, @"    正在更新" + filename, length);
                RunOnForm(delegate { pb.Maximum = (int)length; pb.Update(); });
                byte[] btArray = new byte[fs.Length];

                int readTotal = 0;

                int iLen = (int)length;

                int iSize = 0;
                while (true) {
                    //按块读取，每次读到多少返回多少
                    iSize = fs.Read(btArray, readTotal, iLen);
                    // Read returns 0 at end of stream; each chunk read is then written from the
                    // offset where it landed in the buffer.
                    if (iSize == 0)
                        break;
                    //记录累积的大小
                    readTotal += iSize;

                    // Invoke runs synchronously, so the closure sees this iteration's iSize before
                    // the next read changes it.
                    RunOnForm(delegate { pb.Value += iSize; pb.Update(); });
                    //剩余多少
                    iLen -= iSize;

                    fs2.Write(btArray, readTotal - iSize, iSize);
                }
                fs2.Close();
                fs.Close();
            } catch {
                if (fs != null) {
                    fs.Close();
                }
                if (fs2 != null) {
                    fs2.Close();
                }
                WriteItemToGrid(false, filename + @"    更新失败", 0);
                throw;
            }

            WriteItemToGrid(false, @"    更新完毕" + filename, 0);
        }


        /// <summary>
        /// 从网络更新文件
        /// </summary>
        /// <param name="strUrl"></param>
        /// <param name="path"></param>
        /// <param name="filename"></param>
        private void DownloadFileFromNet(string strUrl, string path, string filename) {
            // HTTP version of the file download: the request is issued once to learn the length,
            // then again with a byte range to fetch the body in 512-byte chunks.
            Stream stream = null;
            FileStream fileStream = null;
            Byte[] buffSize = new Byte[512];
            int bytesRead = 0;
            //写入进度条 0
            RunOnForm(delegate { pb.Value = 0; pb.Update(); lblstatus.Text = "正在更新#" + filename; });
            WriteItemToGrid(true, @"    正在更新" + filename, 0);

            EnsureInCurrentDirectory(path, filename);
            if (path.Length > 0 && !Directory.Exists(path)) {
                Directory.CreateDirectory(path);
            }
            // The local file is created before any network call, so a failed request leaves an
            // empty or partial file in place.
            fileStream = new FileStream(path.Length == 0 ? filename : path + @"\" + filename, FileMode.Create);
            try {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(strUrl);

                // ContentLength comes from the server's header and sizes the progress bar.
                long filelength = request.GetResponse().ContentLength;

                WriteItemToGrid(false, @"    正在更新" + filename, filelength);
                RunOnForm(delegate { pb.Maximum = (int)filelength; pb.Update(); });
                // The range 0..length-1 asks for the whole body, e.g. a 1000-byte file requests
                // bytes 0 to 999.
                request.AddRange(0, (int)filelength - 1);
                stream = request.GetResponse().GetResponseStream();

                bytesRead = stream.Read(buffSize, 0, 512);
                while (bytesRead > 0) {
                    fileStream.Write(buffSize, 0, bytesRead);
                    bytesRead = stream.Read(buffSize, 0, 512);
                    // Progress is added after each write using the count from the read just
                    // performed; the final zero-byte read adds nothing.
                    RunOnForm(delegate { pb.Value += bytesRead; pb.Update(); });
                }
                fileStream.Close();
                stream.Close();
            } catch {
                // Only the local file stream is closed here before the exception is rethrown to
                // the caller.
                fileStream.Close();
                WriteItemToGrid(false, filename + @"    更新失败", 0);

                throw;
            }
            WriteItemToGrid(false, @"    更新完毕" + filename, 0);
        }




        /// <summary>
        /// 处理数据库脚本文件
        /// </summary>
        public void UpdateDB() {
            // The database helper is built lazily and reused by later calls.
            if (dalVersioin == null) {
                dalVersioin = new DBHelper();
            }
            // Runs the whole script process; exceptions from it propagate out of UpdateDB.
            UpdateDBAccess();
            // hasupdate also reflects file updates from UpdateFiles when both ran on this form.
            if (hasupdate) {
                WriteItemToGrid(true, "解除警告#....第三方控件有更新,将会重新启动自动更新程序.....", 0);
                RunOnForm(delegate { lblstatus.Text = "解除警告#....第三方控件有更新,将会重新启动自动更新程序....."; });
            } else {
                WriteItemToGrid(true, @"无需更新", 0);
                RunOnForm(delegate { lblstatus.Text = "正在读取待更新的数据库文件';......"; });
            }
            // The bar is filled regardless of outcome, since per-script progress resets it each
            // time.
            RunOnForm(delegate { pb.Value = pb.Maximum; pb.Update(); });
        }

        /// <summary>
        /// 更新数据库文件
        /// 
        /// </summary>
        private void UpdateDBAccess() {
            // Same source selection as UpdateFiles: type 2 copies from a path, anything else
            // downloads over HTTP.
            bool IsFTP = Properties.Settings.Default.UpdateType == 2;
            XMLHelper xh = new XMLHelper();

            try {
                string url = GetRemoteURL();//path;
                if (IsFTP) {
                    // For the path source, Path.Combine appends "Release" with the platform
                    // separator before the trailing backslash is ensured.
                    url = Path.Combine(url, subpath.Substring(1));
                    if (url.Substring(url.Length - 1, 1) != @"\") {
                        url = url + @"\";
                    }
                } else {
                    // For HTTP, the subpath keeps its leading slash here and "/DBUpdate/" is
                    // added, so scripts live under the Release folder's DBUpdate subfolder.
                    if (url.Substring(url.Length - 1, 1) == @"/") {
                        url = url + subpath + @"/DBUpdate/";
                    } else {
                        url = url + @"/" + subpath + @"/DBUpdate/";
                    }
                }
                WriteItemToGrid(true, @"读取待更新的文件", 0);
                if (IsFTP) {
                    // The int third argument selects the script overload; 0 means plain download
                    // with no SQL execution.
                    DownloadFileFromLocal(url + @"DBUpdate.xml", @"DBUpdate.xml", 0);
                } else {
                    DownloadFileFromNet(url + @"DBUpdate.xml", @"DBUpdate.xml", 0);
                }
                // The downloaded DBUpdate.xml is deleted in both branches, so it never stays in
                // the working directory after this check.
                DataSet ds = xh.ReadXmlFromFile(@"DBUpdate.xml");
                if (ds == null || ds.Tables.Count == 0) {
                    File.Delete(@"DBUpdate.xml");
                    return;
                }
                File.Delete(@"DBUpdate.xml");
                // The first cell of the first table is the highest script number the server
                // offers; Convert throws if the table has no rows, which reaches the catch below.
                int maxUpdatedId = Convert.ToInt32(ds.Tables[0].Rows[0][0]);
                // The database's own record of the last applied script is the lower bound.
                int maxId = dalVersioin.GetMaxUpdateId();
                // Equal or lower server numbers mean the database is already current.
                if (maxUpdatedId <= maxId) {
                    WriteItemToGrid(true, @"无需更新", 0);
                    return;
                }
                hasupdate = true;
                // Scripts run strictly in ascending order, one per number. With the database at 5
                // and the server at 8, files 6.ssx, 7.ssx and 8.ssx are fetched and executed in
                // that order; a failure stops the loop, leaving the recorded version at the last
                // script that succeeded.
                for (int i = maxId + 1; i <= maxUpdatedId; i++) {
                    if (IsFTP) {
                        DownloadFileFromLocal(url + i.ToString() + @".ssx", i.ToString() + @".ssx", i);
                    } else {
                        DownloadFileFromNet(url + i.ToString() + @".ssx", i.ToString() + @".ssx", i);
                    }
                }
                WriteItemToGrid(true, @"更新完毕", 0);
            } catch {
                // An abort already requested on the worker is left to unwind without changing the
                // UI.
                if (th.ThreadState == System.Threading.ThreadState.AbortRequested) {
                    // 不做处理
                } else {
                    // Otherwise the busy flag is cleared so the form can close, the start button
                    // is re-enabled and the worker is aborted before the exception is rethrown.
                    this.IsDoing = false;

                    RunOnForm(delegate { lblstatus.Text = "解除警告#....更新失败,未能更新成功,请联系宏港软件客服........"; btnStart.Enabled = true; });
                    if (th != null) {
                        th.Abort();
                    }
                    throw;
                }

            }
        }



        /// <summary>
        /// Path-source download used for DBUpdate.xml and numbered scripts; updateid 0 only copies
        /// the file, while a positive id also runs its content as SQL and records that id as the
        /// database version.
        /// </summary>
        private void DownloadFileFromLocal(string strUrl, string filename, int updateid) {
            FileStream fs = null;
            FileStream fs2 = null;
            //写入进度条 0
            RunOnForm(delegate { pb.Value = 0; pb.Update(); });
            // Script runs are labelled by number in the status text, plain files by name.
            string title = updateid > 0 ? "数据库脚本[" + updateid.ToString() + "]" : filename;
            if (updateid > 0) {
                RunOnForm(delegate { lblstatus.Text = "更新数据库#" + title; });
                WriteItemToGrid(true, @"    执行" + title, 0);
            } else {
                RunOnForm(delegate { lblstatus.Text = "正在更新#" + filename; });
                WriteItemToGrid(true, @"    正在更新" + filename, 0);
            }
            try {
                fs = new FileStream(strUrl, FileMode.Open, FileAccess.Read);
                // The target is a bare name in the working directory, with no subdirectory and no
                // path check.
                fs2 = new FileStream(filename, FileMode.Create);
                long length = fs.Length;
                WriteItemToGrid(false, string.Empty, length);
                RunOnForm(delegate { pb.Maximum = (int)length; });
                byte[] btArray = new byte[fs.Length];

                int readTotal = 0;

                int iLen = (int)length;

                int iSize = 0;
                while (true) {
                    //按块读取，每次读到多少返回多少
                    iSize = fs.Read(btArray, readTotal, iLen);
                    if (iSize == 0)
                        break;

                    //记录累积的大小
                    readTotal += iSize;

                    RunOnForm(delegate { pb.Value += iSize; pb.Update(); });
                    //剩余多少
                    iLen -= iSize;

                    fs2.Write(btArray, readTotal - iSize, iSize);
                }
                // The script is read back from the same write stream, from its start, before the
                // file is deleted.
                if (updateid > 0) {
                    // ReadStringFromFileStream wraps the stream in a StreamReader and disposes it,
                    // which also closes fs2; the later Close calls then have no effect.
                    String _ReadNoteString = ReadStringFromFileStream(fs2);
                    if (_ReadNoteString.Length > 0) {
                        //执行脚本文件
                        dalVersioin.ExecuteSql(_ReadNoteString, false);
                        //更新DB
                        dalVersioin.UpdateDBVersion(updateid);
                    }
                    // Script files are removed after execution, so no .ssx files remain locally.
                    File.Delete(filename);
                }
                fs2.Close();
                fs.Close();
            } catch {
                if (fs != null) {
                    fs.Close();
                }
                if (fs2 != null) {
                    fs2.Close();
                }
                //执行异常退出
                if (updateid > 0) {
                    // Script failures and plain-file failures get different messages before the
                    // exception is rethrown to UpdateDBAccess.
                    WriteItemToGrid(false, title + @"    执行出错", 0);
                } else {
                    WriteItemToGrid(false, filename + @"    更新失败", 0);
                }
                throw;
            }
            if (updateid > 0) {
                WriteItemToGrid(false, @"    执行完毕" + title, 0);
            } else {
                WriteItemToGrid(false, @"    更新完毕" + filename, 0);
            }
        }

        /// <summary>
        /// 从网络获取文件更新脚本
        /// </summary>
        /// <param name="strUrl"></param>
        /// <param name="filename"></param>
        /// <param name="updateid"></param>
        private void DownloadFileFromNet(string strUrl, string filename, int updateid) {
            Stream stream = null;
            FileStream fileStream = null;
            Byte[] buffSize = new Byte[512];
            int bytesRead = 0;
            //写入进度条 0
            RunOnForm(delegate { pb.Value = 0; pb.Update(); });
            string title = updateid > 0 ? "数据库脚本[" + updateid.ToString() + "]" : filename;
            if (updateid > 0) {
                RunOnForm(delegate { lblstatus.Text = "更新数据库#" + title; });
                WriteItemToGrid(true, @"    执行" + title, 0);
            } else {
                RunOnForm(delegate { lblstatus.Text = "正在更新#" + filename; });
                WriteItemToGrid(true, @"    正在更新" + filename, 0);
            }

            // HTTP counterpart of the script-aware download; the file is created before the
            // request, in the working directory.
            fileStream = new FileStream(filename, FileMode.Create);
            try {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(strUrl);

                // As in the file overload, a first request gets the length and a second ranged
                // request gets the data.
                long filelength = request.GetResponse().ContentLength;

                WriteItemToGrid(false, string.Empty, filelength);
                // A zero or negative ContentLength skips the body transfer, leaving an empty file;
                // an empty script then yields an empty string and no SQL runs.
                if (filelength > 0) {
                    RunOnForm(delegate { pb.Maximum = (int)filelength; });
                    request.AddRange(0, (int)filelength - 1);
                    stream = request.GetResponse().GetResponseStream();

                    bytesRead = stream.Read(buffSize, 0, 512);
                    while (bytesRead > 0) {
                        fileStream.Write(buffSize, 0, bytesRead);
                        bytesRead = stream.Read(buffSize, 0, 512);
                        RunOnForm(delegate { pb.Value += bytesRead; pb.Update(); });
                    }
                    stream.Close();
                }
                // The version is only recorded when the script text is non-empty, so an empty
                // script file leaves the database version unchanged.
                if (updateid > 0) {
                    // Reading seeks the write stream back to its start, so the bytes just written
                    // are what is executed.
                    String _ReadNoteString = ReadStringFromFileStream(fileStream);
                    if (_ReadNoteString.Length > 0) {
                        //执行数据库脚本更新
                        dalVersioin.ExecuteSql(_ReadNoteString, false);
                        //更新DB
                        dalVersioin.UpdateDBVersion(updateid);
                    }
                    // The downloaded script is deleted whether or not it contained SQL.
                    File.Delete(filename);
                }
                fileStream.Close();
            } catch {
                fileStream.Close();
                if (updateid > 0) {
                    WriteItemToGrid(false, title + @"    执行失败", 0);
                } else {
                    WriteItemToGrid(false, filename + @"    更新失败", 0);
                }

                throw;
            }
            if (updateid > 0) {
                WriteItemToGrid(false, @"    执行完毕" + title, 0);
            } else {
                WriteItemToGrid(false, @"    更新完毕" + filename, 0);
            }
        }

        /// <summary>
        /// Decodes a whole stream into text, choosing the encoding from a byte-order mark and
        /// falling back to GBK. Streams shorter than two bytes give an empty string. The
        /// StreamReader closes the stream passed in.
        /// </summary>
        public static string ReadStringFromFileStream(FileStream stream) {
            if (stream == null)
                return string.Empty;
            if (stream.Length < 2)
                return string.Empty;
            // GBK is the default when no recognised mark is found.
            Encoding _Encoding = Encoding.GetEncoding("GBK");
            byte _ByteStart = 0, _ByteMiddle = 0, _ByteEnd = 0;
            // Seek returns the new position, 0, which is where reading restarts after the mark
            // check.
            long _StreamPostion = stream.Seek(0, SeekOrigin.Begin);
            _ByteStart = Convert.ToByte(stream.ReadByte());
            _ByteMiddle = Convert.ToByte(stream.ReadByte());
            // Third and fourth bytes are read only when present; the fourth is read and discarded.
            if (stream.Length >= 3) {
                _ByteEnd = Convert.ToByte(stream.ReadByte());
            }
            if (stream.Length >= 4) {
                Convert.ToByte(stream.ReadByte());
            }
            // FF FE selects little-endian UTF-16 unless the third byte is FF; FE FF selects
            // big-endian UTF-16.
            if (_ByteStart == 0xFF && _ByteMiddle == 0xFE && _ByteEnd != 0xFF) {
                _Encoding = Encoding.Unicode;
            } else if (_ByteStart == 0xFE && _ByteMiddle == 0xFF) {
                _Encoding = Encoding.BigEndianUnicode;
            } else if (_ByteStart == 0xEF && _ByteMiddle == 0xBB && _ByteEnd == 0xBF) {
                // EF BB BF selects UTF-8.
                _Encoding = Encoding.UTF8;
            }
            stream.Seek(_StreamPostion, SeekOrigin.Begin);
            string _ReadString;

            // StreamReader with this constructor also detects a byte-order mark itself, so the
            // mark is not part of the returned text.
            using (System.IO.StreamReader _Reader = new StreamReader(stream, _Encoding)) {

                _ReadString = _Reader.ReadToEnd();
            }

            return _ReadString;
        }
        /// <summary>
        /// 获取服务器地址
        /// </summary>
        /// <returns></returns>
        private string GetRemoteURL() {
            // The server address comes from application settings; a URL ending in "/" and one
            // without are both handled by the callers.
            return Properties.Settings.Default.ServerURL;
        }

        /// <summary>
        /// Throws IOException unless the file, and its subdirectory when given, resolve inside the
        /// current working directory. With the working directory C:\App, "lib\a.dll" resolves to
        /// C:\App\lib\a.dll and passes, while "..\a.dll" resolves to C:\a.dll and throws.
        /// </summary>
        private static void EnsureInCurrentDirectory(string path, string filename) {
            // A trailing separator is forced onto the base so "C:\App" does not also match a
            // sibling such as "C:\AppData".
            string baseDir = Path.GetFullPath(Directory.GetCurrentDirectory()).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string target = Path.GetFullPath(path.Length == 0 ? filename : path + @"\" + filename);
            bool inside = target.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
            // The subdirectory is checked separately because the callers create it with
            // Directory.CreateDirectory before any file is written.
            if (inside && path.Length > 0) {
                string dir = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                inside = dir.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
            }
            if (!inside) {
                throw new IOException("文件路径无效: " + (path.Length == 0 ? filename : path + @"\" + filename));
            }
        }

        /// <summary>
        /// 获取启动目录
        /// </summary>
        /// <returns></returns>
        private string GetCurrentDirectory() {
            // CodeBase is a file URI; Uri.LocalPath turns it back into an ordinary local directory
            // path.
            Uri localPath = new Uri(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase));

            return localPath.LocalPath;
           
        }

        private void WriteItemToGrid(bool addnew, string text, long length) {
        }

        /// <summary>
        /// 在窗口的线程上写控件(更新在自己的线程上运行)
        /// </summary>
        private void RunOnForm(MethodInvoker action) {
            // Invoke blocks the worker until the action has run on the form thread, so control
            // updates happen in the order they are issued.
            if (this.InvokeRequired) {
                this.Invoke(action);
            } else {
                action();
            }
        }

        /// <summary>
        /// 更新文件和数据库脚本
        /// 需利用线程进行刷新控件
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e) {
            // The button is disabled so a second click cannot start a parallel worker on the same
            // form and shared fields.
            btnStart.Enabled = false;
            // The update runs off the UI thread; all control access from it goes through
            // RunOnForm.
            th = new Thread(new ThreadStart(UpdateFileAndDB));
            th.Start();
        }



        /// <summary>
        /// Worker entry point: runs the file update, clears the busy flag and, in self-started
        /// mode, closes the form with OK. On failure it reports the message, re-enables Start and
        /// aborts itself.
        /// </summary>
        private void UpdateFileAndDB() {
            this.IsDoing = true;

            try {
                UpdateFiles();
                this.IsDoing = false;
                RunOnForm(delegate { btnStart.Enabled = true; });
                // Only in self-started mode does a successful run close the dialog automatically.
                if (_running) {
                    RunOnForm(delegate { this.DialogResult = DialogResult.OK; this.Close(); });
                }
            } catch (Exception ex) {
                // An abort requested on this thread unwinds silently; any other error is shown to
                // the user.
                if (th.ThreadState == System.Threading.ThreadState.AbortRequested) {
                    //不做处理   
                } else {
                    this.IsDoing = false;
                    RunOnForm(delegate {
                        lblstatus.Text = "解除警告#....更新失败，请重新启动解除警告程序......";
                        btnStart.Enabled = true;
                        MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    });
                    // The worker aborts its own thread after the error has been displayed.
                    if (th != null) {
                        th.Abort();
                    }
                }
            }
        }
        private void btnServerAddress_Click(object sender, EventArgs e) {
        }
        /// <summary>
        /// Close raises FormClosing, which asks first if an update is still running.
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e) {
            this.Close();
        }

        /// <summary>
        /// While the worker is busy, answering No cancels the close; otherwise a recorded update
        /// makes the dialog return OK to its caller.
        /// </summary>
        private void frmUpdateSmp_FormClosing(object sender, FormClosingEventArgs e) {
            if (this.IsDoing) {
                if (MessageBox.Show("更新程序已经更新,是否需要启动更新后的程序?", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
                    e.Cancel = true;
                }
            }
            if (e.Cancel) {
                return;
            }

            if (hasupdate) {
                this.DialogResult = DialogResult.OK;
            }
        }

        static string currentDeirectory = string.Empty;

        private void frmUpdateSmp_Shown(object sender, EventArgs e) {
            if (_running) {
                // Processes pending messages so the form paints before the worker starts.
                Application.DoEvents();

                //自行跟新程序
                try {
                    btnStart.Enabled = false;
                    // Self-started mode uses the same worker path as the Start button.
                    th = new Thread(new ThreadStart(UpdateFileAndDB));

                    th.Start();
                } catch { }
            }
        }
    }
}
