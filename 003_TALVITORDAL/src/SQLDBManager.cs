/*
 * Manages SQL Server databases by building T-SQL text and running it through the ExecuteScalar,
 * ExecuteNonQuery and ExecuteTable methods inherited from BaseData: it checks that a database
 * exists, and creates, backs up, restores, copies, drops, attaches and detaches databases. Each
 * database name is escaped with SqlName for bracketed identifiers, and each path or string value
 * with SqlText for quoted literals, before it is joined into a statement. Copying is a backup
 * followed by a restore: CopyDatabase writes a temporary backup of the source, maps its data and
 * log files onto the target's physical files, restores over the target and deletes the temporary
 * file. CreateAndCopyDataDb chains CreateDataBase and CopyDatabase and drops the new database if
 * the copy fails. Restore, copy, drop and detach empty the connection pools first.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using TALVITOR.DBUtility;
using TALVITOR.Utility;
using System.Text;
using System.ComponentModel;
namespace TALVITOR.DAL
{
    /// <summary>
    /// SQL Server数据库管理类，可通过该类对数据库进行备份、还原
    /// </summary>
    public class SQLDBManager : BaseData
    {
        /// <summary>
        /// Both constructors only pass their arguments to BaseData, which supplies _conn and the
        /// Execute methods used below.
        /// </summary>
        public SQLDBManager(string connectionString, DBProviderEnum dbProvider)
            : base(connectionString, dbProvider)
        {

        }
        public SQLDBManager(CLConnection connection) : base(connection)
        {

        }
        /// <summary>
        /// 检测数据库是否存在
        /// </summary>
        /// <param name="dbName">数据库名称</param>
        public bool ExistDBName(string dbName)
        {
            // The name is embedded as a quoted literal, so SqlText doubles any single quote. The
            // method returns true whenever the scalar result is anything other than null.
            return null != ExecuteScalar("select name from sysdatabases where name = '" +
                                         SqlText(dbName) + "'");
        }
        /// <summary>
        /// 创建数据库，数据库文件存放在path指定的目录中
        /// </summary>
        /// <param name="dbName">创建的数据库名称</param>
        /// <param name="path">创建目录的全路径</param>
        public bool CreateDataBase(string dbName, string path)
        {
            // Requires a non-empty path, because Substring(Length - 1) is taken without a check. A
            // trailing backslash is added so file names can be appended: "D:\Data" becomes
            // "D:\Data\".
            if (path.Substring(path.Length - 1) != "\\")
            {//路径目录合法化

                path += "\\";
            }

            Directory.CreateDirectory(path);


            // Data and log file names are derived from the database name inside path. For dbName
            // "Shop" and path "D:\Data\", the data file is D:\Data\Shop_Data.MDF and the log file
            // is D:\Data\Shop_Log.LDF.
            ExecuteNonQuery("CREATE DATABASE [" + SqlName(dbName) + "]  ON (NAME = [" + SqlName(dbName) + "_Data], FILENAME = '" + SqlText(path) + SqlText(dbName) + "_Data.MDF') "
                       + " LOG ON (NAME = ['" + SqlName(dbName) + "_Log], FILENAME = '" + SqlText(path) + SqlText(dbName) + "_Log.LDF')");

            // Reached only after the statement has run, so the result is true whenever the method
            // returns normally.
            return true;
        }

        /// <summary>
        /// 对数据库备份
        /// </summary>
        /// <param name="dbName">数据库名称</param>
        /// <param name="backupFullPath">备份的目录路径</param>
        /// <param name="isAppend">是否添加在原备份文件中</param>
        public void BackupDatabase(string dbName, string backupFullPath, bool isAppend)
        {
            // With no path given, "<dbName>.bak" in the folder of the primary data file (fileid 1)
            // is used as the backup target.
            if (backupFullPath.Length == 0)
            {
                string dbPath = GetDBPath(dbName);
                // GetDBPath returns an empty string when no primary file name is found, and
                // backupFullPath then stays empty.
                backupFullPath = dbPath.Length == 0 ? "" : Path.Combine(dbPath, dbName + ".bak");
            }

            // Nothing is backed up when no path was passed and none could be derived.
            if (backupFullPath.Length > 0)
            {//有进行备份的相关信息

                // Without isAppend, WITH INIT overwrites the backup sets already in the file. With
                // it, the new set is appended, and its Position from GetRestoreFiles is the fileId
                // that RestoreDatabase takes.
                ExecuteNonQuery("backup database [" + SqlName(dbName) + "] to disk ='" + SqlText(backupFullPath) + "'" + (isAppend ? "" : " WITH INIT "), 3000);
            }
        }

        /// <summary>
        /// 复制数据库
        /// </summary>
        /// <param name="sourceDBName">源数据库名称</param>
        /// <param name="targetDBName">目标数据库名称</param>
        public void CopyDatabase(string sourceDBName,string targetDBName,string path)
        {
            // An empty path is kept as it is, so the temporary file name is just
            // "<source>_Copy.dat". Otherwise a trailing backslash is ensured.
            if (path.Length > 0)
            {
                if (path.Substring(path.Length - 1) != "\\")
                {//路径目录合法化

                    path += "\\";
                }
            }

            // For path "D:\Data\" and source "Shop", the temporary backup is
            // D:\Data\Shop_Copy.dat.
            path = path + sourceDBName + "_Copy.dat";

            if (File.Exists(path))
            {
                File.Delete(path);
            }

            // The connection is opened once, so the backup, both file-list reads and the restore
            // share it. It is closed in finally only when isOpen is true.
            bool isOpen = _conn.Open();
            try
            {
                ExecuteNonQuery("backup database [" + SqlName(sourceDBName) + "] to disk = '" + SqlText(path) + "' WITH INIT", 300);

                //重新获取源数据库和目标数据库的逻辑名称
                DataTable dtSource = ExecuteTable("restore filelistonly from disk ='" + SqlText(path) + "' with file =1");
                // The target's file group and physical file are read under the names the MOVE
                // clauses below use, so each backed-up file is moved onto the target's file.
                DataTable dtTarget = ExecuteTable("select [groupid] as GroupID,[filename] as LogicalName from [" + SqlName(targetDBName) + "].dbo.sysfiles ");

                StringBuilder sbMove = new StringBuilder();

                // Only the first data file and the first log file are mapped. The source data file
                // moves onto the target's GroupID 1 file and the log onto its GroupID 0 file,
                // giving for example move 'Shop_Data' to 'D:\Data\Copy_Data.MDF' , move 'Shop_Log'
                // to 'D:\Data\Copy_Log.LDF'. Trim strips the padding from the fixed-length
                // filename column.
                DataRow[] rows = dtSource.Select("Type='D'");
                if (rows.Length > 0)
                {//存在数据
                    DataRow[] rowsTarget = dtTarget.Select("GroupID=1");
                    if (rowsTarget.Length > 0)
                    {

                        sbMove.Append(" move '");
                        sbMove.Append(rows[0]["LogicalName"].ToString());
                        sbMove.Append("' to '");
                        sbMove.Append(rowsTarget[0]["LogicalName"].ToString().Trim());
                        sbMove.Append("'");
                    }
                }

                rows = dtSource.Select("Type='L'");
                if (rows.Length > 0)
                {//存在日志
                    DataRow[] rowsTarget = dtTarget.Select("GroupID=0");
                    if (rowsTarget.Length > 0)
                    {
                        // Separates the log clause from the data clause when both are present.
                        if (sbMove.Length > 0)
                        {
                            sbMove.Append(" , ");
                        }
                        sbMove.Append(" move '");
                        sbMove.Append(rows[0]["LogicalName"].ToString());
                        sbMove.Append("' to '");
                        sbMove.Append(rowsTarget[0]["LogicalName"].ToString().Trim());
                        sbMove.Append("' ");
                    }
                }

                // Pooled connections still using the target database would keep it in use and
                // block the restore, so every pool is emptied first.
                SqlConnection.ClearAllPools();//清空连接池

                // WITH REPLACE lets the restore overwrite the existing target even though the
                // backup came from another database. Without MOVE clauses, the restore would use
                // the file paths recorded in the backup.
                ExecuteNonQuery("restore database [" + SqlName(targetDBName) + "] from disk = '" + SqlText(path) + "'" + (sbMove.Length > 0 ? (" with replace , " + sbMove.ToString()) : ""), 300);
            }
            catch
            {
                // The exception is rethrown unchanged. The finally block still closes the
                // connection, but the deletion below is skipped, so the temporary backup file
                // stays on disk.
                throw;
            }
            finally
            {
                if (isOpen)
                {
                    _conn.Close();
                }
               
            }

            //删除备份文件
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }


        /// <summary>
        /// 取数据库的物理文件名称
        /// </summary>
        /// <param name="dbName">数据库名称</param>
        public string GetDBFileName(string dbName)
        {
            // Fileid 1 in sysfiles is the primary data file, and its filename column holds the
            // physical path.
            return TALVITOR.Utility.TypeConvert.ToString(ExecuteScalar("select [filename] from [" + SqlName(dbName) + "].dbo.sysfiles where fileid = 1"));
        }


        /// <summary>
        /// 取数据库的存储路径
        /// </summary>
        /// <param name="dbName">数据库名称</param>
        public string GetDBPath(string dbName)
        {
            string fileName = GetDBFileName(dbName);

            // An empty file name gives an empty path, which BackupDatabase treats as having no
            // default target.
            if (fileName.Length == 0)
            {
                return string.Empty;
            }

            // "D:\Data\Shop_Data.MDF" yields "D:\Data".
            return Path.GetDirectoryName(fileName);
        }

        /// <summary>
        /// 取数据库的系统文件设置
        /// </summary>
        /// <param name="dbName">数据库名称</param>
        private System.Data.DataTable GetDBSysFiles(string dbName)
        {
            // Uses the same GroupID and LogicalName aliases that CopyDatabase reads, so
            // RestoreDatabase can filter the result with the same expressions.
            return ExecuteTable("select * from (select [groupid] as GroupID,[filename] as LogicalName from [" + SqlName(dbName) + "].dbo.sysfiles ) X where 1<>1");
        }
        /// <summary>
        /// 还原数据库
        /// </summary>
        /// <param name="dbName">数据库名称</param>
        /// <param name="restoreFullPath">还原数据库备份的全路径</param>
        /// <param name="fileId">备份文件的ID，为1时就是第一个备份文件，为2时就是第二个</param>
        public void RestoreDatabase(string dbName, string restoreFullPath, int fileId)
        {

            // Opened once so the file-list read and the restore share one connection. It is closed
            // in finally only when isOpen is true.
            bool isOpen = _conn.Open();
            try
            {
                //重新获取还原文件数据库和已存在的数据库的相关文件信息
                DataTable dtSource = ExecuteTable("restore filelistonly from disk ='" + SqlText(restoreFullPath) + "' with file =1");
                DataTable dtTarget = GetDBSysFiles(dbName);

                StringBuilder sbMove = new StringBuilder();

                // Builds the MOVE clauses the same way CopyDatabase does. When dtTarget has no
                // matching GroupID row, sbMove stays empty and no MOVE is added to the statement.
                DataRow[] rows = dtSource.Select("Type='D'");
                if (rows.Length > 0)
                {//存在数据
                    DataRow[] rowsTarget = dtTarget.Select("GroupID=1");
                    if (rowsTarget.Length > 0)
                    {

                        sbMove.Append(" move '");
                        sbMove.Append(rows[0]["LogicalName"].ToString());
                        sbMove.Append("' to '");
                        sbMove.Append(rowsTarget[0]["LogicalName"].ToString().Trim());
                        sbMove.Append("'");
                    }
                }

                rows = dtSource.Select("Type='L'");
                if (rows.Length > 0)
                {//存在日志
                    DataRow[] rowsTarget = dtTarget.Select("GroupID=0");
                    if (rowsTarget.Length > 0)
                    {
                        if (sbMove.Length > 0)
                        {
                            sbMove.Append(" , ");
                        }
                        sbMove.Append(" move '");
                        sbMove.Append(rows[0]["LogicalName"].ToString());
                        sbMove.Append("' to '");
                        sbMove.Append(rowsTarget[0]["LogicalName"].ToString().Trim());
                        sbMove.Append("' ");
                    }
                }

                // Emptied for the same reason as in CopyDatabase: pooled connections to dbName
                // would block the restore.
                SqlConnection.ClearAllPools();//清空连接池

                // FILE picks which backup set in the file is restored. For fileId 2, the statement
                // contains WITH REPLACE, FILE =2.
                ExecuteNonQuery("restore database [" + SqlName(dbName) + "] from disk = '" + SqlText(restoreFullPath) + "' WITH REPLACE, FILE =" + fileId.ToString() + (sbMove.Length > 0 ? (" , " + sbMove.ToString()) : ""), 300);
            }
            catch
            {
                throw;
            }
            finally
            {
                if (isOpen)
                {
                    _conn.Close();
                }
            }

          
        }

        /// <summary>
        /// 还原数据库
        /// </summary>
        /// <param name="dbName">数据库名称</param>
        /// <param name="restoreFullPath">还原数据库备份的全路径</param>
        public void RestoreDatabase(string dbName, string restoreFullPath)
        {
            // Restores the first backup set in the file.
            this.RestoreDatabase(dbName, restoreFullPath, 1);
        }


        /// <summary>
        /// 删除一个数据库
        /// </summary>
        /// <param name="dbName">数据库名称</param>
        public void DeleteDatabase(string dbName)
        {

            // Pooled connections to dbName would keep it in use and make DROP DATABASE fail.
            SqlConnection.ClearAllPools();//清空连接池

            ExecuteNonQuery("DROP DATABASE [" + SqlName(dbName) + "]");
        }

        /// <summary>
        /// 附加一个数据库到服务器中
        /// </summary>
        public void AttachDatabase(string dbName, string fullPath)
        {
            // ToLower is applied to the whole path and every occurrence of the name is replaced.
            // For dbName "Shop" and fullPath "D:\Data\Shop_Data.MDF", the companion file looked
            // for is "d:\data\ShopCopyAttach_data.mdf".
            string newPath = fullPath.ToLower().Replace(dbName.ToLower(),dbName + "CopyAttach");

            if (File.Exists(newPath))
            {
                try
                {
                    // When the companion file exists, both files are attached together. If that
                    // fails, only the primary file is attached, and the companion file is deleted
                    // once that attach has succeeded, so a failed attach leaves it on disk.
                    ExecuteNonQuery("EXEC master.dbo.sp_attach_db @dbname = '" + SqlText(dbName) +
                                          "',@filename1 ='" + SqlText(fullPath) + "',@filename2 ='" + SqlText(newPath) + "'");

                }
                catch
                {
                    
                    ExecuteNonQuery("EXEC master.dbo.sp_attach_single_file_db @dbname = '" + SqlText(dbName) +
                      "',@physname ='" + SqlText(fullPath) + "'");

                    File.Delete(newPath);
                }
            }
            else
            {
                // With no companion file on disk, only the primary file is attached, as in the
                // fallback above.
                ExecuteNonQuery("EXEC master.dbo.sp_attach_single_file_db @dbname = '" + SqlText(dbName) +
                      "',@physname ='" + SqlText(fullPath) + "'");
            }
        }

        /// <summary>
        /// 分离一个已经存在的数据库
        /// </summary>
        public void DetachDatabase(string dbName)
        {

            // Emptied so pooled connections do not keep the database open while sp_detach_db runs.
            SqlConnection.ClearAllPools();//清空连接池
            ExecuteNonQuery("EXEC master.dbo.sp_detach_db @dbname = '" + SqlText(dbName) + "'");
        }

        /// <summary>
        /// 取备份文件中的备份集(DatabaseName、Position、BackupFinishDate)，frmDBManager按它选择恢复的备份集
        /// </summary>
        /// <param name="restoreFullPath">备份文件的全路径</param>
        [Description("取备份文件的备份集列表")]
        public DataTable GetRestoreFiles(string restoreFullPath)
        {
            
            // Restore headeronly returns one row per backup set in the file.
            return ExecuteTable("restore headeronly from disk ='" + SqlText(restoreFullPath) + "' ");
        }


        /// <summary>
        /// 创建并复制一个数据库
        /// </summary>
        /// <param name="dbName">新数据库名称</param>
        /// <param name="path">存储路径，传全路径</param>
        /// <param name="SourceDBName">复制的目标对象数据库名称</param>
        public bool CreateAndCopyDataDb(string dbName,string path,string SourceDBName)
        {
            // If this step throws, nothing has to be undone yet. The same path then also holds
            // CopyDatabase's temporary backup file, and the restore replaces this empty database
            // with the source's contents.
            CreateDataBase(dbName, path);//如果失败，则报异常,到这里表示创建一个空的数据库有成功了，但下一步
            try
            {
                CopyDatabase(SourceDBName, dbName, path);
            }
            catch
            {
                // A failure of the copy drops the new database, so a half-made copy is not
                // left on the server; the original exception is then rethrown.
                DeleteDatabase(dbName);
                throw;
          
            }

            // Reached only when both the create and the copy succeeded.
            return true;
        }

        /// <summary>
        /// 转义SQL字符串常量中的单引号
        /// </summary>
        private static string SqlText(string value)
        {
            // Doubles single quotes in values placed inside '...' literals, so it's becomes it''s.
            // A null value is returned unchanged.
            return null == value ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// 转义中括号标识符中的右中括号
        /// </summary>
        private static string SqlName(string value)
        {
            // Doubles the closing bracket in names placed inside [...], so a]b becomes a]]b. A
            // null value is returned unchanged.
            return null == value ? value : value.Replace("]", "]]");
        }
    }
}
