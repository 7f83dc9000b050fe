/*
 * Runs a separate client screen program, keeps the tray menu and status labels in step with it,
 * and loads the catalog grid. Tray and menu handlers go through RestoreAdminWindow or
 * OpenAdminWithTab to bring the admin window forward. Starting and stopping the client goes
 * through IsClientRunning, LaunchClientScreen and CloseClientScreen, and then
 * UpdateClientRunningStatus and UpdateTrayMenuItems refresh the UI. A timer tick watches for the
 * client starting, resets the activity log state when it does, and polls status. LoadCatalogData
 * reads items from DbHelper, filters them with CatalogItemMatchesSearch, sorts them by reflection
 * on _catalogSortProp and rebinds dgvCatalog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DualQrScreen.Common;
using ZLinq;

namespace DualQrScreen
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Kills every process with the pooled client name, not just one. Each Process is disposed
		/// in finally even when Kill throws, for example when the process exits between the
		/// HasExited check and Kill. The outer catch covers a failure to enumerate processes.
		/// </summary>
		private void CloseClientScreen()
		{
			try
			{
				foreach (Process process in Process.GetProcessesByName(EncodedStrings.Pool.Get(3768)))
				{
					try
					{
						if (!process.HasExited)
						{
							process.Kill();
							// Caps the wait at one second per process, so the calling UI thread
							// blocks for at most that long for each match.
							process.WaitForExit(1000);
						}
					}
					catch
					{
					}
					finally
					{
						process.Dispose();
					}
				}
			}
			catch (System.Exception)
			{
			}
		}

		private void notifyIconAdmin_BalloonTipClicked(object sender, EventArgs e)
		{
			this.RestoreAdminWindow();
		}

		/// <summary>
		/// Only a left click restores the window, so a right click still opens the tray context
		/// menu.
		/// </summary>
		private void notifyIconAdmin_MouseClick(object sender, MouseEventArgs e)
		{
			if (e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				this.RestoreAdminWindow();
			}
		}

		private void notifyIconAdmin_DoubleClick(object sender, EventArgs e)
		{
			this.RestoreAdminWindow();
		}

		private void menuOpenAdmin_Click(object sender, EventArgs e)
		{
			this.RestoreAdminWindow();
		}

		/// <summary>
		/// Shows the form, puts it back in the taskbar and turns Minimized into Normal, then forces
		/// it in front of other windows.
		/// </summary>
		private void RestoreAdminWindow()
		{
			base.Show();
			this.ShowInTaskbar = true;
			if (base.WindowState == System.Windows.Forms.FormWindowState.Minimized)
			{
				base.WindowState = System.Windows.Forms.FormWindowState.Normal;
			}
			this.BringToFront();
			this.Activate();
			// Setting TopMost to true and then straight back to false raises the window above
			// others without leaving it pinned on top.
			this.TopMost = true;
			this.TopMost = false;
		}

		/// <summary>
		/// Restores the window, then switches tabs only when targetTab is non-null and still
		/// belongs to tabControlMain. Otherwise the current tab stays. A focused TextBox has all
		/// its text selected and the method returns. A NumericUpDown has its text selected from 0
		/// to its length, so menuPortSetting leaves the numPort value highlighted and ready to
		/// overtype.
		/// </summary>
		private void OpenAdminWithTab(TabPage targetTab, Control focusControl = null)
		{
			this.RestoreAdminWindow();
			if (targetTab != null && this.tabControlMain.TabPages.Contains(targetTab))
			{
				this.tabControlMain.SelectedTab = targetTab;
			}
			if (focusControl != null)
			{
				focusControl.Focus();
				System.Windows.Forms.TextBox textBox = focusControl as System.Windows.Forms.TextBox;
				if (textBox != null)
				{
					textBox.SelectAll();
					return;
				}
				NumericUpDown numericUpDown = focusControl as NumericUpDown;
				if (numericUpDown != null)
				{
					numericUpDown.Select(0, numericUpDown.Text.Length);
				}
			}
		}

		private void menuTmsStart_Click(object sender, EventArgs e)
		{
			// The TMS fields are saved each time, before StartWebSocketConnection is called.
			this.SaveTmsSettings();
			this.StartWebSocketConnection();
		}

		private void menuTmsStop_Click(object sender, EventArgs e)
		{
			this.StopWebSocketConnection();
		}

		private void menuTmsSetting_Click(object sender, EventArgs e)
		{
			this.OpenAdminWithTab(this.tabCentralTMS, null);
		}

		private void menuPortSetting_Click(object sender, EventArgs e)
		{
			this.OpenAdminWithTab(this.tabSettings, this.numPort);
		}

		private void menuClientRestart_Click(object sender, EventArgs e)
		{
			this.RestartClientScreen();
		}

		/// <summary>
		/// Unlike btnToggleClient_Click, this toggle asks for no confirmation before closing. It
		/// launches with the warning off, and both branches refresh the status label and the tray
		/// menu.
		/// </summary>
		private void menuTrayToggleClient_Click(object sender, EventArgs e)
		{
			try
			{
				if (this.IsClientRunning())
				{
					this.CloseClientScreen();
					this.UpdateClientRunningStatus();
					this.UpdateTrayMenuItems();
				}
				else
				{
					this.LaunchClientScreen(false);
					this.UpdateClientRunningStatus();
					this.UpdateTrayMenuItems();
				}
			}
			catch (System.Exception)
			{
			}
		}

		private void menuTrayFullExit_Click(object sender, EventArgs e)
		{
			this.PerformFullCleanExit();
		}

		/// <summary>
		/// Rebuilds the menu text each time the menu opens, so it shows the state at that moment
		/// rather than the state at the last timer tick.
		/// </summary>
		private void contextMenuTray_Opening(object sender, CancelEventArgs e)
		{
			this.UpdateTrayMenuItems();
		}

		/// <summary>
		/// Chooses between three TMS cases. Connected and Connecting both disable Start and enable
		/// Stop, and show green or orange status text. Any other state enables Start, disables Stop
		/// and shows red.
		/// </summary>
		private void UpdateTrayMenuItems()
		{
			try
			{
				if (this._currentTmsState == TmsConnectionState.Connected)
				{
					this.menuTmsStart.Enabled = false;
					this.menuTmsStop.Enabled = true;
					this.menuTmsStatus.Text = EncodedStrings.Pool.Get(3808);
					this.menuTmsStatus.ForeColor = Color.FromArgb(0, 150, 64);
				}
				else if (this._currentTmsState == TmsConnectionState.Connecting)
				{
					this.menuTmsStart.Enabled = false;
					this.menuTmsStop.Enabled = true;
					this.menuTmsStatus.Text = EncodedStrings.Pool.Get(3846);
					this.menuTmsStatus.ForeColor = Color.FromArgb(230, 81, 0);
				}
				else
				{
					this.menuTmsStart.Enabled = true;
					this.menuTmsStop.Enabled = false;
					this.menuTmsStatus.Text = EncodedStrings.Pool.Get(3892);
					this.menuTmsStatus.ForeColor = Color.FromArgb(198, 40, 40);
				}
				// Each info item shows a pooled label followed by the trimmed field value. The
				// shared pooled placeholder at index 3966 is used when the field is blank or
				// whitespace.
				this.menuTmsMerchantId.Text = EncodedStrings.Pool.Get(3936) + (string.IsNullOrWhiteSpace(this.txtMerchantId.Text) ? EncodedStrings.Pool.Get(3966) : this.txtMerchantId.Text.Trim());
				this.menuTmsPosName.Text = EncodedStrings.Pool.Get(3972) + (string.IsNullOrWhiteSpace(this.txtPosName.Text) ? EncodedStrings.Pool.Get(3966) : this.txtPosName.Text.Trim());
				this.menuTmsKey.Text = EncodedStrings.Pool.Get(3996) + (string.IsNullOrWhiteSpace(this.txtKey.Text) ? EncodedStrings.Pool.Get(3966) : this.txtKey.Text.Trim());
				// The port shown comes from DbHelper.GetHttpPort, not from the numPort control.
				int httpPort = DbHelper.GetHttpPort();
				this.menuPortValue.Text = EncodedStrings.Pool.Get(2790) + httpPort.ToString();
				// An empty unique-number box falls back to the hardware serial number.
				string serialNumber = this.txtUniqueNumber.Text.Trim();
				if (string.IsNullOrEmpty(serialNumber))
				{
					serialNumber = HardwareInfo.GetDeviceSerialNumber();
				}
				this.menuSerialNo.Text = EncodedStrings.Pool.Get(2716) + serialNumber;
				string versionText = Assembly.GetExecutingAssembly().GetName().Version != null ? Assembly.GetExecutingAssembly().GetName().Version.ToString(3) : EncodedStrings.Pool.Get(2742);
				this.menuVersion.Text = EncodedStrings.Pool.Get(2756) + versionText;
				// The process check runs once here and the result is reused. Restart is enabled
				// only while the client runs, and both toggle items get the same text and color.
				bool isClientRunning = this.IsClientRunning();
				this.menuClientStatus.Text = (isClientRunning ? EncodedStrings.Pool.Get(4052) : EncodedStrings.Pool.Get(4010));
				this.menuClientStatus.ForeColor = (isClientRunning ? Color.FromArgb(0, 150, 64) : Color.FromArgb(198, 40, 40));
				this.menuClientRestart.Enabled = isClientRunning;
				if (isClientRunning)
				{
					this.menuClientToggle.Text = EncodedStrings.Pool.Get(4104);
					this.menuClientToggle.ForeColor = Color.FromArgb(198, 40, 40);
					this.menuToggleClient.Text = EncodedStrings.Pool.Get(4104);
					this.menuToggleClient.ForeColor = Color.FromArgb(198, 40, 40);
				}
				else
				{
					this.menuClientToggle.Text = EncodedStrings.Pool.Get(4146);
					this.menuClientToggle.ForeColor = Color.FromArgb(0, 150, 64);
					this.menuToggleClient.Text = EncodedStrings.Pool.Get(4146);
					this.menuToggleClient.ForeColor = Color.FromArgb(0, 150, 64);
				}
			}
			catch (System.Exception)
			{
			}
		}

		/// <summary>
		/// Detects the edge from not running to running using _wasClientRunningLastCheck. On a
		/// previous false and a current true, _lastActivityId goes back to 0 and both logs are
		/// cleared, so the new client instance's activity is read from the start. Two trues in a
		/// row reset nothing.
		/// </summary>
		private void timerStatusUpdate_Tick(object sender, EventArgs e)
		{
			bool isClientRunning = this.IsClientRunning();
			if (isClientRunning && !this._wasClientRunningLastCheck)
			{
				this._lastActivityId = 0L;
				this._clientActivityLogs.Clear();
				this.txtClientActivityLog.Clear();
			}
			this._wasClientRunningLastCheck = isClientRunning;
			this.UpdateClientRunningStatus();
			this.PollTmsStatusAsync();
			this.PollClientActivity();
		}

		/// <summary>
		/// While the client runs, the button turns red because clicking it closes the client. While
		/// stopped, it turns green because clicking it starts the client.
		/// </summary>
		private void UpdateClientRunningStatus()
		{
			if (this.IsClientRunning())
			{
				this.statusClient.Text = EncodedStrings.Pool.Get(4190);
				this.statusClient.ForeColor = Color.DarkGreen;
				this.btnToggleClient.Text = EncodedStrings.Pool.Get(4256);
				this.btnToggleClient.BackColor = Color.FromArgb(198, 40, 40);
				return;
			}
			this.statusClient.Text = EncodedStrings.Pool.Get(4306);
			this.statusClient.ForeColor = Color.DarkRed;
			this.btnToggleClient.Text = EncodedStrings.Pool.Get(4362);
			this.btnToggleClient.BackColor = Color.FromArgb(0, 200, 83);
		}

		/// <summary>
		/// First tries to open the pooled named mutex. Opening it means the client is running.
		/// UnauthorizedAccessException means the mutex exists but cannot be opened, so it also
		/// counts as running. A mutex that does not exist, or any other error, falls through to a
		/// process-name check.
		/// </summary>
		private bool IsClientRunning()
		{
			try
			{
				Mutex.OpenExisting(EncodedStrings.Pool.Get(4414)).Dispose();
				return true;
			}
			catch (WaitHandleCannotBeOpenedException)
			{
			}
			catch (UnauthorizedAccessException)
			{
				return true;
			}
			catch
			{
			}
			Process[] clients = Process.GetProcessesByName(EncodedStrings.Pool.Get(3768));
			// Only the count is needed, so each Process object is disposed straight away.
			foreach (Process client in clients) client.Dispose();
			return clients.Length != 0;
		}

		/// <summary>
		/// Closing asks for confirmation, with Button2 as the default answer. Launching passes
		/// true, so a client that is already running produces a warning box.
		/// </summary>
		private void btnToggleClient_Click(object sender, EventArgs e)
		{
			if (this.IsClientRunning())
			{
				if (System.Windows.Forms.MessageBox.Show(EncodedStrings.Pool.Get(4510), EncodedStrings.Pool.Get(4104), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes)
				{
					this.CloseClientScreen();
					this.UpdateClientRunningStatus();
					this.UpdateTrayMenuItems();
					return;
				}
			}
			else
			{
				this.LaunchClientScreen(true);
			}
		}

		/// <summary>
		/// Returns true only when Process.Start ran without throwing. It returns false when the
		/// client is already running, when the executable is missing, or when an exception was
		/// shown in a message box. The arguments join a pooled prefix, the admin's StartupPath and
		/// a pooled suffix, and the working directory is the client executable's folder.
		/// </summary>
		public bool LaunchClientScreen(bool showWarningIfRunning = true)
		{
			try
			{
				if (this.IsClientRunning())
				{
					if (showWarningIfRunning)
					{
						System.Windows.Forms.MessageBox.Show(EncodedStrings.Pool.Get(4612), EncodedStrings.Pool.Get(4906), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
					return false;
				}
				string executablePath = this.FindClientExecutable();
				// Also covers the null that FindClientExecutable returns when the file is absent.
				if (string.IsNullOrEmpty(executablePath) || !File.Exists(executablePath))
				{
					System.Windows.Forms.MessageBox.Show(EncodedStrings.Pool.Get(4952), EncodedStrings.Pool.Get(5138), MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return false;
				}
				ProcessStartInfo processStartInfo = new ProcessStartInfo
				{
					FileName = executablePath,
					Arguments = EncodedStrings.Pool.Get(5182) + System.Windows.Forms.Application.StartupPath + EncodedStrings.Pool.Get(5202),
					WorkingDirectory = Path.GetDirectoryName(executablePath),
					UseShellExecute = true
				};
				Process.Start(processStartInfo);
				this.UpdateClientRunningStatus();
				return true;
			}
			catch (System.Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(EncodedStrings.Pool.Get(5208) + ex.Message, EncodedStrings.Pool.Get(5284), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			return false;
		}

		/// <summary>
		/// Closes the client, sleeps 500 ms on the calling thread, then launches it with the
		/// warning off. If the client is still detected after the sleep, LaunchClientScreen returns
		/// false and no message is shown.
		/// </summary>
		public void RestartClientScreen()
		{
			try
			{
				this.CloseClientScreen();
				Thread.Sleep(500);
				this.LaunchClientScreen(false);
			}
			catch (System.Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(EncodedStrings.Pool.Get(5312) + ex.Message, EncodedStrings.Pool.Get(5390), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// Looks only beside the running executable, in StartupPath, and returns null when the file
		/// is not there.
		/// </summary>
		private string FindClientExecutable()
		{
			string executablePath = Path.Combine(System.Windows.Forms.Application.StartupPath, EncodedStrings.Pool.Get(5420));
			if (File.Exists(executablePath))
			{
				return executablePath;
			}
			return null;
		}

		/// <summary>
		/// A blank or whitespace query matches everything, including a null item, because that
		/// check comes before the null check. Otherwise the query is tested as a case-insensitive
		/// substring against each field in turn, and the first hit returns true at the end of the
		/// nesting. Non-string fields are compared through their ToString text, so an item with Id
		/// 1205 matches the query "20".
		/// </summary>
		private static bool CatalogItemMatchesSearch(CatalogItem item, string query)
		{
			if (string.IsNullOrWhiteSpace(query))
			{
				return true;
			}
			if (item == null)
			{
				return false;
			}
			if (item.Id.ToString().IndexOf(query, StringComparison.OrdinalIgnoreCase) < 0)
			{
				if (string.IsNullOrEmpty(item.DateTime) || item.DateTime.IndexOf(query, StringComparison.OrdinalIgnoreCase) < 0)
				{
					if (string.IsNullOrEmpty(item.CatalogId) || item.CatalogId.IndexOf(query, StringComparison.OrdinalIgnoreCase) < 0)
					{
						if (string.IsNullOrEmpty(item.CatalogName) || item.CatalogName.IndexOf(query, StringComparison.OrdinalIgnoreCase) < 0)
						{
							if (string.IsNullOrEmpty(item.StructureId) || item.StructureId.IndexOf(query, StringComparison.OrdinalIgnoreCase) < 0)
							{
								if (string.IsNullOrEmpty(item.CatalogStructureName) || item.CatalogStructureName.IndexOf(query, StringComparison.OrdinalIgnoreCase) < 0)
								{
									if (string.IsNullOrEmpty(item.StartTime) || item.StartTime.IndexOf(query, StringComparison.OrdinalIgnoreCase) < 0)
									{
										if (string.IsNullOrEmpty(item.EndTime) || item.EndTime.IndexOf(query, StringComparison.OrdinalIgnoreCase) < 0)
										{
											if (string.IsNullOrEmpty(item.ImageId) || item.ImageId.IndexOf(query, StringComparison.OrdinalIgnoreCase) < 0)
											{
												if (string.IsNullOrEmpty(item.ImageName) || item.ImageName.IndexOf(query, StringComparison.OrdinalIgnoreCase) < 0)
												{
													if (item.Position.ToString().IndexOf(query, StringComparison.OrdinalIgnoreCase) < 0)
													{
														if (string.IsNullOrEmpty(item.OriginalFileName) || item.OriginalFileName.IndexOf(query, StringComparison.OrdinalIgnoreCase) < 0)
														{
															if (string.IsNullOrEmpty(item.StoreFileName) || item.StoreFileName.IndexOf(query, StringComparison.OrdinalIgnoreCase) < 0)
															{
																if (item.Active.ToString().IndexOf(query, StringComparison.OrdinalIgnoreCase) < 0)
																{
																	if (item.IsManual.ToString().IndexOf(query, StringComparison.OrdinalIgnoreCase) < 0)
																	{
																		// FullPath is checked last, so it alone decides the
																		// result once every earlier field has missed.
																		return !string.IsNullOrEmpty(item.FullPath) && item.FullPath.IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0;
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// EndEdit and clearing CurrentCell commit any pending cell edit and release the current
		/// cell before the grid is unbound and rebound.
		/// </summary>
		private void LoadCatalogData()
		{
			try
			{
				this.dgvCatalog.EndEdit();
				this.dgvCatalog.CurrentCell = null;
				List<CatalogItem> list = DbHelper.GetAllCatalogItems();
				// A missing search box is treated as an empty search, which skips filtering.
				string search = ((this.txtSearchCatalog != null) ? this.txtSearchCatalog.Text.Trim() : "");
				if (!string.IsNullOrEmpty(search))
				{
					list = list.AsValueEnumerable().Where(item => CatalogItemMatchesSearch(item, search)).ToList();
				}
				if (!string.IsNullOrEmpty(this._catalogSortProp) && this._catalogSortOrder != SortOrder.None)
				{
					// The sort key is a property name held in _catalogSortProp. A name that
					// CatalogItem does not have leaves the list in database order.
					PropertyInfo prop = typeof(CatalogItem).GetProperty(this._catalogSortProp);
					if (prop != null)
					{
						// Values are compared as boxed objects through the default comparer,
						// ascending or descending according to _catalogSortOrder.
						list = ((this._catalogSortOrder == SortOrder.Ascending) ? list.AsValueEnumerable().OrderBy(item => prop.GetValue(item)).ToList() : list.AsValueEnumerable().OrderByDescending(item => prop.GetValue(item)).ToList());
					}
				}
				this.dgvCatalog.DataSource = null;
				// The unbound checkbox column is added only once, with a fixed width of 35 and no
				// resizing or sorting.
				if (this.dgvCatalog.Columns[EncodedStrings.Pool.Get(2806)] == null)
				{
					DataGridViewCheckBoxColumn item = new System.Windows.Forms.DataGridViewCheckBoxColumn
					{
						Name = EncodedStrings.Pool.Get(2806),
						HeaderText = "",
						Width = 35,
						AutoSizeMode = DataGridViewAutoSizeColumnMode.None,
						Resizable = DataGridViewTriState.False,
						SortMode = DataGridViewColumnSortMode.NotSortable
					};
					this.dgvCatalog.Columns.Add(item);
				}
				// The combo column is added once, with nine pooled entries. The first entry is
				// both its header text and the value each row is reset to below.
				if (this.dgvCatalog.Columns[EncodedStrings.Pool.Get(5468)] == null)
				{
					DataGridViewComboBoxColumn dataGridViewComboBoxColumn = new System.Windows.Forms.DataGridViewComboBoxColumn
					{
						Name = EncodedStrings.Pool.Get(5468),
						HeaderText = EncodedStrings.Pool.Get(5490),
						Width = 120,
						AutoSizeMode = DataGridViewAutoSizeColumnMode.None,
						FlatStyle = FlatStyle.Flat,
						SortMode = DataGridViewColumnSortMode.NotSortable
					};
					dataGridViewComboBoxColumn.Items.AddRange(new object[]
					{
						EncodedStrings.Pool.Get(5490),
						EncodedStrings.Pool.Get(5506),
						EncodedStrings.Pool.Get(5518),
						EncodedStrings.Pool.Get(5540),
						EncodedStrings.Pool.Get(5580),
						EncodedStrings.Pool.Get(5596),
						EncodedStrings.Pool.Get(5616),
						EncodedStrings.Pool.Get(5654),
						EncodedStrings.Pool.Get(5688)
					});
					this.dgvCatalog.Columns.Add(dataGridViewComboBoxColumn);
				}
				if (this.dgvCatalog.Columns[EncodedStrings.Pool.Get(5722)] != null)
				{
					this.dgvCatalog.Columns.Remove(EncodedStrings.Pool.Get(5722));
				}
				if (this.dgvCatalog.Columns[EncodedStrings.Pool.Get(5748)] != null)
				{
					this.dgvCatalog.Columns.Remove(EncodedStrings.Pool.Get(5748));
				}
				this.dgvCatalog.DataSource = list;
				this.ApplyCatalogColumnSettings();
				// The sort glyph goes only on the column whose DataPropertyName or Name equals
				// _catalogSortProp, and every other column's glyph is cleared.
				if (!string.IsNullOrEmpty(this._catalogSortProp) && this._catalogSortOrder != SortOrder.None)
				{
					foreach (DataGridViewColumn column in this.dgvCatalog.Columns)
					{
						if (column.DataPropertyName == this._catalogSortProp || column.Name == this._catalogSortProp)
						{
							column.HeaderCell.SortGlyphDirection = this._catalogSortOrder;
						}
						else
						{
							column.HeaderCell.SortGlyphDirection = SortOrder.None;
						}
					}
				}
				// After each reload, every row starts with its checkbox cleared and the combo set
				// to the first entry.
				foreach (DataGridViewRow row in this.dgvCatalog.Rows)
				{
					row.Cells[EncodedStrings.Pool.Get(2806)].Value = false;
					row.Cells[EncodedStrings.Pool.Get(5468)].Value = EncodedStrings.Pool.Get(5490);
				}
				this.dgvCatalog.ClearSelection();
				this.dgvCatalog.CurrentCell = null;
				// _isUpdatingHeaderCheck is true while the header box is unchecked, so code that
				// reads the flag can tell this change came from the reload.
				if (this._chkHeaderCatalog != null)
				{
					this._isUpdatingHeaderCheck = true;
					this._chkHeaderCatalog.Checked = false;
					this._isUpdatingHeaderCheck = false;
				}
				// Repositions the header checkbox over the checkbox column's header, because the
				// columns may have changed during the rebind.
				this.PositionHeaderCheckBox(this.dgvCatalog, this._chkHeaderCatalog, EncodedStrings.Pool.Get(2806));
			}
			catch (System.Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(EncodedStrings.Pool.Get(5782) + ex.Message, EncodedStrings.Pool.Get(5832), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}
	}
}
