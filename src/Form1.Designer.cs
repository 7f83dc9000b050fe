using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Net.Http;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace DualQrScreen
{
    public partial class Form1 : Form
    {
#region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            var gvsCellStyle1 = new DataGridViewCellStyle();
            var gvsCellStyle2 = new DataGridViewCellStyle();
            var gvsCellStyle3 = new DataGridViewCellStyle();
            this.panelTop = new System.Windows.Forms.Panel();
            this.btnFullExit = new Button();
            this.btnToggleClient = new Button();
            this.registerlinklbl = new LinkLabel();
            this.lblTitle = new Label();
            this.picCompanyLogo = new PictureBox();
            this.tabControlMain = new TabControl();
            this.tabCentralTMS = new TabPage();
            this.panelCentralTms = new Panel();
            this.grpTmsLog = new GroupBox();
            this.txtCentralTmsLog = new TextBox();
            this.panelLogHeader = new Panel();
            this.lblSearchTmsLog = new Label();
            this.txtSearchTmsLog = new TextBox();
            this.btnClearSearchTmsLog = new Button();
            this.chkPauseTmsRefresh = new CheckBox();
            this.btnClearTmsLog = new Button();
            this.grpTmsCredentials = new GroupBox();
            this.lblTmsStatus = new Label();
            this.btnDisconnectTms = new Button();
            this.btnConnectTms = new Button();
            this.chkAutoConnect = new CheckBox();
            this.txtPosName = new TextBox();
            this.lblPosName = new Label();
            this.txtKey = new TextBox();
            this.lblKey = new Label();
            this.txtMerchantId = new TextBox();
            this.lblMerchantId = new Label();
            this.txtServerUrl = new TextBox();
            this.lblServerUrl = new Label();
            this.btnFetchCred = new Button();
            this.txtUniqueNumber = new TextBox();
            this.lblUniqueNumber = new Label();
            this.tabCatalog = new TabPage();
            this.tabScheduleCatalog = new TabPage();
            this.dgvCatalog = new DataGridView();
            this.dgvHtmlZip = new DataGridView();
            this.dgvScheduleCatalog = new DataGridView();
            this.panelCatalogButtons = new Panel();
            this.lblSearchCatalog = new Label();
            this.txtSearchCatalog = new TextBox();
            this.btnClearSearchCatalog = new Button();
            this.btnDeleteCatalog = new Button();
            this.btnMoveDownCatalog = new Button();
            this.btnMoveUpCatalog = new Button();
            this.btnAddMultipleMedia = new Button();
            this.btnAddMedia = new Button();
            this.btnRefreshCatalog = new Button();
            this.panelScheduleButtons = new Panel();
            this.lblSearchSchedule = new Label();
            this.txtSearchSchedule = new TextBox();
            this.btnClearSearchSchedule = new Button();
            this.btnRefreshScheduleCatalog = new Button();
            this.btnDeleteScheduleCatalog = new Button();
            this.btnAddMultipleScheduleMedia = new Button();
            this.btnAddScheduleMedia = new Button();
            this.tabHtmlZip = new TabPage();
            this.panelHtmlButtons = new Panel();
            this.lblSearchHtml = new Label();
            this.txtSearchHtml = new TextBox();
            this.btnClearSearchHtml = new Button();
            this.btnRefreshHtml = new Button();
            this.btnDeleteHtml = new Button();
            this.btnAddHtml = new Button();
            this.tabSimulator = new TabPage();
            this.splitContainerApi = new SplitContainer();
            this.lstApiPresets = new ListBox();
            this.panelPresetsHeader = new Panel();
            this.lblPresetsHeader = new Label();
            this.splitContainerEditorResponse = new SplitContainer();
            this.txtApiJsonRequest = new TextBox();
            this.panelRequestTools = new Panel();
            this.btnSendApiRequest = new Button();
            this.btnResetPreset = new Button();
            this.btnFormatJson = new Button();
            this.lblRequestJson = new Label();
            this.txtApiResponse = new TextBox();
            this.panelResponseTools = new Panel();
            this.btnClearResponse = new Button();
            this.lblApiResponseStatus = new Label();
            this.panelApiTop = new Panel();
            this.lblApiEndpointInfo = new Label();
            this.lblApiTitle = new Label();
            this.tabClientActivity = new TabPage();
            this.grpActivityHistory = new GroupBox();
            this.txtClientActivityLog = new TextBox();
            this.panelActivityHeader = new Panel();
            this.lblSearchClientActivity = new Label();
            this.txtSearchClientActivity = new TextBox();
            this.btnClearSearchClientActivity = new Button();
            this.chkPauseClientRefresh = new CheckBox();
            this.lblActivitySummary = new Label();
            this.btnRefreshActivity = new Button();
            this.btnClearActivityLog = new Button();
            this.grpCurrentActivity = new GroupBox();
            this.lblLiveUpdated = new Label();
            this.lblLiveDetails = new Label();
            this.lblLiveMode = new Label();
            this.lblLiveClientStatus = new Label();
            this.tabStatistics = new TabPage();
            this.dgvStatistics = new DataGridView();
            this.panelStatsBottom = new Panel();
            this.lblStatsSummary = new Label();
            this.panelStatsTop = new Panel();
            this.btnDeleteOldStats = new Button();
            this.numRetentionDays = new NumericUpDown();
            this.lblRetentionDays = new Label();
            this.btnClearStatsSearch = new Button();
            this.txtStatsSearch = new TextBox();
            this.lblStatsSearch = new Label();
            this.btnStatsRefresh = new Button();
            this.btnStatsReset = new Button();
            this.btnStatsFilter = new Button();
            this.dtpStatsTo = new DateTimePicker();
            this.lblStatsDateTo = new Label();
            this.dtpStatsFrom = new DateTimePicker();
            this.lblStatsDateFrom = new Label();
            this.tabSettings = new TabPage();
            this.panelSettings = new Panel();
            this.grpLogColors = new GroupBox();
            this.lblLogBackColor = new Label();
            this.pnlLogBackColorPreview = new Panel();
            this.btnPickLogBackColor = new Button();
            this.lblLogNormalForeColor = new Label();
            this.pnlLogNormalForeColorPreview = new Panel();
            this.btnPickLogNormalForeColor = new Button();
            this.lblLogSearchForeColor = new Label();
            this.pnlLogSearchForeColorPreview = new Panel();
            this.btnPickLogSearchForeColor = new Button();
            this.lblLogPreviewTitle = new Label();
            this.pnlLogPreview = new Panel();
            this.lblPreviewNormal = new Label();
            this.lblPreviewSearch = new Label();
            this.btnResetLogColors = new Button();
            this.chkAutoStart = new CheckBox();
            this.chkDeleteManualOnPacket = new CheckBox();
            this.clbTimedScreens = new CheckedListBox();
            this.lblTimedScreens = new Label();
            this.chkValidateMediaOnPacket = new CheckBox();
            this.chkFitMediaToWindow = new CheckBox();
            this.pnlSplitSettings = new Panel();
            this.btnCalculateSquareAds = new Button();
            this.numSplitHtmlPercent = new NumericUpDown();
            this.lblSplitHtmlPercent = new Label();
            this.numSplitAdsPercent = new NumericUpDown();
            this.lblSplitAdsPercent = new Label();
            this.cmbSplitPosition = new ComboBox();
            this.lblSplitPosition = new Label();
            this.cmbSplitOrientation = new ComboBox();
            this.lblSplitOrientation = new Label();
            this.chkSplitClientDisplay = new CheckBox();
            this.cmbDisplay = new ComboBox();
            this.lblDisplay = new Label();
            this.numImageDuration = new NumericUpDown();
            this.lblImageDuration = new Label();
            this.numHtmlSleep = new NumericUpDown();
            this.lblHtmlSleep = new Label();
            this.numHealthInterval = new NumericUpDown();
            this.lblHealthInterval = new Label();
            this.numPort = new NumericUpDown();
            this.lblPort = new Label();
            this.pnlSettingsTopBar = new Panel();
            this.lblSettingsTitle = new Label();
            this.btnSaveSettings = new Button();
            this.timerHealth = new System.Windows.Forms.Timer(this.components);
            this.statusStripAdmin = new StatusStrip();
            this.statusVersion = new ToolStripStatusLabel();
            this.statusSerial = new ToolStripStatusLabel();
            this.statusDb = new ToolStripStatusLabel();
            this.statusPort = new ToolStripStatusLabel();
            this.statusClient = new ToolStripStatusLabel();
            this.statusDemoTimer = new ToolStripStatusLabel();
            this.statusRegisterLink = new ToolStripStatusLabel();
            this.notifyIconAdmin = new NotifyIcon(this.components);
            this.contextMenuTray = new ContextMenuStrip(this.components);
            this.menuTms = new ToolStripMenuItem();
            this.menuTmsStart = new ToolStripMenuItem();
            this.menuTmsStop = new ToolStripMenuItem();
            this.menuTmsSetting = new ToolStripMenuItem();
            this.menuTmsSep1 = new ToolStripSeparator();
            this.menuTmsMerchantId = new ToolStripMenuItem();
            this.menuTmsPosName = new ToolStripMenuItem();
            this.menuTmsKey = new ToolStripMenuItem();
            this.menuTmsStatus = new ToolStripMenuItem();
            this.menuPort = new ToolStripMenuItem();
            this.menuPortSetting = new ToolStripMenuItem();
            this.menuPortValue = new ToolStripMenuItem();
            this.menuSerialNo = new ToolStripMenuItem();
            this.menuVersion = new ToolStripMenuItem();
            this.menuClientScreen = new ToolStripMenuItem();
            this.menuClientToggle = new ToolStripMenuItem();
            this.menuClientRestart = new ToolStripMenuItem();
            this.menuClientStatus = new ToolStripMenuItem();
            this.menuSepTrayTop = new ToolStripSeparator();
            this.menuOpenAdmin = new ToolStripMenuItem();
            this.menuToggleClient = new ToolStripMenuItem();
            this.menuSeparator = new ToolStripSeparator();
            this.menuFullExit = new ToolStripMenuItem();
            this.timerStatusUpdate = new System.Windows.Forms.Timer(this.components);
            panelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.picCompanyLogo).BeginInit();
            tabControlMain.SuspendLayout();
            tabCentralTMS.SuspendLayout();
            panelCentralTms.SuspendLayout();
            grpTmsLog.SuspendLayout();
            panelLogHeader.SuspendLayout();
            grpTmsCredentials.SuspendLayout();
            tabCatalog.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.dgvCatalog).BeginInit();
            panelCatalogButtons.SuspendLayout();
            tabScheduleCatalog.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.dgvScheduleCatalog).BeginInit();
            panelScheduleButtons.SuspendLayout();
            tabHtmlZip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.dgvHtmlZip).BeginInit();
            panelHtmlButtons.SuspendLayout();
            tabSimulator.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.splitContainerApi).BeginInit();
            splitContainerApi.Panel1.SuspendLayout();
            splitContainerApi.Panel2.SuspendLayout();
            splitContainerApi.SuspendLayout();
            panelPresetsHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.splitContainerEditorResponse).BeginInit();
            splitContainerEditorResponse.Panel1.SuspendLayout();
            splitContainerEditorResponse.Panel2.SuspendLayout();
            splitContainerEditorResponse.SuspendLayout();
            panelRequestTools.SuspendLayout();
            panelResponseTools.SuspendLayout();
            panelApiTop.SuspendLayout();
            tabClientActivity.SuspendLayout();
            grpActivityHistory.SuspendLayout();
            panelActivityHeader.SuspendLayout();
            grpCurrentActivity.SuspendLayout();
            tabStatistics.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.dgvStatistics).BeginInit();
            panelStatsBottom.SuspendLayout();
            panelStatsTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.numRetentionDays).BeginInit();
            tabSettings.SuspendLayout();
            panelSettings.SuspendLayout();
            grpLogColors.SuspendLayout();
            pnlLogPreview.SuspendLayout();
            pnlSplitSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.numSplitHtmlPercent).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.numSplitAdsPercent).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.numImageDuration).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.numHtmlSleep).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.numHealthInterval).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.numPort).BeginInit();
            pnlSettingsTopBar.SuspendLayout();
            statusStripAdmin.SuspendLayout();
            contextMenuTray.SuspendLayout();
            this.SuspendLayout();

            // 
            // panelTop
            // 
            this.panelTop.BackColor = System.Drawing.Color.White;
            this.panelTop.Controls.Add(this.btnFullExit);
            this.panelTop.Controls.Add(this.btnToggleClient);
            this.panelTop.Controls.Add(this.registerlinklbl);
            this.panelTop.Controls.Add(this.lblTitle);
            this.panelTop.Controls.Add(this.picCompanyLogo);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Padding = new System.Windows.Forms.Padding(15);
            this.panelTop.Size = new System.Drawing.Size(1004, 80);
            this.panelTop.TabIndex = 0;
            // 
            // btnFullExit
            // 
            this.btnFullExit.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnFullExit.BackColor = System.Drawing.Color.FromArgb(198, 40, 40);
            this.btnFullExit.Cursor = Cursors.Hand;
            this.btnFullExit.FlatAppearance.BorderSize = 0;
            this.btnFullExit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFullExit.Font = new System.Drawing.Font("Segoe UI", 10.0F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnFullExit.ForeColor = System.Drawing.Color.White;
            this.btnFullExit.Location = new System.Drawing.Point(860, 16);
            this.btnFullExit.Name = "btnFullExit";
            this.btnFullExit.Size = new System.Drawing.Size(125, 48);
            this.btnFullExit.TabIndex = 3;
            this.btnFullExit.Text = "🛑 SHUTDOWN";
            this.btnFullExit.UseVisualStyleBackColor = false;
            this.btnFullExit.Click += new System.EventHandler(this.btnFullExit_Click);
            // 
            // btnToggleClient
            // 
            this.btnToggleClient.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnToggleClient.BackColor = System.Drawing.Color.FromArgb(0, 200, 83);
            this.btnToggleClient.Cursor = Cursors.Hand;
            this.btnToggleClient.FlatAppearance.BorderSize = 0;
            this.btnToggleClient.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnToggleClient.Font = new System.Drawing.Font("Segoe UI", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnToggleClient.ForeColor = System.Drawing.Color.White;
            this.btnToggleClient.Location = new System.Drawing.Point(680, 16);
            this.btnToggleClient.Name = "btnToggleClient";
            this.btnToggleClient.Size = new System.Drawing.Size(165, 48);
            this.btnToggleClient.TabIndex = 2;
            this.btnToggleClient.Text = "↻ RESTART SECOND SCREEN";
            this.btnToggleClient.UseVisualStyleBackColor = false;
            this.btnToggleClient.Click += new System.EventHandler(this.btnToggleClient_Click);
            // 
            // registerlinklbl
            // 
            this.registerlinklbl.AutoSize = true;
            this.registerlinklbl.Font = new System.Drawing.Font("Segoe UI", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.registerlinklbl.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.registerlinklbl.LinkColor = System.Drawing.Color.FromArgb(198, 40, 40);
            this.registerlinklbl.Location = new System.Drawing.Point(525, 31);
            this.registerlinklbl.Name = "registerlinklbl";
            this.registerlinklbl.Size = new System.Drawing.Size(64, 19);
            this.registerlinklbl.TabIndex = 5;
            this.registerlinklbl.TabStop = true;
            this.registerlinklbl.Text = "REGISTER";
            this.registerlinklbl.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.registerlinklbl_LinkClicked);
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Segoe UI", 16.0F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(26, 35, 126);
            this.lblTitle.Location = new System.Drawing.Point(210, 24);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(307, 30);
            this.lblTitle.TabIndex = 1;
            this.lblTitle.Text = "CYMEVIA COPIERS PVT LTD";
            // 
            // picCompanyLogo
            // 
            this.picCompanyLogo.Location = new System.Drawing.Point(15, 10);
            this.picCompanyLogo.Name = "picCompanyLogo";
            this.picCompanyLogo.Size = new System.Drawing.Size(180, 60);
            this.picCompanyLogo.SizeMode = PictureBoxSizeMode.Zoom;
            this.picCompanyLogo.TabIndex = 4;
            this.picCompanyLogo.TabStop = false;
            // 
            // tabControlMain
            // 
            this.tabControlMain.Controls.Add(this.tabCentralTMS);
            this.tabControlMain.Controls.Add(this.tabCatalog);
            this.tabControlMain.Controls.Add(this.tabScheduleCatalog);
            this.tabControlMain.Controls.Add(this.tabHtmlZip);
            this.tabControlMain.Controls.Add(this.tabSimulator);
            this.tabControlMain.Controls.Add(this.tabClientActivity);
            this.tabControlMain.Controls.Add(this.tabStatistics);
            this.tabControlMain.Controls.Add(this.tabSettings);
            this.tabControlMain.AllowDrop = true;
            this.tabControlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlMain.Font = new System.Drawing.Font("Segoe UI", 10.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabControlMain.Location = new System.Drawing.Point(0, 80);
            this.tabControlMain.Name = "tabControlMain";
            this.tabControlMain.SelectedIndex = 0;
            this.tabControlMain.Size = new System.Drawing.Size(1004, 527);
            this.tabControlMain.TabIndex = 1;
            this.tabControlMain.DragDrop += new DragEventHandler(this.tabControlMain_DragDrop);
            this.tabControlMain.DragOver += new DragEventHandler(this.tabControlMain_DragOver);
            this.tabControlMain.MouseDown += new MouseEventHandler(this.tabControlMain_MouseDown);
            // 
            // tabCentralTMS
            // 
            this.tabCentralTMS.Controls.Add(this.panelCentralTms);
            this.tabCentralTMS.Location = new System.Drawing.Point(4, 26);
            this.tabCentralTMS.Name = "tabCentralTMS";
            this.tabCentralTMS.Padding = new System.Windows.Forms.Padding(10);
            this.tabCentralTMS.Size = new System.Drawing.Size(996, 497);
            this.tabCentralTMS.TabIndex = 0;
            this.tabCentralTMS.Text = "Cloud TMS";
            this.tabCentralTMS.UseVisualStyleBackColor = true;
            // 
            // panelCentralTms
            // 
            this.panelCentralTms.Controls.Add(this.grpTmsLog);
            this.panelCentralTms.Controls.Add(this.grpTmsCredentials);
            this.panelCentralTms.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelCentralTms.Location = new System.Drawing.Point(10, 10);
            this.panelCentralTms.Name = "panelCentralTms";
            this.panelCentralTms.Size = new System.Drawing.Size(976, 477);
            this.panelCentralTms.TabIndex = 0;
            // 
            // grpTmsLog
            // 
            this.grpTmsLog.Controls.Add(this.txtCentralTmsLog);
            this.grpTmsLog.Controls.Add(this.panelLogHeader);
            this.grpTmsLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpTmsLog.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.grpTmsLog.Location = new System.Drawing.Point(0, 155);
            this.grpTmsLog.Name = "grpTmsLog";
            this.grpTmsLog.Size = new System.Drawing.Size(976, 322);
            this.grpTmsLog.TabIndex = 1;
            this.grpTmsLog.TabStop = false;
            this.grpTmsLog.Text = "Live Synchronization Diagnostic Log";
            // 
            // txtCentralTmsLog
            // 
            this.txtCentralTmsLog.BackColor = System.Drawing.Color.Black;
            this.txtCentralTmsLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtCentralTmsLog.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCentralTmsLog.ForeColor = System.Drawing.Color.LimeGreen;
            this.txtCentralTmsLog.Location = new System.Drawing.Point(3, 52);
            this.txtCentralTmsLog.Multiline = true;
            this.txtCentralTmsLog.Name = "txtCentralTmsLog";
            this.txtCentralTmsLog.ReadOnly = true;
            this.txtCentralTmsLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtCentralTmsLog.Size = new System.Drawing.Size(970, 267);
            this.txtCentralTmsLog.TabIndex = 1;
            // 
            // panelLogHeader
            // 
            this.panelLogHeader.Controls.Add(this.lblSearchTmsLog);
            this.panelLogHeader.Controls.Add(this.txtSearchTmsLog);
            this.panelLogHeader.Controls.Add(this.btnClearSearchTmsLog);
            this.panelLogHeader.Controls.Add(this.chkPauseTmsRefresh);
            this.panelLogHeader.Controls.Add(this.btnClearTmsLog);
            this.panelLogHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelLogHeader.Location = new System.Drawing.Point(3, 20);
            this.panelLogHeader.Name = "panelLogHeader";
            this.panelLogHeader.Size = new System.Drawing.Size(970, 32);
            this.panelLogHeader.TabIndex = 0;
            // 
            // lblSearchTmsLog
            // 
            this.lblSearchTmsLog.AutoSize = true;
            this.lblSearchTmsLog.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold);
            this.lblSearchTmsLog.ForeColor = System.Drawing.Color.FromArgb(60, 60, 60);
            this.lblSearchTmsLog.Location = new System.Drawing.Point(6, 7);
            this.lblSearchTmsLog.Name = "lblSearchTmsLog";
            this.lblSearchTmsLog.Size = new System.Drawing.Size(75, 17);
            this.lblSearchTmsLog.TabIndex = 2;
            this.lblSearchTmsLog.Text = "Log Search";
            // 
            // txtSearchTmsLog
            // 
            this.txtSearchTmsLog.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.txtSearchTmsLog.Location = new System.Drawing.Point(87, 3);
            this.txtSearchTmsLog.Name = "txtSearchTmsLog";
            this.txtSearchTmsLog.Size = new System.Drawing.Size(240, 24);
            this.txtSearchTmsLog.TabIndex = 3;
            this.txtSearchTmsLog.TextChanged += new EventHandler(this.txtSearchTmsLog_TextChanged);
            // 
            // btnClearSearchTmsLog
            // 
            this.btnClearSearchTmsLog.Cursor = Cursors.Hand;
            this.btnClearSearchTmsLog.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnClearSearchTmsLog.Font = new System.Drawing.Font("Segoe UI", 8.5F);
            this.btnClearSearchTmsLog.Location = new System.Drawing.Point(331, 2);
            this.btnClearSearchTmsLog.Name = "btnClearSearchTmsLog";
            this.btnClearSearchTmsLog.Size = new System.Drawing.Size(68, 26);
            this.btnClearSearchTmsLog.TabIndex = 4;
            this.btnClearSearchTmsLog.Text = "Clear";
            this.btnClearSearchTmsLog.UseVisualStyleBackColor = true;
            this.btnClearSearchTmsLog.Click += new EventHandler(this.btnClearSearchTmsLog_Click);
            // 
            // chkPauseTmsRefresh
            // 
            this.chkPauseTmsRefresh.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.chkPauseTmsRefresh.AutoSize = true;
            this.chkPauseTmsRefresh.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkPauseTmsRefresh.Location = new System.Drawing.Point(719, 6);
            this.chkPauseTmsRefresh.Name = "chkPauseTmsRefresh";
            this.chkPauseTmsRefresh.Size = new System.Drawing.Size(138, 19);
            this.chkPauseTmsRefresh.TabIndex = 0;
            this.chkPauseTmsRefresh.Text = "Pause Log Refresh";
            this.chkPauseTmsRefresh.UseVisualStyleBackColor = true;
            this.chkPauseTmsRefresh.CheckedChanged += new EventHandler(this.chkPauseTmsRefresh_CheckedChanged);
            // 
            // btnClearTmsLog
            // 
            this.btnClearTmsLog.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnClearTmsLog.Cursor = Cursors.Hand;
            this.btnClearTmsLog.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnClearTmsLog.Location = new System.Drawing.Point(870, 3);
            this.btnClearTmsLog.Name = "btnClearTmsLog";
            this.btnClearTmsLog.Size = new System.Drawing.Size(95, 26);
            this.btnClearTmsLog.TabIndex = 1;
            this.btnClearTmsLog.Text = "Clear Log";
            this.btnClearTmsLog.UseVisualStyleBackColor = true;
            this.btnClearTmsLog.Click += new EventHandler(this.btnClearTmsLog_Click);
            // 
            // grpTmsCredentials
            // 
            this.grpTmsCredentials.Controls.Add(this.lblTmsStatus);
            this.grpTmsCredentials.Controls.Add(this.btnDisconnectTms);
            this.grpTmsCredentials.Controls.Add(this.btnConnectTms);
            this.grpTmsCredentials.Controls.Add(this.chkAutoConnect);
            this.grpTmsCredentials.Controls.Add(this.txtPosName);
            this.grpTmsCredentials.Controls.Add(this.lblPosName);
            this.grpTmsCredentials.Controls.Add(this.txtKey);
            this.grpTmsCredentials.Controls.Add(this.lblKey);
            this.grpTmsCredentials.Controls.Add(this.txtMerchantId);
            this.grpTmsCredentials.Controls.Add(this.lblMerchantId);
            this.grpTmsCredentials.Controls.Add(this.txtServerUrl);
            this.grpTmsCredentials.Controls.Add(this.lblServerUrl);
            this.grpTmsCredentials.Controls.Add(this.btnFetchCred);
            this.grpTmsCredentials.Controls.Add(this.txtUniqueNumber);
            this.grpTmsCredentials.Controls.Add(this.lblUniqueNumber);
            this.grpTmsCredentials.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpTmsCredentials.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpTmsCredentials.Location = new System.Drawing.Point(0, 0);
            this.grpTmsCredentials.Name = "grpTmsCredentials";
            this.grpTmsCredentials.Size = new System.Drawing.Size(976, 155);
            this.grpTmsCredentials.TabIndex = 0;
            this.grpTmsCredentials.TabStop = false;
            this.grpTmsCredentials.Text = "Manual Manage Integration Connection String";
            // 
            // lblTmsStatus
            // 
            this.lblTmsStatus.AutoSize = true;
            this.lblTmsStatus.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.lblTmsStatus.ForeColor = System.Drawing.Color.FromArgb(198, 40, 40);
            this.lblTmsStatus.Location = new System.Drawing.Point(310, 113);
            this.lblTmsStatus.Name = "lblTmsStatus";
            this.lblTmsStatus.Size = new System.Drawing.Size(146, 19);
            this.lblTmsStatus.TabIndex = 14;
            this.lblTmsStatus.Text = "● STATUS: OFFLINE";
            // 
            // btnDisconnectTms
            // 
            this.btnDisconnectTms.BackColor = System.Drawing.Color.FromArgb(198, 40, 40);
            this.btnDisconnectTms.Cursor = Cursors.Hand;
            this.btnDisconnectTms.Enabled = false;
            this.btnDisconnectTms.FlatAppearance.BorderSize = 0;
            this.btnDisconnectTms.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDisconnectTms.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.btnDisconnectTms.ForeColor = System.Drawing.Color.White;
            this.btnDisconnectTms.Location = new System.Drawing.Point(300, 105);
            this.btnDisconnectTms.Name = "btnDisconnectTms";
            this.btnDisconnectTms.Size = new System.Drawing.Size(140, 34);
            this.btnDisconnectTms.TabIndex = 13;
            this.btnDisconnectTms.Text = "⚡ DISCONNECT";
            this.btnDisconnectTms.UseVisualStyleBackColor = false;
            this.btnDisconnectTms.Visible = false;
            this.btnDisconnectTms.Click += new EventHandler(this.btnDisconnectTms_Click);
            // 
            // btnConnectTms
            // 
            this.btnConnectTms.BackColor = System.Drawing.Color.FromArgb(0, 150, 64);
            this.btnConnectTms.Cursor = Cursors.Hand;
            this.btnConnectTms.FlatAppearance.BorderSize = 0;
            this.btnConnectTms.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnConnectTms.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.btnConnectTms.ForeColor = System.Drawing.Color.White;
            this.btnConnectTms.Location = new System.Drawing.Point(115, 105);
            this.btnConnectTms.Name = "btnConnectTms";
            this.btnConnectTms.Size = new System.Drawing.Size(180, 34);
            this.btnConnectTms.TabIndex = 12;
            this.btnConnectTms.Text = "⚡ CONNECT DEVICES";
            this.btnConnectTms.UseVisualStyleBackColor = false;
            this.btnConnectTms.Click += new EventHandler(this.btnConnectTms_Click);
            // 
            // chkAutoConnect
            // 
            this.chkAutoConnect.AutoSize = true;
            this.chkAutoConnect.Location = new System.Drawing.Point(735, 66);
            this.chkAutoConnect.Name = "chkAutoConnect";
            this.chkAutoConnect.Size = new System.Drawing.Size(213, 21);
            this.chkAutoConnect.TabIndex = 11;
            this.chkAutoConnect.Text = "Activate Live Bridge on Startup";
            this.chkAutoConnect.UseVisualStyleBackColor = true;
            this.chkAutoConnect.CheckedChanged += new EventHandler(this.chkAutoConnect_CheckedChanged);
            // 
            // txtPosName
            // 
            this.txtPosName.Location = new System.Drawing.Point(565, 64);
            this.txtPosName.Name = "txtPosName";
            this.txtPosName.Size = new System.Drawing.Size(150, 24);
            this.txtPosName.TabIndex = 10;
            // 
            // lblPosName
            // 
            this.lblPosName.AutoSize = true;
            this.lblPosName.Location = new System.Drawing.Point(485, 67);
            this.lblPosName.Name = "lblPosName";
            this.lblPosName.Size = new System.Drawing.Size(74, 17);
            this.lblPosName.TabIndex = 9;
            this.lblPosName.Text = "POS Name:";
            // 
            // txtKey
            // 
            this.txtKey.Location = new System.Drawing.Point(320, 64);
            this.txtKey.Name = "txtKey";
            this.txtKey.Size = new System.Drawing.Size(150, 24);
            this.txtKey.TabIndex = 8;
            // 
            // lblKey
            // 
            this.lblKey.AutoSize = true;
            this.lblKey.Location = new System.Drawing.Point(280, 67);
            this.lblKey.Name = "lblKey";
            this.lblKey.Size = new System.Drawing.Size(32, 17);
            this.lblKey.TabIndex = 7;
            this.lblKey.Text = "Key:";
            // 
            // txtMerchantId
            // 
            this.txtMerchantId.Location = new System.Drawing.Point(115, 64);
            this.txtMerchantId.Name = "txtMerchantId";
            this.txtMerchantId.Size = new System.Drawing.Size(150, 24);
            this.txtMerchantId.TabIndex = 6;
            // 
            // lblMerchantId
            // 
            this.lblMerchantId.AutoSize = true;
            this.lblMerchantId.Location = new System.Drawing.Point(15, 67);
            this.lblMerchantId.Name = "lblMerchantId";
            this.lblMerchantId.Size = new System.Drawing.Size(82, 17);
            this.lblMerchantId.TabIndex = 5;
            this.lblMerchantId.Text = "Merchant Id:";
            // 
            // txtServerUrl
            // 
            this.txtServerUrl.Location = new System.Drawing.Point(570, 24);
            this.txtServerUrl.Name = "txtServerUrl";
            this.txtServerUrl.Size = new System.Drawing.Size(385, 24);
            this.txtServerUrl.TabIndex = 4;
            this.txtServerUrl.Text = "http://localhost:4001";
            // 
            // lblServerUrl
            // 
            this.lblServerUrl.AutoSize = true;
            this.lblServerUrl.Location = new System.Drawing.Point(490, 27);
            this.lblServerUrl.Name = "lblServerUrl";
            this.lblServerUrl.Size = new System.Drawing.Size(75, 17);
            this.lblServerUrl.TabIndex = 3;
            this.lblServerUrl.Text = "Server URL:";
            // 
            // btnFetchCred
            // 
            this.btnFetchCred.BackColor = System.Drawing.Color.FromArgb(21, 101, 192);
            this.btnFetchCred.Cursor = Cursors.Hand;
            this.btnFetchCred.FlatAppearance.BorderSize = 0;
            this.btnFetchCred.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFetchCred.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.btnFetchCred.ForeColor = System.Drawing.Color.White;
            this.btnFetchCred.Location = new System.Drawing.Point(295, 22);
            this.btnFetchCred.Name = "btnFetchCred";
            this.btnFetchCred.Size = new System.Drawing.Size(180, 28);
            this.btnFetchCred.TabIndex = 2;
            this.btnFetchCred.Text = "🔍 AUTO-FETCH CREDENTIALS";
            this.btnFetchCred.UseVisualStyleBackColor = false;
            this.btnFetchCred.Click += new EventHandler(this.btnFetchCred_Click);
            // 
            // txtUniqueNumber
            // 
            this.txtUniqueNumber.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.txtUniqueNumber.Location = new System.Drawing.Point(115, 24);
            this.txtUniqueNumber.Name = "txtUniqueNumber";
            this.txtUniqueNumber.ReadOnly = true;
            this.txtUniqueNumber.Size = new System.Drawing.Size(170, 24);
            this.txtUniqueNumber.TabIndex = 1;
            // 
            // lblUniqueNumber
            // 
            this.lblUniqueNumber.AutoSize = true;
            this.lblUniqueNumber.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold);
            this.lblUniqueNumber.Location = new System.Drawing.Point(15, 27);
            this.lblUniqueNumber.Name = "lblUniqueNumber";
            this.lblUniqueNumber.Size = new System.Drawing.Size(91, 17);
            this.lblUniqueNumber.TabIndex = 0;
            this.lblUniqueNumber.Text = "Unique Number:";
            // 
            // tabCatalog
            // 
            this.tabCatalog.Controls.Add(this.dgvCatalog);
            this.tabCatalog.Controls.Add(this.panelCatalogButtons);
            this.tabCatalog.Location = new System.Drawing.Point(4, 26);
            this.tabCatalog.Name = "tabCatalog";
            this.tabCatalog.Padding = new System.Windows.Forms.Padding(10);
            this.tabCatalog.Size = new System.Drawing.Size(996, 497);
            this.tabCatalog.TabIndex = 1;
            this.tabCatalog.Text = "Image & Video Catalog";
            this.tabCatalog.UseVisualStyleBackColor = true;
            // 
            // dgvCatalog
            // 
            this.dgvCatalog.AllowUserToAddRows = false;
            this.dgvCatalog.AllowUserToDeleteRows = false;
            this.dgvCatalog.AllowDrop = true;
            this.dgvCatalog.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvCatalog.BackgroundColor = System.Drawing.Color.White;
            this.dgvCatalog.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            gvsCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            gvsCellStyle1.BackColor = System.Drawing.Color.FromArgb(245, 247, 250);
            gvsCellStyle1.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            gvsCellStyle1.ForeColor = System.Drawing.Color.Black;
            gvsCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            gvsCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            gvsCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvCatalog.ColumnHeadersDefaultCellStyle = gvsCellStyle1;
            this.dgvCatalog.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCatalog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvCatalog.Location = new System.Drawing.Point(10, 60);
            this.dgvCatalog.Name = "dgvCatalog";
            this.dgvCatalog.RowHeadersVisible = false;
            this.dgvCatalog.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvCatalog.Size = new System.Drawing.Size(976, 427);
            this.dgvCatalog.TabIndex = 1;
            this.dgvCatalog.DragDrop += new DragEventHandler(this.dgvCatalog_DragDrop);
            this.dgvCatalog.DragOver += new DragEventHandler(this.dgvCatalog_DragOver);
            this.dgvCatalog.MouseDown += new MouseEventHandler(this.dgvCatalog_MouseDown);
            this.dgvCatalog.MouseMove += new MouseEventHandler(this.dgvCatalog_MouseMove);
            // 
            // panelCatalogButtons
            // 
            this.panelCatalogButtons.Controls.Add(this.lblSearchCatalog);
            this.panelCatalogButtons.Controls.Add(this.txtSearchCatalog);
            this.panelCatalogButtons.Controls.Add(this.btnClearSearchCatalog);
            this.panelCatalogButtons.Controls.Add(this.btnRefreshCatalog);
            this.panelCatalogButtons.Controls.Add(this.btnDeleteCatalog);
            this.panelCatalogButtons.Controls.Add(this.btnMoveDownCatalog);
            this.panelCatalogButtons.Controls.Add(this.btnMoveUpCatalog);
            this.panelCatalogButtons.Controls.Add(this.btnAddMultipleMedia);
            this.panelCatalogButtons.Controls.Add(this.btnAddMedia);
            this.panelCatalogButtons.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelCatalogButtons.Location = new System.Drawing.Point(10, 10);
            this.panelCatalogButtons.Name = "panelCatalogButtons";
            this.panelCatalogButtons.Size = new System.Drawing.Size(976, 50);
            this.panelCatalogButtons.TabIndex = 0;
            // 
            // lblSearchCatalog
            // 
            this.lblSearchCatalog.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblSearchCatalog.AutoSize = true;
            this.lblSearchCatalog.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold);
            this.lblSearchCatalog.ForeColor = System.Drawing.Color.FromArgb(60, 60, 60);
            this.lblSearchCatalog.Location = new System.Drawing.Point(609, 15);
            this.lblSearchCatalog.Name = "lblSearchCatalog";
            this.lblSearchCatalog.Size = new System.Drawing.Size(75, 17);
            this.lblSearchCatalog.TabIndex = 3;
            this.lblSearchCatalog.Text = "Log Search";
            // 
            // txtSearchCatalog
            // 
            this.txtSearchCatalog.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.txtSearchCatalog.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.txtSearchCatalog.Location = new System.Drawing.Point(690, 12);
            this.txtSearchCatalog.Name = "txtSearchCatalog";
            this.txtSearchCatalog.Size = new System.Drawing.Size(205, 24);
            this.txtSearchCatalog.TabIndex = 4;
            this.txtSearchCatalog.TextChanged += new EventHandler(this.txtSearchCatalog_TextChanged);
            // 
            // btnClearSearchCatalog
            // 
            this.btnClearSearchCatalog.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnClearSearchCatalog.Cursor = Cursors.Hand;
            this.btnClearSearchCatalog.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnClearSearchCatalog.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnClearSearchCatalog.Location = new System.Drawing.Point(901, 11);
            this.btnClearSearchCatalog.Name = "btnClearSearchCatalog";
            this.btnClearSearchCatalog.Size = new System.Drawing.Size(68, 26);
            this.btnClearSearchCatalog.TabIndex = 5;
            this.btnClearSearchCatalog.Text = "Clear";
            this.btnClearSearchCatalog.UseVisualStyleBackColor = true;
            this.btnClearSearchCatalog.Click += new EventHandler(this.btnClearSearchCatalog_Click);
            // 
            // btnRefreshCatalog
            // 
            this.btnRefreshCatalog.BackColor = System.Drawing.Color.FromArgb(21, 101, 192);
            this.btnRefreshCatalog.Cursor = Cursors.Hand;
            this.btnRefreshCatalog.FlatAppearance.BorderSize = 0;
            this.btnRefreshCatalog.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRefreshCatalog.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRefreshCatalog.ForeColor = System.Drawing.Color.White;
            this.btnRefreshCatalog.Location = new System.Drawing.Point(488, 7);
            this.btnRefreshCatalog.Name = "btnRefreshCatalog";
            this.btnRefreshCatalog.Size = new System.Drawing.Size(105, 34);
            this.btnRefreshCatalog.TabIndex = 5;
            this.btnRefreshCatalog.Text = "Refresh";
            this.btnRefreshCatalog.UseVisualStyleBackColor = false;
            this.btnRefreshCatalog.Click += new EventHandler(this.btnRefreshCatalog_Click);
            // 
            // btnDeleteCatalog
            // 
            this.btnDeleteCatalog.BackColor = System.Drawing.Color.FromArgb(211, 47, 47);
            this.btnDeleteCatalog.Cursor = Cursors.Hand;
            this.btnDeleteCatalog.FlatAppearance.BorderSize = 0;
            this.btnDeleteCatalog.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDeleteCatalog.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDeleteCatalog.ForeColor = System.Drawing.Color.White;
            this.btnDeleteCatalog.Location = new System.Drawing.Point(393, 7);
            this.btnDeleteCatalog.Name = "btnDeleteCatalog";
            this.btnDeleteCatalog.Size = new System.Drawing.Size(90, 34);
            this.btnDeleteCatalog.TabIndex = 4;
            this.btnDeleteCatalog.Text = "Delete";
            this.btnDeleteCatalog.UseVisualStyleBackColor = false;
            this.btnDeleteCatalog.Click += new EventHandler(this.btnDeleteCatalog_Click);
            // 
            // btnMoveDownCatalog
            // 
            this.btnMoveDownCatalog.BackColor = System.Drawing.Color.FromArgb(69, 90, 100);
            this.btnMoveDownCatalog.Cursor = Cursors.Hand;
            this.btnMoveDownCatalog.FlatAppearance.BorderSize = 0;
            this.btnMoveDownCatalog.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMoveDownCatalog.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMoveDownCatalog.ForeColor = System.Drawing.Color.White;
            this.btnMoveDownCatalog.Location = new System.Drawing.Point(313, 7);
            this.btnMoveDownCatalog.Name = "btnMoveDownCatalog";
            this.btnMoveDownCatalog.Size = new System.Drawing.Size(75, 34);
            this.btnMoveDownCatalog.TabIndex = 3;
            this.btnMoveDownCatalog.Text = "Move Down";
            this.btnMoveDownCatalog.UseVisualStyleBackColor = false;
            this.btnMoveDownCatalog.Click += new EventHandler(this.btnMoveDownCatalog_Click);
            // 
            // btnMoveUpCatalog
            // 
            this.btnMoveUpCatalog.BackColor = System.Drawing.Color.FromArgb(69, 90, 100);
            this.btnMoveUpCatalog.Cursor = Cursors.Hand;
            this.btnMoveUpCatalog.FlatAppearance.BorderSize = 0;
            this.btnMoveUpCatalog.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMoveUpCatalog.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMoveUpCatalog.ForeColor = System.Drawing.Color.White;
            this.btnMoveUpCatalog.Location = new System.Drawing.Point(238, 7);
            this.btnMoveUpCatalog.Name = "btnMoveUpCatalog";
            this.btnMoveUpCatalog.Size = new System.Drawing.Size(70, 34);
            this.btnMoveUpCatalog.TabIndex = 2;
            this.btnMoveUpCatalog.Text = "Move Up";
            this.btnMoveUpCatalog.UseVisualStyleBackColor = false;
            this.btnMoveUpCatalog.Click += new EventHandler(this.btnMoveUpCatalog_Click);
            // 
            // btnAddMultipleMedia
            // 
            this.btnAddMultipleMedia.BackColor = System.Drawing.Color.FromArgb(27, 94, 32);
            this.btnAddMultipleMedia.Cursor = Cursors.Hand;
            this.btnAddMultipleMedia.FlatAppearance.BorderSize = 0;
            this.btnAddMultipleMedia.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddMultipleMedia.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAddMultipleMedia.ForeColor = System.Drawing.Color.White;
            this.btnAddMultipleMedia.Location = new System.Drawing.Point(108, 7);
            this.btnAddMultipleMedia.Name = "btnAddMultipleMedia";
            this.btnAddMultipleMedia.Size = new System.Drawing.Size(125, 34);
            this.btnAddMultipleMedia.TabIndex = 1;
            this.btnAddMultipleMedia.Text = "Add Multiple";
            this.btnAddMultipleMedia.UseVisualStyleBackColor = false;
            this.btnAddMultipleMedia.Click += new EventHandler(this.btnAddMultipleMedia_Click);
            // 
            // btnAddMedia
            // 
            this.btnAddMedia.BackColor = System.Drawing.Color.FromArgb(46, 125, 50);
            this.btnAddMedia.Cursor = Cursors.Hand;
            this.btnAddMedia.FlatAppearance.BorderSize = 0;
            this.btnAddMedia.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddMedia.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAddMedia.ForeColor = System.Drawing.Color.White;
            this.btnAddMedia.Location = new System.Drawing.Point(3, 7);
            this.btnAddMedia.Name = "btnAddMedia";
            this.btnAddMedia.Size = new System.Drawing.Size(100, 34);
            this.btnAddMedia.TabIndex = 0;
            this.btnAddMedia.Text = "Add Media";
            this.btnAddMedia.UseVisualStyleBackColor = false;
            this.btnAddMedia.Click += new EventHandler(this.btnAddMedia_Click);
            // 
            // tabScheduleCatalog
            // 
            this.tabScheduleCatalog.Controls.Add(this.dgvScheduleCatalog);
            this.tabScheduleCatalog.Controls.Add(this.panelScheduleButtons);
            this.tabScheduleCatalog.Location = new System.Drawing.Point(4, 26);
            this.tabScheduleCatalog.Name = "TabScheduleCatalog";
            this.tabScheduleCatalog.Padding = new System.Windows.Forms.Padding(10);
            this.tabScheduleCatalog.Size = new System.Drawing.Size(996, 497);
            this.tabScheduleCatalog.TabIndex = 2;
            this.tabScheduleCatalog.Text = "Multiple Schedule Catalog";
            this.tabScheduleCatalog.UseVisualStyleBackColor = true;
            // 
            // dgvScheduleCatalog
            // 
            this.dgvScheduleCatalog.AllowUserToAddRows = false;
            this.dgvScheduleCatalog.AllowUserToDeleteRows = false;
            this.dgvScheduleCatalog.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvScheduleCatalog.BackgroundColor = System.Drawing.Color.White;
            this.dgvScheduleCatalog.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            gvsCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            gvsCellStyle2.BackColor = System.Drawing.Color.FromArgb(245, 247, 250);
            gvsCellStyle2.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            gvsCellStyle2.ForeColor = System.Drawing.Color.Black;
            gvsCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            gvsCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            gvsCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvScheduleCatalog.ColumnHeadersDefaultCellStyle = gvsCellStyle2;
            this.dgvScheduleCatalog.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvScheduleCatalog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvScheduleCatalog.Location = new System.Drawing.Point(10, 60);
            this.dgvScheduleCatalog.Name = "dgvScheduleCatalog";
            this.dgvScheduleCatalog.RowHeadersVisible = false;
            this.dgvScheduleCatalog.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvScheduleCatalog.Size = new System.Drawing.Size(976, 427);
            this.dgvScheduleCatalog.TabIndex = 1;
            // 
            // panelScheduleButtons
            // 
            this.panelScheduleButtons.Controls.Add(this.lblSearchSchedule);
            this.panelScheduleButtons.Controls.Add(this.txtSearchSchedule);
            this.panelScheduleButtons.Controls.Add(this.btnClearSearchSchedule);
            this.panelScheduleButtons.Controls.Add(this.btnRefreshScheduleCatalog);
            this.panelScheduleButtons.Controls.Add(this.btnDeleteScheduleCatalog);
            this.panelScheduleButtons.Controls.Add(this.btnAddMultipleScheduleMedia);
            this.panelScheduleButtons.Controls.Add(this.btnAddScheduleMedia);
            this.panelScheduleButtons.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelScheduleButtons.Location = new System.Drawing.Point(10, 10);
            this.panelScheduleButtons.Name = "panelScheduleButtons";
            this.panelScheduleButtons.Size = new System.Drawing.Size(976, 50);
            this.panelScheduleButtons.TabIndex = 0;
            // 
            // lblSearchSchedule
            // 
            this.lblSearchSchedule.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblSearchSchedule.AutoSize = true;
            this.lblSearchSchedule.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold);
            this.lblSearchSchedule.ForeColor = System.Drawing.Color.FromArgb(60, 60, 60);
            this.lblSearchSchedule.Location = new System.Drawing.Point(609, 15);
            this.lblSearchSchedule.Name = "lblSearchSchedule";
            this.lblSearchSchedule.Size = new System.Drawing.Size(75, 17);
            this.lblSearchSchedule.TabIndex = 3;
            this.lblSearchSchedule.Text = "Log Search";
            // 
            // txtSearchSchedule
            // 
            this.txtSearchSchedule.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.txtSearchSchedule.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.txtSearchSchedule.Location = new System.Drawing.Point(690, 12);
            this.txtSearchSchedule.Name = "txtSearchSchedule";
            this.txtSearchSchedule.Size = new System.Drawing.Size(205, 24);
            this.txtSearchSchedule.TabIndex = 4;
            this.txtSearchSchedule.TextChanged += new EventHandler(this.txtSearchSchedule_TextChanged);
            // 
            // btnClearSearchSchedule
            // 
            this.btnClearSearchSchedule.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnClearSearchSchedule.Cursor = Cursors.Hand;
            this.btnClearSearchSchedule.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnClearSearchSchedule.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnClearSearchSchedule.Location = new System.Drawing.Point(901, 11);
            this.btnClearSearchSchedule.Name = "btnClearSearchSchedule";
            this.btnClearSearchSchedule.Size = new System.Drawing.Size(68, 26);
            this.btnClearSearchSchedule.TabIndex = 5;
            this.btnClearSearchSchedule.Text = "Clear";
            this.btnClearSearchSchedule.UseVisualStyleBackColor = true;
            this.btnClearSearchSchedule.Click += new EventHandler(this.btnClearSearchSchedule_Click);
            // 
            // btnRefreshScheduleCatalog
            // 
            this.btnRefreshScheduleCatalog.BackColor = System.Drawing.Color.FromArgb(21, 101, 192);
            this.btnRefreshScheduleCatalog.Cursor = Cursors.Hand;
            this.btnRefreshScheduleCatalog.FlatAppearance.BorderSize = 0;
            this.btnRefreshScheduleCatalog.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRefreshScheduleCatalog.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRefreshScheduleCatalog.ForeColor = System.Drawing.Color.White;
            this.btnRefreshScheduleCatalog.Location = new System.Drawing.Point(368, 7);
            this.btnRefreshScheduleCatalog.Name = "btnRefreshScheduleCatalog";
            this.btnRefreshScheduleCatalog.Size = new System.Drawing.Size(105, 34);
            this.btnRefreshScheduleCatalog.TabIndex = 3;
            this.btnRefreshScheduleCatalog.Text = "Refresh";
            this.btnRefreshScheduleCatalog.UseVisualStyleBackColor = false;
            this.btnRefreshScheduleCatalog.Click += new EventHandler(this.btnRefreshScheduleCatalog_Click);
            // 
            // btnDeleteScheduleCatalog
            // 
            this.btnDeleteScheduleCatalog.BackColor = System.Drawing.Color.FromArgb(211, 47, 47);
            this.btnDeleteScheduleCatalog.Cursor = Cursors.Hand;
            this.btnDeleteScheduleCatalog.FlatAppearance.BorderSize = 0;
            this.btnDeleteScheduleCatalog.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDeleteScheduleCatalog.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDeleteScheduleCatalog.ForeColor = System.Drawing.Color.White;
            this.btnDeleteScheduleCatalog.Location = new System.Drawing.Point(268, 7);
            this.btnDeleteScheduleCatalog.Name = "btnDeleteScheduleCatalog";
            this.btnDeleteScheduleCatalog.Size = new System.Drawing.Size(90, 34);
            this.btnDeleteScheduleCatalog.TabIndex = 2;
            this.btnDeleteScheduleCatalog.Text = "Delete";
            this.btnDeleteScheduleCatalog.UseVisualStyleBackColor = false;
            this.btnDeleteScheduleCatalog.Click += new EventHandler(this.btnDeleteScheduleCatalog_Click);
            // 
            // btnAddMultipleScheduleMedia
            // 
            this.btnAddMultipleScheduleMedia.BackColor = System.Drawing.Color.FromArgb(27, 94, 32);
            this.btnAddMultipleScheduleMedia.Cursor = Cursors.Hand;
            this.btnAddMultipleScheduleMedia.FlatAppearance.BorderSize = 0;
            this.btnAddMultipleScheduleMedia.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddMultipleScheduleMedia.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAddMultipleScheduleMedia.ForeColor = System.Drawing.Color.White;
            this.btnAddMultipleScheduleMedia.Location = new System.Drawing.Point(123, 7);
            this.btnAddMultipleScheduleMedia.Name = "btnAddMultipleScheduleMedia";
            this.btnAddMultipleScheduleMedia.Size = new System.Drawing.Size(135, 34);
            this.btnAddMultipleScheduleMedia.TabIndex = 1;
            this.btnAddMultipleScheduleMedia.Text = "Add Multiple";
            this.btnAddMultipleScheduleMedia.UseVisualStyleBackColor = false;
            this.btnAddMultipleScheduleMedia.Click += new EventHandler(this.btnAddMultipleScheduleMedia_Click);
            // 
            // btnAddScheduleMedia
            // 
            this.btnAddScheduleMedia.BackColor = System.Drawing.Color.FromArgb(46, 125, 50);
            this.btnAddScheduleMedia.Cursor = Cursors.Hand;
            this.btnAddScheduleMedia.FlatAppearance.BorderSize = 0;
            this.btnAddScheduleMedia.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddScheduleMedia.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAddScheduleMedia.ForeColor = System.Drawing.Color.White;
            this.btnAddScheduleMedia.Location = new System.Drawing.Point(3, 7);
            this.btnAddScheduleMedia.Name = "btnAddScheduleMedia";
            this.btnAddScheduleMedia.Size = new System.Drawing.Size(110, 34);
            this.btnAddScheduleMedia.TabIndex = 0;
            this.btnAddScheduleMedia.Text = "Add Media";
            this.btnAddScheduleMedia.UseVisualStyleBackColor = false;
            this.btnAddScheduleMedia.Click += new EventHandler(this.btnAddScheduleMedia_Click);
            // 
            // tabHtmlZip
            // 
            this.tabHtmlZip.Controls.Add(this.dgvHtmlZip);
            this.tabHtmlZip.Controls.Add(this.panelHtmlButtons);
            this.tabHtmlZip.Location = new System.Drawing.Point(4, 26);
            this.tabHtmlZip.Name = "tabHtmlZip";
            this.tabHtmlZip.Padding = new System.Windows.Forms.Padding(10);
            this.tabHtmlZip.Size = new System.Drawing.Size(996, 497);
            this.tabHtmlZip.TabIndex = 2;
            this.tabHtmlZip.Text = "HTML ZIP Catalog";
            this.tabHtmlZip.UseVisualStyleBackColor = true;
            // 
            // dgvHtmlZip
            // 
            this.dgvHtmlZip.AllowUserToAddRows = false;
            this.dgvHtmlZip.AllowUserToDeleteRows = false;
            this.dgvHtmlZip.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvHtmlZip.BackgroundColor = System.Drawing.Color.White;
            this.dgvHtmlZip.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            gvsCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            gvsCellStyle3.BackColor = System.Drawing.Color.FromArgb(245, 247, 250);
            gvsCellStyle3.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            gvsCellStyle3.ForeColor = System.Drawing.Color.Black;
            gvsCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            gvsCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            gvsCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvHtmlZip.ColumnHeadersDefaultCellStyle = gvsCellStyle3;
            this.dgvHtmlZip.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvHtmlZip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvHtmlZip.Location = new System.Drawing.Point(10, 60);
            this.dgvHtmlZip.Name = "DgvHtmlZip";
            this.dgvHtmlZip.RowHeadersVisible = false;
            this.dgvHtmlZip.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvHtmlZip.Size = new System.Drawing.Size(976, 427);
            this.dgvHtmlZip.TabIndex = 2;
            // 
            // panelHtmlButtons
            // 
            this.panelHtmlButtons.Controls.Add(this.lblSearchHtml);
            this.panelHtmlButtons.Controls.Add(this.txtSearchHtml);
            this.panelHtmlButtons.Controls.Add(this.btnClearSearchHtml);
            this.panelHtmlButtons.Controls.Add(this.btnRefreshHtml);
            this.panelHtmlButtons.Controls.Add(this.btnDeleteHtml);
            this.panelHtmlButtons.Controls.Add(this.btnAddHtml);
            this.panelHtmlButtons.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHtmlButtons.Location = new System.Drawing.Point(10, 10);
            this.panelHtmlButtons.Name = "panelHtmlButtons";
            this.panelHtmlButtons.Size = new System.Drawing.Size(976, 50);
            this.panelHtmlButtons.TabIndex = 1;
            // 
            // lblSearchHtml
            // 
            this.lblSearchHtml.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblSearchHtml.AutoSize = true;
            this.lblSearchHtml.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold);
            this.lblSearchHtml.ForeColor = System.Drawing.Color.FromArgb(60, 60, 60);
            this.lblSearchHtml.Location = new System.Drawing.Point(609, 15);
            this.lblSearchHtml.Name = "lblSearchHtml";
            this.lblSearchHtml.Size = new System.Drawing.Size(75, 17);
            this.lblSearchHtml.TabIndex = 3;
            this.lblSearchHtml.Text = "Log Search";
            // 
            // txtSearchHtml
            // 
            this.txtSearchHtml.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.txtSearchHtml.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.txtSearchHtml.Location = new System.Drawing.Point(690, 12);
            this.txtSearchHtml.Name = "txtSearchHtml";
            this.txtSearchHtml.Size = new System.Drawing.Size(205, 24);
            this.txtSearchHtml.TabIndex = 4;
            this.txtSearchHtml.TextChanged += new EventHandler(this.txtSearchHtml_TextChanged);
            // 
            // btnClearSearchHtml
            // 
            this.btnClearSearchHtml.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnClearSearchHtml.Cursor = Cursors.Hand;
            this.btnClearSearchHtml.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnClearSearchHtml.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnClearSearchHtml.Location = new System.Drawing.Point(901, 11);
            this.btnClearSearchHtml.Name = "btnClearSearchHtml";
            this.btnClearSearchHtml.Size = new System.Drawing.Size(68, 26);
            this.btnClearSearchHtml.TabIndex = 5;
            this.btnClearSearchHtml.Text = "Clear";
            this.btnClearSearchHtml.UseVisualStyleBackColor = true;
            this.btnClearSearchHtml.Click += new EventHandler(this.btnClearSearchHtml_Click);
            // 
            // btnRefreshHtml
            // 
            this.btnRefreshHtml.BackColor = System.Drawing.Color.FromArgb(21, 101, 192);
            this.btnRefreshHtml.Cursor = Cursors.Hand;
            this.btnRefreshHtml.FlatAppearance.BorderSize = 0;
            this.btnRefreshHtml.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRefreshHtml.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRefreshHtml.ForeColor = System.Drawing.Color.White;
            this.btnRefreshHtml.Location = new System.Drawing.Point(335, 7);
            this.btnRefreshHtml.Name = "btnRefreshHtml";
            this.btnRefreshHtml.Size = new System.Drawing.Size(120, 34);
            this.btnRefreshHtml.TabIndex = 2;
            this.btnRefreshHtml.Text = "Refresh";
            this.btnRefreshHtml.UseVisualStyleBackColor = false;
            this.btnRefreshHtml.Click += new EventHandler(this.btnRefreshHtml_Click);
            // 
            // btnDeleteHtml
            // 
            this.btnDeleteHtml.BackColor = System.Drawing.Color.FromArgb(211, 47, 47);
            this.btnDeleteHtml.Cursor = Cursors.Hand;
            this.btnDeleteHtml.FlatAppearance.BorderSize = 0;
            this.btnDeleteHtml.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDeleteHtml.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDeleteHtml.ForeColor = System.Drawing.Color.White;
            this.btnDeleteHtml.Location = new System.Drawing.Point(215, 7);
            this.btnDeleteHtml.Name = "btnDeleteHtml";
            this.btnDeleteHtml.Size = new System.Drawing.Size(110, 34);
            this.btnDeleteHtml.TabIndex = 1;
            this.btnDeleteHtml.Text = "Delete";
            this.btnDeleteHtml.UseVisualStyleBackColor = false;
            this.btnDeleteHtml.Click += new EventHandler(this.btnDeleteHtml_Click);
            // 
            // btnAddHtml
            // 
            this.btnAddHtml.BackColor = System.Drawing.Color.FromArgb(46, 125, 50);
            this.btnAddHtml.Cursor = Cursors.Hand;
            this.btnAddHtml.FlatAppearance.BorderSize = 0;
            this.btnAddHtml.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddHtml.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAddHtml.ForeColor = System.Drawing.Color.White;
            this.btnAddHtml.Location = new System.Drawing.Point(3, 7);
            this.btnAddHtml.Name = "btnAddHtml";
            this.btnAddHtml.Size = new System.Drawing.Size(202, 34);
            this.btnAddHtml.TabIndex = 0;
            this.btnAddHtml.Text = "Upload Local .html or .zip";
            this.btnAddHtml.UseVisualStyleBackColor = false;
            this.btnAddHtml.Click += new EventHandler(this.btnAddHtml_Click);
            // 
            // tabSimulator
            // 
            this.tabSimulator.Controls.Add(this.splitContainerApi);
            this.tabSimulator.Controls.Add(this.panelApiTop);
            this.tabSimulator.Location = new System.Drawing.Point(4, 26);
            this.tabSimulator.Name = "tabSimulator";
            this.tabSimulator.Padding = new System.Windows.Forms.Padding(10);
            this.tabSimulator.Size = new System.Drawing.Size(996, 497);
            this.tabSimulator.TabIndex = 3;
            this.tabSimulator.Text = "API & POS Simulator";
            this.tabSimulator.UseVisualStyleBackColor = true;
            // 
            // splitContainerApi
            // 
            this.splitContainerApi.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerApi.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainerApi.Location = new System.Drawing.Point(10, 54);
            this.splitContainerApi.Name = "splitContainerApi";
            // 
            // splitContainerApi.Panel1
            // 
            this.splitContainerApi.Panel1.Controls.Add(this.lstApiPresets);
            this.splitContainerApi.Panel1.Controls.Add(this.panelPresetsHeader);
            this.splitContainerApi.Panel1MinSize = 220;
            // 
            // splitContainerApi.Panel2
            // 
            this.splitContainerApi.Panel2.Controls.Add(this.splitContainerEditorResponse);
            this.splitContainerApi.Size = new System.Drawing.Size(976, 433);
            this.splitContainerApi.SplitterDistance = 240;
            this.splitContainerApi.TabIndex = 1;
            // 
            // lstApiPresets
            // 
            this.lstApiPresets.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lstApiPresets.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstApiPresets.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstApiPresets.FormattingEnabled = true;
            this.lstApiPresets.IntegralHeight = false;
            this.lstApiPresets.ItemHeight = 17;
            this.lstApiPresets.Location = new System.Drawing.Point(0, 30);
            this.lstApiPresets.Name = "lstApiPresets";
            this.lstApiPresets.Size = new System.Drawing.Size(240, 403);
            this.lstApiPresets.TabIndex = 1;
            this.lstApiPresets.SelectedIndexChanged += new EventHandler(this.lstApiPresets_SelectedIndexChanged);
            // 
            // panelPresetsHeader
            // 
            this.panelPresetsHeader.Controls.Add(this.lblPresetsHeader);
            this.panelPresetsHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelPresetsHeader.Location = new System.Drawing.Point(0, 0);
            this.panelPresetsHeader.Name = "panelPresetsHeader";
            this.panelPresetsHeader.Size = new System.Drawing.Size(240, 30);
            this.panelPresetsHeader.TabIndex = 0;
            // 
            // lblPresetsHeader
            // 
            this.lblPresetsHeader.AutoSize = true;
            this.lblPresetsHeader.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPresetsHeader.ForeColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.lblPresetsHeader.Location = new System.Drawing.Point(3, 6);
            this.lblPresetsHeader.Name = "lblPresetsHeader";
            this.lblPresetsHeader.Size = new System.Drawing.Size(148, 17);
            this.lblPresetsHeader.TabIndex = 0;
            this.lblPresetsHeader.Text = "Library of API Presets";
            // 
            // splitContainerEditorResponse
            // 
            this.splitContainerEditorResponse.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerEditorResponse.Location = new System.Drawing.Point(0, 0);
            this.splitContainerEditorResponse.Name = "splitContainerEditorResponse";
            this.splitContainerEditorResponse.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerEditorResponse.Panel1
            // 
            this.splitContainerEditorResponse.Panel1.Controls.Add(this.txtApiJsonRequest);
            this.splitContainerEditorResponse.Panel1.Controls.Add(this.panelRequestTools);
            // 
            // splitContainerEditorResponse.Panel2
            // 
            this.splitContainerEditorResponse.Panel2.Controls.Add(this.txtApiResponse);
            this.splitContainerEditorResponse.Panel2.Controls.Add(this.panelResponseTools);
            this.splitContainerEditorResponse.Size = new System.Drawing.Size(732, 433);
            this.splitContainerEditorResponse.SplitterDistance = 248;
            this.splitContainerEditorResponse.TabIndex = 0;
            // 
            // txtApiJsonRequest
            // 
            this.txtApiJsonRequest.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtApiJsonRequest.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtApiJsonRequest.Font = new System.Drawing.Font("Consolas", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtApiJsonRequest.Location = new System.Drawing.Point(0, 38);
            this.txtApiJsonRequest.Multiline = true;
            this.txtApiJsonRequest.Name = "txtApiJsonRequest";
            this.txtApiJsonRequest.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtApiJsonRequest.Size = new System.Drawing.Size(732, 210);
            this.txtApiJsonRequest.TabIndex = 1;
            this.txtApiJsonRequest.WordWrap = false;
            // 
            // panelRequestTools
            // 
            this.panelRequestTools.Controls.Add(this.btnSendApiRequest);
            this.panelRequestTools.Controls.Add(this.btnResetPreset);
            this.panelRequestTools.Controls.Add(this.btnFormatJson);
            this.panelRequestTools.Controls.Add(this.lblRequestJson);
            this.panelRequestTools.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelRequestTools.Location = new System.Drawing.Point(0, 0);
            this.panelRequestTools.Name = "panelRequestTools";
            this.panelRequestTools.Size = new System.Drawing.Size(732, 38);
            this.panelRequestTools.TabIndex = 0;
            // 
            // btnSendApiRequest
            // 
            this.btnSendApiRequest.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnSendApiRequest.BackColor = System.Drawing.Color.FromArgb(26, 35, 126);
            this.btnSendApiRequest.Cursor = Cursors.Hand;
            this.btnSendApiRequest.FlatAppearance.BorderSize = 0;
            this.btnSendApiRequest.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSendApiRequest.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSendApiRequest.ForeColor = System.Drawing.Color.White;
            this.btnSendApiRequest.Location = new System.Drawing.Point(540, 3);
            this.btnSendApiRequest.Name = "btnSendApiRequest";
            this.btnSendApiRequest.Size = new System.Drawing.Size(186, 31);
            this.btnSendApiRequest.TabIndex = 3;
            this.btnSendApiRequest.Text = "⚡ EXECUTE POST";
            this.btnSendApiRequest.UseVisualStyleBackColor = false;
            this.btnSendApiRequest.Click += new EventHandler(this.btnSendApiRequest_Click);
            // 
            // btnResetPreset
            // 
            this.btnResetPreset.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnResetPreset.BackColor = System.Drawing.Color.FromArgb(238, 238, 238);
            this.btnResetPreset.Cursor = Cursors.Hand;
            this.btnResetPreset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnResetPreset.Font = new System.Drawing.Font("Segoe UI", 8.5F);
            this.btnResetPreset.Location = new System.Drawing.Point(419, 4);
            this.btnResetPreset.Name = "btnResetPreset";
            this.btnResetPreset.Size = new System.Drawing.Size(115, 29);
            this.btnResetPreset.TabIndex = 2;
            this.btnResetPreset.Text = "Reset Preset";
            this.btnResetPreset.UseVisualStyleBackColor = false;
            this.btnResetPreset.Click += new EventHandler(this.btnResetPreset_Click);
            // 
            // btnFormatJson
            // 
            this.btnFormatJson.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnFormatJson.BackColor = System.Drawing.Color.FromArgb(238, 238, 238);
            this.btnFormatJson.Cursor = Cursors.Hand;
            this.btnFormatJson.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFormatJson.Font = new System.Drawing.Font("Segoe UI", 8.5F);
            this.btnFormatJson.Location = new System.Drawing.Point(313, 4);
            this.btnFormatJson.Name = "btnFormatJson";
            this.btnFormatJson.Size = new System.Drawing.Size(100, 29);
            this.btnFormatJson.TabIndex = 1;
            this.btnFormatJson.Text = "Format JSON";
            this.btnFormatJson.UseVisualStyleBackColor = false;
            this.btnFormatJson.Click += new EventHandler(this.btnFormatJson_Click);
            // 
            // lblRequestJson
            // 
            this.lblRequestJson.AutoSize = true;
            this.lblRequestJson.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRequestJson.ForeColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.lblRequestJson.Location = new System.Drawing.Point(4, 9);
            this.lblRequestJson.Name = "lblRequestJson";
            this.lblRequestJson.Size = new System.Drawing.Size(224, 17);
            this.lblRequestJson.TabIndex = 0;
            this.lblRequestJson.Text = "JSON Payload Builder (POST /api/order)";
            // 
            // txtApiResponse
            // 
            this.txtApiResponse.BackColor = System.Drawing.Color.FromArgb(248, 249, 250);
            this.txtApiResponse.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtApiResponse.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtApiResponse.Font = new System.Drawing.Font("Consolas", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtApiResponse.ForeColor = System.Drawing.Color.FromArgb(30, 30, 30);
            this.txtApiResponse.Location = new System.Drawing.Point(0, 32);
            this.txtApiResponse.Multiline = true;
            this.txtApiResponse.Name = "txtApiResponse";
            this.txtApiResponse.ReadOnly = true;
            this.txtApiResponse.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtApiResponse.Size = new System.Drawing.Size(732, 149);
            this.txtApiResponse.TabIndex = 1;
            this.txtApiResponse.WordWrap = false;
            // 
            // panelResponseTools
            // 
            this.panelResponseTools.Controls.Add(this.btnClearResponse);
            this.panelResponseTools.Controls.Add(this.lblApiResponseStatus);
            this.panelResponseTools.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelResponseTools.Location = new System.Drawing.Point(0, 0);
            this.panelResponseTools.Name = "panelResponseTools";
            this.panelResponseTools.Size = new System.Drawing.Size(732, 32);
            this.panelResponseTools.TabIndex = 0;
            // 
            // btnClearResponse
            // 
            this.btnClearResponse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnClearResponse.BackColor = System.Drawing.Color.FromArgb(238, 238, 238);
            this.btnClearResponse.Cursor = Cursors.Hand;
            this.btnClearResponse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClearResponse.Font = new System.Drawing.Font("Segoe UI", 8.5F);
            this.btnClearResponse.Location = new System.Drawing.Point(645, 3);
            this.btnClearResponse.Name = "btnClearResponse";
            this.btnClearResponse.Size = new System.Drawing.Size(81, 26);
            this.btnClearResponse.TabIndex = 1;
            this.btnClearResponse.Text = "Clear Log";
            this.btnClearResponse.UseVisualStyleBackColor = false;
            this.btnClearResponse.Click += new EventHandler(this.btnClearResponse_Click);
            // 
            // lblApiResponseStatus
            // 
            this.lblApiResponseStatus.AutoSize = true;
            this.lblApiResponseStatus.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblApiResponseStatus.ForeColor = System.Drawing.Color.FromArgb(60, 60, 60);
            this.lblApiResponseStatus.Location = new System.Drawing.Point(4, 7);
            this.lblApiResponseStatus.Name = "lblApiResponseStatus";
            this.lblApiResponseStatus.Size = new System.Drawing.Size(201, 17);
            this.lblApiResponseStatus.TabIndex = 0;
            this.lblApiResponseStatus.Text = "● RESPONSE: Ready for simulation";
            // 
            // panelApiTop
            // 
            this.panelApiTop.BackColor = System.Drawing.Color.FromArgb(240, 244, 248);
            this.panelApiTop.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelApiTop.Controls.Add(this.lblApiEndpointInfo);
            this.panelApiTop.Controls.Add(this.lblApiTitle);
            this.panelApiTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelApiTop.Location = new System.Drawing.Point(10, 10);
            this.panelApiTop.Name = "panelApiTop";
            this.panelApiTop.Size = new System.Drawing.Size(976, 44);
            this.panelApiTop.TabIndex = 0;
            // 
            // lblApiEndpointInfo
            // 
            this.lblApiEndpointInfo.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblApiEndpointInfo.AutoSize = true;
            this.lblApiEndpointInfo.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblApiEndpointInfo.ForeColor = System.Drawing.Color.FromArgb(80, 80, 80);
            this.lblApiEndpointInfo.Location = new System.Drawing.Point(511, 12);
            this.lblApiEndpointInfo.Name = "lblApiEndpointInfo";
            this.lblApiEndpointInfo.Size = new System.Drawing.Size(453, 17);
            this.lblApiEndpointInfo.TabIndex = 1;
            this.lblApiEndpointInfo.Text = "POST endpoint: http://localhost:4001/api/order | Header: x-api-key";
            // 
            // lblApiTitle
            // 
            this.lblApiTitle.AutoSize = true;
            this.lblApiTitle.Font = new System.Drawing.Font("Segoe UI", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblApiTitle.ForeColor = System.Drawing.Color.FromArgb(26, 35, 126);
            this.lblApiTitle.Location = new System.Drawing.Point(10, 11);
            this.lblApiTitle.Name = "lblApiTitle";
            this.lblApiTitle.Size = new System.Drawing.Size(219, 19);
            this.lblApiTitle.TabIndex = 0;
            this.lblApiTitle.Text = "🛠 API TEST CONSOLE (SIMULATOR)";
            // 
            // tabClientActivity
            // 
            this.tabClientActivity.Controls.Add(this.grpActivityHistory);
            this.tabClientActivity.Controls.Add(this.grpCurrentActivity);
            this.tabClientActivity.Location = new System.Drawing.Point(4, 26);
            this.tabClientActivity.Name = "tabClientActivity";
            this.tabClientActivity.Padding = new System.Windows.Forms.Padding(10);
            this.tabClientActivity.Size = new System.Drawing.Size(996, 497);
            this.tabClientActivity.TabIndex = 4;
            this.tabClientActivity.Text = "Online Complete Activity Log";
            this.tabClientActivity.UseVisualStyleBackColor = true;
            // 
            // grpActivityHistory
            // 
            this.grpActivityHistory.Controls.Add(this.txtClientActivityLog);
            this.grpActivityHistory.Controls.Add(this.panelActivityHeader);
            this.grpActivityHistory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpActivityHistory.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpActivityHistory.Location = new System.Drawing.Point(10, 130);
            this.grpActivityHistory.Name = "grpActivityHistory";
            this.grpActivityHistory.Padding = new System.Windows.Forms.Padding(10);
            this.grpActivityHistory.Size = new System.Drawing.Size(976, 357);
            this.grpActivityHistory.TabIndex = 1;
            this.grpActivityHistory.TabStop = false;
            this.grpActivityHistory.Text = "Production Client Log History";
            // 
            // txtClientActivityLog
            // 
            this.txtClientActivityLog.BackColor = System.Drawing.Color.Black;
            this.txtClientActivityLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtClientActivityLog.Font = new System.Drawing.Font("Consolas", 9.5F);
            this.txtClientActivityLog.ForeColor = System.Drawing.Color.LimeGreen;
            this.txtClientActivityLog.Location = new System.Drawing.Point(10, 63);
            this.txtClientActivityLog.Multiline = true;
            this.txtClientActivityLog.Name = "txtClientActivityLog";
            this.txtClientActivityLog.ReadOnly = true;
            this.txtClientActivityLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtClientActivityLog.Size = new System.Drawing.Size(956, 284);
            this.txtClientActivityLog.TabIndex = 1;
            // 
            // panelActivityHeader
            // 
            this.panelActivityHeader.Controls.Add(this.lblSearchClientActivity);
            this.panelActivityHeader.Controls.Add(this.txtSearchClientActivity);
            this.panelActivityHeader.Controls.Add(this.btnClearSearchClientActivity);
            this.panelActivityHeader.Controls.Add(this.chkPauseClientRefresh);
            this.panelActivityHeader.Controls.Add(this.lblActivitySummary);
            this.panelActivityHeader.Controls.Add(this.btnRefreshActivity);
            this.panelActivityHeader.Controls.Add(this.btnClearActivityLog);
            this.panelActivityHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelActivityHeader.Location = new System.Drawing.Point(10, 27);
            this.panelActivityHeader.Name = "panelActivityHeader";
            this.panelActivityHeader.Size = new System.Drawing.Size(956, 36);
            this.panelActivityHeader.TabIndex = 0;
            // 
            // lblSearchClientActivity
            // 
            this.lblSearchClientActivity.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblSearchClientActivity.AutoSize = true;
            this.lblSearchClientActivity.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.lblSearchClientActivity.ForeColor = System.Drawing.Color.FromArgb(60, 60, 60);
            this.lblSearchClientActivity.Location = new System.Drawing.Point(455, 10);
            this.lblSearchClientActivity.Name = "lblSearchClientActivity";
            this.lblSearchClientActivity.Size = new System.Drawing.Size(64, 15);
            this.lblSearchClientActivity.TabIndex = 4;
            this.lblSearchClientActivity.Text = "Log Search";
            // 
            // txtSearchClientActivity
            // 
            this.txtSearchClientActivity.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.txtSearchClientActivity.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.txtSearchClientActivity.Location = new System.Drawing.Point(525, 6);
            this.txtSearchClientActivity.Name = "txtSearchClientActivity";
            this.txtSearchClientActivity.Size = new System.Drawing.Size(190, 23);
            this.txtSearchClientActivity.TabIndex = 5;
            this.txtSearchClientActivity.TextChanged += new EventHandler(this.txtSearchClientActivity_TextChanged);
            // 
            // btnClearSearchClientActivity
            // 
            this.btnClearSearchClientActivity.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnClearSearchClientActivity.Cursor = Cursors.Hand;
            this.btnClearSearchClientActivity.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnClearSearchClientActivity.Font = new System.Drawing.Font("Segoe UI", 8.5F);
            this.btnClearSearchClientActivity.Location = new System.Drawing.Point(721, 5);
            this.btnClearSearchClientActivity.Name = "btnClearSearchClientActivity";
            this.btnClearSearchClientActivity.Size = new System.Drawing.Size(68, 25);
            this.btnClearSearchClientActivity.TabIndex = 6;
            this.btnClearSearchClientActivity.Text = "Clear";
            this.btnClearSearchClientActivity.UseVisualStyleBackColor = true;
            this.btnClearSearchClientActivity.Click += new EventHandler(this.btnClearSearchClientActivity_Click);
            // 
            // chkPauseClientRefresh
            // 
            this.chkPauseClientRefresh.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.chkPauseClientRefresh.AutoSize = true;
            this.chkPauseClientRefresh.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkPauseClientRefresh.Location = new System.Drawing.Point(799, 8);
            this.chkPauseClientRefresh.Name = "chkPauseClientRefresh";
            this.chkPauseClientRefresh.Size = new System.Drawing.Size(138, 19);
            this.chkPauseClientRefresh.TabIndex = 2;
            this.chkPauseClientRefresh.Text = "Pause Log Refresh";
            this.chkPauseClientRefresh.UseVisualStyleBackColor = true;
            this.chkPauseClientRefresh.CheckedChanged += new EventHandler(this.chkPauseClientRefresh_CheckedChanged);
            // 
            // lblActivitySummary
            // 
            this.lblActivitySummary.AutoSize = true;
            this.lblActivitySummary.ForeColor = System.Drawing.Color.Gray;
            this.lblActivitySummary.Location = new System.Drawing.Point(250, 9);
            this.lblActivitySummary.Name = "lblActivitySummary";
            this.lblActivitySummary.Size = new System.Drawing.Size(251, 17);
            this.lblActivitySummary.TabIndex = 3;
            this.lblActivitySummary.Text = "Total Activity Lines: 0 | Failed Connections: 0";
            // 
            // btnRefreshActivity
            // 
            this.btnRefreshActivity.BackColor = System.Drawing.Color.FromArgb(21, 101, 192);
            this.btnRefreshActivity.Cursor = Cursors.Hand;
            this.btnRefreshActivity.FlatAppearance.BorderSize = 0;
            this.btnRefreshActivity.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRefreshActivity.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.btnRefreshActivity.ForeColor = System.Drawing.Color.White;
            this.btnRefreshActivity.Location = new System.Drawing.Point(130, 3);
            this.btnRefreshActivity.Name = "btnRefreshActivity";
            this.btnRefreshActivity.Size = new System.Drawing.Size(110, 28);
            this.btnRefreshActivity.TabIndex = 1;
            this.btnRefreshActivity.Text = "Refresh";
            this.btnRefreshActivity.UseVisualStyleBackColor = false;
            this.btnRefreshActivity.Click += new EventHandler(this.btnRefreshActivity_Click);
            // 
            // btnClearActivityLog
            // 
            this.btnClearActivityLog.BackColor = System.Drawing.Color.FromArgb(198, 40, 40);
            this.btnClearActivityLog.Cursor = Cursors.Hand;
            this.btnClearActivityLog.FlatAppearance.BorderSize = 0;
            this.btnClearActivityLog.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClearActivityLog.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.btnClearActivityLog.ForeColor = System.Drawing.Color.White;
            this.btnClearActivityLog.Location = new System.Drawing.Point(0, 3);
            this.btnClearActivityLog.Name = "btnClearActivityLog";
            this.btnClearActivityLog.Size = new System.Drawing.Size(120, 28);
            this.btnClearActivityLog.TabIndex = 0;
            this.btnClearActivityLog.Text = "Clear History Log";
            this.btnClearActivityLog.UseVisualStyleBackColor = false;
            this.btnClearActivityLog.Click += new EventHandler(this.btnClearActivityLog_Click);
            // 
            // grpCurrentActivity
            // 
            this.grpCurrentActivity.Controls.Add(this.lblLiveUpdated);
            this.grpCurrentActivity.Controls.Add(this.lblLiveDetails);
            this.grpCurrentActivity.Controls.Add(this.lblLiveMode);
            this.grpCurrentActivity.Controls.Add(this.lblLiveClientStatus);
            this.grpCurrentActivity.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpCurrentActivity.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpCurrentActivity.Location = new System.Drawing.Point(10, 10);
            this.grpCurrentActivity.Name = "grpCurrentActivity";
            this.grpCurrentActivity.Size = new System.Drawing.Size(976, 120);
            this.grpCurrentActivity.TabIndex = 0;
            this.grpCurrentActivity.TabStop = false;
            this.grpCurrentActivity.Text = "Live Workspace Information";
            // 
            // lblLiveUpdated
            // 
            this.lblLiveUpdated.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblLiveUpdated.AutoSize = true;
            this.lblLiveUpdated.ForeColor = System.Drawing.Color.Gray;
            this.lblLiveUpdated.Location = new System.Drawing.Point(650, 26);
            this.lblLiveUpdated.Name = "lblLiveUpdated";
            this.lblLiveUpdated.Size = new System.Drawing.Size(78, 17);
            this.lblLiveUpdated.TabIndex = 3;
            this.lblLiveUpdated.Text = "Last updated:";
            // 
            // lblLiveDetails
            // 
            this.lblLiveDetails.AutoSize = true;
            this.lblLiveDetails.ForeColor = System.Drawing.Color.FromArgb(60, 60, 60);
            this.lblLiveDetails.Location = new System.Drawing.Point(20, 84);
            this.lblLiveDetails.Name = "lblLiveDetails";
            this.lblLiveDetails.Size = new System.Drawing.Size(59, 17);
            this.lblLiveDetails.TabIndex = 2;
            this.lblLiveDetails.Text = "Waiting...";
            // 
            // lblLiveMode
            // 
            this.lblLiveMode.AutoSize = true;
            this.lblLiveMode.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold);
            this.lblLiveMode.Location = new System.Drawing.Point(20, 56);
            this.lblLiveMode.Name = "lblLiveMode";
            this.lblLiveMode.Size = new System.Drawing.Size(160, 17);
            this.lblLiveMode.TabIndex = 1;
            this.lblLiveMode.Text = "Execution State Engine";
            // 
            // lblLiveClientStatus
            // 
            this.lblLiveClientStatus.AutoSize = true;
            this.lblLiveClientStatus.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.lblLiveClientStatus.ForeColor = System.Drawing.Color.DarkGreen;
            this.lblLiveClientStatus.Location = new System.Drawing.Point(20, 26);
            this.lblLiveClientStatus.Name = "lblLiveClientStatus";
            this.lblLiveClientStatus.Size = new System.Drawing.Size(183, 19);
            this.lblLiveClientStatus.TabIndex = 0;
            this.lblLiveClientStatus.Text = "● CLIENT ENGINE ONLINE";
            // 
            // tabStatistics
            // 
            this.tabStatistics.Controls.Add(this.dgvStatistics);
            this.tabStatistics.Controls.Add(this.panelStatsBottom);
            this.tabStatistics.Controls.Add(this.panelStatsTop);
            this.tabStatistics.Location = new System.Drawing.Point(4, 26);
            this.tabStatistics.Name = "tabStatistics";
            this.tabStatistics.Padding = new System.Windows.Forms.Padding(10);
            this.tabStatistics.Size = new System.Drawing.Size(996, 497);
            this.tabStatistics.TabIndex = 6;
            this.tabStatistics.Text = "Statistics Log Metrics";
            this.tabStatistics.UseVisualStyleBackColor = true;
            // 
            // dgvStatistics
            // 
            this.dgvStatistics.AllowUserToAddRows = false;
            this.dgvStatistics.AllowUserToDeleteRows = false;
            this.dgvStatistics.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvStatistics.BackgroundColor = System.Drawing.Color.White;
            this.dgvStatistics.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            this.dgvStatistics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvStatistics.Location = new System.Drawing.Point(10, 58);
            this.dgvStatistics.Name = "dgvStatistics";
            this.dgvStatistics.ReadOnly = true;
            this.dgvStatistics.RowHeadersVisible = false;
            this.dgvStatistics.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvStatistics.Size = new System.Drawing.Size(976, 399);
            this.dgvStatistics.TabIndex = 1;
            // 
            // panelStatsBottom
            // 
            this.panelStatsBottom.Controls.Add(this.lblStatsSummary);
            this.panelStatsBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelStatsBottom.Location = new System.Drawing.Point(10, 457);
            this.panelStatsBottom.Name = "panelStatsBottom";
            this.panelStatsBottom.Size = new System.Drawing.Size(976, 30);
            this.panelStatsBottom.TabIndex = 2;
            // 
            // lblStatsSummary
            // 
            this.lblStatsSummary.AutoSize = true;
            this.lblStatsSummary.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold);
            this.lblStatsSummary.ForeColor = System.Drawing.Color.FromArgb(26, 35, 126);
            this.lblStatsSummary.Location = new System.Drawing.Point(5, 6);
            this.lblStatsSummary.Name = "lblStatsSummary";
            this.lblStatsSummary.Size = new System.Drawing.Size(592, 17);
            this.lblStatsSummary.TabIndex = 0;
            this.lblStatsSummary.Text = "Total Events: 0 | Online: 0 | Heartbeat: 0 | Screen Closed: 0 | Connected: 0 | Mismatch: 0";
            // 
            // panelStatsTop
            // 
            this.panelStatsTop.Controls.Add(this.btnDeleteOldStats);
            this.panelStatsTop.Controls.Add(this.numRetentionDays);
            this.panelStatsTop.Controls.Add(this.lblRetentionDays);
            this.panelStatsTop.Controls.Add(this.btnClearStatsSearch);
            this.panelStatsTop.Controls.Add(this.txtStatsSearch);
            this.panelStatsTop.Controls.Add(this.lblStatsSearch);
            this.panelStatsTop.Controls.Add(this.btnStatsRefresh);
            this.panelStatsTop.Controls.Add(this.btnStatsReset);
            this.panelStatsTop.Controls.Add(this.btnStatsFilter);
            this.panelStatsTop.Controls.Add(this.dtpStatsTo);
            this.panelStatsTop.Controls.Add(this.lblStatsDateTo);
            this.panelStatsTop.Controls.Add(this.dtpStatsFrom);
            this.panelStatsTop.Controls.Add(this.lblStatsDateFrom);
            this.panelStatsTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelStatsTop.Location = new System.Drawing.Point(10, 10);
            this.panelStatsTop.Name = "panelStatsTop";
            this.panelStatsTop.Size = new System.Drawing.Size(976, 48);
            this.panelStatsTop.TabIndex = 0;
            // 
            // btnDeleteOldStats
            // 
            this.btnDeleteOldStats.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnDeleteOldStats.BackColor = System.Drawing.Color.FromArgb(211, 47, 47);
            this.btnDeleteOldStats.Cursor = Cursors.Hand;
            this.btnDeleteOldStats.FlatAppearance.BorderSize = 0;
            this.btnDeleteOldStats.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDeleteOldStats.Font = new System.Drawing.Font("Segoe UI", 8.5F, System.Drawing.FontStyle.Bold);
            this.btnDeleteOldStats.ForeColor = System.Drawing.Color.White;
            this.btnDeleteOldStats.Location = new System.Drawing.Point(832, 10);
            this.btnDeleteOldStats.Name = "btnDeleteOldStats";
            this.btnDeleteOldStats.Size = new System.Drawing.Size(140, 26);
            this.btnDeleteOldStats.TabIndex = 12;
            this.btnDeleteOldStats.Text = "Delete Old Records";
            this.btnDeleteOldStats.UseVisualStyleBackColor = false;
            this.btnDeleteOldStats.Click += new EventHandler(this.btnDeleteOldStats_Click);
            // 
            // numRetentionDays
            // 
            this.numRetentionDays.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.numRetentionDays.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.numRetentionDays.Location = new System.Drawing.Point(781, 12);
            this.numRetentionDays.Maximum = new decimal(new int[] {
            365,
            0,
            0,
            0});
            this.numRetentionDays.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numRetentionDays.Name = "numRetentionDays";
            this.numRetentionDays.Size = new System.Drawing.Size(46, 23);
            this.numRetentionDays.TabIndex = 11;
            this.numRetentionDays.Value = new decimal(new int[] {
            7,
            0,
            0,
            0});
            // 
            // lblRetentionDays
            // 
            this.lblRetentionDays.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblRetentionDays.AutoSize = true;
            this.lblRetentionDays.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblRetentionDays.Location = new System.Drawing.Point(705, 15);
            this.lblRetentionDays.Name = "lblRetentionDays";
            this.lblRetentionDays.Size = new System.Drawing.Size(71, 15);
            this.lblRetentionDays.TabIndex = 10;
            this.lblRetentionDays.Text = "Retain days:";
            // 
            // btnClearStatsSearch
            // 
            this.btnClearStatsSearch.Cursor = Cursors.Hand;
            this.btnClearStatsSearch.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnClearStatsSearch.Font = new System.Drawing.Font("Segoe UI", 8F);
            this.btnClearStatsSearch.Location = new System.Drawing.Point(668, 11);
            this.btnClearStatsSearch.Name = "btnClearStatsSearch";
            this.btnClearStatsSearch.Size = new System.Drawing.Size(24, 25);
            this.btnClearStatsSearch.TabIndex = 9;
            this.btnClearStatsSearch.Text = "X";
            this.btnClearStatsSearch.UseVisualStyleBackColor = true;
            this.btnClearStatsSearch.Click += new EventHandler(this.btnClearStatsSearch_Click);
            // 
            // txtStatsSearch
            // 
            this.txtStatsSearch.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.txtStatsSearch.Location = new System.Drawing.Point(544, 12);
            this.txtStatsSearch.Name = "txtStatsSearch";
            this.txtStatsSearch.Size = new System.Drawing.Size(120, 23);
            this.txtStatsSearch.TabIndex = 8;
            this.txtStatsSearch.TextChanged += new EventHandler(this.txtStatsSearch_TextChanged);
            this.txtStatsSearch.KeyDown += new KeyEventHandler(this.txtStatsSearch_KeyDown);
            // 
            // lblStatsSearch
            // 
            this.lblStatsSearch.AutoSize = true;
            this.lblStatsSearch.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.lblStatsSearch.Location = new System.Drawing.Point(480, 15);
            this.lblStatsSearch.Name = "lblStatsSearch";
            this.lblStatsSearch.Size = new System.Drawing.Size(64, 15);
            this.lblStatsSearch.TabIndex = 7;
            this.lblStatsSearch.Text = "Log Search";
            // 
            // btnStatsRefresh
            // 
            this.btnStatsRefresh.BackColor = System.Drawing.Color.FromArgb(16, 149, 193);
            this.btnStatsRefresh.Cursor = Cursors.Hand;
            this.btnStatsRefresh.FlatAppearance.BorderSize = 0;
            this.btnStatsRefresh.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnStatsRefresh.Font = new System.Drawing.Font("Segoe UI", 8.5F, System.Drawing.FontStyle.Bold);
            this.btnStatsRefresh.ForeColor = System.Drawing.Color.White;
            this.btnStatsRefresh.Location = new System.Drawing.Point(396, 10);
            this.btnStatsRefresh.Name = "btnStatsRefresh";
            this.btnStatsRefresh.Size = new System.Drawing.Size(78, 26);
            this.btnStatsRefresh.TabIndex = 6;
            this.btnStatsRefresh.Text = "Refresh";
            this.btnStatsRefresh.UseVisualStyleBackColor = false;
            this.btnStatsRefresh.Click += new EventHandler(this.btnStatsRefresh_Click);
            // 
            // btnStatsReset
            // 
            this.btnStatsReset.BackColor = System.Drawing.Color.FromArgb(100, 116, 139);
            this.btnStatsReset.Cursor = Cursors.Hand;
            this.btnStatsReset.FlatAppearance.BorderSize = 0;
            this.btnStatsReset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnStatsReset.Font = new System.Drawing.Font("Segoe UI", 8.5F, System.Drawing.FontStyle.Bold);
            this.btnStatsReset.ForeColor = System.Drawing.Color.White;
            this.btnStatsReset.Location = new System.Drawing.Point(338, 10);
            this.btnStatsReset.Name = "btnStatsReset";
            this.btnStatsReset.Size = new System.Drawing.Size(54, 26);
            this.btnStatsReset.TabIndex = 5;
            this.btnStatsReset.Text = "Reset";
            this.btnStatsReset.UseVisualStyleBackColor = false;
            this.btnStatsReset.Click += new EventHandler(this.btnStatsReset_Click);
            // 
            // btnStatsFilter
            // 
            this.btnStatsFilter.BackColor = System.Drawing.Color.FromArgb(21, 101, 192);
            this.btnStatsFilter.Cursor = Cursors.Hand;
            this.btnStatsFilter.FlatAppearance.BorderSize = 0;
            this.btnStatsFilter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnStatsFilter.Font = new System.Drawing.Font("Segoe UI", 8.5F, System.Drawing.FontStyle.Bold);
            this.btnStatsFilter.ForeColor = System.Drawing.Color.White;
            this.btnStatsFilter.Location = new System.Drawing.Point(276, 10);
            this.btnStatsFilter.Name = "btnStatsFilter";
            this.btnStatsFilter.Size = new System.Drawing.Size(58, 26);
            this.btnStatsFilter.TabIndex = 4;
            this.btnStatsFilter.Text = "Filter";
            this.btnStatsFilter.UseVisualStyleBackColor = false;
            this.btnStatsFilter.Click += new EventHandler(this.btnStatsFilter_Click);
            // 
            // dtpStatsTo
            // 
            this.dtpStatsTo.CustomFormat = "yyyy-MM-dd hh:mm:ss tt";
            this.dtpStatsTo.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.dtpStatsTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpStatsTo.Location = new System.Drawing.Point(173, 12);
            this.dtpStatsTo.Name = "dtpStatsTo";
            this.dtpStatsTo.Size = new System.Drawing.Size(98, 23);
            this.dtpStatsTo.TabIndex = 3;
            // 
            // lblStatsDateTo
            // 
            this.lblStatsDateTo.AutoSize = true;
            this.lblStatsDateTo.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.lblStatsDateTo.Location = new System.Drawing.Point(148, 15);
            this.lblStatsDateTo.Name = "lblStatsDateTo";
            this.lblStatsDateTo.Size = new System.Drawing.Size(23, 15);
            this.lblStatsDateTo.TabIndex = 2;
            this.lblStatsDateTo.Text = "To:";
            // 
            // dtpStatsFrom
            // 
            this.dtpStatsFrom.CustomFormat = "yyyy-MM-dd hh:mm:ss tt";
            this.dtpStatsFrom.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.dtpStatsFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpStatsFrom.Location = new System.Drawing.Point(46, 12);
            this.dtpStatsFrom.Name = "dtpStatsFrom";
            this.dtpStatsFrom.Size = new System.Drawing.Size(98, 23);
            this.dtpStatsFrom.TabIndex = 1;
            // 
            // lblStatsDateFrom
            // 
            this.lblStatsDateFrom.AutoSize = true;
            this.lblStatsDateFrom.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.lblStatsDateFrom.Location = new System.Drawing.Point(5, 15);
            this.lblStatsDateFrom.Name = "lblStatsDateFrom";
            this.lblStatsDateFrom.Size = new System.Drawing.Size(39, 15);
            this.lblStatsDateFrom.TabIndex = 0;
            this.lblStatsDateFrom.Text = "From:";
            // 
            // tabSettings
            // 
            this.tabSettings.Controls.Add(this.panelSettings);
            this.tabSettings.Controls.Add(this.pnlSettingsTopBar);
            this.tabSettings.Location = new System.Drawing.Point(4, 26);
            this.tabSettings.Name = "tabSettings";
            this.tabSettings.Padding = new System.Windows.Forms.Padding(15, 10, 15, 15);
            this.tabSettings.Size = new System.Drawing.Size(996, 497);
            this.tabSettings.TabIndex = 7;
            this.tabSettings.Text = "System Configuration";
            this.tabSettings.UseVisualStyleBackColor = true;
            // 
            // panelSettings
            // 
            this.panelSettings.AutoScroll = true;
            this.panelSettings.BackColor = System.Drawing.Color.FromArgb(250, 251, 253);
            this.panelSettings.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelSettings.Controls.Add(this.grpLogColors);
            this.panelSettings.Controls.Add(this.chkAutoStart);
            this.panelSettings.Controls.Add(this.chkDeleteManualOnPacket);
            this.panelSettings.Controls.Add(this.clbTimedScreens);
            this.panelSettings.Controls.Add(this.lblTimedScreens);
            this.panelSettings.Controls.Add(this.chkValidateMediaOnPacket);
            this.panelSettings.Controls.Add(this.chkFitMediaToWindow);
            this.panelSettings.Controls.Add(this.pnlSplitSettings);
            this.panelSettings.Controls.Add(this.chkSplitClientDisplay);
            this.panelSettings.Controls.Add(this.cmbDisplay);
            this.panelSettings.Controls.Add(this.lblDisplay);
            this.panelSettings.Controls.Add(this.numImageDuration);
            this.panelSettings.Controls.Add(this.lblImageDuration);
            this.panelSettings.Controls.Add(this.numHtmlSleep);
            this.panelSettings.Controls.Add(this.lblHtmlSleep);
            this.panelSettings.Controls.Add(this.numHealthInterval);
            this.panelSettings.Controls.Add(this.lblHealthInterval);
            this.panelSettings.Controls.Add(this.numPort);
            this.panelSettings.Controls.Add(this.lblPort);
            this.panelSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelSettings.Location = new System.Drawing.Point(15, 58);
            this.panelSettings.Name = "panelSettings";
            this.panelSettings.Padding = new System.Windows.Forms.Padding(20);
            this.panelSettings.Size = new System.Drawing.Size(966, 424);
            this.panelSettings.TabIndex = 1;
            // 
            // grpLogColors
            // 
            this.grpLogColors.Controls.Add(this.lblLogBackColor);
            this.grpLogColors.Controls.Add(this.pnlLogBackColorPreview);
            this.grpLogColors.Controls.Add(this.btnPickLogBackColor);
            this.grpLogColors.Controls.Add(this.lblLogNormalForeColor);
            this.grpLogColors.Controls.Add(this.pnlLogNormalForeColorPreview);
            this.grpLogColors.Controls.Add(this.btnPickLogNormalForeColor);
            this.grpLogColors.Controls.Add(this.lblLogSearchForeColor);
            this.grpLogColors.Controls.Add(this.pnlLogSearchForeColorPreview);
            this.grpLogColors.Controls.Add(this.btnPickLogSearchForeColor);
            this.grpLogColors.Controls.Add(this.lblLogPreviewTitle);
            this.grpLogColors.Controls.Add(this.pnlLogPreview);
            this.grpLogColors.Controls.Add(this.btnResetLogColors);
            this.grpLogColors.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpLogColors.ForeColor = System.Drawing.Color.FromArgb(26, 35, 126);
            this.grpLogColors.Location = new System.Drawing.Point(23, 622);
            this.grpLogColors.Name = "grpLogColors";
            this.grpLogColors.Size = new System.Drawing.Size(880, 108);
            this.grpLogColors.TabIndex = 19;
            this.grpLogColors.TabStop = false;
            this.grpLogColors.Text = "🎨 Log Color Configuration & Preview";
            // 
            // lblLogBackColor
            // 
            this.lblLogBackColor.AutoSize = true;
            this.lblLogBackColor.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLogBackColor.ForeColor = System.Drawing.Color.Black;
            this.lblLogBackColor.Location = new System.Drawing.Point(16, 26);
            this.lblLogBackColor.Name = "lblLogBackColor";
            this.lblLogBackColor.Size = new System.Drawing.Size(97, 15);
            this.lblLogBackColor.TabIndex = 0;
            this.lblLogBackColor.Text = "Background Fill:";
            // 
            // pnlLogBackColorPreview
            // 
            this.pnlLogBackColorPreview.BackColor = System.Drawing.Color.Black;
            this.pnlLogBackColorPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlLogBackColorPreview.Cursor = Cursors.Hand;
            this.pnlLogBackColorPreview.Location = new System.Drawing.Point(18, 48);
            this.pnlLogBackColorPreview.Name = "pnlLogBackColorPreview";
            this.pnlLogBackColorPreview.Size = new System.Drawing.Size(34, 28);
            this.pnlLogBackColorPreview.TabIndex = 1;
            this.pnlLogBackColorPreview.Click += new EventHandler(this.pnlLogBackColorPreview_Click);
            // 
            // btnPickLogBackColor
            // 
            this.btnPickLogBackColor.Cursor = Cursors.Hand;
            this.btnPickLogBackColor.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPickLogBackColor.ForeColor = System.Drawing.Color.Black;
            this.btnPickLogBackColor.Location = new System.Drawing.Point(58, 48);
            this.btnPickLogBackColor.Name = "btnPickLogBackColor";
            this.btnPickLogBackColor.Size = new System.Drawing.Size(85, 28);
            this.btnPickLogBackColor.TabIndex = 2;
            this.btnPickLogBackColor.Text = "Choose...";
            this.btnPickLogBackColor.UseVisualStyleBackColor = true;
            this.btnPickLogBackColor.Click += new EventHandler(this.btnPickLogBackColor_Click);
            // 
            // lblLogNormalForeColor
            // 
            this.lblLogNormalForeColor.AutoSize = true;
            this.lblLogNormalForeColor.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLogNormalForeColor.ForeColor = System.Drawing.Color.Black;
            this.lblLogNormalForeColor.Location = new System.Drawing.Point(155, 26);
            this.lblLogNormalForeColor.Name = "lblLogNormalForeColor";
            this.lblLogNormalForeColor.Size = new System.Drawing.Size(142, 15);
            this.lblLogNormalForeColor.TabIndex = 3;
            this.lblLogNormalForeColor.Text = "Normal Font Color:";
            // 
            // pnlLogNormalForeColorPreview
            // 
            this.pnlLogNormalForeColorPreview.BackColor = System.Drawing.Color.LimeGreen;
            this.pnlLogNormalForeColorPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlLogNormalForeColorPreview.Cursor = Cursors.Hand;
            this.pnlLogNormalForeColorPreview.Location = new System.Drawing.Point(158, 48);
            this.pnlLogNormalForeColorPreview.Name = "pnlLogNormalForeColorPreview";
            this.pnlLogNormalForeColorPreview.Size = new System.Drawing.Size(34, 28);
            this.pnlLogNormalForeColorPreview.TabIndex = 4;
            this.pnlLogNormalForeColorPreview.Click += new EventHandler(this.pnlLogNormalForeColorPreview_Click);
            // 
            // btnPickLogNormalForeColor
            // 
            this.btnPickLogNormalForeColor.Cursor = Cursors.Hand;
            this.btnPickLogNormalForeColor.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPickLogNormalForeColor.ForeColor = System.Drawing.Color.Black;
            this.btnPickLogNormalForeColor.Location = new System.Drawing.Point(198, 48);
            this.btnPickLogNormalForeColor.Name = "btnPickLogNormalForeColor";
            this.btnPickLogNormalForeColor.Size = new System.Drawing.Size(85, 28);
            this.btnPickLogNormalForeColor.TabIndex = 5;
            this.btnPickLogNormalForeColor.Text = "Choose...";
            this.btnPickLogNormalForeColor.UseVisualStyleBackColor = true;
            this.btnPickLogNormalForeColor.Click += new EventHandler(this.btnPickLogNormalForeColor_Click);
            // 
            // lblLogSearchForeColor
            // 
            this.lblLogSearchForeColor.AutoSize = true;
            this.lblLogSearchForeColor.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLogSearchForeColor.ForeColor = System.Drawing.Color.Black;
            this.lblLogSearchForeColor.Location = new System.Drawing.Point(295, 26);
            this.lblLogSearchForeColor.Name = "lblLogSearchForeColor";
            this.lblLogSearchForeColor.Size = new System.Drawing.Size(122, 15);
            this.lblLogSearchForeColor.TabIndex = 6;
            this.lblLogSearchForeColor.Text = "Match Highlight:";
            // 
            // pnlLogSearchForeColorPreview
            // 
            this.pnlLogSearchForeColorPreview.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.pnlLogSearchForeColorPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlLogSearchForeColorPreview.Cursor = Cursors.Hand;
            this.pnlLogSearchForeColorPreview.Location = new System.Drawing.Point(298, 48);
            this.pnlLogSearchForeColorPreview.Name = "pnlLogSearchForeColorPreview";
            this.pnlLogSearchForeColorPreview.Size = new System.Drawing.Size(34, 28);
            this.pnlLogSearchForeColorPreview.TabIndex = 7;
            this.pnlLogSearchForeColorPreview.Click += new EventHandler(this.pnlLogSearchForeColorPreview_Click);
            // 
            // btnPickLogSearchForeColor
            // 
            this.btnPickLogSearchForeColor.Cursor = Cursors.Hand;
            this.btnPickLogSearchForeColor.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPickLogSearchForeColor.ForeColor = System.Drawing.Color.Black;
            this.btnPickLogSearchForeColor.Location = new System.Drawing.Point(338, 48);
            this.btnPickLogSearchForeColor.Name = "btnPickLogSearchForeColor";
            this.btnPickLogSearchForeColor.Size = new System.Drawing.Size(85, 28);
            this.btnPickLogSearchForeColor.TabIndex = 8;
            this.btnPickLogSearchForeColor.Text = "Choose...";
            this.btnPickLogSearchForeColor.UseVisualStyleBackColor = true;
            this.btnPickLogSearchForeColor.Click += new EventHandler(this.btnPickLogSearchForeColor_Click);
            // 
            // lblLogPreviewTitle
            // 
            this.lblLogPreviewTitle.AutoSize = true;
            this.lblLogPreviewTitle.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLogPreviewTitle.ForeColor = System.Drawing.Color.Black;
            this.lblLogPreviewTitle.Location = new System.Drawing.Point(435, 26);
            this.lblLogPreviewTitle.Name = "lblLogPreviewTitle";
            this.lblLogPreviewTitle.Size = new System.Drawing.Size(75, 15);
            this.lblLogPreviewTitle.TabIndex = 9;
            this.lblLogPreviewTitle.Text = "Live Preview:";
            // 
            // pnlLogPreview
            // 
            this.pnlLogPreview.BackColor = System.Drawing.Color.Black;
            this.pnlLogPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlLogPreview.Controls.Add(this.lblPreviewNormal);
            this.pnlLogPreview.Controls.Add(this.lblPreviewSearch);
            this.pnlLogPreview.Location = new System.Drawing.Point(438, 48);
            this.pnlLogPreview.Name = "pnlLogPreview";
            this.pnlLogPreview.Size = new System.Drawing.Size(295, 48);
            this.pnlLogPreview.TabIndex = 10;
            // 
            // lblPreviewNormal
            // 
            this.lblPreviewNormal.AutoSize = true;
            this.lblPreviewNormal.BackColor = System.Drawing.Color.Transparent;
            this.lblPreviewNormal.Font = new System.Drawing.Font("Consolas", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPreviewNormal.ForeColor = System.Drawing.Color.LimeGreen;
            this.lblPreviewNormal.Location = new System.Drawing.Point(4, 4);
            this.lblPreviewNormal.Name = "lblPreviewNormal";
            this.lblPreviewNormal.Size = new System.Drawing.Size(189, 14);
            this.lblPreviewNormal.TabIndex = 0;
            this.lblPreviewNormal.Text = "2026-07-21 10:05:12 support==Online";
            // 
            // lblPreviewSearch
            // 
            this.lblPreviewSearch.AutoSize = true;
            this.lblPreviewSearch.BackColor = System.Drawing.Color.Transparent;
            this.lblPreviewSearch.Font = new System.Drawing.Font("Consolas", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPreviewSearch.ForeColor = System.Drawing.Color.DeepSkyBlue;
            this.lblPreviewSearch.Location = new System.Drawing.Point(4, 24);
            this.lblPreviewSearch.Name = "lblPreviewSearch";
            this.lblPreviewSearch.Size = new System.Drawing.Size(217, 14);
            this.lblPreviewSearch.TabIndex = 1;
            this.lblPreviewSearch.Text = "2026-07-21 10:05:15 matched highlight";
            // 
            // btnResetLogColors
            // 
            this.btnResetLogColors.Cursor = Cursors.Hand;
            this.btnResetLogColors.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnResetLogColors.ForeColor = System.Drawing.Color.FromArgb(180, 40, 40);
            this.btnResetLogColors.Location = new System.Drawing.Point(748, 48);
            this.btnResetLogColors.Name = "btnResetLogColors";
            this.btnResetLogColors.Size = new System.Drawing.Size(126, 32);
            this.btnResetLogColors.TabIndex = 11;
            this.btnResetLogColors.Text = "Reset Colors";
            this.btnResetLogColors.UseVisualStyleBackColor = true;
            this.btnResetLogColors.Click += new EventHandler(this.btnResetLogColors_Click);
            // 
            // chkAutoStart
            // 
            this.chkAutoStart.AutoSize = true;
            this.chkAutoStart.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkAutoStart.Location = new System.Drawing.Point(23, 588);
            this.chkAutoStart.Name = "chkAutoStart";
            this.chkAutoStart.Size = new System.Drawing.Size(424, 23);
            this.chkAutoStart.TabIndex = 18;
            this.chkAutoStart.Text = "🚀 Launch Client App securely at Startup";
            this.chkAutoStart.UseVisualStyleBackColor = true;
            // 
            // chkDeleteManualOnPacket
            // 
            this.chkDeleteManualOnPacket.AutoSize = true;
            this.chkDeleteManualOnPacket.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkDeleteManualOnPacket.Location = new System.Drawing.Point(23, 558);
            this.chkDeleteManualOnPacket.Name = "chkDeleteManualOnPacket";
            this.chkDeleteManualOnPacket.Size = new System.Drawing.Size(317, 23);
            this.chkDeleteManualOnPacket.TabIndex = 17;
            this.chkDeleteManualOnPacket.Text = "🧹 Purge legacy HTML manual files on start";
            this.chkDeleteManualOnPacket.UseVisualStyleBackColor = true;
            // 
            // clbTimedScreens
            // 
            this.clbTimedScreens.CheckOnClick = true;
            this.clbTimedScreens.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.clbTimedScreens.FormattingEnabled = true;
            this.clbTimedScreens.Location = new System.Drawing.Point(23, 395);
            this.clbTimedScreens.Name = "clbTimedScreens";
            this.clbTimedScreens.Size = new System.Drawing.Size(600, 144);
            this.clbTimedScreens.TabIndex = 16;
            // 
            // lblTimedScreens
            // 
            this.lblTimedScreens.AutoSize = true;
            this.lblTimedScreens.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTimedScreens.Location = new System.Drawing.Point(20, 372);
            this.lblTimedScreens.Name = "lblTimedScreens";
            this.lblTimedScreens.Size = new System.Drawing.Size(309, 19);
            this.lblTimedScreens.TabIndex = 15;
            this.lblTimedScreens.Text = "🗓 Enable Timed Screens (Morning/Afternoon/Night):";
            // 
            // chkValidateMediaOnPacket
            // 
            this.chkValidateMediaOnPacket.AutoSize = true;
            this.chkValidateMediaOnPacket.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkValidateMediaOnPacket.Location = new System.Drawing.Point(23, 340);
            this.chkValidateMediaOnPacket.Name = "chkValidateMediaOnPacket";
            this.chkValidateMediaOnPacket.Size = new System.Drawing.Size(451, 23);
            this.chkValidateMediaOnPacket.TabIndex = 14;
            this.chkValidateMediaOnPacket.Text = "🛡️ Validate media existence against config DB bounds";
            this.chkValidateMediaOnPacket.UseVisualStyleBackColor = true;
            // 
            // chkFitMediaToWindow
            // 
            this.chkFitMediaToWindow.AutoSize = true;
            this.chkFitMediaToWindow.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkFitMediaToWindow.Location = new System.Drawing.Point(23, 310);
            this.chkFitMediaToWindow.Name = "chkFitMediaToWindow";
            this.chkFitMediaToWindow.Size = new System.Drawing.Size(494, 23);
            this.chkFitMediaToWindow.TabIndex = 13;
            this.chkFitMediaToWindow.Text = "📐 Stretch media bounds to client grid dynamically";
            this.chkFitMediaToWindow.UseVisualStyleBackColor = true;
            // 
            // pnlSplitSettings
            // 
            this.pnlSplitSettings.BackColor = System.Drawing.Color.FromArgb(245, 247, 250);
            this.pnlSplitSettings.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlSplitSettings.Controls.Add(this.btnCalculateSquareAds);
            this.pnlSplitSettings.Controls.Add(this.numSplitHtmlPercent);
            this.pnlSplitSettings.Controls.Add(this.lblSplitHtmlPercent);
            this.pnlSplitSettings.Controls.Add(this.numSplitAdsPercent);
            this.pnlSplitSettings.Controls.Add(this.lblSplitAdsPercent);
            this.pnlSplitSettings.Controls.Add(this.cmbSplitPosition);
            this.pnlSplitSettings.Controls.Add(this.lblSplitPosition);
            this.pnlSplitSettings.Controls.Add(this.cmbSplitOrientation);
            this.pnlSplitSettings.Controls.Add(this.lblSplitOrientation);
            this.pnlSplitSettings.Location = new System.Drawing.Point(23, 226);
            this.pnlSplitSettings.Name = "pnlSplitSettings";
            this.pnlSplitSettings.Size = new System.Drawing.Size(810, 74);
            this.pnlSplitSettings.TabIndex = 12;
            // 
            // btnCalculateSquareAds
            // 
            this.btnCalculateSquareAds.Cursor = Cursors.Hand;
            this.btnCalculateSquareAds.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCalculateSquareAds.Location = new System.Drawing.Point(425, 7);
            this.btnCalculateSquareAds.Name = "btnCalculateSquareAds";
            this.btnCalculateSquareAds.Size = new System.Drawing.Size(235, 27);
            this.btnCalculateSquareAds.TabIndex = 4;
            this.btnCalculateSquareAds.Text = "🔍 Calculate & Match Square Quadrants";
            this.btnCalculateSquareAds.UseVisualStyleBackColor = true;
            this.btnCalculateSquareAds.Click += new EventHandler(this.btnCalculateSquareAds_Click);
            // 
            // numSplitHtmlPercent
            // 
            this.numSplitHtmlPercent.DecimalPlaces = 4;
            this.numSplitHtmlPercent.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numSplitHtmlPercent.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.numSplitHtmlPercent.Location = new System.Drawing.Point(325, 40);
            this.numSplitHtmlPercent.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            262144});
            this.numSplitHtmlPercent.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            262144});
            this.numSplitHtmlPercent.Name = "numSplitHtmlPercent";
            this.numSplitHtmlPercent.Size = new System.Drawing.Size(85, 25);
            this.numSplitHtmlPercent.TabIndex = 8;
            this.numSplitHtmlPercent.Value = new decimal(new int[] {
            500000,
            0,
            0,
            262144});
            this.numSplitHtmlPercent.ValueChanged += new EventHandler(this.numSplitHtmlPercent_ValueChanged);
            // 
            // lblSplitHtmlPercent
            // 
            this.lblSplitHtmlPercent.AutoSize = true;
            this.lblSplitHtmlPercent.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSplitHtmlPercent.ForeColor = System.Drawing.Color.Black;
            this.lblSplitHtmlPercent.Location = new System.Drawing.Point(212, 43);
            this.lblSplitHtmlPercent.Name = "lblSplitHtmlPercent";
            this.lblSplitHtmlPercent.Size = new System.Drawing.Size(116, 17);
            this.lblSplitHtmlPercent.TabIndex = 7;
            this.lblSplitHtmlPercent.Text = "HTML Quadrant %:";
            // 
            // numSplitAdsPercent
            // 
            this.numSplitAdsPercent.DecimalPlaces = 4;
            this.numSplitAdsPercent.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numSplitAdsPercent.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.numSplitAdsPercent.Location = new System.Drawing.Point(108, 40);
            this.numSplitAdsPercent.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            262144});
            this.numSplitAdsPercent.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            262144});
            this.numSplitAdsPercent.Name = "numSplitAdsPercent";
            this.numSplitAdsPercent.Size = new System.Drawing.Size(85, 25);
            this.numSplitAdsPercent.TabIndex = 6;
            this.numSplitAdsPercent.Value = new decimal(new int[] {
            500000,
            0,
            0,
            262144});
            this.numSplitAdsPercent.ValueChanged += new EventHandler(this.numSplitAdsPercent_ValueChanged);
            // 
            // lblSplitAdsPercent
            // 
            this.lblSplitAdsPercent.AutoSize = true;
            this.lblSplitAdsPercent.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSplitAdsPercent.ForeColor = System.Drawing.Color.Black;
            this.lblSplitAdsPercent.Location = new System.Drawing.Point(8, 43);
            this.lblSplitAdsPercent.Name = "lblSplitAdsPercent";
            this.lblSplitAdsPercent.Size = new System.Drawing.Size(102, 17);
            this.lblSplitAdsPercent.TabIndex = 5;
            this.lblSplitAdsPercent.Text = "Image/Video %:";
            // 
            // cmbSplitPosition
            // 
            this.cmbSplitPosition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSplitPosition.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbSplitPosition.FormattingEnabled = true;
            this.cmbSplitPosition.Items.AddRange(new object[] {
            "Left",
            "Right"});
            this.cmbSplitPosition.Location = new System.Drawing.Point(288, 8);
            this.cmbSplitPosition.Name = "cmbSplitPosition";
            this.cmbSplitPosition.Size = new System.Drawing.Size(120, 25);
            this.cmbSplitPosition.TabIndex = 3;
            this.cmbSplitPosition.SelectedIndexChanged += new EventHandler(this.cmbSplitPosition_SelectedIndexChanged);
            // 
            // lblSplitPosition
            // 
            this.lblSplitPosition.AutoSize = true;
            this.lblSplitPosition.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSplitPosition.ForeColor = System.Drawing.Color.Black;
            this.lblSplitPosition.Location = new System.Drawing.Point(222, 11);
            this.lblSplitPosition.Name = "lblSplitPosition";
            this.lblSplitPosition.Size = new System.Drawing.Size(63, 17);
            this.lblSplitPosition.TabIndex = 2;
            this.lblSplitPosition.Text = "Position:";
            // 
            // cmbSplitOrientation
            // 
            this.cmbSplitOrientation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSplitOrientation.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbSplitOrientation.FormattingEnabled = true;
            this.cmbSplitOrientation.Items.AddRange(new object[] {
            "Vertical",
            "Horizontal"});
            this.cmbSplitOrientation.Location = new System.Drawing.Point(98, 8);
            this.cmbSplitOrientation.Name = "cmbSplitOrientation";
            this.cmbSplitOrientation.Size = new System.Drawing.Size(110, 25);
            this.cmbSplitOrientation.TabIndex = 1;
            this.cmbSplitOrientation.SelectedIndexChanged += new EventHandler(this.cmbSplitOrientation_SelectedIndexChanged);
            // 
            // lblSplitOrientation
            // 
            this.lblSplitOrientation.AutoSize = true;
            this.lblSplitOrientation.Font = new System.Drawing.Font("Segoe UI", 9.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSplitOrientation.ForeColor = System.Drawing.Color.Black;
            this.lblSplitOrientation.Location = new System.Drawing.Point(8, 11);
            this.lblSplitOrientation.Name = "lblSplitOrientation";
            this.lblSplitOrientation.Size = new System.Drawing.Size(83, 17);
            this.lblSplitOrientation.TabIndex = 0;
            this.lblSplitOrientation.Text = "Orientation:";
            // 
            // chkSplitClientDisplay
            // 
            this.chkSplitClientDisplay.AutoSize = true;
            this.chkSplitClientDisplay.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkSplitClientDisplay.ForeColor = System.Drawing.Color.FromArgb(26, 35, 126);
            this.chkSplitClientDisplay.Location = new System.Drawing.Point(23, 198);
            this.chkSplitClientDisplay.Name = "chkSplitClientDisplay";
            this.chkSplitClientDisplay.Size = new System.Drawing.Size(376, 23);
            this.chkSplitClientDisplay.TabIndex = 11;
            this.chkSplitClientDisplay.Text = "🖥️ Split client screen layout into Image/Video and HTML";
            this.chkSplitClientDisplay.UseVisualStyleBackColor = true;
            this.chkSplitClientDisplay.CheckedChanged += new EventHandler(this.chkSplitClientDisplay_CheckedChanged);
            // 
            // cmbDisplay
            // 
            this.cmbDisplay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDisplay.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbDisplay.FormattingEnabled = true;
            this.cmbDisplay.Location = new System.Drawing.Point(23, 158);
            this.cmbDisplay.Name = "cmbDisplay";
            this.cmbDisplay.Size = new System.Drawing.Size(420, 25);
            this.cmbDisplay.TabIndex = 10;
            // 
            // lblDisplay
            // 
            this.lblDisplay.AutoSize = true;
            this.lblDisplay.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDisplay.Location = new System.Drawing.Point(20, 135);
            this.lblDisplay.Name = "lblDisplay";
            this.lblDisplay.Size = new System.Drawing.Size(177, 19);
            this.lblDisplay.TabIndex = 9;
            this.lblDisplay.Text = "💻 Select output monitor:";
            // 
            // numImageDuration
            // 
            this.numImageDuration.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numImageDuration.Location = new System.Drawing.Point(453, 98);
            this.numImageDuration.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
            this.numImageDuration.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numImageDuration.Name = "numImageDuration";
            this.numImageDuration.Size = new System.Drawing.Size(180, 25);
            this.numImageDuration.TabIndex = 8;
            this.numImageDuration.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // lblImageDuration
            // 
            this.lblImageDuration.AutoSize = true;
            this.lblImageDuration.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblImageDuration.Location = new System.Drawing.Point(450, 75);
            this.lblImageDuration.Name = "lblImageDuration";
            this.lblImageDuration.Size = new System.Drawing.Size(262, 19);
            this.lblImageDuration.TabIndex = 7;
            this.lblImageDuration.Text = "⏱ Image display duration (sec):";
            // 
            // numHtmlSleep
            // 
            this.numHtmlSleep.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numHtmlSleep.Location = new System.Drawing.Point(23, 98);
            this.numHtmlSleep.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
            this.numHtmlSleep.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numHtmlSleep.Name = "numHtmlSleep";
            this.numHtmlSleep.Size = new System.Drawing.Size(180, 25);
            this.numHtmlSleep.TabIndex = 6;
            this.numHtmlSleep.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // lblHtmlSleep
            // 
            this.lblHtmlSleep.AutoSize = true;
            this.lblHtmlSleep.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHtmlSleep.Location = new System.Drawing.Point(20, 75);
            this.lblHtmlSleep.Name = "lblHtmlSleep";
            this.lblHtmlSleep.Size = new System.Drawing.Size(348, 19);
            this.lblHtmlSleep.TabIndex = 5;
            this.lblHtmlSleep.Text = "⏳ HTML cycle delay interval (sec):";
            // 
            // numHealthInterval
            // 
            this.numHealthInterval.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numHealthInterval.Location = new System.Drawing.Point(453, 38);
            this.numHealthInterval.Maximum = new decimal(new int[] {
            3600,
            0,
            0,
            0});
            this.numHealthInterval.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numHealthInterval.Name = "numHealthInterval";
            this.numHealthInterval.Size = new System.Drawing.Size(180, 25);
            this.numHealthInterval.TabIndex = 4;
            this.numHealthInterval.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            // 
            // lblHealthInterval
            // 
            this.lblHealthInterval.AutoSize = true;
            this.lblHealthInterval.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHealthInterval.Location = new System.Drawing.Point(450, 15);
            this.lblHealthInterval.Name = "lblHealthInterval";
            this.lblHealthInterval.Size = new System.Drawing.Size(182, 19);
            this.lblHealthInterval.TabIndex = 3;
            this.lblHealthInterval.Text = "💓 Heartbeat Interval (sec):";
            // 
            // numPort
            // 
            this.numPort.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numPort.Location = new System.Drawing.Point(23, 38);
            this.numPort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numPort.Minimum = new decimal(new int[] {
            1024,
            0,
            0,
            0});
            this.numPort.Name = "numPort";
            this.numPort.Size = new System.Drawing.Size(180, 25);
            this.numPort.TabIndex = 2;
            this.numPort.Value = new decimal(new int[] {
            8080,
            0,
            0,
            0});
            // 
            // lblPort
            // 
            this.lblPort.AutoSize = true;
            this.lblPort.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPort.Location = new System.Drawing.Point(20, 15);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(138, 19);
            this.lblPort.TabIndex = 1;
            this.lblPort.Text = "🔌 Backend Port:";
            // 
            // pnlSettingsTopBar
            // 
            this.pnlSettingsTopBar.BackColor = System.Drawing.Color.Transparent;
            this.pnlSettingsTopBar.Controls.Add(this.lblSettingsTitle);
            this.pnlSettingsTopBar.Controls.Add(this.btnSaveSettings);
            this.pnlSettingsTopBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSettingsTopBar.Location = new System.Drawing.Point(15, 10);
            this.pnlSettingsTopBar.Name = "pnlSettingsTopBar";
            this.pnlSettingsTopBar.Size = new System.Drawing.Size(966, 48);
            this.pnlSettingsTopBar.TabIndex = 0;
            // 
            // lblSettingsTitle
            // 
            this.lblSettingsTitle.AutoSize = true;
            this.lblSettingsTitle.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSettingsTitle.ForeColor = System.Drawing.Color.FromArgb(26, 35, 126);
            this.lblSettingsTitle.Location = new System.Drawing.Point(5, 12);
            this.lblSettingsTitle.Name = "lblSettingsTitle";
            this.lblSettingsTitle.Size = new System.Drawing.Size(242, 21);
            this.lblSettingsTitle.TabIndex = 0;
            this.lblSettingsTitle.Text = "🔧 Admin Core Configurations";
            // 
            // btnSaveSettings
            // 
            this.btnSaveSettings.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnSaveSettings.BackColor = System.Drawing.Color.FromArgb(26, 35, 126);
            this.btnSaveSettings.Cursor = Cursors.Hand;
            this.btnSaveSettings.FlatAppearance.BorderSize = 0;
            this.btnSaveSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSaveSettings.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSaveSettings.ForeColor = System.Drawing.Color.White;
            this.btnSaveSettings.Location = new System.Drawing.Point(740, 5);
            this.btnSaveSettings.Name = "btnSaveSettings";
            this.btnSaveSettings.Size = new System.Drawing.Size(220, 38);
            this.btnSaveSettings.TabIndex = 0;
            this.btnSaveSettings.Text = "💾 SAVE CHANGES";
            this.btnSaveSettings.UseVisualStyleBackColor = false;
            this.btnSaveSettings.Click += new EventHandler(this.btnSaveSettings_Click);
            // 
            // timerHealth
            // 
            this.timerHealth.Interval = 60000;
            this.timerHealth.Tick += new EventHandler(this.timerHealth_Tick);
            // 
            // statusStripAdmin
            // 
            this.statusStripAdmin.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.statusStripAdmin.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusVersion,
            this.statusSerial,
            this.statusDb,
            this.statusPort,
            this.statusClient,
            this.statusDemoTimer,
            this.statusRegisterLink});
            this.statusStripAdmin.Location = new System.Drawing.Point(0, 607);
            this.statusStripAdmin.Name = "statusStripAdmin";
            this.statusStripAdmin.Size = new System.Drawing.Size(1004, 24);
            this.statusStripAdmin.TabIndex = 2;
            this.statusStripAdmin.Text = "statusStrip1";
            // 
            // statusVersion
            // 
            this.statusVersion.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.statusVersion.Name = "statusVersion";
            this.statusVersion.Size = new System.Drawing.Size(79, 19);
            this.statusVersion.Text = "Version: --";
            // 
            // statusSerial
            // 
            this.statusSerial.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.statusSerial.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.statusSerial.ForeColor = System.Drawing.Color.FromArgb(21, 101, 192);
            this.statusSerial.Name = "statusSerial";
            this.statusSerial.Size = new System.Drawing.Size(132, 19);
            this.statusSerial.Text = "Unique Number: --";
            // 
            // statusDb
            // 
            this.statusDb.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.statusDb.Name = "statusDb";
            this.statusDb.Size = new System.Drawing.Size(90, 19);
            this.statusDb.Text = "DB: --";
            // 
            // statusPort
            // 
            this.statusPort.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.statusPort.Name = "statusPort";
            this.statusPort.Size = new System.Drawing.Size(63, 19);
            this.statusPort.Text = "Port: --";
            // 
            // statusClient
            // 
            this.statusClient.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.statusClient.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.statusClient.ForeColor = System.Drawing.Color.DarkRed;
            this.statusClient.Name = "statusClient";
            this.statusClient.Size = new System.Drawing.Size(161, 19);
            this.statusClient.Text = "● Screen: OFFLINE";
            // 
            // statusDemoTimer
            // 
            this.statusDemoTimer.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.statusDemoTimer.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.statusDemoTimer.ForeColor = System.Drawing.Color.FromArgb(198, 40, 40);
            this.statusDemoTimer.Name = "statusDemoTimer";
            this.statusDemoTimer.Size = new System.Drawing.Size(97, 19);
            this.statusDemoTimer.Text = "Demo: 10:00";
            this.statusDemoTimer.Visible = false;
            // 
            // statusRegisterLink
            // 
            this.statusRegisterLink.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.statusRegisterLink.IsLink = true;
            this.statusRegisterLink.LinkColor = System.Drawing.Color.FromArgb(198, 40, 40);
            this.statusRegisterLink.Name = "statusRegisterLink";
            this.statusRegisterLink.Size = new System.Drawing.Size(54, 19);
            this.statusRegisterLink.Text = "REGISTER";
            this.statusRegisterLink.Click += new EventHandler(this.statusRegisterLink_Click);
            // 
            // notifyIconAdmin
            // 
            this.notifyIconAdmin.ContextMenuStrip = this.contextMenuTray;
            this.notifyIconAdmin.Text = "Client";
            this.notifyIconAdmin.BalloonTipClicked += new EventHandler(this.notifyIconAdmin_BalloonTipClicked);
            this.notifyIconAdmin.DoubleClick += new EventHandler(this.notifyIconAdmin_DoubleClick);
            this.notifyIconAdmin.MouseClick += new MouseEventHandler(this.notifyIconAdmin_MouseClick);
            // 
            // contextMenuTray
            // 
            this.contextMenuTray.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuTms,
            this.menuPort,
            this.menuSerialNo,
            this.menuVersion,
            this.menuClientScreen,
            this.menuSepTrayTop,
            this.menuOpenAdmin,
            this.menuToggleClient,
            this.menuSeparator,
            this.menuFullExit});
            this.contextMenuTray.Name = "contextMenuTray";
            this.contextMenuTray.Size = new System.Drawing.Size(190, 192);
            this.contextMenuTray.Opening += new CancelEventHandler(this.contextMenuTray_Opening);
            // 
            // menuTms
            // 
            this.menuTms.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuTmsStart,
            this.menuTmsStop,
            this.menuTmsSetting,
            this.menuTmsSep1,
            this.menuTmsMerchantId,
            this.menuTmsPosName,
            this.menuTmsKey,
            this.menuTmsStatus});
            this.menuTms.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.menuTms.Name = "menuTms";
            this.menuTms.Size = new System.Drawing.Size(189, 22);
            this.menuTms.Text = "Cloud TMS";
            // 
            // menuTmsStart
            // 
            this.menuTmsStart.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.menuTmsStart.ForeColor = System.Drawing.Color.FromArgb(0, 150, 64);
            this.menuTmsStart.Name = "menuTmsStart";
            this.menuTmsStart.Size = new System.Drawing.Size(191, 22);
            this.menuTmsStart.Text = "Start Sync Devices";
            this.menuTmsStart.Click += new EventHandler(this.menuTmsStart_Click);
            // 
            // menuTmsStop
            // 
            this.menuTmsStop.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.menuTmsStop.ForeColor = System.Drawing.Color.FromArgb(198, 40, 40);
            this.menuTmsStop.Name = "menuTmsStop";
            this.menuTmsStop.Size = new System.Drawing.Size(191, 22);
            this.menuTmsStop.Text = "Stop Sync Devices";
            this.menuTmsStop.Click += new EventHandler(this.menuTmsStop_Click);
            // 
            // menuTmsSetting
            // 
            this.menuTmsSetting.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.menuTmsSetting.Name = "menuTmsSetting";
            this.menuTmsSetting.Size = new System.Drawing.Size(191, 22);
            this.menuTmsSetting.Text = "⚙️ Setting";
            this.menuTmsSetting.Click += new EventHandler(this.menuTmsSetting_Click);
            // 
            // menuTmsSep1
            // 
            this.menuTmsSep1.Name = "menuTmsSep1";
            this.menuTmsSep1.Size = new System.Drawing.Size(188, 6);
            // 
            // menuTmsMerchantId
            // 
            this.menuTmsMerchantId.Enabled = false;
            this.menuTmsMerchantId.Font = new System.Drawing.Font("Segoe UI", 8.5F);
            this.menuTmsMerchantId.Name = "menuTmsMerchantId";
            this.menuTmsMerchantId.Size = new System.Drawing.Size(191, 22);
            this.menuTmsMerchantId.Text = "Merchant Id: --";
            // 
            // menuTmsPosName
            // 
            this.menuTmsPosName.Enabled = false;
            this.menuTmsPosName.Font = new System.Drawing.Font("Segoe UI", 8.5F);
            this.menuTmsPosName.Name = "menuTmsPosName";
            this.menuTmsPosName.Size = new System.Drawing.Size(191, 22);
            this.menuTmsPosName.Text = "POS Name: --";
            // 
            // menuTmsKey
            // 
            this.menuTmsKey.Enabled = false;
            this.menuTmsKey.Font = new System.Drawing.Font("Segoe UI", 8.5F);
            this.menuTmsKey.Name = "menuTmsKey";
            this.menuTmsKey.Size = new System.Drawing.Size(191, 22);
            this.menuTmsKey.Text = "Key: --";
            // 
            // menuTmsStatus
            // 
            this.menuTmsStatus.Enabled = false;
            this.menuTmsStatus.Font = new System.Drawing.Font("Segoe UI", 8.5F, System.Drawing.FontStyle.Bold);
            this.menuTmsStatus.Name = "menuTmsStatus";
            this.menuTmsStatus.Size = new System.Drawing.Size(191, 22);
            this.menuTmsStatus.Text = "● STATUS: OFFLINE";
            // 
            // menuPort
            // 
            this.menuPort.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuPortSetting,
            this.menuPortValue});
            this.menuPort.Name = "menuPort";
            this.menuPort.Size = new System.Drawing.Size(189, 22);
            this.menuPort.Text = "🔌 Port: --";
            // 
            // menuPortSetting
            // 
            this.menuPortSetting.Name = "menuPortSetting";
            this.menuPortSetting.Size = new System.Drawing.Size(143, 22);
            this.menuPortSetting.Text = "⚙️ Setting";
            this.menuPortSetting.Click += new EventHandler(this.menuPortSetting_Click);
            // 
            // menuPortValue
            // 
            this.menuPortValue.Enabled = false;
            this.menuPortValue.Name = "menuPortValue";
            this.menuPortValue.Size = new System.Drawing.Size(143, 22);
            this.menuPortValue.Text = "Port: --";
            // 
            // menuSerialNo
            // 
            this.menuSerialNo.Enabled = false;
            this.menuSerialNo.Name = "menuSerialNo";
            this.menuSerialNo.Size = new System.Drawing.Size(189, 22);
            this.menuSerialNo.Text = "💻 Unique Number: --";
            // 
            // menuVersion
            // 
            this.menuVersion.Enabled = false;
            this.menuVersion.Name = "menuVersion";
            this.menuVersion.Size = new System.Drawing.Size(189, 22);
            this.menuVersion.Text = "Version: --";
            // 
            // menuClientScreen
            // 
            this.menuClientScreen.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuClientToggle,
            this.menuClientRestart,
            this.menuClientStatus});
            this.menuClientScreen.Name = "menuClientScreen";
            this.menuClientScreen.Size = new System.Drawing.Size(189, 22);
            this.menuClientScreen.Text = "🖥️ Second Screen";
            // 
            // menuClientToggle
            // 
            this.menuClientToggle.Name = "menuClientToggle";
            this.menuClientToggle.Size = new System.Drawing.Size(185, 22);
            this.menuClientToggle.Text = "⏻ Toggle Screen";
            this.menuClientToggle.Click += new EventHandler(this.menuTrayToggleClient_Click);
            // 
            // menuClientRestart
            // 
            this.menuClientRestart.Name = "menuClientRestart";
            this.menuClientRestart.Size = new System.Drawing.Size(185, 22);
            this.menuClientRestart.Text = "↻ Reboot Process";
            this.menuClientRestart.Click += new EventHandler(this.menuClientRestart_Click);
            // 
            // menuClientStatus
            // 
            this.menuClientStatus.Enabled = false;
            this.menuClientStatus.Name = "menuClientStatus";
            this.menuClientStatus.Size = new System.Drawing.Size(185, 22);
            this.menuClientStatus.Text = "State: --";
            // 
            // menuSepTrayTop
            // 
            this.menuSepTrayTop.Name = "menuSepTrayTop";
            this.menuSepTrayTop.Size = new System.Drawing.Size(186, 6);
            // 
            // menuOpenAdmin
            // 
            this.menuOpenAdmin.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.menuOpenAdmin.Name = "menuOpenAdmin";
            this.menuOpenAdmin.Size = new System.Drawing.Size(189, 22);
            this.menuOpenAdmin.Text = "👨‍💻 EXPAND SETTINGS";
            this.menuOpenAdmin.Click += new EventHandler(this.menuOpenAdmin_Click);
            // 
            // menuToggleClient
            // 
            this.menuToggleClient.Name = "menuToggleClient";
            this.menuToggleClient.Size = new System.Drawing.Size(189, 22);
            this.menuToggleClient.Text = "⏻ Toggle Screen";
            this.menuToggleClient.Click += new EventHandler(this.menuTrayToggleClient_Click);
            // 
            // menuSeparator
            // 
            this.menuSeparator.Name = "menuSeparator";
            this.menuSeparator.Size = new System.Drawing.Size(186, 6);
            // 
            // menuFullExit
            // 
            this.menuFullExit.ForeColor = System.Drawing.Color.Red;
            this.menuFullExit.Name = "menuFullExit";
            this.menuFullExit.Size = new System.Drawing.Size(189, 22);
            this.menuFullExit.Text = "🛑 SHUTDOWN COMPLETED";
            this.menuFullExit.Click += new EventHandler(this.menuTrayFullExit_Click);
            // 
            // timerStatusUpdate
            // 
            this.timerStatusUpdate.Enabled = true;
            this.timerStatusUpdate.Interval = 2000;
            this.timerStatusUpdate.Tick += new EventHandler(this.timerStatusUpdate_Tick);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1004, 631);
            this.Controls.Add(this.tabControlMain);
            this.Controls.Add(this.panelTop);
            this.Controls.Add(this.statusStripAdmin);
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Cymevia Digital Signage Server - Admin Console v1.0.3";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new EventHandler(this.Form1_Load);
            panelTop.ResumeLayout(false);
            panelTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.picCompanyLogo).EndInit();
            tabControlMain.ResumeLayout(false);
            tabCentralTMS.ResumeLayout(false);
            panelCentralTms.ResumeLayout(false);
            grpTmsLog.ResumeLayout(false);
            grpTmsLog.PerformLayout();
            panelLogHeader.ResumeLayout(false);
            panelLogHeader.PerformLayout();
            grpTmsCredentials.ResumeLayout(false);
            grpTmsCredentials.PerformLayout();
            tabCatalog.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.dgvCatalog).EndInit();
            panelCatalogButtons.ResumeLayout(false);
            panelCatalogButtons.PerformLayout();
            tabScheduleCatalog.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.dgvScheduleCatalog).EndInit();
            panelScheduleButtons.ResumeLayout(false);
            panelScheduleButtons.PerformLayout();
            tabHtmlZip.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.dgvHtmlZip).EndInit();
            panelHtmlButtons.ResumeLayout(false);
            panelHtmlButtons.PerformLayout();
            tabSimulator.ResumeLayout(false);
            splitContainerApi.Panel1.ResumeLayout(false);
            splitContainerApi.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.splitContainerApi).EndInit();
            splitContainerApi.ResumeLayout(false);
            panelPresetsHeader.ResumeLayout(false);
            panelPresetsHeader.PerformLayout();
            splitContainerEditorResponse.Panel1.ResumeLayout(false);
            splitContainerEditorResponse.Panel1.PerformLayout();
            splitContainerEditorResponse.Panel2.ResumeLayout(false);
            splitContainerEditorResponse.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.splitContainerEditorResponse).EndInit();
            splitContainerEditorResponse.ResumeLayout(false);
            panelRequestTools.ResumeLayout(false);
            panelRequestTools.PerformLayout();
            panelResponseTools.ResumeLayout(false);
            panelResponseTools.PerformLayout();
            panelApiTop.ResumeLayout(false);
            panelApiTop.PerformLayout();
            tabClientActivity.ResumeLayout(false);
            grpActivityHistory.ResumeLayout(false);
            grpActivityHistory.PerformLayout();
            panelActivityHeader.ResumeLayout(false);
            panelActivityHeader.PerformLayout();
            grpCurrentActivity.ResumeLayout(false);
            grpCurrentActivity.PerformLayout();
            tabStatistics.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.dgvStatistics).EndInit();
            panelStatsBottom.ResumeLayout(false);
            panelStatsBottom.PerformLayout();
            panelStatsTop.ResumeLayout(false);
            panelStatsTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.numRetentionDays).EndInit();
            tabSettings.ResumeLayout(false);
            panelSettings.ResumeLayout(false);
            panelSettings.PerformLayout();
            grpLogColors.ResumeLayout(false);
            grpLogColors.PerformLayout();
            pnlLogPreview.ResumeLayout(false);
            pnlLogPreview.PerformLayout();
            pnlSplitSettings.ResumeLayout(false);
            pnlSplitSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.numSplitHtmlPercent).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.numSplitAdsPercent).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.numImageDuration).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.numHtmlSleep).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.numHealthInterval).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.numPort).EndInit();
            pnlSettingsTopBar.ResumeLayout(false);
            pnlSettingsTopBar.PerformLayout();
            statusStripAdmin.ResumeLayout(false);
            statusStripAdmin.PerformLayout();
            contextMenuTray.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
#endregion

        private System.Windows.Forms.Button btnAddHtml;
        private System.Windows.Forms.Button btnAddMedia;
        private System.Windows.Forms.Button btnAddMultipleMedia;
        private System.Windows.Forms.Button btnAddMultipleScheduleMedia;
        private System.Windows.Forms.Button btnAddScheduleMedia;
        private System.Windows.Forms.Button btnCalculateSquareAds;
        private System.Windows.Forms.Button btnClearActivityLog;
        private System.Windows.Forms.Button btnClearResponse;
        private System.Windows.Forms.Button btnClearSearchCatalog;
        private System.Windows.Forms.Button btnClearSearchClientActivity;
        private System.Windows.Forms.Button btnClearSearchHtml;
        private System.Windows.Forms.Button btnClearSearchSchedule;
        private System.Windows.Forms.Button btnClearSearchTmsLog;
        private System.Windows.Forms.Button btnClearStatsSearch;
        private System.Windows.Forms.Button btnClearTmsLog;
        private System.Windows.Forms.Button btnConnectTms;
        private System.Windows.Forms.Button btnDeleteCatalog;
        private System.Windows.Forms.Button btnDeleteHtml;
        private System.Windows.Forms.Button btnDeleteOldStats;
        private System.Windows.Forms.Button btnDeleteScheduleCatalog;
        private System.Windows.Forms.Button btnDisconnectTms;
        private System.Windows.Forms.Button btnFetchCred;
        private System.Windows.Forms.Button btnFormatJson;
        private System.Windows.Forms.Button btnFullExit;
        private System.Windows.Forms.Button btnMoveDownCatalog;
        private System.Windows.Forms.Button btnMoveUpCatalog;
        private System.Windows.Forms.Button btnPickLogBackColor;
        private System.Windows.Forms.Button btnPickLogNormalForeColor;
        private System.Windows.Forms.Button btnPickLogSearchForeColor;
        private System.Windows.Forms.Button btnRefreshActivity;
        private System.Windows.Forms.Button btnRefreshCatalog;
        private System.Windows.Forms.Button btnRefreshHtml;
        private System.Windows.Forms.Button btnRefreshScheduleCatalog;
        private System.Windows.Forms.Button btnResetLogColors;
        private System.Windows.Forms.Button btnResetPreset;
        private System.Windows.Forms.Button btnSaveSettings;
        private System.Windows.Forms.Button btnSendApiRequest;
        private System.Windows.Forms.Button btnStatsFilter;
        private System.Windows.Forms.Button btnStatsRefresh;
        private System.Windows.Forms.Button btnStatsReset;
        private System.Windows.Forms.Button btnToggleClient;
        private System.Windows.Forms.CheckBox chkAutoConnect;
        private System.Windows.Forms.CheckBox chkAutoStart;
        private System.Windows.Forms.CheckBox chkDeleteManualOnPacket;
        private System.Windows.Forms.CheckBox chkFitMediaToWindow;
        private System.Windows.Forms.CheckBox chkPauseClientRefresh;
        private System.Windows.Forms.CheckBox chkPauseTmsRefresh;
        private System.Windows.Forms.CheckBox chkSplitClientDisplay;
        private System.Windows.Forms.CheckBox chkValidateMediaOnPacket;
        private System.Windows.Forms.CheckedListBox clbTimedScreens;
        private System.Windows.Forms.ComboBox cmbDisplay;
        private System.Windows.Forms.ComboBox cmbSplitOrientation;
        private System.Windows.Forms.ComboBox cmbSplitPosition;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ContextMenuStrip contextMenuTray;
        private System.Windows.Forms.DataGridView dgvCatalog;
        private System.Windows.Forms.DataGridView dgvHtmlZip;
        private System.Windows.Forms.DataGridView dgvScheduleCatalog;
        private System.Windows.Forms.DataGridView dgvStatistics;
        private System.Windows.Forms.DateTimePicker dtpStatsFrom;
        private System.Windows.Forms.DateTimePicker dtpStatsTo;
        private System.Windows.Forms.GroupBox grpActivityHistory;
        private System.Windows.Forms.GroupBox grpCurrentActivity;
        private System.Windows.Forms.GroupBox grpLogColors;
        private System.Windows.Forms.GroupBox grpTmsCredentials;
        private System.Windows.Forms.GroupBox grpTmsLog;
        private System.Windows.Forms.Label lblActivitySummary;
        private System.Windows.Forms.Label lblApiEndpointInfo;
        private System.Windows.Forms.Label lblApiResponseStatus;
        private System.Windows.Forms.Label lblApiTitle;
        private System.Windows.Forms.Label lblDisplay;
        private System.Windows.Forms.Label lblHealthInterval;
        private System.Windows.Forms.Label lblHtmlSleep;
        private System.Windows.Forms.Label lblImageDuration;
        private System.Windows.Forms.Label lblKey;
        private System.Windows.Forms.Label lblLiveClientStatus;
        private System.Windows.Forms.Label lblLiveDetails;
        private System.Windows.Forms.Label lblLiveMode;
        private System.Windows.Forms.Label lblLiveUpdated;
        private System.Windows.Forms.Label lblLogBackColor;
        private System.Windows.Forms.Label lblLogNormalForeColor;
        private System.Windows.Forms.Label lblLogPreviewTitle;
        private System.Windows.Forms.Label lblLogSearchForeColor;
        private System.Windows.Forms.Label lblMerchantId;
        private System.Windows.Forms.Label lblPort;
        private System.Windows.Forms.Label lblPosName;
        private System.Windows.Forms.Label lblPresetsHeader;
        private System.Windows.Forms.Label lblPreviewNormal;
        private System.Windows.Forms.Label lblPreviewSearch;
        private System.Windows.Forms.Label lblRequestJson;
        private System.Windows.Forms.Label lblRetentionDays;
        private System.Windows.Forms.Label lblSearchCatalog;
        private System.Windows.Forms.Label lblSearchClientActivity;
        private System.Windows.Forms.Label lblSearchHtml;
        private System.Windows.Forms.Label lblSearchSchedule;
        private System.Windows.Forms.Label lblSearchTmsLog;
        private System.Windows.Forms.Label lblServerUrl;
        private System.Windows.Forms.Label lblSettingsTitle;
        private System.Windows.Forms.Label lblSplitAdsPercent;
        private System.Windows.Forms.Label lblSplitHtmlPercent;
        private System.Windows.Forms.Label lblSplitOrientation;
        private System.Windows.Forms.Label lblSplitPosition;
        private System.Windows.Forms.Label lblStatsDateFrom;
        private System.Windows.Forms.Label lblStatsDateTo;
        private System.Windows.Forms.Label lblStatsSearch;
        private System.Windows.Forms.Label lblStatsSummary;
        private System.Windows.Forms.Label lblTimedScreens;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblTmsStatus;
        private System.Windows.Forms.Label lblUniqueNumber;
        private System.Windows.Forms.ListBox lstApiPresets;
        private System.Windows.Forms.ToolStripMenuItem menuClientRestart;
        private System.Windows.Forms.ToolStripMenuItem menuClientScreen;
        private System.Windows.Forms.ToolStripMenuItem menuClientStatus;
        private System.Windows.Forms.ToolStripMenuItem menuClientToggle;
        private System.Windows.Forms.ToolStripMenuItem menuFullExit;
        private System.Windows.Forms.ToolStripMenuItem menuOpenAdmin;
        private System.Windows.Forms.ToolStripMenuItem menuPort;
        private System.Windows.Forms.ToolStripMenuItem menuPortSetting;
        private System.Windows.Forms.ToolStripMenuItem menuPortValue;
        private System.Windows.Forms.ToolStripSeparator menuSepTrayTop;
        private System.Windows.Forms.ToolStripSeparator menuSeparator;
        private System.Windows.Forms.ToolStripMenuItem menuSerialNo;
        private System.Windows.Forms.ToolStripMenuItem menuTms;
        private System.Windows.Forms.ToolStripMenuItem menuTmsKey;
        private System.Windows.Forms.ToolStripMenuItem menuTmsMerchantId;
        private System.Windows.Forms.ToolStripMenuItem menuTmsPosName;
        private System.Windows.Forms.ToolStripSeparator menuTmsSep1;
        private System.Windows.Forms.ToolStripMenuItem menuTmsSetting;
        private System.Windows.Forms.ToolStripMenuItem menuTmsStart;
        private System.Windows.Forms.ToolStripMenuItem menuTmsStatus;
        private System.Windows.Forms.ToolStripMenuItem menuTmsStop;
        private System.Windows.Forms.ToolStripMenuItem menuToggleClient;
        private System.Windows.Forms.ToolStripMenuItem menuVersion;
        private System.Windows.Forms.NotifyIcon notifyIconAdmin;
        private System.Windows.Forms.NumericUpDown numHealthInterval;
        private System.Windows.Forms.NumericUpDown numHtmlSleep;
        private System.Windows.Forms.NumericUpDown numImageDuration;
        private System.Windows.Forms.NumericUpDown numPort;
        private System.Windows.Forms.NumericUpDown numRetentionDays;
        private System.Windows.Forms.NumericUpDown numSplitAdsPercent;
        private System.Windows.Forms.NumericUpDown numSplitHtmlPercent;
        private System.Windows.Forms.Panel panelActivityHeader;
        private System.Windows.Forms.Panel panelApiTop;
        private System.Windows.Forms.Panel panelCatalogButtons;
        private System.Windows.Forms.Panel panelCentralTms;
        private System.Windows.Forms.Panel panelHtmlButtons;
        private System.Windows.Forms.Panel panelLogHeader;
        private System.Windows.Forms.Panel panelPresetsHeader;
        private System.Windows.Forms.Panel panelRequestTools;
        private System.Windows.Forms.Panel panelResponseTools;
        private System.Windows.Forms.Panel panelScheduleButtons;
        private System.Windows.Forms.Panel panelSettings;
        private System.Windows.Forms.Panel panelStatsBottom;
        private System.Windows.Forms.Panel panelStatsTop;
        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.PictureBox picCompanyLogo;
        private System.Windows.Forms.Panel pnlLogBackColorPreview;
        private System.Windows.Forms.Panel pnlLogNormalForeColorPreview;
        private System.Windows.Forms.Panel pnlLogPreview;
        private System.Windows.Forms.Panel pnlLogSearchForeColorPreview;
        private System.Windows.Forms.Panel pnlSettingsTopBar;
        private System.Windows.Forms.Panel pnlSplitSettings;
        private System.Windows.Forms.LinkLabel registerlinklbl;
        private System.Windows.Forms.SplitContainer splitContainerApi;
        private System.Windows.Forms.SplitContainer splitContainerEditorResponse;
        private System.Windows.Forms.ToolStripStatusLabel statusClient;
        private System.Windows.Forms.ToolStripStatusLabel statusDb;
        private System.Windows.Forms.ToolStripStatusLabel statusDemoTimer;
        private System.Windows.Forms.ToolStripStatusLabel statusPort;
        private System.Windows.Forms.ToolStripStatusLabel statusRegisterLink;
        private System.Windows.Forms.ToolStripStatusLabel statusSerial;
        private System.Windows.Forms.StatusStrip statusStripAdmin;
        private System.Windows.Forms.ToolStripStatusLabel statusVersion;
        private System.Windows.Forms.TabPage tabCatalog;
        private System.Windows.Forms.TabPage tabCentralTMS;
        private System.Windows.Forms.TabPage tabClientActivity;
        private System.Windows.Forms.TabControl tabControlMain;
        private System.Windows.Forms.TabPage tabHtmlZip;
        private System.Windows.Forms.TabPage tabScheduleCatalog;
        private System.Windows.Forms.TabPage tabSettings;
        private System.Windows.Forms.TabPage tabSimulator;
        private System.Windows.Forms.TabPage tabStatistics;
        private System.Windows.Forms.Timer timerHealth;
        private System.Windows.Forms.Timer timerStatusUpdate;
        private System.Windows.Forms.TextBox txtApiJsonRequest;
        private System.Windows.Forms.TextBox txtApiResponse;
        private System.Windows.Forms.TextBox txtCentralTmsLog;
        private System.Windows.Forms.TextBox txtClientActivityLog;
        private System.Windows.Forms.TextBox txtKey;
        private System.Windows.Forms.TextBox txtMerchantId;
        private System.Windows.Forms.TextBox txtPosName;
        private System.Windows.Forms.TextBox txtSearchCatalog;
        private System.Windows.Forms.TextBox txtSearchClientActivity;
        private System.Windows.Forms.TextBox txtSearchHtml;
        private System.Windows.Forms.TextBox txtSearchSchedule;
        private System.Windows.Forms.TextBox txtSearchTmsLog;
        private System.Windows.Forms.TextBox txtServerUrl;
        private System.Windows.Forms.TextBox txtStatsSearch;
        private System.Windows.Forms.TextBox txtUniqueNumber;
    }
}
