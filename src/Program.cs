/*
 * Starts the application by setting up logging to the named log file, adding TLS versions to the
 * enabled protocols, ending other copies of this process, and then running Form1; an exception
 * escaping startup or the form's message loop is logged.
 */
using System;
using System.Windows.Forms;
using DualQrScreen.Common;
using System.Net;

namespace DualQrScreen;

internal static class Program
{
    [STAThread]
    private static void Main()
    {
        // Inicializa tratamento global de exceções
        Logger.InitGlobalExceptionHandling("DualQrScreen Log.txt");

        // Habilita TLS moderno
        try { ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12; } catch { }

        try
        {
            // Runs before the form is created, so older copies are ended before this one opens its
            // window.
            ScheduledTaskHelper.CheckProgramIsRunning();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
        catch (Exception ex)
        {
            Logger.LogException(ex, "Fatal error in Main");
        }
    }
}
