/*
 * Drives the main window from tests through reflection: private fields and handlers are reached by
 * name through the Ui helper, which runs lambdas on the UI thread and answers dialogs through
 * Expect or OnDialog. Saved values are read back through DbHelper, and each test puts back what it
 * changed, such as tab order, catalog rows, a setting or the registry counter. The assembly
 * attribute makes the tests that dispose the form run after all the others.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DualQrScreen.Common;
using Microsoft.Win32;
using Xunit;
using Xunit.Abstractions;

[assembly: TestCollectionOrderer("DualQrScreen.Tests.ProgramEndsLastOrderer", "DualQrScreen.Tests")]

namespace DualQrScreen.Tests
{
	/// <summary>Settings, tabs, tray, full exit and the licence check, through the main window.</summary>
	public class WindowTests
	{
		/// <summary>
		/// Invokes the form's non-public ProcessCmdKey on the UI thread with an empty Message; the
		/// returned bool is true when the form handled the combination, so asserting it proves the
		/// shortcut is bound.
		/// </summary>
		private static bool Key(Keys keys)
		{
			return Ui.Run(() =>
			{
				Message msg = new Message();
				return (bool)typeof(Form1).GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Ui.Form, new object[] { msg, keys });
			});
		}

		/// <summary>
		/// Reads the private field again on every access rather than caching the control.
		/// </summary>
		private static TabControl Tabs
		{
			get { return Ui.Field<TabControl>("tabControlMain"); }
		}

		[Fact]
		public void SaveSettingsStoresEveryValueAndAsksForARestartOnAPortChange()
		{
			// No client runs during the first save, so that save only reports success; the second
			// half starts a client on purpose to get the restart prompt.
			ClientTests.StopClient();
			int port = StandIns.FreePort();
			Ui.Run(() =>
			{
				Ui.Field<NumericUpDown>("numPort").Value = port;
				Ui.Field<NumericUpDown>("numHealthInterval").Value = 30;
				Ui.Field<NumericUpDown>("numHtmlSleep").Value = 15;
				Ui.Field<NumericUpDown>("numImageDuration").Value = 7;
				Ui.Field<CheckBox>("chkSplitClientDisplay").Checked = true;
				Ui.Field<ComboBox>("cmbSplitOrientation").SelectedIndex = 1;
				Ui.Field<ComboBox>("cmbSplitPosition").SelectedIndex = 1;
				Ui.Field<NumericUpDown>("numSplitAdsPercent").Value = 60;
				Ui.Field<CheckBox>("chkValidateMediaOnPacket").Checked = true;
			});
			// The HTML share follows the ads share: 100 − 60 = 40.
			Assert.Equal(40m, Ui.Run(() => Ui.Field<NumericUpDown>("numSplitHtmlPercent").Value));
			// Expect must be armed before the key press that shows the message box; it records the
			// box texts and answers with the given result.
			var messages = Ui.Expect(DialogResult.OK);
			Assert.True(Key(Keys.Control | Keys.S));
			Assert.Contains(messages, m => m.Contains("Settings saved successfully"));
			Assert.Equal(port, DbHelper.GetHttpPort());
			Assert.Equal(30, DbHelper.GetHealthIntervalSeconds());
			// The interval is stored in seconds but the timer takes milliseconds: 30 × 1000 =
			// 30000.
			Assert.Equal(30000, Ui.Run(() => Ui.Field<Timer>("timerHealth").Interval));
			Assert.Equal(15, DbHelper.GetHtmlSleepSeconds());
			Assert.Equal(7, DbHelper.GetImageDurationSeconds());
			Assert.True(DbHelper.GetSplitClientDisplay());
			// Index 1 of each combo is stored as the strings checked here.
			Assert.Equal("VerticalSplitHorizontal", DbHelper.GetSplitOrientation());
			Assert.Equal("Left", DbHelper.GetSplitPosition());
			Assert.Equal(60, DbHelper.GetSplitAdsPercent());
			Assert.True(DbHelper.GetValidateMediaOnPacket());
			Assert.Equal("API Port: " + port, Ui.Run(() => Ui.Field<ToolStripStatusLabel>("statusPort").Text));

			StandIns.PrepareClient();
			Ui.Call("LaunchClientScreen", false);
			Assert.True(Ui.WaitFor(() => (bool)Ui.Call("IsClientRunning")));
			// With the client running, a second port change brings the restart question; it is
			// answered No and only its text is checked.
			Ui.Run(() => Ui.Field<NumericUpDown>("numPort").Value = StandIns.FreePort());
			messages = Ui.Expect(DialogResult.No);
			Ui.Click("btnSaveSettings_Click");
			Assert.Contains(messages, m => m.Contains("restart is required"));
			ClientTests.StopClient();
			// Resets this flag so later tests start without it.
			DbHelper.SaveSetting("ValidateMediaOnPacket", "0");
		}

		/// <summary>Opens the calculator for an orientation, types the sizes, reads the ads line and closes it with the result.</summary>
		private static string Calculate(int orientation, decimal width, decimal height, DialogResult result, out bool applies)
		{
			// These are filled inside the dialog handler and handed out after
			// UseCurrentConfigScreen returns.
			string ads = null;
			bool enabled = false;
			Ui.Run(() => Ui.Field<ComboBox>("cmbSplitOrientation").SelectedIndex = orientation);
			Ui.OnDialog = dialog =>
			{
				// The single group box holds the size inputs; the first is taken as width, the
				// second as height.
				NumericUpDown[] sizes = dialog.Controls.OfType<GroupBox>().Single().Controls.OfType<NumericUpDown>().ToArray();
				sizes[0].Value = width;
				sizes[1].Value = height;
				ads = dialog.Controls.OfType<Panel>().SelectMany(p => p.Controls.OfType<Label>()).Single(l => l.Text.StartsWith("Total Ads")).Text;
				// The accept button's enabled state shows whether the calculated split can be
				// applied.
				enabled = ((Button)dialog.AcceptButton).Enabled;
				dialog.DialogResult = result;
				return true;
			};
			try
			{
				Ui.Call("UseCurrentConfigScreen");
			}
			finally
			{
				// Cleared in finally so a failure doesn't leave the handler answering later
				// dialogs.
				Ui.OnDialog = null;
			}
			applies = enabled;
			return ads;
		}

		[Fact]
		public void CustomDimensionsAppliesTheCalculatedPercents()
		{
			string ads = Calculate(1, 240, 40, DialogResult.OK, out _);
			Assert.Contains("33.33", ads);
			// The two percents are stored with four decimals and add up to exactly 100: 33.3333 +
			// 66.6667.
			Assert.Equal(33.3333m, Ui.Run(() => Ui.Field<NumericUpDown>("numSplitAdsPercent").Value));
			Assert.Equal(66.6667m, Ui.Run(() => Ui.Field<NumericUpDown>("numSplitHtmlPercent").Value));

			// Horizontal: the ratio is height to width, and the ads at top and bottom count twice.
			ads = Calculate(0, 40, 240, DialogResult.Cancel, out bool applies);
			// Applicability is read inside the dialog, so it is known even though this run is
			// cancelled.
			Assert.True(applies);
			Assert.StartsWith("Total Ads: 80.00  (33.33", ads);
		}

		[Fact]
		public void TabsSwitchByKeyReorderByDragRestoreAndRefreshByF5()
		{
			// Kept so the finally block can write the designer order back to TabOrder.
			string[] designerOrder = Ui.Run(() => Tabs.TabPages.Cast<TabPage>().Select(t => t.Name).ToArray());
			try
			{
				// Ctrl+3 selects the third tab, index 2.
				Assert.True(Key(Keys.Control | Keys.D3));
				Assert.Equal(2, Ui.Run(() => Tabs.SelectedIndex));

				// DragEventArgs carries screen coordinates, so the centre of the third tab's
				// rectangle is converted with PointToScreen.
				Point target = Ui.Run(() =>
				{
					Rectangle rect = Tabs.GetTabRect(2);
					return Tabs.PointToScreen(new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2));
				});
				DataObject data = new DataObject(Ui.Run(() => Tabs.TabPages[0]));
				// Dropping page 0 on that point moves it to index 2, and the new order is saved to
				// TabOrder as comma-joined names.
				Ui.Call("tabControlMain_DragDrop", Tabs, new DragEventArgs(data, 0, target.X, target.Y, DragDropEffects.Move, DragDropEffects.Move));
				string[] moved = Ui.Run(() => Tabs.TabPages.Cast<TabPage>().Select(t => t.Name).ToArray());
				Assert.Equal(designerOrder[0], moved[2]);
				Assert.Equal(string.Join(",", moved), DbHelper.GetSetting("TabOrder", ""));
				// A tab's text carries the number of its new position.
				Assert.Equal("Backup [3]", Ui.Run(() => Tabs.TabPages[2].Text));

				// The pages are reordered by hand, so RestoreTabOrder can only match the saved
				// order by reading the setting.
				Ui.Run(() =>
				{
					TabPage first = Tabs.TabPages[2];
					Tabs.TabPages.Remove(first);
					Tabs.TabPages.Insert(0, first);
				});
				Ui.Call("RestoreTabOrder");
				Assert.Equal(moved, Ui.Run(() => Tabs.TabPages.Cast<TabPage>().Select(t => t.Name).ToArray()));

				// The grid is loaded while empty and the row is inserted straight into the
				// database, so only the F5 refresh can make it appear.
				DbHelper.ClearCatalogItems(true);
				Ui.Run(() => Tabs.SelectedTab = Ui.Field<TabPage>("tabCatalog"));
				Ui.Call("LoadCatalogData");
				DbHelper.InsertCatalogItem(new CatalogItem { ImageName = "f5", Position = 1 });
				Assert.True(Key(Keys.F5));
				Assert.Equal(1, Ui.Run(() => Ui.Field<DataGridView>("dgvCatalog").Rows.Count));
			}
			finally
			{
				DbHelper.SaveSetting("TabOrder", string.Join(",", designerOrder));
				Ui.Call("RestoreTabOrder");
				DbHelper.ClearCatalogItems(true);
			}
		}

		[Fact]
		public void ClosingHidesToTheTrayAndTheTrayMenuBringsItBack()
		{
			Form1 form = Ui.Form;
			int loads = 0;
			// Counts Load events to show that coming back from the tray does not load the form
			// again.
			Ui.Run(() => form.Load += (s, e) => loads++);
			FieldInfo remaining = typeof(RegistrationManager).GetField("_remainingSeconds", BindingFlags.Static | BindingFlags.NonPublic);
			// Sets the private countdown to 300 so the later read can show it was not raised while
			// the form was hidden.
			Ui.Run(() => remaining.SetValue(null, 300));
			Ui.Run(() => form.Close());
			// Closing only hides the form: it is neither disposed nor visible.
			Assert.False(Ui.Run(() => form.IsDisposed || form.Visible));
			Ui.Click("notifyIconAdmin_DoubleClick");
			Assert.True(Ui.Run(() => form.Visible));
			Assert.Equal(0, loads);
			Assert.True(Ui.Run(() => (int)remaining.GetValue(null)) <= 300);
			Ui.Run(() => form.Close());
			Ui.Click("menuPortSetting_Click");
			Assert.True(Ui.Run(() => form.Visible));
			Assert.Same(Ui.Field<TabPage>("tabSettings"), Ui.Run(() => Tabs.SelectedTab));
			Ui.Click("menuTmsSetting_Click");
			Assert.Same(Ui.Field<TabPage>("tabCentralTMS"), Ui.Run(() => Tabs.SelectedTab));
			Ui.Call("contextMenuTray_Opening", null, new System.ComponentModel.CancelEventArgs());
			// The Opening handler rebuilds the menu text as a pooled prefix plus the stored port.
			Assert.Equal(EncodedStrings.Pool.Get(2790) + DbHelper.GetHttpPort(), Ui.Run(() => Ui.Field<ToolStripMenuItem>("menuPortValue").Text));
		}

		[Fact]
		public void UnregisteredStartRunsTheDemoAndRegisterShowsTheSoftwareCode()
		{
			Assert.True(Ui.Run(() => Ui.Field<ToolStripStatusLabel>("statusDemoTimer").Visible));
			// The demo label shows minutes and seconds, never above ten minutes.
			Assert.Matches(@"^DEMO: (10|[0-9]):\d\d$", Ui.Run(() => Ui.Field<ToolStripStatusLabel>("statusDemoTimer").Text));
			Assert.Equal("Registro", Ui.Run(() => Ui.Field<LinkLabel>("registerlinklbl").Text));
			string runs = null, code = null;
			// The register button on the first dialog opens the second one; its code is read and
			// it is cancelled, so no registration happens.
			Ui.OnDialog = dialog =>
			{
				if (dialog is Dialog registration)
				{
					runs = registration.lblusedtimes.Text;
					typeof(Dialog).GetMethod("cmdregister_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(registration, new object[] { null, EventArgs.Empty });
				}
				else if (dialog is Dialog1 request)
				{
					code = request.txtSoftwareCode.Text;
					request.DialogResult = DialogResult.Cancel;
				}
				return true;
			};
			try
			{
				Ui.Call("registerlinklbl_LinkClicked", null, null);
			}
			finally
			{
				Ui.OnDialog = null;
			}
			Assert.Matches(@"\d+ 次", runs);
			// The software code is eight uppercase hex digits.
			Assert.Matches("^[0-9A-F]{8}$", code);
			Assert.False(RegistrationManager.IsRegistered());
		}
	}

	/// <summary>
	/// The ways the program ends. They run last (<see cref="ProgramEndsLastOrderer"/>): after
	/// Application.Exit the harness needs a new UI thread, which the async handlers of the other
	/// tests would not post back to.
	/// </summary>
	public class ProgramEndTests
	{
		[Fact]
		public void FullExitStopsTheClientAndEndsTheProgram()
		{
			StandIns.PrepareClient();
			Ui.Call("LaunchClientScreen", false);
			Assert.True(Ui.WaitFor(() => (bool)Ui.Call("IsClientRunning")));
			Form1 form = Ui.Form;
			Ui.Click("btnFullExit_Click");
			// The form is disposed by the time the handler returns, while the client process may
			// take longer to stop, hence WaitFor.
			Assert.True(form.IsDisposed);
			Assert.True(Ui.WaitFor(() => !(bool)Ui.Call("IsClientRunning")));
		}

		[Fact]
		public void PastTheRunLimitTheProgramClosesUnlessRegistered()
		{
			Form1 form = Ui.Form;
			// The counter key is read on the UI thread after the registration dialog is set up.
			string counterKey = Ui.Run(() => { RegistrationManager.EnsureDialogInitialized(); return Global.Dia.AxActiveLock1.RegCounterKey; });
			string before = (string)Registry.CurrentUser.CreateSubKey(counterKey).GetValue("Value");
			// Writes a run count past the limit, as the test name describes; the earlier value is
			// put back in finally.
			Registry.CurrentUser.CreateSubKey(counterKey).SetValue("Value", "51");
			bool dialogShown = false;
			// Any dialog is cancelled, and the flag records whether the registration dialog was
			// among them.
			Ui.OnDialog = dialog => { dialogShown |= dialog is Dialog; dialog.DialogResult = DialogResult.Cancel; return true; };
			try
			{
				// The startup check returns false and closes the form when the count is past the
				// limit and nothing is registered.
				Assert.False(Ui.Run(() => RegistrationManager.CheckStartupRegistration(form, null, null)));
			}
			finally
			{
				Ui.OnDialog = null;
				Registry.CurrentUser.CreateSubKey(counterKey).SetValue("Value", before);
			}
			Assert.True(dialogShown);
			Assert.True(form.IsDisposed);
		}
	}

	public class ProgramEndsLastOrderer : ITestCollectionOrderer
	{
		public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> collections)
		{
			// Collections named after ProgramEndTests get key 1 and all others 0; OrderBy is
			// stable, so the others keep their order.
			return collections.OrderBy(c => c.DisplayName.Contains(nameof(ProgramEndTests)) ? 1 : 0);
		}
	}
}
