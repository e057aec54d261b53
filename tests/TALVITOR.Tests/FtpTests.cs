using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using TALVITOR.DAL.Sys;
using TALVITOR.DBUtility;
using TALVITOR.Win.FTP;
using Xunit;

namespace TALVITOR.Tests
{
    // 006's FTP image jobs against vsftpd (and the SQL Server stand-in for the screen); the settings
    // are PubConstant's, as the program sets them at login.
    [Collection("PubConstant")]
    public class FtpTests : IClassFixture<FtpServerFixture>, IClassFixture<SqlServerFixture>, IDisposable
    {
        private readonly FtpServerFixture server;
        private readonly string image = Path.Combine(Path.GetTempPath(), "ftpimage_" + Guid.NewGuid().ToString("N") + ".png");

        public FtpTests(FtpServerFixture server, SqlServerFixture sql)
        {
            this.server = server;
            sql.UsePubConstant();
            PubConstant.FTPServer = "127.0.0.1";
            PubConstant.FTPPort = server.Port;
            PubConstant.FTPUser = FtpServerFixture.User;
            PubConstant.FTPPassword = FtpServerFixture.Password;
            using (Bitmap bmp = new Bitmap(40, 30))
            {
                bmp.Save(image);
            }
        }

        public void Dispose()
        {
            File.Delete(image);
            PubConstant.FTPServer = PubConstant.FTPPassword = string.Empty;
        }

        private string Remote(string path)
        {
            return Path.Combine(server.Root, "resourcefile", path);
        }

        // Only "not found" means no picture; a refused login reaches the caller.
        [Fact]
        public void FTPHelper_LoginFailureIsNotTakenForAMissingFile()
        {
            PubConstant.FTPPassword = "wrong";
            FTPHelper helper = new FTPHelper();
            Assert.Throws<WebException>(() => helper.GetFTPImage(9102, "card", "", ".png", Color.White, true));
            Assert.Throws<WebException>(() => helper.DeleteFtpResourceFile(9102, "card", "", ".png"));
        }

        // The picture library screen: a picture added under a new class is stored and uploaded;
        // reopened on its id (as the designer does) it is listed, fetched and shown; then deleted.
        [Fact]
        public void FtpImageScreen_AddsShowsAndDeletesAPicture()
        {
            BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
            int id;
            // The screen reports its errors in message boxes; these are closed, so a fault fails the
            // asserts instead of waiting for a click.
            Timer closer = new Timer { Interval = 200 };
            closer.Tick += delegate
            {
                foreach (Form open in Application.OpenForms)
                {
                    if (open.GetType().Name == "MessageBoxForm") { open.Close(); break; }
                }
            };
            closer.Start();
            using (frmFTPImageResource frm = new frmFTPImageResource("card"))
            {
                // As the designer opens it; then what the add button does once its file and property
                // dialogs are answered.
                frm.UseInPOS = true;
                typeof(frmFTPImageResource).GetMethod("AddImage", flags).Invoke(frm, new object[] { "logo", "cola", ".png", image });
                id = frm.SelectedImageIndex;
            }
            Assert.True(File.Exists(Remote("card/logo/" + id + ".png")));
            File.Delete(Path.Combine(new FTPHelper().LocalDirectory, id + ".png"));

            using (frmFTPImageResource frm = new frmFTPImageResource("card", id))
            {
                Assert.False(frm.IsDisposed);
                Assert.Equal("cola", ((DevExpress.XtraEditors.BaseListBoxControl)typeof(frmFTPImageResource).GetField("lstImage", flags).GetValue(frm)).SelectedItem);
                Assert.Equal(new Size(40, 30), frm.Image.Size);
                typeof(frmFTPImageResource).GetMethod("DeleteImage", flags).Invoke(frm, null);
            }
            Assert.False(File.Exists(Remote("card/logo/" + id + ".png")));
            Assert.Equal(0, new FTPResource("card").LoadResourceList("").Rows.Count);
            File.Delete(Path.Combine(new FTPHelper().LocalDirectory, id + ".png"));
            closer.Dispose();
        }
    }
}
