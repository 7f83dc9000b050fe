/*
 * Connects the form to a terminal management server. Settings move between the controls and
 * DbHelper, credentials are fetched over HTTP, and a WebSocketProcessor built from the text boxes
 * reports back through four callbacks. Incoming packets run on thread-pool tasks and are
 * dispatched by action name. Three of the update actions post an HTTP status of "1" before their
 * work and "0" after it; catalog data goes into the SQLite products table, schedule data into INI
 * sections, and media through DownloadManager. The text boxes are read again at every send, and
 * _currentTmsState, set only by UpdateTmsConnectionStatus on the UI thread, decides whether the
 * connect button starts or stops.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using DualQrScreen.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZLinq;

namespace DualQrScreen
{
    partial class Form1
    {
        /// <summary>
        /// Copies each stored Tms_ setting into its control, with _isLoadingTmsSettings raised
        /// throughout. Setting chkAutoConnect.Checked fires chkAutoConnect_CheckedChanged, and the
        /// flag makes that handler return instead of re-saving and logging. The finally block
        /// clears the flag even if a read throws, so later user clicks are still saved.
        /// </summary>
        private void LoadTmsSettings()
        {
            _isLoadingTmsSettings = true;
            try
            {
                var serverUrl = DbHelper.GetSetting("Tms_ServerUrl", "");
                // An empty stored URL, or one containing the listed host text, is replaced by the
                // default socket URL and written back, so the next load reads the default
                // directly.
                if (string.IsNullOrWhiteSpace(serverUrl) || serverUrl.IndexOf("microsoft.com", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    serverUrl = "wss://terminal-hub.example";
                    DbHelper.SaveSetting("Tms_ServerUrl", serverUrl);
                }
                if (txtServerUrl != null) txtServerUrl.Text = serverUrl;

                if (txtMerchantId != null) txtMerchantId.Text = DbHelper.GetSetting("Tms_MerchantId", "");
                if (txtKey != null) txtKey.Text = DbHelper.GetSetting("Tms_Key", "");
                if (txtPosName != null) txtPosName.Text = DbHelper.GetSetting("Tms_PosName", "");
                // The serial has no text box of its own. It stays in this field, and every connect
                // or send prefers it over txtUniqueNumber.
                _tmsSerialId = DbHelper.GetSetting("Tms_SerialId", "");

                if (chkAutoConnect != null)
                {
                    // Only the exact string "1" checks the box; a missing setting (default "0") or
                    // any other value leaves it unchecked.
                    chkAutoConnect.Checked = DbHelper.GetSetting("Tms_AutoConnect", "0") == "1";
                }
            }
            finally
            {
                _isLoadingTmsSettings = false;
            }
        }

        /// <summary>
        /// Persists the auto-connect choice as soon as the user toggles it, as "1" or "0", and logs
        /// the new value.
        /// </summary>
        private void chkAutoConnect_CheckedChanged(object? sender, EventArgs e)
        {
            if (_isLoadingTmsSettings) return;
            DbHelper.SaveSetting("Tms_AutoConnect", chkAutoConnect?.Checked == true ? "1" : "0");
            AppendTmsLog($"[อัตโนมัติ] เปิดเชื่อมต่อ TMS อัตโนมัติเมื่อเปิดโปรแกรม: {(chkAutoConnect?.Checked == true ? "ใช่ (YES)" : "ไม่")}");
        }

        private void SaveTmsSettings()
        {
            var serverUrl = NormalizeSocketUrl(txtServerUrl?.Text.Trim() ?? "");
            if (txtServerUrl != null) txtServerUrl.Text = serverUrl;

            DbHelper.SaveSetting("Tms_ServerUrl", serverUrl);
            DbHelper.SaveSetting("Tms_MerchantId", txtMerchantId?.Text.Trim() ?? "");
            DbHelper.SaveSetting("Tms_Key", txtKey?.Text.Trim() ?? "");
            DbHelper.SaveSetting("Tms_PosName", txtPosName?.Text.Trim() ?? "");
            DbHelper.SaveSetting("Tms_SerialId", _tmsSerialId ?? "");
            DbHelper.SaveSetting("Tms_AutoConnect", chkAutoConnect?.Checked == true ? "1" : "0");
        }

        /// <summary>
        /// Waits half a second and then fetches credentials. FetchCredentialsAsync connects only if
        /// the fetch succeeds.
        /// </summary>
        private async Task StartupFetchAndConnectAsync()
        {
            await Task.Delay(500);
            await FetchCredentialsAsync(true, true);
        }

        /// <summary>
        /// The button stays disabled while the fetch runs, so repeated clicks cannot start
        /// overlapping fetches.
        /// </summary>
        private async void btnFetchCred_Click(object? sender, EventArgs e)
        {
            if (btnFetchCred != null) btnFetchCred.Enabled = false;
            await FetchCredentialsAsync(true, false);
            if (btnFetchCred != null) btnFetchCred.Enabled = true;
        }

        /// <summary>
        /// Derives an HTTP API URL from the socket URL and POSTs a MERCHANTID request carrying the
        /// serial. It then picks a row from the "data" array, fills and saves the credential boxes,
        /// and optionally starts the socket. It returns true only when a non-empty merchant ID and
        /// key were stored. Every failure, whether an HTTP status, a parse error or missing values,
        /// is logged and returns false rather than throwing.
        /// </summary>
        private async Task<bool> FetchCredentialsAsync(bool autoConnectAfter, bool isSilent = false)
        {
            string uniqueNo = _tmsSerialId ?? "";

            string urlStr = NormalizeSocketUrl(txtServerUrl?.Text.Trim() ?? "");
            if (txtServerUrl != null) txtServerUrl.Text = urlStr;

            string apiBaseUrl = urlStr.Replace("wss://", "https://").Replace("ws://", "http://");

            string apiEndpoint = "/tms/api";
            try
            {
                // new Uri throws on text it cannot parse. The empty catch then keeps the
                // scheme-replaced string and the default endpoint.
                var uri = new Uri(urlStr);
                if (!string.IsNullOrEmpty(uri.AbsolutePath) && uri.AbsolutePath != "/")
                {
                    apiEndpoint = uri.AbsolutePath;
                    // The path is the endpoint, so the base keeps only scheme, host and port.
                    apiBaseUrl = uri.GetLeftPart(UriPartial.Authority).Replace("wss://", "https://").Replace("ws://", "http://");
                }
            }
            catch { }

            // TrimEnd stops a base ending in '/' from producing a double slash before the
            // endpoint.
            string apiUrl = apiBaseUrl.TrimEnd('/') + apiEndpoint;

            AppendTmsLog($"[ดึงข้อมูล] กำลังดึง MERCHANT ID และ API KEY จาก {apiUrl} ...");

            try
            {
                // A new handler and client are created for this call and disposed when the using
                // blocks end.
                using (var handler = new HttpClientHandler())
                using (var client = new HttpClient(handler))
                {
                    var credPayload = new Dictionary<string, string>
                    {
                        { "UNIQUENUMBER", uniqueNo ?? "" },
                        { "ACTION", "MERCHANTID" },
                        { "vendingtype", "cupsonline" }
                    };
                    var credJson = JsonConvert.SerializeObject(credPayload);
                    var credResp = await client.PostAsync(apiUrl, new StringContent(credJson, Encoding.UTF8, "application/json"));

                    // A non-success status returns before any control or setting is touched.
                    if (!credResp.IsSuccessStatusCode)
                    {
                        AppendTmsLog($"[ดึงข้อมูล] ล้มเหลว (HTTP {credResp.StatusCode})");
                        return false;
                    }

                    var credBody = await credResp.Content.ReadAsStringAsync();
                    // JObject.Parse throws when the body is not a JSON object; the outer catch
                    // logs that and returns false.
                    var credResult = JObject.Parse(credBody);

                    string merchantId = "";
                    string key = "";

                    var data = credResult["data"] as JArray;
                    if (data != null)
                    {
                        // Each element of "data" is cast to JObject, so a non-object element
                        // throws into the outer catch. Rows with no id are dropped. So are rows
                        // whose id is "total" or contains either of the two Thai words listed.
                        var rows = (from JObject row in data
                                    where row["id"] != null
                                          && row["id"]!.ToString() != "total"
                                          && !row["id"]!.ToString().Contains("รวม")
                                          && !row["id"]!.ToString().Contains("ยอด")
                                    select new
                                    {
                                        ID = row["id"]?.ToString() ?? "",
                                        MerchantID = row["MERCHANTID"]?.ToString() ?? "",
                                        Key = row["KEY"]?.ToString() ?? "",
                                        Status = row["status"]?.ToString() ?? ""
                                    }).ToList();

                        // The first row is the fallback choice. If any row's status is "active" in
                        // any letter case, a random active row replaces it. Example: A inactive, B
                        // active, C active gives B or C with equal chance; with no active row, A
                        // is used.
                        if (rows.Any())
                        {
                            merchantId = rows[0].MerchantID;
                            key = rows[0].Key;

                            var actives = rows.Where(r => r.Status.ToLower() == "active").ToList();
                            if (actives.Any())
                            {
                                var pick = actives[new Random().Next(actives.Count)];
                                merchantId = pick.MerchantID;
                                key = pick.Key;
                            }
                        }
                    }

                    // A chosen row whose MERCHANTID or KEY is empty also fails here, even if other
                    // rows had values.
                    if (merchantId == "" || key == "")
                    {
                        AppendTmsLog($"[ดึงข้อมูล] ไม่พบพารามิเตอร์ MERCHANT ID/KEY ใน Response จากเซิร์ฟเวอร์");
                        return false;
                    }

                    if (txtMerchantId != null) txtMerchantId.Text = merchantId;
                    if (txtKey != null) txtKey.Text = key;
                    // Stores back the serial read at the start of the call, the same value that
                    // was sent in the request.
                    _tmsSerialId = uniqueNo ?? "";

                    // Saving first persists the fetched credentials and the normalized URL.
                    // StartWebSocketConnection reads those text boxes, not the local variables.
                    SaveTmsSettings();
                    // The key is masked in the log; only the merchant ID is written out.
                    AppendTmsLog($"[ดึงข้อมูล] ดึงสำเร็จ: MID={merchantId}, Key=****");

                    if (autoConnectAfter)
                    {
                        StartWebSocketConnection();
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                AppendTmsLog($"[ดึงข้อมูล] เกิดข้อผิดพลาด: {ex.Message}");
                return false;
            }
        }

        private string NormalizeSocketUrl(string rawUrl)
        {
            if (string.IsNullOrWhiteSpace(rawUrl))
                return "wss://terminal-hub.example";

            rawUrl = rawUrl.Trim();
            if (!rawUrl.StartsWith("ws://", StringComparison.OrdinalIgnoreCase) &&
                !rawUrl.StartsWith("wss://", StringComparison.OrdinalIgnoreCase))
            {
                return "ws://" + rawUrl;
            }
            return rawUrl;
        }

        /// <summary>
        /// Connecting counts as active along with Connected, so clicking during a connect attempt
        /// stops it instead of starting a second one.
        /// </summary>
        private void btnConnectTms_Click(object? sender, EventArgs e)
        {
            if (_currentTmsState == TmsConnectionState.Connected || _currentTmsState == TmsConnectionState.Connecting)
            {
                StopWebSocketConnection();
            }
            else
            {
                // Saves the current box values before connecting, so a later start or auto-connect
                // uses what was typed.
                SaveTmsSettings();
                StartWebSocketConnection();
            }
        }

        /// <summary>
        /// Checks the raw URL for emptiness before normalizing, because NormalizeSocketUrl would
        /// turn empty text into the default and hide the missing entry. Missing credentials stop
        /// with a warning box before any existing connection is touched.
        /// </summary>
        private void StartWebSocketConnection()
        {
            var url = txtServerUrl?.Text.Trim() ?? "";
            if (string.IsNullOrEmpty(url))
            {
                MessageBox.Show("กรุณาระบุ URL ของเซิร์ฟเวอร์ WebSocket", "ข้อผิดพลาด", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            var normalizedUrl = NormalizeSocketUrl(url);

            if (string.IsNullOrEmpty(txtMerchantId?.Text) || string.IsNullOrEmpty(txtKey?.Text))
            {
                MessageBox.Show("กรุณาระบุ Merchant ID และ Key ของคุณให้ถูกต้อง", "ข้อผิดพลาด", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Disconnects and drops any previous processor first, so the form holds at most one
            // processor.
            if (_wsProcessor != null)
            {
                _wsProcessor.Disconnect();
                _wsProcessor = null;
            }

            // The stored serial wins. txtUniqueNumber is used only when _tmsSerialId is empty, and
            // the same rule appears wherever a serial is sent.
            string serial = !string.IsNullOrEmpty(_tmsSerialId) ? _tmsSerialId : txtUniqueNumber?.Text.Trim() ?? "";

            // The processor receives plain values plus four callbacks. The state updater may be
            // called off the UI thread, which UpdateTmsConnectionStatus handles by marshalling.
            _wsProcessor = new WebSocketProcessor(
                url: normalizedUrl,
                merchantId: txtMerchantId?.Text.Trim() ?? "",
                key: txtKey?.Text.Trim() ?? "",
                posName: txtPosName?.Text.Trim() ?? "",
                uniqueNo: serial,
                logger: AppendTmsLog,
                stateUpdater: UpdateTmsConnectionStatus,
                onPacketReceived: HandleTmsPacketReceived,
                onLoginSuccess: HandleTmsLoginSuccess
            );

            // The processor is stored in _wsProcessor before Connect, so the health timer and
            // StopWebSocketConnection can find it while it is still connecting.
            _wsProcessor.Connect();
        }

        /// <summary>
        /// May run on the processor's thread. The synchronous Invoke reads the boxes on the UI
        /// thread and finishes before the values are used. The background task then resets the four
        /// update flags to "0" one after another and finally syncs completed media.
        /// </summary>
        private void HandleTmsLoginSuccess()
        {
            string key = "";
            string merchantId = "";
            string posName = "";
            string serial = "";

            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => {
                    key = txtKey?.Text.Trim() ?? "";
                    merchantId = txtMerchantId?.Text.Trim() ?? "";
                    posName = txtPosName?.Text.Trim() ?? "";
                    serial = !string.IsNullOrEmpty(_tmsSerialId) ? _tmsSerialId : txtUniqueNumber?.Text.Trim() ?? "";
                }));
            }
            else
            {
                key = txtKey?.Text.Trim() ?? "";
                merchantId = txtMerchantId?.Text.Trim() ?? "";
                posName = txtPosName?.Text.Trim() ?? "";
                serial = !string.IsNullOrEmpty(_tmsSerialId) ? _tmsSerialId : txtUniqueNumber?.Text.Trim() ?? "";
            }

            // Runs on the thread pool, so the login callback returns at once instead of waiting on
            // four HTTP posts and the media sync.
            Task.Run(async () =>
            {
                await NotifyClientUpdateStateAsync("ClientRealtimeUpdateContent", "0");
                await NotifyClientUpdateStateAsync("ClientRealtimeUpdateFile", "0");
                await NotifyClientUpdateStateAsync("ClientRealtimeUpdateCatalog", "0");
                await NotifyClientUpdateStateAsync("ClientRealtimeUpdateSchedule", "0");

                await SyncMediaCompletedAsync(serial, merchantId, key, posName);
            });
        }

        /// <summary>
        /// Sends a heartbeat only while a processor exists and reports itself connected. All values
        /// are captured before Task.Run, so the background task never touches controls.
        /// </summary>
        private void timerHealth_Tick(object? sender, EventArgs e)
        {
            try
            {
                if (_wsProcessor != null && _wsProcessor.IsConnected)
                {
                    // The returned task is not awaited, so the tick goes on to the heartbeat
                    // without waiting for the statistics flush.
                    FlushUnsentStatisticsToTmsAsync();
                    
                    string key = txtKey?.Text.Trim() ?? "";
                    string merchantId = txtMerchantId?.Text.Trim() ?? "";
                    string posName = txtPosName?.Text.Trim() ?? "";
                    string serial = !string.IsNullOrEmpty(_tmsSerialId) ? _tmsSerialId : txtUniqueNumber?.Text.Trim() ?? "";
                    bool clientRunning = IsClientRunning();
                    var processor = _wsProcessor;

                    Task.Run(async () =>
                    {
                        await SyncMediaCompletedAsync(serial, merchantId, key, posName);

                        // Builds the heartbeat as Header, Request and Body. The Timestamp is UTC
                        // in ISO form with a trailing Z, each tick gets a fresh GUID as
                        // UniqueTransectionNo, and ClientStatus reflects IsClientRunning at tick
                        // time.
                        var request = new
                        {
                            Header = new
                            {
                                Version = "1.0",
                                Type = "Request"
                            },
                            Request = new
                            {
                                Action = "ClientRealtimeUpdate",
                                Token = key,
                                Timestamp = DateTime.UtcNow.ToString("yyyy-MM-dd'T'HH:mm:ss'Z'")
                            },
                            Body = new
                            {
                                IDPOS = serial,
                                MerchantId = merchantId,
                                TerminalName = posName,
                                UniqueTransectionNo = Guid.NewGuid().ToString(),
                                ScreenStatus = "Online",
                                ClientStatus = clientRunning ? "Online" : "Offline"
                            }
                        };
                        // The processor is the copy taken on the UI thread, so a disconnect that
                        // clears _wsProcessor meanwhile does not leave a null here.
                        await processor.SendPacketAsync("ClientRealtimeUpdate", request);
                    });
                }
            }
            catch (Exception ex)
            {
                // Only exceptions thrown on the tick itself reach this catch. Those raised inside
                // the Task.Run task stay with that task.
                AppendTmsLog($"[สถานะ] เกิดข้อผิดพลาดในตรวจสอบการทำงาน: {ex.Message}");
            }
        }

        private void btnDisconnectTms_Click(object? sender, EventArgs e)
        {
            StopWebSocketConnection();
        }

        /// <summary>
        /// Sets the Disconnected state even when no processor exists, so the button and menus
        /// always return to their idle look.
        /// </summary>
        private void StopWebSocketConnection()
        {
            if (_wsProcessor != null)
            {
                _wsProcessor.Disconnect();
                _wsProcessor = null;
            }
            UpdateTmsConnectionStatus(TmsConnectionState.Disconnected);
        }

        /// <summary>
        /// Handles each packet on a thread-pool task, so the processor's receive path is not held
        /// up. For the three ClientRealtimeUpdate actions, a handler exception is logged and
        /// caught, so cache refresh and the "0" status still happen. The last three actions,
        /// matched by type name, run without any status posts. requestId is used only in log lines.
        /// </summary>
        private void HandleTmsPacketReceived(string action, JObject json)
        {
            Task.Run(async () =>
            {
                var req = json["Request"]?.ToObject<TmsPacketRequest>();
                var body = json["Body"];
                var requestId = req?.UniqueTransectionNo ?? "";

                // MediaUpdateContent downloads the video when a VideoURL is present. A missing URL
                // or a download exception falls back to UpdateContentVersionAsync. Either way "0"
                // is then posted, with no "1" before it.
                if (action == "MediaUpdateContent")
                {
                    string videoUrl = body?["VideoURL"]?.ToString() ?? "";
                    if (!string.IsNullOrEmpty(videoUrl))
                    {
                        var mediaFiles = new System.Collections.Generic.List<DownloadMediaFile>();
                        // Only the leaf of FileName is kept, so "C:\media\promo.mp4" saves as
                        // "promo.mp4"; a missing name saves as "VideoAd.mp4".
                        string fileName = ToLeafFileName(body["FileName"]?.ToString(), "VideoAd.mp4");
                        mediaFiles.Add(new DownloadMediaFile { Filename = fileName, Url = videoUrl });

                        try
                        {
                            AppendTmsLog($"[อัปเดตวิดีโอ] ได้รับลิงก์วิดีโอ กำลังดาวน์โหลดไฟล์ {fileName} ...");
                            await DownloadManager.DownloadMultipleFilesAsync(mediaFiles, DownloadStoragePath.VideoContent, AppendTmsLog);
                        }
                        catch
                        {
                            await UpdateContentVersionAsync();
                        }
                    }
                    else
                    {
                        await UpdateContentVersionAsync();
                    }

                    await NotifyClientUpdateStateAsync("ClientRealtimeUpdateContent", "0");
                }
                else if (action == "ClientRealtimeUpdateCatalog")
                {
                    await NotifyClientUpdateStateAsync("ClientRealtimeUpdateCatalog", "1");
                    AppendTmsLog($"[อัปเดตสินค้า/แคตตาล็อก] ได้รับคำสั่งอัปเดต (ID: {requestId})");
                    
                    try
                    {
                        await HandleCatalogPacketAsync(json);
                    }
                    catch (Exception ex)
                    {
                        AppendTmsLog($"[อัปเดตสินค้า/แคตตาล็อก] แกะข้อมูลผิดพลาด: {ex.Message}");
                    }

                    await RefreshClientCachesAsync();
                    await NotifyClientUpdateStateAsync("ClientRealtimeUpdateCatalog", "0");
                }
                else if (action == "ClientRealtimeUpdateSchedule")
                {
                    await NotifyClientUpdateStateAsync("ClientRealtimeUpdateSchedule", "1");
                    AppendTmsLog($"[อัปเดตตารางเวลา] ได้รับคำสั่งอัปเดต (ID: {requestId})");

                    try
                    {
                        await HandleScheduleCatalogPacketAsync(json);
                    }
                    catch (Exception ex)
                    {
                        AppendTmsLog($"[อัปเดตตารางเวลา] แกะข้อมูลผิดพลาด: {ex.Message}");
                    }

                    await RefreshClientCachesAsync();
                    await NotifyClientUpdateStateAsync("ClientRealtimeUpdateSchedule", "0");
                }
                else if (action == "ClientRealtimeUpdateFile" || action == "ClientRealtimeUpdateImageFile")
                {
                    // Both file actions share the ClientRealtimeUpdateFile status flag and the
                    // same handler.
                    await NotifyClientUpdateStateAsync("ClientRealtimeUpdateFile", "1");
                    AppendTmsLog($"[อัปเดตรูปภาพ/Zip] ได้รับคำสั่งแปลงไฟล์ Zip (ID: {requestId})");

                    try
                    {
                        await HandleHtmlDocZipPacketAsync(json);
                    }
                    catch (Exception ex)
                    {
                        AppendTmsLog($"[อัปเดตรูปภาพ/Zip] แกะข้อมูลผิดพลาด: {ex.Message}");
                    }

                    await RefreshClientCachesAsync();
                    await NotifyClientUpdateStateAsync("ClientRealtimeUpdateFile", "0");
                }
                else if (action == nameof(TmsCatalogPacket)) await HandleReceiveTmsCatalogPacket(json);
                else if (action == nameof(TmsHtmlDocZipPacket)) await HandleReceiveHtmlDocZipPacket(json);
                else if (action == nameof(TmsScheduleCatalogPacket)) await ApplyScheduleCatalogPacketAsync(json);
            });
        }

        /// <summary>
        /// Uses the same socket-to-HTTP derivation as the credential fetch, with "/client/API" as
        /// the default endpoint. A socket URL that carries a path therefore sends both requests to
        /// that same path. Failures are only logged and never thrown, so the calling sequences
        /// continue to their next step.
        /// </summary>
        private async Task NotifyClientUpdateStateAsync(string endpoint, string status)
        {
            string urlStr = NormalizeSocketUrl(txtServerUrl?.Text.Trim() ?? "");
            string apiBaseUrl = urlStr.Replace("wss://", "https://").Replace("ws://", "http://");
            string apiEndpoint = "/client/API";
            try
            {
                var uri = new Uri(urlStr);
                if (!string.IsNullOrEmpty(uri.AbsolutePath) && uri.AbsolutePath != "/")
                {
                    apiEndpoint = uri.AbsolutePath;
                    // The path is the endpoint, so the base keeps only scheme, host and port.
                    apiBaseUrl = uri.GetLeftPart(UriPartial.Authority).Replace("wss://", "https://").Replace("ws://", "http://");
                }
            }
            catch { }

            string apiUrl = apiBaseUrl.TrimEnd('/') + apiEndpoint;
            string merchantId = txtMerchantId?.Text.Trim() ?? "";

            try
            {
                AppendTmsLog($"[สถานะการอัปเดต] ส่งแจ้งสถานะ {endpoint} = {status} กำลังสื่อสารกับ {apiUrl} ...");
                using (var handler = new HttpClientHandler())
                using (var client = new HttpClient(handler))
                {
                    // Anonymous property names become the JSON keys, giving a body like
                    // {"endpoint":"ClientRealtimeUpdateCatalog","status":"1","merchantId":"..."}.
                    var payload = new { endpoint, status, merchantId };
                    string jsonBody = JsonConvert.SerializeObject(payload);
                    var response = await client.PostAsync(apiUrl, new StringContent(jsonBody, Encoding.UTF8, "application/json"));

                    if (!response.IsSuccessStatusCode)
                    {
                        AppendTmsLog($"[สถานะการอัปเดต] {endpoint} = {status} ล้มเหลว (HTTP {response.StatusCode})");
                    }
                }
            }
            catch (Exception ex)
            {
                AppendTmsLog($"[สถานะการอัปเดต] ส่งแจ้ง {endpoint} ผิดพลาด: {ex.Message}");
            }
        }

        /// <summary>
        /// Processes a catalog packet in four steps. It logs path-like strings found anywhere in
        /// the packet, dumps the catalog part to a timestamped JSON file, and upserts the parsed
        /// products in one transaction. Last, it downloads media named by product attributes.
        /// Errors after the path scan are logged here and not rethrown.
        /// </summary>
        private async Task HandleCatalogPacketAsync(JObject json)
        {
            if (json == null) return;
            string jsonStr = json.ToString();
            
            // Matches an optional drive letter, then a slash or backslash, then the fewest allowed
            // characters before a listed extension in any case. The allowed characters are
            // letters, digits, _ - \ / ., the Thai block, % # @ ( ), whitespace and commas.
            // "/media/promo.mp4" matches whole. Matches are only logged, with duplicates that
            // differ only in case removed.
            var pathRegex = new Regex("(?:[\\w]:)?[\\\\/][a-zA-Z0-9_\\-\\\\/.\\u0E00-\\u0E7F%#@()\\s,]*?\\.(?i:zip|gif|png|jpg|jpeg|bmp|mp4|avi|mov|mkv|webm|flv|html|htm|thtml)");
            var matches = pathRegex.Matches(jsonStr);
            var resolved = new List<string>();
            foreach (Match m in matches)
            {
                if (m.Success)
                {
                    string p = m.Value.Trim();
                    if (!resolved.Contains(p, StringComparer.OrdinalIgnoreCase))
                    {
                        resolved.Add(p);
                    }
                }
            }

            if (resolved.Any())
            {
                AppendTmsLog($"[อัปเดตสินค้า/แคตตาล็อก] พบรายการพาธหรือชื่อไฟล์ที่ฝังในระบบ: [{string.Join(", ", resolved)}]");
            }

            try
            {
                // Takes the first non-null of Body.Catalog, Body, Request, or the whole packet, so
                // packets shaped in different ways still reach the parser.
                var token = json["Body"]?["Catalog"] ?? json["Body"] ?? json["Request"] ?? json;
                var dumpJson = JsonConvert.SerializeObject(token ?? new JObject(), Newtonsoft.Json.Formatting.Indented);
                
                var saveDir = EnsureTmsSaveDirectory();
                // The dump name carries the local time to the second, for example
                // ClientRealtimeUpdateCatalog_Packet_ followed by the date and time and .json.
                string dumpFileName = Path.Combine(saveDir, $"ClientRealtimeUpdateCatalog_Packet_{DateTime.Now:yyyyMMdd_HHmmss}.json");
                File.WriteAllText(dumpFileName, dumpJson, Encoding.UTF8);

                var candidates = new List<InventoryUpdateCandidate>();
                ParseDynamicInventoryJson(token, candidates);

                if (candidates.Any())
                {
                    var col = DbConnectionManager.Open();
                    try
                    {
                        // All inserts share one transaction. If any insert throws, the transaction
                        // is disposed uncommitted and nothing is written. The exception then
                        // reaches the outer catch, which skips the downloads. The finally block
                        // returns the connection in every case.
                        using (var trans = col.BeginTransaction())
                        {
                            // INSERT OR REPLACE replaces any existing row that conflicts on a
                            // unique key instead of failing the batch.
                            using (SQLiteCommand cmd = new SQLiteCommand(@"
                                INSERT OR REPLACE INTO products (product_code, product_name, image_path, description, channel, price, product_quantity, dispense_time, enable) 
                                VALUES (@code, @name, @img, @desc, @chan, @price, @qty, @disp, @enable)", col, trans))
                            {
                                foreach (var c in candidates)
                                {
                                    // One command is reused, and clearing the parameters each pass
                                    // keeps the previous product's values from carrying over.
                                    cmd.Parameters.Clear();
                                    cmd.Parameters.AddWithValue("@code", c.ProductCode ?? "0");
                                    cmd.Parameters.AddWithValue("@name", c.ProductName ?? "สินค้าไม่มีชื่อ");
                                    cmd.Parameters.AddWithValue("@img", c.ImagePath ?? "");
                                    cmd.Parameters.AddWithValue("@desc", "");
                                    // Channel, quantity and enable become 0 when they cannot be
                                    // parsed as integers. Price is parsed with the current
                                    // culture, so "12.50" gives 12.50 where '.' is the decimal
                                    // separator, and "abc" gives 0.
                                    cmd.Parameters.AddWithValue("@chan", int.TryParse(c.ChannelCode, out int ch) ? ch : 0);
                                    cmd.Parameters.AddWithValue("@price", decimal.TryParse(c.Price, out decimal pr) ? pr : 0.0m);
                                    cmd.Parameters.AddWithValue("@qty", int.TryParse(c.ProductQuantity, out int q) ? q : 0);
                                    cmd.Parameters.AddWithValue("@disp", c.DispenseTime ?? "5");
                                    cmd.Parameters.AddWithValue("@enable", int.TryParse(c.EnableStatus, out int en) ? en : 0);
                                    cmd.ExecuteNonQuery();
                                }
                            }

                            trans.Commit();
                            AppendTmsLog($"[อัปเดตสินค้า/แคตตาล็อก] บันทึกฐานข้อมูลสำเร็จ: {candidates.Count} รายการ");
                        }
                    }
                    finally
                    {
                        DbConnectionManager.Release(col);
                    }
                }

                var mediaFiles = new List<DownloadMediaFile>();
                foreach (var c in candidates)
                {
                    foreach (var attr in c.RawFileAttributes)
                    {
                        // An attribute counts as media when its key contains url, link or path in
                        // any case. Its value must also start with http or contain one of the
                        // listed extensions.
                        if (attr.Key.ToLower().Contains("url") || attr.Key.ToLower().Contains("link") || attr.Key.ToLower().Contains("path"))
                        {
                            string val = attr.Value;
                            if (!string.IsNullOrEmpty(val) && (val.StartsWith("http", StringComparison.OrdinalIgnoreCase) || val.ToLower().Contains(".mp4") || val.ToLower().Contains(".jpg") || val.ToLower().Contains(".png") || val.ToLower().Contains(".zip") || val.ToLower().Contains(".gif")))
                            {
                                string screenName = attr.Key.ToLower();
                                // The attribute's key names the screen, as the catalog name does
                                // for schedules: a key containing "ad", "pro" or "hot" saves the
                                // media as the _AD.mp4 name. Words in the URL, such as "download",
                                // do not count.
                                if (screenName.Contains("ads") || screenName.Contains("ad") || screenName.Contains("presale") || screenName.Contains("hot") || screenName.Contains("pro") || screenName.Contains("catalog"))
                                {
                                    // The name comes from the product code, or the name when the
                                    // code is null, with any directory part stripped: code "A/01"
                                    // gives "01_AD.mp4". Every matching attribute of one product
                                    // maps to the same file name.
                                    mediaFiles.Add(new DownloadMediaFile { Filename = ToLeafFileName($"{c.ProductCode ?? c.ProductName}_AD.mp4", "_AD.mp4"), Url = val });
                                }
                                else
                                {
                                    mediaFiles.Add(new DownloadMediaFile { Filename = ToLeafFileName($"{c.ProductCode ?? c.ProductName}_IMG.jpg", "_IMG.jpg"), Url = val });
                                }
                            }
                        }
                    }
                }

                if (mediaFiles.Any())
                {
                    AppendTmsLog($"[อัปเดตสินค้า/แคตตาล็อก] พบสื่อประกอบสินค้า {mediaFiles.Count} รายการ เริ่มดาวน์โหลด...");
                    await DownloadManager.DownloadMultipleFilesAsync(mediaFiles, DownloadStoragePath.Catalog, AppendTmsLog);
                }
            }
            catch (Exception ex)
            {
                AppendTmsLog($"[แคตตาล็อก] ข้อผิดพลาดลึก: {ex.Message}");
            }
        }

        /// <summary>
        /// Logs path-like strings in the packet the same way as the catalog handler, then downloads
        /// each Body.Image entry that has an ImageURL into the image store. Entries without a URL
        /// are skipped. A missing ImageName falls back to "Image.jpg" after the leaf is taken.
        /// </summary>
        private async Task HandleHtmlDocZipPacketAsync(JObject json)
        {
            if (json == null) return;
            string jsonStr = json.ToString();

            var pathRegex = new Regex("(?:[\\w]:)?[\\\\/][a-zA-Z0-9_\\-\\\\/.\\u0E00-\\u0E7F%#@()\\s,]*?\\.(?i:zip|gif|png|jpg|jpeg|bmp|mp4|avi|mov|mkv|webm|flv|html|htm|thtml)");
            var matches = pathRegex.Matches(jsonStr);
            var resolved = new List<string>();
            foreach (Match m in matches)
            {
                if (m.Success)
                {
                    string p = m.Value.Trim();
                    if (!resolved.Contains(p, StringComparer.OrdinalIgnoreCase))
                    {
                        resolved.Add(p);
                    }
                }
            }

            if (resolved.Any())
            {
                AppendTmsLog($"[อัปเดตรูปภาพ/Zip] พบรายการพาธหรือชื่อไฟล์ที่ฝังในระบบ: [{string.Join(", ", resolved)}]");
            }

            try
            {
                var body = json["Body"];
                var mediaFiles = new List<DownloadMediaFile>();
                
                var imageArray = body?["Image"] as JArray;
                if (imageArray != null && imageArray.Count > 0)
                {
                    foreach (var imgToken in imageArray)
                    {
                        string imgUrl = imgToken?["ImageURL"]?.ToString() ?? "";
                        string imgName = ToLeafFileName(imgToken?["ImageName"]?.ToString(), "Image.jpg");
                        if (!string.IsNullOrEmpty(imgUrl))
                        {
                            mediaFiles.Add(new DownloadMediaFile { Filename = imgName, Url = imgUrl });
                        }
                    }
                }

                if (mediaFiles.Any())
                {
                    AppendTmsLog($"[อัปเดตรูปภาพ/Zip] พบรูปภาพ {mediaFiles.Count} รายการ เริ่มดาวน์โหลด...");
                    await DownloadManager.DownloadMultipleFilesAsync(mediaFiles, DownloadStoragePath.VideoImage, AppendTmsLog);
                }
            }
            catch (Exception ex)
            {
                AppendTmsLog($"[อัปเดตรูปภาพ/Zip] เกิดข้อผิดพลาด: {ex.Message}");
            }
        }

        /// <summary>
        /// Processes a schedule packet. It takes Body.Schedule, else Body, else the whole packet,
        /// dumps it to a timestamped file, and collects template entries with
        /// ParseDynamicScheduleJson. It writes one INI section per catalog id and downloads the
        /// linked media. Errors after the path scan are logged and not rethrown.
        /// </summary>
        private async Task HandleScheduleCatalogPacketAsync(JObject json)
        {
            if (json == null) return;
            string jsonStr = json.ToString();

            var pathRegex = new Regex("(?:[\\w]:)?[\\\\/][a-zA-Z0-9_\\-\\\\/.\\u0E00-\\u0E7F%#@()\\s,]*?\\.(?i:zip|gif|png|jpg|jpeg|bmp|mp4|avi|mov|mkv|webm|flv|html|htm|thtml)");
            var matches = pathRegex.Matches(jsonStr);
            var resolved = new List<string>();
            foreach (Match m in matches)
            {
                if (m.Success)
                {
                    string p = m.Value.Trim();
                    if (!resolved.Contains(p, StringComparer.OrdinalIgnoreCase))
                    {
                        resolved.Add(p);
                    }
                }
            }

            if (resolved.Any())
            {
                AppendTmsLog($"[อัปเดตตารางเวลา] พบรายการพาธหรือชื่อไฟล์ที่ฝังในระบบ: [{string.Join(", ", resolved)}]");
            }

            try
            {
                var token = json["Body"]?["Schedule"] ?? json["Body"] ?? json;
                var dumpJson = JsonConvert.SerializeObject(token ?? new JObject(), Newtonsoft.Json.Formatting.Indented);
                
                var saveDir = EnsureTmsSaveDirectory();
                string dumpFileName = Path.Combine(saveDir, $"ClientRealtimeUpdateSchedule_Packet_{DateTime.Now:yyyyMMdd_HHmmss}.json");
                File.WriteAllText(dumpFileName, dumpJson, Encoding.UTF8);

                var candidates = new List<ScheduleCatalogItemCandidate>();
                ParseDynamicScheduleJson(token, candidates);

                if (candidates.Any())
                {
                    IniManager.EnsureCreated();
                    var parser = new IniParser(IniManager.IniFilePath);

                    foreach (var item in candidates)
                    {
                        // Sections are keyed by catalog id, so candidates sharing a CatalogId
                        // write the same keys of one section.
                        string section = $"Scheduled_Catalog_{item.CatalogId ?? "1"}";
                        parser.AddSetting(section, "SchedulerID", item.SchedulerId ?? "");
                        parser.AddSetting(section, "SchedulerName", item.SchedulerName ?? "");
                        parser.AddSetting(section, "CatalogID", item.CatalogId ?? "");
                        parser.AddSetting(section, "CatalogName", item.CatalogName ?? "");
                        parser.AddSetting(section, "StructureID", item.StructureId ?? "");
                        parser.AddSetting(section, "CatalogStructureName", item.CatalogStructureName ?? "");
                        // Times are stored as received, without NormalizeTimeToHHmmss. The
                        // full-day defaults apply only when a value is null.
                        parser.AddSetting(section, "StartTime", item.StartTime ?? "00:00:00");
                        parser.AddSetting(section, "EndTime", item.EndTime ?? "23:59:59");
                        parser.AddSetting(section, "Position", item.Position.ToString());
                        parser.AddSetting(section, "ImageID", item.ImageId ?? "");
                        parser.AddSetting(section, "ImageName", item.ImageName ?? "");
                        parser.AddSetting(section, "FileName", item.FileName ?? "");
                        parser.AddSetting(section, "FilePath", item.FilePath ?? "");
                    }
                    parser.SaveSettings();
                    AppendTmsLog($"[อัปเดตตารางเวลา] อัปเดต ScheduledCatalog.ini สำเร็จ ({candidates.Count} รายการ)");
                }

                var mediaFiles = new List<DownloadMediaFile>();
                foreach (var item in candidates)
                {
                    foreach (var attr in item.RawScheduleAttributes)
                    {
                        if (attr.Key.ToLower().Contains("url") || attr.Key.ToLower().Contains("link") || attr.Key.ToLower().Contains("path"))
                        {
                            string val = attr.Value;
                            if (!string.IsNullOrEmpty(val) && (val.StartsWith("http", StringComparison.OrdinalIgnoreCase) || val.ToLower().Contains(".mp4") || val.ToLower().Contains(".jpg") || val.ToLower().Contains(".png") || val.ToLower().Contains(".zip") || val.ToLower().Contains(".gif")))
                            {
                                // Schedule media picks its name by catalog name rather than by
                                // attribute key. "Promo Set" contains "pro", so its media saves as
                                // "Promo Set_Schedule_AD.mp4". A null catalog name becomes "" and
                                // takes the image branch.
                                string screenName = item.CatalogName?.ToLower() ?? "";
                                if (screenName.Contains("ads") || screenName.Contains("ad") || screenName.Contains("presale") || screenName.Contains("hot") || screenName.Contains("pro") || screenName.Contains("catalog"))
                                {
                                    mediaFiles.Add(new DownloadMediaFile { Filename = ToLeafFileName($"{item.CatalogName}_Schedule_AD.mp4", "_Schedule_AD.mp4"), Url = val });
                                }
                                else
                                {
                                    mediaFiles.Add(new DownloadMediaFile { Filename = ToLeafFileName($"{item.CatalogName}_Schedule_IMG.jpg", "_Schedule_IMG.jpg"), Url = val });
                                }
                            }
                        }
                    }
                }

                if (mediaFiles.Any())
                {
                    AppendTmsLog($"[อัปเดตตารางเวลา] พบสื่อประกอบ {mediaFiles.Count} รายการ เริ่มดาวน์โหลด...");
                    await DownloadManager.DownloadMultipleFilesAsync(mediaFiles, DownloadStoragePath.Catalog, AppendTmsLog);
                }
            }
            catch (Exception ex)
            {
                AppendTmsLog($"[ตารางเวลา] เกิดข้อผิดพลาด: {ex.Message}");
            }
        }

        /// <summary>
        /// Walks the JSON recursively and carries scheduler, catalog, time and structure context
        /// down from ancestors; an object's own properties override the inherited values. An object
        /// whose file-path property contains "/tms_templates/" becomes one candidate, and its
        /// children are not walked. Other objects pass their updated context to every property
        /// value. Arrays pass the parent's context to each element, and plain values are ignored.
        /// </summary>
        private static void ParseDynamicScheduleJson(JToken token, List<ScheduleCatalogItemCandidate> candidates,
            string currentSchedId = "", string currentSchedName = "", string currentCatId = "", string currentCatName = "",
            string currentStart = "", string currentEnd = "", string currentStructId = "", string currentStructName = "")
        {
            if (token == null) return;
            if (token is JObject obj)
            {
                string schedId = GetTokenProperty(obj, "SchedulerID", "SchedID", "id") ?? currentSchedId;
                string schedName = GetTokenProperty(obj, "SchedName", "SchedulerName", "name") ?? currentSchedName;
                string catId = GetTokenProperty(obj, "CatalogID", "CatID", "catalog_id") ?? currentCatId;
                string catName = GetTokenProperty(obj, "CatalogName", "CatName", "catalog_name") ?? currentCatName;
                string start = GetTokenProperty(obj, "StartTime", "start", "start_time") ?? currentStart;
                string end = GetTokenProperty(obj, "EndTime", "end", "end_time") ?? currentEnd;
                string structId = GetTokenProperty(obj, "StructureID", "structure_id") ?? currentStructId;
                string structName = GetTokenProperty(obj, "CatalogStructureName", "StructureName", "structure_name") ?? currentStructName;

                // GetTokenProperty returns the first property in the object's own order that
                // matches any listed name. So {"url":"a","FilePath":"b"} yields "a", not "b".
                string screenPath = GetTokenProperty(obj, "FilePath", "ScreenFile", "link", "url", "path", "PathFile");
                if (!string.IsNullOrEmpty(screenPath) && (screenPath.StartsWith("/tms_templates/", StringComparison.OrdinalIgnoreCase) || screenPath.Contains("/tms_templates/")))
                {
                    // A missing Position parses from "1" to 1. An unparseable one leaves pos at 0,
                    // because TryParse sets its out value to 0 on failure.
                    int.TryParse(GetTokenProperty(obj, "Position", "position") ?? "1", out int pos);
                    candidates.Add(new ScheduleCatalogItemCandidate
                    {
                        SchedulerId = schedId,
                        SchedulerName = schedName,
                        CatalogId = catId,
                        CatalogName = catName,
                        StructureId = structId,
                        CatalogStructureName = structName,
                        StartTime = start,
                        EndTime = end,
                        Position = pos,
                        ImageId = GetTokenProperty(obj, "ImageID", "image_id", "ImgID") ?? "",
                        ImageName = GetTokenProperty(obj, "ImageName", "name") ?? "",
                        FileName = GetTokenProperty(obj, "FileName", "file_name") ?? "",
                        FilePath = screenPath,
                        RawScheduleAttributes = GetStringAttributes(obj)
                    });
                }
                else
                {
                    foreach (var prop in obj.Properties())
                    {
                        ParseDynamicScheduleJson(prop.Value, candidates, schedId, schedName, catId, catName, start, end, structId, structName);
                    }
                }
            }
            else if (token is JArray arr)
            {
                foreach (var item in arr)
                {
                    ParseDynamicScheduleJson(item, candidates, currentSchedId, currentSchedName, currentCatId, currentCatName, currentStart, currentEnd, currentStructId, currentStructName);
                }
            }
        }

        /// <summary>
        /// Compares property names ignoring case and scans the object's properties in order, so
        /// property order decides between names and the order of names does not. Object or array
        /// values come back as their JSON text, and null means no property matched.
        /// </summary>
        private static string GetTokenProperty(JObject obj, params string[] names)
        {
            if (obj == null) return null;
            foreach (var prop in obj.Properties())
            {
                foreach (var n in names)
                {
                    if (string.Equals(prop.Name, n, StringComparison.OrdinalIgnoreCase))
                    {
                        return prop.Value?.ToString();
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Keeps only the text after the last '/', '\' or ':' and trims it, so downloads cannot
        /// name a file outside their folder. Example: "folder/sub/pic.png" gives "pic.png". Null
        /// input, "C:" (which leaves an empty leaf), "." and ".." all return the fallback.
        /// </summary>
        private static string ToLeafFileName(string name, string fallback)
        {
            string value = name ?? "";
            string leaf = value.Substring(value.LastIndexOfAny(new[] { '/', '\\', ':' }) + 1).Trim();
            return leaf.Length == 0 || leaf == "." || leaf == ".." ? fallback : leaf;
        }

        /// <summary>
        /// Tries TimeSpan, then DateTime in the current culture, then the fixed formats in the
        /// invariant culture, and returns the input unchanged if none fits. "8:05" parses as a
        /// TimeSpan and gives "08:05:00". A TimeSpan with a day part, such as "1.02:00:00", loses
        /// the days and gives "02:00:00".
        /// </summary>
        private static string NormalizeTimeToHHmmss(string raw)
        {
            if (string.IsNullOrWhiteSpace(raw)) return "00:00:00";
            raw = raw.Trim();

            if (TimeSpan.TryParse(raw, out var ts)) return ts.ToString(@"hh\:mm\:ss");
            if (DateTime.TryParse(raw, out var dt)) return dt.ToString("HH:mm:ss");

            string[] formats = { "HH:mm:ss", "HH:mm", "hh:mm:ss tt", "hh:mm tt", "yyyy-MM-dd HH:mm:ss" };
            if (DateTime.TryParseExact(raw, formats, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var dt2))
            {
                return dt2.ToString("HH:mm:ss");
            }
            return raw;
        }

        /// <summary>
        /// Calls from other threads are re-posted with BeginInvoke and return at once, so
        /// _currentTmsState and the controls change only on the UI thread, a little after such a
        /// call. Green means connected, orange connecting, and red disconnected. The default branch
        /// treats any other state value as disconnected.
        /// </summary>
        private void UpdateTmsConnectionStatus(TmsConnectionState state)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action(() => UpdateTmsConnectionStatus(state)));
                return;
            }

            _currentTmsState = state;

            switch (state)
            {
                case TmsConnectionState.Connected:
                    if (lblTmsStatus != null)
                    {
                        lblTmsStatus.Text = "สถานะ: เชื่อมต่อแล้ว (Connected)";
                        lblTmsStatus.ForeColor = Color.FromArgb(0, 150, 64);
                    }
                    if (btnConnectTms != null)
                    {
                        btnConnectTms.Text = "🛑 ตัดการเชื่อมต่อ (DISCONNECT)";
                        btnConnectTms.BackColor = Color.FromArgb(198, 40, 40);
                        // The button stays enabled in every state, because btnConnectTms_Click
                        // uses it both to start and to stop.
                        btnConnectTms.Enabled = true;
                    }
                    if (menuTmsStart != null) menuTmsStart.Enabled = false;
                    if (menuTmsStop != null) menuTmsStop.Enabled = true;
                    if (menuTmsStatus != null)
                    {
                        menuTmsStatus.Text = "สถานะ: เชื่อมต่อแล้ว (Connected)";
                        menuTmsStatus.ForeColor = Color.FromArgb(0, 150, 64);
                    }
                    break;

                case TmsConnectionState.Connecting:
                    if (lblTmsStatus != null)
                    {
                        lblTmsStatus.Text = "สถานะ: กำลังเชื่อมต่อ... (Connecting)";
                        lblTmsStatus.ForeColor = Color.FromArgb(230, 81, 0);
                    }
                    if (btnConnectTms != null)
                    {
                        btnConnectTms.Text = "⏳ กำลังเชื่อมต่อ... (CONNECTING)";
                        btnConnectTms.BackColor = Color.FromArgb(230, 81, 0);
                        btnConnectTms.Enabled = true;
                    }
                    if (menuTmsStart != null) menuTmsStart.Enabled = false;
                    if (menuTmsStop != null) menuTmsStop.Enabled = true;
                    if (menuTmsStatus != null)
                    {
                        menuTmsStatus.Text = "สถานะ: กำลังเชื่อมต่อ... (Connecting)";
                        menuTmsStatus.ForeColor = Color.FromArgb(230, 81, 0);
                    }
                    break;

                case TmsConnectionState.Disconnected:
                default:
                    if (lblTmsStatus != null)
                    {
                        lblTmsStatus.Text = "สถานะ: ขาดการเชื่อมต่อ (Disconnected)";
                        lblTmsStatus.ForeColor = Color.FromArgb(198, 40, 40);
                    }
                    if (btnConnectTms != null)
                    {
                        btnConnectTms.Text = "▶ เริ่มเชื่อมต่อ (CONNECT)";
                        btnConnectTms.BackColor = Color.FromArgb(0, 150, 64);
                        btnConnectTms.Enabled = true;
                    }
                    if (menuTmsStart != null) menuTmsStart.Enabled = true;
                    if (menuTmsStop != null) menuTmsStop.Enabled = false;
                    if (menuTmsStatus != null)
                    {
                        menuTmsStatus.Text = "สถานะ: ขาดการเชื่อมต่อ (Disconnected)";
                        menuTmsStatus.ForeColor = Color.FromArgb(198, 40, 40);
                    }
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the whole log box from _tmsLogs on the UI thread. A non-empty search shows only
        /// lines containing it in any case, in the search colour; an empty search shows all lines
        /// in the normal colour. The caret then moves to the end so the newest line is visible.
        /// </summary>
        private void UpdateTmsLogDisplay()
        {
            if (txtCentralTmsLog == null) return;

            if (txtCentralTmsLog.InvokeRequired)
            {
                txtCentralTmsLog.BeginInvoke(new Action(UpdateTmsLogDisplay));
                return;
            }

            string query = txtSearchTmsLog != null ? txtSearchTmsLog.Text.Trim() : "";

            if (!string.IsNullOrEmpty(query))
            {
                txtCentralTmsLog.ForeColor = _logSearchForeColor;
                var filtered = _tmsLogs.AsValueEnumerable().Where(l => l.IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
                // When no line matches, the box is emptied rather than left showing the previous
                // text.
                txtCentralTmsLog.Text = filtered.Count > 0 ? string.Join(Environment.NewLine, filtered) + Environment.NewLine : "";
            }
            else
            {
                txtCentralTmsLog.ForeColor = _logNormalForeColor;
                txtCentralTmsLog.Text = _tmsLogs.Count > 0 ? string.Join(Environment.NewLine, _tmsLogs) + Environment.NewLine : "";
            }

            txtCentralTmsLog.SelectionStart = txtCentralTmsLog.TextLength;
            txtCentralTmsLog.ScrollToCaret();
        }
    }
}
