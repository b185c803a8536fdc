/*
 * Drives the main window through its start, menus, file list and property panel, and checks how
 * the start's licence check treats stored start dates. Each test runs inside Keep, which saves the
 * settings files, the cache database file and three HKEY_CURRENT_USER values beforehand and writes
 * them back afterwards. RegisterPairs points the system settings at folder pairs made under a
 * per-test temporary folder, which Dispose deletes. Timers polling Application.OpenForms find the
 * windows the code opens, and RunStart or Answer answers them. Start and Stop bracket the tests
 * that show a window, and each run clears the static mainForm field so that the next MainForm
 * built becomes the instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;
using SearchManager.Common;
using SearchManager.Control;
using SearchManager.Form;
using SearchManager.ManageData;
using Xunit;
using static SearchManager.Tests.Helpers;

namespace SearchManager.Tests
{
	/// <summary>
	/// The main window's start, view and layout, and the licence check at start. Settings files and
	/// registry values at fixed places are put back afterwards.
	/// </summary>
	[Collection("WinForms")]
	public class ScreensTests : IDisposable
	{
		/// <summary>
		/// xunit builds a new instance for each test, so each test gets its own randomly named
		/// folder and never sees another test's pairs or files.
		/// </summary>
		private readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "sm_screens_" + Guid.NewGuid().ToString("N"))).FullName;
		/// <summary>
		/// The key is named after the assembly's GuidAttribute value; the doubled braces in the
		/// format string put literal braces around the GUID.
		/// </summary>
		private static readonly string trialKey = string.Format(@"HKEY_CURRENT_USER\Software\Classes\CLSID\{{{0}}}",
			((GuidAttribute)Attribute.GetCustomAttribute(typeof(MainForm).Assembly, typeof(GuidAttribute))).Value);
		/// <summary>
		/// The value name is "init" followed by the major and minor version digits, so version 2.5
		/// gives "init25"; the first-start date is stored under it.
		/// </summary>
		private static readonly string firstBoot = "init" + typeof(MainForm).Assembly.GetName().Version.Major + typeof(MainForm).Assembly.GetName().Version.Minor;

		public void Dispose()
		{
			// The folder is deleted with its contents, since RegisterPairs and the tests leave
			// subfolders and files in it.
			Directory.Delete(dir, true);
		}

		/// <summary>
		/// Reads a public or non-public field of the object's own runtime type. GetField does not
		/// find private fields declared on base classes, and a name that is not found ends in a
		/// NullReferenceException.
		/// </summary>
		private static object Member(object o, string name)
		{
			return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
		}

		/// <summary>
		/// Invokes a non-public instance method, usually an event handler, by name. Any exception
		/// the method throws arrives wrapped in a TargetInvocationException.
		/// </summary>
		private static void Call(object o, string method, params object[] args)
		{
			o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
		}

		/// <summary>Runs body with the files and registry values the start reads and writes kept as they were.</summary>
		private static void Keep(Action body)
		{
			// The files kept are the user, filter and list-view settings files plus the SQLite
			// database file. The registry values kept are SystemSetting under the program's key
			// and both stored start dates.
			Helpers.Keep(new[] { Utility.GetDefaultUserSettingPath(), Utility.GetDefaultFilterSettingPath(), Utility.GetDefaultListViewSettingPath(), SearchManager.Core.SQLite.FilePath },
				new[] { new[] { @"HKEY_CURRENT_USER\Software\Zallevel\SearchManager", "SystemSetting" }, new[] { trialKey, firstBoot }, new[] { trialKey, "date" } }, body);
		}

		/// <summary>Registers the named folder pairs (folders made under the test folder) as the system settings file.</summary>
		private void RegisterPairs(params string[] names)
		{
			string error;
			// The new setting is initialised before any pairs are added to its list.
			SystemSetting setting = new SystemSetting();
			setting.Initialize();
			// Each name gets src and work folders under dir/name, and both paths are stored with a
			// trailing separator: "Pair" gives <dir>/Pair/src/ and <dir>/Pair/work/.
			foreach (string name in names)
				setting.SearchManagerList.Add(new FOLDERPAIR { Name = name, SrcFolder = Directory.CreateDirectory(Path.Combine(dir, name, "src")).FullName + Path.DirectorySeparatorChar,
					WorkFolder = Directory.CreateDirectory(Path.Combine(dir, name, "work")).FullName + Path.DirectorySeparatorChar });
			string path = Path.Combine(dir, "SystemSetting.xml");
			// The file is saved inside the test folder; the next line makes it the system settings
			// file path, and Keep puts the registry value back afterwards.
			Assert.True(SystemSetting.Save(path, setting, out error), error);
			Assert.True(SystemSetting.SetSystemSettingFilePath(path, out error), error);
		}

		/// <summary>
		/// Starts the program as Program.Main does (Application.Run of a new MainForm); every other window
		/// it opens is answered OK, or closed. Returns the windows seen with their texts, or null when the
		/// program did not end by itself within a minute.
		/// </summary>
		private static List<string> RunStart()
		{
			// Holds one line per window: its type name, a message box's text if it has one, and
			// the texts of its controls.
			List<string> seen = new List<string>();
			// The timer walks OpenForms on every tick, so each form is recorded and answered only
			// once.
			HashSet<System.Windows.Forms.Form> answered = new HashSet<System.Windows.Forms.Form>();
			MainForm form = new MainForm();
			DateTime end = DateTime.Now.AddMinutes(1);
			bool ended = true;
			// A WinForms timer ticks on the UI thread, so it also runs inside the message loops of
			// the program's modal dialogs and message boxes.
			using (Timer timer = new Timer() { Interval = 100 })
			{
				timer.Tick += delegate
				{
					// Once the minute is up, closing the main window ends Application.Run, and
					// ended = false makes the method return null.
					if (DateTime.Now > end) { ended = false; timer.Stop(); form.Close(); return; }
					// The list is copied first, because answering a window changes OpenForms while
					// the loop walks it.
					foreach (System.Windows.Forms.Form f in Application.OpenForms.Cast<System.Windows.Forms.Form>().ToList())
					{
						// HashSet.Add returns false for a form that was already answered, so that
						// form is skipped.
						if (f == form || !f.Visible || !answered.Add(f)) continue;
						// A message box draws its text itself; Mono keeps it in msgbox_text.
						FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
						// Tests search these lines with Contains and StartsWith.
						seen.Add(f.GetType().Name + ": " + (text == null ? "" : text.GetValue(f) + " ") + string.Join(" ", f.Controls.Cast<System.Windows.Forms.Control>().Select(c => c.Text)));
						// Ampersands mark keyboard mnemonics, so a button labelled "&OK" also
						// matches.
						Button ok = f.Controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "OK");
						if (ok != null) ok.PerformClick(); else f.Close();
					}
				};
				timer.Start();
				// Blocks until the main window closes, either because the program ends itself or
				// because the deadline has passed.
				Application.Run(form);
			}
			// What the ended program left queued runs now, not in the next test's windows.
			Application.DoEvents();
			// The ended program's window is gone; the next test builds a new one.
			typeof(MainForm).GetField("mainForm", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			// null means only that the deadline was reached.
			return ended ? seen : null;
		}

		/// <summary>Removes the stored start dates, so that the next start is a first start.</summary>
		private static void FirstStart()
		{
			// OpenSubKey works relative to CurrentUser, so the hive prefix is cut off the path. k?
			// covers the case where the key does not exist, and DeleteValue with false does not
			// throw when a value is missing.
			using (RegistryKey k = Registry.CurrentUser.OpenSubKey(trialKey.Substring(@"HKEY_CURRENT_USER\".Length), true))
			{
				k?.DeleteValue(firstBoot, false);
				k?.DeleteValue("date", false);
			}
		}

		/// <summary>
		/// Shows a new main window as the first start does (a fresh start has no user settings).
		/// </summary>
		private static MainForm Start(bool fresh)
		{
			// Keep puts the deleted user settings file back after the test.
			if (fresh && System.IO.File.Exists(Utility.GetDefaultUserSettingPath())) System.IO.File.Delete(Utility.GetDefaultUserSettingPath());
			// Start always clears the start dates, so every shown window goes through the first
			// start.
			FirstStart();
			MainForm form = new MainForm();
			form.Show();
			// Showing the window posts the Shown event to the message queue; DoEvents runs it
			// before the test goes on.
			Application.DoEvents();
			return form;
		}

		/// <summary>Closes the window once the start's licence thread has stored the first-start date.</summary>
		private static void Stop(MainForm form)
		{
			// Polls every 100 ms, at most 100 times (about ten seconds), until the value is a
			// non-empty string. If that never happens, the window is closed anyway.
			for (int i = 0; i < 100 && string.IsNullOrEmpty(Registry.GetValue(trialKey, firstBoot, null) as string); i++)
				System.Threading.Thread.Sleep(100);
			form.Close();
			// With the field cleared, the next MainForm built becomes the instance.
			typeof(MainForm).GetField("mainForm", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		}

		/// <summary>
		/// Runs body while every other window that comes up is given to answer once, after the timer's
		/// tick. Returns the windows seen with their texts, as RunStart does.
		/// </summary>
		private static List<string> Answer(Action body, Action<System.Windows.Forms.Form> answer)
		{
			// Unlike RunStart, this skips every MainForm, not just one, and has no deadline.
			List<string> seen = new List<string>();
			HashSet<System.Windows.Forms.Form> answered = new HashSet<System.Windows.Forms.Form>();
			// The timer ticks only while body pumps messages, for example inside a modal dialog's
			// loop; a body that never pumps messages leaves the timer unticked.
			using (Timer timer = new Timer() { Interval = 100 })
			{
				timer.Tick += delegate
				{
					foreach (System.Windows.Forms.Form f in Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(f => !(f is MainForm) && f.Visible && answered.Add(f)).ToList())
					{
						FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
						seen.Add(f.GetType().Name + ": " + (text == null ? "" : text.GetValue(f) + " ") + string.Join(" ", f.Controls.Cast<System.Windows.Forms.Control>().Select(c => c.Text)));
						// BeginInvoke queues the answer, so it runs after the tick handler
						// returns. An answer that opens another modal loop, such as clicking
						// Register, therefore does not block the tick.
						f.BeginInvoke(answer, f);
					}
				};
				timer.Start();
				body();
			}
			return seen;
		}

		/// <summary>
		/// First throws when no button carries the given text.
		/// </summary>
		private static void Click(System.Windows.Forms.Form f, string button)
		{
			f.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick();
		}

		/// <summary>Shows the list of the first folder pair.</summary>
		private static void ShowFirstPair(MainForm form)
		{
			// The node is selected before it is asked to fill the list.
			form.SMTreeView.SelectedNode = form.SMTreeView.Nodes[0];
			((SMTreeNode)form.SMTreeView.Nodes[0]).ShowFileListView();
		}

		/// <summary>The file names in the list, in the order shown.</summary>
		private static string[] Shown(MainForm form)
		{
			// In virtual mode, Items[i] comes from the list's item retrieval, and each item's Tag
			// is a path string.
			return Enumerable.Range(0, form.MainListView.VirtualListSize).Select(i => Path.GetFileName((string)form.MainListView.Items[i].Tag)).ToArray();
		}

		[Fact]
		public void StartShowsOneTreeNodePerFolderPairAndPerSavedFilter()
		{
			Keep(() =>
			{
				string error;
				RegisterPairs("Drawings", "Documents");
				FilterSetting filters = new FilterSetting();
				filters.FilterList.Add(new WindowsSearch { Name = "Saved search" });
				Assert.True(FilterSetting.Save(filters, out error), error);

				MainForm form = new MainForm();
				// Only the Load handler runs; the window is never shown.
				Call(form, "MainForm_Load", form, EventArgs.Empty);

				// The folder pairs come first, in the order they were registered, followed by the
				// saved filter.
				Assert.Equal(new[] { "Drawings", "Documents", "Saved search" }, form.SMTreeView.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
			});
		}

		[Fact]
		public void FirstStartOpensTheSystemSettingsAtOnce()
		{
			Keep(() =>
			{
				// No folder pair is registered and no start date is stored: the first start.
				string error;
				// The path names a file that does not exist, so no folder pair is loaded.
				Assert.True(SystemSetting.SetSystemSettingFilePath(Path.Combine(dir, "none.xml"), out error), error);
				FirstStart();
				MainForm form = new MainForm();
				bool opened = false;
				// The ticks run inside the settings dialog's modal loop, which the Shown handler
				// opens; closing the dialog lets the handler return.
				using (Timer timer = new Timer() { Interval = 100 })
				{
					timer.Tick += delegate
					{
						SystemSettingForm settings = Application.OpenForms.OfType<SystemSettingForm>().FirstOrDefault(f => f.Visible);
						if (settings != null) { opened = true; settings.Close(); }
					};
					timer.Start();
					// Load is called before Shown, the same order in which showing the window
					// raises them.
					Call(form, "MainForm_Load", form, EventArgs.Empty);
					Call(form, "MainForm_Shown", form, EventArgs.Empty);
				}
				Assert.True(opened);
				// On the first start the licence thread only stores the first-start date.
				for (int i = 0; i < 100 && string.IsNullOrEmpty(Registry.GetValue(trialKey, firstBoot, null) as string); i++)
					System.Threading.Thread.Sleep(100);
				// The stored value is encrypted, so it is decrypted before being checked as
				// non-empty.
				Assert.NotEmpty(LicExpDateFile.Decrypt(Registry.GetValue(trialKey, firstBoot, null) as string));
			});
		}

		[Fact]
		public void AddingAFolderPairUpdatesTheWhereUsedTableAfterAsking()
		{
			Keep(() =>
			{
				string error;
				// The path names a settings file that does not exist yet, inside the test folder.
				Assert.True(SystemSetting.SetSystemSettingFilePath(Path.Combine(dir, "SystemSetting.xml"), out error), error);
				string src = Directory.CreateDirectory(Path.Combine(dir, "Pair", "src")).FullName;
				string work = Directory.CreateDirectory(Path.Combine(dir, "Pair", "work")).FullName;
				string part = Path.Combine(src, "bolt.sldprt"), asm = Path.Combine(src, "frame.sldasm");
				System.IO.File.WriteAllText(part, "");
				// The assembly file's ref line names bolt.sldprt, so the part's where-used list is
				// expected to hold exactly frame.sldasm.
				System.IO.File.WriteAllLines(asm, new[] { "ref=bolt.sldprt" });
				MainForm form = null;

				// The first start opens the System Settings; the pair added there changes the folder list.
				List<string> seen = Answer(() => form = Start(true), f =>
				{
					// The row's columns are name, source folder and work folder, the same order
					// the dialog's list shows.
					if (f is SystemSettingForm)
					{
						((ListView)Member(f, "ListView_SearchManager")).Items.Add(new ListViewItem(new[] { "Pair", src, work }));
						// OK opens on the last page of the first start's settings.
						ListBox pages = (ListBox)Member(f, "listBoxContents");
						pages.SelectedIndex = pages.Items.Count - 1;
						// After the settings are accepted, any question that offers Yes (the
						// reference table update) is answered Yes.
						f.AcceptButton.PerformClick();
					}
					else if (f.Controls.OfType<Button>().Any(b => b.Text.Replace("&", "") == "Yes"))
						Click(f, "Yes");
				});

				// The update question must have appeared, and the where-used table must have been
				// filled after it.
				Assert.Contains(seen, s => s.Contains(Res.GetString("MESSAGE_UPDATE_REFDB")));
				Assert.Equal(new List<string> { asm }, ((SWFile)MainForm.ManageData.GetDataEx(part)).GetWhereUsedList());
				Stop(form);
			});
		}

		[Fact]
		public void AFailingMenuCommandShowsTheErrorAndTheProgramGoesOn()
		{
			Keep(() =>
			{
				RegisterPairs("Pair");
				// The start dates are cleared, as Start does.
				FirstStart();
				string error = null;
				bool ignored = false;
				// The answer timer handles the exception dialog and then ends the program; the
				// click timer fires the menu command once.
				using (Timer answer = new Timer() { Interval = 100 })
				using (Timer click = new Timer() { Interval = 300 })
				{
					answer.Tick += delegate
					{
						ThreadExceptionDialog dialog = Application.OpenForms.OfType<ThreadExceptionDialog>().FirstOrDefault(f => f.Visible);
						if (dialog != null && !ignored)
						{
							// The standard dialog names the failure; Ignore goes on with the program.
							ignored = true;
							error = string.Join(" ", dialog.Controls.Cast<System.Windows.Forms.Control>().Select(c => c.Text));
							dialog.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == "Ignore").PerformClick();
						}
						else if (ignored && dialog == null && MainForm.Instance.Visible)
							MainForm.Instance.Close();
					};
					click.Tick += delegate
					{
						// Instance is null until the entry point has built the main window.
						if (MainForm.Instance == null || !MainForm.Instance.Visible) return;
						// The timer is stopped before the click, so the menu command fires only
						// once.
						click.Stop();
						// Options > Indexing options starts the Windows control panel, which this machine lacks;
						// the exception goes to Application.ThreadException, as the message loop hands it on.
						try { ((ToolStripMenuItem)Member(MainForm.Instance, "mainMenuItem_IndexOption")).PerformClick(); }
						catch (Exception ex) { Application.OnThreadException(ex); }
					};
					answer.Start();
					click.Start();
					// Runs Program.Main on this thread, with no arguments. It returns once the
					// answer timer has closed the main window after Ignore.
					typeof(MainForm).Assembly.EntryPoint.Invoke(null, new object[0]);
				}
				// The static field is cleared so that the next test builds its own main window.
				typeof(MainForm).GetField("mainForm", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
				Assert.True(ignored);
				// The dialog's texts name the exception type, which is how the Win32Exception is
				// recognised.
				Assert.Contains("System.ComponentModel.Win32Exception", error);
			});
		}

		[Fact]
		public void ChangingTheViewTypeSetsTheListAndTheViewButton()
		{
			Keep(() =>
			{
				RegisterPairs("Pair");
				System.IO.File.WriteAllText(Path.Combine(dir, "Pair", "src", "a.txt"), "a");
				MainForm form = Start(true);
				form.SMTreeView.SelectedNode = form.SMTreeView.Nodes[0];
				((SMTreeNode)form.SMTreeView.Nodes[0]).ShowFileListView();
				// The list shows exactly the one file written to the source folder.
				Assert.Equal(1, form.MainListView.VirtualListSize);

				((ToolStripMenuItem)Member(form, "toolStripMenuItem_List")).PerformClick();
				// The menu sets the stored view type, the list's View, and the text of the split
				// button to match the List item.
				Assert.Equal(eFileListViewType.eList, MainForm.UserSetting.MainListViewType);
				Assert.Equal(View.List, form.MainListView.View);
				ToolStripSplitButton button = (ToolStripSplitButton)Member(form, "toolStripSplitButton_ViewType");
				Assert.Equal(((ToolStripMenuItem)Member(form, "contextMenuItem_List")).Text, button.Text);

				// The view button steps to the next type: after List comes Details, after Details the first one.
				button.PerformButtonClick();
				Assert.Equal(eFileListViewType.eDetail, MainForm.UserSetting.MainListViewType);
				Assert.Equal(View.Details, form.MainListView.View);
				button.PerformButtonClick();
				// eExtraLarge is shown as View.LargeIcon.
				Assert.Equal(eFileListViewType.eExtraLarge, MainForm.UserSetting.MainListViewType);
				Assert.Equal(View.LargeIcon, form.MainListView.View);
				Stop(form);
			});
		}

		[Fact]
		public void WindowLayoutIsSavedOnCloseAndRestoredAtTheNextStart()
		{
			Keep(() =>
			{
				RegisterPairs("Pair");
				MainForm form = Start(true);
				// The position, client size and both splitter distances are set before Stop closes
				// the window, and closing is when they are saved.
				form.Location = new Point(40, 30);
				form.ClientSize = new Size(900, 640);
				((SplitContainer)Member(form, "splitVertical")).SplitterDistance = 210;
				((SplitContainer)Member(form, "splitHorizontal")).SplitterDistance = 260;
				Stop(form);

				// Start(false) keeps the user settings file, so the saved layout is read back.
				MainForm next = Start(false);
				Assert.Equal(new Point(40, 30), next.Location);
				Assert.Equal(new Size(900, 640), next.ClientSize);
				Assert.Equal(210, ((SplitContainer)Member(next, "splitVertical")).SplitterDistance);
				Assert.Equal(260, ((SplitContainer)Member(next, "splitHorizontal")).SplitterDistance);
				Stop(next);
			});
		}

		[Fact]
		public void AfterTheTrialMonthTheRefusedLicenceEndsTheProgram()
		{
			Keep(() =>
			{
				RegisterPairs("Drawings");
				// The first start is stored as one month and two days ago and the last start as
				// yesterday, so the trial has ended but the clock has not gone back. Both values
				// are encrypted OLE Automation date strings.
				Registry.SetValue(trialKey, firstBoot, LicExpDateFile.Ecrypt(DateTime.Now.AddMonths(-1).AddDays(-2).ToOADate().ToString()));
				Registry.SetValue(trialKey, "date", LicExpDateFile.Ecrypt(DateTime.Now.AddDays(-1).ToOADate().ToString()));

				// The program is expected to end by itself; RunStart answers the licence form and
				// the refusal message.
				List<string> seen = RunStart();

				// A null result would mean the program was still running after a minute.
				Assert.NotNull(seen);
				Assert.Contains(seen, s => s.StartsWith("LicenseForm"));
				Assert.Contains(seen, s => s.Contains(Res.GetString("MESSAGE_CLOSE_NOTKEYCODE")));
			});
		}

		[Fact]
		public void WithTheClockTurnedBackTheStartEndsTheProgram()
		{
			Keep(() =>
			{
				RegisterPairs("Drawings");
				// The trial has ended too (no test stores a date that passes it); the clock check comes first.
				Registry.SetValue(trialKey, firstBoot, LicExpDateFile.Ecrypt(DateTime.Now.AddMonths(-1).AddDays(-2).ToOADate().ToString()));
				// The last stored start is two days in the future, as if the clock had been turned
				// back.
				Registry.SetValue(trialKey, "date", LicExpDateFile.Ecrypt(DateTime.Now.AddDays(2).ToOADate().ToString()));

				List<string> seen = RunStart();

				Assert.NotNull(seen);
				Assert.Contains(seen, s => s.Contains(Res.GetString("MESSAGE_FORBIDDENLICENSE")));
				// The clock message appears without the licence form ever being shown.
				Assert.DoesNotContain(seen, s => s.StartsWith("LicenseForm"));
			});
		}

		[Fact]
		public void SortWidthsAndColumnOrderOfTheListAreKeptAtExit()
		{
			Keep(() =>
			{
				RegisterPairs("Pair");
				// a.txt holds 3000 bytes and b.txt one byte, so sorting by size puts b.txt first.
				System.IO.File.WriteAllText(Path.Combine(dir, "Pair", "src", "a.txt"), new string('a', 3000));
				System.IO.File.WriteAllText(Path.Combine(dir, "Pair", "src", "b.txt"), "b");
				MainForm form = Start(true);
				ShowFirstPair(form);
				// The position of the size column in the current column set.
				int sizeColumn = MainForm.ListViewSetting.CurrentColumnSetInfo.ColumnList.FindIndex(c => c.Name == Res.GetString("FILEPROP_SIZE"));
				// The list and its sizes come from loading in the background.
				for (int i = 0; i < 100 && (form.MainListView.VirtualListSize < 2 || Enumerable.Range(0, 2).Any(n => form.MainListView.Items[n].SubItems[sizeColumn].Text == "")); i++)
				{
					// DoEvents lets the background load's results reach the list, for at most 100
					// rounds of 100 ms, until both rows show a size.
					Application.DoEvents();
					System.Threading.Thread.Sleep(100);
				}

				// Clicking the size column once sorts ascending: b.txt (1 byte), then a.txt (3000
				// bytes).
				Call(form.MainListView, "OnColumnClick", new ColumnClickEventArgs(sizeColumn));
				Assert.Equal(new[] { "b.txt", "a.txt" }, Shown(form));
				// The name column is dragged to the second place, then widened.
				ColumnHeader name = form.MainListView.Columns[0];
				// Mono's header drag ends in ReorderColumn, which raises ColumnReordered.
				Call(form.MainListView, "ReorderColumn", name, 1, true);
				// Stop closes the window, and closing stores the sort, the column order and the
				// widths.
				name.Width = 250;
				Stop(form);

				ListViewSetting saved = new ListViewSetting();
				string error;
				Assert.True(ListViewSetting.Load(ref saved, out error), error);
				// The saved file holds exactly one list and one column set; the list's sort column
				// is the size column.
				Assert.Equal(sizeColumn, saved.ListViews.Single().Second.SortFileColumn);
				ColumnInfo second = saved.ColumnSets.Single().ColumnList[1];
				// After the move, index 1 holds the name column at width 250.
				Assert.Equal(Res.GetString("FILEPROP_FILENAME") + " 250", second.Name + " " + second.Width);

				// The next start (a new process: no file read yet) shows the folder sorted by the sizes it reads.
				System.IO.File.WriteAllText(Path.Combine(dir, "Pair", "src", "a.txt"), "a");
				// The sizes are swapped, so the order a.txt, b.txt can only come from sizes read
				// again.
				System.IO.File.WriteAllText(Path.Combine(dir, "Pair", "src", "b.txt"), new string('b', 3000));
				// A new DataManager holds no file data from the first window.
				MainForm.ManageData = new DataManager();
				MainForm next = Start(false);
				ShowFirstPair(next);
				// Waits for the background load before the shown order is read.
				next.FileListViewManager.WaitAsync();
				Application.DoEvents();
				Assert.Equal(new[] { "a.txt", "b.txt" }, Shown(next));
				Stop(next);
			});
		}

		[Fact]
		public void RefreshShowsAFileAddedOnDisk()
		{
			Keep(() =>
			{
				RegisterPairs("Pair");
				System.IO.File.WriteAllText(Path.Combine(dir, "Pair", "src", "a.txt"), "a");
				MainForm form = Start(true);
				ShowFirstPair(form);
				// b.txt is written after the list has been shown, so only a refresh can bring it
				// in.
				System.IO.File.WriteAllText(Path.Combine(dir, "Pair", "src", "b.txt"), "b");

				form.mainMenuItem_Refresh.PerformClick();

				Assert.Equal(new[] { "a.txt", "b.txt" }, Shown(form));
				Stop(form);
			});
		}

		[Fact]
		public void ClearingTheCacheEmptiesTheIconAndThumbnailStore()
		{
			Keep(() =>
			{
				RegisterPairs("Pair");
				MainForm form = Start(true);
				ShowFirstPair(form);
				string png = Path.Combine(dir, "gone.png");
				// The icon is stored for the .zzz extension and the thumbnail for the png path,
				// both under "1". UpdateNow then writes them to the database before the cache is
				// cleared.
				SearchManager.Core.ImageCache.PutIcon(".zzz", "1", new byte[] { 1 });
				SearchManager.Core.ImageCache.PutThumbnail(png, "1", 0, new byte[] { 1 });
				SearchManager.Core.SQLite.UpdateNow();

				// The confirmation question is answered Yes; the message after it must be the
				// cache-cleared text.
				List<string> seen = Answer(((ToolStripMenuItem)Member(form, "mainMenuItem_ClearCache")).PerformClick, f => Click(f, "Yes"));

				Assert.Contains(seen, s => s.Contains(Res.GetString("MESSAGE_CASHCLEAR")));
				using (SearchManager.Core.ImageCache cache = new SearchManager.Core.ImageCache())
				{
					Assert.True(cache.Open());
					// a.zzz has the extension the icon was stored under, so a null result shows
					// the icon is gone.
					Assert.Null(cache.GetIcon("a.zzz"));
					Assert.Null(cache.GetThumbnail(png, "1", 0));
				}
				Stop(form);
			});
		}

		[Fact]
		public void ResettingTheListViewSettingsForgetsTheSort()
		{
			Keep(() =>
			{
				RegisterPairs("Pair");
				MainForm form = Start(true);
				ShowFirstPair(form);
				// Sorting by column 2 is stored in the current list info before the reset.
				form.FileListViewManager.Sort(2);
				Assert.Equal(2, MainForm.ListViewSetting.CurrentListViewInfo.SortFileColumn);

				// After the reset question is answered Yes, the sort column goes back to 0.
				Answer(((ToolStripMenuItem)Member(form, "mainMenuItem_ClearListViewSetting")).PerformClick, f => Click(f, "Yes"));

				Assert.Equal(0, MainForm.ListViewSetting.CurrentListViewInfo.SortFileColumn);
				Stop(form);
			});
		}

		/// <summary>On the Custom tab of the property panel, types the text into the named row's value and presses Apply.</summary>
		private static void ApplyCustomProperty(MainForm form, string name, string text)
		{
			PropertyPanel panel = (PropertyPanel)Member(form, "PropertyPanel");
			ListView list = (ListView)Member(panel, "PropListView");
			((ToolStripButton)Member(panel, "ToolButton_CustomProperty")).PerformClick();
			// Items[name] looks the row up by its key, not by its text.
			ListViewItem row = list.Items[name];
			row.Selected = true;
			Rectangle cell = row.SubItems[1].Bounds;
			// A left press 5 px right of and 2 px below the value cell's corner is sent through
			// the panel's MouseDown handler before the value is typed.
			Call(panel, "PropListView_MouseDown", list, new MouseEventArgs(MouseButtons.Left, 1, cell.X + 5, cell.Y + 2, 0));
			((TextBox)Member(panel, "TextBox_Value")).Text = text;
			((Button)Member(panel, "Button_Apply")).PerformClick();
		}

		[Fact]
		public void PropertyTabShowsTheFileAndApplyWritesACustomProperty()
		{
			Keep(() =>
			{
				RegisterPairs("Pair");
				string asm = Path.Combine(dir, "Pair", "src", "top.sldasm");
				// The file has one ref line and one prop line, and the test reads the prop line
				// back after Apply.
				System.IO.File.WriteAllLines(asm, new[] { "ref=part.sldprt", "prop:Material=Steel" });
				MainForm form = Start(true);
				ShowFirstPair(form);
				form.MainListView.Items[0].Selected = true;
				form.ShowPropertyTabPage();
				PropertyPanel panel = (PropertyPanel)Member(form, "PropertyPanel");
				ListView list = (ListView)Member(panel, "PropListView");
				// Some row of the panel must show the file name as its value.
				Assert.Contains(list.Items.Cast<ListViewItem>(), i => i.SubItems[1].Text == "top.sldasm");

				ApplyCustomProperty(form, "Material", "Brass");

				Assert.Contains("prop:Material=Brass", System.IO.File.ReadAllLines(asm));
				Stop(form);
			});
		}

		[Fact]
		public void ApplyOnThePropertyTabKeepsTheTimeOfADateProperty()
		{
			Keep(() =>
			{
				RegisterPairs("Pair");
				string doc = Path.Combine(dir, "Pair", "src", "plan.docx");
				// The smallest package that opens as a .docx: a zip holding only an empty content
				// types part.
				using (ZipArchive zip = new ZipArchive(System.IO.File.Create(doc), ZipArchiveMode.Create))
				using (StreamWriter types = new StreamWriter(zip.CreateEntry("[Content_Types].xml").Open()))
					types.Write("<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"/>");
				// The date carries a time of 14:30, so the check at the end covers more than the
				// day.
				DateTime due = new DateTime(2024, 5, 6, 14, 30, 0);
				Assert.True(FileIO.CustomProperty.SetAllPropertys(doc, new Hashtable { { "Due", due }, { "Owner", "Ann" } }));
				MainForm form = Start(true);
				ShowFirstPair(form);
				form.MainListView.Items[0].Selected = true;
				form.ShowPropertyTabPage();
				// Only Owner is changed; Due must come back unchanged.
				ApplyCustomProperty(form, "Owner", "Bob");

				Hashtable written = FileIO.CustomProperty.GetAllPropertys(doc);
				Assert.Equal("Bob", written["Owner"]);
				Assert.Equal(due, written["Due"]);
				Stop(form);
			});
		}

		[Fact]
		public void LicenceDialogFromHelpRefusesAKeyCode()
		{
			Keep(() =>
			{
				RegisterPairs("Pair");
				MainForm form = Start(true);

				List<string> seen = Answer(((ToolStripMenuItem)Member(form, "mainMenuItem_License")).PerformClick, f =>
				{
					// Any window other than the licence form (the refusal message) is answered OK.
					if (!(f is LicenseForm)) { Click(f, "OK"); return; }
					f.Controls["TextBox_LicenseCode"].Text = "ABCD-EFGH-1234";
					// Register is clicked with a code that is refused, and then the licence form
					// is closed.
					Click(f, "Register");
					f.Close();
				});

				// Exactly two windows open: the licence form first, then the message that refuses
				// the code.
				Assert.Equal(2, seen.Count);
				Assert.StartsWith("LicenseForm", seen[0]);
				Assert.Contains("not valid", seen[1]);
				Stop(form);
			});
		}

		[Fact]
		public void VersionDialogShowsTheProductVersion()
		{
			Keep(() =>
			{
				RegisterPairs("Pair");
				MainForm form = Start(true);

				List<string> seen = Answer(((ToolStripMenuItem)Member(form, "mainMenuItem_ShowVersion")).PerformClick, f => f.Close());

				// Version.ToString(3) gives major.minor.build, for example 2.5.1.
				Assert.Contains(seen, s => s.StartsWith("VersionInfoForm") && s.Contains(typeof(MainForm).Assembly.GetName().Version.ToString(3)));
				Stop(form);
			});
		}
	}
}
