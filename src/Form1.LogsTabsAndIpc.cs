/*
 * Runs the Form1 tabs for the backup (TMS) log and the client activity log, the reordering of tabs
 * by drag and shortcut, the header checkboxes on grids, and a named-pipe listener for statistics
 * messages. The TMS log is pushed in through AppendTmsLog, which can be called from any thread.
 * The client activity log is pulled from the database by PollClientActivity, which only fetches
 * rows newer than _lastActivityId. Both logs keep a capped in-memory buffer, and the text box is
 * rebuilt or appended from that buffer, depending on the search box and the pause checkbox. The
 * pipe listener runs on a thread-pool task and forwards each message to the WebSocket processor,
 * then records it as sent in the database.
 */
using DualQrScreen.Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

using System.Runtime.Versioning;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Diagnostics;
using Microsoft.Win32;
using ZLinq;

namespace DualQrScreen
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Used by ProcessAdminIpcMessage, which sends a packet only when this is non-null and
        /// connected.
        /// </summary>
        WebSocketProcessor _wsProcessor;

        /// <summary>
        /// The highest activity Id read so far. PollClientActivity keeps only rows above it, and
        /// the clear and refresh handlers reset it to 0 so that the next poll reloads every row the
        /// database returns.
        /// </summary>
        private long _lastActivityId = 0;
        
        /// <summary>
        /// TMS통신로그 전용 버퍼 — Backup 프로세스에서 수신한 이벤트만 추가
        /// </summary>
        private readonly List<string> _tmsLogs = new List<string>();
        
        /// <summary>
        /// 클라이언트 Activity 로그 전용 버퍼 — 클라이언트에서 수신한 이벤트만 추가
        /// </summary>
        private readonly List<string> _clientActivityLogs = new List<string>();
        
        /// <summary>
        /// Re-entry guard for UpdateHeaderCheckBoxState. A call made while it is true returns at
        /// once.
        /// </summary>
        private bool _isUpdatingHeaderCheck = false;
        /// <summary>
        /// Log boxes use this color when no search text is set, and _logSearchForeColor while
        /// filtering, so the user can tell the text is filtered.
        /// </summary>
        private System.Drawing.Color _logNormalForeColor = System.Drawing.SystemColors.WindowText;
        private System.Drawing.Color _logSearchForeColor = System.Drawing.Color.Crimson;
        /// <summary>
        /// Holds the token of the running pipe listener. StartAdminIpcListener cancels the old one
        /// before starting a new one, so restarting does not leave two loops running.
        /// </summary>
        private System.Threading.CancellationTokenSource _ipcCancelSource;

        /// <summary>
        /// Can be called from any thread: off the UI thread it re-posts itself with BeginInvoke and
        /// returns. The buffer keeps the newest 100 lines, and the oldest line is dropped first.
        /// While paused, only the buffer grows; the box catches up when the pause is cleared.
        /// </summary>
        private void AppendTmsLog(string message)
        {
            if (txtCentralTmsLog.InvokeRequired) { txtCentralTmsLog.BeginInvoke(new Action(() => AppendTmsLog(message))); return; }
            string ts = DateTime.Now.ToString(@"HH:mm:ss");
            string line = @"[" + ts + @"] " + message;
            _tmsLogs.Add(line);
            while (_tmsLogs.Count > 100) _tmsLogs.RemoveAt(0);
            if (!chkPauseTmsRefresh.Checked)
            {
                // With search text set, only the new line is appended, and only if it contains the
                // text (ignoring case). The text already in the box is kept, so the box stays
                // filtered. Without search text, the whole box is rebuilt from the buffer.
                string q = txtSearchTmsLog != null ? txtSearchTmsLog.Text.Trim() : @"";
                if (!string.IsNullOrEmpty(q))
                {
                    txtCentralTmsLog.ForeColor = _logSearchForeColor;
                    if (line.IndexOf(q, StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        txtCentralTmsLog.AppendText(line + Environment.NewLine);
                        txtCentralTmsLog.SelectionStart = txtCentralTmsLog.TextLength;
                        txtCentralTmsLog.ScrollToCaret();
                    }
                }
                else
                {
                    txtCentralTmsLog.ForeColor = _logNormalForeColor;
                    txtCentralTmsLog.Text = string.Join(Environment.NewLine, _tmsLogs) + Environment.NewLine;
                    txtCentralTmsLog.SelectionStart = txtCentralTmsLog.TextLength;
                    txtCentralTmsLog.ScrollToCaret();
                }
            }
        }

        private void txtSearchTmsLog_TextChanged(object sender, EventArgs e)
        {
            UpdateTmsLogDisplay();
        }

        private void btnClearSearchTmsLog_Click(object sender, EventArgs e)
        {
            txtSearchTmsLog.Text = @"";
        }

        private void chkPauseTmsRefresh_CheckedChanged(object sender, EventArgs e)
        {
            // Refreshes only on un-pausing, so lines buffered during the pause appear at once.
            if (!chkPauseTmsRefresh.Checked) UpdateTmsLogDisplay();
        }

        private void btnClearTmsLog_Click(object sender, EventArgs e)
        {
            // Clears both the buffer and the box, so a later un-pause or search change has nothing
            // old to redraw.
            _tmsLogs.Clear();
            txtCentralTmsLog.Clear();
        }

        /// <summary>
        /// Rebuilds the activity box from the whole buffer, filtered by case-insensitive substring
        /// when search text is set. An empty result gives an empty box instead of a lone newline.
        /// It marshals to the UI thread like AppendTmsLog, then scrolls to the end.
        /// </summary>
        private void UpdateClientActivityLogDisplay()
        {
            if (txtClientActivityLog.InvokeRequired) { txtClientActivityLog.BeginInvoke(new Action(UpdateClientActivityLogDisplay)); return; }
            string query = txtSearchClientActivity != null ? txtSearchClientActivity.Text.Trim() : @"";
            if (!string.IsNullOrEmpty(query))
            {
                txtClientActivityLog.ForeColor = _logSearchForeColor;
                List<string> hits = _clientActivityLogs.AsValueEnumerable().Where(x => x.IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
                txtClientActivityLog.Text = hits.Count > 0 ? string.Join(Environment.NewLine, hits) + Environment.NewLine : "";
            }
            else
            {
                txtClientActivityLog.ForeColor = _logNormalForeColor;
                txtClientActivityLog.Text = _clientActivityLogs.Count > 0 ? string.Join(Environment.NewLine, _clientActivityLogs) + Environment.NewLine : "";
            }
            txtClientActivityLog.SelectionStart = txtClientActivityLog.TextLength;
            txtClientActivityLog.ScrollToCaret();
        }

        /// <summary>
        /// async void, so callers do not wait for it. Any failure, including an unreachable API, is
        /// swallowed and leaves the buffer as it was. It checks that the API is available, fetches
        /// up to 500 rows, and keeps only those with an Id above _lastActivityId.
        /// </summary>
        private async void PollClientActivity()
        {
            try
            {
                bool tmsAvailable = await DbHelper.IsTmsApiAvailable();
                if (!tmsAvailable) return;
                
                List<ClientActivityLog> logs = await DbHelper.GetAllClientActivityLog(500);
                logs = logs?.FindAll(l => l.Id > _lastActivityId);
                if (logs == null || logs.Count == 0) return;
                // The new mark is the Id of the last row in the filtered list, so the next poll
                // only picks up rows with a greater Id.
                _lastActivityId = logs[logs.Count - 1].Id;
                
                foreach (ClientActivityLog log in logs)
                {
                    // Empty fields become empty text. For example, an empty Date with Key1 "A",
                    // Key2 "B" and Value "v" gives "[] A  | B: v", with two spaces because a space
                    // is always added after Key1 and the Key2 part starts with " | ".
                    string line = @"[" + (!string.IsNullOrEmpty(log.Date) ? log.Date : @"") + @"] " + (!string.IsNullOrEmpty(log.Key1) ? log.Key1 : @"") + @" " + (!string.IsNullOrEmpty(log.Key2) ? @" | " + log.Key2 : @"") + (!string.IsNullOrEmpty(log.Value) ? @": " + log.Value : @"");
                    _clientActivityLogs.Add(line);
                }
                while (_clientActivityLogs.Count > 500) _clientActivityLogs.RemoveAt(0);
                
                if (!chkPauseClientRefresh.Checked)
                {
                    string q = txtSearchClientActivity != null ? txtSearchClientActivity.Text.Trim() : @"";
                    // With search active, only the new matching lines are appended to what is
                    // already shown; the line text is rebuilt the same way as above. Without
                    // search, the box is redrawn from the whole buffer.
                    if (!string.IsNullOrEmpty(q))
                    {
                        foreach (ClientActivityLog log in logs)
                        {
                            string line = @"[" + (!string.IsNullOrEmpty(log.Date) ? log.Date : @"") + @"] " + (!string.IsNullOrEmpty(log.Key1) ? log.Key1 : @"") + @" " + (!string.IsNullOrEmpty(log.Key2) ? @" | " + log.Key2 : @"") + (!string.IsNullOrEmpty(log.Value) ? @": " + log.Value : @"");
                            if (line.IndexOf(q, StringComparison.OrdinalIgnoreCase) >= 0)
                            {
                                txtClientActivityLog.ForeColor = _logSearchForeColor;
                                txtClientActivityLog.AppendText(line + Environment.NewLine);
                            }
                        }
                    }
                    else
                    {
                        txtClientActivityLog.ForeColor = _logNormalForeColor;
                        txtClientActivityLog.Text = _clientActivityLogs.Count > 0 ? string.Join(Environment.NewLine, _clientActivityLogs) + Environment.NewLine : "";
                    }
                    txtClientActivityLog.SelectionStart = txtClientActivityLog.TextLength;
                    txtClientActivityLog.ScrollToCaret();
                }
            }
            catch (Exception) { }
        }

        private void txtSearchClientActivity_TextChanged(object sender, EventArgs e)
        {
            UpdateClientActivityLogDisplay();
        }

        private void btnClearSearchClientActivity_Click(object sender, EventArgs e)
        {
            txtSearchClientActivity.Text = @"";
        }

        private void chkPauseClientRefresh_CheckedChanged(object sender, EventArgs e)
        {
            // As with the TMS log, un-pausing redraws everything that arrived while paused.
            if (!chkPauseClientRefresh.Checked) UpdateClientActivityLogDisplay();
        }

        private async void btnClearActivityLog_Click(object sender, EventArgs e)
        {
            try {
                // The DB clear is synchronous, so the local buffer is cleared after it has
                // finished; a failed clear skips the rest.
                DbHelper.ClearClientActivityLog(); 
                // DB 클리어 후 로컬 보관 로그도 확실하게 비우기
                _clientActivityLogs.Clear();
                txtClientActivityLog.Clear();
                // Reset to 0 so that rows written to the database after the clear are all picked
                // up by the next poll.
                _lastActivityId = 0;
            } catch(Exception) {}
        }

        /// <summary>
        /// Drops the local view and the mark, then polls again, so the box is rebuilt from whatever
        /// the database returns, up to 500 rows. F5 on the client tab also comes here.
        /// </summary>
        private void btnRefreshActivity_Click(object sender, EventArgs e)
        {
            _clientActivityLogs.Clear();
            txtClientActivityLog.Clear();
            _lastActivityId = 0;
            PollClientActivity();
        }

        /// <summary>
        /// Finds the tab header under the left click and starts a drag carrying that TabPage.
        /// DoDragDrop does not return until the drag ends.
        /// </summary>
        private void tabControlMain_MouseDown(object sender, MouseEventArgs e)
        {
            // Start dragging if clicked on a tab
            if (e.Button == MouseButtons.Left)
            {
                for (int i = 0; i < tabControlMain.TabPages.Count; i++)
                {
                    if (tabControlMain.GetTabRect(i).Contains(e.Location))
                    {
                        tabControlMain.DoDragDrop(tabControlMain.TabPages[i], DragDropEffects.Move);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Allows a move only when the data is a TabPage and the pointer is over some tab header.
        /// Screen coordinates are converted to client coordinates first, because GetTabRect is in
        /// client space.
        /// </summary>
        private void tabControlMain_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetData(typeof(TabPage)) == null)
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            Point pt = tabControlMain.PointToClient(new Point(e.X, e.Y));
            for (int i = 0; i < tabControlMain.TabPages.Count; i++)
            {
                if (tabControlMain.GetTabRect(i).Contains(pt))
                {
                    e.Effect = DragDropEffects.Move;
                    return;
                }
            }
            e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// The drop index is taken before the dragged tab is removed, so the result depends on
        /// direction. With A B C D, dropping A on C gives B C A D, while dropping D on B gives A D
        /// B C. Dropping a tab on itself changes nothing and saves nothing.
        /// </summary>
        private void tabControlMain_DragDrop(object sender, DragEventArgs e)
        {
            TabPage draggedTab = (TabPage)e.Data.GetData(typeof(TabPage));
            if (draggedTab == null) return;

            Point pt = tabControlMain.PointToClient(new Point(e.X, e.Y));
            for (int i = 0; i < tabControlMain.TabPages.Count; i++)
            {
                if (tabControlMain.GetTabRect(i).Contains(pt))
                {
                    if (tabControlMain.TabPages[i] != draggedTab)
                    {
                        tabControlMain.TabPages.Remove(draggedTab);
                        tabControlMain.TabPages.Insert(i, draggedTab);
                        tabControlMain.SelectedTab = draggedTab;
                        
                        SaveTabOrder();    // 드래그 순서 저장
                        UpdateTabShortcutTitles();
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Saves the current order as tab Names joined by commas, which RestoreTabOrder reads back.
        /// Errors are swallowed, so a failed save leaves the old order stored.
        /// </summary>
        private void SaveTabOrder()
        {
            try
            {
                List<string> order = new List<string>();
                foreach (TabPage tp in tabControlMain.TabPages)
                {
                    order.Add(tp.Name);
                }
                DbHelper.SaveSetting(@"TabOrder", string.Join(@",", order), null);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Rebuilds the tab collection in the saved order. Saved names with no matching tab are
        /// skipped. Each tab is removed from the map once it is placed, so a repeated name cannot
        /// add it twice. Tabs not in the saved string are added after the saved ones, so a new tab
        /// is never lost.
        /// </summary>
        private void RestoreTabOrder()
        {
            try
            {
                string saved = DbHelper.GetSetting(@"TabOrder", @"", null);
                if (string.IsNullOrEmpty(saved)) return;

                string[] names = saved.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                Dictionary<string, TabPage> map = new Dictionary<string, TabPage>();
                foreach (TabPage tp in tabControlMain.TabPages)
                {
                    map[tp.Name] = tp;
                }

                tabControlMain.TabPages.Clear();
                foreach (string name in names)
                {
                    if (map.ContainsKey(name))
                    {
                        tabControlMain.TabPages.Add(map[name]);
                        map.Remove(name);
                    }
                }
                // Add any remaining tabs that were not in the saved order
                foreach (KeyValuePair<string, TabPage> remaining in map)
                {
                    tabControlMain.TabPages.Add(remaining.Value);
                }

                UpdateTabShortcutTitles();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Intercepts keys before the focused control sees them. Returning true consumes the key,
        /// so these shortcuts work even inside text boxes. Ctrl+Enter and Ctrl+F act only on the
        /// simulator tab and fall through to the base class elsewhere.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // 1~8번 탭 단축키 (Ctrl + 숫자, Ctrl + NumPad 숫자)
            if (keyData == (Keys.D1 | Keys.Control) || keyData == (Keys.NumPad1 | Keys.Control)) { SwitchToTabIndex(0); return true; }
            if (keyData == (Keys.D2 | Keys.Control) || keyData == (Keys.NumPad2 | Keys.Control)) { SwitchToTabIndex(1); return true; }
            if (keyData == (Keys.D3 | Keys.Control) || keyData == (Keys.NumPad3 | Keys.Control)) { SwitchToTabIndex(2); return true; }
            if (keyData == (Keys.D4 | Keys.Control) || keyData == (Keys.NumPad4 | Keys.Control)) { SwitchToTabIndex(3); return true; }
            if (keyData == (Keys.D5 | Keys.Control) || keyData == (Keys.NumPad5 | Keys.Control)) { SwitchToTabIndex(4); return true; }
            if (keyData == (Keys.D6 | Keys.Control) || keyData == (Keys.NumPad6 | Keys.Control)) { SwitchToTabIndex(5); return true; }
            if (keyData == (Keys.D7 | Keys.Control) || keyData == (Keys.NumPad7 | Keys.Control)) { SwitchToTabIndex(6); return true; }
            if (keyData == (Keys.D8 | Keys.Control) || keyData == (Keys.NumPad8 | Keys.Control)) { SwitchToTabIndex(7); return true; }
            
            // 기능 단축키
            if (keyData == (Keys.S | Keys.Control))
            {
                btnSaveSettings_Click(btnSaveSettings, EventArgs.Empty);
                return true;
            }
            if (keyData == (Keys.L | Keys.Control))
            {
                btnToggleClient_Click(btnToggleClient, EventArgs.Empty);
                return true;
            }
            if (keyData == Keys.F5)
            {
                RefreshActiveTab();
                return true;
            }
            if (keyData == (Keys.Enter | Keys.Control) || keyData == (Keys.Return | Keys.Control))
            {
                if (tabControlMain.SelectedTab == tabSimulator)
                {
                    btnSendApiRequest_Click(btnSendApiRequest, EventArgs.Empty);
                    return true;
                }
            }
            if (keyData == (Keys.F | Keys.Control))
            {
                if (tabControlMain.SelectedTab == tabSimulator)
                {
                    btnFormatJson_Click(btnFormatJson, EventArgs.Empty);
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Indexes past the tab count are ignored. For example, Ctrl+8 does nothing when there are
        /// only 7 tabs.
        /// </summary>
        private void SwitchToTabIndex(int index)
        {
            if (index >= 0 && index < tabControlMain.TabPages.Count)
                tabControlMain.SelectedIndex = index;
        }

        /// <summary>
        /// Tabs not listed here, such as the simulator, do nothing on F5.
        /// </summary>
        private void RefreshActiveTab()
        {
            if (tabControlMain.SelectedTab == tabCatalog) LoadCatalogData();
            else if (tabControlMain.SelectedTab == tabScheduleCatalog) LoadScheduleCatalogData();
            else if (tabControlMain.SelectedTab == tabHtmlZip) LoadHtmlZipData();
            else if (tabControlMain.SelectedTab == tabClientActivity) btnRefreshActivity_Click(btnRefreshActivity, EventArgs.Empty);
            else if (tabControlMain.SelectedTab == tabStatistics) LoadStatisticsData();
            else if (tabControlMain.SelectedTab == tabSettings) LoadSettingsIntoUi();
            else if (tabControlMain.SelectedTab == tabCentralTMS) btnFetchCred_Click(btnFetchCred, EventArgs.Empty);
        }

        #region DataGridView Header Overlay CheckBox
        /// <summary>
        /// The column name is kept in Tag, and the same CheckedChanged handler is attached to every
        /// header box, so one handler can serve several grids. The box starts hidden, and
        /// PositionHeaderCheckBox shows it once the column header has a visible area.
        /// </summary>
        private void InitHeaderCheckBox(System.Windows.Forms.DataGridView dgv, System.Windows.Forms.CheckBox chk, string checkColName)
        {
            chk.Size = new Size(15, 15);
            chk.BackColor = Color.FromArgb(245, 247, 250);
            chk.Cursor = Cursors.Hand;
            chk.TabStop = false;
            chk.Visible = false;
            chk.Tag = checkColName;
            chk.CheckedChanged += HeaderCheckBox_CheckedChanged;
            dgv.Controls.Add(chk);
        }

        /// <summary>
        /// The box is checked only if every row's cell converts to true; a null cell value converts
        /// to false. On an empty grid it returns without changing the box. The flag stays set while
        /// Checked is assigned, so calls triggered by that assignment return at once. The finally
        /// block clears it even if conversion throws.
        /// </summary>
        private void UpdateHeaderCheckBoxState(System.Windows.Forms.DataGridView dgv, System.Windows.Forms.CheckBox chk, string checkColName)
        {
            if (_isUpdatingHeaderCheck || dgv.Rows.Count == 0) return;
            _isUpdatingHeaderCheck = true;
            try
            {
                bool allChecked = true;
                foreach (DataGridViewRow row in dgv.Rows)
                {
                    if (row.Cells[checkColName] == null || !Convert.ToBoolean(row.Cells[checkColName].Value))
                    {
                        allChecked = false;
                        break;
                    }
                }
                chk.Checked = allChecked;
            }
            finally
            {
                _isUpdatingHeaderCheck = false;
            }
        }

        /// <summary>
        /// Row index -1 asks for the header cell, and true clips it to the visible part. A column
        /// scrolled out of view has zero width, so the box is hidden. For example, a header at X
        /// 100 with width 40 and height 24 and a 15x15 box gives X 100 + (40 - 15) / 2 = 112
        /// (integer division) and Y at header Y + 4.
        /// </summary>
        private void PositionHeaderCheckBox(System.Windows.Forms.DataGridView dgv, System.Windows.Forms.CheckBox chk, string checkColName)
        {
            try
            {
                if (dgv.Columns[checkColName] == null || !dgv.Columns[checkColName].Visible)
                {
                    chk.Visible = false;
                    return;
                }
                int colIndex = dgv.Columns[checkColName].Index;
                Rectangle rect = dgv.GetCellDisplayRectangle(colIndex, -1, true);
                if (rect.Width > 0 && rect.Height > 0)
                {
                    chk.Location = new Point(rect.X + (rect.Width - chk.Width) / 2, rect.Y + (rect.Height - chk.Height) / 2);
                    chk.Visible = true;
                    chk.BringToFront();
                }
                else
                {
                    chk.Visible = false;
                }
            }
            catch { }
        }

        #endregion

        /// <summary>
        /// Adds the 1-based position that matches the Ctrl+number shortcut, for example "Catalog
        /// [2]". It runs after every reorder, so titles always match positions.
        /// </summary>
        private void UpdateTabShortcutTitles()
        {
            try
            {
                for (int i = 0; i < tabControlMain.TabPages.Count; i++)
                {
                    TabPage tab = tabControlMain.TabPages[i];
                    string baseTitle = GetBaseTabTitle(tab);
                    tab.Text = string.Format(@"{0} [{1}]", baseTitle, i + 1);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Known tabs get fixed titles. For any other tab, the current " [n]" suffix is cut off, so
        /// renumbering does not stack suffixes. Text that starts with " [" (index 0) is kept whole.
        /// </summary>
        private string GetBaseTabTitle(TabPage tab)
        {
            if (tab == tabCentralTMS) return @"Backup";
            if (tab == tabCatalog) return @"Catalog";
            if (tab == tabScheduleCatalog) return @"ScheduleCatalog";
            if (tab == tabHtmlZip) return @"HtmlZip";
            if (tab == tabSimulator) return @"Simulator";
            if (tab == tabClientActivity) return @"Client";
            if (tab == tabStatistics) return @"Statistics";
            if (tab == tabSettings) return @"Settings";
            
            int idx = tab.Text.IndexOf(@" [");
            if (idx > 0) return tab.Text.Substring(0, idx);
            return tab.Text;
        }

        /// <summary>
        /// Each loop pass opens a new pipe server instance (up to 10 at once, byte mode, async),
        /// waits for a client and reads until the client closes its end, then handles the text. Any
        /// error, including cancellation while waiting, is followed by a 500 ms pause. The loop
        /// ends once the token is cancelled.
        /// </summary>
        private void StartAdminIpcListener()
        {
            try
            {
                _ipcCancelSource?.Cancel();
                _ipcCancelSource = new System.Threading.CancellationTokenSource();
                var token = _ipcCancelSource.Token;

                System.Threading.Tasks.Task.Run(async () =>
                {
                    while (!token.IsCancellationRequested)
                    {
                        try
                        {
                            using (var pipe = new System.IO.Pipes.NamedPipeServerStream(@"DualQrScreenAdminIpc", System.IO.Pipes.PipeDirection.InOut, 10, System.IO.Pipes.PipeTransmissionMode.Byte, System.IO.Pipes.PipeOptions.Asynchronous))
                            {
                                await pipe.WaitForConnectionAsync(token);
                                
                                using (var reader = new System.IO.StreamReader(pipe, System.Text.Encoding.UTF8, false, 1024, true))
                                using (var writer = new System.IO.StreamWriter(pipe, System.Text.Encoding.UTF8, 1024, true))
                                {
                                    string json = await reader.ReadToEndAsync();
                                    if (!string.IsNullOrWhiteSpace(json))
                                    {
                                        ProcessAdminIpcMessage(json);
                                    }
                                }
                            }
                        }
                        catch (Exception) { await System.Threading.Tasks.Task.Delay(500); }
                    }
                }, token);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Runs on the listener's thread-pool thread. A missing Date, CatalogId or ScheduleId
        /// counts as 0. The send is tried only when the processor exists and is connected. The row
        /// is marked as sent only when the send succeeded and the date is positive. The statistics
        /// tab is reloaded on the UI thread through BeginInvoke only when that tab is the one
        /// shown.
        /// </summary>
        private void ProcessAdminIpcMessage(string json)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(json)) return;
                
                var stat = Newtonsoft.Json.JsonConvert.DeserializeObject<DualQrScreen.Common.StatisticsModel>(json);
                long date = stat?.Statistics?.Date ?? 0;
                long catalogId = stat?.Statistics?.CatalogId ?? 0;
                long scheduleId = stat?.Statistics?.ScheduleId ?? 0;
                
                // TMS 서버로 즉시 (Backup), 전송 성공 시 해당 데이터의 전송완료 시각을 DB에 기록합니다.
                bool sent = (_wsProcessor != null && _wsProcessor.IsConnected && _wsProcessor.SendPacket(json, @"Statistics"));
                if (sent && date > 0)
                {
                    DbHelper.MarkStatisticsAsSent(date, catalogId, scheduleId);
                }

                // 클라이언트 로컬 [통계] 탭 새로고침 큐잉
                if (tabControlMain != null && !tabControlMain.IsDisposed && tabControlMain.SelectedTab == tabStatistics)
                {
                    this.BeginInvoke(new Action(() => LoadStatisticsData()));
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Awaits the push of unsent statistics and then runs the retention cleanup. The cleanup is
        /// skipped if the push throws. Every exception is swallowed, so awaiting callers never see
        /// a failure.
        /// </summary>
        public async Task FlushUnsentStatisticsToTmsAsync()
        {
            try
            {
                await DbHelper.PushUnsentStatisticsToTmsAsync();
                
                DbHelper.RunPersonalInfoRetentionCleanup();
            }
            catch (Exception) { }
        }
    }
}
