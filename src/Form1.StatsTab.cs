/*
 * Fills the statistics tab of the main form. It reads session records through DbHelper, filtered
 * by the date pickers and search box, sorts them in memory, binds them to the grid and writes
 * totals into the summary label. The sort column and direction are kept in _statsSortProp and
 * _statsSortOrder, which the header-click handler changes before reloading. Every filter, reset,
 * refresh, search and cleanup handler ends by calling LoadStatisticsData, so the grid and summary
 * always reflect the latest query. The form's Dispose override is also here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using DualQrScreen.Common;

namespace DualQrScreen
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// 載入統計數據並且顯示在表格與摘要上
        /// </summary>
        private void LoadStatisticsData()
        {
            try
            {
                // Returns quietly when the grid is missing or already disposed, so a reload
                // triggered while the form closes does nothing.
                if (dgvStatistics == null || dgvStatistics.IsDisposed) return;

                // Taking .Date drops the time of day, so both bounds are calendar days; a missing
                // picker passes null for that bound.
                DateTime? filterStart = dtpStatsFrom != null ? (DateTime?)dtpStatsFrom.Value.Date : null;
                DateTime? filterEnd = dtpStatsTo != null ? (DateTime?)dtpStatsTo.Value.Date : null;
                // A missing search box yields an empty keyword rather than null.
                string searchKeyword = txtStatsSearch?.Text.Trim() ?? "";

                // 從資料庫查詢納入時間區間與關鍵字過濾的歷史統計資料
                var data = DbHelper.GetStatisticsFiltered(filterStart, filterEnd, searchKeyword);
                // Treating a null result as an empty list lets the grid and summary still render,
                // showing zero sessions and zero totals.
                if (data == null) data = new List<StatisticsDataModel>();

                // 記憶體排序
                if (!string.IsNullOrEmpty(_statsSortProp))
                {
                    // With no sort property set, records keep the order the query returned; an
                    // unknown property name falls back to Id order.
                    switch (_statsSortProp)
                    {
                        case nameof(StatisticsDataModel.Id):
                            data = _statsSortOrder == SortOrder.Ascending ? data.OrderBy(x => x.Id).ToList() : data.OrderByDescending(x => x.Id).ToList();
                            break;
                        case nameof(StatisticsDataModel.SessionName):
                        case nameof(StatisticsDataModel.TargetUrl):
                        case nameof(StatisticsDataModel.StartTime):
                        case nameof(StatisticsDataModel.EndTime):
                        case nameof(StatisticsDataModel.AlarmDesc):
                            // The value is read by reflection and boxed, so ordering uses the
                            // default comparer of the boxed type; if the property does not exist
                            // the key is null for every row.
                            data = _statsSortOrder == SortOrder.Ascending ? data.OrderBy(x => x.GetType().GetProperty(_statsSortProp)?.GetValue(x, null)).ToList() : data.OrderByDescending(x => x.GetType().GetProperty(_statsSortProp)?.GetValue(x, null)).ToList();
                            break;
                        case nameof(StatisticsDataModel.DurationSeconds):
                        case nameof(StatisticsDataModel.TotalFramesRead):
                        case nameof(StatisticsDataModel.AlarmTriggers):
                        case nameof(StatisticsDataModel.ScanCount):
                        case nameof(StatisticsDataModel.UploadCount):
                            data = _statsSortOrder == SortOrder.Ascending ? data.OrderBy(x => x.GetType().GetProperty(_statsSortProp)?.GetValue(x, null)).ToList() : data.OrderByDescending(x => x.GetType().GetProperty(_statsSortProp)?.GetValue(x, null)).ToList();
                            break;
                        case nameof(StatisticsDataModel.AlarmDurationSeconds):
                            data = _statsSortOrder == SortOrder.Ascending ? data.OrderBy(x => x.GetType().GetProperty(_statsSortProp)?.GetValue(x, null)).ToList() : data.OrderByDescending(x => x.GetType().GetProperty(_statsSortProp)?.GetValue(x, null)).ToList();
                            break;
                        default:
                            data = _statsSortOrder == SortOrder.Ascending ? data.OrderBy(x => x.Id).ToList() : data.OrderByDescending(x => x.Id).ToList();
                            break;
                    }
                }

                // 配置表格格線與樣式 (首次載入時只初始化欄位結構)
                if (dgvStatistics.Columns.Count == 0)
                {
                    // Columns are built only on the first load; later reloads reuse them, so only
                    // the data source and glyphs change.
                    dgvStatistics.AutoGenerateColumns = false;
                    dgvStatistics.Columns.Clear();

                    // Each column binds by DataPropertyName; with AutoGenerateColumns off, the
                    // extra fields of the bound rows get no column of their own.
                    var col0 = new DataGridViewTextBoxColumn { Name = "colId", HeaderText = "ID", DataPropertyName = nameof(StatisticsDataModel.Id), Width = 100, AutoSizeMode = DataGridViewAutoSizeColumnMode.None };
                    var col1 = new DataGridViewTextBoxColumn { Name = "colSessionName", HeaderText = "作業場次名稱", DataPropertyName = nameof(StatisticsDataModel.SessionName), Width = 150, AutoSizeMode = DataGridViewAutoSizeColumnMode.None };
                    var col2 = new DataGridViewTextBoxColumn { Name = "colTargetUrl", HeaderText = "平台播報網址", DataPropertyName = nameof(StatisticsDataModel.TargetUrl), Width = 180, AutoSizeMode = DataGridViewAutoSizeColumnMode.None };
                    var col3 = new DataGridViewTextBoxColumn { Name = "colStartTime", HeaderText = "開始時間", DataPropertyName = nameof(StatisticsDataModel.StartTime), Width = 140, AutoSizeMode = DataGridViewAutoSizeColumnMode.None, DefaultCellStyle = new DataGridViewCellStyle { Alignment = DataGridViewContentAlignment.MiddleRight } };
                    var col4 = new DataGridViewTextBoxColumn { Name = "colEndTime", HeaderText = "結束時間", DataPropertyName = nameof(StatisticsDataModel.EndTime), Width = 110, AutoSizeMode = DataGridViewAutoSizeColumnMode.None, DefaultCellStyle = new DataGridViewCellStyle { Alignment = DataGridViewContentAlignment.MiddleRight } };
                    var col5 = new DataGridViewTextBoxColumn { Name = "colDuration", HeaderText = "執行歷時", DataPropertyName = nameof(StatisticsDataModel.DurationSeconds), Width = 120, AutoSizeMode = DataGridViewAutoSizeColumnMode.None, DefaultCellStyle = new DataGridViewCellStyle { Alignment = DataGridViewContentAlignment.MiddleRight } };
                    var col6 = new DataGridViewTextBoxColumn { Name = "colTotalFrames", HeaderText = "偵測幀數", DataPropertyName = nameof(StatisticsDataModel.TotalFramesRead), Width = 105, AutoSizeMode = DataGridViewAutoSizeColumnMode.None };
                    // The description column fills the remaining width, while the others keep
                    // fixed pixel widths.
                    var col7 = new DataGridViewTextBoxColumn { Name = "colAlarmDesc", HeaderText = "診斷/告警描述", DataPropertyName = nameof(StatisticsDataModel.AlarmDesc), AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill };

                    dgvStatistics.Columns.AddRange(new DataGridViewColumn[] { col0, col1, col2, col3, col4, col5, col6, col7 });
                    dgvStatistics.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(245, 247, 250);
                    dgvStatistics.ColumnHeadersDefaultCellStyle.Font = new Font("Microsoft JhengHei", 9.5f, FontStyle.Bold);
                }

                // 更新列頭部排序圖示 (Glyph)
                foreach (DataGridViewColumn col in dgvStatistics.Columns)
                {
                    // Only the column whose bound property equals the current sort property shows
                    // the arrow; when no sort is set, every column shows none.
                    if (col.DataPropertyName == _statsSortProp)
                    {
                        col.HeaderCell.SortGlyphDirection = _statsSortOrder;
                    }
                    else
                    {
                        col.HeaderCell.SortGlyphDirection = SortOrder.None;
                    }
                }

                // 轉換為匿名物件清單推送至 DataGridView DataSource 渲染
                var formattedData = data.Select(d => new
                {
                    d.Id,
                    d.SessionName,
                    d.TargetUrl,
                    d.StartTime,
                    d.EndTime,
                    d.Duration,
                    d.DurationSeconds,
                    d.TotalFramesRead,
                    d.AlarmTriggers,
                    d.AlarmDuration,
                    d.AlarmDesc,
                    d.ScanCount,
                    d.UploadCount
                }).ToList();
                // Assigning a fresh list each time replaces the previous binding completely rather
                // than merging rows.
                dgvStatistics.DataSource = formattedData;

                // 匯總
                long sumDur = data.Sum(d => d.DurationSeconds);
                // Totals are computed from the filtered list, so they describe only the sessions
                // currently shown.
                long sumFrames = data.Sum(d => d.TotalFramesRead);
                long sumTriggers = data.Sum(d => d.AlarmTriggers);
                int crashCount = data.Count(d => d.HasCrashed);

                // A session counts toward the crash message when its HasCrashed flag is set.
                string crashMsg = crashCount > 0 ? $"⚠️ 發現 {crashCount} 場非正常或當機退出場次" : "✅ 全部場次穩定 (無異常當機)";
                TimeSpan ts = TimeSpan.FromSeconds(sumDur);
                // Hours come from TotalHours so they can exceed 24; for example 3725 seconds gives
                // "1:02:05" and 90000 seconds gives "25:00:00".
                string formattedSumDur = $"{(int)ts.TotalHours}:{ts.Minutes:D2}:{ts.Seconds:D2} (共 {sumDur} 秒)";

                if (lblStatsSummary != null)
                {
                    lblStatsSummary.Text = $"📊 共 {data.Count} 場次紀錄 | {crashMsg} | ⏱ 累計工作時間：{formattedSumDur} | 🔍 累計偵測幀數：{sumFrames} | 🚨 累計告警觸發：{sumTriggers} 次";
                }
            }
            catch (Exception)
            {
                // 忽略
            }
        }

        /// <summary>
        /// Handles a header click by updating the shared sort state and reloading through
        /// LoadStatisticsData.
        /// </summary>
        private void dgvStatistics_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                // A click on the row-header corner reports a negative index, so it is ignored.
                if (e.ColumnIndex < 0 || e.ColumnIndex >= dgvStatistics.Columns.Count) return;

                string propName = dgvStatistics.Columns[e.ColumnIndex].DataPropertyName;
                // Columns without a bound property cannot be sorted, so the click does nothing.
                if (string.IsNullOrEmpty(propName)) return;

                SortOrder newOrder = SortOrder.Ascending;
                // A second click on a column already sorted ascending switches it to descending. A
                // third click finds it descending and returns it to ascending, and a click on any
                // other column starts at ascending.
                if (_statsSortProp == propName && _statsSortOrder == SortOrder.Ascending)
                {
                    newOrder = SortOrder.Descending;
                }

                _statsSortProp = propName;
                _statsSortOrder = newOrder;

                LoadStatisticsData();
            }
            catch (Exception)
            {
                // 忽略錯誤
            }
        }

        private void btnStatsFilter_Click(object sender, EventArgs e)
        {
            LoadStatisticsData();
        }

        private void btnStatsReset_Click(object sender, EventArgs e)
        {
            // Resetting restores a window from seven days before today through today.
            if (dtpStatsFrom != null) dtpStatsFrom.Value = DateTime.Today.AddDays(-7);
            if (dtpStatsTo != null) dtpStatsTo.Value = DateTime.Today;
            // Setting the text also raises TextChanged, which triggers its own reload before the
            // explicit one below.
            if (txtStatsSearch != null) txtStatsSearch.Text = "";
            LoadStatisticsData();
        }

        private void btnStatsRefresh_Click(object sender, EventArgs e)
        {
            LoadStatisticsData();
        }

        private void btnClearStatsSearch_Click(object sender, EventArgs e)
        {
            if (txtStatsSearch != null) txtStatsSearch.Text = "";
            LoadStatisticsData();
        }

        private void txtStatsSearch_TextChanged(object sender, EventArgs e)
        {
            // The grid reloads on every keystroke, so each change of the text runs a new database
            // query.
            LoadStatisticsData();
        }

        private void txtStatsSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Marking the key handled and suppressing it keeps Enter from reaching the text
                // box, so no beep or newline occurs.
                e.Handled = true;
                e.SuppressKeyPress = true;
                LoadStatisticsData();
            }
        }

        private void btnDeleteOldStats_Click(object sender, EventArgs e)
        {
            try
            {
                // The decimal spinner value is truncated to whole days, and seven days is used
                // when the spinner is absent.
                int retentionDays = (int)(numRetentionDays != null ? numRetentionDays.Value : 7);
                // Button2 makes "No" the default, so pressing Enter does not confirm the
                // irreversible delete.
                if (MessageBox.Show($"您即將刪除資料庫中距今超過 {retentionDays} 天之前的所有場次統計紀錄，該操作無法復原。確定要繼續執行舊紀錄清理嗎？",
                    "確認清理舊統計", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    // The count shown to the user is whatever DbHelper reports as deleted.
                    int deleted = DbHelper.DeleteStatisticsOlderThanDays(retentionDays);
                    MessageBox.Show($"清理完成！共成功自資料庫永久清除 {deleted} 筆過期的場次統計報表紀錄。",
                        "清理成功", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // Reloading afterwards removes the deleted sessions from the grid and totals.
                    LoadStatisticsData();
                }
            }
            catch (Exception ex)
            {
                // Any failure during confirmation, deletion or reload is reported in an error box
                // instead of propagating.
                MessageBox.Show("清理舊統計報表時發生錯誤: " + ex.Message, "錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer container only on an explicit dispose, then lets the base form
            // dispose its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
