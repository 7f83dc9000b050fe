/*
 * Launches a local TMS server process for the tests and gives them helpers to drive it and the
 * console's client. StartTms picks a free loopback port and a fresh temporary data folder, starts
 * TmsServer.dll under dotnet, and polls until the server answers. Push and Received then use that
 * port and folder to send packet files to the connected console and to read what the server
 * recorded. StartTms must run first, or TmsPort and TmsData stay unset.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using DualQrScreen.Common;

namespace DualQrScreen.Tests
{
	/// <summary>Starts the stand-ins of stubs/ for the tests: the TMS server and the client screen.</summary>
	public static class StandIns
	{
		private static Process _tms;
		private static readonly HttpClient Http = new HttpClient();
		public static int TmsPort;
		public static string TmsData;

		public static string TmsUrl
		{
			get { return "ws://127.0.0.1:" + TmsPort; }
		}

		public static int FreePort()
		{
			// Binding to port 0 makes the operating system pick an unused loopback port, which is
			// read back and released.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		public static void StartTms()
		{
			// Repeat calls keep the first server, port and data folder.
			if (_tms != null) return;
			TmsPort = FreePort();
			TmsData = Path.Combine(Path.GetTempPath(), "dqs-tms-" + Path.GetRandomFileName());
			string dll = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TmsServer", "TmsServer.dll");
			_tms = Process.Start(new ProcessStartInfo("dotnet", $"\"{dll}\" --urls http://127.0.0.1:{TmsPort} --data \"{TmsData}\"") { UseShellExecute = false, RedirectStandardOutput = true });
			// Reading the redirected output asynchronously keeps the pipe drained, so the server
			// never blocks writing to it.
			_tms.BeginOutputReadLine();
			AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { _tms.Kill(); } catch { } };
			DateTime until = DateTime.Now.AddSeconds(30);
			while (DateTime.Now < until)
			{
				try
				{
					// Connection errors before the server listens are swallowed and retried every
					// 200 ms for up to 30 seconds.
					if (Http.GetAsync($"http://127.0.0.1:{TmsPort}/media/sample.png").Result.IsSuccessStatusCode) return;
				}
				catch (Exception)
				{
				}
				System.Threading.Thread.Sleep(200);
			}
			throw new TimeoutException("TMS stand-in did not start");
		}

		/// <summary>Pushes one of stubs/TmsServer/packets to the connected console, with one text replaced if given.</summary>
		public static void Push(string packetName, string find = null, string replacement = null)
		{
			string packet = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TmsServer", "packets", packetName + ".json")).Replace("127.0.0.1:5080", "127.0.0.1:" + TmsPort);
			if (find != null) packet = packet.Replace(find, replacement);
			Http.PostAsync($"http://127.0.0.1:{TmsPort}/push", new StringContent(packet, Encoding.UTF8, "application/json")).Result.EnsureSuccessStatusCode();
		}

		public static string Received(string file)
		{
			string path = Path.Combine(TmsData, file);
			// A file the server has not written yet reads as empty.
			return File.Exists(path) ? File.ReadAllText(path) : "";
		}

		/// <summary>
		/// The console starts its client from Application.StartupPath (under the test host, the
		/// host's folder): link this checkout's stand-in launcher there, and give it a free port.
		/// </summary>
		public static void PrepareClient()
		{
			string link = Path.Combine(Application.StartupPath, EncodedStrings.Pool.Get(5420));
			// With -sfn, an existing link is replaced in place instead of a new link being made
			// inside its target.
			Process.Start(new ProcessStartInfo("ln", $"-sfn \"{Path.Combine(AppDomain.CurrentDomain.BaseDirectory, EncodedStrings.Pool.Get(5420))}\" \"{link}\"") { UseShellExecute = false }).WaitForExit();
			DbHelper.SaveSetting("ClientHttpPort", FreePort().ToString());
		}
	}
}
