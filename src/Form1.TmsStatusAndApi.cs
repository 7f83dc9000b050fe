/*
 * Connects the form to a client process on localhost, using the port that DbHelper.GetHttpPort
 * returns. Polling uses _lastActivityId as a cursor to fetch only newer activity records. It keeps
 * them in _clientActivityLogs, capped at 100 lines, and draws them into the log box, filtered or
 * in full. Clearing resets that cursor and buffer and asks the client to clear its own list.
 * Settings load picks whether to connect the WebSocket before or after fetching credentials, and
 * the request sender posts hand-written JSON and shows the formatted reply. The notify, poll, load
 * and clear methods swallow exceptions silently, while the request sender reports them in the UI.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Windows.Forms;

namespace DualQrScreen
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Tells the client about a status change by posting to
        /// /api/client/{endpoint}?status={status} with no body. Nothing is sent when the process is
        /// not running. The response is not inspected, and any failure is ignored, so callers never
        /// see an error.
        /// </summary>
        private async System.Threading.Tasks.Task NotifyClientAsync(string endpoint, string status)
        {
            try
            {
                if (!IsClientRunning())
                {
                    return;
                }

                int port = DualQrScreen.Common.DbHelper.GetHttpPort();
                // endpoint and status go into the URL as given, with no escaping.
                string url = string.Format("http://localhost:{0}/api/client/{1}?status={2}", port, endpoint, status);
                await _httpClient.PostAsync(url, null);
            }
            catch
            {
            }
        }

        // --- ASYNC HTTP BACKGROUND POLLING ---
        private async void PollTmsStatusAsync()
        {
            try
            {
                bool binRunning = IsClientRunning();
                if (binRunning)
                {
                    lblLiveClientStatus.Text = "Process Status: ● RUNNING";
                    lblLiveClientStatus.ForeColor = System.Drawing.Color.DarkGreen;
                }
                else
                {
                    // Resetting the cursor means the first poll after the client comes back asks
                    // for sinceId=0, which is the whole activity history.
                    _lastActivityId = 0;
                    lblLiveClientStatus.Text = "Process Status: ● NOT RUNNING";
                    lblLiveClientStatus.ForeColor = System.Drawing.Color.DarkRed;
                    return;
                }

                int port = DualQrScreen.Common.DbHelper.GetHttpPort();
                // sinceId asks the client for records after the last id already shown, so each
                // poll moves only the delta.
                string url = $"http://localhost:{port}/api/client/activity?sinceId={_lastActivityId}";

                HttpResponseMessage response = await _httpClient.GetAsync(url);
                if (response.IsSuccessStatusCode)
                {
                    string jsonContent = await response.Content.ReadAsStringAsync();
                    // A null result, such as from an empty body, skips all updates below.
                    var res = Newtonsoft.Json.JsonConvert.DeserializeObject<DualQrScreen.Common.ClientActivityResponse>(jsonContent);
                    
                    if (res != null)
                    {
                        // Empty fields leave the previous label text in place rather than blanking
                        // it.
                        if (!string.IsNullOrEmpty(res.CurrentState))
                        {
                            lblLiveMode.Text = "Client State: " + res.CurrentState;
                        }
                        if (!string.IsNullOrEmpty(res.Details))
                        {
                            lblLiveDetails.Text = "State Details: " + res.Details;
                        }
                        if (!string.IsNullOrEmpty(res.Timestamp))
                        {
                            lblLiveUpdated.Text = "Last Update: " + res.Timestamp;
                        }

                        if (res.Activities != null && res.Activities.Count > 0)
                        {
                            // Check if server was restarted (activity IDs dropped below our last seen ID)
                            if (res.Activities[0].Id < _lastActivityId)
                            {
                                // Example: the cursor is 42 and the first returned id is 1, so the
                                // cursor drops to 0 and the buffer empties, letting ids from 1
                                // upward be added again.
                                _lastActivityId = 0;
                                _clientActivityLogs.Clear();
                            }

                            var newLines = new List<string>();
                            foreach (var item in res.Activities)
                            {
                                // Only ids above the cursor are kept, and the cursor moves to each
                                // one taken. Example: cursor 10 and ids 9, 10, 11, 12 add only 11
                                // and 12, leaving the cursor at 12.
                                if (item.Id > _lastActivityId)
                                {
                                    _lastActivityId = item.Id;
                                    string logLine = $"[{item.Timestamp}] [{item.ActivityType}] {item.Details}";
                                    _clientActivityLogs.Add(logLine);
                                    newLines.Add(logLine);
                                }
                            }

                            // Append new activity records into the log field
                            if (newLines.Count > 0)
                            {
                                // Cap client activity rec buffer to latest 100 lines
                                while (_clientActivityLogs.Count > 100)
                                {
                                    // Drops the oldest lines first. Example: 98 buffered plus 5
                                    // new gives 103, so three are removed from the front.
                                    _clientActivityLogs.RemoveAt(0);
                                }

                                // When paused, the buffer and cursor still advance, but the text
                                // box is left unchanged until a later poll brings new lines.
                                if (!chkPauseClientRefresh.Checked)
                                {
                                    // The null check lets this run before the search box exists;
                                    // an empty or whitespace query selects the unfiltered view.
                                    string query = txtSearchClientActivity != null ? txtSearchClientActivity.Text.Trim() : "";
                                    if (!string.IsNullOrEmpty(query))
                                    {
                                        // TextBox is filtered; append only the new matching items
                                        txtClientActivityLog.ForeColor = _logSearchForeColor;
                                        foreach (string line in newLines)
                                        {
                                            // Case-insensitive substring match on the whole
                                            // formatted line, so the timestamp, type and details
                                            // are all searchable.
                                            if (line.IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0)
                                            {
                                                // Filtered mode only appends to the box. Lines
                                                // already shown are not rebuilt, even after the cap
                                                // trims them from the buffer.
                                                txtClientActivityLog.AppendText(line + Environment.NewLine);
                                            }
                                        }
                                        // Moving the caret to the end and scrolling keeps the
                                        // newest line in view.
                                        txtClientActivityLog.SelectionStart = txtClientActivityLog.TextLength;
                                        txtClientActivityLog.ScrollToCaret();
                                    }
                                    else
                                    {
                                        // Normal display with newest focus view
                                        txtClientActivityLog.ForeColor = _logNormalForeColor;
                                        // Unfiltered mode rewrites the whole box from the capped
                                        // buffer on every poll that brings new lines.
                                        txtClientActivityLog.Text = string.Join(Environment.NewLine, _clientActivityLogs) + Environment.NewLine;
                                        txtClientActivityLog.SelectionStart = txtClientActivityLog.TextLength;
                                        txtClientActivityLog.ScrollToCaret();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Polling errors are ignored silently
            }
        }

        private async System.Threading.Tasks.Task FormLoadTmsSettingsAsync()
        {
            try
            {
                // Restore auto connect checkbox state from SQLite
                string val = DualQrScreen.Common.DbHelper.GetSetting("tms", "auto_websocket_connect");
                // Only the exact string "true" enables auto-connect; null or any other value
                // leaves it off.
                bool enabled = val == "true";
                chkAutoConnect.Checked = enabled;

                if (!enabled)
                {
                    // Disabled: Just fetch latest credential values from web service to keep local TextBoxes synchronized
                    await FetchCredentialsAsync(false, true);
                    return;
                }

                // Enabled: Auto connect initialized flow!
                AppendTmsLog("Form loads: Credential auto-connect is ACTIVE. Initializing pipeline...");
                
                // Check if we already have values loaded from SQLite
                if (!string.IsNullOrWhiteSpace(txtMerchantId.Text) && !string.IsNullOrWhiteSpace(txtKey.Text))
                {
                    // SQLite has cached keys! Connect socket IMMEDIATELY without waiting for the credential fetch.
                    AppendTmsLog("Cached credentials found in SQLite. Establishing WebSocket tunnel instantly...");
                    // Connects using the values already in the text boxes, so the socket does not
                    // wait on the web service.
                    StartWebSocketConnection();
                    
                    // Refresh credentials from web service in background
                    FetchCredentialsAsync(false, true);
                }
                else
                {
                    // No cached keys available in SQLite, fetch from service before connecting socket
                    AppendTmsLog("SQLite cache empty. Fetching credentials from web service before connecting WebSocket...");
                    bool fetchSuccess = await FetchCredentialsAsync(false, true);
                    // The checkbox is read again after the await, so unticking it during the fetch
                    // stops the connection from starting.
                    if (fetchSuccess && chkAutoConnect.Checked)
                    {
                        StartWebSocketConnection();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Local state is reset first, so the UI clears even if the client is down. Setting the
        /// cursor to 0 makes the next poll fetch from the start of whatever the client still holds.
        /// </summary>
        private async void ClearClientActivity()
        {
            _clientActivityLogs.Clear();
            txtClientActivityLog.Clear();
            _lastActivityId = 0;
            lblLiveMode.Text = "Client State: -";
            lblLiveDetails.Text = "State Details: -";
            // The update label shows the local clear time rather than a time sent by the client.
            lblLiveUpdated.Text = "Last Update: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

            try
            {
                if (!IsClientRunning())
                {
                    return;
                }

                int port = DualQrScreen.Common.DbHelper.GetHttpPort();
                // The client is asked to clear its own list as well; otherwise the next poll from
                // sinceId=0 would bring the old records back.
                await _httpClient.PostAsync(string.Format("http://localhost:{0}/api/client/activity/clear", port), null);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Fire-and-forget wrapper for UI handlers; the success result of the fetch is discarded.
        /// </summary>
        private async void RefreshCredentials()
        {
            await FetchCredentialsAsync(true, false);
        }

        // --- API REQUEST SERVER COMMANDER ---
        private async void SendApiRequestAsync()
        {
            // Blank input is rejected before any parsing or network work.
            string payload = txtApiJsonRequest.Text.Trim();
            if (string.IsNullOrWhiteSpace(payload))
            {
                MessageBox.Show("请填写 JSON 测试报文内容！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Check if valid JSON format
            try
            {
                // Parsing only validates the text; the trimmed original is what gets sent, not a
                // reformatted copy.
                Newtonsoft.Json.Linq.JToken.Parse(payload);
            }
            catch (Exception ex)
            {
                MessageBox.Show("JSON 格式校验失败: " + ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            int port = DualQrScreen.Common.DbHelper.GetHttpPort();
            // Posts to the client's execute endpoint on the same configured port.
            string url = $"http://localhost:{port}/api/֭QrlInfo/execute";

            // Disabling the button stops overlapping sends. The finally block turns it back on on
            // every path after this point.
            btnSendApiRequest.Enabled = false;
            lblApiResponseStatus.Text = "正在发送请求: " + url + " ...";
            lblApiResponseStatus.ForeColor = System.Drawing.Color.FromArgb(26, 35, 126);

            // The elapsed time covers only the POST call, because it is stopped before the body is
            // read as a string.
            var sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var content = new StringContent(payload, System.Text.Encoding.UTF8, "application/json");
                HttpResponseMessage response = await _httpClient.PostAsync(url, content);
                sw.Stop();

                string resultString = await response.Content.ReadAsStringAsync();
                // Non-success codes do not throw here; they are reported through the status label
                // below.
                int statusCode = (int)response.StatusCode;
                string statusText = response.ReasonPhrase;

                var sb = new System.Text.StringBuilder();
                sb.AppendLine($"HTTP Status Code: {statusCode} {statusText} (耗时: {sw.ElapsedMilliseconds} ms)");
                sb.AppendLine($"Request URL: {url}");
                sb.AppendLine($"Content-Type: {response.Content.Headers.ContentType?.ToString() ?? "N/A"}");
                sb.AppendLine();
                sb.AppendLine("==== SERVER RESPONSE BODY ====");
                
                // JSON replies are indented for reading. Any body that fails to parse, such as
                // plain text or HTML, is echoed as received.
                try
                {
                    // Pretty print formatted JSON response
                    var parsedToken = Newtonsoft.Json.Linq.JToken.Parse(resultString);
                    sb.AppendLine(parsedToken.ToString(Newtonsoft.Json.Formatting.Indented));
                }
                catch
                {
                    // Echo raw text if not a valid JSON object
                    sb.AppendLine(resultString);
                }

                txtApiResponse.Text = sb.ToString();

                if (response.IsSuccessStatusCode)
                {
                    lblApiResponseStatus.Text = $"✅ 请求成功 • HTTP {statusCode} ({statusText}) • 耗时 {sw.ElapsedMilliseconds} ms";
                    lblApiResponseStatus.ForeColor = System.Drawing.Color.FromArgb(0, 150, 64);
                }
                else
                {
                    lblApiResponseStatus.Text = $"❌ 请求失败/异常 • HTTP {statusCode} ({statusText}) • 耗时 {sw.ElapsedMilliseconds} ms";
                    lblApiResponseStatus.ForeColor = System.Drawing.Color.FromArgb(198, 40, 40);
                }
            }
            catch (HttpRequestException httpEx)
            {
                sw.Stop();
                txtApiResponse.Text = "❌ HTTP 连接异常 (没有启动或端口不符):\r\n" + url + "\r\n\r\n异常详情: " + httpEx.Message;
                lblApiResponseStatus.Text = "❌ 网络连接失败 (确保 Client 已启动！)";
                lblApiResponseStatus.ForeColor = System.Drawing.Color.FromArgb(198, 40, 40);
            }
            catch (Exception ex)
            {
                sw.Stop();
                // Any other failure shows its message and stack trace in the response box.
                txtApiResponse.Text = "❌ 发生未知异常:\r\n" + ex.Message + "\r\n" + ex.StackTrace;
                lblApiResponseStatus.Text = "❌ 发送异常";
                lblApiResponseStatus.ForeColor = System.Drawing.Color.FromArgb(198, 40, 40);
            }
            finally
            {
                btnSendApiRequest.Enabled = true;
            }
        }
    }
}
