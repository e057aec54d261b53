/*
 * Wraps one shared FTPHelper in static members so forms can queue resource uploads, start or stop
 * background uploading and download resource files. InitFTP must run first. It builds the helper,
 * passes it the stored encryption flag and reloads saved upload tasks. It also rebuilds the helper
 * whenever the configured FTP server changes. The adding methods queue work and start uploading if
 * it is idle, while the download methods pass straight through to the helper.
 */
#region --=≈namespace *using*=≈--
using System.Data;
using System.Collections.Generic;
using TALVITOR.Utility.FTP;
using TALVITOR.DBUtility;
using TALVITOR.DAL;
using TALVITOR.Utility;
#endregion

namespace TALVITOR.Win.FTP
{
    /// <summary>
    /// FTP上传或下载辅助类(用于手动操作文件上传与下载)
    /// </summary>
    public class FTPUploadAsyncHelper
    {
        /// <summary>
        /// Single helper used by every static member; it stays null until InitFTP or LocalDirectory
        /// creates it.
        /// </summary>
        private static FTPHelper ftp;
        /// <summary>
        /// Kept apart from the helper so the flag survives when InitFTP replaces the helper with a
        /// new instance.
        /// </summary>
        private static bool _needEncryptWhenDownload;

        /// <summary>
        /// 是否需要加密图片
        /// </summary>
        public static bool NeedEncryptWhenDownload
        {
            get { return _needEncryptWhenDownload; }
            set
            {
                _needEncryptWhenDownload = value;
                if (ftp != null)
                {
                    // Pushes the change to a live helper; if none exists yet, InitFTP applies the
                    // stored value when it builds one.
                    ftp.NeedEncryptWhenDownload = value;
                }
            }
        }

        /// <summary>
        /// 初始化Ftp对象
        /// </summary>
        public static void InitFTP()
        {
            // A new helper is built on first use, or when PubConstant.FTPServer no longer matches
            // the helper's host after the server setting changes; otherwise the existing helper
            // and its queue are kept.
            if (ftp == null || ftp.ftp.Host != PubConstant.FTPServer)
            {
                ftp = new FTPHelper();
                ftp.NeedEncryptWhenDownload = _needEncryptWhenDownload;
                // Restores upload tasks saved to file so the new helper picks up earlier queued
                // work.
                ftp.LoadUploadTaskFromFile();
            }
        }

        /// <summary>
        /// 获取本地LogToFTP文件夹路径
        /// </summary>
        public static string LocalDirectory
        {
            get
            {
                if (ftp == null) InitFTP();
                return ftp.LocalDirectory;
            }
        }

        public static void StartFtpUploadAsync()
        {
            // Needs InitFTP to have run; a call while uploading is ignored, so only one upload run
            // starts.
            if(ftp.IsUploading) return;
            ftp.StartFtpUploadAsync(false);
        }
        /// <summary>
        /// Returns true both when a running upload is stopped and when nothing was uploading.
        /// </summary>
        public static bool EndFtpUploadAsync()
        {
            if (!ftp.IsUploading)
                return true;
            ftp.EndFtpUploadAsync();
            return true;
        }

        public static bool HasUploadTask
        {
            get
            {
                return ftp.UploadTaskQueue.Count > 0;
            }
        }

        /// <summary>
        /// 添加上传文件至上传任务列表中(自动开始异步上传正在任务)
        /// </summary>
        /// <param name="lstUploadTaskItem"></param>
        public static void AddUploadFileToTaskAsync(List<FtpUploadTaskItem> lstUploadTaskItem)
        {
            // If no helper has been initialized, the items are not queued and the call does
            // nothing.
            if (ftp == null) return;
            ftp.AddUploadFileToTaskAsync(lstUploadTaskItem);
            if (!ftp.IsUploading)
            {
                ftp.StartFtpUploadAsync(false);
            }
        }

        /// <summary>
        /// 添加要上传的文件至上传任务列表中(自动开始异步上传正在任务)
        /// </summary>
        /// <param name="resouceId"></param>
        /// <param name="tableName"></param>
        /// <param name="className"></param>
        /// <param name="localFileName"></param>
        /// <param name="buildThumbnailImageWidth"></param>
        public static void AddUploadFileToTaskAsync(int resouceId, string tableName, string className, string localFileName, int buildThumbnailImageWidth)
        {
            if (ftp == null) return;
            ftp.UploadFtpResourceFileAsync(resouceId, tableName, className, localFileName, buildThumbnailImageWidth);
            if (!ftp.IsUploading)
            {
                ftp.StartFtpUploadAsync(false);
            }
        }

        /// <summary>
        /// 下载指定的Ftp资源文件(根据Ftp服务器文件路径)
        /// </summary>
        /// <param name="tblFtpResource"></param>
        public static void DownloadFtpResourceFiles(DataTable tblFtpResource)
        {
            // Each row must supply id, ctablename, cclass and cextname; files download one after
            // another and the returned local paths are discarded.
            foreach (DataRow dr in tblFtpResource.Rows)
            {
                DownloadFtpResourceFile(
                    TypeConvert.ToInt(dr["id"]),
                    TypeConvert.ToString(dr["ctablename"]),
                    TypeConvert.ToString(dr["cclass"]),
                    TypeConvert.ToString(dr["cextname"]));
            }
        }

        /// <summary>
        /// 下载指定的Ftp资源文件(根据Ftp服务器文件路径)
        /// </summary>
        /// <param name="resouceId">ftpResource表的ID</param>
        /// <param name="tableName">表名</param>
        /// <param name="className">分类名</param>
        /// <param name="extName">扩展名</param>
        /// <returns>下载成功后本地文件路径,如果下载失败则返回null</returns>
        public static string DownloadFtpResourceFile(int resouceId, string tableName, string className, string extName)
        {
            // Returns the local path, or null on failure, straight from the helper; InitFTP must
            // have run.
            return ftp.DownloadFtpResourceFile(resouceId, tableName, className, extName);
        }
    }
}
