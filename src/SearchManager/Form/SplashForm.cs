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
		private static SplashForm splash = null;

		public SplashForm()
		{
			FormBorderStyle = FormBorderStyle.FixedSingle;
			ControlBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			ClientSize = new Size(360, 120);
			BackColor = Color.White;
			Controls.Add(new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Font = new Font(Font.FontFamily, 14f),
				Text = Application.ProductName + Environment.NewLine + "Version " + Application.ProductVersion });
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
