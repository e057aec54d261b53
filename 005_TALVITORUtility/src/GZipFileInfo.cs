using System;

namespace TALVITOR.Utility
{
    /// <summary>
    /// ZipHelper临时文件中一个文件的信息
    /// </summary>
    public class GZipFileInfo
    {
        public int Index;
        public string RelativePath;
        public DateTime ModifiedDate;
        public int Length;
        public bool AddedToTempFile;
        public bool RestoreRequested;
        public bool Restored;
        public string LocalPath;

        /// <summary>
        /// 解析临时文件中的文件头（ZipHelper.CreateTempFile写入的：序号、相对路径、修改时间、长度）
        /// </summary>
        public bool ParseFileInfo(string fileInfo)
        {
            if (string.IsNullOrEmpty(fileInfo))
            {
                return false;
            }
            // The fields are joined with the same separator CreateTempFile writes. The path sits
            // between the first field and the last two, so a separator inside it is kept.
            string separator = ZipHelper.GetString(7922);
            string[] fields = fileInfo.Split(new string[] { separator }, StringSplitOptions.None);
            if (fields.Length < 4)
            {
                return false;
            }
            int index;
            int length;
            DateTime modifiedDate;
            if (!int.TryParse(fields[0], out index)
                || !DateTime.TryParse(fields[fields.Length - 2], out modifiedDate)
                || !int.TryParse(fields[fields.Length - 1], out length))
            {
                return false;
            }
            Index = index;
            RelativePath = string.Join(separator, fields, 1, fields.Length - 3);
            ModifiedDate = modifiedDate;
            Length = length;
            return true;
        }
    }
}
