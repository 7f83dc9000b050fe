/*
 * Produces a device identifier by trying three sources in turn: the first non-empty disk serial
 * from WMI, then the MAC of an up, non-loopback interface, then the system product UUID or the
 * registry MachineGuid. Each probe swallows exceptions. The first two return null on failure, and
 * the last returns "Unknown", so GetDeviceSerialNumber never returns null.
 */
using System;
using System.Management;
using System.Net.NetworkInformation;
using Microsoft.Win32;

namespace DualQrScreen
{
    /// <summary>
    /// 硬件信息采集工具类（三重兜底：硬盘序列号 → MAC 地址 → 系统唯一号）
    /// </summary>
    public static class HardwareInfo
    {
        /// <summary>
        /// 获取硬盘序列号（第一块物理磁盘）
        /// </summary>
        public static string GetHardDiskSerialNumber()
        {
            // Takes the first disk in WMI enumeration order whose trimmed serial is non-empty.
            // Returns null when there is none or on any error.
            try
            {
                using (var searcher = new ManagementObjectSearcher("SELECT SerialNumber FROM Win32_DiskDrive"))
                {
                    foreach (ManagementObject obj in searcher.Get())
                    {
                        string serial = obj["SerialNumber"]?.ToString()?.Trim();
                        if (!string.IsNullOrEmpty(serial))
                        {
                            return serial;
                        }
                    }
                }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// 获取 MAC 地址（过滤掉回环网卡和未启用的网卡）
        /// </summary>
        public static string GetMacAddress()
        {
            try
            {
                // The first up, non-loopback interface with a non-empty address wins.
                // PhysicalAddress.ToString gives hex without separators, for example
                // "00155D012345".
                NetworkInterface[] interfaces = NetworkInterface.GetAllNetworkInterfaces();
                foreach (NetworkInterface ni in interfaces)
                {
                    if (ni.OperationalStatus == OperationalStatus.Up
                        && ni.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    {
                        string mac = ni.GetPhysicalAddress().ToString();
                        if (!string.IsNullOrEmpty(mac))
                        {
                            return mac;
                        }
                    }
                }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// 获取系统唯一号（WMI 序列号 → 注册表 MachineGuid）
        /// </summary>
        public static string GetSystemUniqueNumber()
        {
            try
            {
                // An all-F UUID is rejected like an empty one, and the search moves on to the next
                // result and then to the registry.
                using (var searcher = new ManagementObjectSearcher("SELECT UUID FROM Win32_ComputerSystemProduct"))
                {
                    foreach (ManagementObject obj in searcher.Get())
                    {
                        string uuid = obj["UUID"]?.ToString()?.Trim();
                        if (!string.IsNullOrEmpty(uuid) && !uuid.Equals("FFFFFFFF-FFFF-FFFF-FFFF-FFFFFFFFFFFF", StringComparison.OrdinalIgnoreCase))
                        {
                            return uuid;
                        }
                    }
                }
            }
            catch { }

            // 备用：注册表 MachineGuid
            try
            {
                // Reads MachineGuid under HKLM; a missing key or value falls through to "Unknown".
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Cryptography"))
                {
                    if (key != null)
                    {
                        object val = key.GetValue("MachineGuid");
                        if (val != null)
                        {
                            return val.ToString().Trim();
                        }
                    }
                }
            }
            catch { }

            return "Unknown";
        }

        /// <summary>
        /// 获取设备硬件序列号，三重兜底：硬盘序列号 → MAC 地址 → 系统唯一号。
        /// </summary>
        public static string GetDeviceSerialNumber()
        {
            // For example, if there is no disk serial and the MAC is "00155D012345", that MAC is
            // returned. If every source fails, the result is "Unknown".
            string hwSerial = GetHardDiskSerialNumber();
            if (!string.IsNullOrEmpty(hwSerial))
            {
                return hwSerial;
            }

            string mac = GetMacAddress();
            if (!string.IsNullOrEmpty(mac))
            {
                return mac;
            }

            return GetSystemUniqueNumber();
        }
    }
}
