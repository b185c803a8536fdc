/*
 * Exercises the settings dialogs by calling their non-public handlers through reflection, then
 * checks what they save, load back or refuse. The constructor makes sure this thread has a
 * MainForm and re-initialises its static system and list-view settings, so what one test adds does
 * not carry into the next. While code runs, Answer polls the open forms every 50 ms: a form of the
 * asked type goes to fill, and any other form is recorded and answered with Yes, then OK, or else
 * closed. Each test gets its own temporary folder, which Dispose deletes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SearchManager.Control;
using SearchManager.Form;
using SearchManager.ManageData;
using Xunit;

namespace SearchManager.Tests
{
	/// <summary>
	/// The settings dialogs, driven through the forms' own handlers; each dialog the code opens is
	/// answered by a timer, as a user would.
	/// </summary>
	[Collection("WinForms")]
	public class SettingsFormTests : IDisposable
	{
		/// <summary>
		/// A fresh, randomly named folder for each test instance.
		/// </summary>
		private readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "sm_settings_" + Guid.NewGuid().ToString("N"))).FullName;

		public SettingsFormTests()
		{
			// MainForm.Instance owns the message boxes and the static settings; it is built, not shown.
			if (MainForm.Instance == null || MainForm.Instance.InvokeRequired) new MainForm();
			// The settings are static and shared by every test in the collection, so they are
			// re-initialised here for each test.
			MainForm.SystemSetting.Initialize();
			MainForm.ListViewSetting.Initialize();
		}

		public void Dispose()
		{
			Directory.Delete(dir, true);
		}

		/// <summary>
		/// Creates the folder if it is missing and returns its full path.
		/// </summary>
		private string Folder(string name)
		{
			return Directory.CreateDirectory(Path.Combine(dir, name)).FullName;
		}

		private static T Field<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
		}

		/// <summary>
		/// Calls an event handler with the given sender and EventArgs.Empty.
		/// </summary>
		private static void Call(object o, string handler, object sender = null)
		{
			o.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, new object[] { sender, EventArgs.Empty });
		}

		/// <summary>
		/// Runs code; a dialog of type T that it opens is filled by fill (if given), and every other dialog
		/// (message boxes) is answered Yes or OK. Returns the texts of those message boxes.
		/// </summary>
		private static List<string> Answer<T>(Action<T> fill, Action code) where T : System.Windows.Forms.Form
		{
			List<string> messages = new List<string>();
			// Each form is handled only once, even though every tick walks OpenForms again.
			HashSet<System.Windows.Forms.Form> seen = new HashSet<System.Windows.Forms.Form>();
			using (Timer timer = new Timer() { Interval = 50 })
			{
				timer.Tick += delegate
				{
					foreach (System.Windows.Forms.Form f in Application.OpenForms.Cast<System.Windows.Forms.Form>().ToList())
					{
						if (!f.Visible || !seen.Add(f)) continue;
						// fill is expected to close its form itself, for example through
						// AcceptButton, so the loop only continues here.
						if (fill != null && f is T) { fill((T)f); continue; }
						messages.Add(string.Join(" ", f.Controls.Cast<System.Windows.Forms.Control>().Select(c => c.Text)));
						// Yes is preferred over OK, so a Yes/No question is answered Yes.
						Button button = f.Controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "Yes")
							?? f.Controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "OK");
						if (button != null) button.PerformClick(); else f.Close();
					}
				};
				timer.Start();
				// The timer ticks only while code pumps messages, such as inside ShowDialog or a
				// message box.
				code();
			}
			return messages;
		}

		private void AddPair(SystemSettingForm form, string name, string src, string work)
		{
			// The Add button's handler opens the add dialog; fill sets the name and both folders
			// and accepts.
			Answer<AddManageFolderForm>(f => { f.RootName = name; f.SrcPath = src; f.WorkPath = work; f.AcceptButton.PerformClick(); },
				() => Call(form, "Button_SearchManager_Add_Click"));
		}

		[Fact]
		public void SystemSetting_TwoPairsAndManageMode_AreSavedAndLoadedBack()
		{
			string file = Path.Combine(dir, "SystemSetting.xml");
			using (SystemSettingForm form = new SystemSettingForm())
			{
				// The new form's settings are saved and read back before any pairs are added.
				Assert.True(form.SaveFile(file));
				Assert.True(form.LoadFile(file));
				AddPair(form, "Drawings", Folder("src1"), Folder("work1"));
				AddPair(form, "Parts", Folder("src2"), Folder("work2"));
				Field<RadioButton>(form, "radioButton_Manage").Checked = true;
				Assert.True(form.SaveFile(file));
			}

			SystemSetting loaded = new SystemSetting();
			string error;
			Assert.True(SystemSetting.Load(file, ref loaded, out error), error);
			Assert.Equal(eAppMode.Manage, loaded.AppMode);
			Assert.Equal(new[] { "Drawings", "Parts" }, loaded.SearchManagerList.Select(p => p.Name));
			// Stored folders may end in a separator, so it is trimmed before comparing.
			Assert.Equal(Path.Combine(dir, "src2"), loaded.SearchManagerList[1].SrcFolder.TrimEnd('/', '\\'));
			Assert.Equal(Path.Combine(dir, "work1"), loaded.SearchManagerList[0].WorkFolder.TrimEnd('/', '\\'));
		}

		[Fact]
		public void SystemSetting_LinkExcludeSearchAndPropertyPages_AreSavedAndLoadedBack()
		{
			string file = Path.Combine(dir, "SystemSetting.xml");
			using (SystemSettingForm form = new SystemSettingForm())
			{
				Assert.True(form.SaveFile(file));
				Assert.True(form.LoadFile(file));
				AddPair(form, "Drawings", Folder("src"), Folder("work"));
				// The extension is typed without a dot and the linked one with a dot; after
				// loading, both are expected to begin with one.
				Answer<AddLinkExtForm>(f => { f.Ext = "slddrw"; f.LinkExt = ".pdf"; f.AcceptButton.PerformClick(); }, () => Call(form, "Button_FileLink_Add_Click"));
				Answer<AddExclusionFileForm>(f => { f.Pattern = "*.bak"; f.AcceptButton.PerformClick(); }, () => Call(form, "Button_ExcFile_Add_Click"));
				// The search string is the single character "|", and it is expected back
				// unchanged.
				Answer<AddSearchFile>(f => { Field<TextBox>(f, "TextBox_STR").Text = "|"; f.AcceptButton.PerformClick(); }, () => Call(form, "Button_FileSearch_Add_Click"));
				Field<TextBox>(form, "TextBox_CustomPropName").Text = "Project";
				Call(form, "Button_AddCustomProp_Click");
				Field<CheckBox>(form, "CheckBox_ExcFile_HideFile").Checked = true;
				Assert.True(form.SaveFile(file));
			}

			SystemSetting loaded = new SystemSetting();
			string error;
			Assert.True(SystemSetting.Load(file, ref loaded, out error), error);
			LINKEXT link = Assert.Single(loaded.FileLinkList);
			Assert.Equal(".slddrw", link.Ext);
			Assert.Equal(".pdf", link.LinkExt);
			Assert.Equal(new[] { "*.bak" }, loaded.FileExcList);
			Assert.Equal(new[] { "|" }, loaded.FileSaerch);
			Assert.Equal(new[] { "Project" }, loaded.OfficePropList);
			Assert.True(loaded.ExcludeHiddenFile);
		}

		[Fact]
		public void SystemSetting_SameLinkTwice_IsRefused()
		{
			using (SystemSettingForm form = new SystemSettingForm())
			{
				for (int i = 0; i < 2; i++)
				{
					// Both rounds enter the same pair, ".SLDDRW" with "pdf"; the second is refused
					// by a message, which Answer answers OK.
					Answer<AddLinkExtForm>(f => { f.Ext = ".SLDDRW"; f.LinkExt = "pdf"; f.AcceptButton.PerformClick(); }, () => Call(form, "Button_FileLink_Add_Click"));
				}
				Assert.Single(Field<ListView>(form, "ListView_FileLink").Items);
			}
		}

		[Fact]
		public void AddManageFolderForm_FolderInsideAnotherPair_IsRefused()
		{
			string src = Folder("src");
			using (AddManageFolderForm form = new AddManageFolderForm())
			{
				form.SearchManagerList.Add(new FOLDERPAIR() { Name = "Drawings", SrcFolder = src, WorkFolder = Folder("work") });
				form.RootName = "Inner";
				// src/sub lies inside the existing pair's source folder.
				form.SrcPath = Folder(Path.Combine("src", "sub"));
				form.WorkPath = Folder("work2");
				// fill is null, and the form itself is never shown, so only the refusal message is
				// answered.
				List<string> messages = Answer<AddManageFolderForm>(null, () => Call(form, "OKButton_Click"));
				Assert.Single(messages);
				Assert.NotEqual(DialogResult.OK, form.DialogResult);
			}
		}

		[Fact]
		public void AddManageFolderForm_BrowsedSourceFolder_NamesThePair()
		{
			using (AddManageFolderForm form = new AddManageFolderForm())
			{
				form.SrcPath = Folder("Drawings");
				// The folder browser opens on the folder typed in, and OK takes it.
				Answer<AddManageFolderForm>(null, () => Call(form, "NetworkRefButton_Click"));
				Assert.Equal("Drawings", form.RootName);
			}
		}

		[Fact]
		public void AddLinkExtForm_EmptyLinkedExtension_IsRefused()
		{
			using (AddLinkExtForm form = new AddLinkExtForm())
			{
				form.Ext = "slddrw";
				// With no linked extension, exactly one message appears, and the form is not
				// accepted.
				Assert.Single(Answer<AddLinkExtForm>(null, () => Call(form, "OK_Button_Click")));
				Assert.NotEqual(DialogResult.OK, form.DialogResult);
			}
		}

		[Fact]
		public void UserSetting_OK_WritesTheChosenOptions()
		{
			// Starting from false shows that the dialog is what set the option.
			MainForm.UserSetting.Hide_Download = false;
			Answer<UserSettingForm>(f =>
			{
				Field<CheckBox>(f, "CheckBox_Hide_Download").Checked = true;
				Field<NumericUpDown>(f, "NumericTimeout").Value = 42;
				Field<RadioButton>(f, "RadioButton_LargeIcon").Checked = true;
				f.AcceptButton.PerformClick();
			}, () =>
			{
				using (UserSettingForm form = new UserSettingForm())
				{
					// ShowDialog's modal loop is where the timer ticks and fill runs.
					Assert.Equal(DialogResult.OK, form.ShowDialog());
				}
			});
			Assert.True(MainForm.UserSetting.Hide_Download);
			Assert.Equal(42, MainForm.UserSetting.SearchTimeout);
			// The large icon option is stored as the sub-list's view type, eLarge.
			Assert.Equal(Common.eFileListViewType.eLarge, MainForm.UserSetting.SubListViewType);
		}

		[Fact]
		public void ColumnSet_CreateSetDefaultAndDelete_ThroughTheColumnMenu()
		{
			ColumnSetMenu menu = new ColumnSetMenu();
			ColumnSetInfo current = MainForm.ListViewSetting.CurrentColumnSetInfo;
			// The Save handler asks for a name through InputNameForm; the new set must copy the
			// current set's column names in order.
			Answer<InputNameForm>(f => { f.InputName = "Mine"; f.AcceptButton.PerformClick(); }, () => Call(menu, "Save_Click"));
			ColumnSetInfo mine = MainForm.ListViewSetting.ColumnSets.Single(c => c.Name == "Mine");
			Assert.Equal(current.ColumnList.Select(c => c.Name), mine.ColumnList.Select(c => c.Name));

			// The menu item's Tag carries the column set; any question that comes up is answered
			// Yes or OK.
			Answer<System.Windows.Forms.Form>(null, () => Call(menu, "DefaultColumnSet_Click", new ToolStripMenuItem() { Tag = mine }));
			Assert.Same(mine, ListViewSetting.Default);

			string file = Path.Combine(dir, "ListViewSetting.xml");
			ListViewSetting loaded = new ListViewSetting();
			string error;
			Assert.True(Common.FileIO.Save_ListViewSetting(file, MainForm.ListViewSetting, out error), error);
			Assert.True(Common.FileIO.Load_ListViewSetting(file, ref loaded, out error), error);
			// Saving to a file and loading back keeps the Default flag on "Mine".
			Assert.True(loaded.ColumnSets.Single(c => c.Name == "Mine").Default);

			Answer<System.Windows.Forms.Form>(null, () => Call(menu, "DeleteColumnSet_Click", new ToolStripMenuItem() { Tag = mine }));
			Assert.DoesNotContain(mine, MainForm.ListViewSetting.ColumnSets);
		}

		[Fact]
		public void ColumnSet_SameNameTwice_IsRefusedByInputNameForm()
		{
			// The set added here stays until the next test's constructor re-initialises the
			// settings.
			MainForm.ListViewSetting.ColumnSets.Add(new ColumnSetInfo() { Name = "Mine" });
			using (InputNameForm form = new InputNameForm())
			{
				form.TextFormat = Properties.Resources.TEXT_NEW_COLUMNSETNAME;
				form.InputName = "Mine";
				// The taken name draws one message, and the form is not accepted.
				Assert.Single(Answer<InputNameForm>(null, () => Call(form, "Button_OK_Click")));
				Assert.NotEqual(DialogResult.OK, form.DialogResult);
			}
		}

		[Fact]
		public void EditColumnForm_AddedColumn_IsStoredInTheCurrentColumnSet()
		{
			string added = null;
			Answer<EditColumnForm>(f =>
			{
				ListView usable = Field<ListView>(f, "ListView_FileProp_Usable");
				usable.Items[0].Selected = true;
				// The usable item's Tag holds the column name, which is looked for in the current
				// set afterwards.
				added = (string)usable.Items[0].Tag;
				Field<Button>(f, "Button_Column_Add").PerformClick();
				Field<Button>(f, "OK_Button").PerformClick();
			}, () =>
			{
				// The form edits the current column set itself, so OK changes it directly.
				using (EditColumnForm form = new EditColumnForm() { EditInfo = MainForm.ListViewSetting.CurrentColumnSetInfo })
				{
					Assert.Equal(DialogResult.OK, form.ShowDialog());
				}
			});
			Assert.Contains(added, MainForm.ListViewSetting.CurrentColumnSetInfo.ColumnList.Select(c => c.Name));
		}
	}
}
