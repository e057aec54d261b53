// Stand-in for SQL Server (test and run tool, not the real product): a TDS server on 127.0.0.1
// that keeps every database in a SQLite file of its data folder and runs the T-SQL the project
// sends by translating it for SQLite.
//
//   dotnet stubs/SqlServer/bin/SqlServer.dll <port> <datafolder> [schema folder]
//
// The schema folder (default: the db/ folder of the repository) holds system.sql, run when the
// system database is created, and account.sql, run for every database made by CREATE DATABASE.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServerStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: SqlServer <port> <datafolder> [schema folder]");
                return 2;
            }
            int port = int.Parse(args[0]);
            string dataFolder = Path.GetFullPath(args[1]);
            string schemaFolder = args.Length > 2 ? Path.GetFullPath(args[2]) : FindSchemaFolder();
            SQLitePCL.Batteries_V2.Init();
            Server server = new Server(dataFolder, schemaFolder);
            try
            {
                server.Start();
            }
            catch (TsqlException ex)
            {
                Console.Error.WriteLine("SQL Server stand-in: " + ex.Message);
                return 1;
            }
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1," + ((IPEndPoint)listener.LocalEndpoint).Port + ", data in " + dataFolder);
            Console.Out.Flush();
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                client.NoDelay = true;
                Thread t = new Thread(() => new TdsConnection(server, client).Run());
                t.IsBackground = true;
                t.Start();
            }
        }

        /// <summary>The db/ folder beside stubs/ above the program's folder, when there is one.</summary>
        private static string FindSchemaFolder()
        {
            DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (dir != null)
            {
                if (Directory.Exists(Path.Combine(dir.FullName, "stubs")) && Directory.Exists(Path.Combine(dir.FullName, "db")))
                {
                    return Path.Combine(dir.FullName, "db");
                }
                dir = dir.Parent;
            }
            return null;
        }
    }
}
