using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Text;
using TALVITOR.Utility;
using TALVITOR.Utility.Camera;
using TALVITOR.Utility.DEncrypt;
using Xunit;

namespace TALVITOR.Tests
{
    public class UtilityTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "utiltest_" + Guid.NewGuid().ToString("N"));

        public UtilityTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        private string FilePath(string name)
        {
            return Path.Combine(dir, name);
        }

        [Fact]
        public void TypeConvert_FallsBackOnBadInput()
        {
            Assert.Equal(12, TypeConvert.ToInt("12"));
            Assert.Equal(0, TypeConvert.ToInt("2.5"));
            Assert.Equal(-1, TypeConvert.ToInt(DBNull.Value, -1));
            Assert.Equal(1.5m, TypeConvert.ToDecimal("1.5"));
            Assert.Equal(7m, TypeConvert.ToDecimal("abc", 7m));
            Assert.Equal(new DateTime(2000, 1, 1), TypeConvert.ToDate("not a date", new DateTime(2000, 1, 1)));
            Assert.True(TypeConvert.ToBool("TRUE"));
            Assert.False(TypeConvert.ToBool("yes"));
        }

        [Fact]
        public void TypeConvert_ByteToHexIsInverseOfHexToByte()
        {
            byte[] data = { 0x00, 0x1A, 0xFF };
            Assert.Equal("0x001AFF", TypeConvert.ByteToHex(data));
            Assert.Equal(data, TypeConvert.HexToByte(TypeConvert.ByteToHex(data)));
            Assert.Throws<FormatException>(() => TypeConvert.HexToByte("0xZZ"));
        }

        [Fact]
        public void TypeConvert_ImagetoByteReturnsOnlyTheImage()
        {
            using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(2, 2))
            using (MemoryStream ms = new MemoryStream())
            {
                bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                // Only the encoded bytes, as the image resource screen stores them.
                Assert.Equal(ms.ToArray(), TypeConvert.ImagetoByte(bmp, ".png"));
            }
        }

        [Fact]
        public void StringHelper_Rules()
        {
            Assert.Equal("ZGabc", StringHelper.GetChineseFirstChar("中国abc"));
            Assert.Equal(2, StringHelper.GetValueLength(" ab "));
            Assert.Equal(0, StringHelper.GetValueLength(null));
            Assert.Matches("^[0-9]{6}$", StringHelper.GetRandomCode(6, true));
            Assert.Matches("^[0-9A-Z]{8}$", StringHelper.GetRandomCode(8));
            Assert.Equal("01", StringHelper.GetCodeFromComboString("[01]总账套"));
            Assert.Equal("ab   ", StringHelper.GetFixLenString("ab", 5));
            Assert.True(StringHelper.IsIDNo("11010519491231002X"));
            Assert.False(StringHelper.IsIDNo("99010519491231002X"));
            // A pasted number with a letter in it is no decimal; one without a point is.
            Assert.False(StringHelper.IsDecimal("1a5"));
            Assert.True(StringHelper.IsDecimal("152"));
            Assert.Equal("库存不足", StringHelper.GetSoapExceptionInfo("System.Web.Services.Protocols.SoapException: 服务器无法处理请求。 ---> System.Exception: 库存不足"));
        }

        [Fact]
        public void StringHelper_ResolveSqlFormula_SubstitutesAndValidates()
        {
            Hashtable values = new Hashtable { { "a", 2 } };
            Assert.Equal("[2]+1", StringHelper.ResolveSqlFormula("[a]+1", values, true));
            Assert.Equal("[b]+1", StringHelper.ResolveSqlFormula("[b]+1", values, false));
            Exception ex = Assert.Throws<Exception>(() => StringHelper.ResolveSqlFormula("[b]+1", values, true));
            Assert.Contains("b'", ex.Message);
        }

        [Fact]
        public void DEncrypt_RoundTrip()
        {
            string encrypted = DEncrypt.Encrypt("服务器=127.0.0.1", "key1");
            Assert.NotEqual("服务器=127.0.0.1", encrypted);
            Assert.Equal("服务器=127.0.0.1", DEncrypt.Decrypt(encrypted, "key1"));
            Assert.Equal("sa", TypeConvert.DecryptToString(TypeConvert.EncryptToString("sa")));
            Assert.Equal("", TypeConvert.DecryptToString("not base64!"));
        }

        [Fact]
        public void HashEncode_StoredAsHex_MatchesOnlyTheSamePassword()
        {
            HashEncode hash = new HashEncode();
            byte[] stored = TypeConvert.HexToByte(TypeConvert.ByteToHex(hash.CreateDbPassword("secret")));
            Assert.Equal(24, stored.Length);
            Assert.True(hash.ComparePasswords(stored, "secret"));
            Assert.False(hash.ComparePasswords(stored, "Secret"));
            Assert.NotEqual(stored, hash.CreateDbPassword("secret"));
        }

        [Fact]
        public void FileDEncrypt_RoundTrip()
        {
            string plain = FilePath("license.tmp");
            string encrypted = FilePath("license.dat");
            File.WriteAllText(plain, "1|2|ABCDEF中");
            FileDEncrypt.EncryptFile(plain, encrypted);
            Assert.NotEqual(File.ReadAllBytes(plain), File.ReadAllBytes(encrypted));
            Assert.Equal("1|2|ABCDEF中", FileDEncrypt.DecryptTextFile(encrypted));
        }

        [Fact]
        public void INIFile_WriteThenRead()
        {
            string path = FilePath("MyCRMDB.ini");
            File.WriteAllText(path, "[DbConn]\r\ndbserver=old\r\n\r\n[skin]\r\nname=Blue\r\n");
            INIFile ini = new INIFile(path);
            ini.IniWriteValue("DbConn", "dbserver", "new");
            ini.IniWriteValue("DbConn", "dbport", "1433");
            ini.IniWriteValue("Other", "k", "v");
            INIFile again = new INIFile(path);
            Assert.Equal("new", again.IniReadValue("dbconn", "DBSERVER"));
            Assert.Equal("1433", again.IniReadValue("DbConn", "dbport"));
            Assert.Equal("Blue", again.IniReadValue("skin", "name"));
            Assert.Equal("v", again.IniReadValue("Other", "k"));
            Assert.Equal("", again.IniReadValue("skin", "dbport"));
            INIFile created = new INIFile(FilePath("new.ini"));
            Assert.Equal("", created.IniReadValue("DbConn", "dbserver"));
            created.IniWriteValue("skin", "name", "Blue");
            Assert.Equal(Encoding.ASCII.GetBytes("[skin]\r\nname=Blue\r\n"), File.ReadAllBytes(FilePath("new.ini")));
        }

        [Fact]
        public void FormulaHelper_ChecksFormula()
        {
            Hashtable values = new Hashtable { { "qty", 3 }, { "price", 5 } };
            Assert.Equal("[3]*[5]", FormulaHelper.ResolveFormula("[qty]*[price]", values, true));
            Assert.Throws<Exception>(() => FormulaHelper.ResolveFormula("([qty]*[price]", values, true));
            Exception ex = Assert.Throws<Exception>(() => FormulaHelper.ResolveFormula("[qty]*[cost]", values, true));
            Assert.Contains("cost", ex.Message);
            Assert.ThrowsAny<Exception>(() => FormulaHelper.ResolveFormula("[qty]**[price]", values, true));
        }

        [Fact]
        public void SerializeHelper_RoundTrips()
        {
            DataTable table = new DataTable("t");
            table.Columns.Add("id", typeof(int));
            table.Columns.Add("name", typeof(string));
            table.Rows.Add(1, "甲");
            table.Rows.Add(2, "{乙}[丙]");
            DataTable back = SerializeHelper.DeserializeDataTable(SerializeHelper.SerializeDataTableXml(table));
            Assert.Equal("甲", back.Rows[0]["name"]);
            DataTable json = SerializeHelper.JsonToDataTable(SerializeHelper.DataTableToJson(table, "t"));
            Assert.Equal("甲", json.Rows[0]["name"].ToString());
            Assert.Equal("{乙}[丙]", json.Rows[1]["name"].ToString());
        }

        [Fact]
        public void XMLHelper_WriteReadAndEdit()
        {
            string file = FilePath("task.xml");
            DataSet ds = new DataSet();
            DataTable table = ds.Tables.Add("uploadtask");
            table.Columns.Add("sRemoteDirectory", typeof(string));
            table.Columns.Add("sLocalFileName", typeof(string));
            table.Rows.Add("resourcefile/T/default", "1.jpg");
            XMLHelper xml = new XMLHelper();
            xml.WriteXmlToFile(ds, file);
            Assert.Equal("1.jpg", xml.ReadXmlFromFile(file).Tables[0].Rows[0][1]);
            Assert.Null(xml.ReadXmlFromFile(""));

            XMLHelper edit = new XMLHelper { StrDataFile = file, StrFields = new[] { "sRemoteDirectory", "sLocalFileName" }, StrData = new[] { "d", "2.jpg" } };
            edit.Insert();
            edit.StrFilter = "sLocalFileName='1.jpg'";
            edit.Delete();
            DataRow[] rows = new XMLHelper { StrDataFile = file }.SelectRows();
            Assert.Single(rows);
            Assert.Equal("2.jpg", rows[0]["sLocalFileName"]);
            Assert.ThrowsAny<Exception>(() => new XMLHelper { StrDataFile = "" }.Create(ds));
        }

        [Fact]
        public void ZipHelper_GZipFileRoundTrip()
        {
            string source = FilePath("a.txt");
            File.WriteAllText(source, new string('x', 5000));
            ZipHelper.GZipCompressFile(source, FilePath("a.gz"));
            Assert.True(new FileInfo(FilePath("a.gz")).Length < 5000);
            ZipHelper.GZipDecompressFile(FilePath("a.gz"), FilePath("b.txt"));
            Assert.Equal(File.ReadAllText(source), File.ReadAllText(FilePath("b.txt")));
            Assert.Throws<FileNotFoundException>(() => ZipHelper.GZipCompressFile(FilePath("none"), FilePath("c.gz")));
        }

        [Fact]
        public void FileHelper_WriteReadWithBom()
        {
            string file = FilePath("sub/text.txt");
            FileHelper.WriteStringToFile(file, "第一行", false, Encoding.UTF8);
            Assert.Equal("第一行", FileHelper.ReadStringFromFile(file));
        }

        [Fact]
        public void FileHelper_RelativePathIsNotUriEscaped()
        {
            Assert.Equal("../b c/价格 100%.txt", FileHelper.GetRelativePath("/tmp/a/x.txt", "/tmp/b c/价格 100%.txt"));
        }

        [Fact]
        public void ResolutionList_AddsOnlyNewResolutions()
        {
            ResolutionList list = new ResolutionList();
            Assert.True(list.AddIfNew(new Resolution(640, 480)));
            Assert.False(list.AddIfNew(new Resolution(640, 480)));
            Assert.Single(list);
        }
    }
}
