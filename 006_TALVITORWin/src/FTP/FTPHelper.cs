/*
 * Moves files between the local disk and an FTP server through one shared FtpClient. Resource
 * files live remotely under "resourcefile/<table>/<class>" as resource id plus extension, and are
 * kept in a local cache under LocalDirectory with the same name. Plain files can go to any remote
 * folder. The synchronous methods lock on the instance, set the client's directories and then
 * transfer, and they treat an FTP 550 reply as "no such file". For queued uploads,
 * UploadFtpResourceFileAsync copies a file into the cache and enqueues it, a timer drains the
 * queue, and EndFtpUploadAsync saves what is left to FTPUploadTask.xml, which
 * LoadUploadTaskFromFile reads back.
 */
using System;
using System.Data;
using System.IO;
using System.Threading;
using TALVITOR.Utility;
using TALVITOR.Utility.DEncrypt;
using TALVITOR.Utility.FTP;
using TALVITOR.DBUtility;
using System.Collections.Generic;

namespace TALVITOR.Win.FTP
{
    /// <summary>
    /// Windows平台FTP访问帮助类
    /// </summary>
    public class FTPHelper
    {
        /// <summary>
        /// The one client keeps its remote and local directories between calls, so each operation
        /// below sets them first. The background timer also changes RemoteDirectory, so each
        /// operation runs under lock (this), as a timer pass does.
        /// </summary>
        public FtpClient ftp;

        // 定义要加载的FTP图片在本地是否需要加密解密操作
        public Boolean NeedEncryptWhenDownload = false;

        // 上传的线程
        Timer t_upload = null;

        /// <summary>
        /// 上传文件的任务列表
        /// </summary>
        public Queue<FtpUploadTaskItem> UploadTaskQueue;

        //初始化FTP客户端
        public FTPHelper()
        {
            // The connection settings are read from PubConstant once, and the same client object
            // is reused by every operation for the life of this instance.
            ftp = new FtpClient(
                    PubConstant.FTPServer,
                    PubConstant.FTPPort,
                    PubConstant.FTPUser,
                    PubConstant.FTPPassword
                    );
        }

        public string LocalDirectory
        {
            get
            {
                // Root of the local resource cache, with a trailing separator; for example, a
                // current directory of C:\App gives "C:\App\resourcefile\".
                return Path.Combine(FileHelper.GetCurrentDirectory(), "resourcefile") + Path.DirectorySeparatorChar;
            }
        }

        #region 本类使用的私有方法

        /// <summary>
        /// 根据参数值将上传文件存储到FTP目录中
        /// 影响：Ftp的远程目录相关参数
        /// </summary>
        /// <param name="resouceId">（间接 是该资源的ID 0 表示没记录数据库）</param>
        /// <param name="tableName">该资源对应的数据表的名称</param>
        /// <param name="className">该资源对应的业务类型，默认为空，以“default”区分</param>
        /// <param name="localFileName">本地文件的完整路径</param>
        public void UploadFtpResourceFile(int resouceId, string tableName, string className, string localFileName)
        {
            // A null className throws here. An empty one maps to "default", so the remote path
            // always has three segments.
            if (className.Length == 0)
            {
                className = "default";
            }
            lock (this)
            {
                // 打开FTP文件目录
                ftp.LocalDirectory = Path.GetDirectoryName(localFileName);
                // For example, tableName "T" and an empty className give "resourcefile/T/default".
                ftp.RemoteDirectory = "resourcefile/" + tableName + "/" + className;
                ftp.ListDirectory("*.abc", true);// 如果远程目录不存在，则根据相关参数来创建目录
                string sSourceFileTitle = Path.GetFileName(localFileName);
                // The file is uploaded by its bare name, relative to ftp.LocalDirectory, and
                // stored remotely as id plus extension; for example, C:\pics\a.jpg with id 15
                // becomes remote "15.jpg". It is then copied unchanged into the cache as "15.jpg",
                // because width 0 means no thumbnail.
                string sExentsion = Path.GetExtension(localFileName);

                //远程文件名：根据本地文件名判断
                ftp.Upload(sSourceFileTitle, resouceId.ToString() + sExentsion);
                //本地文件存为 图片ID.扩展名 备用
                CopyLocalFile(localFileName, resouceId, sExentsion, 0);
            }
        }

        /// <summary>
        /// 创建图片到本地文件
        /// </summary>
        /// <param name="sourceFileName"></param>
        /// <param name="resouceId"></param>
        /// <param name="extName"></param>
        /// <param name="buildThumbnailImageWidth">宽度大于0</param>
        /// <returns></returns>
        private string CopyLocalFile(string sourceFileName, int resouceId, string extName, int buildThumbnailImageWidth)
        {
            //判断本地目录是否存在
            string sLocalDirectory = LocalDirectory;
            // The cache folder is created on first use, so callers need not prepare it.
            if (!Directory.Exists(sLocalDirectory))
            {
                Directory.CreateDirectory(sLocalDirectory);
            }
            // The cache name depends only on id and extension, so a later file for the same id
            // replaces the earlier one.
            string sTagetFileName = Path.Combine(sLocalDirectory, resouceId.ToString() + extName);
            //源文件存为 图片ID.扩展名 备用
            //保存压缩后的文件
            if (buildThumbnailImageWidth > 0)
            {
                // The image is decoded only when a thumbnail width is given; with width 0 or less
                // the file is copied byte for byte.
                System.Drawing.Image img = System.Drawing.Image.FromFile(sourceFileName);
                try
                {
                    // An image that is not wider than the requested width is copied as is. For
                    // example, a request of 200 scales an 800-pixel-wide image, but a
                    // 150-pixel-wide image is copied unchanged.
                    if (img.Width <= buildThumbnailImageWidth)
                    {
                        File.Copy(sourceFileName, sTagetFileName, true);
                    }
                    else
                    {
                        System.Drawing.Image ts = ImageHelper.BuildThumbnailImage(img, buildThumbnailImageWidth);
                        if (File.Exists(sTagetFileName))
                        {
                            // Any cached file under the target name is removed before the
                            // thumbnail is saved in its place.
                            File.Delete(sTagetFileName);
                        }
                        ts.Save(sTagetFileName);
                        ts.Dispose();
                    }
                }
                catch
                {
                    throw;
                }
                finally
                {
                    // Image.FromFile keeps the source file open until the image is disposed, so
                    // disposing here releases it even when scaling or saving throws.
                    img.Dispose();
                }
            }
            else
            {
                File.Copy(sourceFileName, sTagetFileName, true);
            }
            // The cache path is returned; the queued upload sends this copy, not the caller's
            // original.
            return sTagetFileName;
        }
        #endregion

        #region 下载图片资源的分级代码

        /// <summary>
        /// 根据 PrivateResourceId 在本地缓存中获取FTP图片资源，如果文件不存在，则下载
        /// </summary>
        /// <param name="resouceId"></param>
        /// <param name="tableName"></param>
        /// <param name="className"></param>
        /// <param name="extName"></param>
        /// <param name="backColor">要替换的背景色</param>
        /// <returns></returns>
        public System.Drawing.Image GetFTPImage(int resouceId, string tableName, string className, string extName, System.Drawing.Color backColor, bool mustDownload)
        {
            // This is the unencrypted cache name, id plus extension, such as "15.jpg".
            string sFileName = Path.Combine(LocalDirectory, resouceId + extName);
            // 如果本地不存在该图片资源
            if (mustDownload || !File.Exists(sFileName))
            {
                // The result is an empty string when the server has no such file, and a name
                // ending in "_" when the download was encrypted.
                sFileName = DownloadFtpResourceFile(resouceId, tableName, className, extName);
            }
            if (sFileName.Length > 0)
            {
                // The last argument is true only for a name ending in "_", which is the encrypted
                // copy that DownloadFtpResourceFile produces.
                return ImageHelper.FromFile(sFileName, backColor, sFileName.EndsWith("_"));
            }
            // Null means the image exists neither in the cache nor on the server.
            return null;
        }

        /// <summary>
        /// 将FTP服务器上的资源文件下载到本地
        /// 根据参数值从FTP目录中下载文件
        /// </summary>
        /// <param name="resouceId">（间接 是该资源的ID）</param>
        /// <param name="tableName">该资源对应的数据表的名称</param>
        /// <param name="className">该资源对应的业务类型，默认为空，以“default”区分</param>
        /// <param name="extName">下载及本地存储时，文件名的扩展名</param>
        public string DownloadFtpResourceFile(int resouceId, string tableName, string className, string extName)
        {
            if (className.Length == 0)
            {
                className = "default";
            }

            lock (this)
            {
                // 开始下载的FTP图片 ，可以在本端存放
                ftp.LocalDirectory = LocalDirectory;
                // The cache folder must exist before the client writes the downloaded file into
                // it.
                if (!Directory.Exists(ftp.LocalDirectory))
                {
                    Directory.CreateDirectory(ftp.LocalDirectory);
                }
                // This is the path where the code expects the download to land, inside the
                // client's local directory.
                string sFileName = Path.Combine(ftp.LocalDirectory, resouceId + extName);

                ftp.RemoteDirectory = "resourcefile/" + tableName + "/" + className;
                try
                {
                    ftp.Download(resouceId + extName);
                    // The encrypted copy is written as name plus "_" and the plain file is
                    // deleted, so only the encrypted form remains. The returned path is then, for
                    // example, "...\resourcefile\15.jpg_".
                    if (this.NeedEncryptWhenDownload)
                    {
                        // 加密本地文件
                        FileDEncrypt.EncryptFile(sFileName, sFileName + "_");
                        File.Delete(sFileName);
                        sFileName += "_";
                    }
                    return sFileName;
                }
                catch (System.Net.WebException ex)
                {
                    //如果文件不存在,返回550
                    if (ex.Message.IndexOf("550") != -1)
                    {
                        // A 550 reply is detected by its text in the exception message, and a
                        // missing remote file yields an empty string instead of an error.
                        return string.Empty;
                    }
                    else
                    {
                        // Any other web error goes back to the caller.
                        throw ex;
                    }
                }
            }
        }
        /// <summary>
        /// 删除指定类型的图片 resourcefile/0000/000000/resourceId.jpg:ResourceId_path
        /// </summary>
        /// <param name="resouceId"></param>
        /// <param name="tableName"></param>
        /// <param name="className"></param>
        /// <param name="extName"></param>
        public void DeleteFtpResourceFile(int resouceId, string tableName, string className, string extName)
        {
            if (className.Length == 0)
            {
                className = "default";
            }
            lock (this)
            {
                ftp.RemoteDirectory = "resourcefile/" + tableName + "/" + className;
                try
                {
                    // The remote name is built the same way as in the upload, id plus extension.
                    ftp.DeleteFile(resouceId.ToString() + extName);
                }
                catch (System.Net.WebException ex)
                {
                    // A 550 reply is swallowed, so deleting a file that is already gone is not an
                    // error.
                    if (ex.Message.IndexOf("550") == -1)
                    {
                        throw ex;
                    }
                }
            }
        }
        #endregion

        #region 针对指定目录的文件（不用考虑加密，为正常的非图片文件）
        /// <summary>
        /// 上传FTP服务器文件
        /// </summary>
        /// <param name="remoteDiretory">远程仓库目录</param>
        /// <param name="localFileFullName">本地文件名（路径中的目录名用于创建远程目录）</param>
        public void UploadFtpFile(string remoteDiretory, string localFileFullName)
        {
            lock (this)
            {
                // 打开FTP文件目录
                ftp.LocalDirectory = Path.GetDirectoryName(localFileFullName);
                // The client's local directory is set to the file's folder so that Upload can find
                // the file by its bare name.
                ftp.RemoteDirectory = remoteDiretory;
                // 如果远程目录不存在，则根据相关参数来创建目录
                ftp.ListDirectory("*.abc", true);
                string sSourceFileTitle = Path.GetFileName(localFileFullName);

                // The remote file keeps the local file name; for example, D:\x\report.txt is
                // stored as "report.txt" in remoteDiretory.
                ftp.Upload(sSourceFileTitle, sSourceFileTitle);
            }
        }

        /// <summary>
        /// 下载FTP服务器文件
        /// </summary>
        /// <param name="remoteDiretory">远程仓库目录</param>
        /// <param name="localFileFullName">本地文件名（路径中的目录名为本地存储目录）</param>
        public void DownloadFtpFile(string remoteDiretory, string localFileFullName)
        {
            lock (this)
            {
                // 打开FTP文件目录
                ftp.LocalDirectory = Path.GetDirectoryName(localFileFullName);
                // The target folder is created so the download has somewhere to land.
                if (!Directory.Exists(ftp.LocalDirectory))
                {
                    Directory.CreateDirectory(ftp.LocalDirectory);
                }
                ftp.RemoteDirectory = remoteDiretory;
                try
                {
                    string sSourceFileTitle = Path.GetFileName(localFileFullName);
                    ftp.Download(sSourceFileTitle);
                    if (this.NeedEncryptWhenDownload)
                    {
                        // When encryption is on, only name plus "_" is left afterwards, so the
                        // path the caller passed no longer exists.
                        localFileFullName = Path.Combine(ftp.LocalDirectory, sSourceFileTitle);
                        // 加密本地文件
                        FileDEncrypt.EncryptFile(localFileFullName, localFileFullName + "_");
                        File.Delete(localFileFullName);
                    }
                }
                catch (System.Net.WebException ex)
                {
                    if (ex.Message.IndexOf("550") != -1)
                    {
                        // A missing remote file returns quietly and creates no local file; callers
                        // can tell only by checking the disk.
                        return;
                    }
                    else
                    {
                        throw ex;
                    }
                }
            }
        }

        /// <summary>
        /// 删除指定路径的文件
        /// </summary>
        /// <param name="remoteDiretory">远程目录</param>
        /// <param name="filename">远程文件名</param>
        public void DeleteFtpFile(string remoteDiretory, string filename)
        {
            lock (this)
            {
                ftp.RemoteDirectory = remoteDiretory;
                try
                {
                    ftp.DeleteFile(filename);
                }
                catch (System.Net.WebException ex)
                {
                    // Errors other than 550 propagate; a missing file is ignored.
                    if (ex.Message.IndexOf("550") == -1)
                    {
                        throw ex;
                    }
                }
            }
        }
        #endregion

        #region 异步上传

        /// <summary>
        /// 启动线程开始上传
        /// </summary>
        /// <param name="readTaskFromFile">是否从未完成的记录中读取</param>
        public void StartFtpUploadAsync(bool readTaskFromFile)
        {
            try
            {
                // A second start while the timer exists does nothing.
                if (t_upload != null)
                {
                    return;
                }
                // With false, the queue is left as it is and may still be null. In that case each
                // timer pass returns at once until something creates the queue.
                if (readTaskFromFile)
                {
                    LoadUploadTaskFromFile();
                }
                // The first pass runs after 1 second and then every 3 seconds on thread-pool
                // threads. Passes that overlap are serialised by the lock in FTPUploadToServer.
                t_upload = new Timer(FTPUploadToServer, null, 1000, 3000);
            }
            catch (Exception ex)
            {
                // Errors are shown to the user, not thrown.
                MsgBox.ShowErrorMessage(ex.Message, "读取下载文件");
            }
        }

        public bool IsUploading
        {
            get
            {
                // True from StartFtpUploadAsync until EndFtpUploadAsync, whether or not anything
                // is queued.
                return t_upload != null;
            }
        }

        /// <summary>
        /// 结束线程并上传所有任务
        /// </summary>
        public void EndFtpUploadAsync()
        {
            try
            {
                if (t_upload == null)
                {
                    return;
                }
                try
                {
                    // A period of -1 (Timeout.Infinite) stops further callbacks before the timer
                    // is disposed.
                    t_upload.Change(-1, -1);
                    t_upload.Dispose();
                    // Setting the field to null lets StartFtpUploadAsync create a new timer later.
                    t_upload = null;
                }
                catch
                { }
                // A pass still running holds the lock; the queue is sent and saved after it.
                lock (this)
                {
                    // ---------------------------------------------------------------
                    // 如果线程结束时，任务队列中还有任务，则弹出进度条形状在同步进行上传
                    if (UploadTaskQueue.Count > 0)
                    {
                        try
                        {
                            // The dialog receives this helper so it can send the remaining queue
                            // synchronously before the method continues.
                            frmFtpUploadByTaskQueue f = new frmFtpUploadByTaskQueue(this);
                            if (!f.IsDisposed)
                            {
                                f.ShowDialog();
                            }
                        }
                        catch (Exception ex)
                        {
                            MsgBox.ShowErrorMessage( ex.Message, "FTP上传");
                        }
                    }
                    // Whatever is still queued is written to FTPUploadTask.xml. Writing it also
                    // dequeues every task, so the queue is empty afterwards.
                    AddUploadTaskToFile();
                }
            }
            catch (Exception ex)
            {
                // A null UploadTaskQueue makes the Count check throw, and that error ends up here
                // as a message box.
                MsgBox.ShowErrorMessage(ex.Message, "FTP上传");
            }
        }

        /// <summary>
        /// 计时开始循环上传
        /// </summary>
        /// <param name="state"></param>
        private void FTPUploadToServer(object state)
        {
            lock (this)
            {
                if (UploadTaskQueue == null || UploadTaskQueue.Count == 0)
                {
                    return;
                }
                // The count is taken once, so tasks re-enqueued after a failure are not retried in
                // the same pass. For example, with 3 tasks of which 1 fails, the pass ends with
                // that 1 task queued for the next tick.
                int iLen = UploadTaskQueue.Count;
                for (int i = 0; i < iLen; i++)
                {
                    if (UploadTaskQueue.Count == 0)
                    {
                        break;
                    }
                    FtpUploadTaskItem task = UploadTaskQueue.Dequeue();
                    // A task whose file is missing ends the whole pass at once. That task has
                    // already been dequeued and is not put back.
                    if (task.LocalFileName == null || task.LocalFileName.Length == 0 || !File.Exists(task.LocalFileName))
                    {
                        return;
                    }
                    try
                    {
                        // The remote directory is switched, and listed so it can be created, only
                        // when it differs from the current one. An empty RemoteDirectory uploads
                        // into whatever directory is current.
                        if (task.RemoteDirectory.Length > 0 && ftp.RemoteDirectory != task.RemoteDirectory)
                        {
                            ftp.RemoteDirectory = task.RemoteDirectory;
                            ftp.ListDirectory("*.abc", true);
                        }
                        ftp.Upload(task.LocalFileName);
                    }
                    catch
                    {
                        // Any failure puts the task at the tail of the queue for a later pass.
                        UploadTaskQueue.Enqueue(task);
                    }
                }
            }
        }

        /// <summary>
        /// 根据参数值将上传文件存储到FTP目录中
        /// 上传任务按照文件路径存入任务队列，此功能单独执行，必须启动线程后才会执行相关逻辑
        /// </summary>
        /// <param name="resouceId">（间接 是该资源的ID）</param>
        /// <param name="tableName">该资源对应的数据表的名称</param>
        /// <param name="className">该资源对应的业务类型，默认为空，以“default”区分</param>
        /// <param name="localFileName">本地文件的完整路径</param>
        /// <param name="buildThumbnailImageWidth">对文件加工（创建图片的小图 其他大小中扩展名最好改成'_）</param>
        public void UploadFtpResourceFileAsync(int resouceId, string tableName, string className, string localFileName, int buildThumbnailImageWidth)
        {
            if (className.Length == 0)
            {
                className = "default";
            }
            // 远程目录名用于创建 FtpUploadTaskItem
            string sRemoteDirectory = "resourcefile/" + tableName + "/" + className;
            // The queue is created on first use from the saved task file, so tasks left over from
            // an earlier run are picked up.
            if (UploadTaskQueue == null)
            {
                LoadUploadTaskFromFile();
            }
            string sExentsion = Path.GetExtension(localFileName);
            // 本地文件存为 图片ID.扩展名 备用
            localFileName = CopyLocalFile(localFileName, resouceId, sExentsion, buildThumbnailImageWidth);
            FtpUploadTaskItem task = new FtpUploadTaskItem(sRemoteDirectory, localFileName);
            // The timer pass dequeues and re-enqueues on a thread-pool thread under this lock.
            lock (this)
            {
                UploadTaskQueue.Enqueue(task);//加入列队
            }
        }
        /// <summary>
        /// 将文件集加入上传任务队列
        /// </summary>
        /// <param name="lstUploadTaskItem"></param>
        public void AddUploadFileToTaskAsync(List<FtpUploadTaskItem> lstUploadTaskItem)
        {
            // UploadTaskQueue must already exist, through LoadUploadTaskFromFile or an earlier
            // queued upload; otherwise Enqueue throws.
            lock (this)
            {
                foreach (FtpUploadTaskItem task in lstUploadTaskItem)
                {
                    UploadTaskQueue.Enqueue(task);
                }
            }
        }
        /// <summary>
        /// 从文件中读取未完成的上传任务
        /// </summary>
        public void LoadUploadTaskFromFile()
        {
            if (UploadTaskQueue != null)
            {
                // Anything already queued is discarded and replaced by the saved contents.
                UploadTaskQueue.Clear();
            }
            else
            {
                UploadTaskQueue = new Queue<FtpUploadTaskItem>();
            }
            // This is the same path that AddUploadTaskToFile writes.
            string sFileName = Path.Combine(FileHelper.GetCurrentDirectory(), "FTPUploadTask.xml");
            if (File.Exists(sFileName))
            {
                XMLHelper objHelper = new XMLHelper();
                DataSet ds = objHelper.ReadXmlFromFile(sFileName);
                if (ds.Tables.Count > 0)
                {
                    DataTable dt = ds.Tables[0];
                    //赋值
                    foreach (DataRow runtimeRow in dt.Rows)
                    {
                        // Column 0 holds the remote directory and column 1 the local path,
                        // matching the order AddUploadTaskToFile writes them in.
                        UploadTaskQueue.Enqueue(new FtpUploadTaskItem(runtimeRow[0].ToString(), runtimeRow[1].ToString()));
                    }
                }
            }
        }
        /// <summary>
        /// 临时记录没有上传到服务器的文件目录
        /// </summary>
        public void AddUploadTaskToFile()
        {
            DataSet oFileTmpDS = new DataSet();
            try
            {
                DataTable oDataTable = new DataTable("uploadtask");
                oDataTable.Columns.Add("sRemoteDirectory", typeof(string));
                oDataTable.Columns.Add("sLocalFileName", typeof(string));
                if (UploadTaskQueue != null)
                {
                    // The queue is drained to build the table. The file is always rewritten, with
                    // an empty table when nothing is pending, so a later load restores nothing
                    // stale.
                    int iCount = UploadTaskQueue.Count;
                    for (int i = 0; i < iCount; i++)
                    {
                        FtpUploadTaskItem task = UploadTaskQueue.Dequeue();
                        oDataTable.Rows.Add(task.RemoteDirectory, task.LocalFileName);
                    }
                }
                oFileTmpDS.Tables.Add(oDataTable);
                XMLHelper objHelper = new XMLHelper();
                objHelper.WriteXmlToFile(oFileTmpDS, Path.Combine(FileHelper.GetCurrentDirectory(), "FTPUploadTask.xml"));
            }
            catch (Exception)
            {
                // Errors are rethrown unchanged to the caller.
                throw;
            }
        }

        /// <summary>
        /// 将上传完的记录写入一个文件
        /// </summary>
        /// <param name="remoteDirectory"></param>
        /// <param name="uploadFileName"></param>
        public void TestFinishUploadTask(string remoteDirectory, string uploadFileName)
        {
            // This log file is separate from FTPUploadTask.xml and grows by one row per call.
            string uploadtasklogfile = FileHelper.GetCurrentDirectory() + "\\FTPUploadTaskLog.xml";
            DataSet resultds = null;
            DataTable dt = null;
            XMLHelper objHelper = new XMLHelper();
            if (File.Exists(uploadtasklogfile))
            {
                resultds = objHelper.ReadXmlFromFile(uploadtasklogfile);
                // The first table of the existing file is reused, and new rows are appended to it.
                dt = resultds.Tables[0];
                // 用于测试
                if (dt.Columns.Count != 2)
                {
                    // A table without exactly two columns has its file deleted, but the row below
                    // is still added to that table and written back.
                    File.Delete(uploadtasklogfile);
                }
            }
            else
            {
                dt = new DataTable();
                dt.TableName = "uploadtask";
                dt.Columns.Add("sRemoteDirectory", typeof(string));
                dt.Columns.Add("sLocalFileName", typeof(string));
                resultds = new DataSet();
                resultds.Tables.Add(dt);
            }
            // 用于测试
            dt.Rows.Add(remoteDirectory, uploadFileName);
            // The whole data set is rewritten on every call.
            objHelper.WriteXmlToFile(resultds, uploadtasklogfile);
            // The caller's thread is blocked for 5 seconds after the write.
            Thread.Sleep(5000);
        }
        #endregion
    }
}
