using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using TALVITOR.Updater;
using Xunit;

namespace TALVITOR.Tests
{
    // UpdateFiles works in the current directory, so these tests run alone.
    [CollectionDefinition("Updater", DisableParallelization = true)]
    public class UpdaterCollection
    {
    }

    [Collection("Updater")]
    public class UpdaterTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "updtest_" + Guid.NewGuid().ToString("N"));
        private readonly string oldCwd = Directory.GetCurrentDirectory();
        private readonly List<string> requested = new List<string>();
        private HttpListener listener;

        public UpdaterTests()
        {
            Directory.CreateDirectory(Path.Combine(dir, "app"));
            Directory.SetCurrentDirectory(Path.Combine(dir, "app"));
            WriteList("AppUpdate.xml", "2024-01-01", "2024-01-01");
            File.WriteAllText("Readme.txt", "old");
            File.WriteAllText("Setup.ini", "local");
        }

        public void Dispose()
        {
            if (listener != null)
            {
                listener.Close();
            }
            Directory.SetCurrentDirectory(oldCwd);
            Directory.Delete(dir, true);
        }

        // A file list as the update server holds it: Readme.txt and Setup.ini with their dates.
        private static void WriteList(string path, string readmeDate, string setupDate)
        {
            DataTable table = new DataTable("AppFile");
            table.Columns.Add("BogusFile");
            table.Columns.Add("UWrite", typeof(DateTime));
            table.Columns.Add("FilePath");
            table.Rows.Add("Readme.txt", DateTime.Parse(readmeDate), "");
            table.Rows.Add("Setup.ini", DateTime.Parse(setupDate), "");
            DataSet ds = new DataSet();
            ds.Tables.Add(table);
            ds.WriteXml(path, XmlWriteMode.WriteSchema);
        }

        // Serves the folder "server" at http://127.0.0.1:port/ and returns that address.
        private string StartServer()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext ctx = listener.GetContext();
                        lock (requested) requested.Add(ctx.Request.Url.AbsolutePath);
                        string file = Path.Combine(dir, "server" + ctx.Request.Url.AbsolutePath);
                        byte[] body = File.Exists(file) ? File.ReadAllBytes(file) : new byte[0];
                        ctx.Response.StatusCode = File.Exists(file) ? 200 : 404;
                        ctx.Response.ContentLength64 = body.Length;
                        ctx.Response.OutputStream.Write(body, 0, body.Length);
                        ctx.Response.Close();
                    }
                }
                catch (Exception)
                {
                    // the listener was closed
                }
            }) { IsBackground = true }.Start();
            return "http://127.0.0.1:" + port;
        }

        private static void RunUpdate(string serverUrl, int updateType)
        {
            TALVITOR.Updater.Properties.Settings.Default.ServerURL = serverUrl;
            TALVITOR.Updater.Properties.Settings.Default.UpdateType = updateType;
            using (frmUpdateApp form = new frmUpdateApp(false))
            {
                form.UpdateFiles();
            }
        }

        // Readme.txt is newer on the server and is fetched; Setup.ini is not; the list is replaced.
        private void AssertUpdated(string remoteFolder)
        {
            Assert.Equal("server readme", File.ReadAllText("Readme.txt"));
            Assert.Equal("local", File.ReadAllText("Setup.ini"));
            Assert.Equal(File.ReadAllText(Path.Combine(remoteFolder, "AppUpdate.xml")), File.ReadAllText("AppUpdate.xml"));
            Assert.False(File.Exists("AppUpdateNew.xml"));
        }

        private string MakeRemote(string folder, string readmeDate)
        {
            string remote = Path.Combine(dir, folder);
            Directory.CreateDirectory(remote);
            WriteList(Path.Combine(remote, "AppUpdate.xml"), readmeDate, "2024-01-01");
            File.WriteAllText(Path.Combine(remote, "Readme.txt"), "server readme");
            File.WriteAllText(Path.Combine(remote, "Setup.ini"), "server setup");
            return remote;
        }

        [Fact]
        public void UpdateFiles_OverHttp_FetchesNewerFilesFromRelease()
        {
            string remote = MakeRemote("server/Release", "2024-03-01");
            RunUpdate(StartServer(), 0);
            AssertUpdated(remote);
            Assert.Equal(new[] { "/Release/AppUpdate.xml", "/Release/Readme.txt" }, requested);
        }

        // The folder mode joins paths with '\': under Mono it needs MONO_IOMAP=all.
        [Fact]
        public void UpdateFiles_FromFolder_CopiesNewerFiles()
        {
            string remote = MakeRemote("share", "2024-03-01");
            RunUpdate(remote, 2);
            AssertUpdated(remote);
        }

        // A fresh program folder holds only the list shipped with the updater (no rows), so every
        // file of the server's list is fetched.
        [Fact]
        public void UpdateFiles_ShippedList_FetchesEveryFile()
        {
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AppUpdate.xml"), "AppUpdate.xml", true);
            MakeRemote("server/Release", "2024-03-01");
            RunUpdate(StartServer(), 0);
            Assert.Equal(new[] { "/Release/AppUpdate.xml", "/Release/Readme.txt", "/Release/Setup.ini" }, requested);
            Assert.Equal("server setup", File.ReadAllText("Setup.ini"));
        }

        [Fact]
        public void UpdateFiles_NoNewerDate_FetchesNothingAndKeepsList()
        {
            MakeRemote("server/Release", "2023-12-31");
            string before = File.ReadAllText("AppUpdate.xml");
            RunUpdate(StartServer(), 0);
            Assert.Equal(new[] { "/Release/AppUpdate.xml" }, requested);
            Assert.Equal("old", File.ReadAllText("Readme.txt"));
            Assert.Equal(before, File.ReadAllText("AppUpdate.xml"));
            Assert.False(File.Exists("AppUpdateNew.xml"));
        }
    }
}
