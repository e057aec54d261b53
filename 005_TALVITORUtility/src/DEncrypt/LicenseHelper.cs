/*
 * Keeps a per-project usage counter in the current user's registry, and builds, stores and reads
 * back license keys kept as encrypted files in the application directory. CreateLicenseKey
 * encrypts a version, MAC and license-count string into a 16-character key. When asked, it hands a
 * record to WriteLicenseKey, which stages it in a temp file, encrypts it into the license file and
 * deletes the temp copy. ReadLicenseKey and GetMacAddressFromKeyFile decrypt their files, and
 * VerifyMyPassword checks a password against one fixed encrypted value.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Runtime.CompilerServices;
using Microsoft.Win32;

namespace TALVITOR.Utility.DEncrypt
{
    /// <summary>
    /// 授权工具
    /// </summary>
    public class LicenseHelper
    {
        #region *** 授权验证 ***

        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CheckTestVersion(string projectSimpleName)
        {
            RegistryKey regDomain = Registry.CurrentUser;
            // Needs HKCU\Software\ExampleVendor to already exist, because its project subkey is
            // opened or created under it.
            RegistryKey regSoftware = regDomain.OpenSubKey("Software", true);
            RegistryKey regVendor = regSoftware.OpenSubKey("ExampleVendor", true);
            RegistryKey regProject = regVendor.OpenSubKey(projectSimpleName, true);
            // On the first run for a project, its key is created with an empty Statistics subkey.
            if (regProject == null)
            {
                regProject = regVendor.CreateSubKey(projectSimpleName);
                regProject.CreateSubKey("Statistics");
            }
            RegistryKey regStatistics = regProject.OpenSubKey("Statistics", true);
            // Returns false when the project key exists without a Statistics subkey, because only
            // a missing project key triggers creation.
            if (regStatistics == null)
            {
                return false;
            }
            object viewcount = regStatistics.GetValue("ViewCount");
            if (viewcount == null)
            {
                // The counter is stored as count*2+38, so the seed "78" decodes to (78-38)/2 = 20,
                // and the first run returns true.
                regStatistics.SetValue("ViewCount", "78");
            }
            else
            {
                // Decodes the stored value; for example, "80" gives (80-38)/2 = 21.
                int ViewCount = (TypeConvert.ToInt(viewcount) - 38) / 2;
                // A decoded count of 101 or more fails and leaves the stored value unchanged.
                if (ViewCount > 100)
                {
                    return false;
                }
                // Increments and re-encodes: a count of 21 is stored as (21+1)*2+38 = 82.
                ViewCount = (ViewCount + 1) * 2 + 38;
                regStatistics.SetValue("ViewCount", ViewCount.ToString());
            }
            return true;

        }

        #region *** 生成License Key ***
        /// <summary>
        /// 生成 License Key
        /// </summary>
        /// <param name="licensecount">授权数</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public static string CreateLicenseKey(int version, string mac, int licensecount, bool writeFile)
        {
            // The plaintext is "version|mac|count", lowercased before encryption, and the
            // encryption key is KeySpecial followed by the license count.
            string[] params1 = { version.ToString(), "|", mac, "|", licensecount.ToString() };
            string sparams1 = string.Concat(params1);

            string licenseKey = DEncrypt.EncryptForLisence(sparams1.ToLower(), string.Format("{0}{1}", HashEncode.KeySpecial, licensecount.ToString()));
            // Only the first 16 characters of the ciphertext form the key.
            if (licenseKey.Length > 16)
            {
                licenseKey = licenseKey.Substring(0, 16);
            }
            if (writeFile)
            {
                // The stored record is "version|count|key" and does not include the MAC.
                string[] params2 = { version.ToString(), "|", licensecount.ToString(), "|", licenseKey };
                string sparams2 = string.Concat(params2);
                WriteLicenseKey(sparams2);
            }

            return licenseKey;

        }
        #endregion

        #region *** Write ***

        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        private static void WriteLicenseKey(object licenseKey)
        {
            // The plaintext goes to license.tmp in the temp folder, is encrypted into
            // LicenseFileName and is then deleted.
            string filename = Path.Combine(Path.GetTempPath(), "license.tmp");
            FileHelper.WriteStringToFile(filename, (string)licenseKey, false);

            FileDEncrypt.EncryptFile(filename, LicenseFileName);
            File.Delete(filename);
        }
        #endregion

        #region *** Read ***

        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReadLicenseKey()
        {
            // Returns an empty string when no license file exists.
            if (!File.Exists(LicenseFileName))
            {
                return string.Empty;
            }
            return FileDEncrypt.DecryptTextFile(LicenseFileName);
        }
        /// <summary>
        /// Resolved against FileHelper.GetCurrentDirectory each time it is read.
        /// </summary>
        private static string LicenseFileName
        {
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
            get { return Path.Combine(FileHelper.GetCurrentDirectory(), "license.teldedor"); }
        }
        private static string MacFileName
        {
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
            get { return Path.Combine(FileHelper.GetCurrentDirectory(), "mac.teldedor"); }
        }
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetMacAddressFromKeyFile()
        {
            // Returns an empty string when the MAC file is missing; otherwise returns its
            // decrypted text.
            if (!File.Exists(MacFileName))
            {
                return string.Empty;
            }
            return FileDEncrypt.DecryptTextFile(MacFileName);
        }

        #endregion


        #region *** 验证密码 ***
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public static bool VerifyMyPassword(string password)
        {
            string key = string.Empty;
            key = string.Format("P{0}", HashEncode.KeySpecial);
            // Lowercasing makes the check case-insensitive, and the encrypted result must equal
            // the fixed stored ciphertext.
            string pw1 = DEncrypt.Encrypt(password.ToLower(), key);
            if (pw1 == "fb90b974d55e5a4b68dccf8810a08184")
                return true;
            else
                return false;

        }
        #endregion

        #endregion
    }
}
