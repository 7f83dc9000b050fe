/*
 * Manages the grid of HTML entries. It sorts the grid while keeping checked rows, runs the
 * open-file or open-folder action picked from a row's combo box, imports a single file or an
 * archive into a folder under the application directory and records each file through DbHelper,
 * deletes the checked entries, and reloads the settings controls. The combo box handlers share the
 * _htmlActionIsKeyboardBrowsing flag, so browsing with the arrow keys runs nothing until Enter is
 * pressed or the drop-down closes. Import and delete both finish by calling LoadHtmlZipData and
 * then LoadSettingsIntoUi, so the grid and the settings reflect the database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices.ComTypes;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using DualQrScreen.Common;
using Newtonsoft.Json;
using ZLinq;
using File = System.IO.File;
using Timer = System.Windows.Forms.Timer;
using System.Security.Cryptography;

namespace DualQrScreen
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Sorts by reading, through reflection, the HtmlZipItem property named propName, then
        /// rebinds the grid. For example, "HtmlName" with Ascending orders rows by that property's
        /// values. With an unknown name, prop is null and the list is rebound in its current order,
        /// while the sort glyphs are still updated. OrderBy on object keys uses the default
        /// comparer, so property values that are not comparable throw. The outer catch then leaves
        /// the grid as it was.
        /// </summary>
        private void SortHtmlZipGrid(string propName, SortOrder sortOrder)
        {
            try
            {
                // Committing the edit makes a check that was just clicked count in the read below.
                // Clearing CurrentCell keeps an active cell from interfering with the rebind.
                dgvHtmlZip.EndEdit();
                dgvHtmlZip.CurrentCell = null;

                // The check column's values are gathered by Id here and put back after the rebind.
                // This keeps checks on the same items even though their row positions change.
                HashSet<long> checkedIds = new HashSet<long>();
                foreach (DataGridViewRow row in dgvHtmlZip.Rows)
                {
                    if (row.Cells[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(2828)] != null && Convert.ToBoolean(row.Cells[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(2828)].Value) && row.DataBoundItem is HtmlZipItem item)
                    {
                        checkedIds.Add(item.Id);
                    }
                }

                // The list that is already bound is reused, so the sort applies to the rows shown,
                // which are already filtered. Only when nothing is bound is the full set reloaded
                // and the search text applied again.
                List<HtmlZipItem> list = dgvHtmlZip.DataSource as List<HtmlZipItem>;
                if (list == null || list.Count == 0)
                {
                    list = DbHelper.GetAllHtmlZipItems();
                    string search = txtSearchHtml != null ? txtSearchHtml.Text.Trim() : "";
                    if (!string.IsNullOrEmpty(search))
                    {
                        list = list.AsValueEnumerable()
                            .Where(x => HtmlZipItemMatchesSearch(x, search))
                            .ToList();
                    }
                }

                // If there is still nothing to show, the method returns before touching the
                // binding or the sort glyphs.
                if (list == null || list.Count == 0) return;

                var prop = typeof(HtmlZipItem).GetProperty(propName);
                if (prop != null)
                {
                    if (sortOrder == SortOrder.Ascending)
                        list = list.AsValueEnumerable().OrderBy(x => prop.GetValue(x, null)).ToList();
                    else
                        list = list.AsValueEnumerable().OrderByDescending(x => prop.GetValue(x, null)).ToList();
                }

                // The binding is cleared before the new list is assigned. Column settings are then
                // reapplied after each rebind.
                dgvHtmlZip.DataSource = null;
                dgvHtmlZip.DataSource = list;

                ApplyHtmlZipColumnSettings();

                foreach (DataGridViewRow row in dgvHtmlZip.Rows)
                {
                    if (row.DataBoundItem is HtmlZipItem item)
                    {
                        // Rows whose Id was not recorded get false, so unchecked rows stay
                        // unchecked.
                        row.Cells[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(2828)].Value = checkedIds.Contains(item.Id);
                    }
                    // Every row, bound or not, gets the same fixed value in a second column.
                    row.Cells[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(12280)].Value = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(5490);
                }

                foreach (DataGridViewColumn col in dgvHtmlZip.Columns)
                {
                    // The glyph goes to the column whose DataPropertyName or Name matches
                    // propName. Every other column is reset so that only one arrow shows.
                    if (col.DataPropertyName == propName || col.Name == propName)
                    {
                        col.HeaderCell.SortGlyphDirection = sortOrder;
                    }
                    else
                    {
                        col.HeaderCell.SortGlyphDirection = SortOrder.None;
                    }
                }
                dgvHtmlZip.ClearSelection();
                dgvHtmlZip.CurrentCell = null;

                // The header check box is recomputed from the restored checks and repositioned
                // over its column after the rebind.
                UpdateHeaderCheckBoxState(dgvHtmlZip, _chkHeaderHtml, btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(2828));
                PositionHeaderCheckBox(dgvHtmlZip, _chkHeaderHtml, btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(2828));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The grid reuses its ComboBox editing control, so each handler is removed before it is
        /// added. Adding alone would stack subscriptions and run one pick several times. The
        /// browsing flag is also reset for each new edit.
        /// </summary>
        private void dgvHtmlZip_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (e.Control is ComboBox cb)
            {
                _htmlActionIsKeyboardBrowsing = false;
                cb.SelectionChangeCommitted -= dgvHtmlZip_ActionSelectionChangeCommitted;
                cb.PreviewKeyDown -= dgvHtmlZip_ActionPreviewKeyDown;
                cb.KeyDown -= dgvHtmlZip_ActionKeyDown;
                cb.DropDownClosed -= dgvHtmlZip_ActionDropDownClosed;

                cb.SelectionChangeCommitted += dgvHtmlZip_ActionSelectionChangeCommitted;
                cb.PreviewKeyDown += dgvHtmlZip_ActionPreviewKeyDown;
                cb.KeyDown += dgvHtmlZip_ActionKeyDown;
                cb.DropDownClosed += dgvHtmlZip_ActionDropDownClosed;
            }
        }

        /// <summary>
        /// Arrow and page keys mark keyboard browsing, which the commit handler honours. Enter is
        /// flagged as an input key so that it reaches the combo box's KeyDown instead of being
        /// consumed before it.
        /// </summary>
        private void dgvHtmlZip_ActionPreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.PageUp || e.KeyCode == Keys.PageDown)
            {
                _htmlActionIsKeyboardBrowsing = true;
            }
            else if (e.KeyCode == Keys.Enter)
            {
                e.IsInputKey = true;
            }
        }

        /// <summary>
        /// Enter runs the currently shown item at once and clears the browsing flag. Suppressing
        /// the key stops the grid from also handling it, for example by moving to the next row.
        /// </summary>
        private void dgvHtmlZip_ActionKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                if (sender is ComboBox cb)
                {
                    _htmlActionIsKeyboardBrowsing = false;
                    ExecuteSelectedHtmlAction(cb);
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                }
            }
        }

        private void dgvHtmlZip_ActionDropDownClosed(object sender, EventArgs e)
        {
            // Closing the drop-down ends browsing and runs the pick that the commit handler
            // ignored, so a later mouse pick is acted on again.
            if (_htmlActionIsKeyboardBrowsing && sender is ComboBox cb) ExecuteSelectedHtmlAction(cb);
            _htmlActionIsKeyboardBrowsing = false;
        }

        private void dgvHtmlZip_ActionSelectionChangeCommitted(object sender, EventArgs e)
        {
            // Selections made with the arrow keys are ignored here. They run when confirmed with
            // Enter or when the drop-down closes.
            if (_htmlActionIsKeyboardBrowsing)
                return;

            if (sender is ComboBox cb)
            {
                ExecuteSelectedHtmlAction(cb);
            }
        }

        /// <summary>
        /// The selected text and the row's bound item are captured now. BeginInvoke defers the
        /// action until the current combo box event has finished, so the process start or message
        /// box happens outside the grid's edit handling.
        /// </summary>
        private void ExecuteSelectedHtmlAction(ComboBox cb)
        {
            if (cb != null && dgvHtmlZip.CurrentRow != null)
            {
                string selectedAction = cb.SelectedItem?.ToString();
                DataGridViewRow row = dgvHtmlZip.CurrentRow;
                HtmlZipItem item = row.DataBoundItem as HtmlZipItem;
                
                this.BeginInvoke(new Action(() =>
                {
                    ExecuteHtmlAction(selectedAction, item);
                }));
            }
        }

        /// <summary>
        /// The action text is compared with two fixed strings. Any other value, including null,
        /// does nothing.
        /// </summary>
        private void ExecuteHtmlAction(string action, HtmlZipItem item)
        {
            if (action == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(5518))
            {
                OpenHtmlFile(item);
            }
            else if (action == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(5540))
            {
                OpenHtmlFileLocation(item);
            }
        }

        /// <summary>
        /// The stored FilePath is used when it exists on disk. Otherwise the path is resolved
        /// through DbHelper from HtmlName plus a fixed suffix. Shell execution opens the file with
        /// its associated application, and a missing file shows a warning that contains the path
        /// tried.
        /// </summary>
        private void OpenHtmlFile(HtmlZipItem item)
        {
            string filePath = item.FilePath;
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                filePath = DbHelper.ResolveHtmlZipFilePath(item.HtmlName + btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(12468));
            }

            if (File.Exists(filePath))
            {
                Process.Start(new ProcessStartInfo(filePath) { UseShellExecute = true });
            }
            else
            {
                MessageBox.Show(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(12482) + filePath, btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(6272), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// The path is resolved the same way as in OpenHtmlFile. A found file is passed to a fixed
        /// program, wrapped in fixed text. If no file is found, the import folder under the startup
        /// path is opened instead, and a warning is shown only when that folder is absent too.
        /// </summary>
        private void OpenHtmlFileLocation(HtmlZipItem item)
        {
            string filePath = item.FilePath;
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                filePath = DbHelper.ResolveHtmlZipFilePath(item.HtmlName + btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(12468));
            }

            if (File.Exists(filePath))
            {
                Process.Start(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(7032), btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(7060) + filePath + btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(5202));
            }
            else
            {
                // This is the same folder that btnAddHtml_Click imports into.
                string htmlDir = Path.Combine(Application.StartupPath, btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(12528));
                if (Directory.Exists(htmlDir))
                {
                    Process.Start(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(7032), btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(5202) + htmlDir + btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(5202));
                }
                else
                {
                    MessageBox.Show(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(12546) + filePath, btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(6272), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        private void btnRefreshHtml_Click(object sender, EventArgs e)
        {
            LoadHtmlZipData();
        }

        private void txtSearchHtml_TextChanged(object sender, EventArgs e)
        {
            // The grid reloads on every text change, so each keystroke re-runs the search.
            LoadHtmlZipData();
        }

        private void btnClearSearchHtml_Click(object sender, EventArgs e)
        {
            // Setting the text raises TextChanged, which reloads the grid. If the box is already
            // empty, no event fires and no reload happens.
            txtSearchHtml.Text = "";
        }

        /// <summary>
        /// Lets the user pick one file, places it or its archive contents in the import folder, and
        /// inserts one database row per accepted file. The grid and settings are then reloaded, and
        /// the number of inserted rows is reported.
        /// </summary>
        private void btnAddHtml_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Title = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(12618);
                ofd.Filter = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(12724);
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    string selectedPath = ofd.FileName;
                    string htmlDir = Path.Combine(Application.StartupPath, btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(12528));
                    // The folder is created before either branch, because both the copy and the
                    // extraction write into it.
                    DbHelper.CreateDirectoryWithFullControl(htmlDir);

                    string ext = Path.GetExtension(selectedPath).ToLowerInvariant();
                    List<string> htmlFiles = new List<string>();

                    // Four extensions are treated as archives and extracted. Any other file is
                    // copied as-is.
                    if (ext == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(12946) || ext == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(12958) || ext == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(12970) || ext == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(12980))
                    {
                        string[] fromArchive = ExtractAndFlattenZip(selectedPath, htmlDir);
                        // The whole target folder is scanned recursively after extraction, and only
                        // the files from this archive are taken: earlier imports keep their rows.
                        string[] extracted = Array.FindAll(Directory.GetFiles(htmlDir, btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(12992), SearchOption.AllDirectories),
                            f => Array.IndexOf(fromArchive, Path.GetFullPath(f)) >= 0);
                        htmlFiles.AddRange(extracted);
                    }
                    else
                    {
                        // Copying overwrites a file of the same name already in the folder.
                        string destPath = Path.Combine(htmlDir, Path.GetFileName(selectedPath));
                        File.Copy(selectedPath, destPath, true);
                        htmlFiles.Add(destPath);
                    }

                    int inserted = 0;
                    foreach (var f in htmlFiles)
                    {
                        string name = Path.GetFileNameWithoutExtension(f);
                        // Files whose name starts with a fixed prefix get no row and are left out
                        // of the inserted count.
                        if (!name.StartsWith(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(13008)))
                        {
                            // Rows made here are marked with IsManual = 1, fixed DocZipId and
                            // HtmlZipName values, the current time in a fixed format, and the
                            // file's full path.
                            var item = new HtmlZipItem
                            {
                                datetime = DateTime.Now.ToString(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(8512)),
                                DocZipId = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(8554),
                                HtmlZipName = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(8562),
                                HtmlName = name,
                                FilePath = Path.GetFullPath(f),
                                IsManual = 1
                            };
                            DbHelper.InsertHtmlZip(item);
                            inserted++;
                        }
                    }
                    LoadHtmlZipData();
                    LoadSettingsIntoUi();
                    // The message reports only the rows inserted, not the files copied, so skipped
                    // files are not counted.
                    MessageBox.Show(string.Format(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(13014), inserted), btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(13104), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Extracts into a uniquely named temporary subfolder, then copies its contents into
        /// targetDir. The temporary folder is always removed, even on failure, and any cleanup
        /// error is ignored. Returns the full paths of the files it put into targetDir.
        /// </summary>
        private static string[] ExtractAndFlattenZip(string zipPath, string targetDir)
        {
            DbHelper.CreateDirectoryWithFullControl(targetDir);
            // A new Guid on every call gives each extraction its own folder, so it cannot collide
            // with another run or a leftover folder.
            string tempExtractDir = Path.Combine(targetDir, btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(13142) + Guid.NewGuid().ToString(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(13158)));

            try
            {
                if (Directory.Exists(tempExtractDir))
                    Directory.Delete(tempExtractDir, true);

                DbHelper.CreateDirectoryWithFullControl(tempExtractDir);
                DbHelper.ExtractArchive(zipPath, tempExtractDir);

                string currentSearchPath = tempExtractDir;
                // This loop descends through wrapper folders: while a level holds exactly one
                // folder and no files, it steps inside. For example, an archive holding
                // site/inner/index.html and site/inner/a.css goes temp, then site, then inner,
                // whose contents land directly in targetDir. An empty archive stops at the temp
                // folder and returns an empty array.
                while (true)
                {
                    string[] dirs = Directory.GetDirectories(currentSearchPath);
                    string[] files = Directory.GetFiles(currentSearchPath);
                    if (dirs.Length == 1 && files.Length == 0)
                    {
                        currentSearchPath = dirs[0];
                    }
                    else
                    {
                        break;
                    }
                }

                CopyDirectoryContents(currentSearchPath, targetDir);
                // Each source path is mapped to its target by cutting off currentSearchPath and
                // its separator. For example, with currentSearchPath C:\t\x, the file
                // C:\t\x\a\b.html becomes targetDir\a\b.html. Full paths are used so the caller
                // can match them against the scan of targetDir.
                return Array.ConvertAll(Directory.GetFiles(currentSearchPath, "*", SearchOption.AllDirectories),
                    f => Path.GetFullPath(Path.Combine(targetDir, f.Substring(currentSearchPath.Length + 1))));
            }
            finally
            {
                // The cleanup has its own try so that a delete failure cannot hide the result or
                // the original exception.
                try { if (Directory.Exists(tempExtractDir)) Directory.Delete(tempExtractDir, true); } catch { }
            }
        }

        /// <summary>
        /// Recursively copies files and subfolders from sourceDir into destinationDir. It creates
        /// each destination level first and overwrites files of the same name.
        /// </summary>
        private static void CopyDirectoryContents(string sourceDir, string destinationDir)
        {
            DbHelper.CreateDirectoryWithFullControl(destinationDir);
            foreach (string file in Directory.GetFiles(sourceDir))
            {
                string dest = Path.Combine(destinationDir, Path.GetFileName(file));
                File.Copy(file, dest, true);
            }
            foreach (string subDir in Directory.GetDirectories(sourceDir))
            {
                string dest = Path.Combine(destinationDir, Path.GetFileName(subDir));
                CopyDirectoryContents(subDir, dest);
            }
        }

        private void btnDeleteHtml_Click(object sender, EventArgs e)
        {
            // Committing the pending edit makes a check box clicked just before the button press
            // count.
            dgvHtmlZip.EndEdit();
            List<HtmlZipItem> checkedItems = new List<HtmlZipItem>();
            foreach (DataGridViewRow row in dgvHtmlZip.Rows)
            {
                if (row.Cells[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(2828)] != null && Convert.ToBoolean(row.Cells[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(2828)].Value))
                {
                    HtmlZipItem item = row.DataBoundItem as HtmlZipItem;
                    if (item != null) checkedItems.Add(item);
                }
            }

            if (checkedItems.Count == 0)
            {
                MessageBox.Show(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(13164), btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9542), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // One checked entry gets a message built around its HtmlName. Several get a formatted
            // message with the count. Nothing is deleted unless Yes is chosen.
            if (MessageBox.Show(checkedItems.Count == 1 ? btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(13432) + checkedItems[0].HtmlName + btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9766) : string.Format(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(13304), checkedItems.Count), btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9774), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                List<long> ids = new List<long>();
                foreach (var item in checkedItems) ids.Add(item.Id);
                // All checked Ids go to the database in one call. The grid is then reloaded rather
                // than edited row by row.
                DbHelper.DeleteHtmlZipItems(ids);
                LoadHtmlZipData();
                LoadSettingsIntoUi();
            }
        }

        private void LoadSettingsIntoUi()
        {
            // Any exception stops loading at that point, and the controls after it keep their
            // previous values.
            try
            {
                numPort.Value = DbHelper.GetHttpPort();
                // The health interval is clamped to between 5 and 3600. For example, a stored 2
                // shows as 5, and a stored 7200 shows as 3600.
                numHealthInterval.Value = Math.Max(5, Math.Min(3600, DbHelper.GetHealthIntervalSeconds()));
                numHtmlSleep.Value = DbHelper.GetHtmlSleepSeconds();
                numImageDuration.Value = DbHelper.GetImageDurationSeconds();

                cmbDisplay.Items.Clear();
                // A fixed first entry comes before the screens, so screen i sits at combo index i
                // + 1. A stored index outside the screen range, such as -1, or 3 with two screens,
                // selects the first entry.
                cmbDisplay.Items.Add(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(13526));
                Screen[] screens = Screen.AllScreens;
                for (int i = 0; i < screens.Length; i++)
                {
                    string desc = string.Format(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(13622), i + 1, screens[i].DeviceName, screens[i].Bounds.Width, screens[i].Bounds.Height, screens[i].Primary ? btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(13712) : btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(13686));
                    cmbDisplay.Items.Add(desc);
                }

                int targetIdx = DbHelper.GetTargetDisplayIndex();
                if (targetIdx >= 0 && targetIdx < screens.Length)
                {
                    cmbDisplay.SelectedIndex = targetIdx + 1;
                }
                else
                {
                    cmbDisplay.SelectedIndex = 0;
                }

                RefreshTimedScreensCheckList();

                chkDeleteManualOnPacket.Checked = DbHelper.GetDeleteManualOnPacket();
                // The box is checked if either the scheduled task check passes or the stored
                // auto-start flag is set.
                chkAutoStart.Checked = ScheduledTaskHelper.CheckEnableScheduledTask() || DbHelper.GetAutoStart();
                
                chkFitMediaToWindow.Checked = DbHelper.GetFitMediaToWindow();
                chkValidateMediaOnPacket.Checked = DbHelper.GetValidateMediaOnPacket();

                // 加载分屏设置
                chkSplitClientDisplay.Checked = DbHelper.GetSplitClientDisplay();
                // The split settings panel is shown only when splitting is enabled.
                pnlSplitSettings.Visible = chkSplitClientDisplay.Checked;

                string orient = DbHelper.GetSplitOrientation();
                // A case-insensitive match with one fixed value selects index 1. Anything else,
                // including null, selects 0.
                cmbSplitOrientation.SelectedIndex = string.Equals(orient, btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(13734), StringComparison.OrdinalIgnoreCase) ? 1 : 0;
                
                // The position options are rebuilt before an index is selected, because the index
                // set below refers to that rebuilt list.
                UpdateSplitPositionOptions();
                
                string pos = DbHelper.GetSplitPosition();
                // Either of two fixed values selects index 1. Any other value selects 0, and the
                // layout is then updated to match.
                bool isAdsRight = string.Equals(pos, btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(13754), StringComparison.OrdinalIgnoreCase) || string.Equals(pos, btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(13774), StringComparison.OrdinalIgnoreCase);
                cmbSplitPosition.SelectedIndex = isAdsRight ? 1 : 0;
                UpdateSplitPositionLayout();

                // _isUpdatingSplitPercent is raised only while the two percentages are written,
                // and finally clears it even if an assignment throws. Each value is clamped to
                // between 0.0001 and 99.9999.
                _isUpdatingSplitPercent = true;
                try
                {
                    numSplitAdsPercent.Value = Math.Max(0.0001m, Math.Min(99.9999m, (decimal)DbHelper.GetSplitAdsPercent()));
                    numSplitHtmlPercent.Value = Math.Max(0.0001m, Math.Min(99.9999m, (decimal)DbHelper.GetSplitHtmlPercent()));
                }
                finally
                {
                    _isUpdatingSplitPercent = false;
                }

                // The stored log colours are copied into the working fields that the preview
                // reads, so the preview reflects the stored values.
                _tempLogBackColor = DbHelper.GetLogBackColor();
                _tempLogNormalForeColor = DbHelper.GetLogNormalForeColor();
                _tempLogSearchForeColor = DbHelper.GetLogSearchForeColor();
                UpdateColorSettingsPreview();

                UpdateApiEndpointDisplay();
            }
            catch (Exception)
            {
            }
        }
    }
}
