using System.Drawing;
using System.Windows.Forms;

namespace DualQrScreen
{
	public static class Global
	{
		public static Dialog Dia;

		public static Dialog1 Dia1;
	}

	public partial class Dialog
	{
		internal Axactivelock1884.AxActiveLock AxActiveLock1;
	}

	/// <summary>
	/// Opened by Dialog's register button: shows this machine's software code so that the user can
	/// ask the vendor for a licence. It registers nothing itself.
	/// </summary>
	public class Dialog1 : Form
	{
		internal TextBox txtSoftwareCode;

		public Dialog1()
		{
			Label lblCode = new Label { Text = "软件代码:", Location = new Point(18, 20), AutoSize = true };
			this.txtSoftwareCode = new TextBox { Location = new Point(18, 45), Size = new Size(300, 25), ReadOnly = true, Name = "txtSoftwareCode" };
			Button btnClose = new Button { Text = "关闭", DialogResult = DialogResult.Cancel, Location = new Point(243, 85), Size = new Size(75, 25) };
			this.Controls.AddRange(new Control[] { lblCode, this.txtSoftwareCode, btnClose });
			this.CancelButton = btnClose;
			this.ClientSize = new Size(340, 125);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Text = "获取授权";
			this.Load += (s, e) => this.txtSoftwareCode.Text = (Global.Dia ?? new Dialog()).GetSoftwareCode();
		}
	}
}
