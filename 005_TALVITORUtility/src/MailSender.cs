/*
 * Sends email over SMTP through System.Net.Mail. The constructor stores server, authentication
 * flag, user, password and sender in a SmtpSetting. The shorter Send overloads take the server,
 * and in one case the sender, from that setting and forward to the full Send as a synchronous HTML
 * message with credentials and no attachments. The full Send builds a MailMessage, attaches files,
 * and sends either synchronously or asynchronously. On an asynchronous send, the completion
 * handler takes over the message and client, reports the outcome on the console and disposes both.
 */
using System;
using System.Net;
using System.Net.Mail;
using System.Text;
using System.ComponentModel;

namespace TALVITOR.Utility
{
    /// <summary>
    /// 邮件发送类
    /// </summary>
    public class MailSender
    {
        /// <summary>
        /// Filled once by the constructor. Send reads User and Password from it for credentials,
        /// and the short overloads read Server and Sender.
        /// </summary>
        private SmtpSetting smtpConfig;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="Server">smtp server</param>
        /// <param name="Authentication">smtp server is Authentication? true or false</param>
        /// <param name="User">user name</param>
        /// <param name="Password">password</param>
        public MailSender(string server, bool authentication, string user, string password, string sender)
        {
            // The arguments are stored exactly as given, with no checks, so bad values only show
            // up once a send is attempted.
            this.smtpConfig = new SmtpSetting();
            this.smtpConfig.Server = server;
            this.smtpConfig.Authentication = authentication;
            this.smtpConfig.User = user;
            this.smtpConfig.Password = password;
            this.smtpConfig.Sender = sender;
        }


        /// <summary> 
        /// 发送电子邮件 
        /// </summary> 
        /// <param name="server">smtp 服务器</param>
        /// <param name="sender">发送人地址</param> 
        /// <param name="recipients">收件人列表</param> 
        /// <param name="subject">邮件标题</param> 
        /// <param name="body">邮件内容</param> 
        /// <param name="isBodyHtml">True 表示为 HTML 格式</param> 
        /// <param name="encoding">编码方案,默认为 UTF8 编码</param> 
        /// <param name="isAuthentication">true:是授权邮件服务器；false：不是授权邮件服务器</param>
        /// <param name="sendAsync">异步发送</param>
        /// <param name="file">电子邮件附件</param> 
        public void Send(string server, string sender, string recipient, string subject, string body, bool isBodyHtml, Encoding encoding, bool isAuthentication, bool sendAsync, params string[] files)
        {
            SmtpClient smtpClient = new SmtpClient(server);
            MailMessage msg = null;
            // Becomes true only after SendAsync has returned. The finally block uses it to decide
            // who disposes the message and the client.
            bool pending = false;
            try
            {
            msg = new MailMessage(sender, recipient);
            msg.SubjectEncoding = encoding;
            msg.BodyEncoding = encoding;
            msg.Subject = subject;
            msg.Body = body;
            msg.Attachments.Clear();
            msg.IsBodyHtml = isBodyHtml;

            // A null or empty array means no attachments. Each entry is a file path, and an
            // Attachment that cannot be created throws before anything is sent; finally then
            // disposes the message and client.
            if (files != null && files.Length > 0)
            {
                for (int i = 0; i < files.Length; ++i)
                {
                    Attachment data = new Attachment(files[i]);
                    msg.Attachments.Add(data);
                }
            }

            if (isAuthentication)
            {
                // Credentials always come from the stored settings, even when the caller passes a
                // different sender address.
                smtpClient.Credentials = new NetworkCredential(this.smtpConfig.User, this.smtpConfig.Password);
            }
            if (sendAsync)
            {
                smtpClient.SendCompleted += new SendCompletedEventHandler(smtpClient_SendCompleted);
                // The message is passed as the user state so the completion handler can read its
                // subject and dispose it.
                smtpClient.SendAsync(msg, msg);
                pending = true;
            }
            else
            {
                smtpClient.Send(msg);
            }
            }
            finally
            {
                // A started asynchronous send still needs the message and client, so they are left
                // for smtpClient_SendCompleted to dispose.
                if (!pending)
                {
                    if (msg != null) msg.Dispose();
                    smtpClient.Dispose();
                }
            }
        }
        void smtpClient_SendCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // UserState is the MailMessage that Send passed to SendAsync.
            MailMessage mm = (MailMessage)e.UserState;
            String subject = mm.Subject;
            if (e.Cancelled)
            {
                Console.WriteLine(subject + "的发送操作被取消");
            }
            else if (e.Error != null)
            {
                // Unlike the other two branches, this message leaves out the subject.
                Console.WriteLine("邮件发送时发生错误" + e.Error.ToString());
            }
            else
            {
                Console.WriteLine(subject + "邮件发送成功");
            }
            // Runs for every outcome; sender is the SmtpClient that raised the event, so each
            // asynchronous send releases its own client.
            mm.Dispose();
            ((SmtpClient)sender).Dispose();
        }

        /// <summary>
        /// 发送邮件
        /// </summary>
        /// <param name="Recipient">接受者地址</param>
        /// <param name="Subject">主题</param>
        /// <param name="Body">邮件内容</param>
        public void Send(string recipient, string subject, string body)
        {
            this.Send(this.smtpConfig.Server, this.smtpConfig.Sender, recipient, subject, body, true, Encoding.Default, true, false, null);
        }
        /// <summary>
        /// 发送邮件
        /// </summary>
        /// <param name="Recipient">接受者地址</param>
        /// <param name="Sender">发送者地址</param>
        /// <param name="Subject">主题</param>
        /// <param name="Body">邮件内容</param>
        public void Send(string Recipient, string Sender, string Subject, string Body)
        {
            // This overload takes the recipient before the sender, which is the reverse of the
            // full Send, so the two are swapped when forwarding.
            this.Send(this.smtpConfig.Server, Sender, Recipient, Subject, Body, true, Encoding.UTF8, true, false, null);
        }

        /// <summary>
        /// 发送邮件
        /// </summary>
        /// <param name="Recipient">接受者地址</param>
        /// <param name="Sender">发送者地址</param>
        /// <param name="Subject">主题</param>
        /// <param name="Body">邮件内容</param>
        /// <param name="encoding">编码类型</param>
        public void Send(string Recipient, string Sender, string Subject, string Body, Encoding encoding)
        {
            // Same as the overload above, except that the caller's encoding is applied to both
            // subject and body.
            this.Send(this.smtpConfig.Server, Sender, Recipient, Subject, Body, true, encoding, true, false, null);
        }
    }

    /// <summary>
    /// SMTP Server信息
    /// </summary>
    public class SmtpSetting
    {
        /// <summary>
        /// These are plain backing fields with no validation or defaults beyond the type defaults.
        /// </summary>
        private string _server;
        private bool _authentication;
        private string _user;
        private string _sender;
        private string _password;
        /// <summary>
        /// 邮件服务器地址
        /// </summary>
        public string Server
        {
            get { return _server; }
            set { _server = value; }
        }

        /// <summary>
        /// 邮件服务器是否验证
        /// </summary>
        public bool Authentication
        {
            get { return _authentication; }
            set { _authentication = value; }
        }

        /// <summary>
        /// 邮件服务器用户名
        /// </summary>
        public string User
        {
            get { return _user; }
            set { _user = value; }
        }
        /// <summary>
        /// 发件人地址
        /// </summary>
        public string Sender
        {
            get { return _sender; }
            set { _sender = value; }
        }

        /// <summary>
        /// 邮件服务器密码
        /// </summary>
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }
    }
}
