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
		#region Components
		private System.ComponentModel.IContainer components = null;
		private Label label1;
		private TextBox TextBox_Ext;
		private Label label2;
		private TextBox TextBox_LinkExt;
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddLinkExtForm));
			this.label1 = new System.Windows.Forms.Label();
			this.TextBox_Ext = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.TextBox_LinkExt = new System.Windows.Forms.TextBox();
			this.OK_Button = new System.Windows.Forms.Button();
			this.Cancel_Button = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// TextBox_Ext
			// 
			resources.ApplyResources(this.TextBox_Ext, "TextBox_Ext");
			this.TextBox_Ext.Name = "TextBox_Ext";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// TextBox_LinkExt
			// 
			resources.ApplyResources(this.TextBox_LinkExt, "TextBox_LinkExt");
			this.TextBox_LinkExt.Name = "TextBox_LinkExt";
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
			// AddLinkExtForm
			// 
			this.AcceptButton = this.OK_Button;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.Cancel_Button;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.TextBox_Ext);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.TextBox_LinkExt);
			this.Controls.Add(this.OK_Button);
			this.Controls.Add(this.Cancel_Button);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddLinkExtForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		public AddLinkExtForm()
		{
			InitializeComponent();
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
