/*
 * Drives the client screen through the shared main form. Each test calls the form's private
 * handlers by name through Ui, then polls with Ui.WaitFor until the client process, a status
 * label, a text box or the database shows the expected state. StartClient and StopClient bracket
 * most tests. StartClient first closes any running client, then runs StandIns.PrepareClient and
 * launches a new one, and waits until DbHelper.IsTmsApiAvailable answers. Ui.Expect sets the
 * answer for message boxes before the click that opens them.
 * PlayedMediaStatisticsReachTheConsoleAndTheTms restores the catalog and ImageDurationSeconds,
 * because every test shares one AppSettings.db.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using DualQrScreen.Common;
using Xunit;

namespace DualQrScreen.Tests
{
	public class ClientTests
	{
		/// <summary>
		/// Calls the form's IsClientRunning on the UI thread; the cast requires that it returns a
		/// bool.
		/// </summary>
		private static bool Running()
		{
			return (bool)Ui.Call("IsClientRunning");
		}

		[Fact]
		public void ToggleStartsTheClientScreenAndStopsItAfterConfirmation()
		{
			StandIns.PrepareClient();
			// Closing first makes the toggle below start a client rather than stop one left by an
			// earlier test.
			Ui.Call("CloseClientScreen");
			Ui.Expect(DialogResult.Yes);
			Ui.Call("btnToggleClient_Click", null, System.EventArgs.Empty);
			Assert.True(Ui.WaitFor(Running), "client did not start");
			// The status label gets its own 10-second wait, which starts only after the process is
			// seen running.
			Assert.True(Ui.WaitFor(() => Ui.Field<ToolStripStatusLabel>("statusClient").Text == EncodedStrings.Pool.Get(4190), 10));

			// Single throws on zero or several processes with that name, so exactly one client
			// must exist before the restart.
			int before = Process.GetProcessesByName(EncodedStrings.Pool.Get(3768)).Single().Id;
			Ui.Call("menuClientRestart_Click", null, System.EventArgs.Empty);
			// A restart counts only when a process with a different Id exists and the client API
			// answers. IsTmsApiAvailable runs through Task.Run, so its continuations do not need
			// the UI thread, which this condition blocks while it waits on Result.
			Assert.True(Ui.WaitFor(() => Process.GetProcessesByName(EncodedStrings.Pool.Get(3768)).Any(p => p.Id != before) && System.Threading.Tasks.Task.Run(DbHelper.IsTmsApiAvailable).Result), "no new client answers after restart");

			// Expect clears the recorded texts and returns the same list, so after the stop click
			// it holds only the boxes that click opened. Assert.Single requires exactly one
			// confirmation.
			var messages = Ui.Expect(DialogResult.Yes);
			Ui.Call("btnToggleClient_Click", null, System.EventArgs.Empty);
			Assert.Single(messages);
			Assert.True(Ui.WaitFor(() => !Running()), "client still running after stop");
			Assert.True(Ui.WaitFor(() => Ui.Field<ToolStripStatusLabel>("statusClient").Text == EncodedStrings.Pool.Get(4306), 10));
		}
	

		/// <summary>
		/// Fails if the form still reports a running client after the default 20-second wait.
		/// </summary>
		public static void StopClient()
		{
			Ui.Call("CloseClientScreen");
			Assert.True(Ui.WaitFor(() => !Running()), "client still running");
		}

		public static void StartClient()
		{
			// Stopping first means every launch starts from no client process.
			StopClient();
			StandIns.PrepareClient();
			Assert.True((bool)Ui.Call("LaunchClientScreen", false));
			// Polls every 200 ms for up to 20 seconds but never fails here; later assertions catch
			// an API that did not come up.
			DateTime until = DateTime.Now.AddSeconds(20);
			while (!DbHelper.IsTmsApiAvailable().Result && DateTime.Now < until) System.Threading.Thread.Sleep(200);
		}

		[Fact]
		public void SimulatorFormatsResetsAndSendsToTheClient()
		{
			StartClient();
			ListBox presets = Ui.Field<ListBox>("lstApiPresets");
			TextBox request = Ui.Field<TextBox>("txtApiJsonRequest");
			// The preset list must hold exactly 12 entries.
			Assert.Equal(12, Ui.Run(() => presets.Items.Count));
			// Selecting preset 1 and then overwriting the text gives compact JSON for the format
			// step to indent, while the reset step still has a preset to restore.
			Ui.Run(() => { presets.SelectedIndex = 1; request.Text = "{\"ScreenName\":\"TmsService.GetScreenCount\",\"ChannelID\":\"CS\"}"; });
			Ui.Click("btnFormatJson_Click");
			// Carriage returns are stripped so the check holds for either line ending. A newline
			// plus two spaces before ChannelID shows the JSON was indented.
			Assert.Contains("\n  \"ChannelID\": \"CS\"", Ui.Run(() => request.Text).Replace("\r", ""));
			Ui.Click("btnResetPreset_Click");
			// Reset puts back the selected preset's text, which has a LicenceKey that the
			// hand-written request lacked.
			Assert.Contains("\"LicenceKey\"", Ui.Run(() => request.Text));

			Ui.Click("btnSendApiRequest_Click");
			// The response box text is passed as the failure message, so a failed wait shows what
			// came back.
			Assert.True(Ui.WaitFor(() => Ui.Field<TextBox>("txtApiResponse").Text.Contains("Accepted TmsService.GetScreenCount")), Ui.Run(() => Ui.Field<TextBox>("txtApiResponse").Text));
			Assert.StartsWith("Success: HTTP 200", Ui.Run(() => Ui.Field<Label>("lblApiResponseStatus").Text));
			StopClient();
		}

		[Fact]
		public void ActivityTabPollsSearchesAndClears()
		{
			StartClient();
			Ui.Click("btnRefreshActivity_Click");
			Ui.Run(() => { Ui.Field<TextBox>("txtApiJsonRequest").Text = "{\"ScreenName\":\"ActivityProbe\"}"; });
			Ui.Click("btnSendApiRequest_Click");
			TextBox log = Ui.Field<TextBox>("txtClientActivityLog");
			Assert.True(Ui.WaitFor(() => log.Text.Contains("ExternalService.aspx") && log.Text.Contains("ActivityProbe")), Ui.Run(() => log.Text));
			int lines = Ui.Run(() => log.Lines.Length);
			// A manual poll after the entries are already shown must not append them again, so the
			// line count stays the same. The 500 ms sleep lets the poll finish before counting.
			Ui.Call("PollClientActivity");
			System.Threading.Thread.Sleep(500);
			Assert.Equal(lines, Ui.Run(() => log.Lines.Length));

			Ui.Run(() => { Ui.Field<TextBox>("txtSearchClientActivity").Text = "no-such-line"; });
			// A search that matches nothing empties the box, so the box shows only filtered lines,
			// not the whole log.
			Assert.Equal("", Ui.Run(() => log.Text));
			Ui.Run(() => { Ui.Field<TextBox>("txtSearchClientActivity").Text = ""; });
			Ui.Click("btnClearActivityLog_Click");
			// Clearing must also empty the stored activity log, which is read back here with a
			// limit of 10.
			Assert.Empty(DbHelper.GetAllClientActivityLog(10).Result);
			Assert.Equal("", Ui.Run(() => log.Text));
			StopClient();
		}

		[Fact]
		public void LivePanelFollowsTheClientAndEachActivityShowsOnce()
		{
			StartClient();
			Label status = Ui.Field<Label>("lblLiveClientStatus");
			// "NOT RUNNING" also ends with " RUNNING", so the Contains("NOT") check is what proves
			// the running state.
			Assert.True(Ui.WaitFor(() => status.Text.EndsWith(" RUNNING") && !status.Text.Contains("NOT") && Ui.Field<Label>("lblLiveMode").Text.StartsWith("Client State: ")), Ui.Run(() => status.Text));
			// A fresh Guid makes the probe unique, so a single match can only come from this one
			// send.
			string probe = "Once" + Guid.NewGuid().ToString("N");
			Ui.Run(() => { Ui.Field<TextBox>("txtApiJsonRequest").Text = "{\"ScreenName\":\"" + probe + "\"}"; });
			Ui.Click("btnSendApiRequest_Click");
			TextBox log = Ui.Field<TextBox>("txtClientActivityLog");
			Assert.True(Ui.WaitFor(() => log.Text.Contains(probe)));
			// The 4.5-second sleep lets further live refreshes happen, so a repeated append of the
			// same activity would show up. The probe has only letters and digits, so it matches
			// literally as a regex.
			System.Threading.Thread.Sleep(4500);
			Assert.Single(System.Text.RegularExpressions.Regex.Matches(Ui.Run(() => log.Text), probe));
			StopClient();
			Assert.True(Ui.WaitFor(() => status.Text.EndsWith("NOT RUNNING")), Ui.Run(() => status.Text));
		}

		[Fact]
		public void StatisticsRowsShowTheirDurationInSeconds()
		{
			// AddStatistic stores a 10:00:00 to 10:00:10 span with TotalRunningTime 10. The grid
			// must show 10 in the duration column, not the catalog id 5.
			DbHelperTests.AddStatistic(DateTime.Now, 5, "DurationRow");
			Ui.Run(() => Ui.Field<TabControl>("tabControlMain").SelectedTab = Ui.Field<TabPage>("tabStatistics"));
			Ui.Run(() => { Ui.Field<TextBox>("txtStatsSearch").Text = "DurationRow"; });
			DataGridView grid = Ui.Field<DataGridView>("dgvStatistics");
			Assert.Equal("10", Ui.Run(() => grid.Rows[0].Cells["colDuration"].FormattedValue));
			Ui.Click("btnStatsReset_Click");
		}

		[Fact]
		public void PlayedMediaStatisticsReachTheConsoleAndTheTms()
		{
			TmsTests.Connect();
			// A negative day count puts the cutoff in the future and empties Statistics, so only
			// rows made by this test can match.
			DbHelper.DeleteStatisticsOlderThanDays(-2);
			DbHelper.ClearCatalogItems(true);
			DbHelper.InsertCatalogItem(new CatalogItem { CatalogId = "77", CatalogName = "Played", ImageName = "x", Position = 1, Active = 1 });
			// A one-second image duration lets the client play the item and record a row well
			// within the 30-second wait.
			DbHelper.SaveSetting("ImageDurationSeconds", "1");
			StartClient();
			Assert.True(Ui.WaitFor(() => DbHelper.GetStatisticsFiltered(null, null, "Played").Any(s => s.IsSent == 1), 30), "no statistics row sent");
			// The played row's catalog name must appear in what StandIns recorded in ws.jsonl.
			Assert.Contains("\"CatalogName\":\"Played\"", StandIns.Received("ws.jsonl"));
			StopClient();
			DbHelper.ClearCatalogItems(true);
			DbHelper.SaveSetting("ImageDurationSeconds", "10");

			Ui.Run(() => Ui.Field<TabControl>("tabControlMain").SelectedTab = Ui.Field<TabPage>("tabStatistics"));
			Ui.Click("btnStatsRefresh_Click");
			DataGridView grid = Ui.Field<DataGridView>("dgvStatistics");
			Assert.True(Ui.Run(() => grid.Rows.Count) > 0);
			Ui.Run(() => { Ui.Field<TextBox>("txtStatsSearch").Text = "no-such-catalog"; });
			// A keyword matching no catalog filters the grid down to zero rows.
			Assert.Equal(0, Ui.Run(() => grid.Rows.Count));
			Ui.Click("btnStatsReset_Click");

			// A row dated 30 days back falls outside the 7-day retention set below. Yes answers
			// the delete confirmation.
			DbHelperTests.AddStatistic(DateTime.Now.AddDays(-30), 1, "Old");
			Ui.Run(() => Ui.Field<NumericUpDown>("numRetentionDays").Value = 7);
			Ui.Expect(DialogResult.Yes);
			Ui.Click("btnDeleteOldStats_Click");
			Assert.Empty(DbHelper.GetStatisticsFiltered(null, null, "Old"));
		}
	}
}
