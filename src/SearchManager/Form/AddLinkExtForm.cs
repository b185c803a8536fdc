using System;
using System.Drawing;
using System.Windows.Forms;

namespace SearchManager.Form
{
	/// <summary>
	/// Asks for an extension and the extension of the file that travels with it (e.g. ".slddrw" with ".pdf").
	/// </summary>
	public class AddLinkExtForm : System.Windows.Forms.Form
	{
		private TextBox TextBox_Ext = new TextBox();
		private TextBox TextBox_LinkExt = new TextBox();

		public AddLinkExtForm()
		{
			Button ok = new Button() { Text = "OK", Location = new Point(156, 76), Size = new Size(75, 23) };
			Button cancel = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(237, 76), Size = new Size(75, 23) };
			ok.Click += new EventHandler(this.OK_Button_Click);
			this.TextBox_Ext.SetBounds(124, 12, 188, 20);
			this.TextBox_LinkExt.SetBounds(124, 42, 188, 20);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				new Label() { Text = "Extension:", Location = new Point(12, 15), AutoSize = true }, this.TextBox_Ext,
				new Label() { Text = "Linked extension:", Location = new Point(12, 45), AutoSize = true }, this.TextBox_LinkExt, ok, cancel });
			this.Text = "Linked Extension";
			this.ClientSize = new Size(324, 111);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = this.MinimizeBox = this.ShowIcon = this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.AcceptButton = ok;
			this.CancelButton = cancel;
		}

		/// <summary>
		/// Extension of the file, always with its leading dot, as Utility.GetExtension returns it.
		/// </summary>
		public string Ext
		{
			get { return ToExt(this.TextBox_Ext.Text); }
			set { this.TextBox_Ext.Text = value; }
		}

		/// <summary>
		/// Extension of the linked file, always with its leading dot.
		/// </summary>
		public string LinkExt
		{
			get { return ToExt(this.TextBox_LinkExt.Text); }
			set { this.TextBox_LinkExt.Text = value; }
		}

		private static string ToExt(string text)
		{
			text = text.Trim().TrimStart('*');
			return (text.Length == 0 || text.StartsWith(".")) ? text : "." + text;
		}

		private void OK_Button_Click(object sender, EventArgs e)
		{
			// Both extensions are needed; the dialog stays open until they are entered. DialogResult
			// is set only on success, since Mono closes a modal form as soon as it is set.
			if (this.Ext.Trim('.').Length == 0 || this.LinkExt.Trim('.').Length == 0)
			{
				Dialog.MessageTaskDialog.ShowWarningMessage(this, Properties.Resources.MESSAGE_NOTINPUT_TEXT);
				return;
			}
			this.DialogResult = DialogResult.OK;
		}
	}
}
