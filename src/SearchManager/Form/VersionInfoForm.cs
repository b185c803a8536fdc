using System;
using System.Drawing;
using System.Windows.Forms;

namespace SearchManager.Form
{
	/// <summary>
	/// Shows the product name and version.
	/// </summary>
	public class VersionInfoForm : System.Windows.Forms.Form
	{
		public VersionInfoForm()
		{
			Text = Application.ProductName;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(320, 110);
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(232, 76) };
			Controls.Add(new Label { Location = new Point(12, 12), Size = new Size(296, 56), Name = "label_Version",
				Text = Application.ProductName + Environment.NewLine + "Version " + Application.ProductVersion });
			Controls.Add(ok);
			AcceptButton = CancelButton = ok;
		}
	}
}
