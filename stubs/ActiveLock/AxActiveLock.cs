// Stand-in for the ActiveLock licensing control (Axactivelock1884.AxActiveLock, an ActiveX .ocx that
// Dialog hosts). Mono has no COM/ActiveX, so this is a plain Control with the members Dialog.cs and
// RegistrationManager.cs use. It is never registered: RegisteredUser is always false and Registration
// never reports success. It keeps the run counter, the first and the last run date under the registry
// keys Dialog hands it, so the trial's run and day limits stay in force.
using System;
using System.ComponentModel;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Axactivelock1884
{
	public class __ActiveLock_RegistrationEvent
	{
		public bool wasSuccessful;
	}

	public delegate void __ActiveLock_RegistrationEventHandler(object sender, __ActiveLock_RegistrationEvent e);

	public class AxActiveLock : Control, ISupportInitialize
	{
		private static bool _runCounted;

		public event __ActiveLock_RegistrationEventHandler Registration;

		public AxHost.State OcxState { get; set; }
		public activelock1884.THastType HashAlgorithm { get; set; }
		public string SoftwareName { get; set; }
		public string SoftwarePassword { get; set; }
		public bool LockToWindowsSerial { get; set; }
		public bool LockToRandomNumber { get; set; }
		public bool LockToHardDrive { get; set; }
		public bool LockToComputerName { get; set; }
		public bool LockToMACAddress { get; set; }
		public int LiberationKeyLength { get; set; }
		public int SoftwareCodeLength { get; set; }
		public string RegCounterKey { get; set; }
		public string RegLastRunDateKey { get; set; }
		public string RegRandomKey { get; set; }
		public string RegLiberationKey { get; set; }
		public string RegInitialRunDateKey { get; set; }
		public string EncKey { get; set; }
		public bool UseDataLock { get; set; }
		public string RegistryHive { get; set; }
		public string RegistryName { get; set; }
		public string RegistryKey { get; set; }
		public string RegistryPath { get; set; }

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		// No liberation key is ever issued for this stand-in.
		public bool RegisteredUser
		{
			get { return false; }
		}

		public int Counter
		{
			get { CountRun(); return int.Parse(ReadValue(RegCounterKey, "Value", () => "0")); }
		}

		public int UsedDays
		{
			get { CountRun(); return (int)(DateTime.Now.Date - ReadDate(RegInitialRunDateKey, "Value").Date).TotalDays; }
		}

		// The start before this one.
		public DateTime LastRunDate
		{
			get { CountRun(); return ReadDate(RegLastRunDateKey, "Previous"); }
		}

		public string SoftwareCode
		{
			get
			{
				StringBuilder source = new StringBuilder(SoftwareName ?? "");
				if (LockToWindowsSerial) source.Append(Environment.OSVersion.VersionString);
				if (LockToComputerName) source.Append(Environment.MachineName);
				if (LockToRandomNumber) source.Append(ReadValue(RegRandomKey, "Value", () => new Random().Next().ToString()));
				byte[] hash;
				bool sha1 = HashAlgorithm == activelock1884.THastType.htSHA1AA1 || HashAlgorithm == activelock1884.THastType.htSHA1AA2;
				using (HashAlgorithm algorithm = sha1 ? (HashAlgorithm)SHA1.Create() : MD5.Create())
				{
					hash = algorithm.ComputeHash(Encoding.UTF8.GetBytes(source.ToString()));
				}
				string code = BitConverter.ToString(hash).Replace("-", "");
				int length = SoftwareCodeLength > 0 ? Math.Min(SoftwareCodeLength, code.Length) : code.Length;
				return code.Substring(0, length);
			}
		}

		// The first read in a process counts one program start.
		private void CountRun()
		{
			if (_runCounted || string.IsNullOrEmpty(RegCounterKey)) return;
			_runCounted = true;
			string now = DateTime.Now.ToString("o");
			WriteValue(RegCounterKey, "Value", (int.Parse(ReadValue(RegCounterKey, "Value", () => "0")) + 1).ToString());
			WriteValue(RegLastRunDateKey, "Previous", ReadValue(RegLastRunDateKey, "Value", () => now));
			WriteValue(RegLastRunDateKey, "Value", now);
			ReadValue(RegInitialRunDateKey, "Value", () => now);
		}

		private static DateTime ReadDate(string keyPath, string name)
		{
			return DateTime.Parse(ReadValue(keyPath, name, () => DateTime.Now.ToString("o")), null, System.Globalization.DateTimeStyles.RoundtripKind);
		}

		private static string ReadValue(string keyPath, string name, Func<string> initial)
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(keyPath))
			{
				string value = key.GetValue(name) as string;
				if (value == null)
				{
					value = initial();
					key.SetValue(name, value);
				}
				return value;
			}
		}

		private static void WriteValue(string keyPath, string name, string value)
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(keyPath))
			{
				key.SetValue(name, value);
			}
		}
	}
}
