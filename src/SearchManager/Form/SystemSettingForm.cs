/*
 * Edits the application's system settings, held in the shared MainForm.SystemSetting object,
 * through six pages whose tab headers are hidden, so the user moves between them with a contents
 * list and Back/Next buttons. Control flows contents list → tab control → a page handler that
 * adjusts columns, visibility, focus and the navigation buttons. LoadFile fills the page controls
 * from a settings file, and SaveFile writes them back. OK validates, checks search indexing, and
 * then saves. When the settings file does not exist yet, the close box is hidden and OK stays
 * disabled until the last page is reached, so a first setup walks through every page.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SearchManager.Form
{
	public partial class SystemSettingForm
	{
		public SystemSettingForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Returns false when the file could not be read, but still refills every list from
		/// whatever MainForm.SystemSetting then holds, so the form is never left half-populated.
		/// </summary>
		public bool LoadFile( string filepath )
		{
			bool result = true;
			// A flat-button tab strip with a zero-width, one-pixel-high item size hides the tab
			// headers; page changes come only from listBoxContents.
			this.TabControl_Setting.Appearance = TabAppearance.FlatButtons;
			this.TabControl_Setting.ItemSize = new System.Drawing.Size( 0, 1 );
			this.TabControl_Setting.SizeMode = TabSizeMode.Fixed;
			// Cleared first because the loops below only add, and this method runs again whenever
			// another file is chosen or a failed load is rolled back.
			this.ListView_ExcFile.Items.Clear();
			this.ListView_FileLink.Items.Clear();
			this.Listview_FileSearch.Items.Clear();
			this.ListView_SearchManager.Items.Clear();
			this.ListView_CustomProperty.Items.Clear();
			this.ListView_SearchManagerProperty.Items.Clear();

			string errorMessage;
			// The load writes into the shared MainForm.SystemSetting by reference, so other forms
			// reading it see the new values as soon as this returns.
			if ( !ManageData.SystemSetting.Load( filepath, ref MainForm.SystemSetting, out errorMessage ) ) {
				Dialog.MessageTaskDialog.ShowErrorMessage( this, errorMessage );
				result = false;
			}

			// Rows lacking a name or source folder are dropped; the three columns are name, source
			// folder and work folder, and SaveFile and the OK checks read them back by these
			// positions.
			foreach ( ManageData.FOLDERPAIR pair in MainForm.SystemSetting.SearchManagerList ) {
				if ( !string.IsNullOrEmpty( pair.Name ) && !string.IsNullOrEmpty( pair.SrcFolder ) ) {
					string[] columns = new string[] { pair.Name, pair.SrcFolder, pair.WorkFolder };
					this.ListView_SearchManager.Items.Add( new ListViewItem( columns ) );
				}
			}
			foreach ( ManageData.LINKEXT link in MainForm.SystemSetting.FileLinkList ) {
				if ( !string.IsNullOrEmpty( link.Ext ) && !string.IsNullOrEmpty( link.LinkExt ) ) {
					string[] columns = new string[] { link.Ext, link.LinkExt };
					this.ListView_FileLink.Items.Add( new ListViewItem( columns ) );
				}
			}
			foreach ( string search in MainForm.SystemSetting.FileSaerch ) {
				if ( !string.IsNullOrEmpty( search ) ) {
					this.Listview_FileSearch.Items.Add( new ListViewItem( search ) );
				}
			}
			foreach ( string pattern in MainForm.SystemSetting.FileExcList ) {
				if ( !string.IsNullOrEmpty( pattern ) ) {
					this.ListView_ExcFile.Items.Add( new ListViewItem( pattern ) );
				}
			}
			foreach ( string prop in MainForm.SystemSetting.OfficePropList ) {
				if ( !string.IsNullOrEmpty( prop ) ) {
					this.ListView_CustomProperty.Items.Add( new ListViewItem( prop ) );
				}
			}
			foreach ( string prop in MainForm.SystemSetting.CsMgrPropList ) {
				// Each row shows a display name but keeps the raw property name in Tag; a property
				// with no display name is not listed at all.
				if ( !string.IsNullOrEmpty( prop ) ) {
					string displayName = Common.Utility.GetDisplayPropertyName( prop );
					if ( displayName.Length != 0 ) {
						ListViewItem item = this.ListView_SearchManagerProperty.Items.Add( new ListViewItem( displayName ) );
						item.Tag = prop;
					}
				}
			}

			// The inner assignment sets the search-only button, and the manage button gets the
			// opposite, so exactly one is checked whatever state the designer left.
			this.radioButton_Manage.Checked = !( this.radioButton_SearchOnly.Checked = MainForm.SystemSetting.AppMode == ManageData.eAppMode.SearchOnly );
			this.CheckBox_NotChangeTimeSWRef.Checked = MainForm.SystemSetting.NotChangeTimeSWRef;
			this.CheckBox_SearchManager_ShowCheckinComment.Checked = MainForm.SystemSetting.ShowCheckinComment;
			this.CheckBox_SearchManager_CheckoutReadOnly.Checked = MainForm.SystemSetting.ChangeReadOnlyCheckout;
			this.CheckBox_ExcFile_HideFile.Checked = MainForm.SystemSetting.ExcludeHiddenFile;
			this.CheckBox_ExcFile_SystemFile.Checked = MainForm.SystemSetting.ExcludeSystemFile;
			// A stored time earlier than the picker's minimum would make the assignment throw, so
			// in that case the picker keeps its current value (the designer starts it at 1 Jan
			// 1995).
			if ( MainForm.SystemSetting.MinSearchTime >= DateTimePicker.MinimumDateTime ) {
				this.DateTime_MinSearch.Value = MainForm.SystemSetting.MinSearchTime;
			}
			// Builds the text "yyyy/12/31" for the current year and parses it, letting the user
			// pick any date up to the end of this year.
			this.DateTime_MinSearch.MaxDate = DateTime.Parse( string.Format( "{0}/12/31", DateTime.Now.Year ) );
			// Selecting the first contents entry also moves the tab control to the first page
			// through listBoxContents_SelectedIndexChanged.
			this.listBoxContents.SelectedIndex = 0;
			// The same flag drives OK and the close box: both are off for a file that does not
			// exist yet, and the tab handler then enables OK only on the last page.
			this.OK_Button.Enabled = this.ControlBox = Common.FileIO.IsExists( filepath );
			// Set here directly as well as in the tab handler, so it is correct even if selecting
			// page 0 raised no change event.
			this.Back_Button.Enabled = false;
			return result;
		}

		private bool SearchOnly
		{
			get { return this.radioButton_SearchOnly.Checked; }
		}

		/// <summary>
		/// Contents entries and tab pages are kept in the same order, so the list index is used as
		/// the tab index unchanged.
		/// </summary>
		private void listBoxContents_SelectedIndexChanged( object sender, EventArgs e )
		{
			this.TabControl_Setting.SelectedIndex = ( (ListBox)sender ).SelectedIndex;
		}

		/// <summary>
		/// Rebuilds MainForm.SystemSetting from the controls and then writes it to filepath; the
		/// shared object is updated even when the write fails.
		/// </summary>
		public bool SaveFile( string filepath )
		{
			// The loops below only append to the lists, so they depend on this call leaving the
			// lists empty.
			MainForm.SystemSetting.Initialize();

			// Only the folder-pair list is locked while it is refilled; the other lists are filled
			// without a lock.
			lock ( MainForm.SystemSetting.SearchManagerList ) {
				foreach ( ListViewItem item in this.ListView_SearchManager.Items ) {
					if ( !string.IsNullOrEmpty( item.SubItems[0].Text ) && !string.IsNullOrEmpty( item.SubItems[1].Text ) ) {
						ManageData.FOLDERPAIR pair = new ManageData.FOLDERPAIR();
						pair.Name = item.SubItems[0].Text;
						pair.SrcFolder = item.SubItems[1].Text;
						// In search-only mode the work folder is stored as empty, whatever the
						// third column holds.
						pair.WorkFolder = SearchOnly ? string.Empty : item.SubItems[2].Text;
						MainForm.SystemSetting.SearchManagerList.Add( pair );
					}
				}
			}
			foreach ( ListViewItem item in this.Listview_FileSearch.Items ) {
				if ( !string.IsNullOrEmpty( item.SubItems[0].Text ) ) {
					MainForm.SystemSetting.FileSaerch.Add( item.SubItems[0].Text );
				}
			}
			foreach ( ListViewItem item in this.ListView_FileLink.Items ) {
				if ( !string.IsNullOrEmpty( item.SubItems[0].Text ) && !string.IsNullOrEmpty( item.SubItems[1].Text ) ) {
					ManageData.LINKEXT link = new ManageData.LINKEXT();
					link.Ext = item.SubItems[0].Text;
					link.LinkExt = item.SubItems[1].Text;
					MainForm.SystemSetting.FileLinkList.Add( link );
				}
			}
			foreach ( ListViewItem item in this.ListView_ExcFile.Items ) {
				if ( !string.IsNullOrEmpty( item.SubItems[0].Text ) ) {
					MainForm.SystemSetting.FileExcList.Add( item.SubItems[0].Text );
				}
			}
			foreach ( ListViewItem item in this.ListView_CustomProperty.Items ) {
				if ( !string.IsNullOrEmpty( item.SubItems[0].Text ) ) {
					MainForm.SystemSetting.OfficePropList.Add( item.SubItems[0].Text );
				}
			}
			MainForm.SystemSetting.AppMode = this.radioButton_SearchOnly.Checked ? ManageData.eAppMode.SearchOnly : ManageData.eAppMode.Manage;
			MainForm.SystemSetting.NotChangeTimeSWRef = this.CheckBox_NotChangeTimeSWRef.Checked;
			MainForm.SystemSetting.ShowCheckinComment = this.CheckBox_SearchManager_ShowCheckinComment.Checked;
			MainForm.SystemSetting.ChangeReadOnlyCheckout = this.CheckBox_SearchManager_CheckoutReadOnly.Checked;
			MainForm.SystemSetting.ExcludeHiddenFile = this.CheckBox_ExcFile_HideFile.Checked;
			MainForm.SystemSetting.ExcludeSystemFile = this.CheckBox_ExcFile_SystemFile.Checked;
			MainForm.SystemSetting.MinSearchTime = this.DateTime_MinSearch.Value;

			string errorMessage;
			if ( !ManageData.SystemSetting.Save( filepath, MainForm.SystemSetting, out errorMessage ) ) {
				// The path is appended to the store's message so the user can see which file
				// failed.
				Dialog.MessageTaskDialog.ShowErrorMessage( this, errorMessage + filepath );
				return false;
			}
			return true;
		}

		/// <summary>
		/// Runs once when the dialog first appears: it finds the current settings file, shows the
		/// path, and loads it.
		/// </summary>
		private void SystemSettingForm_Shown( object sender, EventArgs e )
		{
			string filePath;
			string errorMessage;
			if ( !ManageData.SystemSetting.GetSystemSettingFilePath( out filePath, out errorMessage ) ) {
				// The returned path is used below even when the lookup reports an error, so
				// LoadFile then simply fails on it.
				Dialog.MessageTaskDialog.ShowErrorMessage( this, errorMessage );
			}
			this.TextBox_SystemSettingFile.Text = filePath;
			// LoadFile already shows its own error, so a failed load produces two messages: the
			// specific one and this general one.
			if ( !LoadFile( this.TextBox_SystemSettingFile.Text ) ) {
				Dialog.MessageTaskDialog.ShowErrorMessage( this, Properties.Resources.MESSAGE_FAILED_SYSSETTING_LOAD );
			}
		}

		/// <summary>
		/// Picks a settings file: an existing file is loaded into the form, and a new name gets the
		/// current form contents saved to it.
		/// </summary>
		private void Button_RefFile_Click( object sender, EventArgs e )
		{
			List<string> files;
			// The dialog opens in the folder of the current settings file and returns its
			// selection through files.
			if ( !Common.Utility.ShowFileDialog( this, Properties.Resources.FORMTITLE_CREATEOPEN_SYSSETTINGFILE, Common.Utility.GetParentPath( this.TextBox_SystemSettingFile.Text ), Properties.Resources.FILTER_SYSSETTINGFILE, false, true, out files ) ) {
				return;
			}
			if ( files.Count == 0 ) {
				return;
			}
			if ( Common.FileIO.IsExists( files[0] ) ) {
				// LoadFile has already cleared every list, so on failure the previous file (still
				// in the text box) is loaded again to bring the form back to where it was.
				if ( !LoadFile( files[0] ) ) {
					Dialog.MessageTaskDialog.ShowErrorMessage( this, Properties.Resources.MESSAGE_FAILED_SYSSETTING_LOAD );
					LoadFile( this.TextBox_SystemSettingFile.Text );
					return;
				}
			}
			else if ( !SaveFile( files[0] ) ) {
				Dialog.MessageTaskDialog.ShowErrorMessage( this, Properties.Resources.MESSAGE_FAILED_SYSSETTING_SAVE );
				return;
			}
			// The path is shown only after the load or save succeeded, so the text box always
			// names a file that holds the form's contents.
			this.TextBox_SystemSettingFile.Text = files[0];
		}

		/// <summary>
		/// OK_Button closes with DialogResult.OK, set only after every check and the save pass
		/// (Mono closes a modal form as soon as it is set). Each failed check leaves it None to keep
		/// the dialog open, and then jumps to the page that holds the problem (0 is General, 1 is
		/// Manage).
		/// </summary>
		private void OKButton_Click( object sender, EventArgs e )
		{
			if ( this.TextBox_SystemSettingFile.Text.Length == 0 ) {
				Dialog.MessageTaskDialog.ShowWarningMessage( this, Properties.Resources.MESSAGE_NOTINPUT_SYSFILEPATH );
				this.DialogResult = DialogResult.None;
				this.listBoxContents.SelectedIndex = 0;
				return;
			}
			if ( this.ListView_SearchManager.Items.Count == 0 ) {
				Dialog.MessageTaskDialog.ShowWarningMessage( this, Properties.Resources.MESSAGE_NOTINPUT_MGRLIST );
				this.DialogResult = DialogResult.None;
				this.listBoxContents.SelectedIndex = 1;
				return;
			}
			if ( !SearchOnly ) {
				foreach ( ListViewItem item in this.ListView_SearchManager.Items ) {
					if ( string.IsNullOrEmpty( item.SubItems[2].Text ) ) {
						Dialog.MessageTaskDialog.ShowWarningMessage( this, Properties.Resources.MESSAGE_NOTINPUT_WRKLIST );
						this.DialogResult = DialogResult.None;
						this.listBoxContents.SelectedIndex = 1;
						return;
					}
				}
			}

			string errorMessage;
			// The settings path is recorded before the index check and the save, so it stays
			// changed even if either of those fails afterwards.
			if ( !ManageData.SystemSetting.SetSystemSettingFilePath( this.TextBox_SystemSettingFile.Text, out errorMessage ) ) {
				Dialog.MessageTaskDialog.ShowErrorMessage( this, errorMessage );
				this.DialogResult = DialogResult.None;
				return;
			}

			List<ManageData.FOLDERPAIR> pairs = new List<ManageData.FOLDERPAIR>();
			// Work folders are copied as entered, even in search-only mode, unlike SaveFile, which
			// blanks them.
			foreach ( ListViewItem item in this.ListView_SearchManager.Items ) {
				if ( !string.IsNullOrEmpty( item.SubItems[0].Text ) && !string.IsNullOrEmpty( item.SubItems[1].Text ) ) {
					ManageData.FOLDERPAIR pair = new ManageData.FOLDERPAIR();
					pair.Name = item.SubItems[0].Text;
					pair.SrcFolder = item.SubItems[1].Text;
					pair.WorkFolder = item.SubItems[2].Text;
					pairs.Add( pair );
				}
			}

			string notIndexedPath;
			// On failure notIndexedPath names the folder that is not indexed, and the dialog stays
			// open so the user can change the list.
			if ( !new ManageData.WindowsSearch().CheckSearchDirectoryIndex( pairs.ToArray(), out notIndexedPath ) ) {
				Dialog.MessageTaskDialog.ShowWarningMessage( this, string.Format( Properties.Resources.MESSAGE_INDEXES_NOTCREATED, notIndexedPath ) );
				this.DialogResult = DialogResult.None;
				return;
			}
			if ( !SaveFile( this.TextBox_SystemSettingFile.Text ) ) {
				Dialog.MessageTaskDialog.ShowErrorMessage( this, Properties.Resources.MESSAGE_FAILED_SYSSETTING_SAVE );
				this.DialogResult = DialogResult.None;
			}
			else {
				this.DialogResult = DialogResult.OK;
			}
		}

		private void Button_SearchManager_Add_Click( object sender, EventArgs e )
		{
			// Every current row is handed to the child dialog; a row is added only when that
			// dialog returns OK.
			using ( AddManageFolderForm form = new AddManageFolderForm() ) {
				foreach ( ListViewItem item in this.ListView_SearchManager.Items ) {
					ManageData.FOLDERPAIR pair = new ManageData.FOLDERPAIR();
					pair.Name = item.SubItems[0].Text;
					pair.SrcFolder = item.SubItems[1].Text;
					pair.WorkFolder = item.SubItems[2].Text;
					form.SearchManagerList.Add( pair );
				}
				form.SearchOnly = SearchOnly;
				if ( form.ShowDialog( this ) == DialogResult.OK ) {
					string[] columns = new string[] { form.RootName, form.SrcPath, form.WorkPath };
					this.ListView_SearchManager.Items.Add( new ListViewItem( columns ) );
				}
			}
		}

		private void Button_SearchManager_Edit_Click( object sender, EventArgs e )
		{
			ListView.SelectedListViewItemCollection selected = this.ListView_SearchManager.SelectedItems;
			if ( selected.Count != 1 ) {
				return;
			}
			ListViewItem target = selected[0];
			if ( target == null ) {
				return;
			}
			using ( AddManageFolderForm form = new AddManageFolderForm() ) {
				// All rows except the one being edited are handed over, so the edited entry is not
				// among the rows the child dialog receives.
				foreach ( ListViewItem item in this.ListView_SearchManager.Items ) {
					if ( target != item ) {
						ManageData.FOLDERPAIR pair = new ManageData.FOLDERPAIR();
						pair.Name = item.SubItems[0].Text;
						pair.SrcFolder = item.SubItems[1].Text;
						pair.WorkFolder = item.SubItems[2].Text;
						form.SearchManagerList.Add( pair );
					}
				}
				form.RootName = target.SubItems[0].Text;
				form.SrcPath = target.SubItems[1].Text;
				form.WorkPath = target.SubItems[2].Text;
				form.SearchOnly = SearchOnly;
				if ( form.ShowDialog( this ) == DialogResult.OK ) {
					target.SubItems[0].Text = form.RootName;
					target.SubItems[1].Text = form.SrcPath;
					target.SubItems[2].Text = form.WorkPath;
				}
			}
		}

		private void Button_SearchManager_Delete_Click( object sender, EventArgs e )
		{
			if ( this.ListView_SearchManager.SelectedItems.Count == 0 ) {
				return;
			}
			if ( !Dialog.MessageTaskDialog.ShowQuestionMessage( this, Properties.Resources.MESSAGE_DELETE_LISTITEM ) ) {
				return;
			}
			// The designer sets MultiSelect off, so at most one row is removed here.
			foreach ( ListViewItem item in this.ListView_SearchManager.SelectedItems ) {
				item.Remove();
			}
		}

		private void Button_SearchManager_MoveUp_Click( object sender, EventArgs e )
		{
			// Moves a row up by inserting a copy one place above and removing the original; for
			// example, a row at index 3 gets its copy inserted at 2, pushing the original to 4,
			// which is then removed, leaving the copy at 2. The loop stops after one move because
			// the selection has changed.
			foreach ( ListViewItem item in this.ListView_SearchManager.SelectedItems ) {
				if ( item.Index > 0 ) {
					string[] columns = new string[] { item.SubItems[0].Text, item.SubItems[1].Text, item.SubItems[2].Text };
					ListViewItem inserted = this.ListView_SearchManager.Items.Insert( item.Index - 1, new ListViewItem( columns ) );
					if ( inserted != null ) {
						item.Remove();
						inserted.Selected = true;
						break;
					}
				}
			}
			// Clicking the button took focus from the list, so it is given back and the new
			// selection stays highlighted.
			this.ListView_SearchManager.Focus();
		}

		private void Button_SearchManager_MoveDown_Click( object sender, EventArgs e )
		{
			foreach ( ListViewItem item in this.ListView_SearchManager.SelectedItems ) {
				// The last row has nothing below it to swap with, so it is skipped.
				if ( item.Index + 1 < this.ListView_SearchManager.Items.Count ) {
					string[] columns = new string[] { item.SubItems[0].Text, item.SubItems[1].Text, item.SubItems[2].Text };
					// The copy goes in after the next row, at index + 2. Removing the original
					// then shifts the copy up one place: a row at 3 is copied to 5, the original
					// is removed, and the copy ends at 4.
					ListViewItem inserted = this.ListView_SearchManager.Items.Insert( item.Index + 2, new ListViewItem( columns ) );
					if ( inserted != null ) {
						item.Remove();
						inserted.Selected = true;
						break;
					}
				}
			}
			this.ListView_SearchManager.Focus();
		}

		private void Button_FileSearch_Add_Click( object sender, EventArgs e )
		{
			using ( AddSearchFile form = new AddSearchFile() ) {
				if ( form.ShowDialog( this ) == DialogResult.OK ) {
					string[] columns = new string[] { form.STR };
					foreach ( ListViewItem item in this.Listview_FileSearch.Items ) {
						// The comparison ignores case, so "ABC" is refused when "abc" is already
						// listed.
						if ( string.Compare( form.STR, item.SubItems[0].Text, true ) == 0 ) {
							Dialog.MessageTaskDialog.ShowWarningMessage( this, Properties.Resources.MESSAGE_REGISTED_SEPA );
							return;
						}
					}
					this.Listview_FileSearch.Items.Add( new ListViewItem( columns ) );
				}
			}
		}

		private void Button_FileSearch_Delete_Click( object sender, EventArgs e )
		{
			if ( this.Listview_FileSearch.SelectedItems.Count == 0 ) {
				return;
			}
			if ( !Dialog.MessageTaskDialog.ShowQuestionMessage( this, Properties.Resources.MESSAGE_DELETE_LISTITEM ) ) {
				return;
			}
			foreach ( ListViewItem item in this.Listview_FileSearch.SelectedItems ) {
				item.Remove();
			}
		}

		private void Button_FileLink_Add_Click( object sender, EventArgs e )
		{
			using ( AddLinkExtForm form = new AddLinkExtForm() ) {
				if ( form.ShowDialog( this ) == DialogResult.OK ) {
					string[] columns = new string[] { form.Ext, form.LinkExt };
					foreach ( ListViewItem item in this.ListView_FileLink.Items ) {
						// An entry is a duplicate only when both the extension and the linked
						// extension match, ignoring case; one extension may appear with several
						// different links.
						if ( item.SubItems.Count >= 2 && string.Compare( form.Ext, item.SubItems[0].Text, true ) == 0 && string.Compare( form.LinkExt, item.SubItems[1].Text, true ) == 0 ) {
							Dialog.MessageTaskDialog.ShowWarningMessage( this, Properties.Resources.MESSAGE_RIGISTERED_SAMEEXTENSION );
							return;
						}
					}
					this.ListView_FileLink.Items.Add( new ListViewItem( columns ) );
				}
			}
		}

		private void Button_FileLink_Edit_Click( object sender, EventArgs e )
		{
			ListView.SelectedListViewItemCollection selected = this.ListView_FileLink.SelectedItems;
			if ( selected.Count != 1 ) {
				return;
			}
			ListViewItem target = selected[0];
			if ( target == null ) {
				return;
			}
			using ( AddLinkExtForm form = new AddLinkExtForm() ) {
				form.Ext = target.SubItems[0].Text;
				form.LinkExt = target.SubItems[1].Text;
				if ( form.ShowDialog( this ) == DialogResult.OK ) {
					foreach ( ListViewItem item in this.ListView_FileLink.Items ) {
						// Checks the same both-column duplicate rule as Add, skipping the row
						// being edited so it is not compared with itself.
						if ( target != item && target.SubItems.Count >= 2 && string.Compare( form.Ext, item.SubItems[0].Text, true ) == 0 && string.Compare( form.LinkExt, item.SubItems[1].Text, true ) == 0 ) {
							Dialog.MessageTaskDialog.ShowWarningMessage( this, Properties.Resources.MESSAGE_RIGISTERED_SAMEEXTENSION );
							return;
						}
					}
					target.SubItems[0].Text = form.Ext;
					target.SubItems[1].Text = form.LinkExt;
				}
			}
		}

		private void Button_FileLink_Delete_Click( object sender, EventArgs e )
		{
			if ( this.ListView_FileLink.SelectedItems.Count == 0 ) {
				return;
			}
			if ( !Dialog.MessageTaskDialog.ShowQuestionMessage( this, Properties.Resources.MESSAGE_DELETE_LISTITEM ) ) {
				return;
			}
			foreach ( ListViewItem item in this.ListView_FileLink.SelectedItems ) {
				item.Remove();
			}
		}

		private void Button_ExcFile_Add_Click( object sender, EventArgs e )
		{
			using ( AddExclusionFileForm form = new AddExclusionFileForm() ) {
				if ( form.ShowDialog( this ) == DialogResult.OK ) {
					string[] columns = new string[] { form.Pattern };
					// Patterns are compared ignoring case, so a pattern differing only in letter
					// case is refused.
					foreach ( ListViewItem item in this.ListView_ExcFile.Items ) {
						if ( string.Compare( form.Pattern, item.SubItems[0].Text, true ) == 0 ) {
							Dialog.MessageTaskDialog.ShowWarningMessage( this, Properties.Resources.MESSAGE_REGISTED_PATTERN );
							return;
						}
					}
					this.ListView_ExcFile.Items.Add( new ListViewItem( columns ) );
				}
			}
		}

		private void Button_ExcFile_Edit_Click( object sender, EventArgs e )
		{
			ListView.SelectedListViewItemCollection selected = this.ListView_ExcFile.SelectedItems;
			if ( selected.Count != 1 ) {
				return;
			}
			ListViewItem target = selected[0];
			if ( target == null ) {
				return;
			}
			using ( AddExclusionFileForm form = new AddExclusionFileForm() ) {
				form.Pattern = target.SubItems[0].Text;
				if ( form.ShowDialog( this ) == DialogResult.OK ) {
					// An edited pattern replaces the row's text as entered, without the duplicate
					// check that Add performs.
					target.SubItems[0].Text = form.Pattern;
				}
			}
		}

		private void Button_ExcFile_Delete_Click( object sender, EventArgs e )
		{
			if ( this.ListView_ExcFile.SelectedItems.Count == 0 ) {
				return;
			}
			if ( !Dialog.MessageTaskDialog.ShowQuestionMessage( this, Properties.Resources.MESSAGE_DELETE_LISTITEM ) ) {
				return;
			}
			foreach ( ListViewItem item in this.ListView_ExcFile.SelectedItems ) {
				item.Remove();
			}
		}

		private void Button_AddCustomProp_Click( object sender, EventArgs e )
		{
			if ( string.IsNullOrEmpty( this.TextBox_CustomPropName.Text ) ) {
				return;
			}
			foreach ( ListViewItem item in this.ListView_CustomProperty.Items ) {
				// A duplicate name, ignoring case, empties the box and returns focus to it, so the
				// user can type a different name.
				if ( string.Compare( this.TextBox_CustomPropName.Text, item.SubItems[0].Text, true ) == 0 ) {
					Dialog.MessageTaskDialog.ShowWarningMessage( this, Properties.Resources.MESSAGE_REGISTED_PROPERTY );
					this.TextBox_CustomPropName.Clear();
					this.TextBox_CustomPropName.Focus();
					return;
				}
			}
			this.ListView_CustomProperty.Items.Add( new ListViewItem( this.TextBox_CustomPropName.Text ) );
			// Clearing the box raises TextChanged, which disables the add button until new text is
			// typed.
			this.TextBox_CustomPropName.Text = string.Empty;
		}

		private void Button_DeleteCustomProp_Click( object sender, EventArgs e )
		{
			if ( this.ListView_CustomProperty.SelectedItems.Count == 0 ) {
				return;
			}
			if ( !Dialog.MessageTaskDialog.ShowQuestionMessage( this, Properties.Resources.MESSAGE_DELETE_LISTITEM ) ) {
				return;
			}
			foreach ( ListViewItem item in this.ListView_CustomProperty.SelectedItems ) {
				item.Remove();
			}
		}

		private void ListView_SearchManager_SelectedIndexChanged( object sender, EventArgs e )
		{
			ListView listView = sender as ListView;
			if ( listView == null ) {
				return;
			}
			// Edit, delete and both move buttons are usable only while a row is selected; the move
			// handlers also guard the ends of the list themselves.
			bool selected = listView.SelectedItems.Count > 0;
			this.Button_SearchManager_Edit.Enabled = selected;
			this.Button_SearchManager_Delete.Enabled = selected;
			this.Button_SearchManager_MoveUp.Enabled = selected;
			this.Button_SearchManager_MoveDown.Enabled = selected;
		}

		private void Listview_FileSearch_SelectedIndexChanged( object sender, EventArgs e )
		{
			ListView listView = sender as ListView;
			if ( listView == null ) {
				return;
			}
			bool selected = listView.SelectedItems.Count > 0;
			this.Button_FileSearch_Delete.Enabled = selected;
		}

		private void ListView_FileLink_SelectedIndexChanged( object sender, EventArgs e )
		{
			ListView listView = sender as ListView;
			if ( listView == null ) {
				return;
			}
			bool selected = listView.SelectedItems.Count > 0;
			this.Button_FileLink_Edit.Enabled = selected;
			this.Button_FileLink_Delete.Enabled = selected;
		}

		private void ListView_ExcFile_SelectedIndexChanged( object sender, EventArgs e )
		{
			ListView listView = sender as ListView;
			if ( listView == null ) {
				return;
			}
			bool selected = listView.SelectedItems.Count > 0;
			this.Button_ExcFile_Edit.Enabled = selected;
			this.Button_ExcFile_Delete.Enabled = selected;
		}

		private void ListView_CustomProperty_SelectedIndexChanged( object sender, EventArgs e )
		{
			ListView listView = sender as ListView;
			if ( listView == null ) {
				return;
			}
			bool selected = listView.SelectedItems.Count > 0;
			this.Button_DeleteCustomProp.Enabled = selected;
		}

		private void TextBox_CustomPropName_TextChanged( object sender, EventArgs e )
		{
			TextBox textBox = sender as TextBox;
			if ( textBox == null ) {
				return;
			}
			// The add button follows the box's text length, so an empty name can only reach the
			// click handler while the button is still enabled.
			this.Button_AddCustomProp.Enabled = textBox.TextLength > 0;
		}

		/// <summary>
		/// Runs on each page change, whether it came from the contents list, Back or Next.
		/// </summary>
		private void Setting_TabControl_SelectedIndexChanged( object sender, EventArgs e )
		{
			if ( this.TabControl_Setting.SelectedTab.Equals( this.TabPage_Manage ) ) {
				// Shares the space left after the name column and a 5-pixel margin. For a
				// 500-pixel list with a 100-pixel name column, width is 395: search-only mode
				// gives it all to the source column and hides the work column with width 0, while
				// manage mode gives each 197 (integer division).
				int width = this.ListView_SearchManager.Width - 5 - this.PairName.Width;
				if ( SearchOnly ) {
					this.SrcPath.Width = width;
					this.WorkPath.Width = 0;
				}
				else {
					this.SrcPath.Width = width / 2;
					this.WorkPath.Width = width / 2;
				}
				// Both check boxes are shown only in manage mode.
				this.CheckBox_SearchManager_ShowCheckinComment.Visible = !SearchOnly;
				this.CheckBox_SearchManager_CheckoutReadOnly.Visible = this.CheckBox_SearchManager_ShowCheckinComment.Visible;
			}
			else if ( this.TabControl_Setting.SelectedTab.Equals( this.TabPage_Link ) ) {
				this.label_LinkInfo.Visible = SearchOnly;
			}
			// Controls on pages that are not shown cannot take focus, so of these calls only the
			// list on the current page (if it has one) ends up focused.
			this.ListView_SearchManager.Focus();
			this.Listview_FileSearch.Focus();
			this.Listview_FileSearch.Focus();
			this.ListView_FileLink.Focus();
			this.ListView_ExcFile.Focus();
			this.ListView_CustomProperty.Focus();
			this.Back_Button.Enabled = this.TabControl_Setting.SelectedIndex != 0;
			this.Next_Button.Enabled = this.TabControl_Setting.SelectedIndex < this.TabControl_Setting.TabCount - 1;
			// With an existing settings file OK is always available; for a new file it is enabled
			// only on the last page, where Next turns off. With six pages, that is index 5.
			this.OK_Button.Enabled = this.ControlBox || !this.Next_Button.Enabled;
		}

		private void Help_Button_Click( object sender, EventArgs e )
		{
			// Each page opens its own anchor in the help file, numbered by the page's position;
			// the first page falls through to #0.
			if ( this.TabControl_Setting.SelectedTab == this.TabPage_Property ) {
				Help.ShowHelp( this, "SearchManager.chm", HelpNavigator.Topic, "topics/SystemSetting.htm#5" );
				return;
			}
			if ( this.TabControl_Setting.SelectedTab == this.TabPage_Search ) {
				Help.ShowHelp( this, "SearchManager.chm", HelpNavigator.Topic, "topics/SystemSetting.htm#2" );
				return;
			}
			if ( this.TabControl_Setting.SelectedTab == this.TabPage_Link ) {
				Help.ShowHelp( this, "SearchManager.chm", HelpNavigator.Topic, "topics/SystemSetting.htm#3" );
				return;
			}
			if ( this.TabControl_Setting.SelectedTab == this.TabPage_Exclude ) {
				Help.ShowHelp( this, "SearchManager.chm", HelpNavigator.Topic, "topics/SystemSetting.htm#4" );
				return;
			}
			if ( this.TabControl_Setting.SelectedTab == this.TabPage_Manage ) {
				Help.ShowHelp( this, "SearchManager.chm", HelpNavigator.Topic, "topics/SystemSetting.htm#1" );
				return;
			}
			Help.ShowHelp( this, "SearchManager.chm", HelpNavigator.Topic, "topics/SystemSetting.htm#0" );
		}

		private void Next_Button_Click( object sender, EventArgs e )
		{
			// Navigation only moves the contents selection, which in turn switches the page; the
			// bounds check stops it at the last entry.
			if ( this.listBoxContents.SelectedIndex < this.listBoxContents.Items.Count - 1 ) {
				this.listBoxContents.SelectedIndex += 1;
			}
		}

		private void Back_Button_Click( object sender, EventArgs e )
		{
			// Stops at the first entry, so the index never goes below 0.
			if ( this.listBoxContents.SelectedIndex > 0 ) {
				this.listBoxContents.SelectedIndex -= 1;
			}
		}
	}
}
