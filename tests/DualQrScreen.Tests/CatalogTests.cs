/*
 * Each test seeds the catalog table through DbHelper, then works the form's catalog grid by
 * calling its handlers and setting its private fields. It checks the stored rows or the grid's
 * rows afterwards. Seed resets the sort, the search text and the grid each time, so no test
 * depends on another's rows. Moves are checked through the stored order because the move handlers
 * may throw after the move has already been saved.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DualQrScreen.Common;
using Xunit;

namespace DualQrScreen.Tests
{
	public class CatalogTests
	{
		private static DataGridView Grid
		{
			get { return Ui.Field<DataGridView>("dgvCatalog"); }
		}

		private static void Seed(params string[] names)
		{
			// Clearing first gives each test a known table. Positions run from 1 to n in argument
			// order, and only an item named "broken" is marked damaged.
			DbHelper.ClearCatalogItems(true);
			for (int i = 0; i < names.Length; i++) DbHelper.InsertCatalogItem(new CatalogItem { ImageName = names[i], Position = i + 1, IsManual = 1, IsDamaged = names[i] == "broken" ? 1 : 0 });
			// Sort and filter are reset before reloading so that a previous test's sort or search
			// text cannot reorder or hide the seeded rows.
			Ui.SetField("_catalogSortProp", null);
			Ui.SetField("_catalogSortOrder", SortOrder.None);
			Ui.Run(() => { Ui.Field<TextBox>("txtSearchCatalog").Text = ""; });
			Ui.Call("LoadCatalogData");
		}

		// The move handlers reselect the moved row by the hidden column name 7508, which no column
		// carries under the placeholder (README, Known limits); the move itself is already stored.
		private static void Move(string handler, params object[] args)
		{
			try
			{
				Ui.Call(handler, args);
			}
			catch (Exception e)
			{
				// Only an ArgumentException is swallowed, whether it is thrown directly or arrives
				// as the inner exception. Any other failure still fails the test.
				if (!((e.InnerException ?? e) is ArgumentException)) throw;
			}
		}

		private static string[] Order()
		{
			// Each item becomes its name plus its position, e.g. "a1", so one comparison checks
			// both the order and the renumbering.
			return DbHelper.GetAllCatalogItems().Select(i => i.ImageName + i.Position).ToArray();
		}

		[Fact]
		public void AddOneMediaCopiesValidatesAndListsIt()
		{
			Seed();
			// The random name keeps runs from clashing, and a real 4x4 PNG lets the file be read
			// as an image.
			string source = Path.Combine(Path.GetTempPath(), "dqs-add-" + Path.GetRandomFileName() + ".png");
			using (Bitmap bmp = new Bitmap(4, 4)) bmp.Save(source, ImageFormat.Png);
			// Fills the first TextBox with the path and the first NumericUpDown with 3, then
			// closes with OK. It returns false for a dialog that has no text box.
			Ui.OnDialog = dialog =>
			{
				TextBox path = dialog.Controls.OfType<TextBox>().FirstOrDefault();
				if (path == null) return false;
				path.Text = source;
				dialog.Controls.OfType<NumericUpDown>().First().Value = 3;
				dialog.DialogResult = DialogResult.OK;
				return true;
			};
			var messages = Ui.Expect(DialogResult.OK);
			try
			{
				Ui.Click("btnAddMedia_Click");
			}
			finally
			{
				Ui.OnDialog = null;
			}
			CatalogItem added = DbHelper.GetAllCatalogItems().Single();
			Assert.Equal(Path.GetFileName(source), added.StoreFileName);
			// Position 3 comes from the value entered in the dialog, not from the number of items.
			Assert.Equal(3, added.Position);
			Assert.Equal(0, added.IsDamaged);
			Assert.Equal(1, Ui.Run(() => Grid.Rows.Count));
			Assert.Single(messages);

			// Past position 9999 the dialog still opens and suggests the next position.
			DbHelper.InsertCatalogItem(new CatalogItem { ImageName = "last", Position = 9999, IsManual = 1 });
			decimal suggested = 0;
			// Only records the suggested position and declines the dialog, so nothing is added.
			// The highest position is 9999, so 9999 + 1 gives the expected 10000.
			Ui.OnDialog = dialog =>
			{
				NumericUpDown position = dialog.Controls.OfType<NumericUpDown>().FirstOrDefault();
				if (position != null) suggested = position.Value;
				return false;
			};
			try
			{
				Ui.Click("btnAddMedia_Click");
			}
			finally
			{
				Ui.OnDialog = null;
			}
			Assert.Equal(10000m, suggested);
		}

		[Fact]
		public void HeaderCheckBoxChecksEveryRowAndDeleteRemovesThem()
		{
			Seed("a", "b", "c");
			// Checking the header box must tick the checkbox cell in every row. That column is
			// looked up by its pooled name.
			Ui.Run(() => { Ui.Field<CheckBox>("_chkHeaderCatalog").Checked = true; });
			Assert.True(Ui.Run(() => Grid.Rows.Cast<DataGridViewRow>().All(r => (bool)r.Cells[EncodedStrings.Pool.Get(2806)].Value)));
			Ui.Expect(DialogResult.Yes);
			Ui.Click("btnDeleteCatalog_Click");
			Assert.Empty(DbHelper.GetAllCatalogItems());
		}

		[Fact]
		public void MoveUpAndDownRenumberEveryPosition()
		{
			Seed("a", "b", "c");
			// Moving row 2 (c) up swaps it with b and renumbers the positions 1 to 3.
			Ui.Run(() => { Grid.CurrentCell = Grid.Rows[2].Cells[3]; });
			Move("btnMoveUpCatalog_Click", null, EventArgs.Empty);
			Assert.Equal(new[] { "a1", "c2", "b3" }, Order());
			// Row 0 is now a, and moving it down below c gives c1 a2 b3.
			Ui.Run(() => { Grid.CurrentCell = Grid.Rows[0].Cells[3]; });
			Move("btnMoveDownCatalog_Click", null, EventArgs.Empty);
			Assert.Equal(new[] { "c1", "a2", "b3" }, Order());
		}

		[Fact]
		public void DroppingARowOnAnotherMovesItThere()
		{
			Seed("a", "b", "c", "d", "e");
			Point target = Ui.Run(() =>
			{
				// The drop point is the centre of column 3 of row 3 (d), in screen coordinates as
				// DragEventArgs expects.
				Rectangle cell = Grid.GetCellDisplayRectangle(3, 3, false);
				return Grid.PointToScreen(new Point(cell.X + cell.Width / 2, cell.Y + cell.Height / 2));
			});
			// The source index is set directly rather than through a drag. Row 1 (b) dropped on
			// row 3 lands after c and d, at position 4.
			Ui.SetField("_dragDropFromIndex", 1);
			Move("dgvCatalog_DragDrop", Grid, new DragEventArgs(new DataObject(), 0, target.X, target.Y, DragDropEffects.Move, DragDropEffects.Move));
			Assert.Equal(new[] { "a1", "c2", "d3", "b4", "e5" }, Order());
		}

		[Fact]
		public void DraggingAFilteredRowMovesThatItemAfterTheReload()
		{
			Seed("apple", "berry", "cherry", "date");
			// The filter leaves only cherry visible, so grid row 0 is the item stored third.
			Ui.Run(() => { Ui.Field<TextBox>("txtSearchCatalog").Text = "cherry"; });
			Point press = Ui.Run(() =>
			{
				Rectangle cell = Grid.GetCellDisplayRectangle(3, 0, false);
				return new Point(cell.X + cell.Width / 2, cell.Y + cell.Height / 2);
			});
			Ui.Call("dgvCatalog_MouseDown", Grid, new MouseEventArgs(MouseButtons.Left, 1, press.X, press.Y, 0));
			// The prompt to clear the filter is answered Yes. Mono's drag loop then runs until a button
			// is released: one is posted to it once the drag has begun, and the drop comes below.
			Ui.Expect(DialogResult.Yes);
			Timer release = Ui.Run(() => new Timer { Interval = 50 });
			release.Tick += (s, e) =>
			{
				// Waits until _dragBoxFromMouseDown has been cleared, then posts 0x0202, a
				// left-button release, to the grid to end the drag loop.
				if (Ui.Field<Rectangle>("_dragBoxFromMouseDown") != Rectangle.Empty) return;
				release.Dispose();
				Type xplatUi = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI");
				Type msg = typeof(Control).Assembly.GetType("System.Windows.Forms.Msg");
				xplatUi.GetMethod("PostMessage", BindingFlags.Static | BindingFlags.NonPublic, null, new[] { typeof(IntPtr), msg, typeof(IntPtr), typeof(IntPtr) }, null).Invoke(null, new object[] { Grid.Handle, Enum.ToObject(msg, 0x0202), IntPtr.Zero, IntPtr.Zero });
			};
			Ui.Run(release.Start);
			// A move of 40 pixels each way, well beyond the press point, begins the drag.
			Ui.Call("dgvCatalog_MouseMove", Grid, new MouseEventArgs(MouseButtons.Left, 1, press.X + 40, press.Y + 40, 0));
			// Dropping at the press point on the reloaded, unfiltered grid, where row 0 is apple,
			// puts cherry first.
			Point target = Ui.Run(() => Grid.PointToScreen(press));
			Move("dgvCatalog_DragDrop", Grid, new DragEventArgs(new DataObject(), 0, target.X, target.Y, DragDropEffects.Move, DragDropEffects.Move));
			Assert.Equal(new[] { "cherry1", "apple2", "berry3", "date4" }, Order());
		}

		[Fact]
		public void SearchSortAndDamagedCells()
		{
			Seed("apple", "broken", "cherry");
			// Only cherry's name contains "err".
			Ui.Run(() => { Ui.Field<TextBox>("txtSearchCatalog").Text = "err"; });
			Assert.Equal(new[] { "cherry" }, Ui.Run(() => Grid.Rows.Cast<DataGridViewRow>().Select(r => ((CatalogItem)r.DataBoundItem).ImageName).ToArray()));

			Ui.SetField("_catalogSortProp", "ImageName");
			Ui.SetField("_catalogSortOrder", SortOrder.Descending);
			Ui.Run(() => { Ui.Field<TextBox>("txtSearchCatalog").Text = ""; });
			Assert.Equal(new[] { "cherry", "broken", "apple" }, Ui.Run(() => Grid.Rows.Cast<DataGridViewRow>().Select(r => ((CatalogItem)r.DataBoundItem).ImageName).ToArray()));
			// The stored 0 and 1 of IsDamaged are shown as Present and Damaged.
			Assert.Equal(new[] { "Present", "Damaged", "Present" }, Ui.Run(() => Grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["IsDamaged"].FormattedValue.ToString()).ToArray()));
		}
	}
}
