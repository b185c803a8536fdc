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
		#region Components
		private System.ComponentModel.IContainer components = null;
		private Label label1;
		private TextBox TextBox_STR;
		private Button OK_Button;
		private Button Cancel_Button;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddSearchFile));
			this.label1 = new System.Windows.Forms.Label();
			this.TextBox_STR = new System.Windows.Forms.TextBox();
			this.OK_Button = new System.Windows.Forms.Button();
			this.Cancel_Button = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// TextBox_STR
			// 
			resources.ApplyResources(this.TextBox_STR, "TextBox_STR");
			this.TextBox_STR.Name = "TextBox_STR";
			// 
			// OK_Button
			// 
			resources.ApplyResources(this.OK_Button, "OK_Button");
			this.OK_Button.Name = "OK_Button";
			this.OK_Button.UseVisualStyleBackColor = true;
			this.OK_Button.Click += new System.EventHandler(this.OK_Button_Click);
			// 
			// Cancel_Button
			// 
			resources.ApplyResources(this.Cancel_Button, "Cancel_Button");
			this.Cancel_Button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Cancel_Button.Name = "Cancel_Button";
			this.Cancel_Button.UseVisualStyleBackColor = true;
			// 
			// AddSearchFile
			// 
			this.AcceptButton = this.OK_Button;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.Cancel_Button;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.TextBox_STR);
			this.Controls.Add(this.OK_Button);
			this.Controls.Add(this.Cancel_Button);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddSearchFile";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		public AddSearchFile()
		{
			InitializeComponent();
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
