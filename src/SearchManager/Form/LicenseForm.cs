using System;
using System.Drawing;
using System.Windows.Forms;

using SearchManager.Common;
using SearchManager.Dialog;

namespace SearchManager.Form
{
	/// <summary>
	/// Shows the licence state (type, trial, IDBOX and key code) and registers a licence code
	/// that the licence library accepts.
	/// </summary>
	public class LicenseForm : System.Windows.Forms.Form
	{
		private SearchManager.Common.License license = new SearchManager.Common.License();
		private Label label_State;
		private TextBox TextBox_LicenseCode;

		public LicenseForm()
		{
			Text = Application.ProductName;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(420, 170);
			label_State = new Label { Name = "label_State", Location = new Point(12, 12), Size = new Size(396, 64) };
			TextBox_LicenseCode = new TextBox { Name = "TextBox_LicenseCode", Location = new Point(12, 100), Size = new Size(300, 23) };
			Button register = new Button { Name = "Button_Register", Text = "Register", Location = new Point(320, 99), Size = new Size(88, 25) };
			Button close = new Button { Name = "Button_Close", Text = "Close", DialogResult = DialogResult.Cancel, Location = new Point(320, 135), Size = new Size(88, 25) };
			register.Click += Button_Register_Click;
			Controls.AddRange(new System.Windows.Forms.Control[] { label_State,
				new Label { Text = "Licence code:", Location = new Point(12, 82), AutoSize = true }, TextBox_LicenseCode, register, close });
			AcceptButton = register;
			CancelButton = close;
			ShowState();
		}

		private void ShowState()
		{
			license.Initialize();
			// The enum names are shown without their "e" prefix.
			Func<Enum, string> name = value => value.ToString().Substring(1);
			label_State.Text = string.Format("Licence: {0}{1}Trial until: {2} ({3}){1}IDBOX: {4} {5} ({6}){1}Key code: {7} {8} ({9})",
				name(license.Type), Environment.NewLine, license.Trial_ExpDate, name(license.Trial_ExpDateStatus),
				license.IDBOX_SerialNumber, license.IDBOX_ExpDate, name(license.IDBOX_ExpDateStatus),
				license.KeyCode_Keyword, license.KeyCode_ExpDate, name(license.KeyCode_ExpDateStatus));
		}

		private void Button_Register_Click(object sender, EventArgs e)
		{
			string code = TextBox_LicenseCode.Text.Trim();
			// Only a code the licence library accepts is stored.
			if (string.IsNullOrEmpty(code) || !license.ValidateLicenseCode(code))
			{
				MessageTaskDialog.ShowErrorMessage(this, "The licence code is not valid.");
				return;
			}

			SearchManager.Common.License.SaveRegistry("code", code);
			ShowState();
		}
	}
}
