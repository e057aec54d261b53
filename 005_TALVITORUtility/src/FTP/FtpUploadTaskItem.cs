/*
 * Value type holding one upload job: a local file name and its remote directory.
 */
namespace TALVITOR.Utility.FTP
{
    public struct FtpUploadTaskItem
    {
        public string LocalFileName;
        public string RemoteDirectory;

        /// <summary>
        /// Takes the remote directory first, so two swapped string arguments still compile.
        /// </summary>
        public FtpUploadTaskItem(string remoteDirectory, string localFileName)
        {
            RemoteDirectory = remoteDirectory;
            LocalFileName = localFileName;
        }
    }
}
