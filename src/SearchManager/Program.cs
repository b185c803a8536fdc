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
			// An exception a handler leaves shows the standard dialog and the program goes on, as on .NET
			// Framework; Mono would end the process.
			Application.ThreadException += (sender, e) =>
			{
				using (ThreadExceptionDialog dialog = new ThreadExceptionDialog(e.Exception))
					if (dialog.ShowDialog() == DialogResult.Abort)
						Application.Exit();
			};
			SplashForm.ShowSplash();
			Application.Run(new MainForm());
		}
	}
}
