/*
 * Runs the admin window's start-up, exit and assorted handlers. The constructor wires grid and tab
 * events. Form1_Load then fills settings and grids, sets up the status bar and tray icon, and
 * starts the health timer and IPC listener. It checks registration before it may auto-connect.
 * Closing the window only hides it until PerformFullCleanExit sets _isFullExit. The remaining
 * methods reload grids after packets, write schedule entries to the client's INI file, turn
 * inventory JSON into update candidates, and report media counts to the TMS over the WebSocket
 * processor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using DualQrScreen.Common;
using Newtonsoft.Json.Linq;

namespace DualQrScreen
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// One client for the form's whole lifetime; any request through it is abandoned after 30
		/// seconds.
		/// </summary>
		private readonly HttpClient _httpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		private readonly List<ApiPresetItem> _apiPresets = new List<ApiPresetItem>();
		/// <summary>
		/// Sort state per grid: the sorted property name and its direction, with SortOrder.None
		/// meaning unsorted.
		/// </summary>
		private string _catalogSortProp;
		private SortOrder _catalogSortOrder = SortOrder.None;
		private string _scheduleCatalogSortProp;
		private SortOrder _scheduleCatalogSortOrder = SortOrder.None;
		private string _htmlSortProp;
		private SortOrder _htmlSortOrder = SortOrder.None;
		private string _statsSortProp;
		private SortOrder _statsSortOrder = SortOrder.None;
		/// <summary>
		/// HeaderCheckBox_CheckedChanged casts each box's Parent to its grid and reads its Tag as
		/// the name of the check column, so both must be set before the box is used.
		/// </summary>
		private readonly CheckBox _chkHeaderCatalog = new CheckBox();
		private readonly CheckBox _chkHeaderScheduleCatalog = new CheckBox();
		private readonly CheckBox _chkHeaderHtml = new CheckBox();
		private int _currentConfiguredPort;
		private TmsConnectionState _currentTmsState = TmsConnectionState.Disconnected;
		private Rectangle _dragBoxFromMouseDown = Rectangle.Empty;
		/// <summary>
		/// -1 means no row is being dragged.
		/// </summary>
		private int _dragDropFromIndex = -1;
		private bool _catalogActionIsKeyboardBrowsing;
		private bool _scheduleActionIsKeyboardBrowsing;
		private bool _htmlActionIsKeyboardBrowsing;
		private bool _isFlushingUnsentStats;
		private readonly object _statsFlushLock = new object();
		private bool _isLoadingTmsSettings;
		private bool _isUpdatingSplitPercent;
		private Color _logBackColor = SystemColors.Window;
		private Color _tempLogBackColor;
		private Color _tempLogNormalForeColor;
		private Color _tempLogSearchForeColor;
		private string _tmsSerialId = "";
		private bool _wasClientRunningLastCheck;
		/// <summary>
		/// Set only by PerformFullCleanExit; while false, a user close is turned into a hide.
		/// </summary>
		private bool _isFullExit;
		/// <summary>
		/// Cached by GetBoldGridFont so grid formatting does not build a new bold font for every
		/// cell.
		/// </summary>
		private Font _boldGridFont;

		public Form1()
		{
			// Handlers are attached after InitializeComponent because the grids and tab control
			// must already exist.
			InitializeComponent();
			this.FormClosed += new FormClosedEventHandler(this.Form1_FormClosed);
			this.tabControlMain.SelectedIndexChanged += new EventHandler(this.tabControlMain_SelectedIndexChanged);
			this.dgvCatalog.CellFormatting += new DataGridViewCellFormattingEventHandler(this.dgvCatalog_CellFormatting);
			this.dgvCatalog.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.dgvCatalog_ColumnHeaderMouseClick);
			this.dgvCatalog.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.dgvCatalog_EditingControlShowing);
			this.dgvScheduleCatalog.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.dgvScheduleCatalog_ColumnHeaderMouseClick);
			this.dgvScheduleCatalog.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.dgvScheduleCatalog_EditingControlShowing);
			this.dgvHtmlZip.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.dgvHtmlZip_ColumnHeaderMouseClick);
			this.dgvHtmlZip.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.dgvHtmlZip_EditingControlShowing);
			this.dgvStatistics.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.dgvStatistics_ColumnHeaderMouseClick);
		}

		private void Form1_Load(object sender, EventArgs e)
		{
			// Settings and TMS settings load before the grids and status bar, which read values
			// such as the auto-connect box and _tmsSerialId.
			LoadSettingsIntoUi();
			LoadTmsSettings();
			RestoreTabOrder();
			UpdateTabShortcutTitles();
			InitializeApiTester();
			InitHeaderCheckBox(dgvCatalog, _chkHeaderCatalog, EncodedStrings.Pool.Get(2806));
			InitHeaderCheckBox(dgvScheduleCatalog, _chkHeaderScheduleCatalog, btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(2858));
			InitHeaderCheckBox(dgvHtmlZip, _chkHeaderHtml, SystemTextTranslator.Translate("SELECTED_AND_DEBUG_COLUMN_NAME"));
			LoadCatalogData();
			LoadScheduleCatalogData();
			LoadHtmlZipData();
			LoadStatisticsData();
			ApplyLogColors();

			_currentConfiguredPort = DbHelper.GetHttpPort();
			Version version = Assembly.GetExecutingAssembly().GetName().Version;
			statusVersion.Text = "Version: " + (version != null ? version.ToString(3) : "--");
			// If no TMS serial has been loaded by this point, the hardware serial is shown
			// instead.
			statusSerial.Text = "Unique Number: " + (string.IsNullOrEmpty(_tmsSerialId) ? HardwareInfo.GetDeviceSerialNumber() : _tmsSerialId);
			statusPort.Text = "API Port: " + _currentConfiguredPort;
			statusDb.Text = "DB: " + Path.GetFileName(DbConnectionManager.DatabasePath);

			notifyIconAdmin.Icon = this.Icon;
			notifyIconAdmin.Visible = true;
			UpdateClientRunningStatus();
			UpdateTmsConnectionStatus(TmsConnectionState.Disconnected);
			UpdateTrayMenuItems();

			// The configured interval is clamped to at least 5 seconds: a setting of 2 gives 5000
			// ms, and 30 gives 30000 ms.
			timerHealth.Interval = Math.Max(5, DbHelper.GetHealthIntervalSeconds()) * 1000;
			timerHealth.Start();
			StartAdminIpcListener();

			// If the registration check fails, loading stops here and auto-connect is skipped, but
			// the timers, tray icon and IPC listener are already running.
			if (!RegistrationManager.CheckStartupRegistration(this, statusDemoTimer, registerlinklbl)) return;
			// Started without awaiting so the form finishes loading while the fetch and connect
			// run.
			if (chkAutoConnect.Checked) _ = StartupFetchAndConnectAsync();
		}

		// Closing the window only hides it to the tray; PerformFullCleanExit ends the program.
		private void Form1_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Closes the program raises for other reasons, such as Windows shutdown or
			// Application.Exit, are let through.
			if (_isFullExit || e.CloseReason != CloseReason.UserClosing) return;
			e.Cancel = true;
			Hide();
		}

		public void PerformFullCleanExit()
		{
			// Set before cleanup so that any close raised from here on really closes the form.
			_isFullExit = true;
			// Any exception in a cleanup step skips the remaining steps but is swallowed, so
			// Application.Exit still runs.
			try
			{
				timerHealth.Stop();
				timerStatusUpdate.Stop();
				RegistrationManager.StopDemoTimer();
				StopWebSocketConnection();
				_ipcCancelSource?.Cancel();
				CloseClientScreen();
				DbHelper.ClearUpdatingState();
				// The tray icon is hidden before it is disposed so it does not stay in the
				// notification area.
				notifyIconAdmin.Visible = false;
				notifyIconAdmin.Dispose();
			}
			catch (Exception)
			{
			}
			Application.Exit();
		}

		private void btnFullExit_Click(object sender, EventArgs e)
		{
			PerformFullCleanExit();
		}

		private void registerlinklbl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			ShowRegistrationDialog();
		}

		private void statusRegisterLink_Click(object sender, EventArgs e)
		{
			ShowRegistrationDialog();
		}

		private void ShowRegistrationDialog()
		{
			// The shared dialog in Global.Dia must exist before it is positioned and shown.
			RegistrationManager.EnsureDialogInitialized();
			Global.Dia.StartPosition = FormStartPosition.CenterParent;
			Global.Dia.ShowDialog(this);
			// OnRegistered runs only if the dialog left the program registered; cancelling the
			// dialog changes nothing.
			if (RegistrationManager.IsRegistered())
			{
				RegistrationManager.OnRegistered();
			}
		}

		private void btnAddScheduleMedia_Click(object sender, EventArgs e)
		{
			// Adding one item goes through the multi-add handler.
			btnAddMultipleScheduleMedia_Click(sender, e);
		}

		private void btnClearSearchSchedule_Click(object sender, EventArgs e)
		{
			// Clearing the box raises TextChanged, which reloads the grid.
			txtSearchSchedule.Text = "";
		}

		private void txtSearchSchedule_TextChanged(object sender, EventArgs e)
		{
			// Every change to the search text reloads the schedule grid.
			LoadScheduleCatalogData();
		}

		private void btnRefreshScheduleCatalog_Click(object sender, EventArgs e)
		{
			LoadScheduleCatalogData();
		}

		private void btnSearchStats_Click(object sender, EventArgs e)
		{
			LoadStatisticsData();
		}

		// Shared by the three grids: the header box pushes its state to every row's check cell.
		private void HeaderCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// Skips the push to the rows while code is setting the header box itself, so rows are
			// not overwritten.
			if (_isUpdatingHeaderCheck) return;
			CheckBox chk = (CheckBox)sender;
			DataGridView dgv = (DataGridView)chk.Parent;
			// Commits any cell being edited first so its pending value does not replace the new
			// one; RefreshEdit then redraws the current cell with the value just set.
			dgv.EndEdit();
			foreach (DataGridViewRow row in dgv.Rows)
			{
				row.Cells[(string)chk.Tag].Value = chk.Checked;
			}
			dgv.RefreshEdit();
		}

		private Font GetBoldGridFont(Font baseFont)
		{
			// Rebuilds only when the base font's family or size differs from the cached one; for
			// example, a grid that changes from 9pt to 10pt gets a new bold font.
			if (_boldGridFont == null || !_boldGridFont.FontFamily.Equals(baseFont.FontFamily) || _boldGridFont.Size != baseFont.Size)
			{
				_boldGridFont = new Font(baseFont, FontStyle.Bold);
			}
			return _boldGridFont;
		}

		// The square-ads menu's last item: sizes typed in by hand, in the custom dimensions dialog.
		private void UseCurrentConfigScreen()
		{
			ShowCustomDimensionsDialog();
		}

		// Writes the row into ScheduledCatalog.ini, the client's schedule, as a schedule packet does.
		private void CreateScheduleForItem(ScheduleCatalogItem item)
		{
			IniManager.EnsureCreated();
			IniParser parser = new IniParser(IniManager.IniFilePath);
			// The section is keyed by catalog id, so id "7" writes [Scheduled_Catalog_7], and a
			// missing id falls back to [Scheduled_Catalog_1]. Null times default to the whole day.
			string section = $"Scheduled_Catalog_{item.CatalogId ?? "1"}";
			parser.AddSetting(section, "SchedulerID", item.SchedulerId ?? "");
			parser.AddSetting(section, "SchedulerName", item.SchedulerName ?? "");
			parser.AddSetting(section, "CatalogID", item.CatalogId ?? "");
			parser.AddSetting(section, "CatalogName", item.CatalogName ?? "");
			parser.AddSetting(section, "StartTime", item.StartTime ?? "00:00:00");
			parser.AddSetting(section, "EndTime", item.EndTime ?? "23:59:59");
			parser.AddSetting(section, "Position", item.Position.ToString());
			parser.AddSetting(section, "FileName", item.StoreFileName ?? "");
			parser.AddSetting(section, "FilePath", item.FullPath);
			parser.SaveSettings();
			MessageBox.Show("Schedule created: [" + section + "] " + item.StartTime + " - " + item.EndTime, "Schedule", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		private void RefreshScheduleCatalogAfterPacket()
		{
			LoadScheduleCatalogData();
		}

		private void RefreshPlayerAndCatalogAfterPacket()
		{
			LoadCatalogData();
			// The grid reloads at once; the client refresh is sent without waiting for it.
			_ = RefreshClientCachesAsync();
		}

		private void RefreshHtmlCatalogAfterPacket()
		{
			LoadHtmlZipData();
			_ = RefreshClientCachesAsync();
		}

		private string EnsureTmsSaveDirectory()
		{
			// The TmsPackets folder under the app root is created on each call before its path is
			// returned.
			string dir = Path.Combine(DbHelper.GetAppRootDirectory(), "TmsPackets");
			DbHelper.CreateDirectoryWithFullControl(dir);
			return dir;
		}

		// Counterpart of ParseDynamicScheduleJson: every object that names a product code is one product.
		private static void ParseDynamicInventoryJson(JToken token, List<InventoryUpdateCandidate> candidates)
		{
			// Recursive walk over the JSON tree. An object with a product code becomes one
			// candidate and its children are not searched. An object without a code is searched
			// through each property value, arrays through each element, and plain values are
			// ignored. For example, {"data":[{"code":"A1"},{"code":"B2"}]} yields two candidates.
			if (token is JObject obj)
			{
				// Each field is looked up under several alternative key spellings.
				string code = GetTokenProperty(obj, "ProductCode", "product_code", "ProductID", "code");
				if (string.IsNullOrEmpty(code))
				{
					foreach (JProperty prop in obj.Properties()) ParseDynamicInventoryJson(prop.Value, candidates);
					return;
				}
				candidates.Add(new InventoryUpdateCandidate
				{
					ProductCode = code,
					ProductName = GetTokenProperty(obj, "ProductName", "product_name", "name"),
					ImagePath = GetTokenProperty(obj, "ImagePath", "image_path", "ImageURL", "image"),
					ChannelCode = GetTokenProperty(obj, "ChannelCode", "Channel", "channel"),
					Price = GetTokenProperty(obj, "Price", "price"),
					ProductQuantity = GetTokenProperty(obj, "ProductQuantity", "product_quantity", "Quantity"),
					DispenseTime = GetTokenProperty(obj, "DispenseTime", "dispense_time"),
					EnableStatus = GetTokenProperty(obj, "EnableStatus", "Enable", "enable"),
					RawFileAttributes = GetStringAttributes(obj)
				});
			}
			else if (token is JArray arr)
			{
				foreach (JToken item in arr) ParseDynamicInventoryJson(item, candidates);
			}
		}

		private static Dictionary<string, string> GetStringAttributes(JObject obj)
		{
			Dictionary<string, string> attributes = new Dictionary<string, string>();
			foreach (JProperty prop in obj.Properties())
			{
				// Only scalar values are kept, each as its string form; nested objects and arrays
				// are left out.
				if (prop.Value is JValue) attributes[prop.Name] = prop.Value.ToString();
			}
			return attributes;
		}

		// Reports to the TMS what media this terminal holds now.
		private async Task SyncMediaCompletedAsync(string serial, string merchantId, string key, string posName)
		{
			// The field is copied to a local so the connection checked is the same one the packet
			// is sent on.
			WebSocketProcessor processor = _wsProcessor;
			// Without a live connection, nothing is reported and no error is raised.
			if (processor == null || !processor.IsConnected) return;
			List<CatalogItem> catalog = DbHelper.GetAllCatalogItems();
			var request = new
			{
				Header = new { Version = "1.0", Type = "Request" },
				Request = new { Action = "SyncMediaCompleted", Token = key, Timestamp = DateTime.Now.ToString("yyyy-MM-dd'T'HH:mm:ss'Z'") },
				Body = new
				{
					IDPOS = serial,
					MerchantId = merchantId,
					TerminalName = posName,
					UniqueTransectionNo = Guid.NewGuid().ToString(),
					CatalogCount = catalog.Count,
					DamagedCount = catalog.FindAll(c => c.IsDamaged == 1).Count,
					ScheduleCatalogCount = DbHelper.GetAllScheduleCatalogItems().Count,
					HtmlCount = DbHelper.GetAllHtmlZipItems().Count
				}
			};
			await processor.SendPacketAsync("SyncMediaCompleted", request);
		}

		private async Task UpdateContentVersionAsync()
		{
			// A 14-digit local timestamp, so versions saved later by the same clock compare as
			// larger strings.
			string version = DateTime.Now.ToString("yyyyMMddHHmmss");
			DbHelper.SaveSetting("ContentVersion", version);
			await NotifyClientAsync("contentversion", version);
		}

		private async Task RefreshClientCachesAsync()
		{
			// Tells the client to reload its caches, with "1" as the value.
			await NotifyClientAsync("refresh", "1");
		}
	}
}
