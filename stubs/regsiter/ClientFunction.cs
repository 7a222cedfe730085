// Part of the licence client stand-in (see RegisterClient.cs).
using System;
using System.Linq;
using System.Net.NetworkInformation;

namespace regsiter
{
    /// <summary>
    /// 本机信息
    /// </summary>
    public class ClientFunction
    {
        /// <summary>
        /// 本机的 "key|code"：第一块网卡的物理地址与机器名
        /// </summary>
        public string GetMAC()
        {
            NetworkInterface nic = NetworkInterface.GetAllNetworkInterfaces()
                .FirstOrDefault(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback && n.GetPhysicalAddress().GetAddressBytes().Length > 0);
            string key = nic == null ? string.Empty : nic.GetPhysicalAddress().ToString();
            return key + "|" + Environment.MachineName;
        }
    }
}
