/*
 * A modal box titled with the product name shows the product name and version through the
 * TEXT_VERSION format. Its single OK button is both the accept and the cancel button, so Enter,
 * Escape and a click all close it with OK.
 */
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
		#region Components
		private System.ComponentModel.IContainer components = null;
		private Label label_Version;
		private Button OK_Button;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VersionInfoForm));
			this.label_Version = new System.Windows.Forms.Label();
			this.OK_Button = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label_Version
			// 
			resources.ApplyResources(this.label_Version, "label_Version");
			this.label_Version.Name = "label_Version";
			// 
			// OK_Button
			// 
			resources.ApplyResources(this.OK_Button, "OK_Button");
			this.OK_Button.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OK_Button.Name = "OK_Button";
			this.OK_Button.UseVisualStyleBackColor = true;
			// 
			// VersionInfoForm
			// 
			this.AcceptButton = this.OK_Button;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.OK_Button;
			this.Controls.Add(this.label_Version);
			this.Controls.Add(this.OK_Button);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "VersionInfoForm";
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
		}
		#endregion

		public VersionInfoForm()
		{
			InitializeComponent();
			Text = Application.ProductName;
			label_Version.Text = string.Format(Properties.Resources.TEXT_VERSION, Application.ProductName, Application.ProductVersion);
		}
	}
}
