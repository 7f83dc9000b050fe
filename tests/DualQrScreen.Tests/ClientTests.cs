using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DualQrScreen.Tests
{
	public class ClientTests
	{
		private static bool Running()
		{
			return (bool)Ui.Call("IsClientRunning");
		}

		[Fact]
		public void ToggleStartsTheClientScreenAndStopsItAfterConfirmation()
		{
			StandIns.PrepareClient();
			Ui.Call("CloseClientScreen");
			Ui.Expect(DialogResult.Yes);
			Ui.Call("btnToggleClient_Click", null, System.EventArgs.Empty);
			Assert.True(Ui.WaitFor(Running), "client did not start");
			Assert.True(Ui.WaitFor(() => Ui.Field<ToolStripStatusLabel>("statusClient").Text == EncodedStrings.Pool.Get(4190), 10));

			Ui.Call("menuClientRestart_Click", null, System.EventArgs.Empty);
			Assert.True(Ui.WaitFor(Running), "client did not come back after restart");

			var messages = Ui.Expect(DialogResult.Yes);
			Ui.Call("btnToggleClient_Click", null, System.EventArgs.Empty);
			Assert.Single(messages);
			Assert.True(Ui.WaitFor(() => !Running()), "client still running after stop");
			Assert.True(Ui.WaitFor(() => Ui.Field<ToolStripStatusLabel>("statusClient").Text == EncodedStrings.Pool.Get(4306), 10));
		}
	}
}
