/*
 * The form shows the licence state and registers new codes. The constructor and each accepted
 * registration call ShowState, which runs Initialize on the shared License instance and formats
 * its fields into one label. A typed code is trimmed and checked by that same instance before it
 * is written to the registry under "code". An empty or rejected code shows an error and changes
 * nothing. Enter triggers Register and Escape closes the form.
 */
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
		#region Components
		private System.ComponentModel.IContainer components = null;
		private Label label_State;
		private Label label1;
		private TextBox TextBox_LicenseCode;
		private Button Button_Register;
		private Button Button_Close;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenseForm));
			this.label_State = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.TextBox_LicenseCode = new System.Windows.Forms.TextBox();
			this.Button_Register = new System.Windows.Forms.Button();
			this.Button_Close = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label_State
			// 
			resources.ApplyResources(this.label_State, "label_State");
			this.label_State.Name = "label_State";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// TextBox_LicenseCode
			// 
			resources.ApplyResources(this.TextBox_LicenseCode, "TextBox_LicenseCode");
			this.TextBox_LicenseCode.Name = "TextBox_LicenseCode";
			// 
			// Button_Register
			// 
			resources.ApplyResources(this.Button_Register, "Button_Register");
			this.Button_Register.Name = "Button_Register";
			this.Button_Register.UseVisualStyleBackColor = true;
			this.Button_Register.Click += new System.EventHandler(this.Button_Register_Click);
			// 
			// Button_Close
			// 
			resources.ApplyResources(this.Button_Close, "Button_Close");
			this.Button_Close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Button_Close.Name = "Button_Close";
			this.Button_Close.UseVisualStyleBackColor = true;
			// 
			// LicenseForm
			// 
			this.AcceptButton = this.Button_Register;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.Button_Close;
			this.Controls.Add(this.label_State);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.TextBox_LicenseCode);
			this.Controls.Add(this.Button_Register);
			this.Controls.Add(this.Button_Close);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LicenseForm";
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private SearchManager.Common.License license = new SearchManager.Common.License();

		public LicenseForm()
		{
			InitializeComponent();
			Text = Application.ProductName;
			ShowState();
		}

		private void ShowState()
		{
			// Initialize runs before every display, including right after a code is saved, so the
			// label reflects what it reads then.
			license.Initialize();
			// The enum names are shown without their "e" prefix.
			Func<Enum, string> name = value => value.ToString().Substring(1);
			label_State.Text = string.Format(Properties.Resources.TEXT_LICENSE_STATE,
				name(license.Type), license.Trial_ExpDate, name(license.Trial_ExpDateStatus),
				license.IDBOX_SerialNumber, license.IDBOX_ExpDate, name(license.IDBOX_ExpDateStatus),
				license.KeyCode_Keyword, license.KeyCode_ExpDate, name(license.KeyCode_ExpDateStatus));
		}

		private void Button_Register_Click(object sender, EventArgs e)
		{
			string code = TextBox_LicenseCode.Text.Trim();
			// Only a code the licence library accepts is stored.
			if (string.IsNullOrEmpty(code) || !license.ValidateLicenseCode(code))
			{
				MessageTaskDialog.ShowErrorMessage(this, Properties.Resources.MESSAGE_FORBIDDENLICENSE);
				return;
			}

			// The code is saved only after validation passes. The text box keeps what the user
			// typed.
			SearchManager.Common.License.SaveRegistry("code", code);
			ShowState();
		}
	}
}
