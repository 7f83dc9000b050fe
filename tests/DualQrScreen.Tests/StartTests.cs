/*
 * Checks that the main window opens with eight tabs, the first labelled "Backup [1]", a visible
 * tray icon and an "API Port: " status label.
 */
using System.Windows.Forms;
using Xunit;

namespace DualQrScreen.Tests
{
	public class StartTests
	{
		[Fact]
		public void MainWindowOpensWithItsTabsStatusBarAndTray()
		{
			Form1 form = Ui.Form;
			TabControl tabs = Ui.Field<TabControl>("tabControlMain");
			Assert.Equal(8, Ui.Run(() => tabs.TabPages.Count));
			Assert.Equal("Backup [1]", Ui.Run(() => tabs.TabPages[0].Text));
			Assert.True(Ui.Run(() => Ui.Field<NotifyIcon>("notifyIconAdmin").Visible));
			Assert.StartsWith("API Port: ", Ui.Run(() => Ui.Field<ToolStripStatusLabel>("statusPort").Text));
			Assert.Contains(System.Windows.Forms.Application.StartupPath, System.AppDomain.CurrentDomain.BaseDirectory + " | " + System.Windows.Forms.Application.StartupPath);
		}
	}
}
