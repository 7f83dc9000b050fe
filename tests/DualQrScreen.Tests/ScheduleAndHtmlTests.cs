/*
 * Drives the Schedule and HTML tabs: rows are seeded through DbHelper, the search boxes are typed
 * into on the UI thread, and the grids' bound items are read back. The schedule test also clicks a
 * column header twice and runs a row action that must write the row's section into the INI file.
 * It then resets the form's sort fields, so later tests see an unsorted grid.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DualQrScreen.Common;
using Xunit;

namespace DualQrScreen.Tests
{
	public class ScheduleAndHtmlTests
	{
		[Fact]
		public void ScheduleTabSearchesSortsAndItsRowActionCreatesASchedule()
		{
			DbHelper.ClearScheduleCatalogItems(true);
			DbHelper.InsertScheduleCatalogItem(new ScheduleCatalogItem { SchedulerName = "Morning", CatalogId = "31", CatalogName = "Breakfast", StartTime = "06:00:00", EndTime = "10:00:00", Position = 1, StoreFileName = "a.png" });
			DbHelper.InsertScheduleCatalogItem(new ScheduleCatalogItem { SchedulerName = "Lunch", CatalogId = "32", CatalogName = "Noon", StartTime = "11:00:00", EndTime = "14:00:00", Position = 2, StoreFileName = "b.png" });
			DataGridView grid = Ui.Field<DataGridView>("dgvScheduleCatalog");
			// "noon" finds the CatalogName "Noon" regardless of case, and the grid keeps only the
			// Lunch row.
			Ui.Run(() => { Ui.Field<TextBox>("txtSearchSchedule").Text = "noon"; });
			Assert.Equal(new[] { "Lunch" }, Ui.Run(() => grid.Rows.Cast<DataGridViewRow>().Select(r => ((ScheduleCatalogItem)r.DataBoundItem).SchedulerName).ToArray()));
			Ui.Click("btnClearSearchSchedule_Click");
			Assert.Equal(2, Ui.Run(() => grid.Rows.Count));

			int column = Ui.Run(() => grid.Columns["StartTime"].Index);
			Ui.Call("dgvScheduleCatalog_ColumnHeaderMouseClick", grid, new DataGridViewCellMouseEventArgs(column, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
			Ui.Call("dgvScheduleCatalog_ColumnHeaderMouseClick", grid, new DataGridViewCellMouseEventArgs(column, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
			// After two header clicks, the 11:00 row comes before the 06:00 row, so the grid is
			// sorted descending by StartTime.
			Assert.Equal(new[] { "Lunch", "Morning" }, Ui.Run(() => grid.Rows.Cast<DataGridViewRow>().Select(r => ((ScheduleCatalogItem)r.DataBoundItem).SchedulerName).ToArray()));

			// Removing the INI file means the later wait can only pass on a newly written file. OK
			// answers the box the action shows.
			if (File.Exists(IniManager.IniFilePath)) File.Delete(IniManager.IniFilePath);
			Ui.Expect(DialogResult.OK);
			Ui.Run(() =>
			{
				// After the descending sort, row 1 is Morning with catalog 31, which names the INI
				// section checked below.
				grid.CurrentCell = grid.Rows[1].Cells["SchedulerName"];
				ComboBox action = new ComboBox();
				action.Items.Add(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(5654));
				action.SelectedIndex = 0;
				// Browsed to with the arrow keys, then picked: the pick runs when the list closes.
				Ui.Call("dgvScheduleCatalog_ActionPreviewKeyDown", action, new PreviewKeyDownEventArgs(Keys.Down));
				Ui.Call("dgvScheduleCatalog_ActionSelectionChangeCommitted", action, EventArgs.Empty);
				Ui.Call("dgvScheduleCatalog_ActionDropDownClosed", action, EventArgs.Empty);
			});
			Assert.True(Ui.WaitFor(() => File.Exists(IniManager.IniFilePath) && File.ReadAllText(IniManager.IniFilePath).Contains("[Scheduled_Catalog_31]")));
			// The section carries the row's own start time, 06:00:00.
			Assert.Contains("StartTime=06:00:00", File.ReadAllText(IniManager.IniFilePath));
			// Clears the sort state that the header clicks left on the form.
			Ui.SetField("_scheduleCatalogSortProp", null);
			Ui.SetField("_scheduleCatalogSortOrder", SortOrder.None);
		}

		[Fact]
		public void HtmlTabListsSearchesAndOffersItsPagesAsTimedScreens()
		{
			DbHelper.ClearHtmlZipItems(true);
			DbHelper.InsertHtmlZip(new HtmlZipItem { HtmlZipName = "Screens", HtmlName = "menu", FilePath = "/tmp/menu.html", IsManual = 1 });
			DbHelper.InsertHtmlZip(new HtmlZipItem { HtmlZipName = "Screens", HtmlName = "promo", FilePath = "/tmp/promo.html", IsManual = 0 });
			Ui.Click("btnRefreshHtml_Click");
			DataGridView grid = Ui.Field<DataGridView>("dgvHtmlZip");
			Assert.Equal(2, Ui.Run(() => grid.Rows.Count));
			// Both pages, manual and packet-made, are offered as timed screens; they are sorted
			// here because the list order is not checked.
			Assert.Equal(new[] { "menu", "promo" }, Ui.Run(() => Ui.Field<CheckedListBox>("clbTimedScreens").Items.Cast<object>().Select(i => i.ToString()).OrderBy(n => n).ToArray()));

			// The partial text "prom" keeps only the promo row.
			Ui.Run(() => { Ui.Field<TextBox>("txtSearchHtml").Text = "prom"; });
			Assert.Equal(new[] { "promo" }, Ui.Run(() => grid.Rows.Cast<DataGridViewRow>().Select(r => ((HtmlZipItem)r.DataBoundItem).HtmlName).ToArray()));
			Ui.Click("btnClearSearchHtml_Click");
			Assert.Equal(2, Ui.Run(() => grid.Rows.Count));
			DbHelper.ClearHtmlZipItems(true);
		}
	}
}
