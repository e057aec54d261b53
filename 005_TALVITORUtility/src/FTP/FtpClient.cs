using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace TALVITOR.Utility.FTP
{
    /// <summary>
    /// FTP客户端（System.Net.FtpWebRequest）。
    /// 远程目录相对于登录后的目录，本地文件名相对于LocalDirectory。
    /// 服务器返回错误时抛出WebException，其Message中带有FTP状态码（例如550）。
    /// </summary>
    public class FtpClient
    {
        private string mHost;
        private int mPort;
        private string mUser;
        private string mPassword;
        private string mLocalDirectory = string.Empty;
        private string mRemoteDirectory = string.Empty;

        /// <summary>
        /// 每个FTP命令完成后触发，Message为服务器的应答
        /// </summary>
        public event EventHandler<FtpClientEventArgs> CommandCompleted;

        /// <summary>
        /// 文件上传完成后触发
        /// </summary>
        public event EventHandler<FtpUploadEventArgs> FileUploaded;

        public FtpClient(string host, int port, string user, string password)
        {
            mHost = host;
            mPort = port;
            mUser = user;
            mPassword = password;
        }

        public string Host
        {
            get { return mHost; }
        }

        public int Port
        {
            get { return mPort; }
        }

        /// <summary>
        /// 本地目录：上传、下载的文件名相对于此目录
        /// </summary>
        public string LocalDirectory
        {
            get { return mLocalDirectory; }
            set { mLocalDirectory = value ?? string.Empty; }
        }

        /// <summary>
        /// 远程目录，例如 "resourcefile/T/default"
        /// </summary>
        public string RemoteDirectory
        {
            get { return mRemoteDirectory; }
            set { mRemoteDirectory = value ?? string.Empty; }
        }

        /// <summary>
        /// 列出远程目录中与mask（*、?通配符）匹配的文件名
        /// </summary>
        /// <param name="mask">文件名通配符</param>
        /// <param name="createDirectory">远程目录不存在时是否创建（逐级创建）</param>
        public string[] ListDirectory(string mask, bool createDirectory)
        {
            List<string> names = new List<string>();
            try
            {
                string text = Encoding.UTF8.GetString(Execute(WebRequestMethods.Ftp.ListDirectory, string.Empty, null));
                Regex regex = new Regex("^" + Regex.Escape(mask).Replace("\\*", ".*").Replace("\\?", ".") + "$", RegexOptions.IgnoreCase);
                foreach (string line in text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    // Some servers list "dir/name"; only the name is compared and returned.
                    string name = line.Substring(line.LastIndexOf('/') + 1);
                    if (regex.IsMatch(name))
                    {
                        names.Add(name);
                    }
                }
            }
            catch (WebException ex)
            {
                if (!createDirectory || !IsUnavailable(ex))
                {
                    throw;
                }
                MakeRemoteDirectory();
            }
            return names.ToArray();
        }

        /// <summary>
        /// 上传本地文件到远程目录，远程文件名与本地文件名相同
        /// </summary>
        /// <param name="fileName">本地文件（完整路径或相对于LocalDirectory）</param>
        public void Upload(string fileName)
        {
            Upload(fileName, Path.GetFileName(fileName));
        }

        /// <summary>
        /// 上传本地文件到远程目录
        /// </summary>
        /// <param name="fileName">本地文件（完整路径或相对于LocalDirectory）</param>
        /// <param name="remoteFileName">远程文件名</param>
        public void Upload(string fileName, string remoteFileName)
        {
            string localFileName = Path.Combine(mLocalDirectory, fileName);
            Execute(WebRequestMethods.Ftp.UploadFile, remoteFileName, File.ReadAllBytes(localFileName));
            EventHandler<FtpUploadEventArgs> handler = FileUploaded;
            if (handler != null)
            {
                handler(this, new FtpUploadEventArgs(localFileName, remoteFileName));
            }
        }

        /// <summary>
        /// 下载远程目录中的文件到LocalDirectory，同名文件被覆盖
        /// </summary>
        /// <param name="remoteFileName">远程文件名</param>
        public void Download(string remoteFileName)
        {
            // The file is written only after the whole download, so a failed one leaves no file.
            byte[] data = Execute(WebRequestMethods.Ftp.DownloadFile, remoteFileName, null);
            File.WriteAllBytes(Path.Combine(mLocalDirectory, remoteFileName), data);
        }

        /// <summary>
        /// 删除远程目录中的文件
        /// </summary>
        /// <param name="remoteFileName">远程文件名</param>
        public void DeleteFile(string remoteFileName)
        {
            Execute(WebRequestMethods.Ftp.DeleteFile, remoteFileName, null);
        }

        private void MakeRemoteDirectory()
        {
            string directory = string.Empty;
            foreach (string part in mRemoteDirectory.Split(new char[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries))
            {
                directory += part + "/";
                try
                {
                    Execute(WebRequestMethods.Ftp.MakeDirectory, directory, null);
                }
                catch (WebException ex)
                {
                    // The level exists already.
                    if (!IsUnavailable(ex))
                    {
                        throw;
                    }
                }
            }
        }

        private static bool IsUnavailable(WebException ex)
        {
            FtpWebResponse response = ex.Response as FtpWebResponse;
            return (response != null && response.StatusCode == FtpStatusCode.ActionNotTakenFileUnavailable)
                || ex.Message.IndexOf("550") != -1;
        }

        /// <summary>
        /// 执行一个FTP命令，返回下载的数据
        /// </summary>
        /// <param name="method">WebRequestMethods.Ftp的命令</param>
        /// <param name="name">远程目录下的文件名；MakeDirectory时为相对于根的目录</param>
        /// <param name="upload">要上传的数据</param>
        private byte[] Execute(string method, string name, byte[] upload)
        {
            string path = method == WebRequestMethods.Ftp.MakeDirectory ? name : CombineRemotePath(name);
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(BuildUri(path));
            request.Method = method;
            request.Credentials = new NetworkCredential(mUser, mPassword);
            request.UseBinary = true;
            request.UsePassive = true;
            request.KeepAlive = false;
            if (upload != null)
            {
                request.ContentLength = upload.Length;
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(upload, 0, upload.Length);
                }
            }
            using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
            {
                MemoryStream data = new MemoryStream();
                using (Stream stream = response.GetResponseStream())
                {
                    if (stream != null)
                    {
                        stream.CopyTo(data);
                    }
                }
                EventHandler<FtpClientEventArgs> handler = CommandCompleted;
                if (handler != null)
                {
                    handler(this, new FtpClientEventArgs(response.StatusDescription));
                }
                return data.ToArray();
            }
        }

        private string CombineRemotePath(string name)
        {
            string directory = mRemoteDirectory.Replace('\\', '/').Trim('/');
            if (directory.Length == 0)
            {
                return name;
            }
            return directory + "/" + name;
        }

        private Uri BuildUri(string path)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("ftp://").Append(mHost).Append(':').Append(mPort).Append('/');
            string[] parts = path.Split('/');
            for (int i = 0; i < parts.Length; i++)
            {
                if (i > 0)
                {
                    sb.Append('/');
                }
                sb.Append(Uri.EscapeDataString(parts[i]));
            }
            return new Uri(sb.ToString());
        }
    }
}
