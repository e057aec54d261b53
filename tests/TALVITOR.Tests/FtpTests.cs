using System;
using System.IO;
using System.Net;
using TALVITOR.Utility.FTP;
using Xunit;

namespace TALVITOR.Tests
{
    public class FtpTests : IClassFixture<FtpServerFixture>, IDisposable
    {
        private readonly FtpServerFixture server;
        private readonly string dir = Path.Combine(Path.GetTempPath(), "ftpclient_" + Guid.NewGuid().ToString("N"));

        public FtpTests(FtpServerFixture server)
        {
            this.server = server;
            Directory.CreateDirectory(Path.Combine(dir, "up"));
            Directory.CreateDirectory(Path.Combine(dir, "down"));
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        private FtpClient NewClient(string remoteDirectory)
        {
            FtpClient ftp = new FtpClient("127.0.0.1", server.Port, FtpServerFixture.User, FtpServerFixture.Password);
            ftp.RemoteDirectory = remoteDirectory;
            return ftp;
        }

        // The resource job as FTPHelper runs it: create the remote folder, upload, list, download, delete.
        [Fact]
        public void FtpClient_UploadListDownloadDelete()
        {
            byte[] image = { 0x89, 0x50, 0x4E, 0x47, 0, 1, 2, 0xFF };
            File.WriteAllBytes(Path.Combine(dir, "up", "photo.png"), image);
            FtpClient ftp = NewClient("resourcefile/T/default");
            ftp.LocalDirectory = Path.Combine(dir, "up");

            Assert.Empty(ftp.ListDirectory("*.abc", true));
            ftp.Upload("photo.png", "7.png");
            ftp.Upload("photo.png", "8.jpg");
            Assert.Equal(new[] { "7.png" }, ftp.ListDirectory("*.png", false));
            Assert.Equal(image, File.ReadAllBytes(Path.Combine(server.Root, "resourcefile", "T", "default", "7.png")));

            ftp.LocalDirectory = Path.Combine(dir, "down");
            ftp.Download("7.png");
            Assert.Equal(image, File.ReadAllBytes(Path.Combine(dir, "down", "7.png")));

            ftp.DeleteFile("7.png");
            Assert.Empty(ftp.ListDirectory("*.png", false));
        }

        [Fact]
        public void FtpClient_MissingFileOrLoginFails()
        {
            FtpClient ftp = NewClient("nothere");
            ftp.LocalDirectory = Path.Combine(dir, "down");
            Assert.Throws<WebException>(() => ftp.Download("1.png"));
            Assert.False(File.Exists(Path.Combine(dir, "down", "1.png")));
            Assert.Throws<WebException>(() => ftp.DeleteFile("1.png"));
            FtpClient wrongPassword = new FtpClient("127.0.0.1", server.Port, FtpServerFixture.User, "wrong");
            Assert.Throws<WebException>(() => wrongPassword.ListDirectory("*", false));
        }
    }
}
