/*
 * Shows the unlicensed-software prompt and manages an ActiveLock ActiveX control that is created
 * at run time instead of by the designer. The constructor builds the labels and buttons, then
 * calls InitActiveLock. InitActiveLock makes one regsvr32 attempt per process, creates the
 * control, forces its window handle and sets its locking properties. The public getters call
 * EnsureInitialized and return fixed fallbacks whenever the control cannot be reached. The load
 * handler fills the usage labels from the control, and the register button hands off to the shared
 * Dialog1 instance before this form closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace DualQrScreen
{
	public partial class Dialog : Form
	{
        /// <summary>
        /// Last value read from the control's Counter. It stays 0 if that read never succeeds, and
        /// every label branch in Dialog_Load still prints it.
        /// </summary>
        private int counter;

		// 确保 regsvr32 注册控件在本进程中只尝试一次，避免反复 spawn regsvr32.exe
		private static bool _ocxRegisterAttempted = false;

		internal Label lblusedtimes;

		internal Label Label3;

		internal Label Label2;

		internal Label Label1;

		internal Label lbluseddays;

		internal Button cmdcancel;

		internal Button cmdregister;

		private IContainer components;

		/// <summary>
		/// Designer controls are built first, so the ActiveX control added by InitActiveLock joins
		/// an already populated Controls collection.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Dialog()
		{
			this.InitializeComponent();
			this.InitActiveLock();
		}

		/// <summary>
		/// 如果 regsvr32 能用 /n /i 原地注册，就用它。
		/// 仅尝试一次，全局标志位避免反复 spawn。
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void TryAutoRegisterOcx()
		{
			// The flag is set before any work, so a missing file, a failed launch or an exception
			// still counts as the one attempt.
			if (_ocxRegisterAttempted) return;
			_ocxRegisterAttempted = true;

			try
			{
				// Searched in this order, and the first existing path is used. If none exists,
				// nothing is launched.
				string[] candidates = new string[]
				{
					Path.Combine(Application.StartupPath, "Axactivelock1884.ocx"),
					Path.Combine(Application.StartupPath, "bin", "Axactivelock1884.ocx"),
					Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "Axactivelock1884.ocx")),
					Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ".", "Axactivelock1884.ocx"))
				};

				string ocxPath = null;
				foreach (string p in candidates)
				{
					if (File.Exists(p)) { ocxPath = p; break; }
				}
				if (ocxPath == null) return;

				// On a 64-bit OS the SysWOW64 regsvr32 (the 32-bit registrar) is chosen; otherwise
				// the System32 copy is used.
				string regsvr32 = Environment.Is64BitOperatingSystem
					? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), "SysWOW64", "regsvr32.exe")
					: Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "regsvr32.exe");
				if (!File.Exists(regsvr32)) return;

				// With /n, regsvr32 skips DllRegisterServer, and /i makes it call the OCX's
				// DllInstall instead.
				ProcessStartInfo rp = new ProcessStartInfo(regsvr32, "/n /i \"" + ocxPath + "\"");
				rp.UseShellExecute = false;
				rp.CreateNoWindow = true;
				using (Process p = Process.Start(rp))
				{
					// Process.Start may return null, hence the null check. The wait is capped at
					// 3000 ms, and disposing the Process object does not stop a registrar that is
					// still running.
					p?.WaitForExit(3000);
				}
			}
			catch { /* 注册失败不阻塞程序 */ }
		}

        /// <summary>
        /// 确保 ActiveLock 控件已初始化（设计时跳过）。
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EnsureInitialized()
        {
            // Returns silently in the Forms designer, in design-time licensing mode or inside a
            // devenv process, so no ActiveX work happens there.
            if (DesignMode || LicenseManager.UsageMode == LicenseUsageMode.Designtime ||
                Process.GetCurrentProcess().ProcessName.IndexOf("devenv", StringComparison.OrdinalIgnoreCase) >= 0)
                return;

            try
            {
                // The form's handle is forced before InitActiveLock, so the control's own handle
                // is created under an existing parent.
                if (!IsHandleCreated) { var _ = Handle; }
                if (AxActiveLock1 == null || !AxActiveLock1.IsHandleCreated)
                {
                    InitActiveLock();
                }
            }
            catch (Exception)
            {
                // 设计时或 OCX 未注册时 InitActiveLock 可能抛异常，静默忽略
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
		public void InitActiveLock()
		{
            if (this.DesignMode || LicenseManager.UsageMode == LicenseUsageMode.Designtime ||
                Process.GetCurrentProcess().ProcessName.IndexOf("devenv", StringComparison.OrdinalIgnoreCase) >= 0)
                return;

            // An existing control with a created handle means setup already finished, so repeat
            // calls cost only these checks.
            if (AxActiveLock1 != null && AxActiveLock1.IsHandleCreated)
                return;

			try
			{
                // 先尝试 regsvr32 自动注册（仅一次）
                TryAutoRegisterOcx();

                // The control is created at most once. If an earlier call created it and then
                // failed, this call skips to forcing handles and setting properties.
                if (AxActiveLock1 == null)
				{
                    this.AxActiveLock1 = new Axactivelock1884.AxActiveLock();
                    ((ISupportInitialize)(this.AxActiveLock1)).BeginInit();
                    base.SuspendLayout();
                    // AxActiveLock1
                    this.AxActiveLock1.Enabled = true;
                    this.AxActiveLock1.Location = new Point(399, 286);
                    this.AxActiveLock1.Name = "AxActiveLock1";
                    this.AxActiveLock1.Size = new Size(32, 31);
                    this.AxActiveLock1.TabIndex = 87;
                    try
                    {
                        // Restores saved OcxState from the form's resources when it is present. If
                        // the resource is missing or unreadable, the control keeps its defaults.
                        AxHost.State axState = new ComponentResourceManager(typeof(Dialog)).GetObject("AxActiveLock1.OcxState") as AxHost.State;
                        if (axState != null)
                        {
                            AxActiveLock1.OcxState = axState;
                        }
                    }
                    catch { }
                    // Subscribed only in the creation branch, so repeated InitActiveLock calls
                    // never attach the handler twice.
                    AxActiveLock1.Registration += AxActiveLock1_Registration;
                    this.Controls.Add(this.AxActiveLock1);
                    ((ISupportInitialize)(this.AxActiveLock1)).EndInit();
                    base.ResumeLayout(false);
                }

                // 确保父窗体句柄已创建（避免在窗体未完全创建时初始化 ActiveX）
                if (!this.IsHandleCreated)
                {
                    var _ = this.Handle;
                }
                // The control's handle is forced here because its ActiveX properties are written
                // right after this.
                if (!AxActiveLock1.IsHandleCreated)
                {
                    var _ = AxActiveLock1.Handle; // 触发控件的底层窗口创建
                }

                // 设置 ActiveX 属性
                try
                {
                    // Kept in its own try so that a failed property write leaves the created
                    // control in place for the getters. The lock is bound to the Windows serial
                    // and a random number, but not to the drive, computer name or MAC.
                    AxActiveLock1.HashAlgorithm = activelock1884.THastType.htMD5AA1;
                    AxActiveLock1.SoftwareName = "DualQrScreen_T769";
                    AxActiveLock1.SoftwarePassword = "<SOFTWARE_PASSWORD>";
                    AxActiveLock1.LockToWindowsSerial = true;
                    AxActiveLock1.LockToRandomNumber = true;
                    AxActiveLock1.LockToHardDrive = false;
                    AxActiveLock1.LockToComputerName = false;
                    AxActiveLock1.LockToMACAddress = false;
                    AxActiveLock1.LiberationKeyLength = 8;
                    AxActiveLock1.SoftwareCodeLength = 8;
                    AxActiveLock1.RegCounterKey = "Software\\Classes\\CLSID§0769182569";
                    AxActiveLock1.RegLastRunDateKey = "Software\\Classes\\CLSID\\{0769182569FFCECC}";
                    AxActiveLock1.RegRandomKey = "Software\\Classes\\CLSID\\{0769182569ABCDEF}";
                    AxActiveLock1.RegLiberationKey = "Software\\Classes\\CLSID\\{0769182569CDCDCD}";
                    AxActiveLock1.RegInitialRunDateKey = "Software\\Microsoft\\CLSIDStatus\\Status0769182569";
                    AxActiveLock1.EncKey = "<ENC_KEY>";
                    AxActiveLock1.UseDataLock = false;
                    AxActiveLock1.RegistryHive = "cHCU";
                    AxActiveLock1.RegistryName = "Software\\Classes\\CLSID\\{0769182569FFCECC}";
                    AxActiveLock1.RegistryKey = "cKYLastRun";
                    AxActiveLock1.RegistryPath = "Software\\Classes\\CLSID\\{0769182569FFCECC}";
                }
                catch (System.Exception)
                {
                    // OCX 属性设置失败不影响程序继续运行
                }
            }
            catch (System.Exception)
            {
                // OCX 注册/创建失败不影响程序继续运行，但功能受限
            }
		}

        /// <summary>
        /// Returns the control's SoftwareCode with whitespace trimmed. An empty code, an
        /// unreachable control or any exception all yield "未知".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetSoftwareCode()
        {
            try
            {
                // 先确保 ActiveLock 已初始化
                EnsureInitialized();
                if (AxActiveLock1 != null && AxActiveLock1.IsHandleCreated)
                {
                    string code = AxActiveLock1.SoftwareCode;
                    if (!string.IsNullOrEmpty(code))
                    {
                        return code.Trim();
                    }
                }
            }
            catch (System.Exception)
            {
                // ActiveX 调用失败不影响程序继续运行
            }
            return "未知";
        }

        /// <summary>
        /// The fallback is the same literal assigned in InitActiveLock, so callers get that value
        /// whether or not the control is reachable.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetSoftwarePassword()
        {
            try
            {
                EnsureInitialized();
                if (AxActiveLock1 != null && AxActiveLock1.IsHandleCreated)
                {
                    return AxActiveLock1.SoftwarePassword ?? "<SOFTWARE_PASSWORD>";
                }
            }
            catch {}
            return "<SOFTWARE_PASSWORD>";
        }

        /// <summary>
        /// Like GetSoftwarePassword, this falls back to the name literal also assigned in
        /// InitActiveLock.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetSoftwareName()
        {
            try
            {
                EnsureInitialized();
                if (AxActiveLock1 != null && AxActiveLock1.IsHandleCreated)
                {
                    return AxActiveLock1.SoftwareName ?? "DualQrScreen_T769";
                }
            }
            catch {}
            return "DualQrScreen_T769";
        }

        /// <summary>
        /// Any failure, or a control without a handle, counts as unregistered.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsUserRegistered()
        {
            try
            {
                EnsureInitialized();
                if (AxActiveLock1 != null && AxActiveLock1.IsHandleCreated)
                {
                    return AxActiveLock1.RegisteredUser;
                }
            }
            catch {}
            return false;
        }

        /// <summary>
        /// Calls InitActiveLock directly rather than EnsureInitialized, and only when no control
        /// exists yet.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Dialog_Load(object sender, EventArgs e)
        {
            // 确保 ActiveLock 已初始化
            if (AxActiveLock1 == null)
            {
                InitActiveLock();
            }

            if (AxActiveLock1 != null)
            {
                try
                {
                    // The counter is stored before UsedDays is read. For example, if Counter
                    // returns 5 and UsedDays throws, the catch shows "已运行次数: 5 次" and the days
                    // label shows "未知".
                    this.counter = AxActiveLock1.Counter;
                    this.lblusedtimes.Text = "已运行次数: " + this.counter + " 次";
                    this.lbluseddays.Text = "已运行天数: " + AxActiveLock1.UsedDays + "天";
                }
                catch (Exception)
                {
                    this.lblusedtimes.Text = "已运行次数: " + this.counter + " 次";
                    this.lbluseddays.Text = "已运行天数: 未知";
                }
            }
            else
            {
                this.lblusedtimes.Text = "已运行次数: " + this.counter + " 次";
                this.lbluseddays.Text = "已运行天数: 未知";
            }
        }

        /// <summary>
        /// On success, Application.Exit closes every open form after the message. On failure, only
        /// the error message appears and this dialog stays open.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AxActiveLock1_Registration(object sender, Axactivelock1884.__ActiveLock_RegistrationEvent e)
        {
            if (e.wasSuccessful)
            {
                MessageBox.Show("激活信息已提交。\r\n\r\n请等待授权服务器处理您的激活请求，处理完成后请联系技术支持授权软件！\r\n示例科技有限公司", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                Application.Exit();
                return;
            }
            MessageBox.Show("激活信息提交失败。\r\n\r\n请检查您的机器是否能上网，或者使用备用选项。\r\n备用选项：通过QQ、电子邮箱或者微信获取授权。\r\n示例科技有限公司", "错误", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void cmdcancel_Click(object sender, EventArgs e)
		{
			base.Close();
		}

        /// <summary>
        /// The owner is this form's Owner, then the open form named "MainForm", then the active
        /// form. If all three are null, Dialog1 is centred on the screen instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void cmdregister_Click(object sender, EventArgs e)
        {
            // 取有效的 owner 窗口（避免传 null 导致 Dialog1 仍是顶层窗口浮在外层）
            IWin32Window owner = this.Owner ?? Application.OpenForms["MainForm"] ?? Form.ActiveForm;

            // 先隐藏自己
            this.Hide();

            // 创建/复用 Dialog1
            if (Global.Dia1 == null || Global.Dia1.IsDisposed)
            {
                // Dialog1 is stored in Global.Dia1 and reused across clicks until it is disposed.
                // ShowDialog blocks until Dialog1 closes, after which this form closes.
                Global.Dia1 = new Dialog1();
            }
            Global.Dia1.StartPosition = owner != null ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen;
            if (owner != null)
                Global.Dia1.ShowDialog(owner);
            else
                Global.Dia1.ShowDialog();

            // Dialog1 关闭后关闭自己
            this.Close();
        }

        /// <summary>
        /// Wired to FormClosing in InitializeComponent. It has an empty body, so closing is never
        /// cancelled here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Dialog_FormClosing(object sender, FormClosingEventArgs e)
		{
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Label3_Click(object sender, EventArgs e)
		{
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void lbluseddays_Click(object sender, EventArgs e)
		{
		}

        /// <summary>
        /// Disposes the components container when present. Base disposal then releases the child
        /// controls, including the ActiveX control added to Controls.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

        /// <summary>
        /// Builds only the static labels and buttons and wires the Load and FormClosing handlers.
        /// The ActiveLock control is created by InitActiveLock.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerStepThrough]
		private void InitializeComponent()
		{
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Dialog));
            this.lblusedtimes = new Label();
            this.Label3 = new Label();
            this.Label2 = new Label();
            this.Label1 = new Label();
            this.lbluseddays = new Label();
            this.cmdcancel = new Button();
            this.cmdregister = new Button();
            base.SuspendLayout();
            // 
            // lblusedtimes
            // 
            this.lblusedtimes.Font = new Font("宋体", 11.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblusedtimes.ForeColor = Color.FromArgb(192, 0, 0);
            this.lblusedtimes.Location = new Point(105, 97);
            this.lblusedtimes.Name = "lblusedtimes";
            this.lblusedtimes.Size = new Size(232, 23);
            this.lblusedtimes.TabIndex = 86;
            this.lblusedtimes.Text = "已运行次数:0 次";
            this.lblusedtimes.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // Label3
            // 
            this.Label3.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.Label3.Location = new Point(18, 134);
            this.Label3.Name = "Label3";
            this.Label3.Size = new Size(421, 62);
            this.Label3.TabIndex = 80;
            this.Label3.Text = "您的计算机上没有软件授权，请向供应商要求获得软件授权，如果已获得授权，请点\"已获得授权\"。\r\n\r\n示例机器视觉有限公司 \r\n\r\n400-000-0000 \r\n\r\n";
            this.Label3.Click += new EventHandler(this.Label3_Click);
            // 
            // Label2
            // 
            this.Label2.AutoSize = true;
            this.Label2.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.Label2.Location = new Point(18, 41);
            this.Label2.Name = "Label2";
            this.Label2.Size = new Size(267, 15);
            this.Label2.TabIndex = 79;
            this.Label2.Text = "本软件没有得到授权。如果您继续使用，将会有运行限制。";
            // 
            // Label1
            // 
            this.Label1.Font = new Font("宋体", 15.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.Label1.ForeColor = Color.Blue;
            this.Label1.Location = new Point(121, 9);
            this.Label1.Name = "Label1";
            this.Label1.Size = new Size(198, 32);
            this.Label1.TabIndex = 78;
            this.Label1.Text = "尚未授权";
            this.Label1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lbluseddays
            // 
            this.lbluseddays.Font = new Font("宋体", 11.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lbluseddays.ForeColor = Color.FromArgb(192, 0, 0);
            this.lbluseddays.Location = new Point(105, 65);
            this.lbluseddays.Name = "lbluseddays";
            this.lbluseddays.Size = new Size(232, 23);
            this.lbluseddays.TabIndex = 77;
            this.lbluseddays.Text = "已运行天数: 0 天";
            this.lbluseddays.TextAlign = ContentAlignment.MiddleCenter;
            this.lbluseddays.Click += new EventHandler(this.lbluseddays_Click);
            // 
            // cmdcancel
            // 
            this.cmdcancel.Font = new Font("宋体", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.cmdcancel.Location = new Point(254, 199);
            this.cmdcancel.Name = "cmdcancel";
            this.cmdcancel.Size = new Size(75, 23);
            this.cmdcancel.TabIndex = 2;
            this.cmdcancel.Text = "退出软件";
            this.cmdcancel.Click += new EventHandler(this.cmdcancel_Click);
            // 
            // cmdregister
            // 
            this.cmdregister.Font = new Font("宋体", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.cmdregister.Location = new Point(126, 199);
            this.cmdregister.Name = "cmdregister";
            this.cmdregister.Size = new Size(75, 23);
            this.cmdregister.TabIndex = 1;
            this.cmdregister.Text = "获取授权";
            this.cmdregister.Click += new EventHandler(this.cmdregister_Click);
            // 
            // Dialog
            // 
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Control;
            this.ClientSize = new Size(437, 241);
            this.Controls.Add(this.lblusedtimes);
            this.Controls.Add(this.Label3);
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.lbluseddays);
            this.Controls.Add(this.cmdcancel);
            this.Controls.Add(this.cmdregister);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Name = "Dialog";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "超时提示";
            this.FormClosing += new FormClosingEventHandler(this.Dialog_FormClosing);
            this.Load += new EventHandler(this.Dialog_Load);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
	}
}
