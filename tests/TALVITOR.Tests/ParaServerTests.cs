using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using TALVITOR.DAL;
using TALVITOR.DBUtility;
using Xunit;

namespace TALVITOR.Tests
{
    // ServerParaHelper against the parameter server stand-in (stubs/ParaServer, built with the solution).
    public class ParaServerTests : IDisposable
    {
        private readonly string ini = Path.Combine(Path.GetTempPath(), "paraserver_" + Guid.NewGuid().ToString("N") + ".ini");
        private readonly Process process;
        private readonly int port;

        public ParaServerTests()
        {
            File.WriteAllText(ini, "[NewestPath]\nip=127.0.0.1:14330\nprovider=0\nlogintype=1\nuser=sa\npassword=pw\nport=1433\n"
                + "[ReportPath]\nip=dbhost\nprovider=1\nuser=rpt\npassword=r\nport=1521\n"
                + "[Path]\nip=127.0.0.1\nuser=ftp\npassword=talvitor@\nport=2121\n");
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs/ParaServer/bin/ParaServer.exe")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            }
            process = Process.Start(new ProcessStartInfo("mono", "stubs/ParaServer/bin/ParaServer.exe 0 " + ini)
            {
                WorkingDirectory = dir, UseShellExecute = false, RedirectStandardOutput = true
            });
            string line = process.StandardOutput.ReadLine();
            port = int.Parse(line.Substring(line.LastIndexOf(':') + 1).Split(',')[0]);
        }

        public void Dispose()
        {
            process.Kill();
            process.WaitForExit();
            File.Delete(ini);
        }

        [Fact]
        public void GetDBConnectParas_ReturnsServerParameters()
        {
            string ip, user, password;
            DBProviderEnum provider;
            int dbport;
            // A loopback database address means the queried server; a port in the address wins.
            Assert.True(ServerParaHelper.GetDBConnectParas("localhost", port, DatabaseType.OperationDB, out ip, out provider, out user, out password, out dbport));
            Assert.Equal(new object[] { "localhost", DBProviderEnum.SqlServer, "sa", "pw", 14330 }, new object[] { ip, provider, user, password, dbport });
            Assert.True(ServerParaHelper.GetDBConnectParas("127.0.0.1", port, DatabaseType.Report, out ip, out provider, out user, out password, out dbport));
            Assert.Equal(new object[] { "dbhost", DBProviderEnum.Oracle, "rpt", "r", 1521 }, new object[] { ip, provider, user, password, dbport });
            // A database the server does not serve: an empty reply.
            Assert.False(ServerParaHelper.GetDBConnectParas("127.0.0.1", port, DatabaseType.History, out ip, out provider, out user, out password, out dbport));
            Assert.Equal(1433, dbport);
        }

        [Fact]
        public void GetFTPServerParas_ReturnsFtpAddressOfQueriedServer()
        {
            string ip, user, password;
            int ftpPort;
            Assert.True(ServerParaHelper.GetFTPServerParas("localhost", port, out ip, out user, out password, out ftpPort));
            Assert.Equal(new object[] { "ftp://localhost", "ftp", "talvitor@", 2121 }, new object[] { ip, user, password, ftpPort });
        }

        [Fact]
        public void NoServer_ConnectionRefused()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int freePort = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string ip, user, password;
            int ftpPort;
            Exception ex = Assert.ThrowsAny<Exception>(() => ServerParaHelper.GetFTPServerParas("127.0.0.1", freePort, out ip, out user, out password, out ftpPort));
            Assert.Equal("连接被拒绝", ex.Message);
        }
    }
}
