using System;
using System.Drawing;
using System.Windows.Forms;

namespace SearchManager.Form
{
	/// <summary>
	/// The start screen with the product name and version, shown while the main window loads.
	/// </summary>
	public class SplashForm : System.Windows.Forms.Form
	{
		#region Components
		private System.ComponentModel.IContainer components = null;
		private Label label_Version;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplashForm));
			this.label_Version = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label_Version
			// 
			resources.ApplyResources(this.label_Version, "label_Version");
			this.label_Version.Name = "label_Version";
			// 
			// SplashForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ControlBox = false;
			this.Controls.Add(this.label_Version);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "SplashForm";
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
		}
		#endregion

		private static SplashForm splash = null;

		public SplashForm()
		{
			InitializeComponent();
			label_Version.Text = string.Format(Properties.Resources.TEXT_VERSION, Application.ProductName, Application.ProductVersion);
		}

		/// <summary>
		/// Shows the splash on the UI thread and paints it at once, before the main window is built.
		/// </summary>
		public static void ShowSplash()
		{
			splash = new SplashForm();
			splash.Show();
			splash.Refresh();
		}

		/// <summary>
		/// Closes the splash; does nothing when none is shown.
		/// </summary>
		public static void CloseSplash()
		{
			if (splash == null)
				return;

			splash.Close();
			splash.Dispose();
			splash = null;
		}
	}
}
