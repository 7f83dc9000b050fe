/*
 * Holds two click handlers for the schedule catalog grid. The first builds a modal dialog in code
 * for choosing several media files, a catalog name, a scheduler name and a start and end time.
 * After OK it rejects an empty selection or a time range that DbHelper reports as overlapping. It
 * then copies each file into a folder named after the catalog under the startup path, checks it
 * with MediaValidator and inserts one row per file at consecutive positions. The second deletes
 * the checked rows by Id after a confirmation. Both reload the grid through
 * LoadScheduleCatalogData after changing the table.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using DualQrScreen.Common;

namespace DualQrScreen
{
  public partial class Form1
    {
        /// <summary>
        /// 当前页为「日期_计划」时，选择多个媒体文件, 填入起止时间、
        /// 媒体名称并录导入数据表   20260202
        /// </summary>
        private void btnAddMultipleScheduleMedia_Click(object sender, EventArgs e)
        {
            // The dialog and its controls are created here and disposed with it when the using
            // block ends; every value is read from them before that.
            using (Form dialog = new Form())
            {
                dialog.Text = SystemTextTranslator.Translate("ADD_MULTIPLE_MEDIA_TO_SCHEDULE_TITLE");
                dialog.Size = new Size(520, 390);
                dialog.StartPosition = FormStartPosition.CenterParent;
                dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
                dialog.MaximizeBox = false;
                dialog.MinimizeBox = false;
                dialog.Font = new Font(SystemTextTranslator.Translate("FONT_HELVETICA_NEUE"), 9.5f, FontStyle.Regular);

                Label lblSel = new Label { Text = SystemTextTranslator.Translate("SELECTED_FILES_MULTI_LABEL"), Location = new Point(20, 15), AutoSize = true };
                // Read-only: it only shows a summary of what the picker below chose.
                TextBox txtFilesSummary = new TextBox { Location = new Point(20, 38), Size = new Size(365, 25), ReadOnly = true, Text = SystemTextTranslator.Translate("SELECT_FILES_BTN_TEXT") };
                Button btnSelectFiles = new Button { Text = SystemTextTranslator.Translate("SYSTEM_SELECT_BUTTON"), Location = new Point(395, 36), Size = new Size(95, 29) };
                // Captured by the picker's click handler. It stays null until a pick is confirmed,
                // and a cancelled pick keeps the previous selection.
                string[] selectedFiles = null;

                Label lblCat = new Label { Text = SystemTextTranslator.Translate("CATALOG_NAME_LABEL"), Location = new Point(20, 75), AutoSize = true };
                TextBox txtCatalogName = new TextBox { Text = SystemTextTranslator.Translate("ZXMY_DAQ1_DEMO_TEXT"), Location = new Point(20, 98), Size = new Size(225, 25) };
                Label lblScheduler = new Label { Text = SystemTextTranslator.Translate("SCHEDULER_NAME_LABEL"), Location = new Point(265, 75), AutoSize = true };
                TextBox txtSchedulerName = new TextBox { Text = SystemTextTranslator.Translate("ZXMY_SCHEDULE_DEMO_TEXT"), Location = new Point(265, 98), Size = new Size(225, 25) };

                Label lblStart = new Label { Text = SystemTextTranslator.Translate("START_TIME_LABEL"), Location = new Point(20, 135), AutoSize = true };
                TextBox txtStartTime = new TextBox { Text = SystemTextTranslator.Translate("FIRST_TIME_VALUE"), Location = new Point(20, 158), Size = new Size(140, 25) };
                Label lblEnd = new Label { Text = SystemTextTranslator.Translate("END_TIME_LABEL"), Location = new Point(180, 135), AutoSize = true };
                TextBox txtEndTime = new TextBox { Text = SystemTextTranslator.Translate("SECOND_TIME_VALUE"), Location = new Point(180, 158), Size = new Size(140, 25) };

                // Used only as a hint: the highest position plus one, but at least 1. For example,
                // 7 gives 8 and 0 gives 1. The positions actually written are read from the table
                // again after OK.
                int firstNewPosition = Math.Max(1, DbHelper.GetMaxScheduleCatalogPosition() + 1);
                Label lblHint = new Label { Text = string.Format(SystemTextTranslator.Translate("PLAYBACK_POSITION_HINT_TEXT"), firstNewPosition), Location = new Point(20, 205), Size = new Size(465, 45), ForeColor = Color.FromArgb(70, 70, 70) };

                // A DialogResult on a button closes the dialog by itself. AcceptButton and
                // CancelButton, set below, tie these buttons to Enter and Escape.
                Button btnOk = new Button { Text = SystemTextTranslator.Translate("SYSTEM_CONFIRM_OK_BUTTON"), DialogResult = DialogResult.OK, Location = new Point(285, 285), Size = new Size(95, 32), BackColor = Color.FromArgb(46, 125, 50), ForeColor = Color.White, FlatStyle = FlatStyle.Flat };
                Button btnCancel = new Button { Text = SystemTextTranslator.Translate("OPERATION_CANCEL_BUTTON"), DialogResult = DialogResult.Cancel, Location = new Point(390, 285), Size = new Size(95, 32) };

                btnSelectFiles.Click += (s, ev) =>
                {
                    using (OpenFileDialog ofd = new OpenFileDialog())
                    {
                        ofd.Title = SystemTextTranslator.Translate("SELECT_MEDIA_FILES_BULK_DIALOG_TITLE");
                        ofd.Filter = SystemTextTranslator.Translate("SELECT_IMAGE_VIDEO_AUDIO_FILTER");
                        ofd.Multiselect = true;
                        ofd.RestoreDirectory = false;
                        // One file shows its full name with extension. Several files show the
                        // count and the first name without extension; for example, three files
                        // starting with a.mp4 pass 3 and a to the format.
                        if (ofd.ShowDialog() == DialogResult.OK && ofd.FileNames.Length > 0)
                        {
                            selectedFiles = ofd.FileNames;
                            if (selectedFiles.Length == 1)
                            {
                                txtFilesSummary.Text = Path.GetFileName(selectedFiles[0]);
                            }
                            else
                            {
                                string firstName = Path.GetFileNameWithoutExtension(selectedFiles[0]);
                                txtFilesSummary.Text = string.Format(SystemTextTranslator.Translate("SELECTED_FILES_COUNT_FORMAT"), selectedFiles.Length, firstName);
                            }
                        }
                    }
                };

                dialog.Controls.AddRange(new Control[] { lblSel, txtFilesSummary, btnSelectFiles, lblCat, txtCatalogName, lblScheduler, txtSchedulerName, lblStart, txtStartTime, lblEnd, txtEndTime, lblHint, btnOk, btnCancel });
                dialog.AcceptButton = btnOk;
                dialog.CancelButton = btnCancel;

                // All checks run after the dialog has closed. A rejected entry returns without
                // reopening the dialog, and the user starts over.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    if (selectedFiles == null || selectedFiles.Length == 0)
                    {
                        MessageBox.Show(SystemTextTranslator.Translate("NO_MEDIA_FILES_SELECT_REMINDER"), SystemTextTranslator.Translate("ZHU_YI_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // Both times are normalized once, and the same strings are used for the
                    // overlap check, the stored rows and the result message.
                    string start = NormalizeTimeToHHmmss(txtStartTime.Text);
                    string end = NormalizeTimeToHHmmss(txtEndTime.Text);
                    string schedulerName = txtSchedulerName.Text.Trim();

                    // One check covers the whole batch because every new row shares this start,
                    // end and scheduler. conflictItem is read only when the check reports an
                    // overlap.
                    if (DbHelper.CheckScheduleTimeOverlap(start, end, schedulerName, 0, out ScheduleCatalogItem conflictItem))
                    {
                        MessageBox.Show(
                            SystemTextTranslator.Translate("TIME_PERIOD_ALREADY_USED_PREFIX") + start + SystemTextTranslator.Translate("REASON_SEPARATORLINE_TEXT") + end + SystemTextTranslator.Translate("ALREADY_EXISTS_SUFFIX") + "\n" +
                            SystemTextTranslator.Translate("CONFLICTING_SCHEDULER_LABEL") + conflictItem.SchedulerName + SystemTextTranslator.Translate("CONFLICTING_TIME_LABEL") + conflictItem.StartTime + SystemTextTranslator.Translate("REASON_SEPARATORLINE_TEXT") + conflictItem.EndTime + "\n\n" +
                            SystemTextTranslator.Translate("CHANGE_TIME_OR_DELETE_OLD_REMINDER"),
                            SystemTextTranslator.Translate("TIME_PERIOD_RESERVED_REMINDER"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // A blank name falls back to the default catalog text, and each character not
                    // allowed in a file name becomes an underscore, so Hall:1 becomes Hall_1. The
                    // cleaned name is used for the folder, the rows and the message.
                    string catalogName = txtCatalogName.Text.Trim();
                    if (string.IsNullOrEmpty(catalogName))
                    {
                        catalogName = SystemTextTranslator.Translate("ZXMY_DAQ1_DEMO_TEXT");
                    }
                    foreach (char invalidChar in Path.GetInvalidFileNameChars())
                    {
                        catalogName = catalogName.Replace(invalidChar, '_');
                    }
                    string targetFolder = Path.Combine(Application.StartupPath, SystemTextTranslator.Translate("MEDIA_FOLDER_NAME"), catalogName);
                    DbHelper.CreateDirectoryWithFullControl(targetFolder);

                    // newPosition is the first position to be written and maxPosition ends as the
                    // last one. For example, a table maximum of 7 and three inserted files give
                    // positions 8 to 10. If nothing is inserted, maxPosition stays one below
                    // newPosition.
                    int maxPosition = DbHelper.GetMaxScheduleCatalogPosition();
                    int newPosition = maxPosition + 1;
                    int count = 0;
                    int damagedCount = 0;

                    foreach (var sourcePath in selectedFiles)
                    {
                        // Blank paths and files that no longer exist are skipped without using a
                        // position.
                        if (string.IsNullOrWhiteSpace(sourcePath) || !File.Exists(sourcePath)) continue;

                        string fileName = Path.GetFileName(sourcePath);
                        string destPath = Path.Combine(targetFolder, fileName);

                        // The copy is skipped only when the destination exists and is the chosen
                        // file itself, compared case-insensitively by full path. Otherwise a
                        // same-named file already in the folder is overwritten.
                        if (!File.Exists(destPath) || !string.Equals(Path.GetFullPath(sourcePath), Path.GetFullPath(destPath), StringComparison.OrdinalIgnoreCase))
                        {
                            // A failed copy does not stop the batch, but its file is skipped:
                            // an older file of the same name at destPath is not recorded for it.
                            try { File.Copy(sourcePath, destPath, true); } catch { continue; }
                        }

                        // The copy in the target folder is what gets validated. A damaged file is
                        // still inserted, flagged, and counted both as added and as damaged.
                        int isDamaged = 0;
                        if (!MediaValidator.ValidateMediaFile(destPath, out _)) { isDamaged = 1; damagedCount++; }

                        // Incremented only here, after every skip, so positions stay consecutive
                        // across skipped files.
                        maxPosition++;
                        // Every row of the batch shares today's date in the translated format, the
                        // scheduler, the catalog and the times. The id fields and the structure
                        // and image names get fixed translated defaults, and the original and
                        // stored file names are both the plain file name.
                        ScheduleCatalogItem newItem = new ScheduleCatalogItem
                        {
                            DateTime = System.DateTime.Now.ToString(SystemTextTranslator.Translate("DATE_FORMAT_YYYY_MM_DD")),
                            SchedulerId = SystemTextTranslator.Translate("ZXMY_ZERO_NUMBER"),
                            SchedulerName = schedulerName,
                            CatalogId = SystemTextTranslator.Translate("ZXMY_ZERO_NUMBER"),
                            CatalogName = catalogName,
                            StructureId = SystemTextTranslator.Translate("ZXMY_ZERO_NUMBER"),
                            CatalogStructureName = SystemTextTranslator.Translate("ZXMY_DAQ1_DEMO_TEXT"),
                            StartTime = start,
                            EndTime = end,
                            ImageId = SystemTextTranslator.Translate("ZXMY_ZERO_NUMBER"),
                            ImageName = SystemTextTranslator.Translate("ZXMY_DAQ1_DEMO_TEXT"),
                            Position = maxPosition,
                            OriginalFileName = fileName,
                            StoreFileName = fileName,
                            Active = 1,
                            IsManual = 1,
                            IsDamaged = isDamaged
                        };

                        // An exception from an insert leaves this handler, and the rows inserted
                        // and files copied before it remain.
                        DbHelper.InsertScheduleCatalogItem(newItem);
                        count++;
                    }

                    // The grid is reloaded before the message box, so the new rows are already
                    // shown behind it.
                    LoadScheduleCatalogData();

                    // The format receives the count, catalog name, start, end, first position and
                    // last position, in that order.
                    string resultMsg = string.Format(SystemTextTranslator.Translate("BATCH_ADD_MEDIA_RESULT_MESSAGE"), count, catalogName, start, end, newPosition, maxPosition);
                    // Any damaged file appends its count to the message and switches the icon to a
                    // warning.
                    if (damagedCount > 0)
                    {
                        resultMsg += string.Format(SystemTextTranslator.Translate("VALIDATION_ERROR_MORE_FILES_MESSAGE"), damagedCount);
                        MessageBox.Show(resultMsg, SystemTextTranslator.Translate("CZ_JG_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        MessageBox.Show(resultMsg, SystemTextTranslator.Translate("CZ_JG_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
        }

        /// <summary>
        /// 当前页为「日期_计划」时，移除选中条目
        /// </summary>
        private void btnDeleteScheduleCatalog_Click(object sender, EventArgs e)
        {
            // Commits a pending checkbox edit, so a box clicked just before the button is counted.
            dgvScheduleCatalog.EndEdit();
            List<ScheduleCatalogItem> selectedItems = new System.Collections.Generic.List<ScheduleCatalogItem>();
            foreach (DataGridViewRow row in dgvScheduleCatalog.Rows)
            {
                // A cell with no value converts to false and counts as unchecked. Rows not bound
                // to a ScheduleCatalogItem are skipped.
                if (row.Cells[SystemTextTranslator.Translate("ATTRIBUTE_SELECTED")] != null && Convert.ToBoolean(row.Cells[SystemTextTranslator.Translate("ATTRIBUTE_SELECTED")].Value))
                {
                    ScheduleCatalogItem item = row.DataBoundItem as ScheduleCatalogItem;
                    if (item != null) selectedItems.Add(item);
                }
            }

            if (selectedItems.Count == 0)
            {
                MessageBox.Show(SystemTextTranslator.Translate("PLEASE_SELECT_DELETE_SCHEDULE_ITEM_REMINDER"), SystemTextTranslator.Translate("TISHI_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // A single item is named by ImageName, or by CatalogName when ImageName is null;
            // several items are only counted.
            string message = selectedItems.Count == 1 ? SystemTextTranslator.Translate("CONFIRM_DELETE_SINGLE_SCHEDULE_PREFIX") + (selectedItems[0].ImageName ?? selectedItems[0].CatalogName) + SystemTextTranslator.Translate("CONFIRM_DELETE_SINGLE_SCHEDULE_SUFFIX") : string.Format(SystemTextTranslator.Translate("CONFIRM_DELETE_MULTIPLE_SCHEDULES_FORMAT"), selectedItems.Count);
            // Answering No deletes nothing and leaves the check marks in place.
            if (MessageBox.Show(message, SystemTextTranslator.Translate("CONFIRM_DELETE_TITLE"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                List<long> idsToDelete = new System.Collections.Generic.List<long>();
                // All ids are passed to DbHelper in one call before the grid is reloaded.
                foreach (var item in selectedItems) idsToDelete.Add(item.Id);
                DbHelper.DeleteScheduleCatalogItems(idsToDelete);
                LoadScheduleCatalogData();
            }
        }
    }
}
