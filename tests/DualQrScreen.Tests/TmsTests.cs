/*
 * Tests the Central TMS tab and the packet handlers against the server started by
 * StandIns.StartTms. Connect fills in the URL, merchant and key and starts the connection through
 * the menu, and skips all of this when already connected to the same URL. Tests push packets with
 * StandIns.Push, then wait for files under the app root, database rows, grid rows, or lines that
 * StandIns.Received reads back. One test drives WebSocketProcessor directly, without the form.
 */
using System;
using System.Collections.Concurrent;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DualQrScreen.Common;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DualQrScreen.Tests
{
	/// <summary>The Central TMS tab, the packets and the health tick, against the TMS stand-in.</summary>
	public class TmsTests
	{
		private static TmsConnectionState State
		{
			// Reads the form's private connection state on the UI thread.
			get { return Ui.Field<TmsConnectionState>("_currentTmsState"); }
		}

		private static string Log
		{
			get { return Ui.Field<TextBox>("txtCentralTmsLog").Text; }
		}

		/// <summary>Connects to the stand-in; a path on the server URL is the endpoint of the HTTP calls.</summary>
		public static void Connect(string path = "")
		{
			StandIns.StartTms();
			// Reconnecting is skipped only when the URL matches too, because the path decides
			// where the HTTP calls go.
			if (State == TmsConnectionState.Connected && Ui.Field<TextBox>("txtServerUrl").Text == StandIns.TmsUrl + path) return;
			// Disconnecting first makes the start below use the new field values.
			Ui.Click("btnDisconnectTms_Click");
			Ui.Run(() =>
			{
				Ui.Field<TextBox>("txtServerUrl").Text = StandIns.TmsUrl + path;
				Ui.Field<TextBox>("txtMerchantId").Text = "M1001";
				Ui.Field<TextBox>("txtKey").Text = "K-7F3A9C";
			});
			Ui.Click("menuTmsStart_Click");
			Assert.True(Ui.WaitFor(() => State == TmsConnectionState.Connected), "not connected");
		}

		private static long Count(string sql)
		{
			SQLiteConnection conn = DbConnectionManager.Open();
			try
			{
				// COUNT(*) comes back as an object, so it is converted before being compared.
				using (SQLiteCommand cmd = new SQLiteCommand(sql, conn)) return Convert.ToInt64(cmd.ExecuteScalar());
			}
			finally
			{
				DbConnectionManager.Release(conn);
			}
		}

		private static string Root(params string[] parts)
		{
			// Prepends the app root directory to the given parts, so Root("Catalog", "x") is
			// root/Catalog/x.
			return Path.Combine(new[] { DbHelper.GetAppRootDirectory() }.Concat(parts).ToArray());
		}

		[Fact]
		public void FetchConnectDisconnectAndAWrongKeyRefused()
		{
			StandIns.StartTms();
			Ui.Click("btnDisconnectTms_Click");
			Ui.Run(() =>
			{
				Ui.Field<TextBox>("txtServerUrl").Text = StandIns.TmsUrl + "/tms/api";
				// With merchant and key blank, the fetch must fill both and connect on its own.
				Ui.Field<TextBox>("txtMerchantId").Text = "";
				Ui.Field<TextBox>("txtKey").Text = "";
			});
			Ui.Click("btnClearTmsLog_Click");
			Ui.Click("btnFetchCred_Click");
			Assert.True(Ui.WaitFor(() => Ui.Field<TextBox>("txtKey").Text == "K-7F3A9C" && State == TmsConnectionState.Connected), Log);
			Assert.Equal("M1001", DbHelper.GetSetting("Tms_MerchantId", ""));
			Assert.Equal(StandIns.TmsUrl + "/tms/api", DbHelper.GetSetting("Tms_ServerUrl", ""));

			// Clicking connect while already connected disconnects, so this button toggles.
			Ui.Click("btnConnectTms_Click");
			Assert.Equal(TmsConnectionState.Disconnected, State);

			Ui.Run(() => { Ui.Field<TextBox>("txtKey").Text = "wrong"; });
			Ui.Click("btnConnectTms_Click");
			// A wrong key must log the refusal and end disconnected.
			Assert.True(Ui.WaitFor(() => Log.Contains("Login refused") && State == TmsConnectionState.Disconnected), Log);

			Ui.Run(() => { Ui.Field<TextBox>("txtSearchTmsLog").Text = "refused"; });
			// With a search set, every shown log line must contain the keyword.
			Assert.All(Log.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries), line => Assert.Contains("refused", line));
			Ui.Run(() => { Ui.Field<TextBox>("txtSearchTmsLog").Text = ""; });
			Ui.Click("btnClearTmsLog_Click");
			Assert.Equal("", Log);
		}

		[Fact]
		public void ProcessorHandsOnPushedPacketsAndSendsOnlyWhileLoggedIn()
		{
			StandIns.StartTms();
			BlockingCollection<string> received = new BlockingCollection<string>();
			ManualResetEventSlim loggedIn = new ManualResetEventSlim();
			// The third callback records each pushed action; the last one signals that login
			// finished.
			WebSocketProcessor processor = new WebSocketProcessor(StandIns.TmsUrl, "M1001", "K-7F3A9C", "POS-9", "U-9", s => { }, s => { }, (action, json) => received.Add(action), loggedIn.Set);
			// SendPacket reports false while no connection is logged in, both before Connect and
			// after Disconnect.
			Assert.False(processor.SendPacket("{}", "before connect"));
			processor.Connect();
			Assert.True(loggedIn.Wait(15000));
			StandIns.Push("ClientRealtimeUpdateFile");
			Assert.True(received.TryTake(out string first, 15000));
			Assert.Equal("ClientRealtimeUpdateFile", first);
			// Once logged in, a send succeeds and its text reaches ws.jsonl.
			Assert.True(processor.SendPacket("{\"Probe\":\"processor-test\"}", "probe"));
			Assert.True(Ui.WaitFor(() => StandIns.Received("ws.jsonl").Contains("processor-test")));
			processor.Disconnect();
			Assert.False(processor.SendPacket("{}", "after disconnect"));
		}

		[Fact]
		public void UpdatePacketsLandWhereTheirHandlersPutThem()
		{
			Connect("/client/API");
			StandIns.Push("MediaUpdateContent");
			// The media packet must download its file into VideoContent and report status 0 back
			// over HTTP.
			Assert.True(Ui.WaitFor(() => File.Exists(Root("VideoContent", "VideoAd.png"))));
			Assert.True(Ui.WaitFor(() => StandIns.Received("http.jsonl").Contains("\"endpoint\":\"ClientRealtimeUpdateContent\",\"status\":\"0\"")));

			// Products and the image are removed first, so the waits prove that this push created
			// them.
			DbHelperTests.Sql("DELETE FROM products");
			if (File.Exists(Root("Catalog", "P002_IMG.jpg"))) File.Delete(Root("Catalog", "P002_IMG.jpg"));
			// A word such as "download" in an image URL does not make it an ad.
			StandIns.Push("ClientRealtimeUpdateCatalog", "sample2.png", "sample2.png?download=product");
			// Both product codes must be stored.
			Assert.True(Ui.WaitFor(() => Count("SELECT COUNT(*) FROM products WHERE product_code IN ('P001', 'P002')") == 2));
			Assert.True(Ui.WaitFor(() => File.Exists(Root("Catalog", "P002_IMG.jpg"))));

			StandIns.Push("ClientRealtimeUpdateSchedule");
			Assert.True(Ui.WaitFor(() => File.Exists(IniManager.IniFilePath) && File.ReadAllText(IniManager.IniFilePath).Contains("SchedulerName=Morning")));

			StandIns.Push("ClientRealtimeUpdateFile");
			Assert.True(Ui.WaitFor(() => File.Exists(Root("VideoImage", "banner.png"))));
		}

		[Fact]
		public void CatalogAndScheduleCatalogPacketsFillTheirGrids()
		{
			Connect();
			// Clearing the tables and reloading both grids makes the row counts start from zero.
			DbHelper.ClearCatalogItems(true);
			DbHelper.ClearScheduleCatalogItems(true);
			Ui.Call("LoadCatalogData");
			Ui.Call("LoadScheduleCatalogData");
			StandIns.Push("TmsCatalogPacket");
			Assert.True(Ui.WaitFor(() => Ui.Field<DataGridView>("dgvCatalog").Rows.Count == 2), Log);
			// The catalog packet stores its two items in the order Blue, Orange and copies the
			// image into Catalog.
			Assert.Equal(new[] { "Blue", "Orange" }, DbHelper.GetAllCatalogItems().Select(i => i.ImageName));
			Assert.True(File.Exists(Path.Combine(Application.StartupPath, "Catalog", "sample2.png")));

			StandIns.Push("TmsScheduleCatalogPacket");
			Assert.True(Ui.WaitFor(() => Ui.Field<DataGridView>("dgvScheduleCatalog").Rows.Count == 1), Log);
			ScheduleCatalogItem item = DbHelper.GetAllScheduleCatalogItems().Single();
			Assert.Equal("Evening", item.SchedulerName);
			Assert.Equal("18:00:00", item.StartTime);
			// The schedule item's file must exist at its FullPath.
			Assert.True(File.Exists(item.FullPath));
			DbHelper.ClearCatalogItems(true);
		}

		[Fact]
		public void HtmlZipPacketIsDownloaded()
		{
			Connect();
			StandIns.Push("TmsHtmlDocZipPacket");
			// The archive arrives; extracting it stops at a hidden Guid format (README, Known limits).
			Assert.True(Ui.WaitFor(() => Log.Contains("HtmlDocZip包处理完成")), Log);
			Assert.True(File.Exists(Path.Combine(Application.StartupPath, "HTML", "sample-html.zip")));
		}

		[Fact]
		public void HealthTickReportsAndPushesUnsentStatistics()
		{
			Connect("/client/API");
			// Empties Statistics, so the only unsent row is the one added next.
			DbHelper.DeleteStatisticsOlderThanDays(-2);
			DbHelperTests.AddStatistic(DateTime.Now, 4242, "HealthTick");
			Ui.Click("timerHealth_Tick");
			// The health tick must send the unsent row, and its CatalogId must reach the HTTP log.
			Assert.True(Ui.WaitFor(() => DbHelper.GetUnsentStatistics().Count == 0));
			Assert.Contains("\"CatalogId\":4242", StandIns.Received("http.jsonl"));
			// The tick also reports over the socket with a ClientRealtimeUpdate action and
			// SyncMediaCompleted.
			Assert.True(Ui.WaitFor(() => StandIns.Received("ws.jsonl").Contains("\"Action\":\"ClientRealtimeUpdate\"") && StandIns.Received("ws.jsonl").Contains("SyncMediaCompleted")));

			// The flush tick sends what is unsent over the socket.
			DbHelperTests.AddStatistic(DateTime.Now, 4343, "FlushTick");
			Ui.Call("timerStatsFlush_Tick");
			Assert.True(Ui.WaitFor(() => DbHelper.GetUnsentStatistics().Count == 0));
			Assert.Contains("\"Action\":\"ticketFlushed\"", StandIns.Received("ws.jsonl"));
		}
	}
}
