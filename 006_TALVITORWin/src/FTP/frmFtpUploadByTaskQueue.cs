using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using TALVITOR.Utility.FTP;
using TALVITOR.Win.Forms;

namespace TALVITOR.Win.FTP
{
    /// <summary>
    /// FTP上传：列出上传任务队列中的文件，逐个同步上传并显示进度；上传失败的任务留在队列中
    /// </summary>
    public partial class frmFtpUploadByTaskQueue : CLForm
    {
        private FTPHelper _ftpHelper;
        private DataTable _tblTask;
        private bool _uploading = false;
        private bool _stop = false;

        public frmFtpUploadByTaskQueue(FTPHelper ftpHelper)
        {
            InitializeComponent();
            _ftpHelper = ftpHelper;
            _tblTask = new DataTable();
            _tblTask.Columns.Add("cremotedirectory", typeof(string));
            _tblTask.Columns.Add("clocalfilename", typeof(string));
            _tblTask.Columns.Add("cstatus", typeof(string));
            if (_ftpHelper.UploadTaskQueue != null)
            {
                foreach (FtpUploadTaskItem task in _ftpHelper.UploadTaskQueue)
                {
                    _tblTask.Rows.Add(task.RemoteDirectory, task.LocalFileName, "等待");
                }
            }
            grid.DataSource = _tblTask;
            progressBar1.Maximum = Math.Max(_tblTask.Rows.Count, 1);
        }

        private void frmFtpUploadByTaskQueue_Shown(object sender, EventArgs e)
        {
            Application.DoEvents();
            UploadTasks();
        }

        /// <summary>
        /// Uploads each queued task once, in queue order. A task whose local file is gone is
        /// dropped; a failed upload goes back to the queue, so the caller can keep it for later.
        /// </summary>
        public void UploadTasks()
        {
            _uploading = true;
            btnClose.Text = "停止(&S)";
            int failed = 0;
            try
            {
                int count = _ftpHelper.UploadTaskQueue == null ? 0 : _ftpHelper.UploadTaskQueue.Count;
                for (int i = 0; i < count && !_stop; i++)
                {
                    FtpUploadTaskItem task = _ftpHelper.UploadTaskQueue.Dequeue();
                    DataRow dr = i < _tblTask.Rows.Count ? _tblTask.Rows[i] : _tblTask.Rows.Add(task.RemoteDirectory, task.LocalFileName, "");
                    dr["cstatus"] = "正在上传";
                    gvTask.FocusedRowHandle = i;
                    Application.DoEvents();
                    if (task.LocalFileName == null || task.LocalFileName.Length == 0 || !File.Exists(task.LocalFileName))
                    {
                        dr["cstatus"] = "文件不存在";
                    }
                    else
                    {
                        try
                        {
                            // The remote directory is created when missing, as the background
                            // upload does.
                            if (task.RemoteDirectory.Length > 0 && _ftpHelper.ftp.RemoteDirectory != task.RemoteDirectory)
                            {
                                _ftpHelper.ftp.RemoteDirectory = task.RemoteDirectory;
                                _ftpHelper.ftp.ListDirectory("*.abc", true);
                            }
                            _ftpHelper.ftp.Upload(task.LocalFileName);
                            dr["cstatus"] = "完成";
                        }
                        catch (Exception ex)
                        {
                            _ftpHelper.UploadTaskQueue.Enqueue(task);
                            dr["cstatus"] = "失败:" + ex.Message;
                            failed++;
                        }
                    }
                    progressBar1.Value = Math.Min(i + 1, progressBar1.Maximum);
                    Application.DoEvents();
                }
            }
            finally
            {
                _uploading = false;
                btnClose.Text = "关闭(&C)";
            }
            lblMessage.Text = failed == 0 ? "上传完成。" : failed.ToString() + "个文件上传失败，下次启动时再上传。";
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // While uploading the button stops after the current file; afterwards it closes.
            if (_uploading)
            {
                _stop = true;
                return;
            }
            this.Close();
        }

        private void frmFtpUploadByTaskQueue_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_uploading)
            {
                _stop = true;
                e.Cancel = true;
            }
        }
    }
}
