// Stand-in (written from RegistHelper's callers) for System.Management: the WMI class
// Win32_NetworkAdapterConfiguration, one instance per network adapter of this machine.
using System.Collections.Generic;
using System.Net.NetworkInformation;

namespace System.Management
{
    public class ManagementClass
    {
        private readonly string path;

        public ManagementClass(string path)
        {
            this.path = path;
        }

        public ManagementObjectCollection GetInstances()
        {
            if (path != "Win32_NetworkAdapterConfiguration")
            {
                throw new NotSupportedException(path);
            }
            List<ManagementObject> list = new List<ManagementObject>();
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                // WMI lists no loopback adapter; TCP/IP counts as enabled on an adapter that is up.
                if (nic.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                {
                    continue;
                }
                ManagementObject mo = new ManagementObject();
                mo["IPEnabled"] = nic.OperationalStatus == OperationalStatus.Up
                    && (nic.Supports(NetworkInterfaceComponent.IPv4) || nic.Supports(NetworkInterfaceComponent.IPv6));
                byte[] mac = nic.GetPhysicalAddress().GetAddressBytes();
                mo["MacAddress"] = mac.Length == 0 ? null : BitConverter.ToString(mac).Replace('-', ':');
                list.Add(mo);
            }
            return new ManagementObjectCollection(list);
        }
    }
}
