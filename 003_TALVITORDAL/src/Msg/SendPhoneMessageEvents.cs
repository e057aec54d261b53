/*
 * Carries one phone message's number, id and content, plus a send result with three states that
 * starts unset and is read and written through Success.
 */
using System;

namespace TALVITOR.DAL.Msg
{
    public class SendPhoneMessageEvents : EventArgs
    {
        public SendPhoneMessageEvents(string phone, long msgId, string content)
        {
            Phone = phone;
            MsgId = msgId;
            Content = content;
            // The value -1 means no outcome has been recorded yet, so reading Success before
            // anything assigns it throws.
            isuccess = -1;
        }

        public string Phone;

        public long MsgId;

        public string Content;

        /// <summary>
        /// Holds 1 after Success is set to true, 0 after it is set to false, and -1 until then.
        /// </summary>
        private int isuccess;

        public bool Success
        {
            set
            {
                if (value)
                {
                    isuccess = 1;
                }
                else
                {
                    isuccess = 0;
                }
            }
            get
            {
                // Only 1 and 0 map to a bool; the initial -1 raises an exception instead of
                // reading as false.
                if (isuccess == 1)
                {
                    return true;
                }
                else if (isuccess == 0)
                {
                    return false;
                }
                else
                {
                    throw new Exception("短信未成功发送。");
                }
            }
        }

    }
}
