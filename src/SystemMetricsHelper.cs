/*
 * Reads each monitor's maximum image size from the WMI class WmiMonitorBasicDisplayParams in the
 * root\wmi namespace and returns one record per monitor it reports. An exception during the query
 * or the conversion is swallowed, so the caller gets the records built before it, which may be
 * none.
 */
using System;
using System.Collections.Generic;
using System.Management;

namespace DualQrScreen
{
	/// <summary>Physical monitor sizes from the EDID data that Windows publishes through WMI.</summary>
	public static class SystemMetricsHelper
	{
		public class PhysicalMonitorInfo
		{
			public string Monitor { get; set; }
			public string FriendlyName { get; set; }
			public int WidthCM { get; set; }
			public int HeightCM { get; set; }
		}

		// Where the platform reports no monitor sizes the list is empty.
		public static List<PhysicalMonitorInfo> GetPhysicalMonitors()
		{
			List<PhysicalMonitorInfo> monitors = new List<PhysicalMonitorInfo>();
			try
			{
				using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(@"root\wmi", "SELECT InstanceName, MaxHorizontalImageSize, MaxVerticalImageSize FROM WmiMonitorBasicDisplayParams"))
				{
					foreach (ManagementBaseObject mo in searcher.Get())
					{
						string instance = Convert.ToString(mo["InstanceName"]);
						// Both name properties get the WMI instance name, because the query reads
						// no other name. Convert.ToInt32 turns a null size into 0.
						monitors.Add(new PhysicalMonitorInfo
						{
							Monitor = instance,
							FriendlyName = instance,
							WidthCM = Convert.ToInt32(mo["MaxHorizontalImageSize"]),
							HeightCM = Convert.ToInt32(mo["MaxVerticalImageSize"])
						});
					}
				}
			}
			catch (Exception)
			{
			}
			return monitors;
		}
	}
}
