using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace TALVITOR.Tests
{
    // Starts Debian's vsftpd on 127.0.0.1 on a free port, serving a temp folder to the user "ftp"
    // with the password Password (anonymous login checked against a password list), with upload,
    // mkdir and delete allowed; stops it and removes the folder on Dispose.
    public class FtpServerFixture : IDisposable
    {
        public const string User = "ftp";
        public const string Password = "talvitor@";
        public readonly string Root;
        public readonly int Port;
        private readonly string dir = Path.Combine(Path.GetTempPath(), "ftptest_" + Guid.NewGuid().ToString("N"));
        private readonly Process process;

        public FtpServerFixture()
        {
            Root = Path.Combine(dir, "root");
            Directory.CreateDirectory(Root);
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            File.WriteAllText(Path.Combine(dir, "passwords"), Password + "\n");
            // run_as_launching_user: no chroot or privilege switch, the server runs as the test's user.
            File.WriteAllText(Path.Combine(dir, "vsftpd.conf"), string.Join("\n", new string[] {
                "listen=YES", "listen_address=127.0.0.1", "listen_port=" + Port, "background=NO",
                "run_as_launching_user=YES", "local_enable=NO", "anonymous_enable=YES",
                "anon_root=" + Root, "secure_email_list_enable=YES", "email_password_file=" + Path.Combine(dir, "passwords"),
                "write_enable=YES", "anon_upload_enable=YES", "anon_mkdir_write_enable=YES",
                "anon_other_write_enable=YES", "anon_world_readable_only=NO", "pasv_address=127.0.0.1",
                "seccomp_sandbox=NO", "isolate=NO", "isolate_network=NO", "" }));
            process = Process.Start(new ProcessStartInfo("/usr/sbin/vsftpd", Path.Combine(dir, "vsftpd.conf")) { UseShellExecute = false });
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    new TcpClient("127.0.0.1", Port).Close();
                    return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            Dispose();
            throw new InvalidOperationException("vsftpd did not start on port " + Port);
        }

        public void Dispose()
        {
            if (!process.HasExited)
            {
                process.Kill();
                process.WaitForExit();
            }
            Directory.Delete(dir, true);
        }
    }
}
