/*
 * Gates the application behind a registration check and a ten-minute demo.
 * CheckStartupRegistration stores the form, status label and link in static fields that the later
 * methods reuse, so it must run first. An unregistered user past the usage limits gets the
 * Global.Dia dialog and the app exits unless registration succeeds there; otherwise a one-second
 * WinForms timer counts the demo down and closes the app at zero. Registration queries go through
 * IsRegistered, which recreates the dialog when needed.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace DualQrScreen;

public static class RegistrationManager
{
    private static System.Windows.Forms.Timer? _demoTimer;

    /// <summary>
    /// Seconds left in the demo; reset to 600 (10:00) by each StartDemoCountdown and lowered by one
    /// on every tick.
    /// </summary>
    private static int _remainingSeconds = 600;

    private static Form1? _mainForm;

    private static ToolStripStatusLabel? _statusDemoLabel;

    private static LinkLabel? _registerLink;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool IsRegistered()
    {
        // Any exception, from initialization or from the registration query, yields false, so an
        // unreadable state counts as unregistered.
        try
        {
            EnsureDialogInitialized();
            if (Global.Dia != null)
            {
                return Global.Dia.IsUserRegistered();
            }
        }
        catch (Exception)
        {
        }
        return false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void EnsureDialogInitialized()
    {
        try
        {
            // A new dialog is made only when none exists or the old one is disposed;
            // EnsureInitialized runs on every call either way.
            if (Global.Dia == null || Global.Dia.IsDisposed)
            {
                Global.Dia = new Dialog();
            }

            Global.Dia.EnsureInitialized();
        }
        catch (Exception)
        {
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool CheckStartupRegistration(Form1 mainForm, ToolStripStatusLabel demoLabel = null, LinkLabel registerLink = null)
    {
        // Stored before any check so that the tick handler and UpdateRegistrationLinkText can
        // reach these controls later; a null label or link only skips its updates.
        _mainForm = mainForm;
        _statusDemoLabel = demoLabel;
        _registerLink = registerLink;
        try
        {
            EnsureDialogInitialized();
            if (IsRegistered())
            {
                UpdateRegistrationLinkText();
                if (_statusDemoLabel != null)
                {
                    _statusDemoLabel.Visible = false;
                }
                return true;
            }
            if (Global.Dia != null && Global.Dia.AxActiveLock1 != null)
            {
                try
                {
                    DateTime lastRunDate = Global.Dia.AxActiveLock1.LastRunDate;
                    // A last-run date later than the current clock ends the app with a warning
                    // instead of starting the demo.
                    if (lastRunDate > DateTime.Now)
                    {
                        MessageBox.Show("Data do sistema alterada. A aplicação será fechada.", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        _mainForm?.PerformFullCleanExit();
                        return false;
                    }
                    int counter = Global.Dia.AxActiveLock1.Counter;
                    int usedDays = Global.Dia.AxActiveLock1.UsedDays;
                    // Counter above 50 or UsedDays above 15 removes the demo: the dialog is shown
                    // modally and the app exits unless registration succeeded there. For example,
                    // Counter 51 with UsedDays 3 takes this path.
                    if (counter > 50 || usedDays > 15)
                    {
                        EnsureDialogInitialized();
                        Global.Dia.StartPosition = FormStartPosition.CenterParent;
                        if (_mainForm != null)
                        {
                            Global.Dia.ShowDialog(_mainForm);
                        }
                        else
                        {
                            Global.Dia.ShowDialog();
                        }
                        if (IsRegistered())
                        {
                            UpdateRegistrationLinkText();
                            return true;
                        }
                        _mainForm?.PerformFullCleanExit();
                        return false;
                    }
                }
                catch (Exception)
                {
                }
            }
            // Reached when both values are within limits, or when reading the lock values threw;
            // the app then runs in demo mode.
            UpdateRegistrationLinkText();
            StartDemoCountdown();
            return true;
        }
        catch (Exception)
        {
            // An exception elsewhere also lets the app start, returning true without starting the
            // countdown.
            return true;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void StartDemoCountdown()
    {
        try
        {
            if (IsRegistered())
            {
                if (_statusDemoLabel != null)
                {
                    _statusDemoLabel.Visible = false;
                }
                return;
            }
            // The timer is created and its handler attached only once, so repeated calls restart
            // it without adding a second Tick subscription.
            if (_demoTimer == null)
            {
                _demoTimer = new System.Windows.Forms.Timer();
                _demoTimer.Interval = 1000;
                _demoTimer.Tick += DemoTimer_Tick;
            }
            _remainingSeconds = 600;
            UpdateDemoLabel();
            _demoTimer.Start();
        }
        catch (Exception)
        {
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void OnRegistered()
    {
        try
        {
            if (_demoTimer != null)
            {
                _demoTimer.Stop();
            }
            if (_statusDemoLabel != null)
            {
                _statusDemoLabel.Visible = false;
            }
            UpdateRegistrationLinkText();
        }
        catch (Exception)
        {
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void DemoTimer_Tick(object sender, EventArgs e)
    {
        _remainingSeconds--;
        // From 1 the decrement reaches 0 and the app shuts down; otherwise the label shows the new
        // value, e.g. 600 becomes 599, shown as 9:59.
        if (_remainingSeconds <= 0)
        {
            _demoTimer?.Stop();
            if (_statusDemoLabel != null)
            {
                _statusDemoLabel.Text = "DEMO: Expirado";
            }
            MessageBox.Show("Tempo de demonstração expirado. Programa será fechado.", "Demo Expirado", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            _mainForm?.PerformFullCleanExit();
        }
        else
        {
            UpdateDemoLabel();
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void UpdateDemoLabel()
    {
        if (_statusDemoLabel != null)
        {
            // Splits the seconds into minutes and zero-padded seconds: 65 gives 1:05.
            int num = _remainingSeconds / 60;
            int num2 = _remainingSeconds % 60;
            _statusDemoLabel.Text = $"DEMO: {num}:{num2:D2}";
            _statusDemoLabel.ForeColor = Color.FromArgb(198, 40, 40);
            _statusDemoLabel.Visible = true;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void UpdateRegistrationLinkText()
    {
        if (_registerLink != null)
        {
            // Text and colour follow the current state: green "Registrado" when registered, red
            // "Registro" otherwise.
            bool flag = IsRegistered();
            _registerLink.Text = (flag ? "Registrado" : "Registro");
            _registerLink.LinkColor = (flag ? Color.FromArgb(0, 150, 64) : Color.FromArgb(198, 40, 40));
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void StopDemoTimer()
    {
        try
        {
            // Unlike OnRegistered, this disposes the timer and clears the field, so a later
            // StartDemoCountdown builds a new one.
            if (_demoTimer != null)
            {
                _demoTimer.Stop();
                _demoTimer.Dispose();
                _demoTimer = null;
            }
        }
        catch
        {
        }
    }
}
