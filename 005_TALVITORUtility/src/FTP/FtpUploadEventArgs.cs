using System;

namespace TALVITOR.Utility.FTP
{
    /// <summary>
    /// Created only inside this assembly; both names are fixed at construction and read-only to
    /// listeners.
    /// </summary>
    public class FtpUploadEventArgs : EventArgs
    {
        /// <summary>  
        /// FileName of the current upload event.
        /// </summary>
        private string mFileName;
        /// <summary>  
        /// RemoteFileName of the current upload event.
        /// </summary>
        private string mRemoteFileName;
        /// <summary>  
        ///	    <para>
        /// Initializes a new instance of the <see cref="FtpUploadEventArgs"/>
        /// class using the specified values.</para>
        /// </summary>
        internal FtpUploadEventArgs(string filename, string remoteFileName)
        {
            this.mFileName = filename;
            // Neither name is checked, so null or empty values reach listeners unchanged.
            this.mRemoteFileName = remoteFileName;
        }

        public string FileName
        {
            get { return this.mFileName; }
        }
        public string RemoteFileName
        {
            get { return this.mRemoteFileName; }
        }
    }
}
