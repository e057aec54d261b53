/*
 * Validates the stored license key against this machine. GetLicenseNum splits the key into
 * version, count and check fields. It accepts the key only if LicenseHelper rebuilds the same
 * check field from the version, the count and GetMacAddress's result.
 */
using TALVITOR.Utility;
using TALVITOR.Utility.DEncrypt;
using System;
using System.Management;

namespace TALVITOR.Win.Register
{
    public class RegistHelper
    {
        public string GetMacAddress()
        {
            //创建用于查询系统网络适配器配置信息的管理对象
            ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
            //通过GetInstances方法列出Win32_NetworkAdapterConfiguration类的所有实例
            ManagementObjectCollection moc = mc.GetInstances();

            // Uses only the first adapter with TCP/IP enabled, so the result follows WMI
            // enumeration order; if none is enabled, the result is empty.
            foreach (ManagementObject mo in moc)
            {
                if (((bool)mo["IPEnabled"]) == true)//验证本地适配器成功启动了TCP/IP
                {
                    string temp = mo["MacAddress"].ToString().Replace(':', '-');//顺便把MAC地址的格式转换为常用的格式
                    temp = temp.Replace("O", "0");//替换特殊字符，底层去除了
                    return temp;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the count on success, 0 with no stored key, -1 on version mismatch, and -2 for
        /// fewer than three fields or a wrong check field. A version of -33 skips the version
        /// comparison, but the check is still rebuilt from -33 rather than arry[0].
        /// </summary>
        public int GetLicenseNum(int version)
        {
            string mCode = LicenseHelper.ReadLicenseKey();

            if (mCode.Length == 0)
            {
                return 0;
            }
            string[] arry = mCode.Split(new char[] { ',' });

            if (arry.Length < 3)
            {
                return -2;
            }

            if (version != -33 && TypeConvert.ToInt(arry[0]) != version)
            {
                //版本不一致...
                return -1;
            }

            int num = TypeConvert.ToInt(arry[1]);

            if (arry[2] != LicenseHelper.CreateLicenseKey(version, GetMacAddress(), num,false))
            {
                return -2;
            }
            return num;
        }
    }

}
