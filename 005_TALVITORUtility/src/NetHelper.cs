/*
 * Provides static helpers for common network tasks: resolving a host's address, probing a TCP
 * port, sorting addresses into loopback, private and other, sending a request to a TCP server and
 * reading the reply, HTTP GET and POST, and downloading a file. Host checks feed the TCP paths.
 * CheckRemotePort and GetDataFormTcpServer call IsLocalAddress, which resolves the machine name
 * through GetHostAddress. GetDataFormTcpServer also uses IsNetAddress to send local or private
 * targets to the LocalServer setting. The HTTP helpers report failure by returning error text,
 * while the TCP and download helpers throw; no state is kept between calls.
 */
using System;
using System.Data;
using System.Text;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Microsoft.Win32;

namespace TALVITOR.Utility
{
    /// <summary>
    /// 网络帮助类
    /// </summary>
    public class NetHelper
    {
        /// <summary>
        /// 得到主机IP地址
        /// </summary>
        /// <param name="hostname">主机名</param>
        /// <returns>IP地址</returns>
        public static string GetHostAddress(string hostname)
        {
            // Returns the first address the resolver lists, which may be IPv4 or IPv6 depending on
            // its order; an unresolvable name throws from Dns itself before the empty check is
            // reached.
            IPAddress[] ips = Dns.GetHostAddresses(hostname);
            if (ips.Length == 0)
            {
                throw new Exception("本主机没有配置IP地址");
            }
            return ips[0].ToString();
        }
        /// <summary>
        /// 得到主机IP地址
        /// </summary>
        /// <param name="hostname">主机名</param>
        /// <returns>IP地址</returns>
        public static IPAddress GetHostIPAddress(string hostname)
        {
            // Same lookup as GetHostAddress, but returns the IPAddress object instead of its text
            // form.
            IPAddress[] ips = Dns.GetHostAddresses(hostname);
            if (ips.Length == 0)
            {
                throw new Exception("本主机没有配置IP地址");
            }
            return ips[0];
        }
        /// <summary>
        /// 检查远程机器指定端口是否打开
        /// </summary>
        /// <param name="hostname">主机名</param>
        /// <param name="port">端口</param>
        /// <returns>True or False</returns>
        public static bool CheckRemotePort(string hostname, int port)
        {
            try
            {
                TcpClient tcpc;
                if (IsLocalAddress(hostname))
                {
                    tcpc = new TcpClient("127.0.0.1", port);   
                }
                else
                {
                    tcpc = new TcpClient(hostname, port);
                }
                // The TcpClient constructor has already connected, and opening and closing the
                // stream sends no data, so returning true means only that the port accepted a
                // connection.
                tcpc.ReceiveTimeout = 10;
                NetworkStream stream = tcpc.GetStream();
                stream.Close();
                tcpc.Close();
                return true;
            }
            catch
            {
                // Every exception is reported as a closed port, including DNS failure and a null
                // hostname, which throws inside IsLocalAddress.
                return false;
            }
        }
        /// <summary>
        /// 判断IP地址是否是电脑网卡地址
        /// </summary>
        /// <param name="ip">IP地址</param>
        /// <returns>True or False</returns>
        public static bool IsNetAddress(IPAddress ip)
        {
            int firstByte = ip.GetAddressBytes()[0];
            if (((firstByte == 0x7f) || (firstByte == 10)) || ((firstByte == 0xac) &&
                (ip.GetAddressBytes()[1] == 0x10)) || ((firstByte == 0xc0) && (ip.GetAddressBytes()[1] == 0xa8)))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 判断主机名是否为本机名称
        /// </summary>
        /// <param name="hostname">主机名</param>
        /// <returns>True or False</returns>
        public static bool IsLocalAddress(string hostname)
        {
            if (hostname.Equals("127.0.0.1", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            if (hostname.Equals(Environment.MachineName, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            // After trimming, an empty or all-whitespace name counts as local.
            hostname = hostname.Trim();
            if (hostname.Length == 0)
            {
                return true;
            }
            // Compares against the first address resolved for this machine; this lookup runs
            // before the localhost test, so a lookup failure throws even when the name is
            // localhost.
            if (hostname == GetHostAddress(Environment.MachineName))
            {
                return true;
            }
            if (hostname.Equals("localhost", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            return Environment.MachineName.Equals(hostname, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 本机或内网地址的命令套接字改连的服务器：程序目录下MyCRMDB.ini的[DbConn] local_server，未设置时为本机127.0.0.1
        /// </summary>
        public static string LocalServer
        {
            get
            {
                // The INI file is looked for in the application's base directory, and a new
                // INIFile is built on every access, so edits take effect on the next read of the
                // property.
                string server = new INIFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MyCRMDB.ini")).IniReadValue("DbConn", "local_server");
                return server.Length == 0 ? "127.0.0.1" : server;
            }
        }

        /// <summary>
        /// Convenience overload that keeps the server's reply by passing addRemoteFlag as true.
        /// </summary>
        public static string GetDataFormTcpServer(string server, int port, string sendMessage)
        {
            return GetDataFormTcpServer(server, port, sendMessage, true);
        }
        public static string GetDataFormTcpServer(string server, int port, string sendMessage, bool addRemoteFlag)
        {
            string stringUTF8 = "";
            IPAddress ipaddr;
            bool result;
            // A local or private target is replaced by the LocalServer setting, so the caller's
            // host is used only when it is a name or a public IP.
            if (IsLocalAddress(server)) 
            {
                server = LocalServer;
            } 
            else
            {
                result = IPAddress.TryParse(server,out ipaddr);

                if(result ==true && !IsNetAddress(ipaddr))
                {
                    server = LocalServer;
                }
            }

            TcpClient tcp=null;
            try
            {
                tcp = new TcpClient(server, port);
                byte[] dataBuffer;
                // The request is encoded as ASCII, so any non-ASCII character is sent as '?'; the
                // reply is decoded the same way.
                dataBuffer = Encoding.ASCII.GetBytes(sendMessage);
                NetworkStream stream = tcp.GetStream();
                stream.Write(dataBuffer, 0, dataBuffer.Length);
                dataBuffer = new byte[256];

                int receiveBuffer;
                // The reply is read 256 bytes at a time until the server closes the connection.
                MemoryStream received = new MemoryStream();
                // No receive timeout is set, so if the server keeps the connection open, Read
                // blocks and the call does not return.
                while ((receiveBuffer = stream.Read(dataBuffer, 0, dataBuffer.Length)) > 0)
                {
                    received.Write(dataBuffer, 0, receiveBuffer);
                }
                stringUTF8 = Encoding.ASCII.GetString(received.ToArray());
                stream.Close();
            }
            catch (SocketException se)
            {
                // 10061 is the Winsock connection-refused code and gets its own message; any other
                // socket error is rethrown as a plain Exception carrying only the socket message,
                // without the error code.
                if (se.ErrorCode == 10061)
                {
                    throw (new Exception("连接被拒绝"));
                }
                throw (new Exception(se.Message));
            }
            catch
            {
                throw;
            }
            finally
            {
                if ((tcp != null) && (tcp.Connected))
                {
                    tcp.Close();
                }
            }
            // With the flag set, the reply is returned as the server sent it: ServerParaHelper
            // decrypts it, so no "//host/" prefix is added. With the flag clear, the reply is
            // discarded and an empty string is returned.
            if (addRemoteFlag)
            {
                return stringUTF8;
            }
            if (!addRemoteFlag)
            {
                stringUTF8 = string.Empty;
            }
            return stringUTF8;
        }

        public static string doPostRequest(string url, string XmlInfo)
        {
            try
            {
                byte[] dataBuffer;
                // ContentLength is set from the UTF-8 byte count rather than the character count,
                // so multibyte characters are counted correctly.
                dataBuffer = Encoding.GetEncoding("UTF-8").GetBytes(XmlInfo);


                System.Net.HttpWebRequest webRequest = (HttpWebRequest)HttpWebRequest.Create(url); //实例化web访问类    
                webRequest.Method = "POST";   //定义传输方式为post    
                webRequest.ContentType = "text/xml"; //定义内容类型为   
                webRequest.ContentLength =dataBuffer.Length;  //定义请求的长度    
                webRequest.Proxy = null;  //定义网络代理层(用于在通讯是通过代理机，如防火墙时使用，这里不使用用null)    
                System.IO.Stream newStream = webRequest.GetRequestStream(); //创建输入流    
                newStream.Write(dataBuffer, 0, dataBuffer.Length);  //发送请求    
                newStream.Close();
    
                HttpWebResponse myResponse = (HttpWebResponse)webRequest.GetResponse();  //接收返回信息    
                using (StreamReader sr = new StreamReader(myResponse.GetResponseStream(), Encoding.GetEncoding("UTF-8")))//创建输出流 
                {
                    string reader = sr.ReadToEnd();
                    myResponse.Close();
                    sr.Close();
                    return reader;
                }
                
            }
            catch (Exception e)
            {
                // Errors come back as the exception message in place of the body; GetResponse
                // throws WebException for non-success statuses, so those end here too.
                return e.Message;
            }            
        }

        public static string doPostRequest(string url, byte[] bData)
        {
            Stream newStream = null ;
            HttpWebRequest webRequest;
            try
            {
                webRequest = (HttpWebRequest)HttpWebRequest.Create(url); //实例化web访问类    
                webRequest.Method = "POST";   //定义传输方式为post    
                webRequest.ContentType = "application/x-www-form-urlencoded";                                   //定义内容类型为   
                webRequest.ContentLength = bData.Length;  //定义请求的长度    
                // The 5000 ms timeout covers both getting the request stream and waiting for the
                // response; failures in either phase return the full exception text, including the
                // stack trace.
                webRequest.Timeout = 5000;
                webRequest.Proxy = null;  //定义网络代理层(用于在通讯是通过代理机，如防火墙时使用，这里不使用用null)    
                newStream = webRequest.GetRequestStream(); //创建输入流   
                 newStream.Write(bData, 0, bData.Length);  //发送请求                
                newStream.Close();
            }
            catch (Exception e)
            {
                return e.ToString();
            }     
            try
            {
                HttpWebResponse myResponse = (HttpWebResponse)webRequest.GetResponse();  //接收返回信息   
                string reader = "";
                // The reply is decoded with Encoding.Default rather than UTF-8 and is trimmed
                // before it is returned.
                using (StreamReader sr = new StreamReader(myResponse.GetResponseStream(), Encoding.Default))//创建输出流 
                { 
                    reader = sr.ReadToEnd(); 
                    sr.Close(); 
                }
                myResponse.Close();
                return reader.Trim();
            }
            catch (Exception e)
            {
                return e.ToString();
            }     
        }

        public static string doGetRequest(string url) 
        {
            HttpWebRequest webRequest;

            try
            {
                webRequest = (HttpWebRequest)HttpWebRequest.Create(url); //实例化web访问类    
                webRequest.Method = "GET";   //定义传输方式为get    
                // GET waits up to 60 seconds; every error string returned starts with
                // "doGetRequest " followed by the exception text.
                webRequest.Timeout = 60000;
                webRequest.ContentType = "application/x-www-form-urlencoded";
            }
            catch (Exception e)
            {
                return "doGetRequest " + e.ToString();
            }
            try
            {
                HttpWebResponse myResponse = (HttpWebResponse)webRequest.GetResponse();  //接收返回信息   
                string resmessage = "";
                using (StreamReader sr = new StreamReader(myResponse.GetResponseStream(), Encoding.Default))//创建输出流 
                {
                    resmessage = sr.ReadToEnd();
                    sr.Close();
                }
                myResponse.Close();
                return resmessage.Trim();
            }
            catch (Exception e)
            {
                return "doGetRequest " + e.ToString();
            }    
        }

        /// <summary>
        /// 下载网络文件到本地
        /// </summary>
        public static void DownloadFileFromNet(string remoteFileName , string localFileName)
        {
            Stream st = null;
            byte[] bytes = new byte[512];
            int n = 0;

            // The local file is created or truncated before any network call, so an existing file
            // is emptied even when the download then fails.
            FileStream fs = new FileStream(localFileName, FileMode.Create);
            try
            {
                HttpWebRequest req = (HttpWebRequest)HttpWebRequest.Create(remoteFileName);
                long statPos = req.GetResponse().ContentLength;
                req.AddRange(0, (int)statPos - 1);
                st = req.GetResponse().GetResponseStream();

                // Copies 512 bytes at a time until Read returns 0 at the end of the stream.
                for (; ; )
                {
                    n = st.Read(bytes, 0, 512);
                    if (n > 0)
                    {
                        fs.Write(bytes, 0, n);
                    }
                    else 
                    {
                        break;
                    }
                }//end for

                fs.Close();
                st.Close();
            }
            catch
            {
                // On any failure the local file is closed and deleted so no partial file remains,
                // and the original exception is rethrown.
                fs.Close(); 
                if (File.Exists(localFileName))
                {
                    File.Delete(localFileName);
                }  
                throw;
            }//end catch    
        }
    }
}
