/*
 * Handles three background jobs for the form. A loop serves a named pipe, reading one UTF-8 line
 * per client connection and passing it to ProcessAdminIpcMessage. A fetch asks the TMS server for
 * this terminal's setup by serial number, fills the credential text boxes, saves them and can then
 * start the WebSocket connection. A flush sends unsent statistics rows from DbHelper through
 * _wsProcessor and marks each row as sent after a successful send, with _statsFlushLock and
 * _isFlushingUnsentStats stopping overlapping flushes.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using System.IO;
using System.Drawing.Imaging;
using System.Management;
using System.Net.Http;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WebSocket4Net;
using DualQrScreen.Common;

namespace DualQrScreen
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Runs until the token is cancelled. Each pass creates a fresh inbound pipe instance (max
        /// instances -1, the system maximum), serves one client and disposes it before looping.
        /// </summary>
        private async Task StartAdminIpcPipeServerAsync(System.Threading.CancellationToken token)
        {
            while (!token.IsCancellationRequested)
            {
                try
                {
                    using (System.IO.Pipes.NamedPipeServerStream pipeServer = new System.IO.Pipes.NamedPipeServerStream("FastCatalogAdminPipe", System.IO.Pipes.PipeDirection.In, -1, System.IO.Pipes.PipeTransmissionMode.Byte, System.IO.Pipes.PipeOptions.Asynchronous))
                    {
                        // Cancellation while waiting throws OperationCanceledException, which ends
                        // the loop below.
                        await pipeServer.WaitForConnectionAsync(token);
                        using (System.IO.StreamReader reader = new System.IO.StreamReader(pipeServer, System.Text.Encoding.UTF8))
                        {
                            // Only the first line is read and the rest is dropped on dispose; a
                            // client that closes without writing yields null, which the whitespace
                            // check skips.
                            string msg = await reader.ReadLineAsync();
                            if (!string.IsNullOrWhiteSpace(msg))
                            {
                                this.ProcessAdminIpcMessage(msg);
                            }
                        }
                    }
                }
                catch (OperationCanceledException)
                {
                    break;
                }
                catch (Exception)
                {
                    // Any other error pauses 200 ms before the pipe is recreated; cancellation
                    // during that pause also exits the loop.
                    try
                    {
                        await Task.Delay(200, token);
                    }
                    catch
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when the server reports success. isSilent suppresses the message boxes
        /// but not the log lines, and autoConnectAfter starts the WebSocket only on success.
        /// </summary>
        private async Task<bool> FetchTmsTerminalSetupAsync(bool isSilent = false, bool autoConnectAfter = false)
        {
            this.btnFetchCred.Enabled = false;
            string serial = this.txtUniqueNumber.Text.Trim();
            // An empty serial box is filled with the hardware serial, so the box and the request
            // use the same value.
            if (string.IsNullOrEmpty(serial))
            {
                serial = HardwareInfo.GetDeviceSerialNumber();
                this.txtUniqueNumber.Text = serial;
            }

            AppendTmsLog($"🔗 TMS 서버 자동 조회 연동 중... (하드웨어 시리얼 번호: {serial})");
            try
            {
                string url = $"/terminalSetup?uniqueNumber={serial}";

                var response = await _httpClient.GetAsync(url);
                var responseString = await response.Content.ReadAsStringAsync();
                
                // The regex masks the encKey value before logging, e.g. "encKey":"abc" is logged
                // as "encKey":"****".
                AppendTmsLog($"📥 [TMS 서버 응답 수신 원본 기록]: {System.Text.RegularExpressions.Regex.Replace(responseString ?? "", "(\"encKey\"\\s*:\\s*\")[^\"]*\"", "$1****\"")}");
                
                // A body that is not a JSON object throws here and ends in the catch, returning
                // false.
                JObject json = JObject.Parse(responseString);
                bool isSuccess = false;
                // "success" wins; "result" is read only when "success" is missing or not a
                // boolean, and if neither parses the result is failure.
                if (json["success"] != null && bool.TryParse(json["success"].ToString(), out bool s1)) isSuccess = s1;
                else if (json["result"] != null && bool.TryParse(json["result"].ToString(), out bool s2)) isSuccess = s2;

                if (isSuccess)
                {
                    this.txtMerchantId.Text = json["storeId"]?.ToString() ?? "";
                    this.txtKey.Text = json["encKey"]?.ToString() ?? "";
                    this.txtPosName.Text = json["terminalNo"]?.ToString() ?? "";
                    _tmsSerialId = json["serialId"]?.ToString() ?? "";

                    // Settings are saved before the optional connect, so a connect failure does
                    // not lose them.
                    this.SaveTmsSettings();
                    AppendTmsLog($"✅ TMS 설정 자동 로드 완료! (단말 번호: {txtPosName.Text}, 가맹점 번호: {txtMerchantId.Text}");

                    if (autoConnectAfter)
                    {
                        this.StartWebSocketConnection();
                    }

                    return true;
                }
                else
                {
                    // Falls back from "message" to "msg" to a fixed text.
                    string msg = json["message"]?.ToString() ?? json["msg"]?.ToString() ?? "알 수 없는 오류";
                    AppendTmsLog($"❌ 승인 필요 또는 조회 실패: {msg}");
                    if (!isSilent)
                    {
                        MessageBox.Show($"⏳ TMS 서버 승인 대기 중입니다.\n\n[응답 메시지: {msg}]\n관리자에게 이 단말기 시리얼번호({serial}) 등록 승인을 요청해 주세요.", "단말 승인 대기", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    return false;
                }
            }
            catch (Exception ex)
            {
                AppendTmsLog($"❌ 자동 설정 조회 중 예외 발생: {ex.Message}");
                if (!isSilent)
                {
                    MessageBox.Show($"TMS 서버 조회 오류가 발생했습니다.\n[상세 원인]: {ex.Message}", "연결 오류", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return false;
            }
            finally
            {
                // Runs on every path, including exceptions, so the button is never left disabled.
                this.btnFetchCred.Enabled = true;
            }
        }

        private async Task FlushUnsentStatisticsAsync()
        {
            // Returns before the flag is set, so no reset is needed on this path.
            if (_wsProcessor == null || !_wsProcessor.IsConnected) return;

            lock (_statsFlushLock)
            {
                // Test-and-set under the lock: a concurrent second call returns here, before the
                // try, so its exit does not clear the running flush's flag.
                if (_isFlushingUnsentStats) return;
                _isFlushingUnsentStats = true;
            }

            try
            {
                var unsent = DbHelper.GetUnsentStatistics();
                if (unsent == null || unsent.Count == 0) return;

                AppendTmsLog($"📡 누적된 미전송 통계 오프라인 큐 {unsent.Count}건을 서버로 일괄 동기화(마지막 Push 1건만 최신화로 교정된 데이터) 중...");

                foreach (var stat in unsent)
                {
                    // The connection is checked per row; rows not reached stay unsent for a later
                    // flush.
                    if (_wsProcessor == null || !_wsProcessor.IsConnected)
                    {
                        AppendTmsLog("⚠️ 소켓 끊김으로 인해 일괄 동기화가 일시 중단되었습니다. (재연결 시 자동 재개됩니다)");
                        break;
                    }

                    var statModel = DbHelper.BuildStatisticsModel(stat, "ticketFlushed");
                    
                    if (statModel != null)
                    {
                        string frame = JsonConvert.SerializeObject(statModel);
                        
                        // A row is marked only when SendPacket returns true. Failed rows, and rows
                        // whose model is null, stay unsent and are picked up again next time.
                        if (_wsProcessor.SendPacket(frame, $"미전송분전송 - 일자:[{stat.FormattedDate}] 코드:[{stat.CatalogId}] 스케줄:[{stat.ScheduleId}]"))
                        {
                            DbHelper.MarkStatisticsAsSent(stat.Date, stat.CatalogId, stat.ScheduleId);
                        }
                    }
                    // Paces sends at 100 ms, e.g. 50 rows take at least 5 seconds.
                    await Task.Delay(100);
                }

                if (tabControlMain != null && !tabControlMain.IsDisposed && tabControlMain.SelectedTab == tabStatistics)
                {
                    // The grid refresh is queued through BeginInvoke and happens only while the
                    // statistics tab is showing.
                    this.BeginInvoke(new Action(() => btnSearchStats_Click(null, null)));
                }
            }
            catch (Exception ex)
            {
                AppendTmsLog($"❌ 미전송 통계 동기화 중 예외 발생: {ex.Message}");
            }
            finally
            {
                lock (_statsFlushLock)
                {
                    _isFlushingUnsentStats = false;
                }
            }
        }
    }
}
