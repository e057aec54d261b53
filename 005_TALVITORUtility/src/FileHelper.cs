/*
 * Static helpers for file-system work: resolving paths against the executing assembly's folder,
 * reading and writing text and bytes, passing file lists through the Windows clipboard, toggling a
 * logon startup entry in the registry, and launching files or URLs through the shell.
 * GetFullFileName builds on GetCurrentDirectory, which caches its result in a static field after
 * the first call. Both text readers go through ReadStringFromFileStream, where a byte-order mark
 * overrides the requested encoding. CopyFilesToClipboard and CopyFilesFromClipboard share the
 * "Preferred DropEffect" convention, where 2 means move and 5 means copy. Only the three-argument
 * WriteStringToFile takes the shared lock.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Diagnostics;
using System.Windows.Forms;
using System.ServiceProcess;
using Microsoft.Win32;
using System.Reflection;
using System.Runtime.CompilerServices;


namespace TALVITOR.Utility
{
    /// <summary>
    /// 文件辅助操作类
    /// </summary>
    public class FileHelper
    {
        /// <summary>
        /// Cache for GetCurrentDirectory; empty means not yet computed. It is filled lazily without
        /// a lock, so two first callers may both compute it and store the same value.
        /// </summary>
        private static string currentDeirectory = string.Empty;
        /// <summary>
        /// Taken only by the three-argument WriteStringToFile, so concurrent callers of that
        /// overload do not interleave their open, write and close steps.
        /// </summary>
        private static object lockOpenFile = new object();

        /// <summary>
        /// 获取应用程序所在的目录
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetCurrentDirectory()
        {
            if (string.IsNullOrEmpty(currentDeirectory))
            {
                string path = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);
                // A result ending in ':' is handled as a drive root; any other directory is
                // round-tripped through Uri before it is cached.
                if (path[path.Length - 1] != ':')
                {
                    System.Uri uri = new Uri(path);
                    currentDeirectory = uri.LocalPath;
                }
                else
                    currentDeirectory = path.Substring(path.Length - 2);//盘符根目录
            }

            return currentDeirectory;
        }

        /// <summary>
        /// 获取文件的完整路径
        /// 如果传入的本身就是完整路径，则直接返回
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetFullFileName(string fileName)
        {
            // Any colon counts as absolute, so "C:\data\a.txt" comes back unchanged while
            // "conf\a.txt" becomes "<app dir>\conf\a.txt"; a name rooted at "\" still goes through
            // Path.Combine, which then returns it as is.
            return fileName.IndexOf(':') == -1 ? Path.Combine(GetCurrentDirectory(),fileName) : fileName;
        }
        
        

        /// <summary>
        /// 取得相对路径
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetRelativePath(string basePath, string targetPath)
        {
            // Both arguments must be absolute paths or URIs, or the Uri constructor throws
            // UriFormatException. A base without a trailing separator has its last segment treated
            // as a file: base "C:\a\b" and target "C:\a\b\c.txt" give "b/c.txt".
            Uri u1 = new Uri(basePath);
            Uri u2 = new Uri(targetPath);
            Uri newUri = u1.MakeRelativeUri(u2);
            // MakeRelativeUri gives a URI-escaped relative path with forward slashes, for example
            // "sub/a%20b.txt"; it is unescaped to "sub/a b.txt". The Replace only matters when the
            // two paths share no common root and an absolute file URI comes back.
            return Uri.UnescapeDataString(newUri.ToString()).Replace("file:///", "");

        }

        /// <summary>
        /// 判断文件是否存在
        /// </summary>
        /// <param name="fileName">文件名</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public static bool ExistsFile(string fileName)
        {
            return File.Exists(fileName);
        }

        /// <summary>
        /// 取得文件的扩展名
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetExtension(string fileName)
        {
            // Path.GetExtension keeps the leading dot, which is cut off: "a.txt" gives "txt", and
            // "a" gives an empty string.
            string _extendName = Path.GetExtension(fileName);
            if (_extendName.Length > 0)
                return _extendName.Substring(1);
            return string.Empty;
        }

        /// <summary>
        /// 判断文件是否是图片文件
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsPicture(string fileName)
        {
            // The input extension is lowercased before comparing, so "X.JPG" matches, but ".jpeg"
            // and ".tiff" are not in the list and return false.
            string[] _extendNames = { ".jpg", ".bmp", ".png", ".gif", ".tif" };
            string extendName = Path.GetExtension(fileName).ToLower();
            for (int i = 0; i < _extendNames.Length; i++)
            {
                string _extendName = _extendNames[i];
                if (_extendName == extendName)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 写入字节到文件流
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <param name="bytes">要写入的字节</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void WriteByteToFile(string fileName, byte[] bytes)
        {
            // FileMode.Create truncates an existing file, and WriteTo copies the whole array in
            // one call.
            MemoryStream stream = new MemoryStream(bytes);
            FileStream fstream = new FileStream(fileName, FileMode.Create);
            stream.WriteTo(fstream);
            stream.Close();
            fstream.Close();
        }

        /// <summary>
        /// 写入字符串到文件,如果文件不存在则创建
        /// </summary>
        /// <param name="fileName">文件名包括路径</param>
        /// <param name="text">字符串内容</param>
        /// <param name="append">是否在文件后添加,如果是false这新创建文件</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void WriteStringToFile(string fileName, string text, bool append)
        {
			// The file name must contain a directory part; missing folders along it are created
			// before the file is opened.
			if (!Directory.Exists(Path.GetDirectoryName(fileName)))
				Directory.CreateDirectory(Path.GetDirectoryName(fileName));//不存在就创建文件夹

            // The lock is held across open, write and close, and the finally block releases it
            // even when opening or writing throws.
            Monitor.Enter(lockOpenFile);
            try
            {
				// OpenOrCreate does not truncate, so append mode keeps existing content; Create
				// empties the file for a plain overwrite.
				FileStream fs = new FileStream(fileName, append ? FileMode.OpenOrCreate : FileMode.Create, FileAccess.Write);
                StreamWriter tsw = new StreamWriter(fs);
                tsw.Flush();
                if (append)
                {
					// The seek goes to the base stream before anything is written, while the
					// writer's buffer is still empty. Append adds a line break after the text via
					// WriteLine; overwrite writes the text without one.
					tsw.BaseStream.Seek(0, SeekOrigin.End);
                    tsw.WriteLine(text);
                }
                else
                {
                    tsw.Write(text);
                }
                tsw.Flush();
                tsw.Close();
                fs.Close();
            }
            finally
            {
                Monitor.Exit(lockOpenFile);
            }
        }

        /// <summary>
        /// 写入字符串到文件,如果文件不存在则创建
        /// </summary>
        /// <param name="fileName">文件名包括路径</param>
        /// <param name="text">字符串内容</param>
        /// <param name="append">是否在文件后添加,如果是false这新创建文件</param>
        /// <param name="encoding">字符串内容的编码方式</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public static void WriteStringToFile(string fileName, string text, bool append, Encoding encoding)
        {
			// Same directory handling as the overload above, but this overload takes no lock.
			if (!Directory.Exists(Path.GetDirectoryName(fileName)))
				Directory.CreateDirectory(Path.GetDirectoryName(fileName));//不存在就创建文件夹
			FileStream fs = new FileStream(fileName, append ? FileMode.OpenOrCreate : FileMode.Create, FileAccess.Write);
            // Encoding.ASCII is replaced by the system ANSI code page (Encoding.Default), so
            // non-ASCII characters keep their ANSI bytes instead of becoming '?'. In append mode
            // this branch writes at the end of the file.
            if (encoding == Encoding.ASCII)
            {
                if (append)
                    fs.Seek(0, SeekOrigin.End);
                // Encoding.Default is the system ANSI code page; BinaryWriter writes these raw
                // bytes, so no byte-order mark is written in this branch.
                byte[] bytes = Encoding.Default.GetBytes(text);
                BinaryWriter bw = new BinaryWriter(fs);
                bw.Write(bytes);
                bw.Flush();
                bw.Close();
            }
            else
            {
                // Any encoding other than ASCII is used as given; ReadStringFromFileStream can
                // only recognize it again on reading if it is UTF-8 or UTF-16 with a byte-order
                // mark.
                StreamWriter tsw = new StreamWriter(fs, encoding);
                tsw.Flush();
                if (append)
                {
                    tsw.BaseStream.Seek(0, SeekOrigin.End);
                    tsw.WriteLine(text);
                }
                else
                {
                    tsw.Write(text);
                }
                tsw.Flush();
                tsw.Close();
            }
            fs.Close();
        }


        /// <summary>
        /// 从文件中读出字符串,系统默认GB2312编码
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public static string ReadStringFromFile(string fileName)
        {
            // GB2312 is only the fallback used when ReadStringFromFileStream finds no byte-order
            // mark.
            return ReadStringFromFile(fileName, Encoding.GetEncoding("GB2312"));
        }

        /// <summary>
        /// 从文件中读出字符串,可以指定文件字符串的编码类型
        /// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string ReadStringFromFile(string fileName, Encoding targetEncoding)
        {
            // FileMode.Open throws FileNotFoundException for a missing file; the finally block
            // closes the stream whether the read succeeds or throws.
            FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            try
            {
                return ReadStringFromFileStream(stream, targetEncoding);
            }
            catch
            {
                throw;
            }
            finally
            {
                stream.Close();
            }
        }

        /// <summary>
        /// 从文件流中读出字符串,系统默认GB2312编码
        /// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string ReadStringFromFileStream(FileStream stream)
        {
            return ReadStringFromFileStream(stream, Encoding.GetEncoding("GB2312"));
        }

        /// <summary>
        /// 从文件流中读出字符串,可以指定文件字符串的编码类型
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public static string ReadStringFromFileStream(FileStream stream, Encoding targetEncoding)
        {
            // A null stream and any stream shorter than 2 bytes both yield an empty string, so a
            // one-byte file reads as empty.
            if (stream == null)
                return string.Empty;
            if (stream.Length < 2)
                return string.Empty;

            //尝试判断文件使用的字符集类型
            Byte[] bytes = new Byte[3];
            // The seek to 0 returns 0, so "before" is always 0 and the reader later starts at the
            // very first byte, mark included.
            long before = stream.Seek(0, SeekOrigin.Begin);
            bytes[0] = Convert.ToByte(stream.ReadByte());
            bytes[1] = Convert.ToByte(stream.ReadByte());
            // For a two-byte file bytes[2] stays 0, which still allows the FF FE and FE FF checks
            // to match.
            if (stream.Length >= 3)
                bytes[2] = Convert.ToByte(stream.ReadByte());

            // Traces: FF FE 41 selects UTF-16 little-endian, FE FF selects big-endian, EF BB BF
            // selects UTF-8; FF FE FF and any other start keep the caller's encoding.
            if (bytes[0] == 0xFF && bytes[1] == 0xFE && bytes[2] != 0xFF)
                targetEncoding = Encoding.Unicode;
            else
                if (bytes[0] == 0xFE && bytes[1] == 0xFF)
                    targetEncoding = Encoding.BigEndianUnicode;
                else
                    if (bytes[0] == 0xEF && bytes[1] == 0xBB && bytes[2] == 0xBF)
                        targetEncoding = Encoding.UTF8;

            stream.Seek(before, SeekOrigin.Begin);

            // StreamReader also detects and skips a byte-order mark itself. Disposing the reader
            // closes the underlying stream, so the caller's stream cannot be used afterwards.
            StreamReader reader = new StreamReader(stream, targetEncoding);
            string result = reader.ReadToEnd();
            reader.Dispose();

            return result;
        }

        #region 文件操作相关的剪帖板操作

        /// <summary>
        /// 复制文件列表到系统剪帖板
        /// </summary>
        /// <param name="files">文件列表</param>
        /// <param name="cut">true则是剪贴操作,false是复制操作</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void CopyFilesToClipboard(string[] files, bool cut)
        {
            IDataObject iData;
            byte[] moveEffect;
            // A null list leaves the clipboard untouched.
            if (files != null)
            {
                //设置剪贴板的复制或移动操作
                iData = new DataObject(DataFormats.FileDrop, files);
                // The drop effect is a 4-byte little-endian DWORD; 5 is copy plus link, and a cut
                // sets the low byte to 2, meaning move.
                MemoryStream dropEffect = new MemoryStream(4);
                moveEffect = new byte[] { 5, 0, 0, 0 };
                if (cut)
                {
                    moveEffect[0] = 2;
                }
                dropEffect.Write(moveEffect, 0, moveEffect.Length);

                iData.SetData("Preferred DropEffect", dropEffect);
                // Without the copy flag, WinForms does not keep this data on the clipboard after
                // the application exits; Clipboard calls need an STA thread.
                Clipboard.SetDataObject(iData);
            }
        }

        /// <summary>
        /// 从剪贴板复制或移动文件
        /// </summary>
        /// <param name="targetPath">要从粘贴板中复制或移动出来的目标文件路径</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void CopyFilesFromClipboard(string targetPath)
        {
            IDataObject iData = Clipboard.GetDataObject();
            if (iData.GetDataPresent(DataFormats.FileDrop))
            {
                string[] files = (string[])iData.GetData(DataFormats.FileDrop);

                if (files.Length == 0)
                    return;

                MemoryStream stream = (MemoryStream)iData.GetData("Preferred DropEffect", true);
                // A missing effect defaults to copy; only the first byte is read, and any value
                // other than 2 or 5 abandons the paste.
                int flag = stream == null ? 5 : stream.ReadByte();
                if (flag != 2 && flag != 5)
                    return;
                bool bMove = flag == 2;
                string newFile;

                // If the first file already sits in targetPath (case-insensitive), pasting into
                // its own folder does nothing.
                if (files[0].Equals(Path.Combine(targetPath, Path.GetFileName(files[0])), StringComparison.OrdinalIgnoreCase))
                    return;

                foreach (string file in files)
                {
                    // Source files that no longer exist are skipped without error.
                    if (!File.Exists(file)) continue;

                    newFile = Path.Combine(targetPath, Path.GetFileName(file));

                    try
                    {
                        //系统API复制出文件体
                        if (bMove)
                        {
                            // Move, and Copy with overwrite false, throw IOException when newFile
                            // already exists; the rethrow stops the loop, leaving earlier files
                            // already moved or copied.
                            File.Move(file, newFile);
                        }
                        else
                        {
                            File.Copy(file, newFile, false);
                        }
                    }
                    catch
                    {
                        throw;
                    }
                }
            }
        }
        #endregion

        #region 启动

        /// <summary>
        /// 开机启动
        /// </summary>
        /// <param name="Started">开机启动</param>
        /// <param name="name">项目名</param>
        /// <param name="path">链接路径</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void RunWhenStart(bool Started, string name, string path)
        {
            //HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Run

			RegistryKey keyweb = Registry.LocalMachine;
			// CreateSubKey opens the existing Run key or creates it; writing under
			// HKEY_LOCAL_MACHINE normally needs administrator rights.
			RegistryKey keyStar = (RegistryKey)keyweb.CreateSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run");

            if (Started)
            {
                // The value name is the entry name and the data is the command line Windows runs
                // at logon for every user.
                keyStar.SetValue(name, path);
                keyweb.Close();
            }
            else
            {
				try
				{
                // DeleteValue throws when the value is absent, and the empty catch turns removing
                // a missing entry into a no-op.
                keyStar.DeleteValue(name);
                keyweb.Close();
				}
				catch (Exception)
				{
				}
            }

        }
        #endregion

        #region 外部文件调用
        /// <summary>
        /// 调用程序默认的软件打开文件
        /// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void OpenFile(string filename)
        {
            // With the .NET Framework default of UseShellExecute true, the file opens in its
            // associated program; Close only releases this handle and does not end that program.
            Process proc = new Process();
            proc.StartInfo.FileName = filename;
            proc.Start();
            proc.Close();
            proc.Dispose();
        }

		/// <summary>
		/// 程序代码中当前用户默认浏览器并定位到指定网址， 
		/// </summary>
		/// <param name="url">指定访问网址</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void OpenHTML(string url)
		{
			// The URL goes through shell execution, so the default browser or protocol handler
			// opens it.
			Process.Start(url);
		}
        /// <summary>
        /// 程序代码中当前用户默认浏览器并定位到指定网址， 
        /// </summary>
        /// <param name="url">指定访问网址</param>
        /// <param name="showWindows">是否显示窗口</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void OpenHTML(string url, bool showWindows)
		{
            Process proc = new Process();
            // The window style is a request passed to explorer, which gets the URL as its argument
            // and hands it to the default handler.
            proc.StartInfo.WindowStyle = showWindows ? ProcessWindowStyle.Maximized : ProcessWindowStyle.Minimized;
            proc.StartInfo.Arguments = url;
            proc.StartInfo.FileName = "explorer";
            proc.Start();
            proc.Close();
            proc.Dispose();
		}
        
		/// <summary>
		/// 通过tascmd服务访问矩阵QQ临时会话
		/// </summary>
		/// <param name="QQcode">要会话的QQ</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void OpenQQCustomerService(string QQcode)
		{
			//隐藏本窗体
			Process proc = new Process();
			proc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
			// The id is URI-escaped, so characters such as '&' stay inside the one query value;
			// null becomes an empty id.
			proc.StartInfo.Arguments = "http://wpa.qq.com/msgrd?V=1&Uin=" + Uri.EscapeDataString(QQcode ?? string.Empty) + "&Site=样例商城&Menu=yes";
			//设置调用内置浏览器
			proc.StartInfo.FileName = "explorer";
			proc.Start();
			proc.Close();
			proc.Dispose();
		}

		/// <summary>
		/// 通过tascmd服务访问矩阵旺旺临时会话
		/// </summary>
		/// <param name="uid">旺旺ID</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void OpenWangWangCustomerService(string uid)
		{
			//隐藏本窗体
			Process proc = new Process();
			proc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
			// Same escaping as the method above, with the window requested hidden; null becomes an
			// empty id.
			proc.StartInfo.Arguments = "http://amos.im.alisoft.com/msg.aw?v=1&uid=" + Uri.EscapeDataString(uid ?? string.Empty) + "&site=cnalichn&s=1&charset=utf-8";
			//设置调用内置浏览器
			proc.StartInfo.FileName = "explorer";
			proc.Start();
			proc.Close();
			proc.Dispose();
		}
		#endregion
    }

}
