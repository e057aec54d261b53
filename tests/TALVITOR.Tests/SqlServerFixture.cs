using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using TALVITOR.DBUtility;

namespace TALVITOR.Tests
{
    /// <summary>
    /// Starts the SQL Server stand-in (stubs/SqlServer/bin/SqlServer.dll, built by .ci/run) on a free
    /// port with an empty data folder; at start it makes TALVITOR_SYS and fgbssBase from db/.
    /// UsePubConstant points PubConstant's system and operation connections at them.
    /// </summary>
    public sealed class SqlServerFixture : IDisposable
    {
        public const string SystemDatabase = "TALVITOR_SYS";
        public const string AccountDatabase = "fgbssBase";

        public readonly int Port;
        public readonly string DataFolder = Path.Combine(Path.GetTempPath(), "talvitor_sql_" + Guid.NewGuid().ToString("N"));
        private readonly Process process;
        private readonly StringBuilder output = new StringBuilder();

        public SqlServerFixture()
        {
            string root = RepositoryRoot();
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            ProcessStartInfo psi = new ProcessStartInfo("dotnet",
                "\"" + Path.Combine(root, "stubs", "SqlServer", "bin", "SqlServer.dll") + "\" " + Port + " \"" + DataFolder + "\" \"" + Path.Combine(root, "db") + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            ManualResetEvent ready = new ManualResetEvent(false);
            process = new Process { StartInfo = psi };
            process.OutputDataReceived += (s, e) =>
            {
                if (e.Data == null) return;
                lock (output) output.AppendLine(e.Data);
                if (e.Data.Contains("listening")) ready.Set();
            };
            process.ErrorDataReceived += (s, e) =>
            {
                if (e.Data != null) lock (output) output.AppendLine(e.Data);
            };
            process.Start();
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            for (int i = 0; i < 1200 && !ready.WaitOne(100); i++)
            {
                if (process.HasExited) break;
            }
            if (!ready.WaitOne(0))
            {
                Dispose();
                lock (output) throw new InvalidOperationException("The SQL Server stand-in did not start: " + output);
            }
        }

        private static string RepositoryRoot()
        {
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "stubs", "SqlServer", "bin", "SqlServer.dll")))
            {
                dir = dir.Parent;
            }
            if (dir == null) throw new InvalidOperationException("stubs/SqlServer/bin/SqlServer.dll not found; build it with: dotnet build stubs/SqlServer");
            return dir.FullName;
        }

        public string ConnectionString(string database)
        {
            return "Server=127.0.0.1," + Port + ";User=sa;Password=sa;DataBase=" + database;
        }

        /// <summary>PubConstant's SystemDB and OperationDB connections to the seeded databases.</summary>
        public void UsePubConstant()
        {
            PubConstant.BuildSqlConnectionString(DatabaseType.SystemDB, SystemDatabase, "127.0.0.1", Port, "sa", "sa");
            PubConstant.BuildSqlConnectionString(DatabaseType.OperationDB, AccountDatabase, "127.0.0.1", Port, "sa", "sa");
        }

        public void Dispose()
        {
            SqlConnection.ClearAllPools();
            try
            {
                if (!process.HasExited)
                {
                    process.Kill();
                    process.WaitForExit(10000);
                }
            }
            catch (InvalidOperationException) { }
            try { Directory.Delete(DataFolder, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
        }
    }
}
