/*
 * Fills the schedule catalog grid from DbHelper.GetAllScheduleCatalogItems, filters it by the
 * search box and sorts it by a stored property name and direction, then binds it with two extra
 * unbound columns: a check box and an action combo box. Clicking a sortable column header updates
 * the shared fields _scheduleCatalogSortProp and _scheduleCatalogSortOrder. It then re-sorts the
 * list already bound to the grid and keeps each row's check by item Id. A later full reload
 * reapplies the same sort from those fields. The action combo box's handlers share
 * _scheduleActionIsKeyboardBrowsing, so browsing with arrow keys does not fire actions; one entry
 * queues CreateScheduleForItem for the current row through BeginInvoke.
 */
using ZLinq;

namespace DualQrScreen
{
    public partial class Form1
    {
        private void LoadScheduleCatalogData()
        {
            try
            {
                dgvScheduleCatalog.EndEdit();
                // Ending the edit and clearing the current cell first means no cell is in edit
                // mode or current while the data source is swapped below.
                dgvScheduleCatalog.CurrentCell = null;

                var items = DualQrScreen.Common.DbHelper.GetAllScheduleCatalogItems();
                // A missing search box counts as an empty search, which skips filtering and shows
                // every item.
                var search = txtSearchSchedule != null ? txtSearchSchedule.Text.Trim() : "";
                if (!string.IsNullOrEmpty(search))
                {
                    // Only items for which ScheduleCatalogItemMatchesSearch returns true are kept;
                    // the result is a new List, which SortScheduleCatalogGrid relies on when it
                    // reads DataSource back as a List.
                    items = items.AsValueEnumerable()
                        .Where(i => ScheduleCatalogItemMatchesSearch(i, search))
                        .ToList();
                }

                // Reapplies the sort last chosen by a header click, so a reload keeps the order
                // the user picked; with no stored property or SortOrder.None the list keeps its
                // database order.
                if (!string.IsNullOrEmpty(_scheduleCatalogSortProp) && _scheduleCatalogSortOrder != System.Windows.Forms.SortOrder.None)
                {
                    // The stored name is looked up as a public property by reflection; if no
                    // property has that name the sort is skipped and the rows stay in database
                    // order.
                    var prop = typeof(DualQrScreen.Common.ScheduleCatalogItem).GetProperty(_scheduleCatalogSortProp);
                    if (prop != null)
                    {
                        if (_scheduleCatalogSortOrder == System.Windows.Forms.SortOrder.Ascending)
                            items = items.AsValueEnumerable().OrderBy(x => prop.GetValue(x, null)).ToList();
                        else
                            items = items.AsValueEnumerable().OrderByDescending(x => prop.GetValue(x, null)).ToList();
                    }
                }

                // Unbinding before the extra columns are checked and added lets the grid rebuild
                // its bound rows from the new list once DataSource is set again below.
                dgvScheduleCatalog.DataSource = null;

                // Add special columns safely
                if (dgvScheduleCatalog.Columns[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(2858)] == null)
                {
                    // The name lookup above means this column is created only on the first load,
                    // so repeated reloads never add a second copy.
                    var chkCol = new System.Windows.Forms.DataGridViewCheckBoxColumn
                    {
                        Name = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(2858),
                        HeaderText = "",
                        Width = 35,
                        AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None,
                        Resizable = System.Windows.Forms.DataGridViewTriState.False,
                        SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable
                    };
                    dgvScheduleCatalog.Columns.Add(chkCol);
                }

                // Same guard as the check-box column: the action combo column is created once and
                // then reused on every reload.
                if (dgvScheduleCatalog.Columns[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9806)] == null)
                {
                    var actionCol = new System.Windows.Forms.DataGridViewComboBoxColumn
                    {
                        Name = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9806),
                        HeaderText = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(5490),
                        Width = 120,
                        AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None,
                        FlatStyle = System.Windows.Forms.FlatStyle.Flat,
                        SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable
                    };
                    // The first entry also serves as the column header text and as the value every
                    // row is reset to, so it acts as the neutral choice that triggers nothing.
                    actionCol.Items.AddRange(new object[] {
                        btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(5490),
                        btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(5506),
                        btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(5518),
                        btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(5540),
                        btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(5580),
                        btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(5596),
                        btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(5616),
                        btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(5654),
                        btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(5688)
                    });
                    dgvScheduleCatalog.Columns.Add(actionCol);
                }

                // The filtered and sorted List is bound directly; SortScheduleCatalogGrid later
                // reads this same object back from DataSource.
                dgvScheduleCatalog.DataSource = items;
                // Must run after binding, because the bound columns it hides, renames and locks
                // only exist once DataSource is set.
                ApplyScheduleCatalogColumnSettings();

                // Apply sorting UI (Sort Glyph)
                if (!string.IsNullOrEmpty(_scheduleCatalogSortProp) && _scheduleCatalogSortOrder != System.Windows.Forms.SortOrder.None)
                {
                    // The bound columns use Programmatic sort mode, so the grid draws no arrows
                    // itself; the arrow goes on the column whose DataPropertyName or Name equals
                    // the stored property, and every other header is cleared.
                    foreach (System.Windows.Forms.DataGridViewColumn col in dgvScheduleCatalog.Columns)
                    {
                        if (col.DataPropertyName == _scheduleCatalogSortProp || col.Name == _scheduleCatalogSortProp)
                        {
                            col.HeaderCell.SortGlyphDirection = _scheduleCatalogSortOrder;
                        }
                        else
                        {
                            col.HeaderCell.SortGlyphDirection = System.Windows.Forms.SortOrder.None;
                        }
                    }
                }

                // A full reload drops all previous checks and puts every action cell back on its
                // neutral entry; only SortScheduleCatalogGrid carries checks across a rebind.
                foreach (System.Windows.Forms.DataGridViewRow r in dgvScheduleCatalog.Rows)
                {
                    r.Cells[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(2858)].Value = false;
                    r.Cells[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9806)].Value = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(5490);
                }

                // Binding may select a row and set a current cell; both are cleared so no row
                // looks chosen after the load.
                dgvScheduleCatalog.ClearSelection();
                dgvScheduleCatalog.CurrentCell = null;

                if (_chkHeaderScheduleCatalog != null)
                {
                    // The flag is raised only while the header check box is cleared, marking this
                    // change as coming from the reload rather than from a user click.
                    _isUpdatingHeaderCheck = true;
                    _chkHeaderScheduleCatalog.Checked = false;
                    _isUpdatingHeaderCheck = false;
                }
                // Runs after the columns are rebuilt and ordered, so the header check box is
                // placed over the check-box column's current position.
                PositionHeaderCheckBox(dgvScheduleCatalog, _chkHeaderScheduleCatalog, btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(2858));
            }
            catch (System.Exception ex)
            {
                // Any failure during the reload is shown as an error box with the exception
                // message appended to a fixed prefix; nothing is rethrown.
                System.Windows.Forms.MessageBox.Show(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9844) + ex.Message, btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9912), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Puts the check-box column at display position 0 and the action column at 1, hides five
        /// bound columns and sets header text on others. Every column is looked up by name with a
        /// null check, so a column that does not exist in the bound type is skipped. Finally it
        /// decides per column whether it is editable and how it sorts.
        /// </summary>
        private void ApplyScheduleCatalogColumnSettings()
        {
            if (dgvScheduleCatalog.Columns[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(2858)] != null)
            {
                dgvScheduleCatalog.Columns[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(2858)].DisplayIndex = 0;
                dgvScheduleCatalog.Columns[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(2858)].SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            }
            if (dgvScheduleCatalog.Columns[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9806)] != null)
            {
                dgvScheduleCatalog.Columns[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9806)].DisplayIndex = 1;
                dgvScheduleCatalog.Columns[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9806)].SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            }

            // These five bound columns stay in the grid, and their values remain on the bound
            // items, but they are never shown.
            if (dgvScheduleCatalog.Columns[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(5862)] != null) dgvScheduleCatalog.Columns[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(5862)].Visible = false;
            if (dgvScheduleCatalog.Columns[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(5880)] != null) dgvScheduleCatalog.Columns[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(5880)].Visible = false;
            if (dgvScheduleCatalog.Columns[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(5898)] != null) dgvScheduleCatalog.Columns[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(5898)].Visible = false;
            if (dgvScheduleCatalog.Columns[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(5918)] != null) dgvScheduleCatalog.Columns[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(5918)].Visible = false;
            if (dgvScheduleCatalog.Columns[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(5938)] != null) dgvScheduleCatalog.Columns[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(5938)].Visible = false;

            // Header text is set only on columns that exist; a missing name is silently skipped.
            if (dgvScheduleCatalog.Columns[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(5960)] != null) dgvScheduleCatalog.Columns[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(5960)].HeaderText = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(5982);
            if (dgvScheduleCatalog.Columns[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9960)] != null) dgvScheduleCatalog.Columns[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9960)].HeaderText = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9986);
            if (dgvScheduleCatalog.Columns[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(10014)] != null) dgvScheduleCatalog.Columns[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(10014)].HeaderText = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(10044);
            if (dgvScheduleCatalog.Columns[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(10076)] != null) dgvScheduleCatalog.Columns[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(10076)].HeaderText = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(10102);
            if (dgvScheduleCatalog.Columns[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(10130)] != null) dgvScheduleCatalog.Columns[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(10130)].HeaderText = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(10174);
            if (dgvScheduleCatalog.Columns[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(10198)] != null) dgvScheduleCatalog.Columns[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(10198)].HeaderText = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(10220);
            if (dgvScheduleCatalog.Columns[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(10244)] != null) dgvScheduleCatalog.Columns[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(10244)].HeaderText = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(10262);
            if (dgvScheduleCatalog.Columns[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(10282)] != null) dgvScheduleCatalog.Columns[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(10282)].HeaderText = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(10304);
            // This column and one below get a header equal to their own column name.
            if (dgvScheduleCatalog.Columns[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(7508)] != null) dgvScheduleCatalog.Columns[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(7508)].HeaderText = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(7508);
            if (dgvScheduleCatalog.Columns[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(10328)] != null) dgvScheduleCatalog.Columns[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(10328)].HeaderText = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(10364);
            if (dgvScheduleCatalog.Columns[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(10394)] != null) dgvScheduleCatalog.Columns[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(10394)].HeaderText = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(10424);
            if (dgvScheduleCatalog.Columns[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(5580)] != null) dgvScheduleCatalog.Columns[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(5580)].HeaderText = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(5580);
            if (dgvScheduleCatalog.Columns[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(10448)] != null) dgvScheduleCatalog.Columns[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(10448)].HeaderText = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(10468);

            // Only the two added columns are editable and never sort. Every bound column is
            // read-only with Programmatic sort mode, so a header click sorts nothing by itself;
            // the sort runs only through dgvScheduleCatalog_ColumnHeaderMouseClick.
            foreach (System.Windows.Forms.DataGridViewColumn c in dgvScheduleCatalog.Columns)
            {
                if (c.Name == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(2858) || c.Name == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9806))
                {
                    c.ReadOnly = false;
                    c.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
                }
                else
                {
                    c.ReadOnly = true;
                    c.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
                }
            }
        }

        /// <summary>
        /// Handles a header click by toggling the direction for the same column, or starting
        /// ascending for a new one. Example: the first click on a column gives Ascending, the
        /// second gives Descending and the third Ascending again, because only Ascending flips.
        /// Clicking another column after that always starts at Ascending.
        /// </summary>
        private void dgvScheduleCatalog_ColumnHeaderMouseClick(object sender, System.Windows.Forms.DataGridViewCellMouseEventArgs e)
        {
            // Indices outside the column list are ignored before the collection is indexed.
            if (e.ColumnIndex < 0 || e.ColumnIndex >= dgvScheduleCatalog.Columns.Count) return;
            var col = dgvScheduleCatalog.Columns[e.ColumnIndex];
            // Clicks on the check-box and action column headers change nothing, matching their
            // NotSortable mode.
            if (col.Name == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(2858) || col.Name == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9806)) return;

            // DataPropertyName is preferred because it names the bound property that reflection
            // sorts by; an unbound column falls back to its Name.
            string propName = col.DataPropertyName;
            if (string.IsNullOrEmpty(propName)) propName = col.Name;

            var currentOrder = System.Windows.Forms.SortOrder.Ascending;
            if (_scheduleCatalogSortProp == propName && _scheduleCatalogSortOrder == System.Windows.Forms.SortOrder.Ascending)
            {
                currentOrder = System.Windows.Forms.SortOrder.Descending;
            }

            // The fields are stored before sorting so a later LoadScheduleCatalogData reapplies
            // this choice even if the sort below returns early.
            _scheduleCatalogSortProp = propName;
            _scheduleCatalogSortOrder = currentOrder;

            SortScheduleCatalogGrid(propName, currentOrder);
        }

        /// <summary>
        /// Re-sorts the rows already in the grid instead of reloading, which keeps the current
        /// search filter and carries the checks over by item Id. Steps: the checked Ids are saved,
        /// the list is sorted by reflection and rebound, then the checks are restored from the set
        /// and the arrows updated. Any exception is swallowed, leaving the grid as it was when the
        /// failure occurred.
        /// </summary>
        private void SortScheduleCatalogGrid(string propName, System.Windows.Forms.SortOrder sortOrder)
        {
            try
            {
                dgvScheduleCatalog.EndEdit();
                // Ends any pending edit so a check the user just clicked is written to its cell
                // before the checks are read.
                dgvScheduleCatalog.CurrentCell = null;

                // 現在の選択（チェック）状態を保存
                var selectedIds = new System.Collections.Generic.HashSet<long>();
                foreach (System.Windows.Forms.DataGridViewRow r in dgvScheduleCatalog.Rows)
                {
                    // Convert.ToBoolean returns false for a null cell value, so rows whose check
                    // was never set count as unchecked.
                    if (r.Cells[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(2858)] != null &&
                        System.Convert.ToBoolean(r.Cells[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(2858)].Value))
                    {
                        var itemRow = r.DataBoundItem as DualQrScreen.Common.ScheduleCatalogItem;
                        if (itemRow != null)
                        {
                            // Checks are remembered by Id rather than by row index, because the
                            // row positions change once the list is re-sorted.
                            selectedIds.Add(itemRow.Id);
                        }
                    }
                }

                // The cast works when LoadScheduleCatalogData has bound a List; otherwise, or when
                // that list is empty, the items are fetched and filtered again the same way as a
                // full load.
                var items = dgvScheduleCatalog.DataSource as System.Collections.Generic.List<DualQrScreen.Common.ScheduleCatalogItem>;
                if (items == null || items.Count == 0)
                {
                    items = DualQrScreen.Common.DbHelper.GetAllScheduleCatalogItems();
                    var search = txtSearchSchedule != null ? txtSearchSchedule.Text.Trim() : "";
                    if (!string.IsNullOrEmpty(search))
                    {
                        items = items.AsValueEnumerable()
                            .Where(i => ScheduleCatalogItemMatchesSearch(i, search))
                            .ToList();
                    }
                }
                
                // With nothing to show, the method returns before rebinding; the sort fields set
                // by the caller remain for the next reload.
                if (items == null || items.Count == 0) return;

                // An unknown property name leaves the order unchanged, but the list is still
                // rebound and the header arrows are still updated below.
                var prop = typeof(DualQrScreen.Common.ScheduleCatalogItem).GetProperty(propName);
                if (prop != null)
                {
                    if (sortOrder == System.Windows.Forms.SortOrder.Ascending)
                    {
                        items = items.AsValueEnumerable().OrderBy(x => prop.GetValue(x, null)).ToList();
                    }
                    else
                    {
                        items = items.AsValueEnumerable().OrderByDescending(x => prop.GetValue(x, null)).ToList();
                    }
                }

                dgvScheduleCatalog.DataSource = null;
                // Setting null first forces the grid to rebuild its rows even though the sorted
                // list replaces the previous one.
                dgvScheduleCatalog.DataSource = items;
                // Rebinding can regenerate the bound columns, so visibility, headers, read-only
                // state and sort modes are reapplied here.
                ApplyScheduleCatalogColumnSettings();

                // チェック状態を復元
                foreach (System.Windows.Forms.DataGridViewRow r in dgvScheduleCatalog.Rows)
                {
                    var itemRow = r.DataBoundItem as DualQrScreen.Common.ScheduleCatalogItem;
                    if (itemRow != null)
                    {
                        // Each row is checked again exactly when its item's Id was in the saved
                        // set; rows without a bound item keep whatever value they had.
                        r.Cells[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(2858)].Value = selectedIds.Contains(itemRow.Id);
                    }
                    // Action cells always go back to the neutral entry after a sort, unlike the
                    // check boxes.
                    r.Cells[btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(9806)].Value = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(5490);
                }

                // Update glyphs
                foreach (System.Windows.Forms.DataGridViewColumn column in dgvScheduleCatalog.Columns)
                {
                    // Same matching rule as in LoadScheduleCatalogData: the column whose
                    // DataPropertyName or Name equals the sorted property gets the arrow.
                    if (column.DataPropertyName == propName || column.Name == propName)
                    {
                        column.HeaderCell.SortGlyphDirection = sortOrder;
                    }
                    else
                    {
                        column.HeaderCell.SortGlyphDirection = System.Windows.Forms.SortOrder.None;
                    }
                }
                
                dgvScheduleCatalog.ClearSelection();
                dgvScheduleCatalog.CurrentCell = null;
                // Called after the checks are restored, so the header check box is updated from
                // the final row values before it is placed.
                UpdateHeaderCheckBoxState(dgvScheduleCatalog, _chkHeaderScheduleCatalog, btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(2858));
                PositionHeaderCheckBox(dgvScheduleCatalog, _chkHeaderScheduleCatalog, btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(2858));
            }
            catch (System.Exception) { }
        }

        /// <summary>
        /// The grid can hand back the same ComboBox editing control for later edits, so each
        /// handler is detached before being attached. This keeps every handler attached once, so
        /// one selection never fires an action twice. Each new edit also starts with browsing
        /// turned off.
        /// </summary>
        private void dgvScheduleCatalog_EditingControlShowing(object sender, System.Windows.Forms.DataGridViewEditingControlShowingEventArgs e)
        {
            if (e.Control is System.Windows.Forms.ComboBox cb)
            {
                _scheduleActionIsKeyboardBrowsing = false;
                cb.SelectionChangeCommitted -= dgvScheduleCatalog_ActionSelectionChangeCommitted;
                cb.PreviewKeyDown -= dgvScheduleCatalog_ActionPreviewKeyDown;
                cb.KeyDown -= dgvScheduleCatalog_ActionKeyDown;
                cb.DropDownClosed -= dgvScheduleCatalog_ActionDropDownClosed;
                
                cb.SelectionChangeCommitted += dgvScheduleCatalog_ActionSelectionChangeCommitted;
                cb.PreviewKeyDown += dgvScheduleCatalog_ActionPreviewKeyDown;
                cb.KeyDown += dgvScheduleCatalog_ActionKeyDown;
                cb.DropDownClosed += dgvScheduleCatalog_ActionDropDownClosed;
            }
        }

        private void dgvScheduleCatalog_ActionPreviewKeyDown(object sender, System.Windows.Forms.PreviewKeyDownEventArgs e)
        {
            // Arrow and page keys mark the start of keyboard browsing, which stops the commit
            // handler from running an action on each step.
            if (e.KeyCode == System.Windows.Forms.Keys.Up || e.KeyCode == System.Windows.Forms.Keys.Down || e.KeyCode == System.Windows.Forms.Keys.PageUp || e.KeyCode == System.Windows.Forms.Keys.PageDown)
            {
                _scheduleActionIsKeyboardBrowsing = true;
            }
            else if (e.KeyCode == System.Windows.Forms.Keys.Enter)
            {
                e.IsInputKey = true; // Pass it down so KeyDown fires
            }
        }

        private void dgvScheduleCatalog_ActionKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Enter ends browsing and runs the shown entry directly, so the pick works even when
            // the drop-down is not open.
            if (e.KeyCode == System.Windows.Forms.Keys.Enter)
            {
                if (sender is System.Windows.Forms.ComboBox cb)
                {
                    _scheduleActionIsKeyboardBrowsing = false;
                    ExecuteSelectedScheduleCatalogAction(cb);
                    // Marking the key handled and suppressed stops Enter from being processed
                    // further after the action has been queued.
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                }
            }
        }

        private void dgvScheduleCatalog_ActionDropDownClosed(object sender, System.EventArgs e)
        {
            // A pick made while browsing was ignored by the commit handler, so it runs here.
            if (_scheduleActionIsKeyboardBrowsing && sender is System.Windows.Forms.ComboBox cb) ExecuteSelectedScheduleCatalogAction(cb);
            // Browsing is cleared whether or not an action ran, so the next mouse pick commits
            // normally.
            _scheduleActionIsKeyboardBrowsing = false;
        }

        private void dgvScheduleCatalog_ActionSelectionChangeCommitted(object sender, System.EventArgs e)
        {
            // Arrow and page keys commit a selection on every step while the list is browsed, so
            // commits made while browsing are ignored; Enter in the key-down handler or closing
            // the drop-down ends browsing and runs the pick.
            if (_scheduleActionIsKeyboardBrowsing) return;
            if (sender is System.Windows.Forms.ComboBox cb)
            {
                ExecuteSelectedScheduleCatalogAction(cb);
            }
        }

        /// <summary>
        /// Reads the chosen entry and the current row's item now, then defers the work with
        /// BeginInvoke until the current combo-box event has finished. Only one entry leads to
        /// CreateScheduleForItem; every other entry, including the neutral one, does nothing here.
        /// </summary>
        private void ExecuteSelectedScheduleCatalogAction(System.Windows.Forms.ComboBox cb)
        {
            if (cb != null && dgvScheduleCatalog.CurrentRow != null)
            {
                // With no selected entry the string is null, which matches no entry, so nothing
                // runs.
                string selectedAction = cb.SelectedItem?.ToString();
                var row = dgvScheduleCatalog.CurrentRow;
                // A row without a ScheduleCatalogItem behind it gives null, which the deferred
                // check below skips.
                var item = row.DataBoundItem as DualQrScreen.Common.ScheduleCatalogItem;

                // The values captured above are used inside the deferred call, so a rebind or row
                // change before it runs does not change which item is used.
                BeginInvoke((System.Action)(() =>
                {
                    if (selectedAction == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(5654) && item != null)
                    {
                        CreateScheduleForItem(item);
                    }
                }));
            }
        }
    }
}
