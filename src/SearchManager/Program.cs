using System;
using System.Windows.Forms;

using SearchManager.Form;

namespace SearchManager
{
	/// <summary>
	/// The entry point shows the splash screen and runs the main window; MainForm_Load closes the splash.
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			SplashForm.ShowSplash();
			Application.Run(new MainForm());
		}
	}
}
