// Stand-in for the parameter server (test and run tool, not the real server): listens on
// 127.0.0.1 and answers the commands of 003 ServerParaHelper (sent by 005
// NetHelper.GetDataFormTcpServer) from its settings file.
//
//   mono stubs/ParaServer/bin/ParaServer.exe [port] [settings file]
//
// The port defaults to [Server] port of the settings file (0 takes a free port); the settings
// file defaults to ParaServer.ini beside the program. The first output line names the port.
// NewestPath, LogPath, HistoryPath, ReportPath (database) and Path (FTP) are answered with the
// parameter string of VariableHelper.CreateDBParaString, encrypted by DEncrypt.Encrypt, as
// ServerParaHelper decrypts and parses it. QueryLicenseNum always answers 0: the stand-in grants
// no licences.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using TALVITOR.DBUtility;
using TALVITOR.Utility;
using TALVITOR.Utility.DEncrypt;

namespace ParaServerStandIn
{
    public static class Program
    {
        private static INIFile settings;

        public static int Main(string[] args)
        {
            string settingsFile = args.Length > 1 ? Path.GetFullPath(args[1])
                : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ParaServer.ini");
            if (!File.Exists(settingsFile))
            {
                Console.Error.WriteLine("usage: ParaServer [port] [settings file]; no " + settingsFile);
                return 2;
            }
            settings = new INIFile(settingsFile);
            int port = args.Length > 0 ? int.Parse(args[0]) : TypeConvert.ToInt(settings.IniReadValue("Server", "port"), 1113);
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("parameter server stand-in listening on 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + ", settings " + settingsFile);
            Console.Out.Flush();
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                ThreadPool.QueueUserWorkItem(delegate { Serve(client); });
            }
        }

        // One command per connection: the client writes it and waits for a single reply.
        private static void Serve(TcpClient client)
        {
            try
            {
                using (client)
                {
                    NetworkStream stream = client.GetStream();
                    // An empty command is sent as nothing at all, so a silent client gets an empty reply.
                    client.ReceiveTimeout = 1000;
                    byte[] buffer = new byte[256];
                    string command = string.Empty;
                    try
                    {
                        command = Encoding.ASCII.GetString(buffer, 0, stream.Read(buffer, 0, buffer.Length)).Trim();
                    }
                    catch (IOException)
                    {
                    }
                    byte[] reply = Encoding.ASCII.GetBytes(Answer(command));
                    stream.Write(reply, 0, reply.Length);
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
            }
        }

        private static string Answer(string command)
        {
            switch (command)
            {
                case "QueryLicenseNum":
                    return DEncrypt.Encrypt("0");
                case "NewestPath":
                case "LogPath":
                case "HistoryPath":
                case "ReportPath":
                case "Path":
                    string ip = settings.IniReadValue(command, "ip");
                    if (ip.Length == 0)
                    {
                        return string.Empty;
                    }
                    return DEncrypt.Encrypt(VariableHelper.CreateDBParaString(ip,
                        TypeConvert.ToInt(settings.IniReadValue(command, "provider")),
                        TypeConvert.ToInt(settings.IniReadValue(command, "logintype")),
                        settings.IniReadValue(command, "user"),
                        settings.IniReadValue(command, "password"),
                        TypeConvert.ToInt(settings.IniReadValue(command, "port"))));
            }
            return string.Empty;
        }
    }
}
