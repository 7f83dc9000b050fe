/*
 * Form1 shutdown cleanup, tab-switch refreshes and the periodic tick methods, plus two nested data
 * holders for API presets and schedule_catalog candidates. Switching to the activity or statistics
 * tab reloads that tab's data, while the three grid tabs only have their selection cleared. Each
 * tick method reloads one or more views and takes no arguments.
 */
using DualQrScreen.Common;
using System;
using System.IO.Compression;
using System.Windows.Forms;

namespace DualQrScreen
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// ToString returns DisplayName, so any control or string conversion that shows an item
        /// shows only that name and not ScreenName or DefaultJson.
        /// </summary>
        private class ApiPresetItem
        {
            public string DisplayName { get; set; }
            public string ScreenName { get; set; }
            public string DefaultJson { get; set; }
            public override string ToString()
            {
                return DisplayName;
            }
        }

        /// <summary>API schedule_catalog items.</summary>
        private class ScheduleCatalogItemCandidate
        {
            public string SchedulerId { get; set; }
            public string SchedulerName { get; set; }
            public string CatalogId { get; set; }
            public string CatalogName { get; set; }
            public string StructureId { get; set; }
            public string CatalogStructureName { get; set; }
            public string StartTime { get; set; }
            public string EndTime { get; set; }
            /// <summary>
            /// Defaults to 1, not 0, so a candidate whose position is never set reads as the first
            /// position.
            /// </summary>
            public int Position { get; set; } = 1;
            public string ImageId { get; set; }
            public string ImageName { get; set; }
            public string FileName { get; set; }
            public string FilePath { get; set; }
            /// <summary>
            /// Starts as an empty dictionary, so callers can add attributes without a null check.
            /// </summary>
            public System.Collections.Generic.Dictionary<string, string> RawScheduleAttributes { get; set; } = new System.Collections.Generic.Dictionary<string, string>();
        }

        // --- Yeni uygulama kapatıldığında çalıştırılacak işlemler --- //
        private void Form1_FormClosed(object sender, EventArgs e)
        {
            // Each cleanup step has its own try with an empty catch, so a failure in clearing the
            // updating state does not stop the client screen from closing, and neither exception
            // reaches the caller.
            try { DbHelper.ClearUpdatingState(); } catch { }
            try { CloseClientScreen(); } catch { }
        }

        //
        // Sekme değiştiğinde gerekli yüklemeleri veya orijinal görünüme dönme işlemlerini gerçekleştirir.
        //
        private void tabControlMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControlMain.SelectedTab == tabClientActivity)
            {
                PollClientActivity();
            }
            else if (tabControlMain.SelectedTab == tabCatalog)
            {
                // Queued with BeginInvoke so it runs after this handler returns and the tab change
                // finishes; clearing both the selection and CurrentCell leaves no highlighted row
                // or focused cell.
                BeginInvoke(new Action(() =>
                {
                    dgvCatalog.ClearSelection();
                    dgvCatalog.CurrentCell = null;
                }));
            }
            else if (tabControlMain.SelectedTab == tabScheduleCatalog)
            {
                BeginInvoke(new Action(() =>
                {
                    dgvScheduleCatalog.ClearSelection();
                    dgvScheduleCatalog.CurrentCell = null;
                }));
            }
            else if (tabControlMain.SelectedTab == tabHtmlZip)
            {
                BeginInvoke(new Action(() =>
                {
                    dgvHtmlZip.ClearSelection();
                    dgvHtmlZip.CurrentCell = null;
                }));
            }
            else if (tabControlMain.SelectedTab == tabStatistics)
            {
                LoadStatisticsData();
            }
        }

        private void btnCustomDimensions_Click(object sender, EventArgs args)
        {
            ShowCustomDimensionsDialog();
        }

        private void timerChecks_Tick()
        {
            LoadCatalogData();
        }

        private void timerFastCheck_Tick()
        {
            // The HTML zip grid reloads before the settings are pushed into the UI on each fast
            // tick.
            LoadHtmlZipData();
            LoadSettingsIntoUi();
        }

        private void timerSlowCheck_Tick()
        {
            LoadScheduleCatalogData();
        }

        /// <summary>
        /// Both statistics timers reload the statistics view; the flush tick also sends the
        /// unsent statistics over the socket.
        /// </summary>
        private void timerStatsLoad_Tick()
        {
            LoadStatisticsData();
        }

        private void timerStatsFlush_Tick()
        {
            // The flush task is discarded rather than awaited, so the reload below starts without
            // waiting for the send to finish.
            _ = FlushUnsentStatisticsAsync();
            LoadStatisticsData();
        }
    }
}
