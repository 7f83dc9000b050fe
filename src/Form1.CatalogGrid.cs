/*
 * Runs the catalog grid on the main form: its column layout, sorting by header click, the per-row
 * Action dropdown, the status cell display, and the actions a row can trigger. A header click
 * stores the sort property and direction in form fields and calls SortCatalogGrid, which rebinds
 * the grid to a reordered list, reapplies the column settings and restores check marks by item Id.
 * The Action combo's editing control gets key, commit and close handlers that share a browsing
 * flag, so moving through the list with the keyboard does not fire each action it passes. Actions
 * change data through DbHelper and then call LoadCatalogData to refresh the grid. Search edits and
 * the refresh button reload the grid the same way.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ZLinq;
using DualQrScreen.Common;

namespace DualQrScreen
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Each column is looked up by name and checked for null because the grid's columns come
        /// from data binding. SortCatalogGrid calls this again after every rebind.
        /// </summary>
        private void ApplyCatalogColumnSettings()
        {
            if (dgvCatalog.Columns["IsSelected"] != null)
            {
                dgvCatalog.Columns["IsSelected"].DisplayIndex = 0;
                dgvCatalog.Columns["IsSelected"].SortMode = DataGridViewColumnSortMode.NotSortable;
            }

            if (dgvCatalog.Columns["Action"] != null)
            {
                dgvCatalog.Columns["Action"].DisplayIndex = 1;
                dgvCatalog.Columns["Action"].SortMode = DataGridViewColumnSortMode.NotSortable;
            }

            if (dgvCatalog.Columns["Id"] != null) dgvCatalog.Columns["Id"].Visible = false;
            if (dgvCatalog.Columns["CatalogName"] != null) dgvCatalog.Columns["CatalogName"].Visible = false;
            if (dgvCatalog.Columns["StoreFileName"] != null) dgvCatalog.Columns["StoreFileName"].Visible = false;
            if (dgvCatalog.Columns["OriginalFileName"] != null) dgvCatalog.Columns["OriginalFileName"].Visible = false;
            if (dgvCatalog.Columns["FullPath"] != null) dgvCatalog.Columns["FullPath"].Visible = false;

            if (dgvCatalog.Columns["IsDamaged"] != null) dgvCatalog.Columns["IsDamaged"].HeaderText = "Status";

            // Only the checkbox and Action columns stay editable. Every other column is read-only
            // and set to Programmatic sort, which leaves sorting to the header-click handler
            // below.
            foreach (DataGridViewColumn col in dgvCatalog.Columns)
            {
                if (col.Name == "IsSelected" || col.Name == "Action")
                {
                    col.ReadOnly = false;
                    col.SortMode = DataGridViewColumnSortMode.NotSortable;
                }
                else
                {
                    col.ReadOnly = true;
                    col.SortMode = DataGridViewColumnSortMode.Programmatic;
                }
            }
        }

        private void dgvCatalog_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A column index of -1 is the row-header corner, so it is ignored along with any index
            // past the last column.
            if (e.ColumnIndex < 0 || e.ColumnIndex >= dgvCatalog.Columns.Count) return;
            var col = dgvCatalog.Columns[e.ColumnIndex];
            if (col.Name == "IsSelected" || col.Name == "Action") return;

            // An unbound column has no DataPropertyName, so its Name is used as the property to
            // sort by.
            string prop = col.DataPropertyName;
            if (string.IsNullOrEmpty(prop)) prop = col.Name;

            // Clicks cycle the direction per column: the first click on Position sorts ascending,
            // the second descending, and the third ascending again. Clicking a different column
            // always starts ascending.
            SortOrder sortOrder = SortOrder.Ascending;
            if (_catalogSortProp == prop && _catalogSortOrder == SortOrder.Ascending)
            {
                sortOrder = SortOrder.Descending;
            }

            _catalogSortProp = prop;
            _catalogSortOrder = sortOrder;

            SortCatalogGrid(prop, sortOrder);
        }

        private void SortCatalogGrid(string propName, SortOrder sortOrder)
        {
            try
            {
                // Committing the open edit first lets a checkbox that was just toggled count in
                // the scan below. Clearing the current cell ends editing before the grid is
                // rebound.
                dgvCatalog.EndEdit();
                dgvCatalog.CurrentCell = null;

                // Check marks are saved by item Id before the reorder and put back afterwards, so
                // they stay with the same items.
                var checkedIds = new HashSet<long>();
                foreach (DataGridViewRow r in dgvCatalog.Rows)
                {
                    if (r.Cells["IsSelected"] != null && Convert.ToBoolean(r.Cells["IsSelected"].Value))
                    {
                        var item = r.DataBoundItem as CatalogItem;
                        if (item != null) checkedIds.Add(item.Id);
                    }
                }

                // If the grid is not bound to a non-empty list, the list is reloaded from the
                // database. The search filter is applied as a case-insensitive substring match on
                // name, catalog, stored file name or path.
                var dataList = dgvCatalog.DataSource as List<CatalogItem>;
                if (dataList == null || dataList.Count == 0)
                {
                    dataList = DbHelper.GetAllCatalogItems();
                    var filter = txtSearchCatalog != null ? txtSearchCatalog.Text.Trim().ToLower() : "";
                    if (!string.IsNullOrEmpty(filter))
                    {
                        dataList = dataList.AsValueEnumerable().Where(x =>
                            (x.ImageName != null && x.ImageName.ToLower().Contains(filter)) ||
                            (x.CatalogName != null && x.CatalogName.ToLower().Contains(filter)) ||
                            (x.StoreFileName != null && x.StoreFileName.ToLower().Contains(filter)) ||
                            (x.FullPath != null && x.FullPath.ToLower().Contains(filter))
                        ).ToList();
                    }
                }

                // With nothing to show, the grid is left as it is.
                if (dataList == null || dataList.Count == 0) return;

                // The property is found by reflection from the column's name. An unknown name
                // leaves the order unchanged, but the grid is still rebound.
                var prop = typeof(CatalogItem).GetProperty(propName);
                if (prop != null)
                {
                    if (sortOrder == SortOrder.Ascending)
                    {
                        dataList = dataList.AsValueEnumerable().OrderBy(x => prop.GetValue(x, null)).ToList();
                    }
                    else
                    {
                        dataList = dataList.AsValueEnumerable().OrderByDescending(x => prop.GetValue(x, null)).ToList();
                    }
                }

                // Setting null first makes the grid rebuild even when dataList is the same list
                // object it already shows, which happens when no sort property was found.
                dgvCatalog.DataSource = null;
                dgvCatalog.DataSource = dataList;
                ApplyCatalogColumnSettings();

                // Rebinding regenerates the rows, so each row gets its saved check mark back and
                // its Action cell reset to the placeholder text.
                foreach (DataGridViewRow r in dgvCatalog.Rows)
                {
                    var item = r.DataBoundItem as CatalogItem;
                    if (item != null)
                    {
                        r.Cells["IsSelected"].Value = checkedIds.Contains(item.Id);
                    }
                    r.Cells["Action"].Value = "Select option";
                }

                // Only the sorted column shows an arrow. Each other column's arrow is cleared.
                foreach (DataGridViewColumn col in dgvCatalog.Columns)
                {
                    if (col.DataPropertyName == propName || col.Name == propName)
                    {
                        col.HeaderCell.SortGlyphDirection = sortOrder;
                    }
                    else
                    {
                        col.HeaderCell.SortGlyphDirection = SortOrder.None;
                    }
                }

                dgvCatalog.ClearSelection();
                dgvCatalog.CurrentCell = null;
                // The header checkbox is updated to match the restored check marks and moved to
                // fit the column layout after the rebind.
                UpdateHeaderCheckBoxState(dgvCatalog, _chkHeaderCatalog, "IsSelected");
                PositionHeaderCheckBox(dgvCatalog, _chkHeaderCatalog, "IsSelected");
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The grid can hand the same combo editing control to later cells. Removing each handler
        /// before adding it keeps one copy per event, so an action does not run twice.
        /// </summary>
        private void dgvCatalog_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (e.Control is ComboBox cb)
            {
                // Each new edit session starts out not browsing.
                _catalogActionIsKeyboardBrowsing = false;

                cb.SelectionChangeCommitted -= dgvCatalog_ActionSelectionChangeCommitted;
                cb.PreviewKeyDown -= dgvCatalog_ActionPreviewKeyDown;
                cb.KeyDown -= dgvCatalog_ActionKeyDown;
                cb.DropDownClosed -= dgvCatalog_ActionDropDownClosed;

                cb.SelectionChangeCommitted += dgvCatalog_ActionSelectionChangeCommitted;
                cb.PreviewKeyDown += dgvCatalog_ActionPreviewKeyDown;
                cb.KeyDown += dgvCatalog_ActionKeyDown;
                cb.DropDownClosed += dgvCatalog_ActionDropDownClosed;
            }
        }

        private void dgvCatalog_ActionPreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Arrow and page keys move the selection and raise SelectionChangeCommitted. The flag
            // makes the commit handler ignore those steps.
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.Prior || e.KeyCode == Keys.Next)
            {
                _catalogActionIsKeyboardBrowsing = true;
            }
            else if (e.KeyCode == Keys.Return)
            {
                // Marking Return as an input key sends it on to KeyDown instead of letting it be
                // taken as a dialog or navigation key.
                e.IsInputKey = true;
            }
        }

        private void dgvCatalog_ActionKeyDown(object sender, KeyEventArgs e)
        {
            // Enter runs whatever entry is shown. Suppressing the key keeps the grid from also
            // acting on it.
            if (e.KeyCode == Keys.Return)
            {
                if (sender is ComboBox cb)
                {
                    _catalogActionIsKeyboardBrowsing = false;
                    ExecuteSelectedCatalogAction(cb);
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                }
            }
        }

        private void dgvCatalog_ActionDropDownClosed(object sender, EventArgs e)
        {
            // A pick made while browsing was ignored by the commit handler, so it runs here.
            if (_catalogActionIsKeyboardBrowsing && sender is ComboBox cb) ExecuteSelectedCatalogAction(cb);
            // The flag is reset whichever way the dropdown was closed.
            _catalogActionIsKeyboardBrowsing = false;
        }

        private void dgvCatalog_ActionSelectionChangeCommitted(object sender, EventArgs e)
        {
            // A mouse pick commits with the flag false and runs at once.
            if (_catalogActionIsKeyboardBrowsing) return;

            if (sender is ComboBox cb)
            {
                ExecuteSelectedCatalogAction(cb);
            }
        }

        /// <summary>
        /// The action text and bound item are read now, while the current row is known. The work is
        /// queued with BeginInvoke so it runs after the combo's event returns, because the actions
        /// may rebind the grid or open modal dialogs.
        /// </summary>
        private void ExecuteSelectedCatalogAction(ComboBox cb)
        {
            if (cb == null || dgvCatalog.CurrentRow == null) return;

            string selectedAction = cb.SelectedItem?.ToString();
            DataGridViewRow row = dgvCatalog.CurrentRow;
            CatalogItem item = row.DataBoundItem as CatalogItem;

            this.BeginInvoke(new Action(() =>
            {
                ExecuteCatalogAction(selectedAction, item);
            }));
        }

        private void ExecuteCatalogAction(string action, CatalogItem item)
        {
            // The action text must match one of these strings exactly. Any other value, including
            // the "Select option" placeholder or a null selection, does nothing.
            if (action == "Edit position") ShowEditCatalogPositionDialog(item);
            else if (action == "Open file") OpenCatalogFile(item);
            else if (action == "Open file location") OpenCatalogFileLocation(item);
            else if (action == "Activate") { DbHelper.ToggleCatalogActive(item.Id, true); LoadCatalogData(); }
            else if (action == "Deactivate") { DbHelper.ToggleCatalogActive(item.Id, false); LoadCatalogData(); }
            else if (action == "Validate") { ValidateAndReportCatalogItem(item); }
            else if (action == "Status to Present")
            {
                // Each status change is saved, the grid is reloaded, and then the message is
                // shown. The item's display name falls back to the stored file name.
                DbHelper.MarkCatalogItemDamaged(item.Id, false);
                LoadCatalogData();
                MessageBox.Show("Item [" + (item.ImageName ?? item.StoreFileName) + "] status changed to Present.", "Catalog", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (action == "Status to Damaged")
            {
                DbHelper.MarkCatalogItemDamaged(item.Id, true);
                LoadCatalogData();
                MessageBox.Show("Item [" + (item.ImageName ?? item.StoreFileName) + "] status changed to Damaged.", "Catalog", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void ValidateAndReportCatalogItem(CatalogItem item)
        {
            // The stored full path is tried first. If it is empty or missing, the file is looked
            // for in the Catalog folder under the startup directory. A null stored name makes that
            // path the folder itself, which File.Exists rejects.
            string targetPath = item.FullPath;
            if (string.IsNullOrEmpty(targetPath) || !File.Exists(targetPath))
            {
                targetPath = Path.Combine(Path.Combine(Application.StartupPath, "Catalog"), item.StoreFileName ?? "");
            }

            if (!File.Exists(targetPath))
            {
                MessageBox.Show("File not found on disk:\n" + targetPath, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            string detail;
            bool isValid = DualQrScreen.Common.MediaValidator.ValidateMediaFile(targetPath, out detail);
            // The check result is written back either way: a valid file becomes Present and an
            // invalid one becomes Damaged, before the message is shown.
            DbHelper.MarkCatalogItemDamaged(item.Id, !isValid);
            LoadCatalogData();

            if (isValid)
            {
                MessageBox.Show("Validation Successful:\nFile [" + Path.GetFileName(targetPath) + "] is a valid, supported media file.", "Catalog", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show("Validation Failed:\nFile [" + Path.GetFileName(targetPath) + "] is damaged or unsupported!\nReason: " + detail + "\n\nStatus updated to Damaged.", "Damage Detected", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void dgvCatalog_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                if (e.RowIndex < 0 || e.ColumnIndex < 0 || e.CellStyle == null) return;

                DataGridView grid = sender as DataGridView;
                if (grid == null || e.ColumnIndex >= grid.Columns.Count) return;

                DataGridViewColumn col = grid.Columns[e.ColumnIndex];
                if (col == null) return;

                if (col.DataPropertyName == "IsDamaged" || col.Name == "IsDamaged")
                {
                    // The status value is read as an integer. 1 shows as red "Damaged", and any
                    // other integer, such as 0, shows as green "Present". A value that does not
                    // parse is left as it is.
                    if (e.Value != null && int.TryParse(e.Value.ToString(), out int val))
                    {
                        Font boldFont = GetBoldGridFont(e.CellStyle.Font ?? grid.Font);
                        if (val == 1)
                        {
                            e.Value = "Damaged";
                            e.CellStyle.ForeColor = Color.Red;
                            e.CellStyle.Font = boldFont;
                        }
                        else
                        {
                            e.Value = "Present";
                            e.CellStyle.ForeColor = Color.ForestGreen;
                            e.CellStyle.Font = boldFont;
                        }
                        // Setting FormattingApplied tells the grid to show the replaced text as
                        // is.
                        e.FormattingApplied = true;
                    }
                }
            }
            catch
            {
            }
        }

        private void ShowEditCatalogPositionDialog(CatalogItem item)
        {
            using (Form dialog = new Form())
            {
                dialog.Text = "Edit Position: " + (item.ImageName ?? item.CatalogName ?? "Item");
                dialog.Size = new Size(340, 180);
                dialog.StartPosition = FormStartPosition.CenterParent;
                dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
                dialog.MaximizeBox = false;
                dialog.MinimizeBox = false;
                dialog.Font = new Font("Microsoft Sans Serif", 9.5F, FontStyle.Regular);

                Label lbl = new Label() { Text = "Display Position (1 to 9999):", Location = new Point(20, 20), AutoSize = true };
                // The starting value is clamped into 1 to 9999 because NumericUpDown rejects a
                // Value outside its Minimum and Maximum. A stored position of 0 starts at 1, and
                // 12000 starts at 9999.
                NumericUpDown nud = new NumericUpDown() { Location = new Point(20, 48), Size = new Size(130, 25), Minimum = 1, Maximum = 9999, Value = Math.Max(1, Math.Min(9999, item.Position)) };
                Button btnOk = new Button() { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(130, 95), Size = new Size(80, 30), BackColor = Color.FromArgb(46, 125, 50), ForeColor = Color.White, FlatStyle = FlatStyle.Flat };
                Button btnCancel = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(220, 95), Size = new Size(80, 30) };

                dialog.Controls.AddRange(new Control[] { lbl, nud, btnOk, btnCancel });
                // Enter acts as OK and Esc as Cancel. Only OK saves the position and reloads the
                // grid.
                dialog.AcceptButton = btnOk;
                dialog.CancelButton = btnCancel;

                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    int newPos = (int)nud.Value;
                    DbHelper.UpdateCatalogPosition(item.Id, newPos);
                    LoadCatalogData();
                }
            }
        }

        private void OpenCatalogFile(CatalogItem item)
        {
            // The stored file name is resolved first, and the original file name is used only when
            // it is null. Shell execute opens the file in the program Windows associates with it.
            string path = DbHelper.ResolveCatalogFilePath(item.StoreFileName ?? item.OriginalFileName);
            if (File.Exists(path))
            {
                Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
            }
            else
            {
                MessageBox.Show("Catalog file not found:\n" + path, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void OpenCatalogFileLocation(CatalogItem item)
        {
            string path = DbHelper.ResolveCatalogFilePath(item.StoreFileName ?? item.OriginalFileName);
            if (File.Exists(path))
            {
                // The /select switch opens Explorer with the file highlighted. If the file is
                // missing, the Catalog folder is opened instead, and the error is shown only when
                // that folder is missing too.
                Process.Start("explorer.exe", "/select,\"" + path + "\"");
            }
            else
            {
                string catalogDir = Path.Combine(Application.StartupPath, "Catalog");
                if (Directory.Exists(catalogDir))
                {
                    Process.Start("explorer.exe", "\"" + catalogDir + "\"");
                }
                else
                {
                    MessageBox.Show("Catalog file location not found:\n" + path, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        private void btnRefreshCatalog_Click(object sender, EventArgs e)
        {
            LoadCatalogData();
        }

        private void txtSearchCatalog_TextChanged(object sender, EventArgs e)
        {
            // Every change to the search text reloads the grid, once per keystroke.
            LoadCatalogData();
        }

        private void btnClearSearchCatalog_Click(object sender, EventArgs e)
        {
            // Clearing the text raises TextChanged, which reloads the unfiltered grid, so no
            // separate reload is called here.
            txtSearchCatalog.Text = "";
        }
    }
}
