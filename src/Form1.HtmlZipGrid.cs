/*
 * Loads HTML zip records from DbHelper into dgvHtmlZip, keeping only those that match the trimmed
 * search text and ordering them by the property named in _htmlSortProp. A checkbox column and a
 * three-entry status combobox column are added once and reset to defaults on every load. Every
 * bound column is made read-only with programmatic sorting. A header click stores _htmlSortProp
 * and _htmlSortOrder before calling SortHtmlZipGrid, so the next LoadHtmlZipData reapplies the
 * same order. A successful load ends by rebuilding clbTimedScreens from the distinct HtmlName
 * values.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using Newtonsoft.Json;
using System.Net.Http;
using DualQrScreen.Common;
using System.Linq;
using ZLinq;

namespace DualQrScreen
{
    public partial class Form1
    {
        /// <summary>
        /// Runs a case-insensitive substring test over the text of Id, datetime, DocZipId,
        /// HtmlZipName, HtmlName, FilePath and IsManual, and the first hit wins. A blank or
        /// whitespace query matches every item and a null item matches nothing. For example, an Id
        /// whose text is 123 matches the query 23.
        /// </summary>
        private static bool HtmlZipItemMatchesSearch(HtmlZipItem item, string query)
        {
            if (string.IsNullOrWhiteSpace(query)) return true;
            if (item == null) return false;
            if (item.Id.ToString().IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0) return true;
            if (!string.IsNullOrEmpty(item.datetime) && item.datetime.IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0) return true;
            if (!string.IsNullOrEmpty(item.DocZipId) && item.DocZipId.IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0) return true;
            if (!string.IsNullOrEmpty(item.HtmlZipName) && item.HtmlZipName.IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0) return true;
            if (!string.IsNullOrEmpty(item.HtmlName) && item.HtmlName.IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0) return true;
            if (!string.IsNullOrEmpty(item.FilePath) && item.FilePath.IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0) return true;
            if (item.IsManual.ToString().IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0) return true;
            return false;
        }

        private void LoadHtmlZipData()
        {
            try
            {
                // Commits any pending cell edit and clears the current cell before the rows behind
                // them are replaced by the rebinding below.
                dgvHtmlZip.EndEdit();
                dgvHtmlZip.CurrentCell = null;

                List<HtmlZipItem> items = DbHelper.GetAllHtmlZipItems();

                // A missing search box or whitespace-only text leaves the list unfiltered.
                string search = txtSearchHtml != null ? txtSearchHtml.Text.Trim() : string.Empty;
                if (!string.IsNullOrEmpty(search))
                    items = ZLinq.ValueEnumerable.AsValueEnumerable(items).Where(item => HtmlZipItemMatchesSearch(item, search)).ToList();

                // The property is found by name through reflection, and an unknown name keeps the
                // database order. Boxed values go to the default comparer, so the property type
                // must be comparable. A failed comparison ends in the error box of the catch
                // below.
                if (!string.IsNullOrEmpty(_htmlSortProp) && _htmlSortOrder != SortOrder.None)
                {
                    var prop = typeof(HtmlZipItem).GetProperty(_htmlSortProp);
                    if (prop != null)
                        items = _htmlSortOrder == SortOrder.Ascending
                            ? ZLinq.ValueEnumerableExtensions.ToList(ZLinq.ValueEnumerable.AsValueEnumerable(items).OrderBy(m => prop.GetValue(m, null)))
                            : ZLinq.ValueEnumerableExtensions.ToList(ZLinq.ValueEnumerable.AsValueEnumerable(items).OrderByDescending(m => prop.GetValue(m, null)));
                }

                // Unbinding first lets columns be added and removed on an empty grid. The two
                // columns created below have no DataPropertyName, so they stay in place when the
                // list is bound again.
                dgvHtmlZip.DataSource = null;

                // Columns are found by their translated names, so the same keys must be used in
                // every lookup here and in the other grid methods. The null checks keep repeated
                // loads from adding a column twice.
                if (dgvHtmlZip.Columns[SystemTextTranslator.Translate("SELECTED_AND_DEBUG_COLUMN_NAME")] == null)
                {
                    var selectCol = new DataGridViewCheckBoxColumn
                    {
                        Name = SystemTextTranslator.Translate("SELECTED_AND_DEBUG_COLUMN_NAME"),
                        HeaderText = "",
                        Width = 35,
                        AutoSizeMode = DataGridViewAutoSizeColumnMode.None,
                        Resizable = DataGridViewTriState.False,
                        SortMode = DataGridViewColumnSortMode.NotSortable
                    };
                    dgvHtmlZip.Columns.Add(selectCol);
                }

                if (dgvHtmlZip.Columns[SystemTextTranslator.Translate("COMMITTED_N_COLUMN_NAME")] == null)
                {
                    var statusCol = new DataGridViewComboBoxColumn
                    {
                        Name = SystemTextTranslator.Translate("COMMITTED_N_COLUMN_NAME"),
                        HeaderText = SystemTextTranslator.Translate("WEI_TIJIAO_TEXT"),
                        Width = 140,
                        AutoSizeMode = DataGridViewAutoSizeColumnMode.None,
                        FlatStyle = FlatStyle.Flat,
                        SortMode = DataGridViewColumnSortMode.NotSortable
                    };
                    // Status cells are later set to the first of these three entries. Any value
                    // given to a cell of this column must equal one of them.
                    statusCol.Items.AddRange(new object[] { SystemTextTranslator.Translate("WEI_TIJIAO_TEXT"), SystemTextTranslator.Translate("YI_TIJIAO_TEXT"), SystemTextTranslator.Translate("SHENHE_WEITONGGUO_TEXT") });
                    dgvHtmlZip.Columns.Add(statusCol);
                }

                if (dgvHtmlZip.Columns[SystemTextTranslator.Translate("CJSJ_TEXT")] != null)
                {
                    dgvHtmlZip.Columns.Remove(SystemTextTranslator.Translate("CJSJ_TEXT"));
                }
                if (dgvHtmlZip.Columns[SystemTextTranslator.Translate("FILE_PATH_COLUMN_NAME")] != null)
                {
                    dgvHtmlZip.Columns.Remove(SystemTextTranslator.Translate("FILE_PATH_COLUMN_NAME"));
                }

                // A plain List gives the grid no built-in sorting. For that reason bound columns
                // use programmatic sort mode, and ordering is done by reordering the list and
                // rebinding.
                dgvHtmlZip.DataSource = items;

                ApplyHtmlZipColumnSettings();

                // Matches on DataPropertyName or Name, the same choice the header click handler
                // makes when it records the property. The glyph is cleared on every other column.
                if (!string.IsNullOrEmpty(_htmlSortProp) && _htmlSortOrder != SortOrder.None)
                {
                    foreach (DataGridViewColumn col in dgvHtmlZip.Columns)
                    {
                        if (col.DataPropertyName == _htmlSortProp || col.Name == _htmlSortProp)
                        {
                            col.HeaderCell.SortGlyphDirection = _htmlSortOrder;
                        }
                        else
                        {
                            col.HeaderCell.SortGlyphDirection = SortOrder.None;
                        }
                    }
                }

                // The unbound cells keep no values across a reload, so every row starts unchecked
                // with the first status entry.
                foreach (DataGridViewRow row in dgvHtmlZip.Rows)
                {
                    row.Cells[SystemTextTranslator.Translate("SELECTED_AND_DEBUG_COLUMN_NAME")].Value = false;
                    row.Cells[SystemTextTranslator.Translate("COMMITTED_N_COLUMN_NAME")].Value = SystemTextTranslator.Translate("WEI_TIJIAO_TEXT");
                }
                dgvHtmlZip.ClearSelection();
                dgvHtmlZip.CurrentCell = null;

                // The flag is raised only while Checked is reset, so code that reads it can tell
                // this reset from a user click.
                if (_chkHeaderHtml != null)
                {
                    _isUpdatingHeaderCheck = true;
                    _chkHeaderHtml.Checked = false;
                    _isUpdatingHeaderCheck = false;
                }
                PositionHeaderCheckBox(dgvHtmlZip, _chkHeaderHtml, SystemTextTranslator.Translate("SELECTED_AND_DEBUG_COLUMN_NAME"));
                RefreshTimedScreensCheckList();
            }
            catch (Exception ex)
            {
                // If the failure happens after the grid was unbound, the grid stays empty until
                // the next successful load.
                MessageBox.Show(SystemTextTranslator.Translate("ERROR_LOADING_HTML_DATA_MSG") + ex.Message, SystemTextTranslator.Translate("DATA_LOAD_ERROR_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void RefreshTimedScreensCheckList()
        {
            // Re-enters itself on the UI thread when called from another thread, because it reads
            // and rebuilds a control.
            if (this.InvokeRequired) { this.Invoke(new System.Action(RefreshTimedScreensCheckList)); return; }
            // Any exception is swallowed, and the list stays as far as it was rebuilt.
            try
            {
                if (clbTimedScreens == null)
                {
                    return;
                }

                // Current checks are gathered case-insensitively. Only when nothing is checked are
                // the timed screens stored by DbHelper used instead, so a list with every box
                // cleared gets its stored checks back.
                HashSet<string> checkedNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                foreach (object checkedItem in clbTimedScreens.CheckedItems)
                {
                    if (checkedItem != null)
                    {
                        checkedNames.Add(checkedItem.ToString());
                    }
                }

                if (checkedNames.Count == 0)
                {
                    HashSet<string> allDbTimedScreens = DbHelper.GetTimedScreens();
                    if (allDbTimedScreens != null)
                    {
                        foreach (var screenName in allDbTimedScreens)
                        {
                            checkedNames.Add(screenName);
                        }
                    }
                }
                
                // The list is emptied before items are read, so a null or empty result leaves it
                // empty. Example: a checked Lobby with items lobby and Hall gives lobby checked
                // and Hall unchecked. Checked names with no matching item are dropped.
                clbTimedScreens.Items.Clear();
                
                List<HtmlZipItem> allHtmlItems = DbHelper.GetAllHtmlZipItems();
                if (allHtmlItems == null || allHtmlItems.Count == 0)
                {
                    return;
                }
                
                var uniqueHtmlNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                foreach (var item in allHtmlItems)
                {
                    if (!string.IsNullOrWhiteSpace(item.HtmlName))
                    {
                        uniqueHtmlNames.Add(item.HtmlName);
                    }
                }

                foreach (var htmlName in uniqueHtmlNames)
                {
                    bool isChecked = checkedNames.Contains(htmlName);
                    clbTimedScreens.Items.Add(htmlName, isChecked);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Pins the checkbox and status columns to display positions 0 and 1 and makes them the
        /// only editable columns. Every other column gets programmatic sorting, so header clicks
        /// reach the handler below instead of the grid.
        /// </summary>
        private void ApplyHtmlZipColumnSettings()
        {
            // 确保选择和状态列在最前面且禁止排序
            if (dgvHtmlZip.Columns[SystemTextTranslator.Translate("SELECTED_AND_DEBUG_COLUMN_NAME")] != null)
            {
                dgvHtmlZip.Columns[SystemTextTranslator.Translate("SELECTED_AND_DEBUG_COLUMN_NAME")].DisplayIndex = 0;
                dgvHtmlZip.Columns[SystemTextTranslator.Translate("SELECTED_AND_DEBUG_COLUMN_NAME")].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            if (dgvHtmlZip.Columns[SystemTextTranslator.Translate("COMMITTED_N_COLUMN_NAME")] != null)
            {
                dgvHtmlZip.Columns[SystemTextTranslator.Translate("COMMITTED_N_COLUMN_NAME")].DisplayIndex = 1;
                dgvHtmlZip.Columns[SystemTextTranslator.Translate("COMMITTED_N_COLUMN_NAME")].SortMode = DataGridViewColumnSortMode.NotSortable;
            }

            foreach (DataGridViewColumn column in dgvHtmlZip.Columns)
            {
                if (column.Name == SystemTextTranslator.Translate("SELECTED_AND_DEBUG_COLUMN_NAME") || column.Name == SystemTextTranslator.Translate("COMMITTED_N_COLUMN_NAME"))
                {
                    column.ReadOnly = false;
                    column.SortMode = DataGridViewColumnSortMode.NotSortable;
                    continue;
                }
                // 其他列全部只读且支持编程排序
                column.ReadOnly = true;
                column.SortMode = DataGridViewColumnSortMode.Programmatic;
            }
        }

        /// <summary>
        /// Clicks outside the columns and on the two unbound columns are ignored. The sort key is
        /// DataPropertyName, or Name when that is empty. A second click on the column sorted
        /// ascending switches to descending, and any other click sorts ascending: Id ascending,
        /// then descending, then ascending again.
        /// </summary>
        private void dgvHtmlZip_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.ColumnIndex < 0 || e.ColumnIndex >= dgvHtmlZip.Columns.Count)
            {
                return;
            }

            var column = dgvHtmlZip.Columns[e.ColumnIndex];
            if (column.Name == SystemTextTranslator.Translate("SELECTED_AND_DEBUG_COLUMN_NAME") || column.Name == SystemTextTranslator.Translate("COMMITTED_N_COLUMN_NAME"))
            {
                return;
            }

            string propName = column.DataPropertyName;
            if (string.IsNullOrEmpty(propName))
            {
                propName = column.Name;
            }

            SortOrder newOrder = SortOrder.Ascending;
            if (_htmlSortProp == propName && _htmlSortOrder == SortOrder.Ascending)
            {
                newOrder = SortOrder.Descending;
            }

            // Stored before SortHtmlZipGrid runs, so LoadHtmlZipData reapplies this order and
            // glyph after a reload.
            _htmlSortProp = propName;
            _htmlSortOrder = newOrder;

            SortHtmlZipGrid(propName, newOrder);
        }
    }
}
