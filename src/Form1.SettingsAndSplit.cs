/*
 * Saves the settings controls to the settings store, applies some of them to the running form, and
 * keeps the split-display controls consistent with one another. The save handler reads each
 * control in turn, writes it through DbHelper, then updates the status text, health timer, log
 * colors and scheduled task. It asks to restart the client only when the API port changed and the
 * client is running. The split handlers rebuild the position choices when the orientation changes,
 * and keep the two percentage boxes summing to 100, guarded by _isUpdatingSplitPercent. The
 * calculate button builds a menu of candidate percentages from physical monitor sizes and screen
 * pixel bounds, and ApplyCalculatedPercentages applies whichever one is picked.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace DualQrScreen
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Each setting is written by its own call, so if a later step throws, the values saved
        /// before it stay stored and the catch only reports the message.
        /// </summary>
        private void btnSaveSettings_Click(object? sender, EventArgs e)
        {
            try
            {
                int newPort = (int)numPort.Value;
                // This is compared before _currentConfiguredPort is overwritten below. Only a port
                // change can trigger the restart prompt at the end.
                bool screenSettingsChanged = (newPort != _currentConfiguredPort);

                DualQrScreen.Common.DbHelper.SaveSetting("ClientHttpPort", newPort.ToString());
                statusPort.Text = "API Port: " + newPort.ToString();
                // The field is updated before UpdateApiEndpointDisplay is called, so the next save
                // compares against this port.
                _currentConfiguredPort = newPort;
                UpdateApiEndpointDisplay();

                // Save Health Interval
                int healthSeconds = (int)numHealthInterval.Value;
                DualQrScreen.Common.DbHelper.SetHealthIntervalSeconds(healthSeconds);
                // The stored value is left unclamped, but the timer never runs faster than every 5
                // seconds. For example, 2 becomes 5000 ms and 30 becomes 30000 ms.
                timerHealth.Interval = Math.Max(5, healthSeconds) * 1000;

                // Save HTML Sleep
                int sleepSeconds = (int)numHtmlSleep.Value;
                DualQrScreen.Common.DbHelper.SaveSetting("HtmlSleepDurationSeconds", sleepSeconds.ToString());

                // Save Image Duration
                int imageDurationSeconds = (int)numImageDuration.Value;
                DualQrScreen.Common.DbHelper.SaveSetting("ImageDurationSeconds", imageDurationSeconds.ToString());

                // Save Display monitor preference (ComboBox index shifted down by one)
                int displayPref = cmbDisplay.SelectedIndex - 1;
                // Combo index 0 is stored as -1 and index 2 as 1.
                DualQrScreen.Common.DbHelper.SaveSetting("DisplaySelection", displayPref.ToString());

                // Save Timed Screens selection
                System.Collections.Generic.List<string> timedScreens = new System.Collections.Generic.List<string>();
                foreach (var itemObj in clbTimedScreens.CheckedItems)
                {
                    // The display text of each checked item is what gets stored.
                    timedScreens.Add(itemObj.ToString()!);
                }
                DualQrScreen.Common.DbHelper.SetTimedScreens(timedScreens);

                // Save Delete Manual on Packet and Auto-Start settings
                DualQrScreen.Common.DbHelper.SaveDeleteManualOnPacket(chkDeleteManualOnPacket.Checked);
                DualQrScreen.Common.DbHelper.SaveAutoStart(chkAutoStart.Checked);

                // The task is enabled and started, or disabled and stopped, on every save, even
                // when the checkbox was not changed.
                if (chkAutoStart.Checked)
                {
                    ScheduledTaskHelper.EnableScheduledTask(startNow: true);
                }
                else
                {
                    ScheduledTaskHelper.DisableScheduledTask(stopNow: true);
                }

                // Save Split Client Display settings
                DualQrScreen.Common.DbHelper.SaveSplitClientDisplay(chkSplitClientDisplay.Checked);
                // Index 1 maps to VerticalSplitHorizontal; any other index, including -1 for no
                // selection, maps to HorizontalSplitVertical.
                string orientationStr = (cmbSplitOrientation.SelectedIndex == 1) ? "VerticalSplitHorizontal" : "HorizontalSplitVertical";
                DualQrScreen.Common.DbHelper.SaveSplitOrientation(orientationStr);
                string positionStr;
                // Position index 1 is the second entry built by UpdateSplitPositionOptions (Left
                // or Top). Any other index stores the default, Right or Bottom.
                if (orientationStr == "VerticalSplitHorizontal")
                {
                    positionStr = (cmbSplitPosition.SelectedIndex == 1) ? "Left" : "Right";
                }
                else
                {
                    positionStr = (cmbSplitPosition.SelectedIndex == 1) ? "Top" : "Bottom";
                }
                DualQrScreen.Common.DbHelper.SaveSplitPosition(positionStr);
                // Both percentages are stored as double. The ValueChanged handlers below keep them
                // summing to 100.
                DualQrScreen.Common.DbHelper.SaveSplitAdsPercent((double)numSplitAdsPercent.Value);
                DualQrScreen.Common.DbHelper.SaveSplitHtmlPercent((double)numSplitHtmlPercent.Value);

                // Save Fit media setting
                DualQrScreen.Common.DbHelper.SaveFitMediaToWindow(chkFitMediaToWindow.Checked);

                // Save Validate Media on Packet setting
                DualQrScreen.Common.DbHelper.SaveValidateMediaOnPacket(chkValidateMediaOnPacket.Checked);

                // Save Log Colors
                DualQrScreen.Common.DbHelper.SaveLogBackColor(_tempLogBackColor);
                DualQrScreen.Common.DbHelper.SaveLogNormalForeColor(_tempLogNormalForeColor);
                DualQrScreen.Common.DbHelper.SaveLogSearchForeColor(_tempLogSearchForeColor);
                // The temporary colors chosen in the dialog are applied to the log only after they
                // have been saved.
                ApplyLogColors();

                // A restart is offered only when the port differs and the client is running.
                // Otherwise the plain success message is shown.
                if (screenSettingsChanged && IsClientRunning())
                {
                    var result = MessageBox.Show("The client screen display settings have been saved to AppSettings.db.\n\nA client screen restart is required to apply the changes. Would you like to restart the client screen now?",
                                                 "Client Screen Restart",
                                                 MessageBoxButtons.YesNo,
                                                 MessageBoxIcon.Question);
                    if (result == DialogResult.Yes)
                    {
                        RestartClientScreen();
                        MessageBox.Show("Client screen has been restarted successfully!", "Applied", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show("Settings saved successfully to AppSettings.db!", "Applied", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                {
                    MessageBox.Show("Settings saved successfully to AppSettings.db!", "Applied", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error saving settings: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #region Split Display Handlers

        /// <summary>
        /// Hides the whole split settings panel while splitting is off; the values in it are still
        /// saved.
        /// </summary>
        private void chkSplitClientDisplay_CheckedChanged(object? sender, EventArgs e)
        {
            pnlSplitSettings.Visible = chkSplitClientDisplay.Checked;
        }

        /// <summary>
        /// The options are rebuilt first because the layout reads the position index from the new
        /// list.
        /// </summary>
        private void cmbSplitOrientation_SelectedIndexChanged(object? sender, EventArgs e)
        {
            UpdateSplitPositionOptions();
            UpdateSplitPositionLayout();
        }

        /// <summary>
        /// Keeps the previous selection across orientations and clamps it to the new item count. No
        /// selection (-1) becomes 0, and because both lists have two items, Left carries over as
        /// Top.
        /// </summary>
        private void UpdateSplitPositionOptions()
        {
            int oldIndex = cmbSplitPosition.SelectedIndex;
            if (oldIndex < 0) oldIndex = 0;
            cmbSplitPosition.Items.Clear();
            if (cmbSplitOrientation.SelectedIndex == 1) // VerticalSplitHorizontal
            {
                cmbSplitPosition.Items.AddRange(new object[] { "Right (Default)", "Left" });
            }
            else // HorizontalSplitVertical
            {
                cmbSplitPosition.Items.AddRange(new object[] { "Bottom (Default)", "Top" });
            }
            cmbSplitPosition.SelectedIndex = Math.Min(oldIndex, cmbSplitPosition.Items.Count - 1);
        }

        private void cmbSplitPosition_SelectedIndexChanged(object? sender, EventArgs e)
        {
            UpdateSplitPositionLayout();
        }

        /// <summary>
        /// Both branches keep the same label text, 1st for HTML and 2nd for ads, and only swap the
        /// pairs' positions. For Left or Top the HTML pair sits on the left; otherwise the ads pair
        /// does. The label says Width for a vertical split and Height otherwise.
        /// </summary>
        private void UpdateSplitPositionLayout()
        {
            bool isVerticalSplit = (cmbSplitOrientation.SelectedIndex == 1);
            bool isLeftOrTop = (cmbSplitPosition.SelectedIndex == 1);
            string dimension = isVerticalSplit ? "Width" : "Height";

            if (isLeftOrTop)
            {
                lblSplitHtmlPercent.Text = $"1st Screen ({dimension}) % ";
                lblSplitAdsPercent.Text = $"2nd Screen ({dimension}) % ";
                lblSplitHtmlPercent.Location = new Point(8, 43);
                numSplitHtmlPercent.Location = new Point(115, 40);
                lblSplitAdsPercent.Location = new Point(220, 43);
                numSplitAdsPercent.Location = new Point(325, 40);
            }
            else
            {
                lblSplitAdsPercent.Text = $"2nd Screen ({dimension}) % ";
                lblSplitHtmlPercent.Text = $"1st Screen ({dimension}) % ";
                lblSplitAdsPercent.Location = new Point(8, 43);
                numSplitAdsPercent.Location = new Point(108, 40);
                lblSplitHtmlPercent.Location = new Point(212, 43);
                numSplitHtmlPercent.Location = new Point(325, 40);
            }
        }

        /// <summary>
        /// The guard stops numSplitHtmlPercent_ValueChanged from reacting to the value set here and
        /// writing back. For example, ads 56.25 sets HTML to 43.75, while ads 100 gives 0, which is
        /// clamped to 0.0001.
        /// </summary>
        private void numSplitAdsPercent_ValueChanged(object? sender, EventArgs e)
        {
            if (_isUpdatingSplitPercent) return;
            _isUpdatingSplitPercent = true;
            try
            {
                decimal ads = Math.Round(numSplitAdsPercent.Value, 4);
                decimal html = Math.Round(100.0000M - ads, 4);
                html = Math.Max(0.0001M, Math.Min(99.9999M, html));
                numSplitHtmlPercent.Value = html;
            }
            finally
            {
                _isUpdatingSplitPercent = false;
            }
        }

        /// <summary>
        /// Mirrors the ads handler: HTML 30 sets ads to 70, and the result is clamped to between
        /// 0.0001 and 99.9999.
        /// </summary>
        private void numSplitHtmlPercent_ValueChanged(object? sender, EventArgs e)
        {
            if (_isUpdatingSplitPercent) return;
            _isUpdatingSplitPercent = true;
            try
            {
                decimal html = Math.Round(numSplitHtmlPercent.Value, 4);
                decimal ads = Math.Round(100.0000M - html, 4);
                ads = Math.Max(0.0001M, Math.Min(99.9999M, ads));
                numSplitAdsPercent.Value = ads;
            }
            finally
            {
                _isUpdatingSplitPercent = false;
            }
        }

        // Helper to apply calculated percentages and display formula breakdown
        private void ApplyCalculatedPercentages(decimal adsPct, decimal htmlPct, string sourceDesc)
        {
            // The ads value is rounded to 4 places and clamped, and HTML is then recomputed from
            // it, so the htmlPct argument is replaced. For example, ads 56.6038 gives HTML
            // 43.3962, and ads 176.6667 is clamped to 99.9999, giving HTML 0.0001.
            adsPct = Math.Max(0.0001M, Math.Min(99.9999M, Math.Round(adsPct, 4)));
            htmlPct = Math.Max(0.0001M, Math.Min(99.9999M, Math.Round(100.0000M - adsPct, 4)));

            // With the flag set, both ValueChanged handlers return at once, so the two assignments
            // below are not rederived from each other.
            _isUpdatingSplitPercent = true;
            try
            {
                numSplitAdsPercent.Value = adsPct;
                numSplitHtmlPercent.Value = htmlPct;
            }
            finally
            {
                _isUpdatingSplitPercent = false;
            }

            bool isVerticalSplit = (cmbSplitOrientation.SelectedIndex == 1);
            bool isLeftOrTop = (cmbSplitPosition.SelectedIndex == 1);

            string dim, htmlFormula, adsFormula;

            // When the position is Left or Top, the first text line shows htmlPct and the second
            // adsPct; otherwise the values shown on the two lines are swapped.
            if (isVerticalSplit)
            {
                dim = isLeftOrTop ? "Width" : "Width";
                htmlFormula = isLeftOrTop ? $"Width / Height × 100 × 343 / 445 = {htmlPct}%" : $"Height / Width × 100 = {adsPct}%";
                adsFormula = isLeftOrTop ? $"Height / Width × 100 = {adsPct}%" : $"Width / Height × 100 × 343 / 445 = {htmlPct}%";
            }
            else
            {
                dim = isLeftOrTop ? "Height" : "Height";
                htmlFormula = isLeftOrTop ? $"Height / Width × 100 = {htmlPct}%" : $"Width / Height × 100 × 343 / 445 = {adsPct}%";
                adsFormula = isLeftOrTop ? $"Width / Height × 100 × 343 / 445 = {adsPct}%" : $"Height / Width × 100 = {htmlPct}%";
            }

            MessageBox.Show(
                "Calculated Square Ads Percentages for " + sourceDesc + ":\n\nDefining Dimension: " +
                dim + "\n\n" +
                htmlFormula + "\n\n" +
                adsFormula + "\n\nHigh-precision combined total = 100.0000%",
                "Percentages Applied Successfully",
                MessageBoxButtons.OK,
                MessageBoxIcon.Information);
        }

        /// <summary>
        /// Builds a fresh menu on each click: one entry per physical monitor with a known size, one
        /// per screen, and a final entry for the current config screen.
        /// </summary>
        private void btnCalculateSquareAds_Click(object? sender, EventArgs e)
        {
            try
            {
                var menu = new ContextMenuStrip();
                menu.Font = new Font(menu.Font.FontFamily, 9.5f);
                // Each click builds a new menu, so it is released once it has closed.
                menu.Closed += (s, ev) => BeginInvoke(new Action(menu.Dispose));

                bool isVerticalSplit = (cmbSplitOrientation.SelectedIndex == 1);
                string dimensionLabel = isVerticalSplit ? "Width" : "Height";

                var lblHeader = new ToolStripLabel("⚡ CALCULATE SQUARE ADS % (" + dimensionLabel + ") BASED ON ⚡");
                lblHeader.Font = new Font(menu.Font.FontFamily, 9f, FontStyle.Bold);
                lblHeader.ForeColor = Color.FromArgb(26, 35, 126);
                menu.Items.Add(lblHeader);

                var physicalMonitors = new System.Collections.Generic.List<SystemMetricsHelper.PhysicalMonitorInfo>();
                // Any failure while reading monitors is ignored and the list stays empty, so the
                // screen entries are still offered.
                try { physicalMonitors = SystemMetricsHelper.GetPhysicalMonitors(); } catch { }

                int physicalCount = 0;
                if (physicalMonitors != null && physicalMonitors.Count > 0)
                {
                    for (int i = 0; i < physicalMonitors.Count; i++)
                    {
                        var info = physicalMonitors[i];
                        // Monitors reporting no physical size are skipped and not counted, so if
                        // every monitor lacks a size, the placeholder below is shown.
                        if (info.WidthCM > 0 && info.HeightCM > 0)
                        {
                            int wCM = info.WidthCM;
                            int hCM = info.HeightCM;
                            // A vertical split uses width over height, and a horizontal split uses
                            // height over width. For example, 53cm × 30cm in a horizontal split
                            // gives 56.6038%, leaving 43.3962% for HTML. Values outside the range
                            // are clamped only when the item is clicked.
                            decimal adsPct = isVerticalSplit
                                ? Math.Round((decimal)wCM / hCM * 100.0M, 4)
                                : Math.Round((decimal)hCM / wCM * 100.0M, 4);
                            decimal htmlPct = Math.Round(100.0M - adsPct, 4);

                            // Falls back from the friendly name to the monitor id, and then to a
                            // 1-based "Monitor n".
                            string name = !string.IsNullOrEmpty(info.FriendlyName) ? info.FriendlyName : (!string.IsNullOrEmpty(info.Monitor) ? info.Monitor : $"Monitor {i + 1}");

                            var item = new ToolStripMenuItem($"[Physical] {name} ({wCM}cm × {hCM}cm) ➝ Square Ads: {adsPct}% | HTML: {htmlPct}%");
                            // adsPct, htmlPct and name are declared inside the loop, so each
                            // item's handler applies its own monitor's values.
                            item.Click += (s, ev) => ApplyCalculatedPercentages(adsPct, htmlPct, $"Physical Display '{name}' ({wCM}cm × {hCM}cm)");
                            menu.Items.Add(item);
                            physicalCount++;
                        }
                    }
                }

                // Shown when no monitor produced an entry, whether the list was empty, the query
                // failed, or every size was zero.
                if (physicalCount == 0)
                {
                    var lblNone = new ToolStripLabel("   (No physical EDID monitor size found)");
                    lblNone.ForeColor = Color.Gray;
                    menu.Items.Add(lblNone);
                }

                menu.Items.Add(new ToolStripSeparator());

                var lblScreenHeader = new ToolStripLabel("⚡ CALCULATE SQUARE ADS % (" + dimensionLabel + ") BASED ON ⚡");
                lblScreenHeader.Font = new Font(menu.Font.FontFamily, 9f, FontStyle.Bold);
                lblScreenHeader.ForeColor = Color.FromArgb(26, 35, 126);
                menu.Items.Add(lblScreenHeader);

                // Screen Dimensions
                var allScreens = Screen.AllScreens;
                for (int i = 0; i < allScreens.Length; i++)
                {
                    Screen s = allScreens[i];
                    int displayIndex = i + 1;

                    int sw = s.Bounds.Width;
                    int sh = s.Bounds.Height;
                    // Screens with non-positive bounds are skipped, which avoids dividing by zero
                    // below.
                    if (sw <= 0 || sh <= 0) continue;

                    // Uses the shorter side as the square's edge. A horizontal split on 1920×1080
                    // gives 1080 / 1920 = 56.25% ads and 43.75% HTML. A vertical split on
                    // 1080×1920 gives the same 56.25%, while on 1920×1080 it gives 100%, which
                    // clamps to 99.9999 when applied.
                    int sm = Math.Min(sw, sh);
                    decimal adsPct = isVerticalSplit
                        ? Math.Round((decimal)sm / sh * 100.0M, 4)
                        : Math.Round((decimal)sm / sw * 100.0M, 4);
                    decimal htmlPct = Math.Round(100.0M - adsPct, 4);

                    string screenDesc = $"Display {displayIndex} ({s.DeviceName}) — W:{sw}px, H:{sh}px";

                    var item = new ToolStripMenuItem($"[Screen] {screenDesc} ➝ Square Ads: {adsPct}% | HTML: {htmlPct}%");
                    // displayIndex is a per-iteration local, so each item reports its own display
                    // number.
                    item.Click += (itemSender, ev) => ApplyCalculatedPercentages(adsPct, htmlPct, $"Screen Display {displayIndex}");
                    menu.Items.Add(item);
                }

                menu.Items.Add(new ToolStripSeparator());

                var customItem = new ToolStripMenuItem("🖥 Use Current Config Screen");
                customItem.Font = new Font(menu.Font.FontFamily, 9.5f, FontStyle.Bold);
                customItem.Click += (s, ev) => UseCurrentConfigScreen();
                menu.Items.Add(customItem);

                // The menu opens just below the clicked control; if the sender is not a control,
                // it opens at the mouse position.
                if (sender is Control c)
                {
                    menu.Show(c, new Point(0, c.Height));
                }
                else
                {
                    menu.Show(Cursor.Position);
                }
            }
            catch (Exception ex)
            {
                // Errors while building or showing the menu are reported here. Errors from an
                // item's click handler are raised later, outside this try block.
                MessageBox.Show($"Error calculating square ads: {ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion
    }
}
