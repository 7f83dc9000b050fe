using System;
using System.Collections.Generic;
using System.Drawing;
using System.Media;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DualQrScreen.Common;

namespace DualQrScreen
{
    public partial class Form1
    {
        private void ShowCustomDimensionsDialog()
        {
            using (Form dlg = new Form())
            {
                bool isVertical = cmbSplitOrientation.SelectedIndex == 1;

                dlg.Text         = isVertical ? "Vertical Split — BS4 9999-1:2017"
                                              : "Horizontal Split — BS4 9999-1:2017";
                dlg.FormBorderStyle = FormBorderStyle.FixedDialog;
                dlg.MaximizeBox  = false;
                dlg.MinimizeBox  = false;
                dlg.StartPosition = FormStartPosition.CenterParent;
                dlg.ClientSize   = new Size(540, 420);
                dlg.Font         = new Font("Segoe UI", 9.5f);
                dlg.BackColor    = Color.FromArgb(250, 251, 253);

                Label lblTitle = new Label
                {
                    Text     = "Banner Size Calculator (Aspect Ratio 4:1, Land >32%, HTML ≤65%)",
                    Location = new Point(16, 14),
                    Size     = new Size(508, 40),
                    Font     = new Font("Segoe UI", 9.5f, FontStyle.Bold),
                    ForeColor = Color.FromArgb(26, 35, 126)
                };
                dlg.Controls.Add(lblTitle);

                Panel unitPanel    = new Panel { Location = new Point(16, 56), Size = new Size(508, 30) };
                Label lblUnit      = new Label { Text = "Measurement Unit:", Location = new Point(0, 5), AutoSize = true, Font = new Font("Segoe UI", 9.5f, FontStyle.Bold) };
                RadioButton rbCm   = new RadioButton { Text = "Centimetres (cm)", Location = new Point(60, 3), AutoSize = true, Checked = true };
                RadioButton rbPx   = new RadioButton { Text = "Screen Pixels (px)", Location = new Point(210, 3), AutoSize = true };
                RadioButton rbInch = new RadioButton { Text = "Inches (in)", Location = new Point(320, 3), AutoSize = true };
                unitPanel.Controls.AddRange(new Control[] { lblUnit, rbCm, rbPx, rbInch });
                dlg.Controls.Add(unitPanel);

                GroupBox gbKey = new GroupBox
                {
                    Text     = "Key Dimensions",
                    Location = new Point(16, 92),
                    Size     = new Size(508, 140),
                    Font     = new Font("Segoe UI", 9f, FontStyle.Bold)
                };
                Label lblTotalW = new Label { Text = "Total Width:", Location = new Point(20, 28), AutoSize = true, Font = new Font("Segoe UI", 9f, FontStyle.Regular) };
                NumericUpDown numTotalW = new NumericUpDown
                {
                    Location       = new Point(160, 25),
                    Size           = new Size(110, 24),
                    DecimalPlaces  = 2,
                    Minimum        = 0.01m,
                    Maximum        = 100000m,
                    Value          = isVertical ? 34.00m : 60.00m,
                    Font           = new Font("Segoe UI", 9.5f, FontStyle.Regular)
                };
                Label lblUnitW = new Label { Text = "cm", Location = new Point(275, 28), AutoSize = true, Font = new Font("Segoe UI", 9f, FontStyle.Regular) };

                Label lblH   = new Label { Text = "Total Height:", Location = new Point(20, 62), AutoSize = true, Font = new Font("Segoe UI", 9f, FontStyle.Regular) };
                NumericUpDown numHeight = new NumericUpDown
                {
                    Location       = new Point(160, 59),
                    Size           = new Size(110, 24),
                    DecimalPlaces  = 2,
                    Minimum        = 0.01m,
                    Maximum        = 100000m,
                    Value          = isVertical ? 60.00m : 34.00m,
                    Font           = new Font("Segoe UI", 9.5f, FontStyle.Regular)
                };
                Label lblUnitH = new Label { Text = "cm", Location = new Point(275, 62), AutoSize = true, Font = new Font("Segoe UI", 9f, FontStyle.Regular) };

                CheckBox chkSquare = new CheckBox
                {
                    Text      = isVertical ? "Adjacent Width (Left & Right):" : "Adjacent Height (Top & Bottom):",
                    Location  = new Point(20, 98),
                    AutoSize  = true,
                    Checked   = true,
                    Font      = new Font("Segoe UI", 9f, FontStyle.Bold),
                    ForeColor = Color.FromArgb(40, 80, 160)
                };
                Label lblAdW = new Label
                {
                    Text     = isVertical ? "Side Width:" : "Side Height:",
                    Location = new Point(300, 98),
                    AutoSize = true,
                    Font     = new Font("Segoe UI", 9f, FontStyle.Regular),
                    Visible  = false
                };
                NumericUpDown numAdW = new NumericUpDown
                {
                    Location       = new Point(380, 95),
                    Size           = new Size(80, 24),
                    DecimalPlaces  = 2,
                    Minimum        = 0.01m,
                    Maximum        = 100000m,
                    Value          = 34.00m,
                    Visible        = false,
                    Font           = new Font("Segoe UI", 9.5f, FontStyle.Regular)
                };
                Label lblUnitAd = new Label
                {
                    Text     = "cm",
                    Location = new Point(465, 98),
                    AutoSize = true,
                    Font     = new Font("Segoe UI", 9f, FontStyle.Regular),
                    Visible  = false
                };

                gbKey.Controls.AddRange(new Control[] { lblTotalW, numTotalW, lblUnitW, lblH, numHeight, lblUnitH, chkSquare, lblAdW, numAdW, lblUnitAd });
                dlg.Controls.Add(gbKey);

                Panel calcPanel = new Panel
                {
                    Location    = new Point(16, 240),
                    Size        = new Size(508, 115),
                    BackColor   = Color.White,
                    BorderStyle = BorderStyle.FixedSingle
                };
                Label lblCalcFormula = new Label
                {
                    Location  = new Point(14, 10),
                    Size      = new Size(478, 20),
                    Font      = new Font("Segoe UI", 9f, FontStyle.Italic),
                    ForeColor = Color.FromArgb(80, 80, 80)
                };
                Label lblCalcAds = new Label
                {
                    Location  = new Point(14, 36),
                    Size      = new Size(478, 24),
                    Font      = new Font("Segoe UI", 10f, FontStyle.Bold),
                    ForeColor = Color.FromArgb(26, 35, 126)
                };
                Label lblCalcHtml = new Label
                {
                    Location  = new Point(14, 64),
                    Size      = new Size(478, 24),
                    Font      = new Font("Segoe UI", 10f, FontStyle.Bold),
                    ForeColor = Color.FromArgb(40, 120, 40)
                };
                Label lblRemainingNote = new Label
                {
                    Location  = new Point(14, 90),
                    Size      = new Size(478, 18),
                    Font      = new Font("Segoe UI", 8.5f, FontStyle.Regular),
                    ForeColor = Color.FromArgb(100, 100, 100)
                };
                calcPanel.Controls.AddRange(new Control[] { lblCalcFormula, lblCalcAds, lblCalcHtml, lblRemainingNote });
                dlg.Controls.Add(calcPanel);

                Button btnApply = new Button
                {
                    Text      = "Apply Dimensions",
                    Location  = new Point(274, 368),
                    Size      = new Size(150, 34),
                    BackColor = Color.FromArgb(26, 35, 126),
                    ForeColor = Color.White,
                    FlatStyle = FlatStyle.Flat,
                    Font      = new Font("Segoe UI", 9.5f, FontStyle.Bold),
                    Cursor    = Cursors.Hand,
                    DialogResult = DialogResult.OK
                };
                btnApply.FlatAppearance.BorderSize = 0;

                Button btnCancel = new Button
                {
                    Text         = "Cancel",
                    Location     = new Point(434, 368),
                    Size         = new Size(90, 34),
                    FlatStyle    = FlatStyle.System,
                    DialogResult = DialogResult.Cancel
                };

                dlg.Controls.AddRange(new Control[] { btnApply, btnCancel });
                dlg.AcceptButton = btnApply;
                dlg.CancelButton = btnCancel;

                decimal currentAdsPct  = 56.6667m;
                decimal currentHtmlPct = 43.3333m;

                Action updateCalculations = () =>
                {
                    List<string> errors = new List<string>();
                    bool aspectOk       = (isVertical ? numTotalW.Value / numHeight.Value : numHeight.Value / numTotalW.Value) >= 4.0m;
                    if (!aspectOk) errors.Add("Aspect ratio must be at least 4:1.");

                    decimal adSz = 0m;
                    if (isVertical)
                    {
                        adSz = chkSquare.Checked ? numHeight.Value : numAdW.Value;
                    }
                    else
                    {
                        adSz = chkSquare.Checked ? numTotalW.Value : numAdW.Value;
                    }

                    if (isVertical && chkSquare.Checked && numTotalW.Value <= numHeight.Value)
                        errors.Add("Total width must be greater than total height for vertical layout.");
                    if (!isVertical && chkSquare.Checked && numHeight.Value <= numTotalW.Value)
                        errors.Add("Total height must be greater than total width for horizontal layout.");

                    decimal adsSpace       = Math.Round(adSz * 2m, 2);
                    decimal halfSpace      = isVertical ? (numTotalW.Value - adsSpace) / 2m : (numHeight.Value - adsSpace) / 2m;
                    decimal landSpace      = Math.Round(halfSpace * 0.475m, 2);
                    decimal htmlSpace      = Math.Round(halfSpace * 0.525m, 2);
                    decimal htmlPct        = isVertical ? htmlSpace / numTotalW.Value : htmlSpace / numHeight.Value;
                    currentAdsPct          = isVertical ? adsSpace / numTotalW.Value : adsSpace / numHeight.Value;
                    currentHtmlPct         = htmlPct;

                    if (htmlPct > 0.65m)
                        errors.Add(string.Format("HTML content ({0:P2}) exceeds the 65% limit.", htmlPct));

                    if (isVertical)
                        lblCalcFormula.Text = string.Format(
                            "(W - 2×Ads) ÷ 2 = ({0:F2} - {1:F2}) ÷ 2 = {2:F2} {3} → Land: {4:F2}, HTML: {5:F2}",
                            numTotalW.Value, adsSpace, halfSpace, rbCm.Checked ? "cm" : rbPx.Checked ? "px" : "in", landSpace, htmlSpace);
                    else
                        lblCalcFormula.Text = string.Format(
                            "(H - 2×Ads) ÷ 2 = ({0:F2} - {1:F2}) ÷ 2 = {2:F2} {3} → Land: {4:F2}, HTML: {5:F2}",
                            numHeight.Value, adsSpace, halfSpace, rbCm.Checked ? "cm" : rbPx.Checked ? "px" : "in", landSpace, htmlSpace);

                    lblCalcAds.Text     = string.Format("Total Ads: {0:F2}  ({1:P2} ≥ 32%)", adsSpace, currentAdsPct);
                    lblCalcHtml.Text    = string.Format("HTML Content: {0:F2}  ({1:P2} ≤ 65%)", htmlSpace, htmlPct);
                    lblRemainingNote.Text = string.Format("Remaining Land (47.5%): {0:F2}  |  Remaining HTML (52.5%): {1:F2}", landSpace, htmlSpace);

                    btnApply.Enabled         = errors.Count == 0;
                    btnApply.BackColor       = errors.Count == 0 ? Color.FromArgb(26, 35, 126) : Color.Silver;
                    lblCalcFormula.ForeColor = aspectOk ? Color.FromArgb(80, 80, 80) : Color.Crimson;
                    lblCalcHtml.ForeColor    = htmlPct > 0.65m ? Color.Crimson : Color.FromArgb(40, 120, 40);
                    chkSquare.Text           = isVertical ? "Adjacent Width (Left & Right):" : "Adjacent Height (Top & Bottom):";
                };

                rbCm.CheckedChanged   += (s, e) => { lblUnitW.Text = "cm"; lblUnitH.Text = "cm"; lblUnitAd.Text = "cm"; updateCalculations(); };
                rbPx.CheckedChanged   += (s, e) => { lblUnitW.Text = "px"; lblUnitH.Text = "px"; lblUnitAd.Text = "px"; updateCalculations(); };
                rbInch.CheckedChanged += (s, e) => { lblUnitW.Text = "in"; lblUnitH.Text = "in"; lblUnitAd.Text = "in"; updateCalculations(); };

                chkSquare.CheckedChanged += (s, e) =>
                {
                    lblAdW.Visible  = !chkSquare.Checked;
                    numAdW.Visible  = !chkSquare.Checked;
                    lblUnitAd.Visible = !chkSquare.Checked;
                    updateCalculations();
                };

                numTotalW.ValueChanged += (s, e) =>
                {
                    if (isVertical && chkSquare.Checked)
                    {
                        if (numTotalW.Value <= numHeight.Value) { SystemSounds.Beep.Play(); numTotalW.Value = numHeight.Value + 0.01m; }
                        if (numTotalW.Value < 4.0m) numTotalW.Value = 4.0m;
                    }
                    updateCalculations();
                };

                numHeight.ValueChanged += (s, e) =>
                {
                    if (!isVertical && chkSquare.Checked)
                    {
                        if (numHeight.Value <= numTotalW.Value) { SystemSounds.Beep.Play(); numHeight.Value = numTotalW.Value + 0.01m; }
                        if (numHeight.Value < 4.0m) numHeight.Value = 4.0m;
                    }
                    updateCalculations();
                };

                numAdW.ValueChanged += (s, e) =>
                {
                    if (!isVertical && numAdW.Value >= numHeight.Value)
                    { SystemSounds.Beep.Play(); numAdW.Value = numHeight.Value - 0.01m; }
                    else if (isVertical && numAdW.Value >= numTotalW.Value)
                    { SystemSounds.Beep.Play(); numAdW.Value = numTotalW.Value - 0.01m; }
                    updateCalculations();
                };

                updateCalculations();

                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    string unitSuffix = rbCm.Checked ? "cm" : rbPx.Checked ? "px" : "in";
                    ApplyCalculatedPercentages(currentAdsPct * 100m, currentHtmlPct * 100m,
                        $"Total size: {numTotalW.Value}w × {numHeight.Value}h {unitSuffix}");
                }
            }
        }

        private void ApplyLogColors()
        {
            _logBackColor         = DbHelper.GetLogBackColor();
            _logNormalForeColor   = DbHelper.GetLogNormalForeColor();
            _logSearchForeColor   = DbHelper.GetLogSearchForeColor();

            txtCentralTmsLog.BackColor    = _logBackColor;
            txtClientActivityLog.BackColor = _logBackColor;

            UpdateTmsLogDisplay();
            UpdateClientActivityLogDisplay();
        }

        private void UpdateColorSettingsPreview()
        {
            if (pnlLogBackColorPreview == null || pnlLogNormalForeColorPreview == null || pnlLogSearchForeColorPreview == null)
                return;

            pnlLogBackColorPreview.BackColor        = _tempLogBackColor;
            pnlLogNormalForeColorPreview.BackColor  = _tempLogNormalForeColor;
            pnlLogSearchForeColorPreview.BackColor  = _tempLogSearchForeColor;

            if (pnlLogPreview != null) pnlLogPreview.BackColor   = _tempLogBackColor;
            if (lblPreviewNormal != null) lblPreviewNormal.ForeColor = _tempLogNormalForeColor;
            if (lblPreviewSearch != null) lblPreviewSearch.ForeColor = _tempLogSearchForeColor;
        }

        private void btnPickLogBackColor_Click(object sender, EventArgs e)
        {
            PickLogBackColor();
        }

        private void pnlLogBackColorPreview_Click(object sender, EventArgs e)
        {
            PickLogBackColor();
        }

        private void PickLogBackColor()
        {
            using (ColorDialog colorDialog = new ColorDialog())
            {
                colorDialog.Color    = _tempLogBackColor;
                colorDialog.FullOpen = true;
                colorDialog.AnyColor = true;

                if (colorDialog.ShowDialog(this) == DialogResult.OK)
                {
                    _tempLogBackColor = colorDialog.Color;
                    UpdateColorSettingsPreview();
                }
            }
        }

        private void btnPickLogNormalForeColor_Click(object sender, EventArgs e)
        {
            PickLogNormalForeColor();
        }

        private void pnlLogNormalForeColorPreview_Click(object sender, EventArgs e)
        {
            PickLogNormalForeColor();
        }

        private void PickLogNormalForeColor()
        {
            using (ColorDialog colorDialog = new ColorDialog())
            {
                colorDialog.Color    = _tempLogNormalForeColor;
                colorDialog.FullOpen = true;
                colorDialog.AnyColor = true;

                if (colorDialog.ShowDialog(this) == DialogResult.OK)
                {
                    _tempLogNormalForeColor = colorDialog.Color;
                    UpdateColorSettingsPreview();
                }
            }
        }

        private void btnPickLogSearchForeColor_Click(object sender, EventArgs e)
        {
            PickLogSearchForeColor();
        }

        private void pnlLogSearchForeColorPreview_Click(object sender, EventArgs e)
        {
            PickLogSearchForeColor();
        }

        private void PickLogSearchForeColor()
        {
            using (ColorDialog colorDialog = new ColorDialog())
            {
                colorDialog.Color    = _tempLogSearchForeColor;
                colorDialog.FullOpen = true;
                colorDialog.AnyColor = true;

                if (colorDialog.ShowDialog(this) == DialogResult.OK)
                {
                    _tempLogSearchForeColor = colorDialog.Color;
                    UpdateColorSettingsPreview();
                }
            }
        }

        private void btnResetLogColors_Click(object sender, EventArgs e)
        {
            _tempLogBackColor       = Color.Black;
            _tempLogNormalForeColor = Color.LimeGreen;
            _tempLogSearchForeColor = Color.DeepSkyBlue;
            UpdateColorSettingsPreview();
        }

        private void InitializeApiTester()
        {
            _apiPresets.Clear();
            
            _apiPresets.Add(new ApiPresetItem { DisplayName = "Heartbeat (/TmsService/GetHeartbeat)", ScreenName = "TmsService.GetHeartbeat", DefaultJson = "{\r\n  \"LicenceKey\": \"\",\r\n  \"Version\": \"23.6.418.0\",\r\n  \"TransactionName\": \"\",\r\n  \"ScreenName\": \"TmsService.GetHeartbeat\",\r\n  \"ChannelID\": \"CS\",\r\n  \"ActivationToken\": \"<ACTIVATION_TOKEN>\",\r\n  \"ActionLog\": \"\",\r\n  \"ActionID\": \"\"\r\n}" });
            _apiPresets.Add(new ApiPresetItem { DisplayName = "Screen Count (/TmsService/GetScreenCount)", ScreenName = "TmsService.GetScreenCount", DefaultJson = "{\r\n  \"LicenceKey\": \"\",\r\n  \"Version\": \"23.6.418.0\",\r\n  \"TransactionName\": \"\",\r\n  \"ScreenName\": \"TmsService.GetScreenCount\",\r\n  \"ChannelID\": \"CS\",\r\n  \"ActivationToken\": \"<ACTIVATION_TOKEN>\",\r\n  \"ActionLog\": \"\",\r\n  \"ActionID\": \"\"\r\n}" });
            _apiPresets.Add(new ApiPresetItem { DisplayName = "Directory (/TmsService/GetScreenDirectory)", ScreenName = "TmsService.GetScreenDirectory", DefaultJson = "{\r\n  \"LicenceKey\": \"\",\r\n  \"Version\": \"23.6.418.0\",\r\n  \"TransactionName\": \"\",\r\n  \"ScreenName\": \"TmsService.GetScreenDirectory\",\r\n  \"ChannelID\": \"CS\",\r\n  \"ActivationToken\": \"<ACTIVATION_TOKEN>\",\r\n  \"ActionLog\": \"\",\r\n  \"ActionID\": \"\"\r\n}\r\n" });
            _apiPresets.Add(new ApiPresetItem { DisplayName = "CS Local (/TmsService/GetScreenDirectoryForCS)", ScreenName = "TmsService.GetScreenDirectoryForCS", DefaultJson = "{\r\n  \"LicenceKey\": \"\",\r\n  \"Version\": \"23.6.418.0\",\r\n  \"TransactionName\": \"\",\r\n  \"ScreenName\": \"TmsService.GetScreenDirectoryForCS\",\r\n  \"ChannelID\": \"CS\",\r\n  \"ActivationToken\": \"\",\r\n  \"ActionLog\": \"\",\r\n  \"ActionID\": \"\"\r\n}" });
            _apiPresets.Add(new ApiPresetItem { DisplayName = "Push News (/TmsService/PushNewsScreenContent)", ScreenName = "TmsService.PushNewsScreenContent", DefaultJson = "{\r\n  \"LicenceKey\": \"\",\r\n  \"Version\": \"23.6.418.0\",\r\n  \"TransactionName\": \"\",\r\n  \"ScreenName\": \"TmsService.PushNewsScreenContent\",\r\n  \"ChannelID\": \"CS\",\r\n  \"ActivationToken\": \"<ACTIVATION_TOKEN>\",\r\n  \"NewsList\": [\r\n    {\r\n      \"NewsURL\": \"https://tms.example/api/ScreenImages.aspx?IdValue=CSTest1516NE&IdType=AgentName&Screen=13\",\r\n      \"ContentID\": \"2513241316\",\r\n      \"AgentID\": 7,\r\n      \"AgentTypeID\": 1,\r\n      \"NewsCategory\": 281,\r\n      \"NewsDesc\": \"Intl Launch Bullion - ?????? - ????? ?????\",\r\n      \"StartDate\": \"2026-01-01 00:00:00\",\r\n      \"EndDate\": \"2026-12-31 23:59:59\",\r\n      \"ShowTimeStart\": null,\r\n      \"ShowTimeEnd\": null,\r\n      \"HasReference\": false,\r\n      \"RefCode\": 0,\r\n      \"ProgressiveScrollSpeed\": 0,\r\n      \"StopMediaAtTheEndOfEachLoop\": false\r\n    }\r\n  ],\r\n  \"ActionLog\": \"\",\r\n  \"ActionID\": \"\"\r\n}" });
            _apiPresets.Add(new ApiPresetItem { DisplayName = "QR Split Replace (ClientWeb)", ScreenName = "ClientWeb.ReplaceContentForQRView", DefaultJson = "{\r\n  \"LicenceKey\": \"\",\r\n  \"Version\": \"23.6.418.0\",\r\n  \"TransactionName\": \"\",\r\n  \"ScreenName\": \"ClientWeb.ReplaceContentForQRView\",\r\n  \"ChannelID\": \"CS\",\r\n  \"ActivationToken\": \"\",\r\n  \"ActionLog\": \"\",\r\n  \"ActionID\": \"\",\r\n  \"quantity\": 14,\r\n  \"layout\": \"50-50\",\r\n  \"orientation\": \"1\",\r\n  \"dimensions\": {\r\n    \"adsWidth\": \"54.38\",\r\n    \"adsHeight\": \"100\",\r\n    \"contentWidth\": \"45.62\",\r\n    \"contentHeight\": \"100\"\r\n  },\r\n  \"urlList\": [\r\n    {\r\n      \"url\": \"https://tms.example/api/ScreenImages.aspx?ImageUID=admin&IdValue=ABCHK0017020151&IdType=AgentCode&Screen=1&ChannelId=CS\",\r\n      \"adUrlList\": [\r\n        \"https://box3.example/EPOS3/EPADS3W1065H2121MPourStock.html\",\r\n        \"https://tms.example/api/ScreenImages.aspx?ImageUID=admin&IdValue=qr002%2040SFCLCNY&IdType=TmsAppAgentCodeQrScreen&ChannelId=CS\"\r\n      ]\r\n    },\r\n    {\r\n      \"url\": \"https://tms.example/api/ScreenImages.aspx?ImageUID=admin&IdValue=ABCHK0017020151&IdType=AgentCode&Screen=2&ChannelId=CS\",\r\n      \"adUrlList\": [\r\n        \"https://tms.example/api/ScreenImages.aspx?ImageUID=admin&IdValue=qr002%2040SFCLCNY&IdType=TmsAppAgentCodeQrScreen&ChannelId=CS\"\r\n      ]\r\n    }\r\n  ],\r\n  \"datetimeFormatIndex\": \"2\",\r\n  \"datetimeFormat\": \"yyyy年MM月dd号 HH:mm:ss\",\r\n  \"textColor1\": \". c00\"\r\n}" });
            _apiPresets.Add(new ApiPresetItem { DisplayName = "QR TraderInfo Data Update (ClientWeb)", ScreenName = "ClientWeb.TraderInfoDataUpdate", DefaultJson = "{\r\n  \"LicenceKey\": \"\",\r\n  \"Version\": \"23.6.418.0\",\r\n  \"TransactionName\": \"\",\r\n  \"ScreenName\": \"ClientWeb.TraderInfoDataUpdate\",\r\n  \"ChannelID\": \"CS\",\r\n  \"ActivationToken\": \"<ACTIVATION_TOKEN>\",\r\n  \"ActionLog\": \"\",\r\n  \"ActionID\": \"\",\r\n  \"QRScreenCode\": \"qr002 40SFCLCNY\",\r\n  \"TraderInfoLastID\": 85587\r\n}" });
            _apiPresets.Add(new ApiPresetItem { DisplayName = "QR Data Refresh (ClientWeb)", ScreenName = "ClientWeb.DataRefresh", DefaultJson = "{\r\n  \"LicenceKey\": \"\",\r\n  \"Version\": \"23.6.418.0\",\r\n  \"TransactionName\": \"\",\r\n  \"ScreenName\": \"ClientWeb.DataRefresh\",\r\n  \"ChannelID\": \"CS\",\r\n  \"ActivationToken\": \"\",\r\n  \"ActionLog\": \"\",\r\n  \"ActionID\": \"\",\r\n  \"NewsLastID\": 173030,\r\n  \"TraderInfoLastID\": 85586\r\n}" });
            _apiPresets.Add(new ApiPresetItem { DisplayName = "QR Query New Screen Version (ClientWeb)", ScreenName = "ClientWeb.QrQueryNewScreenVersion", DefaultJson = "{\r\n  \"LicenceKey\": \"\",\r\n  \"Version\": \"23.6.418.0\",\r\n  \"TransactionName\": \"\",\r\n  \"ScreenName\": \"ClientWeb.QrQueryNewScreenVersion\",\r\n  \"ChannelID\": \"CS\",\r\n  \"ActivationToken\": \"<ACTIVATION_TOKEN>\",\r\n  \"ActionLog\": \"\",\r\n  \"ActionID\": \"\",\r\n  \"QRScreenCode\": \"qr002 40SFCLCNY\",\r\n  \"QRScreenVersion\": \"e8f6765a386c7bfeb5fc1658d897b6be\"\r\n}" });
            _apiPresets.Add(new ApiPresetItem { DisplayName = "Remote Screen (/TmsService/GetRemoteScreenDirectory)", ScreenName = "TmsService.GetRemoteScreenDirectory", DefaultJson = "{\r\n  \"LicenceKey\": \"\",\r\n  \"Version\": \"23.6.418.0\",\r\n  \"TransactionName\": \"\",\r\n  \"ScreenName\": \"TmsService.GetRemoteScreenDirectory\",\r\n  \"ChannelID\": \"CS\",\r\n  \"ActivationToken\": \"<ACTIVATION_TOKEN>\",\r\n  \"RemoteScreenID\": 0,\r\n  \"ActionLog\": \"\",\r\n  \"ActionID\": \"\"\r\n}" });
            _apiPresets.Add(new ApiPresetItem { DisplayName = "Rate Catalog (/TmsService/GetRateCatalog)", ScreenName = "TmsService.GetRateCatalog", DefaultJson = "{\r\n  \"LicenceKey\": \"\",\r\n  \"Version\": \"23.6.418.0\",\r\n  \"TransactionName\": \"\",\r\n  \"ScreenName\": \"TmsService.GetRateCatalog\",\r\n  \"ChannelID\": \"CS\",\r\n  \"ActivationToken\": \"\",\r\n  \"ActionLog\": \"\",\r\n  \"ActionID\": \"\"\r\n}" });
            _apiPresets.Add(new ApiPresetItem { DisplayName = "System Config (/TmsService/GetSystemConfig)", ScreenName = "TmsService.GetSystemConfig", DefaultJson = "{\r\n  \"LicenceKey\": \"\",\r\n  \"Version\": \"23.6.418.0\",\r\n  \"TransactionName\": \"\",\r\n  \"ScreenName\": \"TmsService.GetSystemConfig\",\r\n  \"ChannelID\": \"CS\",\r\n  \"ActivationToken\": \"<ACTIVATION_TOKEN>\",\r\n  \"ActionLog\": \"\",\r\n  \"ActionID\": \"\"\r\n}" });

            lstApiPresets.DataSource = null;
            lstApiPresets.DataSource = _apiPresets;
            if (lstApiPresets.Items.Count > 0)
            {
                lstApiPresets.SelectedIndex = 0;
            }
            UpdateApiEndpointDisplay();
        }

        private void UpdateApiEndpointDisplay()
        {
            try
            {
                int port = DbHelper.GetHttpPort();
                lblApiEndpointInfo.Text = string.Format("Target Endpoint: POST http://127.0.0.1:{0}/ExternalService.aspx", port);
            }
            catch { }
        }

        private void lstApiPresets_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstApiPresets.SelectedItem is ApiPresetItem item)
            {
                txtApiJsonRequest.Text = item.DefaultJson;
            }
        }

        private void btnFormatJson_Click(object sender, EventArgs e)
        {
            string json = txtApiJsonRequest.Text.Trim();
            if (string.IsNullOrEmpty(json)) return;
            try
            {
                JToken parsedJson = JToken.Parse(json);
                txtApiJsonRequest.Text = parsedJson.ToString(Formatting.Indented);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Invalid JSON format:\n" + ex.Message, "Format Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnResetPreset_Click(object sender, EventArgs e)
        {
            if (lstApiPresets.SelectedItem is ApiPresetItem item)
            {
                txtApiJsonRequest.Text = item.DefaultJson;
            }
        }

        private void btnClearResponse_Click(object sender, EventArgs e)
        {
            txtApiResponse.Clear();
            lblApiResponseStatus.Text = "Response idle";
            lblApiResponseStatus.ForeColor = Color.FromArgb(60, 60, 60);
        }

        private async void btnSendApiRequest_Click(object sender, EventArgs e)
        {
            string json = txtApiJsonRequest.Text.Trim();
            if (string.IsNullOrEmpty(json))
            {
                MessageBox.Show("Please enter a valid JSON request.", "Empty Request", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            btnSendApiRequest.Enabled = false;
            lblApiResponseStatus.Text = "Sending request...";
            lblApiResponseStatus.ForeColor = Color.FromArgb(255, 152, 0);
            txtApiResponse.Clear();

            try
            {
                int port = DbHelper.GetHttpPort();
                string endpoint = string.Format("http://127.0.0.1:{0}/ExternalService.aspx", port);

                using (HttpClient client = new HttpClient())
                {
                    client.Timeout = TimeSpan.FromSeconds(30);
                    StringContent content = new StringContent(json, System.Text.Encoding.UTF8, "application/json");
                    HttpResponseMessage response = await client.PostAsync(endpoint, content);
                    string responseBody = await response.Content.ReadAsStringAsync();

                    if (response.IsSuccessStatusCode)
                    {
                        lblApiResponseStatus.Text = string.Format("Success: HTTP {0} {1}", (int)response.StatusCode, response.StatusCode);
                        lblApiResponseStatus.ForeColor = Color.FromArgb(46, 125, 50);

                        string formattedResponse = responseBody;
                        try
                        {
                            JToken parsed = JToken.Parse(responseBody);
                            formattedResponse = parsed.ToString(Formatting.Indented);
                        }
                        catch { }

                        txtApiResponse.Text = formattedResponse;
                    }
                    else
                    {
                        lblApiResponseStatus.Text = string.Format("Server Error: HTTP {0} {1}", (int)response.StatusCode, response.StatusCode);
                        lblApiResponseStatus.ForeColor = Color.FromArgb(198, 40, 40);
                        txtApiResponse.Text = string.Format("HTTP {0} {1}\r\nReason Phrase: {2}\r\n\r\n{3}", (int)response.StatusCode, response.StatusCode, response.ReasonPhrase, responseBody);
                    }
                }
            }
            catch (TaskCanceledException)
            {
                lblApiResponseStatus.Text = "Request timed out";
                lblApiResponseStatus.ForeColor = Color.FromArgb(198, 40, 40);
                txtApiResponse.Text = "Error: The request timed out. Please verify the engine is active and reachable.";
            }
            catch (HttpRequestException ex)
            {
                lblApiResponseStatus.Text = "Connection failed";
                lblApiResponseStatus.ForeColor = Color.FromArgb(198, 40, 40);
                txtApiResponse.Text = "Connection Error: " + ex.Message + "\r\nPlease check if the HTTP service is running and port is correct.";
            }
            catch (Exception ex)
            {
                lblApiResponseStatus.Text = "Internal Error";
                lblApiResponseStatus.ForeColor = Color.FromArgb(198, 40, 40);
                txtApiResponse.Text = "Unexpected Error: " + ex.Message;
            }
            finally
            {
                btnSendApiRequest.Enabled = true;
            }
        }
    }
}
