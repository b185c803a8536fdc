using System;
using System.Drawing;
using System.Windows.Forms;

namespace SearchManager.Form
{
	/// <summary>
	/// Asks for a separator that splits a property value into several group nodes (e.g. "|" in "a|b").
	/// </summary>
	public class AddSearchFile : System.Windows.Forms.Form
	{
		private TextBox TextBox_STR = new TextBox();

		public AddSearchFile()
		{
			Button ok = new Button() { Text = "OK", Location = new Point(156, 46), Size = new Size(75, 23) };
			Button cancel = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(237, 46), Size = new Size(75, 23) };
			ok.Click += new EventHandler(this.OK_Button_Click);
			this.TextBox_STR.SetBounds(124, 12, 188, 20);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				new Label() { Text = "Separator:", Location = new Point(12, 15), AutoSize = true }, this.TextBox_STR, ok, cancel });
			this.Text = "Value Separator";
			this.ClientSize = new Size(324, 81);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = this.MinimizeBox = this.ShowIcon = this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.AcceptButton = ok;
			this.CancelButton = cancel;
		}

		/// <summary>
		/// The separator as typed; a blank is a valid separator, so nothing is trimmed.
		/// </summary>
		public string STR
		{
			get { return this.TextBox_STR.Text; }
		}

		private void OK_Button_Click(object sender, EventArgs e)
		{
			// DialogResult is set only on success, since Mono closes a modal form as soon as it is set.
			if (this.STR.Length == 0)
			{
				Dialog.MessageTaskDialog.ShowWarningMessage(this, Properties.Resources.MESSAGE_NOTINPUT_TEXT);
				return;
			}
			this.DialogResult = DialogResult.OK;
		}
	}
}
