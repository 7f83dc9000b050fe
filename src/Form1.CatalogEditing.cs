/*
 * Edits the catalog grid: it filters schedule items by a text query, reorders catalog entries with
 * move buttons or drag and drop, adds one or many media files, and deletes checked entries. Each
 * reorder path first calls EnsureCatalogSortedByPosition, which may clear the search and reload,
 * or re-sort the grid, so that row indexes match indexes in the bound List<CatalogItem>. It then
 * moves the item inside that list, renumbers every Position from 1, saves them in one DbHelper
 * batch and rebinds the grid. The mouse handlers share drag state through _dragDropFromIndex and
 * _dragBoxFromMouseDown: mouse down arms it, mouse move starts the drag, and drop consumes and
 * resets it. Adding media copies files into a folder under the startup path, checks them with
 * MediaValidator, inserts rows and reloads the grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DualQrScreen.Common;
using Microsoft.Win32.TaskScheduler;
using SuperSocket.ClientEngine;
using WebSocket4Net;
using ZLinq;

namespace DualQrScreen
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Returns true when the query occurs as a case-insensitive substring of any listed field,
        /// including the text forms of Id, Position, Active and IsManual. Numeric fields therefore
        /// match on their decimal digits: query "12" matches an item with Id 3120 or Position 12.
        /// The query is not trimmed, so leading or trailing spaces stay part of the substring. Null
        /// or empty string fields are skipped instead of being searched.
        /// </summary>
        private static bool ScheduleCatalogItemMatchesSearch(ScheduleCatalogItem item, string query)
        {
            // The blank-query test comes before the null test, so a null item with a blank query
            // still counts as a match.
            if (string.IsNullOrWhiteSpace(query)) return true;
            if (item == null) return false;

            if (item.Id.ToString().IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0) return true;
            if (!string.IsNullOrEmpty(item.DateTime) && item.DateTime.IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0) return true;
            if (!string.IsNullOrEmpty(item.SchedulerId) && item.SchedulerId.IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0) return true;
            if (!string.IsNullOrEmpty(item.SchedulerName) && item.SchedulerName.IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0) return true;
            if (!string.IsNullOrEmpty(item.CatalogId) && item.CatalogId.IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0) return true;
            if (!string.IsNullOrEmpty(item.CatalogName) && item.CatalogName.IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0) return true;
            if (!string.IsNullOrEmpty(item.StructureId) && item.StructureId.IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0) return true;
            if (!string.IsNullOrEmpty(item.CatalogStructureName) && item.CatalogStructureName.IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0) return true;
            if (!string.IsNullOrEmpty(item.StartTime) && item.StartTime.IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0) return true;
            if (!string.IsNullOrEmpty(item.EndTime) && item.EndTime.IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0) return true;
            if (!string.IsNullOrEmpty(item.ImageId) && item.ImageId.IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0) return true;
            if (!string.IsNullOrEmpty(item.ImageName) && item.ImageName.IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0) return true;
            if (item.Position.ToString().IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0) return true;
            if (!string.IsNullOrEmpty(item.OriginalFileName) && item.OriginalFileName.IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0) return true;
            if (!string.IsNullOrEmpty(item.StoreFileName) && item.StoreFileName.IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0) return true;
            if (item.Active.ToString().IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0) return true;
            if (item.IsManual.ToString().IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0) return true;
            if (!string.IsNullOrEmpty(item.FullPath) && item.FullPath.IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0) return true;

            return false;
        }

        /// <summary>
        /// Returns true only when the grid shows the whole unfiltered list in an accepted order,
        /// which is what lets the reorder code treat a row index as an index into the bound list.
        /// An active search leads to a prompt: Yes clears it and reloads, and No returns false. It
        /// then accepts either no sort or an ascending sort on the key ProtectedStrings.Get(7508).
        /// Any other sort leads to a second prompt. Yes re-sorts the grid and returns true, and No
        /// returns false.
        /// </summary>
        private bool EnsureCatalogSortedByPosition()
        {
            // The text is trimmed first, so a search box holding only spaces counts as no search
            // and causes no prompt.
            if (!string.IsNullOrEmpty(txtSearchCatalog.Text.Trim()))
            {
                if (MessageBox.Show(ProtectedStrings.Get(7144), ProtectedStrings.Get(7466), MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                    DialogResult.Yes)
                {
                    // The box is emptied before LoadCatalogData so that the reload runs with an
                    // empty search box.
                    txtSearchCatalog.Text = "";
                    LoadCatalogData();
                }
                else
                {
                    return false;
                }
            }

            // When both sort fields are unset, the first branch accepts. Otherwise the sort must
            // be exactly that key and ascending. A property with order None, or the same key
            // sorted descending, falls through to the prompt.
            if (string.IsNullOrEmpty(_catalogSortProp) && _catalogSortOrder == SortOrder.None
                ? true
                : _catalogSortProp == ProtectedStrings.Get(7508) && _catalogSortOrder == SortOrder.Ascending)
            {
                return true;
            }

            if (MessageBox.Show(ProtectedStrings.Get(7528), ProtectedStrings.Get(7868),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                // The stored sort fields change along with the grid, so the next call takes the
                // early return without prompting again.
                _catalogSortProp = ProtectedStrings.Get(7508);
                _catalogSortOrder = SortOrder.Ascending;
                SortCatalogGrid(ProtectedStrings.Get(7508), SortOrder.Ascending);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Moves the current row up one place. Example: with four items and row 2 current, the item
        /// moves to index 1, Positions become 1 to 4 in the new order, and row 1 is selected.
        /// </summary>
        private void btnMoveUpCatalog_Click(object sender, EventArgs e)
        {
            if (!EnsureCatalogSortedByPosition()) return;
            // This check runs after the sort prompt, which may reload or re-sort the grid, so the
            // index read is that of the row that is current afterwards. Row 0 cannot move up.
            if (dgvCatalog.CurrentRow == null || dgvCatalog.CurrentRow.Index <= 0) return;
            int index = dgvCatalog.CurrentRow.Index;
            List<CatalogItem> itemsCatalog = dgvCatalog.DataSource as List<CatalogItem>;
            // If the grid is bound to anything other than a List<CatalogItem>, the button does
            // nothing.
            if (itemsCatalog == null || index >= itemsCatalog.Count) return;

            var item = itemsCatalog[index];
            itemsCatalog.RemoveAt(index);
            itemsCatalog.Insert(index - 1, item);

            // Cập nhật lại position cho tất cả các dòng
            for (int i = 0; i < itemsCatalog.Count; i++)
                itemsCatalog[i].Position = i + 1;

            // Every item's Position is rewritten, not only the two that swapped, so gaps or
            // repeats in stored positions close on any move.
            DbHelper.UpdateCatalogPositionsBatch(itemsCatalog);
            // Clearing DataSource first forces a real rebind, because assigning the same list
            // reference again would not be seen as a change.
            dgvCatalog.DataSource = null;
            dgvCatalog.DataSource = itemsCatalog;
            ApplyCatalogColumnSettings();
            int newSelectIndex = index - 1;
            if (newSelectIndex >= 0 && newSelectIndex < dgvCatalog.Rows.Count)
            {
                dgvCatalog.ClearSelection();
                dgvCatalog.Rows[newSelectIndex].Selected = true;
                // The current cell moves to the key column of the moved row, or to its first cell
                // when that lookup gives null. Because that row then becomes CurrentRow, repeated
                // clicks keep moving the same item.
                dgvCatalog.CurrentCell = dgvCatalog.Rows[newSelectIndex].Cells[ProtectedStrings.Get(7508)] ??
                                         dgvCatalog.Rows[newSelectIndex].Cells[0];
            }
        }

        /// <summary>
        /// Mirrors the move-up handler and moves the current row down one place. The moved item
        /// ends at index + 1, and that row is then selected.
        /// </summary>
        private void btnMoveDownCatalog_Click(object sender, EventArgs e)
        {
            if (!EnsureCatalogSortedByPosition()) return;
            if (dgvCatalog.CurrentRow == null) return;
            int index = dgvCatalog.CurrentRow.Index;
            List<CatalogItem> itemsCatalog = dgvCatalog.DataSource as List<CatalogItem>;
            // Upper bound Count - 1 leaves the last row in place. On an empty list the bound is
            // -1, so every index returns early.
            if (itemsCatalog == null || index >= itemsCatalog.Count - 1) return;

            var item = itemsCatalog[index];
            itemsCatalog.RemoveAt(index);
            itemsCatalog.Insert(index + 1, item);

            // Cập nhật lại position cho tất cả các dòng
            for (int i = 0; i < itemsCatalog.Count; i++)
                itemsCatalog[i].Position = i + 1;

            DbHelper.UpdateCatalogPositionsBatch(itemsCatalog);
            dgvCatalog.DataSource = null;
            dgvCatalog.DataSource = itemsCatalog;
            ApplyCatalogColumnSettings();
            int newSelectIndex = index + 1;
            if (newSelectIndex >= 0 && newSelectIndex < dgvCatalog.Rows.Count)
            {
                dgvCatalog.ClearSelection();
                dgvCatalog.Rows[newSelectIndex].Selected = true;
                dgvCatalog.CurrentCell = dgvCatalog.Rows[newSelectIndex].Cells[ProtectedStrings.Get(7508)] ??
                                         dgvCatalog.Rows[newSelectIndex].Cells[0];
            }
        }

        /// <summary>
        /// Arms a possible drag. It records the pressed row and a box the size of the system drag
        /// threshold, centred on the press point. A button other than left, a header hit (negative
        /// row or column index), or a press in the columns named by ProtectedStrings.Get(2806) or
        /// ProtectedStrings.Get(5468) leaves the drag disarmed, so those cells never start one.
        /// </summary>
        private void dgvCatalog_MouseDown(object sender, MouseEventArgs e)
        {
            // The state is reset on every press, so an earlier unfinished drag leaves nothing
            // behind.
            _dragDropFromIndex = -1;
            _dragBoxFromMouseDown = Rectangle.Empty;

            if (e.Button == MouseButtons.Left)
            {
                var hit = dgvCatalog.HitTest(e.X, e.Y);
                if (hit.RowIndex >= 0 && hit.ColumnIndex >= 0)
                {
                    string colName = dgvCatalog.Columns[hit.ColumnIndex].Name;
                    if (colName != ProtectedStrings.Get(2806) && colName != ProtectedStrings.Get(5468))
                    {
                        _dragDropFromIndex = hit.RowIndex;
                        Size dragSize = SystemInformation.DragSize;
                        // Example: with a drag size of 4 by 4 and a press at (100, 50), the box
                        // covers x 98 to 101 and y 48 to 51. The drag begins only once the pointer
                        // leaves that box.
                        _dragBoxFromMouseDown = new Rectangle(
                            new Point(e.X - (dragSize.Width / 2), e.Y - (dragSize.Height / 2)),
                            dragSize);
                    }
                }
            }
        }

        /// <summary>
        /// Starts the drag while the left button is held and the pointer has left the dead-zone box
        /// set on mouse down.
        /// </summary>
        private void dgvCatalog_MouseMove(object sender, MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                // Rectangle.Empty serves as the disarmed flag. It is cleared when a drag starts,
                // so one press starts at most one drag.
                if (_dragBoxFromMouseDown != Rectangle.Empty && !_dragBoxFromMouseDown.Contains(e.X, e.Y))
                {
                    if (_dragDropFromIndex >= 0 && _dragDropFromIndex < dgvCatalog.Rows.Count)
                    {
                        // The sort check runs when the drag actually starts, not on mouse down, so
                        // a simple click never shows the prompts. If the user declines, the drag
                        // is disarmed. Its reload or re-sort may move the pressed item, so the
                        // item's row is found again by Id.
                        long draggedId = (dgvCatalog.Rows[_dragDropFromIndex].DataBoundItem as CatalogItem)?.Id ?? -1;
                        if (!EnsureCatalogSortedByPosition())
                        {
                            _dragDropFromIndex = -1;
                            _dragBoxFromMouseDown = Rectangle.Empty;
                            return;
                        }
                        // If the grid is not bound to a list, or the item is no longer in it, the
                        // index becomes -1 and nothing is dragged.
                        _dragDropFromIndex = (dgvCatalog.DataSource as List<CatalogItem>)?.FindIndex(i => i.Id == draggedId) ?? -1;
                        if (_dragDropFromIndex < 0) return;

                        DataGridViewRow draggedRow = dgvCatalog.Rows[_dragDropFromIndex];
                        _dragBoxFromMouseDown = Rectangle.Empty;

                        // DoDragDrop does not return until the drop or cancel. The row object is
                        // the payload that dgvCatalog_DragOver checks for, and dgvCatalog_DragDrop
                        // runs before this call returns.
                        dgvCatalog.DoDragDrop(draggedRow, DragDropEffects.Move);
                    }
                }
            }
        }

        /// <summary>
        /// Only data carrying a DataGridViewRow gets the Move effect. Any other dragged data, such
        /// as files, gets None, and dropping it is refused.
        /// </summary>
        private void dgvCatalog_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(DataGridViewRow)))
            {
                e.Effect = DragDropEffects.Move;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Moves the dragged item to the row under the drop point. The source index comes from
        /// _dragDropFromIndex, not from e.Data.
        /// </summary>
        private void dgvCatalog_DragDrop(object sender, DragEventArgs e)
        {
            // e.X and e.Y are screen coordinates, so they are converted to grid client coordinates
            // before the hit test.
            Point clientPoint = dgvCatalog.PointToClient(new Point(e.X, e.Y));
            int targetRowIndex = dgvCatalog.HitTest(clientPoint.X, clientPoint.Y).RowIndex;

            if (targetRowIndex < 0)
            {
                targetRowIndex = dgvCatalog.Rows.Count - 1; // thả vào cuối
            }

            // Example with rows A to E: dragging index 0 onto row 3 gives B, C, D, A, E, and
            // dragging index 4 onto row 1 gives A, E, B, C, D. Either way, the item ends in the
            // row it was dropped on. A drop on its own row changes nothing.
            if (_dragDropFromIndex >= 0 && targetRowIndex >= 0 && _dragDropFromIndex != targetRowIndex)
            {
                List<CatalogItem> itemsCatalog = dgvCatalog.DataSource as List<CatalogItem>;
                if (itemsCatalog != null && _dragDropFromIndex < itemsCatalog.Count && targetRowIndex < itemsCatalog.Count)
                {
                    var item = itemsCatalog[_dragDropFromIndex];
                    itemsCatalog.RemoveAt(_dragDropFromIndex);
                    itemsCatalog.Insert(targetRowIndex, item);
                    for (int i = 0; i < itemsCatalog.Count; i++)
                        itemsCatalog[i].Position = i + 1;

                    DbHelper.UpdateCatalogPositionsBatch(itemsCatalog);

                    dgvCatalog.DataSource = null;
                    dgvCatalog.DataSource = itemsCatalog;
                    ApplyCatalogColumnSettings();

                    // Selection follows the moved item, which now sits at targetRowIndex.
                    if (targetRowIndex < dgvCatalog.Rows.Count)
                    {
                        dgvCatalog.ClearSelection();
                        dgvCatalog.Rows[targetRowIndex].Selected = true;
                        dgvCatalog.CurrentCell = dgvCatalog.Rows[targetRowIndex].Cells[ProtectedStrings.Get(7508)] ??
                                                 dgvCatalog.Rows[targetRowIndex].Cells[0];
                    }
                }
            }

            // The index is reset even when nothing moved, so a later drop cannot reuse an old
            // source row.
            _dragDropFromIndex = -1;
        }

        /// <summary>
        /// Builds a modal dialog in code to pick one file and a position, then copies, validates
        /// and inserts that file. The chosen Position is stored as entered, and this method does
        /// not renumber other items, so it can equal an existing position.
        /// </summary>
        private void btnAddMedia_Click(object sender, EventArgs e)
        {
            // The using block disposes the dialog and its child controls, so txtPath and numPos
            // are read inside it, before disposal.
            using (Form dialog = new Form())
            {
                TextBox txtPath;
                
                dialog.Text = ProtectedStrings.Get(7922);
                dialog.Size = new Size(480, 240);
                dialog.StartPosition = FormStartPosition.CenterParent;
                dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
                dialog.MaximizeBox = false;
                dialog.MinimizeBox = false;
                dialog.Font = new Font(ProtectedStrings.Get(6880), 9.5f, FontStyle.Regular);

                Label lblPath = new Label() { Text = ProtectedStrings.Get(7966), Location = new Point(20, 20), AutoSize = true };
                // The path box is read-only, so its text comes only from the browse button's file
                // dialog.
                txtPath = new TextBox() { Location = new Point(20, 45), Size = new Size(330, 25), ReadOnly = true };
                Button btnBrowse = new Button()
                    { Text = ProtectedStrings.Get(8026), Location = new Point(360, 43), Size = new Size(90, 29) };
                btnBrowse.Click += (s, ev) =>
                {
                    using (OpenFileDialog ofd = new OpenFileDialog { Title = ProtectedStrings.Get(7077), Filter = ProtectedStrings.Get(7760) })
                    {
                        if (ofd.ShowDialog() == DialogResult.OK) txtPath.Text = ofd.FileName;
                    }
                };

                // === Vị trí dạng số ===
                int nextPos = Math.Max(1, DbHelper.GetMaxCatalogPosition() + 1);
                Label lblPos = new Label() { Text = ProtectedStrings.Get(8048), Location = new Point(20, 85), AutoSize = true };
                // Minimum and Maximum are set before Value in this initializer because
                // NumericUpDown rejects a value outside its range. The suggested value is the next
                // free position, clamped to at least 1 when the table is empty. It goes above 9999
                // only if the stored maximum does, and the range then grows to hold it.
                NumericUpDown numPos = new NumericUpDown()
                {
                    Location = new Point(20, 110),
                    Size = new Size(120, 25),
                    Minimum = 1,
                    Maximum = Math.Max(9999, nextPos),
                    Value = nextPos
                };

                // Clicking the button closes the dialog with OK through its DialogResult, and
                // AcceptButton maps the Enter key to it as well.
                Button btnOK = new Button
                {
                    Text = ProtectedStrings.Get(6968), DialogResult = DialogResult.OK,
                    Location = new Point(255, 155), Size = new Size(95, 32),
                    BackColor = Color.FromArgb(46, 125, 50), ForeColor = Color.White,
                    FlatStyle = FlatStyle.Flat
                };
                Button btnCancel = new Button()
                    { Text = ProtectedStrings.Get(6980), DialogResult = DialogResult.Cancel, Location = new Point(360, 155), Size = new Size(95, 32) };

                dialog.Controls.AddRange(new Control[]
                    { lblPath, txtPath, btnBrowse, lblPos, numPos, btnOK, btnCancel });
                dialog.AcceptButton = btnOK;
                dialog.CancelButton = btnCancel;

                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    string srcPath = txtPath.Text.Trim();
                    // The path is checked only after the dialog closes: pressing OK with no file
                    // chosen shows a warning and stores nothing.
                    if (string.IsNullOrEmpty(srcPath) || !File.Exists(srcPath))
                    {
                        MessageBox.Show(ProtectedStrings.Get(8102), ProtectedStrings.Get(8172), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    string destDir = Path.Combine(Application.StartupPath, ProtectedStrings.Get(6202));
                    // The destination folder is created, or made sure of, before any copy into it.
                    DbHelper.CreateDirectoryWithFullControl(destDir);

                    string fileName = Path.GetFileName(srcPath);
                    string destPath = Path.Combine(destDir, fileName);
                    // The copy is skipped only when the chosen file is the destination itself
                    // (same full path, ignoring case), so a file is never copied onto itself. A
                    // different file with the same name in the folder is overwritten.
                    if (!File.Exists(destPath) || !string.Equals(Path.GetFullPath(srcPath), Path.GetFullPath(destPath),
                            StringComparison.OrdinalIgnoreCase))
                    {
                        File.Copy(srcPath, destPath, true);
                    }

                    // A file that fails validation is still inserted, with IsDamaged set to 1,
                    // after a warning that includes the validator's message.
                    int damaged = 0;
                    if (!MediaValidator.ValidateMediaFile(destPath, out string validationError))
                    {
                        damaged = 1;
                        MessageBox.Show(ProtectedStrings.Get(8208) + validationError + ProtectedStrings.Get(8334),
                            ProtectedStrings.Get(8482), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    // New entries take fixed ids and names from ProtectedStrings, empty start and
                    // end times, Active and IsManual set to 1, and the bare file name as both the
                    // original and stored name.
                    CatalogItem item = new CatalogItem
                    {
                        DateTime = DateTime.Now.ToString(ProtectedStrings.Get(8512)),
                        CatalogId = ProtectedStrings.Get(8554),
                        CatalogName = ProtectedStrings.Get(8562),
                        StructureId = ProtectedStrings.Get(8554),
                        CatalogStructureName = ProtectedStrings.Get(8562),
                        StartTime = "",
                        EndTime = "",
                        ImageId = ProtectedStrings.Get(8554),
                        ImageName = ProtectedStrings.Get(8562),
                        Position = (int)numPos.Value,
                        OriginalFileName = fileName,
                        StoreFileName = fileName,
                        Active = 1,
                        IsManual = 1,
                        IsDamaged = damaged
                    };
                    DbHelper.InsertCatalogItem(item);

                    // The grid reloads from storage instead of the item being added to the bound
                    // list.
                    LoadCatalogData();
                    MessageBox.Show(string.Format(ProtectedStrings.Get(8578), item.Position) + (damaged == 1 ? ProtectedStrings.Get(8678) : ""),
                        ProtectedStrings.Get(8716), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Appends each selected file after the current highest position, in the order FileNames
        /// lists them. Example: with a maximum of 7 and three files of which one no longer exists,
        /// positions 8 and 9 are used and the summary reports 2 added, from 8 to 9. If nothing is
        /// added, the summary shows a range from 8 to 7.
        /// </summary>
        private void btnAddMultipleMedia_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Title = ProtectedStrings.Get(8742);
                ofd.Filter = ProtectedStrings.Get(8822);
                ofd.Multiselect = true;

                if (ofd.ShowDialog(this) != DialogResult.OK || ofd.FileNames == null || ofd.FileNames.Length == 0)
                    return;

                string destDir = Path.Combine(Application.StartupPath, ProtectedStrings.Get(6202));
                DbHelper.CreateDirectoryWithFullControl(destDir);

                // The maximum is read once and then raised locally per inserted file, so the files
                // get consecutive positions without another query.
                int maxPos = DbHelper.GetMaxCatalogPosition();
                int firstPos = maxPos + 1;
                int added = 0;
                int damagedCount = 0;
                foreach (string srcPath in ofd.FileNames)
                {
                    // A missing file is skipped silently and is not counted in the summary.
                    if (string.IsNullOrWhiteSpace(srcPath) || !File.Exists(srcPath)) continue;

                    string fileName = Path.GetFileName(srcPath);
                    string destPath = Path.Combine(destDir, fileName);
                    if (!File.Exists(destPath) || !string.Equals(Path.GetFullPath(srcPath), Path.GetFullPath(destPath),
                            StringComparison.OrdinalIgnoreCase))
                    {
                        // A failed copy does not stop the batch, but its file is skipped: no entry
                        // points at a missing or stale file at destPath.
                        try
                        {
                            File.Copy(srcPath, destPath, true);
                        }
                        catch
                        {
                            continue;
                        }
                    }

                    int damaged = 0;
                    // The validator's message is discarded here, and only the number of damaged
                    // files is reported.
                    if (!MediaValidator.ValidateMediaFile(destPath, out string _))
                    {
                        damaged = 1;
                        damagedCount++;
                    }
                    
                    // The position is raised only for files that pass the copy step, so a skipped
                    // file leaves no gap.
                    maxPos += 1;
                    DbHelper.InsertCatalogItem(new CatalogItem
                    {
                        DateTime = DateTime.Now.ToString(ProtectedStrings.Get(8512)),
                        CatalogId = ProtectedStrings.Get(8554),
                        CatalogName = ProtectedStrings.Get(8562),
                        StructureId = ProtectedStrings.Get(8554),
                        CatalogStructureName = ProtectedStrings.Get(8562),
                        StartTime = "",
                        EndTime = "",
                        ImageId = ProtectedStrings.Get(8554),
                        ImageName = ProtectedStrings.Get(8562),
                        Position = maxPos,
                        OriginalFileName = fileName,
                        StoreFileName = fileName,
                        Active = 1,
                        IsManual = 1,
                        IsDamaged = damaged
                    });
                    added++;
                }

                LoadCatalogData();
                // The summary is formatted with the added count, the first position and the last
                // position used.
                string result = string.Format(ProtectedStrings.Get(9112), added, firstPos, maxPos);
                // The summary shows a warning icon and an extra line when any inserted file failed
                // validation.
                if (damagedCount > 0)
                {
                    result += string.Format(ProtectedStrings.Get(9258), damagedCount);
                    MessageBox.Show(result, ProtectedStrings.Get(8716), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show(result, ProtectedStrings.Get(8716), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Deletes every row whose ProtectedStrings.Get(2806) cell converts to true, after a
        /// confirmation prompt.
        /// </summary>
        private void btnDeleteCatalog_Click(object sender, EventArgs e)
        {
            // EndEdit commits a pending cell edit, so a checkbox clicked just before the button
            // press is counted.
            dgvCatalog.EndEdit();
            List<CatalogItem> toDelete = new List<CatalogItem>();

            foreach (DataGridViewRow row in dgvCatalog.Rows)
            {
                // Convert.ToBoolean returns false for a null cell value, so rows never touched
                // count as unchecked.
                if (row.Cells[ProtectedStrings.Get(2806)] != null && Convert.ToBoolean(row.Cells[ProtectedStrings.Get(2806)].Value))
                {
                    if (row.DataBoundItem is CatalogItem item)
                        toDelete.Add(item);
                }
            }

            if (toDelete.Count == 0)
            {
                MessageBox.Show(ProtectedStrings.Get(9404), ProtectedStrings.Get(9542), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // For one item, the prompt names it by ImageName, or by CatalogName when ImageName is
            // null. For several items, it shows only the count.
            DialogResult dlg = MessageBox.Show(
                toDelete.Count == 1
                    ? ProtectedStrings.Get(9696) + (toDelete[0].ImageName ?? toDelete[0].CatalogName) + ProtectedStrings.Get(9766)
                    : string.Format(ProtectedStrings.Get(9570), toDelete.Count),
                ProtectedStrings.Get(9774), MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (dlg == DialogResult.Yes)
            {
                var ids = new List<long>();
                foreach (var item in toDelete)
                    ids.Add(item.Id);
                // All checked items are deleted by Id in one call, and the grid then reloads. This
                // method does not remove the copied media files.
                DbHelper.DeleteCatalogItems(ids);
                LoadCatalogData();
            }
        }
    }
}
