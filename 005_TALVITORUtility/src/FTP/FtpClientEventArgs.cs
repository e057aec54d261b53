using System;

namespace TALVITOR.Utility.FTP
{
    /// <summary>
    /// The internal constructor means only this assembly raises these; listeners can read the
    /// message but cannot change it.
    /// </summary>
    public class FtpClientEventArgs : EventArgs
    {
        private string mMessage;
        /// <summary>  
        ///	    <para>
        /// Initializes a new instance of the <see cref="FtpClientEventArgs"/>
        /// class using the specified value.</para>
        /// </summary>
        internal FtpClientEventArgs(string message)
        {
            this.mMessage = message;
        }
        /// <summary>  
        /// <para>Gets the event message of the current instance.
        /// </para>
        /// </summary>
        public string Message
        {
            get { return this.mMessage; }
        }
    }
}
