namespace TALVITOR.Utility
{
    /// <summary>
    /// ZipHelper压缩/解压的结果
    /// </summary>
    public class GZipResult
    {
        public GZipFileInfo[] Files;
        public int FileCount;
        public long TempFileSize;
        public long ZipFileSize;
        public int CompressionPercent;
        public string TempFile;
        public string ZipFile;
        public bool TempFileDeleted;
        public bool Errors;
    }
}
