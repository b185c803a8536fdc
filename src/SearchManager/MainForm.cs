/*
 * Main window of a file search and management tool. It ties a folder and filter tree, a main file
 * list, a sub-list with bottom tabs, a quick-search box and a panel of detail conditions to the
 * menus and toolbars. Shared static settings are loaded in Load, applied by LoadSetting and
 * written back in FormClosing. Most commands find a CommandMenu, either from the clicked item's
 * owner or through GetSelecedNodeCommandMenu, and call it under a wait cursor; any exception is
 * logged and shown in a dialog, and commands that change file state then call
 * ChangeEnableMenuControl to recompute the menus. Background threads reach the window through
 * methods that re-invoke themselves on the UI thread.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using SearchManager.Common;
using SearchManager.Control;
using SearchManager.Core;
using SearchManager.Dialog;
using SearchManager.Form;
using SearchManager.ManageData;
using SearchManager.Properties;

namespace SearchManager
{
	/// <summary>
	/// One instance serves as the application window. The constructor stores it in a static field,
	/// so other code reaches it through Instance instead of holding a reference.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// These delegate types exist only so that methods called from other threads can re-invoke
		/// themselves on the UI thread through Control.Invoke.
		/// </summary>
		private delegate void MainFormExitDelegate();
		private delegate void ShowCheckKeycodeLicenseDialogDelegate();
		private delegate void SetLoadProgressBarDelegate(int idx);
		private delegate void DoEventsDelegate();

		/// <summary>
		/// Set by the constructor. Instance returns null before that runs, so nothing may use
		/// Instance earlier.
		/// </summary>
		private static MainForm mainForm = null;
		/// <summary>
		/// Used by the license dialog flow and the License menu. ShowCheckKeycodeLicenseDialog
		/// initializes it again after the license form closes, so a newly entered key is seen.
		/// </summary>
		private SearchManager.Common.License license = new SearchManager.Common.License();

		/// <summary>
		/// The settings are shared statically across the program. MainForm_Load passes each field
		/// by ref to its Load method, which may replace the object, so code should read these
		/// fields when needed rather than keep an earlier reference.
		/// </summary>
		public static ManageData.DataManager ManageData = new ManageData.DataManager();
		public static ManageData.SystemSetting SystemSetting =	new ManageData.SystemSetting();
		public static ManageData.UserSetting UserSetting = new ManageData.UserSetting();
		public static ManageData.FilterSetting FilterSetting = new ManageData.FilterSetting();
        public static ManageData.ListViewSetting ListViewSetting = new ManageData.ListViewSetting();

        /// <summary>
        /// Holds the view type that was active when an oversized result removed the sub-list tab.
        /// LoadFileList clicks the matching view again when a later list fits. It starts as
        /// eDetail.
        /// </summary>
        private eFileListViewType bkpListViewType = eFileListViewType.eDetail;

        /// <summary>
        /// InitializeComponent has to run first, because the FileListViewManager is built from the
        /// two list views that it creates. System settings and system properties are initialized
        /// here, before the Load event reads the saved settings.
        /// </summary>
        public MainForm()
		{
			InitializeComponent();
			mainForm = this;

			SystemSetting.Initialize();
			FileIO.InitSystemProperty();

			fileListViewMgr = new FileListViewManager(MainListView, SubListView);
		}

		public static MainForm Instance
		{
			get { return mainForm; }
		}

		public FileListViewManager FileListViewManager
		{
			get { return fileListViewMgr; }
		}

		public string EditSearchName
		{
			get
			{
				// Returns the name of the saved search now being edited in the detail panel, or an
				// empty string when nothing is being edited.
				if (editSearchCondtion != null)
					return editSearchCondtion.Name;

				return "";
			}
		}

		public bool IsEnableThumbnail
		{
			get
			{
				// Thumbnails count as available only when the manager uses a thumbnail list. If
				// that list is the main one the answer is true; otherwise the sub-list tab must
				// still be present, because LoadFileList removes it for large results.
				if (fileListViewMgr.IsUseThumbListView)
				{
					if (fileListViewMgr.IsMainThumbListView)
						return true;
					else
						return this.tabControl_BottomPanel.Controls.Contains(this.tabPage_SubList);
				}

				return false;
			}
		}

		public bool IsEnableSubListView
		{
			get
			{
                // Tests whether the tab is present, not whether it is selected. LoadFileList
                // removes the tab when the file count exceeds LimitThumbnail.
                return this.tabControl_BottomPanel.Controls.Contains(this.tabPage_SubList);
			}
		}

		public bool IsVisibleSubListView
		{
			get
			{
				return (this.tabControl_BottomPanel.SelectedTab == this.tabPage_SubList);
			}
		}

		/// <summary>
		/// Meant to be callable from the license-check thread. Invoke blocks that thread until the
		/// error dialog is dismissed and message 0x12 has been posted to this window's own handle.
		/// </summary>
		public void MainFormExit()
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new MainFormExitDelegate(MainFormExit));
				return;
			}

            MessageTaskDialog.ShowErrorMessage(this, Resources.MESSAGE_FORBIDDENLICENSE);
			WindowsAPI.PostMessage(this.Handle, 0x12, IntPtr.Zero, IntPtr.Zero);
		}

		public void ShowCheckKeycodeLicenseDialog()
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new ShowCheckKeycodeLicenseDialogDelegate(ShowCheckKeycodeLicenseDialog));
				return;
			}

            // A cracked key status gets an error that also asks the user to register again. Any
            // other status gets a warning, with extra text inserted only when
            // Utility.IsCADSUPEROption is true.
            if (license.KeyCode_ExpDateStatus == eLicenseStatus.eCrack)
				MessageTaskDialog.ShowErrorMessage(MainForm.Instance, Resources.MESSAGE_FORBIDDENLICENSE + Environment.NewLine + Resources.MESSAGE_REGIST_AGAIN);
			else
                MessageTaskDialog.ShowWarningMessage(this, string.Format(Resources.MESSAGE_NEED_LICENSE, (Utility.IsCADSUPEROption() ? Resources.CADORKEYLICENSE : "")));

            using (LicenseForm licenseForm = new LicenseForm())
				licenseForm.ShowDialog(this);

			// The license form may have stored a new key, so the status is read again before it is
			// tested.
			license.Initialize();

            // Any one valid source keeps the application running: a key code that is alive or
            // unlimited, an ID box that is alive or unlimited, or either product license. Only
            // when all four fail is the closing error shown and message 0x12 posted.
            if (license.KeyCode_ExpDateStatus == eLicenseStatus.eAlive || license.KeyCode_ExpDateStatus == eLicenseStatus.eInfinite)
				return;
            if (license.IDBOX_ExpDateStatus == eLicenseStatus.eAlive || license.IDBOX_ExpDateStatus == eLicenseStatus.eInfinite)
                return;

            if (license.HasSearchManagerLicense())
                return;

            if (license.HasCSWLicense())
                return;

			MessageTaskDialog.ShowErrorMessage(this, Resources.MESSAGE_CLOSE_NOTKEYCODE);
			WindowsAPI.PostMessage(this.Handle, 0x12, IntPtr.Zero, IntPtr.Zero);
		}

		/// <summary>
		/// Pumps the message queue on the UI thread. An exception raised by a handler during the
		/// pump is logged and swallowed, so callers continue.
		/// </summary>
		public void DoEvents()
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new DoEventsDelegate(DoEvents));
				return;
			}

			try
			{
				Application.DoEvents();
			}
			catch(Exception e)
			{
				Trace.WriteLine(e.ToString());
			}
		}

		/// <summary>
		/// Owns the image lists and context menus created with it. Dispose releases it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		public SMTreeView SMTreeView ;
		public FileListView MainListView ;
		public SubFileListView SubListView ;
		public ToolStripMenuItem mainMenuItem_Refresh;
		public ToolStripButton toolStripButton_Search;
		public ToolStripButton toolStripButton_Detail;
		public ToolStripStatusLabel statusLabel_FileCount;
		public ToolStripStatusLabel statusLabel_Message;
		private ResultPanel ResultPanel;
		private PropertyPanel PropertyPanel;
		private FilterCommandMenu contextMenu_Filter;
		private FolderCommandMenu contextMenu_Folder;
		private FileCommandMenu contextMenu_File;
		private StatusStrip statusBar_Main;
		private ToolStripContainer toolStripContainer1;
		private SearchDetailLayoutPanel flowLayoutPanel_SearchDetail;
		private SplitContainer splitVertical;
		private ToolStripMenuItem contextMenuItem_Edit_Filter;
		private ToolStripMenuItem contextMenuItem_Rename_Filter;
		private ToolStripMenuItem contextMenuItem_Delete_Filter;
		private ImageList imageList_Main;
		private ToolStripMenuItem contextMenuItem_CreateDirectory;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripMenuItem contextMenuItem_OpenWorkFolder_Folder;
		private ToolStripMenuItem contextMenuItem_Refresh_Folder;
		private ToolStripSeparator toolStripSeparator_FolderManage;
		private ToolStripMenuItem contextMenuItem_Download_Folder;
		private ToolStripMenuItem contextMenuItem_Checkout_Folder;
		private ToolStripMenuItem contextMenuItem_Checkin_Folder;
		private ToolStripMenuItem contextMenuItem_Cancel_Folder;
		private ToolStripSeparator toolStripSeparator4;
		private ToolStripMenuItem contextMenuItem_Rename_Folder;
		private ToolStripMenuItem contextMenuItem_Delete_Folder;
		private ToolStripMenuItem contextMenuItem_Property_Folder;
		private ProgressBar progressBar_Load;
		private SplitContainer splitHorizontal;
		private ToolStripMenuItem contextMenuItem_View;
		private ToolStripMenuItem contextMenuItem_Edit;
		private ToolStripSeparator toolStripSeparator10;
		private ToolStripMenuItem contextMenuItem_OpenWorkFolder_File;
		private ToolStripMenuItem contextMenuItem_Refresh_File;
		private ToolStripMenuItem contextMenuItem_ViewType;
		private ToolStripMenuItem contextMenuItem_ExtraLargeIcon;
		private ToolStripMenuItem contextMenuItem_LargeIcon;
		private ToolStripMenuItem contextMenuItem_MediumIcon;
		private ToolStripMenuItem contextMenuItem_SmallIcon;
		private ToolStripMenuItem contextMenuItem_List;
		private ToolStripMenuItem contextMenuItem_Detail;
		private ToolStripSeparator toolStripSeparator_FileManage;
		private ToolStripMenuItem contextMenuItem_Download_File;
		private ToolStripMenuItem contextMenuItem_Checkout_File;
		private ToolStripMenuItem contextMenuItem_Checkin_File;
		private ToolStripMenuItem contextMenuItem_CancelCheckout_File;
		private ToolStripSeparator toolStripSeparator13;
		private ToolStripMenuItem contextMenuItem_Rename_File;
		private ToolStripMenuItem contextMenuItem_Delete_File;
		private ToolStripMenuItem contextMenuItem_Property_File;
		private TabControl tabControl_BottomPanel;
		private TabPage tabPage_Result;
		private TabPage tabPage_SubList;
		private TabPage tabPage_Property;
		private ImageList imageList_Bottom;
		private ToolStrip toolStrip_Main;
		private ToolStrip toolStrip_Search;
		private ToolStripButton toolStripButton_Save;
		private ToolStripMenuItem mainMenuItem_Exit;
		private ToolStripMenuItem mainMenuItem_Option;
		private ToolStripMenuItem mainMenuItem_UserSetting;
		private ToolStripSeparator toolStripSeparator7;
		private ToolStripMenuItem mainMenuItem_SystemSetting;
		private ToolStripMenuItem mainMenuItem_CancelCheckout;
		private ToolStripMenuItem mainMenuItem_OpenHelp;
		private ToolStripMenuItem mainMenuItem_Help;
		private ToolStripMenuItem mainMenuItem_ShowVersion;
		private ToolStripMenuItem mainMenuItem_Checkin;
		private MenuStrip menu_Main;
		private ToolStripMenuItem mainMenuItem_File;
		private ToolStripSeparator toolStripSeparator_MainManage;
		private ToolStripMenuItem mainMenuItem_Download;
		private ToolStripMenuItem mainMenuItem_Checkout;
		private ToolStripButton toolStripButton_Download;
		private ToolStripButton toolStripButton_Checkout;
		private ToolStripButton toolStripButton_Checkin;
		private ToolStripButton toolStripButton_UndoCheckout;
		private ToolStripSeparator toolStripSeparator6;
		private ToolStripButton toolStripButton_OpenWorkingFolder;
		private ResizeToolStripTextBox toolStripTextBox_Quick;
		private ToolStripButton toolStripButton_Refresh;
		private ToolStripSplitButton toolStripSplitButton_ViewType;
		private ToolStripMenuItem toolStripMenuItem_ExtraLargeIcons;
		private ToolStripMenuItem toolStripMenuItem_LargeIcons;
		private ToolStripMenuItem toolStripMenuItem_MediumIcons;
		private ToolStripMenuItem toolStripMenuItem_SmallIcons;
		private ToolStripMenuItem toolStripMenuItem_List;
		private ToolStripMenuItem toolStripMenuItem_Details;
		private ToolStripMenuItem mainMenuItem_View;
		private ToolStripMenuItem mainMenuItem_ViewType;
		private ToolStripMenuItem mainMenuItem_ExtraLargeIcons;
		private ToolStripMenuItem mainMenuItem_LargeIcons;
		private ToolStripMenuItem mainMenuItem_MediumIcons;
		private ToolStripMenuItem mainMenuItem_SmallIcons;
		private ToolStripMenuItem mainMenuItem_List;
		private ToolStripMenuItem mainMenuItem_Details;
		private ToolStripMenuItem mainMenuItem_IndexOption;
		private ToolStripSeparator toolStripSeparator14;
		private ToolStripSeparator toolStripSeparator11;
		private ToolStripMenuItem mainMenuItem_ClearCache;
		private ToolStripMenuItem mainMenuItem_License;
		private ToolStripMenuItem mainMenuItem_CreativeDirectory;
		private ToolStripMenuItem contextMenuItem_DirectEdit;
		private ToolStripButton toolStripButton_Edit;
		private ToolStripMenuItem mainMenuItem_ClearListViewSetting;
		private ToolStripSeparator toolStripSeparator8;
		private ToolStripSeparator toolStripSeparator_ToolManage;
		private TabPage tabPage_Reference;
		private TabPage tabPage_Used;
		private ToolStripSeparator toolStripSeparator_FolderCtrl;
		private ToolStripMenuItem contextMenuItem_Cut_Folder;
		private ToolStripMenuItem contextMenuItem_Copy_Folder;
		private ToolStripMenuItem contextMenuItem_Paste_Folder;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripMenuItem contextMenuItem_Cut_File;
		private ToolStripMenuItem contextMenuItem_Copy_File;
		private ToolStripMenuItem contextMenuItem_Paste_File;
		private ToolStripSeparator toolStripSeparator5;
		private ToolStripMenuItem mainMenuItem_CacheSetting;
		private ReferencePanel ReferencePanel;
		private WhereUsedPanel WhereUsedPanel;
		private ToolStripMenuItem contextMenuItem_Open;
		private ToolStripButton toolStripButton_InFolder;
		private ToolStripSeparator toolStripSeparator12;
		private ToolStripSeparator toolStripSeparator1;
        /// <summary>
        /// Created in the constructor from MainListView and SubListView. It loads, reloads and
        /// clears file lists, runs background loading (CancelAsync and WaitAsync) and reports the
        /// selection.
        /// </summary>
        private FileListViewManager fileListViewMgr;
		/// <summary>
		/// Holds the saved filter being edited in the detail panel, or null. LoadSearchCondition
		/// sets it. Save and the Edit button's uncheck path clear it.
		/// </summary>
		private WindowsSearch editSearchCondtion = null;
		/// <summary>
		/// True while the Search, Save or Edit handlers run. It stops an Enter key press in the
		/// quick-search box, such as one that closes a dialog, from starting a nested search.
		/// </summary>
		private bool suppressSearch = false;

		/// <summary> 
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
		protected override void Dispose(bool disposing)
		{
			// Managed components are disposed only on an explicit Dispose. The base call runs in
			// both cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナ生成コード

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.flowLayoutPanel_SearchDetail = new SearchManager.Control.SearchDetailLayoutPanel();
            this.splitVertical = new System.Windows.Forms.SplitContainer();
            this.SMTreeView = new SearchManager.Control.SMTreeView();
            this.imageList_Main = new System.Windows.Forms.ImageList(this.components);
            this.progressBar_Load = new System.Windows.Forms.ProgressBar();
            this.splitHorizontal = new System.Windows.Forms.SplitContainer();
            this.MainListView = new SearchManager.Control.FileListView();
            this.contextMenu_File = new SearchManager.Control.FileCommandMenu(this.components);
            this.contextMenuItem_Open = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuItem_DirectEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuItem_View = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuItem_Edit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.contextMenuItem_OpenWorkFolder_File = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuItem_Refresh_File = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuItem_ViewType = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuItem_ExtraLargeIcon = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuItem_LargeIcon = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuItem_MediumIcon = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuItem_SmallIcon = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuItem_List = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuItem_Detail = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator_FileManage = new System.Windows.Forms.ToolStripSeparator();
            this.contextMenuItem_Download_File = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuItem_Checkout_File = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuItem_Checkin_File = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuItem_CancelCheckout_File = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.contextMenuItem_Cut_File = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuItem_Copy_File = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuItem_Paste_File = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.contextMenuItem_Rename_File = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuItem_Delete_File = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuItem_Property_File = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControl_BottomPanel = new System.Windows.Forms.TabControl();
            this.tabPage_SubList = new System.Windows.Forms.TabPage();
            this.SubListView = new SearchManager.Control.SubFileListView();
            this.tabPage_Result = new System.Windows.Forms.TabPage();
            this.ResultPanel = new SearchManager.Control.ResultPanel();
            this.tabPage_Property = new System.Windows.Forms.TabPage();
            this.PropertyPanel = new SearchManager.Control.PropertyPanel();
            this.tabPage_Reference = new System.Windows.Forms.TabPage();
            this.ReferencePanel = new SearchManager.Control.ReferencePanel();
            this.tabPage_Used = new System.Windows.Forms.TabPage();
            this.WhereUsedPanel = new SearchManager.Control.WhereUsedPanel();
            this.imageList_Bottom = new System.Windows.Forms.ImageList(this.components);
            this.toolStrip_Main = new System.Windows.Forms.ToolStrip();
            this.toolStripButton_OpenWorkingFolder = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator_ToolManage = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton_Download = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_Checkout = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_Checkin = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_UndoCheckout = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton_Refresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripSplitButton_ViewType = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripMenuItem_ExtraLargeIcons = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_LargeIcons = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_MediumIcons = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_SmallIcons = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_List = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_Details = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip_Search = new System.Windows.Forms.ToolStrip();
            this.toolStripButton_Detail = new System.Windows.Forms.ToolStripButton();
            this.toolStripTextBox_Quick = new SearchManager.Control.ResizeToolStripTextBox();
            this.toolStripButton_Search = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_Save = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_Edit = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton_InFolder = new System.Windows.Forms.ToolStripButton();
            this.statusBar_Main = new System.Windows.Forms.StatusStrip();
            this.statusLabel_FileCount = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusLabel_Message = new System.Windows.Forms.ToolStripStatusLabel();
            this.mainMenuItem_Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuItem_Option = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuItem_UserSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.mainMenuItem_IndexOption = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuItem_SystemSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mainMenuItem_CacheSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuItem_CancelCheckout = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuItem_OpenHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuItem_Help = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.mainMenuItem_License = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuItem_ShowVersion = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuItem_Checkin = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_Main = new System.Windows.Forms.MenuStrip();
            this.mainMenuItem_File = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuItem_CreativeDirectory = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator_MainManage = new System.Windows.Forms.ToolStripSeparator();
            this.mainMenuItem_Download = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuItem_Checkout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.mainMenuItem_View = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuItem_ViewType = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuItem_ExtraLargeIcons = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuItem_LargeIcons = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuItem_MediumIcons = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuItem_SmallIcons = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuItem_List = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuItem_Details = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.mainMenuItem_Refresh = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.mainMenuItem_ClearCache = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuItem_ClearListViewSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenu_Folder = new SearchManager.Control.FolderCommandMenu(this.components);
            this.contextMenuItem_CreateDirectory = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.contextMenuItem_OpenWorkFolder_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuItem_Refresh_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator_FolderManage = new System.Windows.Forms.ToolStripSeparator();
            this.contextMenuItem_Download_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuItem_Checkout_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuItem_Checkin_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuItem_Cancel_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator_FolderCtrl = new System.Windows.Forms.ToolStripSeparator();
            this.contextMenuItem_Cut_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuItem_Copy_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuItem_Paste_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.contextMenuItem_Rename_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuItem_Delete_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuItem_Property_Folder = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenu_Filter = new SearchManager.Control.FilterCommandMenu(this.components);
            this.contextMenuItem_Edit_Filter = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuItem_Rename_Filter = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuItem_Delete_Filter = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitVertical)).BeginInit();
            this.splitVertical.Panel1.SuspendLayout();
            this.splitVertical.Panel2.SuspendLayout();
            this.splitVertical.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitHorizontal)).BeginInit();
            this.splitHorizontal.Panel1.SuspendLayout();
            this.splitHorizontal.Panel2.SuspendLayout();
            this.splitHorizontal.SuspendLayout();
            this.contextMenu_File.SuspendLayout();
            this.tabControl_BottomPanel.SuspendLayout();
            this.tabPage_SubList.SuspendLayout();
            this.tabPage_Result.SuspendLayout();
            this.tabPage_Property.SuspendLayout();
            this.tabPage_Reference.SuspendLayout();
            this.tabPage_Used.SuspendLayout();
            this.toolStrip_Main.SuspendLayout();
            this.toolStrip_Search.SuspendLayout();
            this.statusBar_Main.SuspendLayout();
            this.menu_Main.SuspendLayout();
            this.contextMenu_Folder.SuspendLayout();
            this.contextMenu_Filter.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.flowLayoutPanel_SearchDetail);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.splitVertical);
            resources.ApplyResources(this.toolStripContainer1.ContentPanel, "toolStripContainer1.ContentPanel");
            resources.ApplyResources(this.toolStripContainer1, "toolStripContainer1");
            this.toolStripContainer1.LeftToolStripPanelVisible = false;
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.RightToolStripPanelVisible = false;
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip_Main);
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip_Search);
            // 
            // flowLayoutPanel_SearchDetail
            // 
            this.flowLayoutPanel_SearchDetail.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.flowLayoutPanel_SearchDetail, "flowLayoutPanel_SearchDetail");
            this.flowLayoutPanel_SearchDetail.Name = "flowLayoutPanel_SearchDetail";
            this.flowLayoutPanel_SearchDetail.Leave += new System.EventHandler(this.FlowLayoutPanel_SearchDetail_Leave);
            // 
            // splitVertical
            // 
            resources.ApplyResources(this.splitVertical, "splitVertical");
            this.splitVertical.Name = "splitVertical";
            // 
            // splitVertical.Panel1
            // 
            this.splitVertical.Panel1.Controls.Add(this.SMTreeView);
            // 
            // splitVertical.Panel2
            // 
            this.splitVertical.Panel2.Controls.Add(this.progressBar_Load);
            this.splitVertical.Panel2.Controls.Add(this.splitHorizontal);
            resources.ApplyResources(this.splitVertical.Panel2, "splitVertical.Panel2");
            // 
            // SMTreeView
            //
            this.SMTreeView.AllowDrop = true;
            this.SMTreeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.SMTreeView, "SMTreeView");
            this.SMTreeView.FullRowSelect = true;
            this.SMTreeView.HideSelection = false;
            this.SMTreeView.ImageList = this.imageList_Main;
            this.SMTreeView.Name = "SMTreeView";
            this.SMTreeView.ShowLines = false;
            this.SMTreeView.ShowNodeToolTips = true;
            this.SMTreeView.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.FolderTreeView_AfterLabelEdit);
            // 
            // imageList_Main
            //
            this.imageList_Main.Images.AddRange(new System.Drawing.Image[] { Resources.generic_device16, Resources.folder_open16, Resources.folder_open16,
                Resources.detail16, Resources.detail16, Resources.search24, Resources.search24, Resources.checkin16, Resources.checkout16,
                Resources.generic_file16, Resources.copy_overlay16, Resources.cut_overlay16, Resources.copy_overlay16, Resources.cut_overlay16 });
            this.imageList_Main.TransparentColor = System.Drawing.Color.White;
            this.imageList_Main.Images.SetKeyName(0, "treeroot");
            this.imageList_Main.Images.SetKeyName(1, "folderclose");
            this.imageList_Main.Images.SetKeyName(2, "folderopen");
            this.imageList_Main.Images.SetKeyName(3, "filterclose");
            this.imageList_Main.Images.SetKeyName(4, "filteropen");
            this.imageList_Main.Images.SetKeyName(5, "searchclose");
            this.imageList_Main.Images.SetKeyName(6, "searchopen");
            this.imageList_Main.Images.SetKeyName(7, "filecheckin");
            this.imageList_Main.Images.SetKeyName(8, "filecheckout");
            this.imageList_Main.Images.SetKeyName(9, "none.png");
            this.imageList_Main.Images.SetKeyName(10, "folderclosecopy");
            this.imageList_Main.Images.SetKeyName(11, "folderclosecut");
            this.imageList_Main.Images.SetKeyName(12, "folderopencopy");
            this.imageList_Main.Images.SetKeyName(13, "folderopencut");
            // 
            // progressBar_Load
            //
            resources.ApplyResources(this.progressBar_Load, "progressBar_Load");
            this.progressBar_Load.Name = "progressBar_Load";
            // 
            // splitHorizontal
            //
            resources.ApplyResources(this.splitHorizontal, "splitHorizontal");
            this.splitHorizontal.Name = "splitHorizontal";
            // 
            // splitHorizontal.Panel1
            // 
            this.splitHorizontal.Panel1.Controls.Add(this.MainListView);
            // 
            // splitHorizontal.Panel2
            // 
            this.splitHorizontal.Panel2.Controls.Add(this.tabControl_BottomPanel);
            // 
            // MainListView
            //
            this.MainListView.AllowColumnReorder = true;
            this.MainListView.AllowDrop = true;
            this.MainListView.AutoArrange = false;
            this.MainListView.ContextMenuStrip = this.contextMenu_File;
            resources.ApplyResources(this.MainListView, "MainListView");
            this.MainListView.FullRowSelect = true;
            this.MainListView.HideSelection = false;
            this.MainListView.Name = "MainListView";
            this.MainListView.OwnerDraw = true;
            this.MainListView.Tag = "MainListView";
            this.MainListView.UseCompatibleStateImageBehavior = false;
            this.MainListView.View = System.Windows.Forms.View.Details;
            this.MainListView.VirtualMode = true;
            this.MainListView.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.MainListView_AfterLabelEdit);
            this.MainListView.DoubleClick += new System.EventHandler(this.MainListView_DoubleClick);
            // 
            // contextMenu_File
            //
            this.contextMenu_File.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextMenuItem_Open,
            this.contextMenuItem_DirectEdit,
            this.contextMenuItem_View,
            this.contextMenuItem_Edit,
            this.toolStripSeparator10,
            this.contextMenuItem_OpenWorkFolder_File,
            this.contextMenuItem_Refresh_File,
            this.contextMenuItem_ViewType,
            this.toolStripSeparator_FileManage,
            this.contextMenuItem_Download_File,
            this.contextMenuItem_Checkout_File,
            this.contextMenuItem_Checkin_File,
            this.contextMenuItem_CancelCheckout_File,
            this.toolStripSeparator2,
            this.contextMenuItem_Cut_File,
            this.contextMenuItem_Copy_File,
            this.contextMenuItem_Paste_File,
            this.toolStripSeparator13,
            this.contextMenuItem_Rename_File,
            this.contextMenuItem_Delete_File,
            this.contextMenuItem_Property_File});
            this.contextMenu_File.Name = "FileContextMenu";
            resources.ApplyResources(this.contextMenu_File, "contextMenu_File");
            this.contextMenu_File.Tag = "File";
            this.contextMenu_File.Opening += new System.ComponentModel.CancelEventHandler(this.FileContextMenu_Opening);
            // 
            // contextMenuItem_Open
            //
            this.contextMenuItem_Open.Name = "contextMenuItem_Open";
            resources.ApplyResources(this.contextMenuItem_Open, "contextMenuItem_Open");
            this.contextMenuItem_Open.Click += new System.EventHandler(this.contextMenuItem_Open_Click);
            // 
            // contextMenuItem_DirectEdit
            //
            this.contextMenuItem_DirectEdit.Name = "contextMenuItem_DirectEdit";
            resources.ApplyResources(this.contextMenuItem_DirectEdit, "contextMenuItem_DirectEdit");
            this.contextMenuItem_DirectEdit.Click += new System.EventHandler(this.ContextMenuItem_DirectEdit_Click);
            // 
            // contextMenuItem_View
            //
            this.contextMenuItem_View.Name = "contextMenuItem_View";
            resources.ApplyResources(this.contextMenuItem_View, "contextMenuItem_View");
            this.contextMenuItem_View.Click += new System.EventHandler(this.ContextMenuItem_View_Click);
            // 
            // contextMenuItem_Edit
            //
            this.contextMenuItem_Edit.Name = "contextMenuItem_Edit";
            resources.ApplyResources(this.contextMenuItem_Edit, "contextMenuItem_Edit");
            this.contextMenuItem_Edit.Click += new System.EventHandler(this.ContextMenuItem_Edit_Click);
            // 
            // toolStripSeparator10
            //
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            resources.ApplyResources(this.toolStripSeparator10, "toolStripSeparator10");
            // 
            // contextMenuItem_OpenWorkFolder_File
            //
            this.contextMenuItem_OpenWorkFolder_File.Image = global::SearchManager.Properties.Resources.folder_open16;
            this.contextMenuItem_OpenWorkFolder_File.Name = "contextMenuItem_OpenWorkFolder_File";
            resources.ApplyResources(this.contextMenuItem_OpenWorkFolder_File, "contextMenuItem_OpenWorkFolder_File");
            this.contextMenuItem_OpenWorkFolder_File.Click += new System.EventHandler(this.ContextMenuItem_OpenWorkFolder_File_Click);
            // 
            // contextMenuItem_Refresh_File
            //
            this.contextMenuItem_Refresh_File.Image = global::SearchManager.Properties.Resources.refresh16;
            this.contextMenuItem_Refresh_File.Name = "contextMenuItem_Refresh_File";
            resources.ApplyResources(this.contextMenuItem_Refresh_File, "contextMenuItem_Refresh_File");
            this.contextMenuItem_Refresh_File.Click += new System.EventHandler(this.ContextMenuItem_Refresh_File_Click);
            // 
            // contextMenuItem_ViewType
            //
            this.contextMenuItem_ViewType.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextMenuItem_ExtraLargeIcon,
            this.contextMenuItem_LargeIcon,
            this.contextMenuItem_MediumIcon,
            this.contextMenuItem_SmallIcon,
            this.contextMenuItem_List,
            this.contextMenuItem_Detail});
            this.contextMenuItem_ViewType.Name = "contextMenuItem_ViewType";
            resources.ApplyResources(this.contextMenuItem_ViewType, "contextMenuItem_ViewType");
            // 
            // contextMenuItem_ExtraLargeIcon
            //
            this.contextMenuItem_ExtraLargeIcon.Image = global::SearchManager.Properties.Resources.extralarge16;
            this.contextMenuItem_ExtraLargeIcon.Name = "contextMenuItem_ExtraLargeIcon";
            resources.ApplyResources(this.contextMenuItem_ExtraLargeIcon, "contextMenuItem_ExtraLargeIcon");
            this.contextMenuItem_ExtraLargeIcon.Click += new System.EventHandler(this.ContextMenuItem_ExtraLargeIcon_Click);
            // 
            // contextMenuItem_LargeIcon
            //
            this.contextMenuItem_LargeIcon.Image = global::SearchManager.Properties.Resources.large16;
            this.contextMenuItem_LargeIcon.Name = "contextMenuItem_LargeIcon";
            resources.ApplyResources(this.contextMenuItem_LargeIcon, "contextMenuItem_LargeIcon");
            this.contextMenuItem_LargeIcon.Click += new System.EventHandler(this.ContextMenuItem_LargeIcon_Click);
            // 
            // contextMenuItem_MediumIcon
            //
            this.contextMenuItem_MediumIcon.Image = global::SearchManager.Properties.Resources.medium16;
            this.contextMenuItem_MediumIcon.Name = "contextMenuItem_MediumIcon";
            resources.ApplyResources(this.contextMenuItem_MediumIcon, "contextMenuItem_MediumIcon");
            this.contextMenuItem_MediumIcon.Click += new System.EventHandler(this.ContextMenuItem_MediumIcon_Click);
            // 
            // contextMenuItem_SmallIcon
            //
            this.contextMenuItem_SmallIcon.Image = global::SearchManager.Properties.Resources.small16;
            this.contextMenuItem_SmallIcon.Name = "contextMenuItem_SmallIcon";
            resources.ApplyResources(this.contextMenuItem_SmallIcon, "contextMenuItem_SmallIcon");
            this.contextMenuItem_SmallIcon.Click += new System.EventHandler(this.ContextMenuItem_SmallIcon_Click);
            // 
            // contextMenuItem_List
            //
            this.contextMenuItem_List.Image = global::SearchManager.Properties.Resources.list16;
            this.contextMenuItem_List.Name = "contextMenuItem_List";
            resources.ApplyResources(this.contextMenuItem_List, "contextMenuItem_List");
            this.contextMenuItem_List.Click += new System.EventHandler(this.ContextMenuItem_List_Click);
            // 
            // contextMenuItem_Detail
            //
            this.contextMenuItem_Detail.Image = global::SearchManager.Properties.Resources.detail16;
            this.contextMenuItem_Detail.Name = "contextMenuItem_Detail";
            resources.ApplyResources(this.contextMenuItem_Detail, "contextMenuItem_Detail");
            this.contextMenuItem_Detail.Click += new System.EventHandler(this.ContextMenuItem_Detail_Click);
            // 
            // toolStripSeparator_FileManage
            //
            this.toolStripSeparator_FileManage.Name = "toolStripSeparator_FileManage";
            resources.ApplyResources(this.toolStripSeparator_FileManage, "toolStripSeparator_FileManage");
            // 
            // contextMenuItem_Download_File
            //
            this.contextMenuItem_Download_File.Image = global::SearchManager.Properties.Resources.download16;
            this.contextMenuItem_Download_File.Name = "contextMenuItem_Download_File";
            resources.ApplyResources(this.contextMenuItem_Download_File, "contextMenuItem_Download_File");
            this.contextMenuItem_Download_File.Click += new System.EventHandler(this.ContextMenuItem_Download_Click);
            // 
            // contextMenuItem_Checkout_File
            //
            this.contextMenuItem_Checkout_File.Image = global::SearchManager.Properties.Resources.checkout16;
            this.contextMenuItem_Checkout_File.Name = "contextMenuItem_Checkout_File";
            resources.ApplyResources(this.contextMenuItem_Checkout_File, "contextMenuItem_Checkout_File");
            this.contextMenuItem_Checkout_File.Click += new System.EventHandler(this.ContextMenuItem_Checkout_Click);
            // 
            // contextMenuItem_Checkin_File
            //
            this.contextMenuItem_Checkin_File.Image = global::SearchManager.Properties.Resources.checkin16;
            this.contextMenuItem_Checkin_File.Name = "contextMenuItem_Checkin_File";
            resources.ApplyResources(this.contextMenuItem_Checkin_File, "contextMenuItem_Checkin_File");
            this.contextMenuItem_Checkin_File.Click += new System.EventHandler(this.ContextMenuItem_Checkin_Click);
            // 
            // contextMenuItem_CancelCheckout_File
            //
            this.contextMenuItem_CancelCheckout_File.Image = global::SearchManager.Properties.Resources.cancel16;
            this.contextMenuItem_CancelCheckout_File.Name = "contextMenuItem_CancelCheckout_File";
            resources.ApplyResources(this.contextMenuItem_CancelCheckout_File, "contextMenuItem_CancelCheckout_File");
            this.contextMenuItem_CancelCheckout_File.Click += new System.EventHandler(this.ContextMenuItem_CancelCheckout_Click);
            // 
            // toolStripSeparator2
            //
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // contextMenuItem_Cut_File
            //
            this.contextMenuItem_Cut_File.Name = "contextMenuItem_Cut_File";
            resources.ApplyResources(this.contextMenuItem_Cut_File, "contextMenuItem_Cut_File");
            this.contextMenuItem_Cut_File.Click += new System.EventHandler(this.contextMenuItem_Cut_Click);
            // 
            // contextMenuItem_Copy_File
            //
            this.contextMenuItem_Copy_File.Name = "contextMenuItem_Copy_File";
            resources.ApplyResources(this.contextMenuItem_Copy_File, "contextMenuItem_Copy_File");
            this.contextMenuItem_Copy_File.Click += new System.EventHandler(this.contextMenuItem_Copy_Click);
            // 
            // contextMenuItem_Paste_File
            //
            this.contextMenuItem_Paste_File.Name = "contextMenuItem_Paste_File";
            resources.ApplyResources(this.contextMenuItem_Paste_File, "contextMenuItem_Paste_File");
            this.contextMenuItem_Paste_File.Click += new System.EventHandler(this.contextMenuItem_Paste_Click);
            // 
            // toolStripSeparator13
            //
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            resources.ApplyResources(this.toolStripSeparator13, "toolStripSeparator13");
            // 
            // contextMenuItem_Rename_File
            //
            this.contextMenuItem_Rename_File.Image = global::SearchManager.Properties.Resources.rename16;
            this.contextMenuItem_Rename_File.Name = "contextMenuItem_Rename_File";
            resources.ApplyResources(this.contextMenuItem_Rename_File, "contextMenuItem_Rename_File");
            this.contextMenuItem_Rename_File.Click += new System.EventHandler(this.ContextMenuItem_Rename_File_Click);
            // 
            // contextMenuItem_Delete_File
            //
            this.contextMenuItem_Delete_File.Image = global::SearchManager.Properties.Resources.delete16;
            this.contextMenuItem_Delete_File.Name = "contextMenuItem_Delete_File";
            resources.ApplyResources(this.contextMenuItem_Delete_File, "contextMenuItem_Delete_File");
            this.contextMenuItem_Delete_File.Click += new System.EventHandler(this.ContextMenuItem_Delete_File_Click);
            // 
            // contextMenuItem_Property_File
            //
            this.contextMenuItem_Property_File.Name = "contextMenuItem_Property_File";
            resources.ApplyResources(this.contextMenuItem_Property_File, "contextMenuItem_Property_File");
            this.contextMenuItem_Property_File.Click += new System.EventHandler(this.ContextMenuItem_Property_File_Click);
            // 
            // tabControl_BottomPanel
            // 
            this.tabControl_BottomPanel.Controls.Add(this.tabPage_SubList);
            this.tabControl_BottomPanel.Controls.Add(this.tabPage_Result);
            this.tabControl_BottomPanel.Controls.Add(this.tabPage_Property);
            this.tabControl_BottomPanel.Controls.Add(this.tabPage_Reference);
            this.tabControl_BottomPanel.Controls.Add(this.tabPage_Used);
            resources.ApplyResources(this.tabControl_BottomPanel, "tabControl_BottomPanel");
            this.tabControl_BottomPanel.HotTrack = true;
            this.tabControl_BottomPanel.ImageList = this.imageList_Bottom;
            this.tabControl_BottomPanel.Name = "tabControl_BottomPanel";
            this.tabControl_BottomPanel.SelectedIndex = 0;
            this.tabControl_BottomPanel.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabControl_BottomPanel.Selected += new System.Windows.Forms.TabControlEventHandler(this.TabControl_BottomPanel_Selected);
            // 
            // tabPage_SubList
            // 
            this.tabPage_SubList.Controls.Add(this.SubListView);
            resources.ApplyResources(this.tabPage_SubList, "tabPage_SubList");
            this.tabPage_SubList.Name = "tabPage_SubList";
            this.tabPage_SubList.UseVisualStyleBackColor = true;
            // 
            // SubListView
            //
            this.SubListView.AllowColumnReorder = true;
            this.SubListView.AllowDrop = true;
            this.SubListView.AutoArrange = false;
            this.SubListView.ContextMenuStrip = this.contextMenu_File;
            resources.ApplyResources(this.SubListView, "SubListView");
            this.SubListView.FullRowSelect = true;
            this.SubListView.GridLines = true;
            this.SubListView.HideSelection = false;
            this.SubListView.Name = "SubListView";
            this.SubListView.OwnerDraw = true;
            this.SubListView.Tag = "SubListView";
            this.SubListView.UseCompatibleStateImageBehavior = false;
            this.SubListView.View = System.Windows.Forms.View.Details;
            this.SubListView.VirtualMode = true;
            this.SubListView.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.MainListView_AfterLabelEdit);
            this.SubListView.DoubleClick += new System.EventHandler(this.MainListView_DoubleClick);
            // 
            // tabPage_Result
            // 
            this.tabPage_Result.Controls.Add(this.ResultPanel);
            resources.ApplyResources(this.tabPage_Result, "tabPage_Result");
            this.tabPage_Result.Name = "tabPage_Result";
            this.tabPage_Result.UseVisualStyleBackColor = true;
            // 
            // ResultPanel
            //
            resources.ApplyResources(this.ResultPanel, "ResultPanel");
            this.ResultPanel.Name = "ResultPanel";
            // 
            // tabPage_Property
            // 
            this.tabPage_Property.Controls.Add(this.PropertyPanel);
            resources.ApplyResources(this.tabPage_Property, "tabPage_Property");
            this.tabPage_Property.Name = "tabPage_Property";
            this.tabPage_Property.UseVisualStyleBackColor = true;
            // 
            // PropertyPanel
            //
            resources.ApplyResources(this.PropertyPanel, "PropertyPanel");
            this.PropertyPanel.Name = "PropertyPanel";
            // 
            // tabPage_Reference
            // 
            this.tabPage_Reference.Controls.Add(this.ReferencePanel);
            resources.ApplyResources(this.tabPage_Reference, "tabPage_Reference");
            this.tabPage_Reference.Name = "tabPage_Reference";
            this.tabPage_Reference.UseVisualStyleBackColor = true;
            // 
            // ReferencePanel
            //
            resources.ApplyResources(this.ReferencePanel, "ReferencePanel");
            this.ReferencePanel.Name = "ReferencePanel";
            // 
            // tabPage_Used
            // 
            this.tabPage_Used.Controls.Add(this.WhereUsedPanel);
            resources.ApplyResources(this.tabPage_Used, "tabPage_Used");
            this.tabPage_Used.Name = "tabPage_Used";
            this.tabPage_Used.UseVisualStyleBackColor = true;
            // 
            // WhereUsedPanel
            //
            resources.ApplyResources(this.WhereUsedPanel, "WhereUsedPanel");
            this.WhereUsedPanel.Name = "WhereUsedPanel";
            // 
            // imageList_Bottom
            //
            this.imageList_Bottom.Images.AddRange(new System.Drawing.Image[] { Resources.extralarge16, Resources.large16, Resources.medium16,
                Resources.small16, Resources.list16, Resources.detail16, Resources.infomation16, Resources.editinfo16, Resources.generic_file16,
                Resources.search24, Resources.new16 });
            this.imageList_Bottom.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList_Bottom.Images.SetKeyName(0, "extralarge");
            this.imageList_Bottom.Images.SetKeyName(1, "large");
            this.imageList_Bottom.Images.SetKeyName(2, "medium");
            this.imageList_Bottom.Images.SetKeyName(3, "small");
            this.imageList_Bottom.Images.SetKeyName(4, "list");
            this.imageList_Bottom.Images.SetKeyName(5, "detail");
            this.imageList_Bottom.Images.SetKeyName(6, "result");
            this.imageList_Bottom.Images.SetKeyName(7, "property");
            this.imageList_Bottom.Images.SetKeyName(8, "reference");
            this.imageList_Bottom.Images.SetKeyName(9, "whereused");
            this.imageList_Bottom.Images.SetKeyName(10, "hyperlink");
            // 
            // toolStrip_Main
            //
            resources.ApplyResources(this.toolStrip_Main, "toolStrip_Main");
            this.toolStrip_Main.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.toolStrip_Main.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton_OpenWorkingFolder,
            this.toolStripSeparator_ToolManage,
            this.toolStripButton_Download,
            this.toolStripButton_Checkout,
            this.toolStripButton_Checkin,
            this.toolStripButton_UndoCheckout,
            this.toolStripSeparator6,
            this.toolStripButton_Refresh,
            this.toolStripSplitButton_ViewType});
            this.toolStrip_Main.Name = "toolStrip_Main";
            // 
            // toolStripButton_OpenWorkingFolder
            //
            this.toolStripButton_OpenWorkingFolder.Image = global::SearchManager.Properties.Resources.folder_open24;
            resources.ApplyResources(this.toolStripButton_OpenWorkingFolder, "toolStripButton_OpenWorkingFolder");
            this.toolStripButton_OpenWorkingFolder.Name = "toolStripButton_OpenWorkingFolder";
            this.toolStripButton_OpenWorkingFolder.Click += new System.EventHandler(this.ToolStripButton_OpenWorkingFolder_Click);
            // 
            // toolStripSeparator_ToolManage
            //
            this.toolStripSeparator_ToolManage.Name = "toolStripSeparator_ToolManage";
            resources.ApplyResources(this.toolStripSeparator_ToolManage, "toolStripSeparator_ToolManage");
            // 
            // toolStripButton_Download
            //
            this.toolStripButton_Download.Image = global::SearchManager.Properties.Resources.download24;
            resources.ApplyResources(this.toolStripButton_Download, "toolStripButton_Download");
            this.toolStripButton_Download.Name = "toolStripButton_Download";
            this.toolStripButton_Download.Click += new System.EventHandler(this.MainMenuItem_Download_Click);
            // 
            // toolStripButton_Checkout
            //
            this.toolStripButton_Checkout.Image = global::SearchManager.Properties.Resources.checkout24;
            resources.ApplyResources(this.toolStripButton_Checkout, "toolStripButton_Checkout");
            this.toolStripButton_Checkout.Name = "toolStripButton_Checkout";
            this.toolStripButton_Checkout.Click += new System.EventHandler(this.MainMenuItem_Checkout_Click);
            // 
            // toolStripButton_Checkin
            //
            this.toolStripButton_Checkin.Image = global::SearchManager.Properties.Resources.checkin24;
            resources.ApplyResources(this.toolStripButton_Checkin, "toolStripButton_Checkin");
            this.toolStripButton_Checkin.Name = "toolStripButton_Checkin";
            this.toolStripButton_Checkin.Click += new System.EventHandler(this.MainMenuItem_Checkin_Click);
            // 
            // toolStripButton_UndoCheckout
            //
            this.toolStripButton_UndoCheckout.Image = global::SearchManager.Properties.Resources.cancel24;
            resources.ApplyResources(this.toolStripButton_UndoCheckout, "toolStripButton_UndoCheckout");
            this.toolStripButton_UndoCheckout.Name = "toolStripButton_UndoCheckout";
            this.toolStripButton_UndoCheckout.Click += new System.EventHandler(this.MainMenuItem_CancelCheckout_Click);
            // 
            // toolStripSeparator6
            //
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // toolStripButton_Refresh
            //
            this.toolStripButton_Refresh.Image = global::SearchManager.Properties.Resources.refresh24;
            resources.ApplyResources(this.toolStripButton_Refresh, "toolStripButton_Refresh");
            this.toolStripButton_Refresh.Name = "toolStripButton_Refresh";
            this.toolStripButton_Refresh.Click += new System.EventHandler(this.MainMenuItem_Refresh_Click);
            // 
            // toolStripSplitButton_ViewType
            // 
            this.toolStripSplitButton_ViewType.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_ExtraLargeIcons,
            this.toolStripMenuItem_LargeIcons,
            this.toolStripMenuItem_MediumIcons,
            this.toolStripMenuItem_SmallIcons,
            this.toolStripMenuItem_List,
            this.toolStripMenuItem_Details});
            this.toolStripSplitButton_ViewType.Image = global::SearchManager.Properties.Resources.detail24;
            resources.ApplyResources(this.toolStripSplitButton_ViewType, "toolStripSplitButton_ViewType");
            this.toolStripSplitButton_ViewType.Name = "toolStripSplitButton_ViewType";
            this.toolStripSplitButton_ViewType.ButtonClick += new System.EventHandler(this.ToolStripSplitButton_ViewType_ButtonClick);
            // 
            // toolStripMenuItem_ExtraLargeIcons
            // 
            this.toolStripMenuItem_ExtraLargeIcons.Image = global::SearchManager.Properties.Resources.extralarge16;
            this.toolStripMenuItem_ExtraLargeIcons.Name = "toolStripMenuItem_ExtraLargeIcons";
            resources.ApplyResources(this.toolStripMenuItem_ExtraLargeIcons, "toolStripMenuItem_ExtraLargeIcons");
            this.toolStripMenuItem_ExtraLargeIcons.Click += new System.EventHandler(this.MainMenuItem_ExtraLargeIcons_Click);
            // 
            // toolStripMenuItem_LargeIcons
            // 
            this.toolStripMenuItem_LargeIcons.Image = global::SearchManager.Properties.Resources.large16;
            this.toolStripMenuItem_LargeIcons.Name = "toolStripMenuItem_LargeIcons";
            resources.ApplyResources(this.toolStripMenuItem_LargeIcons, "toolStripMenuItem_LargeIcons");
            this.toolStripMenuItem_LargeIcons.Click += new System.EventHandler(this.MainMenuItem_LargeIcons_Click);
            // 
            // toolStripMenuItem_MediumIcons
            // 
            this.toolStripMenuItem_MediumIcons.Image = global::SearchManager.Properties.Resources.medium16;
            this.toolStripMenuItem_MediumIcons.Name = "toolStripMenuItem_MediumIcons";
            resources.ApplyResources(this.toolStripMenuItem_MediumIcons, "toolStripMenuItem_MediumIcons");
            this.toolStripMenuItem_MediumIcons.Click += new System.EventHandler(this.MainMenuItem_MediumIcons_Click);
            // 
            // toolStripMenuItem_SmallIcons
            // 
            this.toolStripMenuItem_SmallIcons.Image = global::SearchManager.Properties.Resources.small16;
            this.toolStripMenuItem_SmallIcons.Name = "toolStripMenuItem_SmallIcons";
            resources.ApplyResources(this.toolStripMenuItem_SmallIcons, "toolStripMenuItem_SmallIcons");
            this.toolStripMenuItem_SmallIcons.Click += new System.EventHandler(this.MainMenuItem_SmallIcons_Click);
            // 
            // toolStripMenuItem_List
            // 
            this.toolStripMenuItem_List.Image = global::SearchManager.Properties.Resources.list16;
            this.toolStripMenuItem_List.Name = "toolStripMenuItem_List";
            resources.ApplyResources(this.toolStripMenuItem_List, "toolStripMenuItem_List");
            this.toolStripMenuItem_List.Click += new System.EventHandler(this.MainMenuItem_List_Click);
            // 
            // toolStripMenuItem_Details
            // 
            this.toolStripMenuItem_Details.Image = global::SearchManager.Properties.Resources.detail16;
            this.toolStripMenuItem_Details.Name = "toolStripMenuItem_Details";
            resources.ApplyResources(this.toolStripMenuItem_Details, "toolStripMenuItem_Details");
            this.toolStripMenuItem_Details.Click += new System.EventHandler(this.MainMenuItem_Details_Click);
            // 
            // toolStrip_Search
            //
            resources.ApplyResources(this.toolStrip_Search, "toolStrip_Search");
            this.toolStrip_Search.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.toolStrip_Search.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton_Detail,
            this.toolStripTextBox_Quick,
            this.toolStripButton_Search,
            this.toolStripButton_Save,
            this.toolStripButton_Edit,
            this.toolStripSeparator12,
            this.toolStripButton_InFolder});
            this.toolStrip_Search.Name = "toolStrip_Search";
            this.toolStrip_Search.Move += new System.EventHandler(this.ToolStrip_Search_Move);
            // 
            // toolStripButton_Detail
            //
            this.toolStripButton_Detail.CheckOnClick = true;
            this.toolStripButton_Detail.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_Detail.Image = global::SearchManager.Properties.Resources.add24;
            resources.ApplyResources(this.toolStripButton_Detail, "toolStripButton_Detail");
            this.toolStripButton_Detail.Name = "toolStripButton_Detail";
            this.toolStripButton_Detail.CheckedChanged += new System.EventHandler(this.ToolStripButton_Detail_CheckedChanged);
            // 
            // toolStripTextBox_Quick
            //
            this.toolStripTextBox_Quick.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.toolStripTextBox_Quick, "toolStripTextBox_Quick");
            this.toolStripTextBox_Quick.Margin = new System.Windows.Forms.Padding(1, 2, 10, 2);
            this.toolStripTextBox_Quick.Name = "toolStripTextBox_Quick";
            this.toolStripTextBox_Quick.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ToolStripTextBox_Quick_KeyPress);
            // 
            // toolStripButton_Search
            //
            resources.ApplyResources(this.toolStripButton_Search, "toolStripButton_Search");
            this.toolStripButton_Search.Image = global::SearchManager.Properties.Resources.search24;
            this.toolStripButton_Search.Name = "toolStripButton_Search";
            this.toolStripButton_Search.Click += new System.EventHandler(this.ToolStripButton_Search_Click);
            // 
            // toolStripButton_Save
            //
            resources.ApplyResources(this.toolStripButton_Save, "toolStripButton_Save");
            this.toolStripButton_Save.Image = global::SearchManager.Properties.Resources.save24;
            this.toolStripButton_Save.Name = "toolStripButton_Save";
            this.toolStripButton_Save.Click += new System.EventHandler(this.ToolStripButton_Save_Click);
            // 
            // toolStripButton_Edit
            //
            resources.ApplyResources(this.toolStripButton_Edit, "toolStripButton_Edit");
            this.toolStripButton_Edit.CheckOnClick = true;
            this.toolStripButton_Edit.Image = global::SearchManager.Properties.Resources.edit24;
            this.toolStripButton_Edit.Name = "toolStripButton_Edit";
            this.toolStripButton_Edit.CheckedChanged += new System.EventHandler(this.ToolStripButton_Edit_CheckedChanged);
            // 
            // toolStripSeparator12
            //
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            resources.ApplyResources(this.toolStripSeparator12, "toolStripSeparator12");
            // 
            // toolStripButton_InFolder
            //
            this.toolStripButton_InFolder.Checked = true;
            this.toolStripButton_InFolder.CheckOnClick = true;
            this.toolStripButton_InFolder.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripButton_InFolder.Image = global::SearchManager.Properties.Resources.infolder24;
            resources.ApplyResources(this.toolStripButton_InFolder, "toolStripButton_InFolder");
            this.toolStripButton_InFolder.Name = "toolStripButton_InFolder";
            this.toolStripButton_InFolder.CheckedChanged += new System.EventHandler(this.toolStripButton_InFolder_CheckedChanged);
            // 
            // statusBar_Main
            //
            this.statusBar_Main.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabel_FileCount,
            this.statusLabel_Message});
            resources.ApplyResources(this.statusBar_Main, "statusBar_Main");
            this.statusBar_Main.Name = "statusBar_Main";
            // 
            // statusLabel_FileCount
            //
            resources.ApplyResources(this.statusLabel_FileCount, "statusLabel_FileCount");
            this.statusLabel_FileCount.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.statusLabel_FileCount.Name = "statusLabel_FileCount";
            this.statusLabel_FileCount.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            // 
            // statusLabel_Message
            //
            resources.ApplyResources(this.statusLabel_Message, "statusLabel_Message");
            this.statusLabel_Message.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.statusLabel_Message.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.statusLabel_Message.Name = "statusLabel_Message";
            this.statusLabel_Message.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.statusLabel_Message.Spring = true;
            // 
            // mainMenuItem_Exit
            //
            this.mainMenuItem_Exit.Name = "mainMenuItem_Exit";
            resources.ApplyResources(this.mainMenuItem_Exit, "mainMenuItem_Exit");
            this.mainMenuItem_Exit.Click += new System.EventHandler(this.MainMenuItem_Exit_Click);
            // 
            // mainMenuItem_Option
            //
            this.mainMenuItem_Option.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mainMenuItem_UserSetting,
            this.toolStripSeparator7,
            this.mainMenuItem_IndexOption,
            this.mainMenuItem_SystemSetting,
            this.toolStripSeparator1,
            this.mainMenuItem_CacheSetting});
            this.mainMenuItem_Option.Name = "mainMenuItem_Option";
            resources.ApplyResources(this.mainMenuItem_Option, "mainMenuItem_Option");
            // 
            // mainMenuItem_UserSetting
            //
            this.mainMenuItem_UserSetting.Image = global::SearchManager.Properties.Resources.settings16;
            this.mainMenuItem_UserSetting.Name = "mainMenuItem_UserSetting";
            resources.ApplyResources(this.mainMenuItem_UserSetting, "mainMenuItem_UserSetting");
            this.mainMenuItem_UserSetting.Click += new System.EventHandler(this.MainMenuItem_UserSetting_Click);
            // 
            // toolStripSeparator7
            //
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            // 
            // mainMenuItem_IndexOption
            //
            this.mainMenuItem_IndexOption.Image = global::SearchManager.Properties.Resources.wsoption16;
            this.mainMenuItem_IndexOption.Name = "mainMenuItem_IndexOption";
            resources.ApplyResources(this.mainMenuItem_IndexOption, "mainMenuItem_IndexOption");
            this.mainMenuItem_IndexOption.Click += new System.EventHandler(this.MainMenuItem_IndexOption_Click);
            // 
            // mainMenuItem_SystemSetting
            //
            this.mainMenuItem_SystemSetting.Image = global::SearchManager.Properties.Resources.generic_device16;
            this.mainMenuItem_SystemSetting.Name = "mainMenuItem_SystemSetting";
            resources.ApplyResources(this.mainMenuItem_SystemSetting, "mainMenuItem_SystemSetting");
            this.mainMenuItem_SystemSetting.Click += new System.EventHandler(this.MainMenuItem_SystemSetting_Click);
            // 
            // toolStripSeparator1
            //
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // mainMenuItem_CacheSetting
            //
            this.mainMenuItem_CacheSetting.Image = global::SearchManager.Properties.Resources.cache16;
            this.mainMenuItem_CacheSetting.Name = "mainMenuItem_CacheSetting";
            resources.ApplyResources(this.mainMenuItem_CacheSetting, "mainMenuItem_CacheSetting");
            this.mainMenuItem_CacheSetting.Click += new System.EventHandler(this.MainMenuItem_CacheSetting_Click);
            // 
            // mainMenuItem_CancelCheckout
            //
            this.mainMenuItem_CancelCheckout.Image = global::SearchManager.Properties.Resources.cancel16;
            this.mainMenuItem_CancelCheckout.Name = "mainMenuItem_CancelCheckout";
            resources.ApplyResources(this.mainMenuItem_CancelCheckout, "mainMenuItem_CancelCheckout");
            this.mainMenuItem_CancelCheckout.Click += new System.EventHandler(this.MainMenuItem_CancelCheckout_Click);
            // 
            // mainMenuItem_OpenHelp
            //
            this.mainMenuItem_OpenHelp.Image = global::SearchManager.Properties.Resources.help16;
            this.mainMenuItem_OpenHelp.Name = "mainMenuItem_OpenHelp";
            resources.ApplyResources(this.mainMenuItem_OpenHelp, "mainMenuItem_OpenHelp");
            this.mainMenuItem_OpenHelp.Click += new System.EventHandler(this.MainMenuItem_OpenHelp_Click);
            // 
            // mainMenuItem_Help
            //
            this.mainMenuItem_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mainMenuItem_OpenHelp,
            this.toolStripSeparator14,
            this.mainMenuItem_License,
            this.mainMenuItem_ShowVersion});
            this.mainMenuItem_Help.Name = "mainMenuItem_Help";
            resources.ApplyResources(this.mainMenuItem_Help, "mainMenuItem_Help");
            // 
            // toolStripSeparator14
            //
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            resources.ApplyResources(this.toolStripSeparator14, "toolStripSeparator14");
            // 
            // mainMenuItem_License
            //
            this.mainMenuItem_License.Image = global::SearchManager.Properties.Resources.license16;
            this.mainMenuItem_License.Name = "mainMenuItem_License";
            resources.ApplyResources(this.mainMenuItem_License, "mainMenuItem_License");
            this.mainMenuItem_License.Click += new System.EventHandler(this.MainMenuItem_License_Click);
            // 
            // mainMenuItem_ShowVersion
            //
            this.mainMenuItem_ShowVersion.Image = global::SearchManager.Properties.Resources.info16;
            this.mainMenuItem_ShowVersion.Name = "mainMenuItem_ShowVersion";
            resources.ApplyResources(this.mainMenuItem_ShowVersion, "mainMenuItem_ShowVersion");
            this.mainMenuItem_ShowVersion.Click += new System.EventHandler(this.MainMenuItem_ShowVersion_Click);
            // 
            // mainMenuItem_Checkin
            //
            this.mainMenuItem_Checkin.Image = global::SearchManager.Properties.Resources.checkin16;
            this.mainMenuItem_Checkin.Name = "mainMenuItem_Checkin";
            resources.ApplyResources(this.mainMenuItem_Checkin, "mainMenuItem_Checkin");
            this.mainMenuItem_Checkin.Click += new System.EventHandler(this.MainMenuItem_Checkin_Click);
            // 
            // menu_Main
            //
            this.menu_Main.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mainMenuItem_File,
            this.mainMenuItem_View,
            this.mainMenuItem_Option,
            this.mainMenuItem_Help});
            resources.ApplyResources(this.menu_Main, "menu_Main");
            this.menu_Main.Name = "menu_Main";
            // 
            // mainMenuItem_File
            //
            this.mainMenuItem_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mainMenuItem_CreativeDirectory,
            this.toolStripSeparator_MainManage,
            this.mainMenuItem_Download,
            this.mainMenuItem_Checkout,
            this.mainMenuItem_Checkin,
            this.mainMenuItem_CancelCheckout,
            this.toolStripSeparator5,
            this.mainMenuItem_Exit});
            this.mainMenuItem_File.Name = "mainMenuItem_File";
            resources.ApplyResources(this.mainMenuItem_File, "mainMenuItem_File");
            // 
            // mainMenuItem_CreativeDirectory
            //
            this.mainMenuItem_CreativeDirectory.Image = global::SearchManager.Properties.Resources.newfolder16;
            this.mainMenuItem_CreativeDirectory.Name = "mainMenuItem_CreativeDirectory";
            resources.ApplyResources(this.mainMenuItem_CreativeDirectory, "mainMenuItem_CreativeDirectory");
            this.mainMenuItem_CreativeDirectory.Click += new System.EventHandler(this.MainMenuItem_CreativeDirectory_Click);
            // 
            // toolStripSeparator_MainManage
            //
            this.toolStripSeparator_MainManage.Name = "toolStripSeparator_MainManage";
            resources.ApplyResources(this.toolStripSeparator_MainManage, "toolStripSeparator_MainManage");
            // 
            // mainMenuItem_Download
            //
            this.mainMenuItem_Download.Image = global::SearchManager.Properties.Resources.download16;
            this.mainMenuItem_Download.Name = "mainMenuItem_Download";
            resources.ApplyResources(this.mainMenuItem_Download, "mainMenuItem_Download");
            this.mainMenuItem_Download.Click += new System.EventHandler(this.MainMenuItem_Download_Click);
            // 
            // mainMenuItem_Checkout
            //
            this.mainMenuItem_Checkout.Image = global::SearchManager.Properties.Resources.checkout16;
            this.mainMenuItem_Checkout.Name = "mainMenuItem_Checkout";
            resources.ApplyResources(this.mainMenuItem_Checkout, "mainMenuItem_Checkout");
            this.mainMenuItem_Checkout.Click += new System.EventHandler(this.MainMenuItem_Checkout_Click);
            // 
            // toolStripSeparator5
            //
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // mainMenuItem_View
            //
            this.mainMenuItem_View.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mainMenuItem_ViewType,
            this.toolStripSeparator11,
            this.mainMenuItem_Refresh,
            this.toolStripSeparator8,
            this.mainMenuItem_ClearCache,
            this.mainMenuItem_ClearListViewSetting});
            this.mainMenuItem_View.Name = "mainMenuItem_View";
            resources.ApplyResources(this.mainMenuItem_View, "mainMenuItem_View");
            // 
            // mainMenuItem_ViewType
            //
            this.mainMenuItem_ViewType.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mainMenuItem_ExtraLargeIcons,
            this.mainMenuItem_LargeIcons,
            this.mainMenuItem_MediumIcons,
            this.mainMenuItem_SmallIcons,
            this.mainMenuItem_List,
            this.mainMenuItem_Details});
            this.mainMenuItem_ViewType.Name = "mainMenuItem_ViewType";
            resources.ApplyResources(this.mainMenuItem_ViewType, "mainMenuItem_ViewType");
            // 
            // mainMenuItem_ExtraLargeIcons
            //
            this.mainMenuItem_ExtraLargeIcons.Image = global::SearchManager.Properties.Resources.extralarge16;
            this.mainMenuItem_ExtraLargeIcons.Name = "mainMenuItem_ExtraLargeIcons";
            resources.ApplyResources(this.mainMenuItem_ExtraLargeIcons, "mainMenuItem_ExtraLargeIcons");
            this.mainMenuItem_ExtraLargeIcons.Click += new System.EventHandler(this.MainMenuItem_ExtraLargeIcons_Click);
            // 
            // mainMenuItem_LargeIcons
            //
            this.mainMenuItem_LargeIcons.Image = global::SearchManager.Properties.Resources.large16;
            this.mainMenuItem_LargeIcons.Name = "mainMenuItem_LargeIcons";
            resources.ApplyResources(this.mainMenuItem_LargeIcons, "mainMenuItem_LargeIcons");
            this.mainMenuItem_LargeIcons.Click += new System.EventHandler(this.MainMenuItem_LargeIcons_Click);
            // 
            // mainMenuItem_MediumIcons
            //
            this.mainMenuItem_MediumIcons.Image = global::SearchManager.Properties.Resources.medium16;
            this.mainMenuItem_MediumIcons.Name = "mainMenuItem_MediumIcons";
            resources.ApplyResources(this.mainMenuItem_MediumIcons, "mainMenuItem_MediumIcons");
            this.mainMenuItem_MediumIcons.Click += new System.EventHandler(this.MainMenuItem_MediumIcons_Click);
            // 
            // mainMenuItem_SmallIcons
            //
            this.mainMenuItem_SmallIcons.Image = global::SearchManager.Properties.Resources.small16;
            this.mainMenuItem_SmallIcons.Name = "mainMenuItem_SmallIcons";
            resources.ApplyResources(this.mainMenuItem_SmallIcons, "mainMenuItem_SmallIcons");
            this.mainMenuItem_SmallIcons.Click += new System.EventHandler(this.MainMenuItem_SmallIcons_Click);
            // 
            // mainMenuItem_List
            //
            this.mainMenuItem_List.Image = global::SearchManager.Properties.Resources.list16;
            this.mainMenuItem_List.Name = "mainMenuItem_List";
            resources.ApplyResources(this.mainMenuItem_List, "mainMenuItem_List");
            this.mainMenuItem_List.Click += new System.EventHandler(this.MainMenuItem_List_Click);
            // 
            // mainMenuItem_Details
            //
            this.mainMenuItem_Details.Image = global::SearchManager.Properties.Resources.detail16;
            this.mainMenuItem_Details.Name = "mainMenuItem_Details";
            resources.ApplyResources(this.mainMenuItem_Details, "mainMenuItem_Details");
            this.mainMenuItem_Details.Click += new System.EventHandler(this.MainMenuItem_Details_Click);
            // 
            // toolStripSeparator11
            //
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            resources.ApplyResources(this.toolStripSeparator11, "toolStripSeparator11");
            // 
            // mainMenuItem_Refresh
            //
            this.mainMenuItem_Refresh.Image = global::SearchManager.Properties.Resources.refresh16;
            this.mainMenuItem_Refresh.Name = "mainMenuItem_Refresh";
            resources.ApplyResources(this.mainMenuItem_Refresh, "mainMenuItem_Refresh");
            this.mainMenuItem_Refresh.Click += new System.EventHandler(this.MainMenuItem_Refresh_Click);
            // 
            // toolStripSeparator8
            //
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
            // 
            // mainMenuItem_ClearCache
            //
            this.mainMenuItem_ClearCache.Image = global::SearchManager.Properties.Resources.clearcache16;
            this.mainMenuItem_ClearCache.Name = "mainMenuItem_ClearCache";
            resources.ApplyResources(this.mainMenuItem_ClearCache, "mainMenuItem_ClearCache");
            this.mainMenuItem_ClearCache.Click += new System.EventHandler(this.MainMenuItem_ClearCache_Click);
            // 
            // mainMenuItem_ClearListViewSetting
            //
            this.mainMenuItem_ClearListViewSetting.Name = "mainMenuItem_ClearListViewSetting";
            resources.ApplyResources(this.mainMenuItem_ClearListViewSetting, "mainMenuItem_ClearListViewSetting");
            this.mainMenuItem_ClearListViewSetting.Click += new System.EventHandler(this.MainMenuItem_ClearListViewSetting_Click);
            // 
            // contextMenu_Folder
            //
            resources.ApplyResources(this.contextMenu_Folder, "contextMenu_Folder");
            this.contextMenu_Folder.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextMenuItem_CreateDirectory,
            this.toolStripSeparator3,
            this.contextMenuItem_OpenWorkFolder_Folder,
            this.contextMenuItem_Refresh_Folder,
            this.toolStripSeparator_FolderManage,
            this.contextMenuItem_Download_Folder,
            this.contextMenuItem_Checkout_Folder,
            this.contextMenuItem_Checkin_Folder,
            this.contextMenuItem_Cancel_Folder,
            this.toolStripSeparator_FolderCtrl,
            this.contextMenuItem_Cut_Folder,
            this.contextMenuItem_Copy_Folder,
            this.contextMenuItem_Paste_Folder,
            this.toolStripSeparator4,
            this.contextMenuItem_Rename_Folder,
            this.contextMenuItem_Delete_Folder,
            this.contextMenuItem_Property_Folder});
            this.contextMenu_Folder.Name = "FileListContextMenu";
            this.contextMenu_Folder.Tag = "Folder";
            this.contextMenu_Folder.Opening += new System.ComponentModel.CancelEventHandler(this.FolderContextMenu_Opening);
            // 
            // contextMenuItem_CreateDirectory
            // 
            this.contextMenuItem_CreateDirectory.Image = global::SearchManager.Properties.Resources.newfolder16;
            this.contextMenuItem_CreateDirectory.Name = "contextMenuItem_CreateDirectory";
            resources.ApplyResources(this.contextMenuItem_CreateDirectory, "contextMenuItem_CreateDirectory");
            this.contextMenuItem_CreateDirectory.Click += new System.EventHandler(this.ContextMenuItem_CreateDirectory_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // contextMenuItem_OpenWorkFolder_Folder
            // 
            this.contextMenuItem_OpenWorkFolder_Folder.Image = global::SearchManager.Properties.Resources.folder_open16;
            this.contextMenuItem_OpenWorkFolder_Folder.Name = "contextMenuItem_OpenWorkFolder_Folder";
            resources.ApplyResources(this.contextMenuItem_OpenWorkFolder_Folder, "contextMenuItem_OpenWorkFolder_Folder");
            this.contextMenuItem_OpenWorkFolder_Folder.Click += new System.EventHandler(this.ContextMenuItem_OpenWorkFolder_File_Click);
            // 
            // contextMenuItem_Refresh_Folder
            // 
            this.contextMenuItem_Refresh_Folder.Image = global::SearchManager.Properties.Resources.refresh16;
            this.contextMenuItem_Refresh_Folder.Name = "contextMenuItem_Refresh_Folder";
            resources.ApplyResources(this.contextMenuItem_Refresh_Folder, "contextMenuItem_Refresh_Folder");
            this.contextMenuItem_Refresh_Folder.Click += new System.EventHandler(this.ContextMenuItem_Refresh_File_Click);
            // 
            // toolStripSeparator_FolderManage
            // 
            this.toolStripSeparator_FolderManage.Name = "toolStripSeparator_FolderManage";
            resources.ApplyResources(this.toolStripSeparator_FolderManage, "toolStripSeparator_FolderManage");
            // 
            // contextMenuItem_Download_Folder
            // 
            this.contextMenuItem_Download_Folder.Image = global::SearchManager.Properties.Resources.download16;
            this.contextMenuItem_Download_Folder.Name = "contextMenuItem_Download_Folder";
            resources.ApplyResources(this.contextMenuItem_Download_Folder, "contextMenuItem_Download_Folder");
            this.contextMenuItem_Download_Folder.Click += new System.EventHandler(this.ContextMenuItem_Download_Click);
            // 
            // contextMenuItem_Checkout_Folder
            // 
            this.contextMenuItem_Checkout_Folder.Image = global::SearchManager.Properties.Resources.checkout16;
            this.contextMenuItem_Checkout_Folder.Name = "contextMenuItem_Checkout_Folder";
            resources.ApplyResources(this.contextMenuItem_Checkout_Folder, "contextMenuItem_Checkout_Folder");
            this.contextMenuItem_Checkout_Folder.Click += new System.EventHandler(this.ContextMenuItem_Checkout_Click);
            // 
            // contextMenuItem_Checkin_Folder
            // 
            this.contextMenuItem_Checkin_Folder.Image = global::SearchManager.Properties.Resources.checkin16;
            this.contextMenuItem_Checkin_Folder.Name = "contextMenuItem_Checkin_Folder";
            resources.ApplyResources(this.contextMenuItem_Checkin_Folder, "contextMenuItem_Checkin_Folder");
            this.contextMenuItem_Checkin_Folder.Click += new System.EventHandler(this.ContextMenuItem_Checkin_Click);
            // 
            // contextMenuItem_Cancel_Folder
            // 
            this.contextMenuItem_Cancel_Folder.Image = global::SearchManager.Properties.Resources.cancel16;
            this.contextMenuItem_Cancel_Folder.Name = "contextMenuItem_Cancel_Folder";
            resources.ApplyResources(this.contextMenuItem_Cancel_Folder, "contextMenuItem_Cancel_Folder");
            this.contextMenuItem_Cancel_Folder.Click += new System.EventHandler(this.ContextMenuItem_CancelCheckout_Click);
            // 
            // toolStripSeparator_FolderCtrl
            // 
            this.toolStripSeparator_FolderCtrl.Name = "toolStripSeparator_FolderCtrl";
            resources.ApplyResources(this.toolStripSeparator_FolderCtrl, "toolStripSeparator_FolderCtrl");
            // 
            // contextMenuItem_Cut_Folder
            // 
            this.contextMenuItem_Cut_Folder.Name = "contextMenuItem_Cut_Folder";
            resources.ApplyResources(this.contextMenuItem_Cut_Folder, "contextMenuItem_Cut_Folder");
            this.contextMenuItem_Cut_Folder.Click += new System.EventHandler(this.contextMenuItem_Cut_Click);
            // 
            // contextMenuItem_Copy_Folder
            // 
            this.contextMenuItem_Copy_Folder.Name = "contextMenuItem_Copy_Folder";
            resources.ApplyResources(this.contextMenuItem_Copy_Folder, "contextMenuItem_Copy_Folder");
            this.contextMenuItem_Copy_Folder.Click += new System.EventHandler(this.contextMenuItem_Copy_Click);
            // 
            // contextMenuItem_Paste_Folder
            // 
            this.contextMenuItem_Paste_Folder.Name = "contextMenuItem_Paste_Folder";
            resources.ApplyResources(this.contextMenuItem_Paste_Folder, "contextMenuItem_Paste_Folder");
            this.contextMenuItem_Paste_Folder.Click += new System.EventHandler(this.contextMenuItem_Paste_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // contextMenuItem_Rename_Folder
            // 
            this.contextMenuItem_Rename_Folder.Image = global::SearchManager.Properties.Resources.rename16;
            this.contextMenuItem_Rename_Folder.Name = "contextMenuItem_Rename_Folder";
            resources.ApplyResources(this.contextMenuItem_Rename_Folder, "contextMenuItem_Rename_Folder");
            this.contextMenuItem_Rename_Folder.Click += new System.EventHandler(this.ContextMenuItem_Rename_File_Click);
            // 
            // contextMenuItem_Delete_Folder
            // 
            this.contextMenuItem_Delete_Folder.Image = global::SearchManager.Properties.Resources.delete16;
            this.contextMenuItem_Delete_Folder.Name = "contextMenuItem_Delete_Folder";
            resources.ApplyResources(this.contextMenuItem_Delete_Folder, "contextMenuItem_Delete_Folder");
            this.contextMenuItem_Delete_Folder.Click += new System.EventHandler(this.ContextMenuItem_Delete_File_Click);
            // 
            // contextMenuItem_Property_Folder
            // 
            this.contextMenuItem_Property_Folder.Name = "contextMenuItem_Property_Folder";
            resources.ApplyResources(this.contextMenuItem_Property_Folder, "contextMenuItem_Property_Folder");
            this.contextMenuItem_Property_Folder.Click += new System.EventHandler(this.ContextMenuItem_Property_File_Click);
            // 
            // contextMenu_Filter
            // 
            resources.ApplyResources(this.contextMenu_Filter, "contextMenu_Filter");
            this.contextMenu_Filter.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextMenuItem_Edit_Filter,
            this.contextMenuItem_Rename_Filter,
            this.contextMenuItem_Delete_Filter});
            this.contextMenu_Filter.Name = "FileListContextMenu";
            this.contextMenu_Filter.Tag = "Filter";
            this.contextMenu_Filter.Opening += new System.ComponentModel.CancelEventHandler(this.FilterContextMenu_Opening);
            // 
            // contextMenuItem_Edit_Filter
            // 
            this.contextMenuItem_Edit_Filter.Name = "contextMenuItem_Edit_Filter";
            resources.ApplyResources(this.contextMenuItem_Edit_Filter, "contextMenuItem_Edit_Filter");
            this.contextMenuItem_Edit_Filter.Click += new System.EventHandler(this.ContextMenuItem_Property_File_Click);
            // 
            // contextMenuItem_Rename_Filter
            // 
            this.contextMenuItem_Rename_Filter.Name = "contextMenuItem_Rename_Filter";
            resources.ApplyResources(this.contextMenuItem_Rename_Filter, "contextMenuItem_Rename_Filter");
            this.contextMenuItem_Rename_Filter.Click += new System.EventHandler(this.ContextMenuItem_Rename_File_Click);
            // 
            // contextMenuItem_Delete_Filter
            // 
            this.contextMenuItem_Delete_Filter.Name = "contextMenuItem_Delete_Filter";
            resources.ApplyResources(this.contextMenuItem_Delete_Filter, "contextMenuItem_Delete_Filter");
            this.contextMenuItem_Delete_Filter.Click += new System.EventHandler(this.ContextMenuItem_Delete_File_Click);
            // 
            // MainForm
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStripContainer1);
            this.Controls.Add(this.menu_Main);
            this.Controls.Add(this.statusBar_Main);
            this.DoubleBuffered = true;
            this.Name = "MainForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.Move += new System.EventHandler(this.MainForm_Move);
            this.Resize += new System.EventHandler(this.MainForm_Resize);
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.splitVertical.Panel1.ResumeLayout(false);
            this.splitVertical.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitVertical)).EndInit();
            this.splitVertical.ResumeLayout(false);
            this.splitHorizontal.Panel1.ResumeLayout(false);
            this.splitHorizontal.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitHorizontal)).EndInit();
            this.splitHorizontal.ResumeLayout(false);
            this.contextMenu_File.ResumeLayout(false);
            this.tabControl_BottomPanel.ResumeLayout(false);
            this.tabPage_SubList.ResumeLayout(false);
            this.tabPage_Result.ResumeLayout(false);
            this.tabPage_Property.ResumeLayout(false);
            this.tabPage_Reference.ResumeLayout(false);
            this.tabPage_Used.ResumeLayout(false);
            this.toolStrip_Main.ResumeLayout(false);
            this.toolStrip_Main.PerformLayout();
            this.toolStrip_Search.ResumeLayout(false);
            this.toolStrip_Search.PerformLayout();
            this.statusBar_Main.ResumeLayout(false);
            this.statusBar_Main.PerformLayout();
            this.menu_Main.ResumeLayout(false);
            this.menu_Main.PerformLayout();
            this.contextMenu_Folder.ResumeLayout(false);
            this.contextMenu_Filter.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		private void LoadSetting()
		{
			// Reloads the tree and leaves it with no selection, then empties the list, so the
			// window starts with no folder shown.
			SMTreeView.Load();
			SMTreeView.SelectedNode = null;
			fileListViewMgr.Clear();

			// (-1,-1) marks a location that was never saved. A saved Y below -15 is also ignored,
			// so (100,-40) is skipped while (100,-10) is applied.
			if (UserSetting.MainFormLocation != new Point(-1, -1) && UserSetting.MainFormLocation.Y >= -15)
				this.Location = UserSetting.MainFormLocation;

			// A saved size is applied only when both sides are over 50. For example, 40×600 keeps
			// the default size and 800×600 is restored.
			if (UserSetting.MainFormClientSize != new Size(-1, -1) && UserSetting.MainFormClientSize.Height > 50 &&
				UserSetting.MainFormClientSize.Width > 50)
				this.ClientSize = UserSetting.MainFormClientSize;

			this.Text = Resources.FORMTITLE_MAIN;

			if (UserSetting.WindowMaximized)
				this.WindowState = FormWindowState.Maximized;

			// The view is restored by clicking the matching toolbar item. The normal click handler
			// then sets the setting, updates the split button and reloads the list.
			switch (UserSetting.MainListViewType)
			{
			case eFileListViewType.eExtraLarge:
				toolStripMenuItem_ExtraLargeIcons.PerformClick();
				break;

			case eFileListViewType.eLarge:
				toolStripMenuItem_LargeIcons.PerformClick();
				break;

			case eFileListViewType.eMedium:
				toolStripMenuItem_MediumIcons.PerformClick();
				break;

			case eFileListViewType.eSmall:
				toolStripMenuItem_SmallIcons.PerformClick();
				break;

			case eFileListViewType.eList:
				toolStripMenuItem_List.PerformClick();
				break;

			case eFileListViewType.eDetail:
				toolStripMenuItem_Details.PerformClick();
				break;
			}

			// The search toolbar is placed at the left edge and the main toolbar directly to its
			// right.
			toolStrip_Search.Location = new System.Drawing.Point(0, 0);
			toolStrip_Main.Location = new System.Drawing.Point(toolStrip_Search.Width, 0);

			// Pending messages are processed before Bounds is read, so the maximize and size
			// changes above have been applied when the splitters are checked.
			DoEvents();

			// A saved splitter distance is applied only while it is smaller than the window's
			// height or width. Otherwise the designer distance is kept.
			if (Bounds.Height > UserSetting.SplitHorizontalDistance)
				splitHorizontal.SplitterDistance = UserSetting.SplitHorizontalDistance;

			if (Bounds.Width > UserSetting.SplitVerticalDistance)
				splitVertical.SplitterDistance = UserSetting.SplitVerticalDistance;

			// The Used and Reference tabs are removed at startup, and no shown code adds them
			// back.
			tabControl_BottomPanel.TabPages.Remove(tabPage_Used);
			tabControl_BottomPanel.TabPages.Remove(tabPage_Reference);
            
			// 150 is a length at the base DPI, converted for the current system DPI.
			statusLabel_FileCount.Width = Utility.ConvertLengthForSystemDpi(150);
			toolStripTextBox_Quick.SetWidth(UserSetting.QuickEditWidth);
			flowLayoutPanel_SearchDetail.SetWidth(UserSetting.DetailPanelWidth);
			// Assigning Checked raises CheckedChanged when the value differs. That handler writes
			// the value back to UserSetting and rebuilds the condition panel.
			toolStripButton_InFolder.Checked = UserSetting.SearchInFolder;

			ChangeEnableMenuControl();
		}

		private void SaveSetting()
		{
			// Only the splitter distances are copied here. Location and size are updated by the
			// Move and Resize handlers, and FormClosing copies the remaining values before saving.
			UserSetting.SplitHorizontalDistance = splitHorizontal.SplitterDistance;
			UserSetting.SplitVerticalDistance = splitVertical.SplitterDistance;
		}

		private void LoadSearchCondition(WindowsSearch ws)
		{
			// A null search, or one without any where or group conditions, resets edit mode. It
			// empties the quick box, closes the detail button and removes every condition panel.
			if (ws == null || (ws.WhereList.Count == 0 && ws.GroupList.Count == 0))
			{
				editSearchCondtion = null;
				toolStripTextBox_Quick.TextBox.ResetText();
				toolStripButton_Detail.Checked = false;
				flowLayoutPanel_SearchDetail.Controls.Clear();
				return;
			}

			editSearchCondtion = ws;
			try
			{
				// Redrawing of the panel is locked while its children are rebuilt. The finally
				// block unlocks it even if loading fails.
				WindowsAPI.LockWindowUpdate(flowLayoutPanel_SearchDetail.Handle);

				toolStripTextBox_Quick.TextBox.ResetText();
				flowLayoutPanel_SearchDetail.Controls.Clear();

				// Where conditions come before group conditions. This order matters because only
				// index 0 can return to the quick box.
				List<SearchCondition> list = new List<SearchCondition>();
				list.AddRange(ws.WhereList);
				list.AddRange(ws.GroupList);

				for (int i=0; i<list.Count; i++)
				{
					SearchCondition sc = list[i];
					if (sc == null)
						continue;

					// Only the first condition returns to the quick box, and only when it is a
					// Quick condition on property "*". For example, where [Quick "*"="abc", X] and
					// group [G] give a box of "abc" and panels for X and G. A later quick
					// condition becomes its own panel.
					if (i == 0 && sc.Type == SearchCondition.eConditionType.eQuick &&
						sc.Property == "*")
					{
						toolStripTextBox_Quick.Text = sc.Value;
						continue;
					}
				
					SearchDetailPanel panel = new SearchDetailPanel();
					// Each panel is given its position, the current child count, as its index.
					panel.Initialize(flowLayoutPanel_SearchDetail.Controls.Count, true);
					flowLayoutPanel_SearchDetail.Controls.Add(panel);
					panel.LoadSearchCondition(sc);
				}

				// Resizes and repositions the panel for the new number of rows.
				RecalcFlowLayoutPanel();
			}
			catch (Exception e)
			{
				Trace.WriteLine(e.ToString());
				MessageTaskDialog.ShowErrorMessage(MainForm.Instance, e.Message);
			}
			finally
			{
				// Unchecking and then checking makes CheckedChanged fire even if the button was
				// already checked. That reopens the panel through ShowSearchDetailPanel(true),
				// which also refreshes the folder-scope condition.
				toolStripButton_Detail.Checked = false;
				toolStripButton_Detail.Checked = true;

				WindowsAPI.UnlockWindowUpdate();
				flowLayoutPanel_SearchDetail.Refresh();
			}
		}

		private void ChangeMainViewTypeDisplay()
		{
			// The split button's image and text follow MainListViewType. The text is copied from
			// the matching context-menu item, so both show the same localized wording.
			switch (UserSetting.MainListViewType)
			{
			case eFileListViewType.eExtraLarge:
				toolStripSplitButton_ViewType.Image = global::SearchManager.Properties.Resources.extralarge24;
				toolStripSplitButton_ViewType.Text = contextMenuItem_ExtraLargeIcon.Text;
				break;

			case eFileListViewType.eLarge:
				toolStripSplitButton_ViewType.Image = global::SearchManager.Properties.Resources.large24;
				toolStripSplitButton_ViewType.Text = contextMenuItem_LargeIcon.Text;

				break;

			case eFileListViewType.eMedium:
				toolStripSplitButton_ViewType.Image = global::SearchManager.Properties.Resources.medium24;
				toolStripSplitButton_ViewType.Text = contextMenuItem_MediumIcon.Text;
				break;

			case eFileListViewType.eSmall:
				toolStripSplitButton_ViewType.Image = global::SearchManager.Properties.Resources.small24;
				toolStripSplitButton_ViewType.Text = contextMenuItem_SmallIcon.Text;
				break;

			case eFileListViewType.eList:
				toolStripSplitButton_ViewType.Image = global::SearchManager.Properties.Resources.list24;
				toolStripSplitButton_ViewType.Text = contextMenuItem_List.Text;
				break;

			case eFileListViewType.eDetail:
				toolStripSplitButton_ViewType.Image = global::SearchManager.Properties.Resources.detail24;
				toolStripSplitButton_ViewType.Text = contextMenuItem_Detail.Text;
				break;
			}

			// The sub-list tab has its own view type, so its title and icon are refreshed every
			// time.
			ChangeSubViewTypeDisplay();
		}

		private void ChangeSubViewTypeDisplay()
		{
            // The view type's integer value is used as an index into imageList_Bottom, whose first
            // six keys run from extralarge to detail. The enum order must therefore keep matching
            // that image order.
            tabPage_SubList.ImageIndex = (int)SubListView.ViewType;

			// Only detail, extra-large and large have their own titles. Small, list and any other
			// value fall to the medium-icon title.
			switch (SubListView.ViewType)
			{
			case eFileListViewType.eDetail:
				tabPage_SubList.Text = Resources.FORMTITLE_DETAIL;
				break;

			case eFileListViewType.eExtraLarge:
				tabPage_SubList.Text = Resources.FORMTITLE_EXTRA_LARGE_ICON;
				break;

			case eFileListViewType.eLarge:
				tabPage_SubList.Text = Resources.FORMTITLE_LARGE_ICON;
				break;

			default:
				tabPage_SubList.Text = Resources.FORMTITLE_MEDIUM_ICON;
				break;
			}
		}

		public void RecalcFlowLayoutPanel()
		{
			// The height is one DefaultHeight per child panel. Three panels give three times
			// DefaultHeight, and none gives zero.
			flowLayoutPanel_SearchDetail.Height = flowLayoutPanel_SearchDetail.Controls.Count * SearchDetailPanel.DefaultHeight;

			Point ptMainForm = this.PointToScreen(this.Location);
			Point ptToolStrip = toolStrip_Search.PointToScreen(toolStrip_Search.Location);

			flowLayoutPanel_SearchDetail.Left = toolStrip_Search.Left;
			flowLayoutPanel_SearchDetail.Height = flowLayoutPanel_SearchDetail.Controls.Count * SearchDetailPanel.DefaultHeight;
            // If the search toolbar's screen Y lies above the midpoint computed from the form, the
            // panel hangs down from the top of splitVertical. Otherwise its bottom edge sits on
            // splitVertical's bottom and it grows upward.
            flowLayoutPanel_SearchDetail.Top = (ptToolStrip.Y < (ptMainForm.Y + this.Height) / 2) ? splitVertical.Top : splitVertical.Bottom - flowLayoutPanel_SearchDetail.Height;
			// Shrinking by one and growing back by one forces the panel and its children to lay
			// out again at the same final width.
			flowLayoutPanel_SearchDetail.SetWidth(flowLayoutPanel_SearchDetail.Width - 1);
			flowLayoutPanel_SearchDetail.SetWidth(flowLayoutPanel_SearchDetail.Width + 1);
			// The panel takes focus. Its Leave handler sends focus back to the quick-search box.
			flowLayoutPanel_SearchDetail.Focus();

			return;
		}

		private void ShowSearchDetailPanel(bool show)
		{
			if (show)
			{
				// The panel is rebuilt before being shown, so the folder-scope condition matches
				// the tree selection at the moment of opening.
				ChangeSearchCondition();
				flowLayoutPanel_SearchDetail.Visible = true;
			}
			else
				flowLayoutPanel_SearchDetail.Visible = false;
		}

		public void ChangeSearchCondition()
		{
            bool visiable = this.flowLayoutPanel_SearchDetail.Visible;
            try
            {
                // Drawing is paused only when the panel is visible. The finally block resumes it
                // under the same test, so the two calls always pair.
                if (visiable)
                    flowLayoutPanel_SearchDetail.StopDraw();

                SMTreeNode node = SMTreeView.SelectedNode as SMTreeNode;
                // A folder-scope condition can apply only when a folder node, not a filter or
                // search node, is selected.
                bool nodeFolder = (node != null && node.NodeType == SMTreeNode.eNodeType.eFolder);

                // Any earlier current-folder panel is removed, so that at most one exists and it
                // matches the folder now selected; with no folder selected none is left.
                int cur = flowLayoutPanel_SearchDetail.Controls.IndexOfKey("CurrentFolderSearchCondition");
                if (cur >= 0)
                    flowLayoutPanel_SearchDetail.Controls.RemoveAt(cur);

                // An empty panel gets one blank condition row, or two when the user setting
                // AddCondition is on. Existing user rows are kept.
                if (flowLayoutPanel_SearchDetail.Controls.Count == 0)
                {
                    SearchDetailPanel first = new SearchDetailPanel();
                    first.Initialize(flowLayoutPanel_SearchDetail.Controls.Count, true);
                    flowLayoutPanel_SearchDetail.Controls.Add(first);

                    if (UserSetting.AddCondition)
                    {
                        SearchDetailPanel second = new SearchDetailPanel();
                        second.Initialize(flowLayoutPanel_SearchDetail.Controls.Count, true);
                        flowLayoutPanel_SearchDetail.Controls.Add(second);
                    }
                }

                // The folder-scope row is added only when Search in folder is on. It wraps a
                // SearchDirectory for the selected folder's SrcPath, and the key name lets the
                // next call find and replace it.
                if (nodeFolder && UserSetting.SearchInFolder)
                {
                    ManageData.Data data = node.Tag as ManageData.Data;
                    if (data != null)
                    {
                        SearchDetailPanel current = new SearchDetailPanel();
                        current.Name = "CurrentFolderSearchCondition";
                        current.Initialize(flowLayoutPanel_SearchDetail.Controls.Count, true);
                        current.LoadSearchCondition(new SearchDirectory(true, data.SrcPath, true));
                        flowLayoutPanel_SearchDetail.Controls.Add(current);
                    }
                }
                // The rows are sorted before the panel is sized and placed.
                SearchDetailPanel.SortFlowLayoutPanel(flowLayoutPanel_SearchDetail);
                RecalcFlowLayoutPanel();
            }
            finally
            {
                if (visiable)
                    this.flowLayoutPanel_SearchDetail.StartDraw();
            }
		}

        /// <summary>
        /// Rename and new-folder handlers switch these six items off during an in-place label edit
        /// and back on afterwards.
        /// </summary>
        public void ChangeEnableShortcutCommand(bool enable)
        {
            contextMenuItem_Cut_File.Enabled = enable;
            contextMenuItem_Cut_Folder.Enabled = enable;

            contextMenuItem_Copy_File.Enabled = enable;
            contextMenuItem_Copy_Folder.Enabled = enable;

            contextMenuItem_Paste_File.Enabled = enable;
            contextMenuItem_Paste_Folder.Enabled = enable;
        }

		public void ChangeEnableMenuControl()
		{
			// Commands that manage files (download, check-out, check-in, cancel check-out, view
			// and edit) exist only in Manage mode. In other modes they are hidden on the toolbar,
			// the main menu and both context menus.
			bool enable = (SystemSetting.AppMode == SearchManager.ManageData.eAppMode.Manage);
			toolStripSeparator_ToolManage.Visible	= enable;
			toolStripButton_Download.Visible		= enable;
			toolStripButton_Checkout.Visible		= enable;
			toolStripButton_Checkin.Visible			= enable;
			toolStripButton_UndoCheckout.Visible	= enable;

			toolStripSeparator_MainManage.Visible		= enable;
			mainMenuItem_Download.Visible				= enable;
			mainMenuItem_Checkout.Visible				= enable;
			mainMenuItem_Checkin.Visible				= enable;
			mainMenuItem_CancelCheckout.Visible			= enable;

			toolStripSeparator_FolderManage.Visible	= enable;
			contextMenuItem_Download_Folder.Visible	= enable;
			contextMenuItem_Checkout_Folder.Visible	= enable;
			contextMenuItem_Checkin_Folder.Visible	= enable;
			contextMenuItem_Cancel_Folder.Visible	= enable;

			contextMenuItem_View.Visible			= enable;
			contextMenuItem_Edit.Visible			= enable;

			toolStripSeparator_FileManage.Visible		= enable;
			contextMenuItem_Download_File.Visible		= enable;
			contextMenuItem_Checkout_File.Visible		= enable;
			contextMenuItem_Checkin_File.Visible		= enable;
			contextMenuItem_CancelCheckout_File.Visible	= enable;

			// Exactly one of the two items is visible. In Manage mode it is DirectEdit, otherwise
			// Open.
			contextMenuItem_Open.Visible					= !(contextMenuItem_DirectEdit.Visible = enable);
			
			if (enable)
			{
				List<string> files = fileListViewMgr.GetSelectedFileList();
				bool fileSelected = (files.Count > 0);

				SMTreeNode node = SMTreeView.SelectedNode as SMTreeNode;
				bool nodeFolder = (node != null && node.NodeType == SMTreeNode.eNodeType.eFolder);
				
				// The main-menu file commands are first enabled whenever some files are selected
				// or a folder node is selected. The per-file checks below may narrow this.
				bool menufolderenable = (fileSelected || nodeFolder);

				//	１．サーバ管理モードのメインメニュー「ファイル」＞「取出し」 	
				mainMenuItem_Download.Enabled			= menufolderenable;
				//	２．サーバ管理モードのメインメニュー「ファイル」＞「編集モード開始」
				mainMenuItem_Checkout.Enabled			= menufolderenable;
				//	３．サーバ管理モードのメインメニュー「ファイル」＞「格納」	
				mainMenuItem_Checkin.Enabled			= menufolderenable;
				//	４．サーバ管理モードのメインメニュー「ファイル」＞「編集モード解除」	
				mainMenuItem_CancelCheckout.Enabled		= menufolderenable;

				// Both context items copy the enabled state of their main-menu or toolbar twin. No
				// shown code changes those twins.
				contextMenuItem_CreateDirectory.Enabled = mainMenuItem_CreativeDirectory.Enabled;
				contextMenuItem_OpenWorkFolder_File.Enabled		= toolStripButton_OpenWorkingFolder.Enabled;

				//	１．コンテキストメニュー（ファイル）＞「取出し」 	
				contextMenuItem_Download_File.Enabled		= fileSelected;
				//	２．コンテキストメニュー「編集モード開始 直接編集、閲覧、編集」
				contextMenuItem_Checkout_File.Enabled		= fileSelected;
				//	３．コンテキストメニュー「編集モード解除格納」	
				contextMenuItem_Checkin_File.Enabled		= fileSelected;
				//	４．コンテキストメニュー	編集モード解除」	
				contextMenuItem_CancelCheckout_File.Enabled		= fileSelected;

				contextMenuItem_DirectEdit.Enabled			= fileSelected;
				contextMenuItem_View.Enabled		    	= fileSelected;
				contextMenuItem_Edit.Enabled				= fileSelected;

				// While the tree has focus the commands act on the folder, so the per-file state
				// below is not evaluated and the folder-based enabling stays.
				if (!SMTreeView.Focused)
				{
					if (fileSelected)
					{
						bool isOut = false, isOutMySelf = false, notOut = false, notWritable = false,
							canCheckin = false, canCancelCheckout = false, isRepository = false;

						// Each selected file sets flags for its state. Files that ManageData
						// cannot resolve are skipped and set no flags.
						foreach (string path in files)
						{
							ManageData.Data data = ManageData.GetDataEx(path);
							if (data == null)
								continue;

							if (data.IsCheckout)
							{
								if (data.IsCheckoutMySelf)
								{
									isOutMySelf = true;
									canCheckin = true;
									canCancelCheckout = true;
								}
								else
								{
									isOut = true;
								}
							}
							else
							{
								notOut = true;
								notWritable = data.IsReadOnly;
								isRepository = true;
							}

							// Once all three states have been seen, more files cannot change any
							// of the results below, so the loop stops.
							if (notOut && isOutMySelf && isOut)
								break;
						}

						// Check-out is enabled when no file is checked out and none is read-only,
						// or for a multi-file selection that has any file not checked out. For
						// example, one writable file that is not checked out is allowed, one
						// read-only file is not, and two free files are allowed even if read-only.
						contextMenuItem_Checkout_File.Enabled = mainMenuItem_Checkout.Enabled =
							(!isOut && !isOutMySelf && !notWritable || (isRepository && (files.Count != 1)));
								
						// Check-in and cancel check-out are enabled for files that are all checked
						// out by this user and all writable. A multi-file selection qualifies as
						// soon as any file is checked out by this user. A single file checked out
						// by someone else leaves both disabled.
						contextMenuItem_Checkin_File.Enabled = mainMenuItem_Checkin.Enabled =
							(isOutMySelf && !isOut && !notOut && !notWritable || (canCheckin && files.Count != 1));

						contextMenuItem_CancelCheckout_File.Enabled = mainMenuItem_CancelCheckout.Enabled =
							(isOutMySelf && !isOut && !notOut && !notWritable || (canCancelCheckout && files.Count != 1));
					

						// Direct edit needs some file that is not checked out. View needs no file
						// checked out by this user. Edit needs a file of this user's, or a
						// writable file that is not checked out.
						contextMenuItem_DirectEdit.Enabled = (files.Count < 1) ? false : notOut;
						contextMenuItem_View.Enabled = (files.Count < 1) ? false : (!isOutMySelf);
						contextMenuItem_Edit.Enabled = (files.Count < 1) ? false : (isOutMySelf || (notOut && !notWritable));
					}
				}
			}

			// The view-type submenu is hidden when the file menu opens over the sub-list.
			contextMenuItem_ViewType.Visible = (!SubListView.Focused);
            // The open-folder command is labelled as the working folder in Manage mode and as the
            // search folder in other modes. Both context items reuse that label.
            toolStripButton_OpenWorkingFolder.Text = enable ? Resources.BUTTONTITLE_OPEN_WORKINGFOLDER : Resources.BUTTONTITLE_OPEN_SEARCHFOLDER;
			contextMenuItem_OpenWorkFolder_File.Text = contextMenuItem_OpenWorkFolder_Folder.Text = toolStripButton_OpenWorkingFolder.Text;
			// The toolbar buttons and the folder context menu copy the main-menu enabled state
			// worked out above, so the main-menu values control all three places.
			toolStripButton_Download.Enabled = mainMenuItem_Download.Enabled;
			toolStripButton_Checkout.Enabled = mainMenuItem_Checkout.Enabled;
			toolStripButton_Checkin.Enabled = mainMenuItem_Checkin.Enabled;
			toolStripButton_UndoCheckout.Enabled = mainMenuItem_CancelCheckout.Enabled;

			contextMenuItem_OpenWorkFolder_Folder.Enabled = toolStripButton_OpenWorkingFolder.Enabled;
			contextMenuItem_Download_Folder.Enabled		= mainMenuItem_Download.Enabled;
			contextMenuItem_Checkout_Folder.Enabled		= mainMenuItem_Checkout.Enabled;
			contextMenuItem_Checkin_Folder.Enabled		= mainMenuItem_Checkin.Enabled;
			contextMenuItem_Cancel_Folder.Enabled		= mainMenuItem_CancelCheckout.Enabled;

			// キャッシュの設定は機能に乗ってないので非表示に変更
			mainMenuItem_CacheSetting.Visible = mainMenuItem_CacheSetting.Enabled = false;
		}

		public void SetLoadProgressBar(int idx)
		{
			// Called from loader threads. The call is re-invoked on the UI thread and blocks until
			// it finishes there.
			if (this.InvokeRequired)
			{
				this.Invoke(new SetLoadProgressBarDelegate(SetLoadProgressBar), new object[]{idx});
				return;
			}

			try
			{
				// Values outside 0 to 100 are ignored, so 150 or -1 changes nothing. 0 hides the
				// bar and any value from 1 up shows it.
				if (0 <= idx && idx <= 100)
				{
					progressBar_Load.Visible = (idx > 0);
					progressBar_Load.Value = idx;
				}
			}
			catch (Exception e)
			{
				Trace.WriteLine(e.ToString());
			}
		}
		
		/// <summary>
		/// Collects the paths that the last command reported results for. A HashSet drops
		/// duplicates, and every change is made under a lock on the set.
		/// </summary>
		private HashSet<string> resultList = new HashSet<string>();

		public void InitResultList()
		{
			lock(resultList)
			{
				resultList.Clear();
			}
		}

		public void AddResultList(string filepath)
		{
			lock(resultList)
			{
				resultList.Add(filepath);
			}
		}

		public void AddResultList(string[] filepaths)
		{
			lock (resultList)
			{
				foreach (string filepath in filepaths)
					resultList.Add(filepath);
			}
		}

		public void ShowResultTabPage()
		{
			// With no collected results, the tab and the panel are left as they are.
			if (resultList.Count == 0)
				return;

			Cursor oldCur = Utility.SetCursor(Cursors.WaitCursor);

			try
			{
				bool isError = false, isWarning = false;
                ManageData.Data data;

                lock (resultList)
                {
                    // Warnings are noted while the scan continues. The first error stops the scan,
                    // because an error outranks any warning.
                    foreach (string path in resultList)
                    {
                        data = ManageData.GetDataEx(path);
                        if (data != null && data.Result != null)
                        {
                            if (data.Result.Status == SearchManager.ManageData.eResultStatus.eWarning)
                                isWarning = true;

                            if (data.Result.Status == SearchManager.ManageData.eResultStatus.eError)
                            {
                                isError = true;
                                break;
                            }
                        }
                    }

                    // A snapshot copy taken inside the lock is what the result panel shows.
                    string[] array = new string[resultList.Count];
                    resultList.CopyTo(array);

                    ResultPanel.ShowPanel(array);
                }
				
				// An error brings the Result tab forward and shows a runtime error dialog. A
				// warning only brings the tab forward. Clean results update the panel without
				// changing tabs.
				if (isError)
				{
					this.tabControl_BottomPanel.SelectedTab = this.tabPage_Result;
                    MessageTaskDialog.ShowErrorMessage(this, Resources.MESSAGE_ERROR_RUNTIME);
				}
				else if (isWarning)
				{
					this.tabControl_BottomPanel.SelectedTab = this.tabPage_Result;
				}
			}
			catch (Exception e)
			{
				Trace.WriteLine(e.ToString());
				MessageTaskDialog.ShowErrorMessage(MainForm.Instance, e.Message);
			}
			finally
			{
				Utility.SetCursor(oldCur);
			}
		}

		public void ShowSubListTabPage()
		{
			this.tabControl_BottomPanel.SelectedTab = this.tabPage_SubList;
		}

		public void ShowPropertyTabPage()
		{
			// The tab is deselected first so that selecting Property raises Selected again, which
			// refreshes its panel even when Property was already the open tab.
			this.tabControl_BottomPanel.SelectedTab = null;
			this.tabControl_BottomPanel.SelectedTab = this.tabPage_Property;
		}

		public void ShowReferenceTabPage()
		{
		}

		public void ShowWhereUsedTabPage()
		{
		}

		public void InitPanel()
		{
			// The shared static path is cleared, and then the first BasePanel on each tab page is
			// cleared.
			BasePanel.Path = string.Empty;
			foreach (TabPage tabpage in this.tabControl_BottomPanel.TabPages)
			{
				foreach (System.Windows.Forms.Control con in tabpage.Controls)
				{
					if (con is BasePanel)
					{
						(con as BasePanel).Clear();
						break;
					}
				}
			}
		}

		public void SetPanelPath(string filepath)
		{
			// Sets the static path shared by all panels. Only the panel on the selected tab is
			// refreshed now; the others refresh when their tab is selected.
			BasePanel.Path = filepath;

			// An empty or null path clears every panel.
			if (string.IsNullOrEmpty(filepath))
			{
				InitPanel();
				return;
			}

			if (this.tabControl_BottomPanel.SelectedTab != null)
			{
				foreach (System.Windows.Forms.Control con in this.tabControl_BottomPanel.SelectedTab.Controls)
				{
					if (con is BasePanel)
					{
						(con as BasePanel).ShowPanel();
						break;
					}
				}
			}
		}

		public void ShowSearchTabPage(WindowsSearch ws)
		{
			LoadSearchCondition(ws);
		}

		public void LoadFilterTree()
		{
			SMTreeView.LoadFilter();
		}

		/// <summary>
		/// Returns false for a null or empty path.
		/// </summary>
		public bool OpenFolder(string path)
		{
			if (string.IsNullOrEmpty(path))
				return false;

			// An existing path is shown in its parent folder. A path that does not exist is
			// treated as the folder itself.
			string parent = (FileIO.IsExists(path)) ? Utility.GetParentPath(path) : path;
			if (string.IsNullOrEmpty(parent))
				return false;

			// A path outside the managed folders is opened with Process.Start on the parent
			// folder. The result reports only whether the start threw.
			if (!FileIO.IsManagementExists(path))
			{
				try
				{
					System.Diagnostics.Process.Start(parent);
					return true;
				}
				catch
				{
					return false;
				}
			}

			// For a managed path, the first root node that contains it is expanded down to the
			// parent folder, which is then selected and listed. If expansion finds no node, the
			// root itself is used. The result is whether the list could select the path.
			foreach (SMTreeNode node in SMTreeView.Nodes)
			{
				if (node.IsHasPath(path))
				{
					SMTreeNode desend = node.Expand(parent);
					if (desend != null)
					{
						SMTreeView.SelectedNode = desend;
						desend.ShowFileListView();
					}
					else
					{
						SMTreeView.SelectedNode = node;
						node.ShowFileListView();
					}

					return fileListViewMgr.Select(new string[]{path});
				}
			}
			
			return false;
		}

		public void UpdateFileCountMessage()
		{
			// The count text uses the file-count message when no search is active and the
			// search-count message otherwise.
			statusLabel_FileCount.Text = string.Format((fileListViewMgr.SearchMode == FileListViewManager.eSearchMode.eNone) ?
				Resources.MESSAGE_FILECOUNT : Resources.MESSAGE_SEARCHCOUNT, fileListViewMgr.Count);
		}

		public void LoadFileList(string current, List<string> files, FileListViewManager.eSearchMode mode)
		{
			statusLabel_FileCount.Text = string.Format((mode == FileListViewManager.eSearchMode.eNone) ?
				Resources.MESSAGE_FILECOUNT : Resources.MESSAGE_SEARCHCOUNT, files.Count);
			statusLabel_Message.Text = string.Empty;

			// An empty result from a search, but not from browsing a folder, shows both a status
			// message and a warning dialog.
			if (mode != FileListViewManager.eSearchMode.eNone && files.Count == 0)
			{
				statusLabel_Message.Text = Resources.MESSAGE_NOTMATCH_CONDITION;
				MessageTaskDialog.ShowWarningMessage(this, Resources.MESSAGE_NOTMATCH_CONDITION);
			}

			// Lists longer than LimitThumbnail are forced into detail view, with view switching
			// disabled and the sub-list tab removed. For example, with a limit of 1000 and 1500
			// files the list shows details; a later 200-file list re-enables switching and
			// restores the remembered view.
			if (files.Count > UserSetting.LimitThumbnail)
			{
				this.mainMenuItem_ViewType.Enabled = false;
				this.toolStripSplitButton_ViewType.Enabled = false;
				this.contextMenuItem_ViewType.Enabled = false;

				if (tabControl_BottomPanel.Controls.Contains(tabPage_SubList))
				{
					tabControl_BottomPanel.Controls.Remove(tabPage_SubList);
                    // The view is remembered only when the tab is actually removed. A second
                    // oversized list therefore does not overwrite it with the forced detail view.
                    bkpListViewType = UserSetting.MainListViewType;
				}

				this.toolStripMenuItem_Details.PerformClick();
				statusLabel_Message.Text = Resources.MESSAGE_CHANGE_DITIALLIST;
			}
			else
			{
				this.mainMenuItem_ViewType.Enabled = true;
				this.toolStripSplitButton_ViewType.Enabled = true;
				this.contextMenuItem_ViewType.Enabled = true;

				if (!tabControl_BottomPanel.Controls.Contains(tabPage_SubList))
				{
					// The tab goes back at index 0, which is its designer position.
					tabControl_BottomPanel.TabPages.Insert(0, tabPage_SubList);

					switch (bkpListViewType)
					{
                    case eFileListViewType.eExtraLarge:
						toolStripMenuItem_ExtraLargeIcons.PerformClick();
						break;

                    case eFileListViewType.eLarge:
						toolStripMenuItem_LargeIcons.PerformClick();
						break;

                    case eFileListViewType.eMedium:
						toolStripMenuItem_MediumIcons.PerformClick();
						break;

                    case eFileListViewType.eSmall:
						toolStripMenuItem_SmallIcons.PerformClick();
						break;

                    case eFileListViewType.eList:
						toolStripMenuItem_List.PerformClick();
						break;

                    case eFileListViewType.eDetail:
						toolStripMenuItem_Details.PerformClick();
						break;
					}
				}
			}

			// The list is loaded last, after the view type has been settled.
			fileListViewMgr.Load(current, files, mode);
		}

		public void ClearFileList()
		{
			fileListViewMgr.Clear();
		}

		public eFileListViewType GetThumbnailType()
		{
			return fileListViewMgr.GetThumbnailType();
		}

		public CommandMenu GetSelecedNodeCommandMenu()
		{
			// The folder or filter menu is chosen only while the tree has focus and a node is
			// selected. In every other case the file menu is returned, so the result is never
			// null.
			if (SMTreeView.Focused)
			{
				SMTreeNode node = SMTreeView.SelectedNode as SMTreeNode;
				if (node != null)
				{
					if (node.NodeType == SMTreeNode.eNodeType.eFolder)
						return contextMenu_Folder;
					else
						return contextMenu_Filter;
				}
			}

			return contextMenu_File;
		}

		#region Form Events
		private void MainForm_Load(object sender, System.EventArgs e)
		{
			// There is one slot per settings Load call. The messages are shown after the splash
			// closes, so loading errors cannot appear behind it.
			string[] errmsgs = new string[4];

			try
			{
				#region DebugLog
				try
				{
					// The default trace listener is sent to a log file, and any earlier log is
					// deleted first. A failure here is shown and the rest of loading continues.
					TraceListener debug = Trace.Listeners["Default"];
					if (debug != null)
					{
						string logpath = Utility.GetLogFilePath();
						System.IO.File.Delete(logpath);
						(debug as DefaultTraceListener).LogFileName = logpath;
					}
				}
				catch (Exception ex)
				{
					Trace.WriteLine(ex.ToString());
					MessageTaskDialog.ShowErrorMessage(this, ex.Message);
				}
				#endregion
				
				// System settings load first, then user, list-view and filter settings.
				// LoadSetting applies them once all four are loaded.
				SystemSetting.Load(ref MainForm.SystemSetting, out errmsgs[0]);
				UserSetting.Load(ref MainForm.UserSetting, out errmsgs[1]);
				ListViewSetting.Load(ref MainForm.ListViewSetting, out errmsgs[2]);
				FilterSetting.Load(ref MainForm.FilterSetting, out errmsgs[3]);

				LoadSetting();
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
				MessageTaskDialog.ShowErrorMessage(this, ex.Message);
			}
			finally
			{
				// The splash closes in finally, so it closes even when loading throws.
				SplashForm.CloseSplash();

				foreach (string errmsg in errmsgs)
				{
					if(!string.IsNullOrEmpty(errmsg))
						 MessageTaskDialog.ShowErrorMessage(this, errmsg);
				}
			}
		}

		private void MainForm_Shown(object sender, System.EventArgs e)
		{
			// With no managed folders configured, the system settings dialog opens at once.
			if (SystemSetting.SearchManagerList.Count == 0)
				mainMenuItem_SystemSetting.PerformClick();

			string notCreatedIndex;
			// The warning lists the folders that the search index does not cover, as reported
			// through notCreatedIndex.
			if (SystemSetting.SearchManagerList.Count > 0 &&
				!(new WindowsSearch().CheckSearchDirectoryIndex(SystemSetting.SearchManagerList.ToArray(), out notCreatedIndex)))
			{
				MessageTaskDialog.ShowWarningMessage(MainForm.Instance, string.Format(Resources.MESSAGE_INDEXES_NOTCREATED, notCreatedIndex));
			}
			// The license check runs on a background thread, so a slow check does not block the
			// first paint. As a background thread it cannot keep the process alive after the
			// window closes.
			Thread thread = new Thread(Thread_LicenseChack);
			thread.IsBackground = true;
			thread.Start();

			// A one-shot timer stops itself on its first tick and then, after one second, puts
			// focus in the quick-search box.
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Tick += (sender2, e2) =>
			{	timer.Stop();
				toolStripTextBox_Quick.Focus();
			};
			timer.Interval = 1000;
			timer.Start();
		}

		private static void Thread_LicenseChack()
		{
			// On a background thread, reads the stored first-boot date. If nothing decrypts to a
			// value, the date is recorded and the check ends for this run.
			string fboot = LicExpDateFile.Decrypt(Utility.GetFirstBootDate());
			if (string.IsNullOrEmpty(fboot))
			{
				Utility.SetFirstBootDate();
				return;
			}
			string sboot = LicExpDateFile.Decrypt(Utility.GetEveryTimeDate());
			double fbootdate = 0;
			double sbootdate = 0;

			// Each stored value is parsed as an OLE Automation date. If either date lies after the
			// current time, the application is told to exit. A value that fails to parse is
			// skipped.
			if (((double.TryParse(fboot, out fbootdate) && DateTime.FromOADate(fbootdate) > DateTime.Now)) || (double.TryParse(sboot, out sbootdate) && DateTime.FromOADate(sbootdate) > DateTime.Now))
			{
				MainForm.Instance.MainFormExit();
				return;
			}
			// The time of this run is stored for the next run's comparison.
			Utility.SetEveryTimeDate(DateTime.Now.ToOADate().ToString());

			SearchManager.Common.License license = new SearchManager.Common.License();
			license.Initialize();

            // Either product license ends the check at once. After that, a cracked key status, or
            // an expired trial with no valid key code or ID box, brings up the license dialog
            // through the UI thread.
            if (license.HasSearchManagerLicense())
                return;

            if (license.HasCSWLicense())
                return;

			if (license.KeyCode_ExpDateStatus == eLicenseStatus.eCrack)
			{
				MainForm.Instance.ShowCheckKeycodeLicenseDialog();
				return;
			}

			if (license.Trial_ExpDateStatus == eLicenseStatus.eDead &&
				license.KeyCode_ExpDateStatus != eLicenseStatus.eAlive &&
                license.KeyCode_ExpDateStatus != eLicenseStatus.eInfinite &&
				license.IDBOX_ExpDateStatus != eLicenseStatus.eAlive)
			{
				MainForm.Instance.ShowCheckKeycodeLicenseDialog();
			}
		}

		private void MainForm_Move(object sender, System.EventArgs e)
		{
			// The location is saved on every move, so the value written at close is the last one.
			UserSetting.MainFormLocation = this.Location;
		}

		private void MainForm_Resize(object sender, System.EventArgs e)
		{
			// The size is not recorded while maximized, so the restored size from before
			// maximizing is the one kept.
			if (this.WindowState != FormWindowState.Maximized)
				UserSetting.MainFormClientSize = this.ClientSize;

			// Any resize closes the detail panel, since it is placed by absolute coordinates.
			if (toolStripButton_Detail.Checked)
				toolStripButton_Detail.Checked = false;
		}

		private void MainForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			Cursor oldCur = Utility.SetCursor(Cursors.WaitCursor);

			string[] errmsg = new string[3];
			try
			{
				// Background loading is cancelled before the list is cleared and the settings are
				// saved.
				fileListViewMgr.CancelAsync();
				ClearFileList();

				UserSetting.WindowMaximized = (this.WindowState == FormWindowState.Maximized);
				UserSetting.QuickEditWidth = toolStripTextBox_Quick.Width;
				UserSetting.DetailPanelWidth = flowLayoutPanel_SearchDetail.Width;
				// The UI values are copied into UserSetting before the three settings files are
				// written. System settings are not saved here.
				SaveSetting();
				
				SearchManager.ManageData.UserSetting.Save(UserSetting, out errmsg[0]);
				SearchManager.ManageData.FilterSetting.Save(FilterSetting, out errmsg[1]);
				SearchManager.ManageData.ListViewSetting.Save(ListViewSetting, out errmsg[2]);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
				MessageTaskDialog.ShowErrorMessage(MainForm.Instance, ex.Message);
			}
			finally
			{
				// Waiting for background loading in finally means no worker outlives the form,
				// even when saving throws.
				fileListViewMgr.WaitAsync();

				Utility.SetCursor(oldCur);

				foreach (string str in errmsg)
				{
					if (!string.IsNullOrEmpty(str))
						MessageTaskDialog.ShowErrorMessage(this, str);
				}
			}
		}

		private void MainForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			GC.Collect();
		}
		#endregion

		#region ContextMenu Events
		private void ContextMenuItem_CreateDirectory_Click(object sender, EventArgs e)
		{
			// Each context handler gets its CommandMenu from the clicked item's owner. Main-menu
			// and toolbar handlers use GetSelecedNodeCommandMenu instead.
			ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
			if (menuItem == null)
				return;

			CommandMenu menu = menuItem.Owner as CommandMenu;
			if (menu == null)
				return;

			Cursor oldCur = Utility.SetCursor(Cursors.WaitCursor);

			try
			{
				// Cut, copy and paste stay disabled during the label edit that RenameBefore
				// starts; the AfterLabelEdit handlers enable them again. When no edit began,
				// LabelEdit is still off and they are enabled here.
				ChangeEnableShortcutCommand(false);

				// A folder newly created through the menu goes straight into rename through the
				// folder menu.
				if (menu.CreateNewFolder())
					contextMenu_Folder.RenameBefore();
				if (!SMTreeView.LabelEdit)
					ChangeEnableShortcutCommand(true);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
				MessageTaskDialog.ShowErrorMessage(MainForm.Instance, ex.Message);
			}
			finally
			{
				Utility.SetCursor(oldCur);
			}
		}

		private void MainMenuItem_CreativeDirectory_Click(object sender, EventArgs e)
		{
			// Forwards to the folder context item, whose owner is the folder menu even when that
			// menu is closed.
			contextMenuItem_CreateDirectory.PerformClick();
		}

		private void contextMenuItem_Open_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
			if (menuItem == null)
				return;

			CommandMenu menu = menuItem.Owner as CommandMenu;
			if (menu == null)
				return;

			Cursor oldCur = Utility.SetCursor(Cursors.WaitCursor);

			try
			{
				// Open and DirectEdit call the same Open(true, false). The View and Edit handlers
				// pass other flag pairs.
				menu.Open(true, false);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
				MessageTaskDialog.ShowErrorMessage(MainForm.Instance, ex.Message);
			}
			finally
			{
				Utility.SetCursor(oldCur);
			}
		}

		private void ContextMenuItem_DirectEdit_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
			if (menuItem == null)
				return;

			CommandMenu menu = menuItem.Owner as CommandMenu;
			if (menu == null)
				return;

			Cursor oldCur = Utility.SetCursor(Cursors.WaitCursor);

			try
			{
				menu.Open(true, false);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
				MessageTaskDialog.ShowErrorMessage(MainForm.Instance, ex.Message);
			}
			finally
			{
				Utility.SetCursor(oldCur);
			}
		}

		private void ContextMenuItem_View_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
			if (menuItem == null)
				return;

			CommandMenu menu = menuItem.Owner as CommandMenu;
			if (menu == null)
				return;

			Cursor oldCur = Utility.SetCursor(Cursors.WaitCursor);

			try
			{
				// View calls Open(false, true). Unlike Edit, it does not recompute the menus
				// afterwards.
				menu.Open(false, true);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
				MessageTaskDialog.ShowErrorMessage(MainForm.Instance, ex.Message);
			}
			finally
			{
				Utility.SetCursor(oldCur);
			}
		}

		private void ContextMenuItem_Edit_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
			if (menuItem == null)
				return;

			CommandMenu menu = menuItem.Owner as CommandMenu;
			if (menu == null)
				return;

			Cursor oldCur = Utility.SetCursor(Cursors.WaitCursor);

			try
			{
				// Opening for edit can change a file's check-out state, so the enabled commands
				// are recomputed.
				menu.Open(false, false);
				ChangeEnableMenuControl();
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
				MessageTaskDialog.ShowErrorMessage(MainForm.Instance, ex.Message);
			}
			finally
			{
				Utility.SetCursor(oldCur);
			}
		}

		private void ContextMenuItem_OpenWorkFolder_File_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
			if (menuItem == null)
				return;

			CommandMenu menu = menuItem.Owner as CommandMenu;
			if (menu == null)
				return;

			Cursor oldCur = Utility.SetCursor(Cursors.WaitCursor);

			try
			{
				menu.OpenFolder();
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
				MessageTaskDialog.ShowErrorMessage(MainForm.Instance, ex.Message);
			}
			finally
			{
				Utility.SetCursor(oldCur);
			}
		}

		private void ToolStripButton_OpenWorkingFolder_Click(object sender, EventArgs e)
		{
			// Toolbar items have no CommandMenu owner, so the target follows focus: the folder or
			// filter menu when the tree is focused, otherwise the file menu.
			CommandMenu menu = GetSelecedNodeCommandMenu();
			if (menu == null)
				return;

			Cursor oldCur = Utility.SetCursor(Cursors.WaitCursor);

			try
			{
				menu.OpenFolder();
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
				MessageTaskDialog.ShowErrorMessage(MainForm.Instance, ex.Message);
			}
			finally
			{
				Utility.SetCursor(oldCur);
			}
		}

		private void ContextMenuItem_Refresh_File_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
			if (menuItem == null)
				return;

			CommandMenu menu = menuItem.Owner as CommandMenu;
			if (menu == null)
				return;

			Cursor oldCur = Utility.SetCursor(Cursors.WaitCursor);

			try
			{
				// Refresh calls the owning menu's RefreshData. The folder context item uses this
				// same handler.
				menu.RefreshData();
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
				MessageTaskDialog.ShowErrorMessage(MainForm.Instance, ex.Message);
			}
			finally
			{
				Utility.SetCursor(oldCur);
			}
		}

		private void MainMenuItem_Refresh_Click(object sender, EventArgs e)
		{
			CommandMenu menu = GetSelecedNodeCommandMenu();
			if (menu == null)
				return;

			Cursor oldCur = Utility.SetCursor(Cursors.WaitCursor);

			try
			{
				menu.RefreshData();
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
				MessageTaskDialog.ShowErrorMessage(MainForm.Instance, ex.Message);
			}
			finally
			{
				Utility.SetCursor(oldCur);
			}
		}

		private void MainMenuItem_ClearCache_Click(object sender, System.EventArgs e)
		{
			// Nothing is cleared unless the user confirms.
			if (MessageTaskDialog.ShowQuestionMessage(this, Resources.MESSAGE_CASHCLEAR))
			{
				Cursor oldCur = Utility.SetCursor(Cursors.WaitCursor);

				try
				{
					// Background loading is cancelled and allowed to finish before the cache is
					// cleared, so no loader is using it during the clear.
					fileListViewMgr.CancelAsync();
					fileListViewMgr.WaitAsync();

					using (ImageCache cache = new ImageCache())
					{
						// Icons and thumbnails are cleared both in the cache store and in the
						// loaded data, and then the view is refreshed so they are rebuilt. If the
						// cache cannot be opened, only the refresh happens.
						if (cache.Open())
						{
							cache.ClearIcon();
							ManageData.ClearAllIcon();

							cache.ClearThumbnail();
							ManageData.ClearAllThumnail();
						}
					}

					mainMenuItem_Refresh.PerformClick();
				}
				catch (Exception ex)
				{
					Trace.WriteLine(ex.ToString());
					MessageTaskDialog.ShowErrorMessage(MainForm.Instance, ex.Message);
				}
				finally
				{
					Utility.SetCursor(oldCur);
				}
			}
		}

		private void MainMenuItem_ClearListViewSetting_Click(object sender, EventArgs e)
		{
			if (MessageTaskDialog.ShowQuestionMessage(this, Resources.MESSAGE_CASHLISTVIEWSETTING))
			{
				// After the saved list-view settings are cleared, a refresh makes the lists use
				// the defaults.
				ListViewSetting.ClearListViewSetting();
				mainMenuItem_Refresh.PerformClick();
			}
		}

		private void ToolStripSplitButton_ViewType_ButtonClick(object sender, EventArgs e)
		{
			// The split button steps to the next view type and wraps after detail. For example,
			// list goes to detail and detail goes to extra-large.
			UserSetting.MainListViewType = UserSetting.MainListViewType + 1;
			if (UserSetting.MainListViewType > eFileListViewType.eDetail)
				UserSetting.MainListViewType = eFileListViewType.eExtraLarge;

			ChangeMainViewTypeDisplay();

			// Clicking the matching item then sets the same type again and reloads the list
			// through the normal handler.
			switch (UserSetting.MainListViewType)
			{
			case eFileListViewType.eExtraLarge:
				toolStripMenuItem_ExtraLargeIcons.PerformClick();
				break;

			case eFileListViewType.eLarge:
				toolStripMenuItem_LargeIcons.PerformClick();
				break;

			case eFileListViewType.eMedium:
				toolStripMenuItem_MediumIcons.PerformClick();
				break;

			case eFileListViewType.eSmall:
				toolStripMenuItem_SmallIcons.PerformClick();
				break;

			case eFileListViewType.eList:
				toolStripMenuItem_List.PerformClick();
				break;

			case eFileListViewType.eDetail:
				toolStripMenuItem_Details.PerformClick();
				break;
			}
		}

		private void ContextMenuItem_ExtraLargeIcon_Click(object sender, EventArgs e)
		{
			Cursor oldCur = Utility.SetCursor(Cursors.WaitCursor);
			try
			{
				// Every view-type handler follows the same three steps: store the type, update the
				// split button and sub-list tab, then reload the list with Reload(false).
				UserSetting.MainListViewType = eFileListViewType.eExtraLarge;
				ChangeMainViewTypeDisplay();
				fileListViewMgr.Reload(false);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
				MessageTaskDialog.ShowErrorMessage(MainForm.Instance, ex.Message);
			}
			finally
			{
				Utility.SetCursor(oldCur);
			}
		}

		private void MainMenuItem_ExtraLargeIcons_Click(object sender, EventArgs e)
		{
			// Main-menu and toolbar view items forward to the context-menu item, so only one
			// handler holds each view change.
			this.contextMenuItem_ExtraLargeIcon.PerformClick();
		}

		private void ContextMenuItem_LargeIcon_Click(object sender, EventArgs e)
		{
			Cursor oldCur = Utility.SetCursor(Cursors.WaitCursor);
			try
			{
				UserSetting.MainListViewType = eFileListViewType.eLarge;
				ChangeMainViewTypeDisplay();
				fileListViewMgr.Reload(false);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
				MessageTaskDialog.ShowErrorMessage(MainForm.Instance, ex.Message);
			}
			finally
			{
				Utility.SetCursor(oldCur);
			}
		}

		private void MainMenuItem_LargeIcons_Click(object sender, EventArgs e)
		{
			this.contextMenuItem_LargeIcon.PerformClick();
		}

		private void ContextMenuItem_MediumIcon_Click(object sender, EventArgs e)
		{
			Cursor oldCur = Utility.SetCursor(Cursors.WaitCursor);
			try
			{
				UserSetting.MainListViewType = eFileListViewType.eMedium;
				ChangeMainViewTypeDisplay();
				fileListViewMgr.Reload(false);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
				MessageTaskDialog.ShowErrorMessage(MainForm.Instance, ex.Message);
			}
			finally
			{
				Utility.SetCursor(oldCur);
			}
		}

		private void MainMenuItem_MediumIcons_Click(object sender, EventArgs e)
		{
			this.contextMenuItem_MediumIcon.PerformClick();
		}

		private void ContextMenuItem_SmallIcon_Click(object sender, EventArgs e)
		{
			Cursor oldCur = Utility.SetCursor(Cursors.WaitCursor);
			try
			{
				UserSetting.MainListViewType = eFileListViewType.eSmall;
				ChangeMainViewTypeDisplay();
				fileListViewMgr.Reload(false);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
				MessageTaskDialog.ShowErrorMessage(MainForm.Instance, ex.Message);
			}
			finally
			{
				Utility.SetCursor(oldCur);
			}
		}

		private void MainMenuItem_SmallIcons_Click(object sender, EventArgs e)
		{
			this.contextMenuItem_SmallIcon.PerformClick();
		}

		private void ContextMenuItem_List_Click(object sender, EventArgs e)
		{
			Cursor oldCur = Utility.SetCursor(Cursors.WaitCursor);
			try
			{
				UserSetting.MainListViewType = eFileListViewType.eList;
				ChangeMainViewTypeDisplay();
				fileListViewMgr.Reload(false);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
				MessageTaskDialog.ShowErrorMessage(MainForm.Instance, ex.Message);
			}
			finally
			{
				Utility.SetCursor(oldCur);
			}
		}

		private void MainMenuItem_List_Click(object sender, EventArgs e)
		{
			this.contextMenuItem_List.PerformClick();
		}

		private void ContextMenuItem_Detail_Click(object sender, EventArgs e)
		{
			Cursor oldCur = Utility.SetCursor(Cursors.WaitCursor);
			try
			{
				UserSetting.MainListViewType = eFileListViewType.eDetail;
				ChangeMainViewTypeDisplay();
				fileListViewMgr.Reload(false);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
				MessageTaskDialog.ShowErrorMessage(MainForm.Instance, ex.Message);
			}
			finally
			{
				Utility.SetCursor(oldCur);
			}
		}

		private void MainMenuItem_Details_Click(object sender, EventArgs e)
		{
			this.contextMenuItem_Detail.PerformClick();
		}

		private void ContextMenuItem_Download_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
			if (menuItem == null)
				return;

			CommandMenu menu = menuItem.Owner as CommandMenu;
			if (menu == null)
				return;

			Cursor oldCur = Utility.SetCursor(Cursors.WaitCursor);

			try
			{
				// Download does not change check-out state, so the menus are not recomputed.
				menu.Download();
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
				MessageTaskDialog.ShowErrorMessage(MainForm.Instance, ex.Message);
			}
			finally
			{
				Utility.SetCursor(oldCur);
			}
		}

		private void MainMenuItem_Download_Click(object sender, EventArgs e)
		{
			// The main-menu and toolbar download act on whatever GetSelecedNodeCommandMenu returns
			// for the current focus.
			CommandMenu menu = GetSelecedNodeCommandMenu();
			if (menu == null)
				return;

			Cursor oldCur = Utility.SetCursor(Cursors.WaitCursor);

			try
			{
				menu.Download();
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
				MessageTaskDialog.ShowErrorMessage(MainForm.Instance, ex.Message);
			}
			finally
			{
				Utility.SetCursor(oldCur);
			}
		}

		private void ContextMenuItem_Checkout_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
			if (menuItem == null)
				return;

			CommandMenu menu = menuItem.Owner as CommandMenu;
			if (menu == null)
				return;

			Cursor oldCur = Utility.SetCursor(Cursors.WaitCursor);

			try
			{
				// Check-out changes the state that ChangeEnableMenuControl reads, so the command
				// states are recomputed right after it.
				menu.Checkout();
				ChangeEnableMenuControl();
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
				MessageTaskDialog.ShowErrorMessage(MainForm.Instance, ex.Message);
			}
			finally
			{
				Utility.SetCursor(oldCur);
			}
		}

		private void MainMenuItem_Checkout_Click(object sender, EventArgs e)
		{
			CommandMenu menu = GetSelecedNodeCommandMenu();
			if (menu == null)
				return;

			Cursor oldCur = Utility.SetCursor(Cursors.WaitCursor);

			try
			{
				menu.Checkout();
				ChangeEnableMenuControl();
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
				MessageTaskDialog.ShowErrorMessage(MainForm.Instance, ex.Message);
			}
			finally
			{
				Utility.SetCursor(oldCur);
			}
		}

		private void ContextMenuItem_Checkin_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
			if (menuItem == null)
				return;

			CommandMenu menu = menuItem.Owner as CommandMenu;
			if (menu == null)
				return;

			Cursor oldCur = Utility.SetCursor(Cursors.WaitCursor);

			try
			{
				// As with check-out, check-in changes file state, so the menus are recomputed.
				menu.Checkin();
				ChangeEnableMenuControl();
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
				MessageTaskDialog.ShowErrorMessage(MainForm.Instance, ex.Message);
			}
			finally
			{
				Utility.SetCursor(oldCur);
			}
		}

		private void MainMenuItem_Checkin_Click(object sender, EventArgs e)
		{
			CommandMenu menu = GetSelecedNodeCommandMenu();
			if (menu == null)
				return;

			Cursor oldCur = Utility.SetCursor(Cursors.WaitCursor);

			try
			{
				menu.Checkin();
				ChangeEnableMenuControl();
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
				MessageTaskDialog.ShowErrorMessage(MainForm.Instance, ex.Message);
			}
			finally
			{
				Utility.SetCursor(oldCur);
			}
		}
		
		private void ContextMenuItem_CancelCheckout_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
			if (menuItem == null)
				return;

			CommandMenu menu = menuItem.Owner as CommandMenu;
			if (menu == null)
				return;

			Cursor oldCur = Utility.SetCursor(Cursors.WaitCursor);

			try
			{
				// Cancelling check-out also changes file state, so the menus are recomputed.
				menu.CancelCheckout();
				ChangeEnableMenuControl();
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
				MessageTaskDialog.ShowErrorMessage(MainForm.Instance, ex.Message);
			}
			finally
			{
				Utility.SetCursor(oldCur);
			}
		}

		private void MainMenuItem_CancelCheckout_Click(object sender, EventArgs e)
		{
			CommandMenu menu = GetSelecedNodeCommandMenu();
			if (menu == null)
				return;

			Cursor oldCur = Utility.SetCursor(Cursors.WaitCursor);

			try
			{
				menu.CancelCheckout();
				ChangeEnableMenuControl();
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
				MessageTaskDialog.ShowErrorMessage(MainForm.Instance, ex.Message);
			}
			finally
			{
				Utility.SetCursor(oldCur);
			}
		}

		private void contextMenuItem_Cut_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
			if (menuItem == null)
				return;

			CommandMenu menu = menuItem.Owner as CommandMenu;
			if (menu == null)
				return;

			Cursor oldCur = Utility.SetCursor(Cursors.WaitCursor);

			try
			{
                // Cut, copy and paste can change the clipboard state that the menu shows, so the
                // command states are recomputed after each.
                menu.Cut();
                ChangeEnableMenuControl();
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
				MessageTaskDialog.ShowErrorMessage(MainForm.Instance, ex.Message);
			}
			finally
			{
				Utility.SetCursor(oldCur);
			}
		}

		private void contextMenuItem_Copy_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
			if (menuItem == null)
				return;

			CommandMenu menu = menuItem.Owner as CommandMenu;
			if (menu == null)
				return;

			Cursor oldCur = Utility.SetCursor(Cursors.WaitCursor);

			try
			{
				menu.Copy();
                ChangeEnableMenuControl();
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
				MessageTaskDialog.ShowErrorMessage(MainForm.Instance, ex.Message);
			}
			finally
			{
				Utility.SetCursor(oldCur);
			}
		}

		private void contextMenuItem_Paste_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
			if (menuItem == null)
				return;

			CommandMenu menu = menuItem.Owner as CommandMenu;
			if (menu == null)
				return;

			Cursor oldCur = Utility.SetCursor(Cursors.WaitCursor);

			try
			{
				menu.Paste();		
                ChangeEnableMenuControl();
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
				MessageTaskDialog.ShowErrorMessage(MainForm.Instance, ex.Message);
			}
			finally
			{
				Utility.SetCursor(oldCur);
			}
		}

		private void ContextMenuItem_Rename_File_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
			if (menuItem == null)
				return;

			CommandMenu menu = menuItem.Owner as CommandMenu;
			if (menu == null)
				return;

			Cursor oldCur = Utility.SetCursor(Cursors.WaitCursor);

			try
			{
				// As for a new folder: enabled again here when RenameBefore began no label edit.
				ChangeEnableShortcutCommand(false);

				// Rename is begun by the owning menu: the file, folder or filter menu.
				menu.RenameBefore();
				if (!SMTreeView.LabelEdit && !MainListView.LabelEdit && !SubListView.LabelEdit)
					ChangeEnableShortcutCommand(true);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
				MessageTaskDialog.ShowErrorMessage(MainForm.Instance, ex.Message);
			}
			finally
			{
				Utility.SetCursor(oldCur);
			}
		}

		private void MainListView_AfterLabelEdit(object sender, LabelEditEventArgs e)
		{
			// Both list views share this handler and always rename through the file menu. A false
			// result cancels the edit, so the label goes back to its old text. Shortcuts are
			// enabled again in either case.
			e.CancelEdit = !contextMenu_File.RenameAfter(e.Item, e.Label);
            ChangeEnableShortcutCommand(true);
		}

		private void FolderTreeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
			// Tree renames go through the menu that matches the selected node. If no menu is found
			// the edit is kept as typed.
			CommandMenu menu = GetSelecedNodeCommandMenu();
			if (menu != null)
				e.CancelEdit = !menu.RenameAfter(e.Node, e.Label);

            ChangeEnableShortcutCommand(true);
		}

		private void ContextMenuItem_Delete_File_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
			if (menuItem == null)
				return;

			CommandMenu menu = menuItem.Owner as CommandMenu;
			if (menu == null)
				return;

			Cursor oldCur = Utility.SetCursor(Cursors.WaitCursor);

			try
			{
				// Delete is used by the file, folder and filter context menus, each through its
				// own menu.
				menu.Delete();
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
				MessageTaskDialog.ShowErrorMessage(MainForm.Instance, ex.Message);
			}
			finally
			{
				Utility.SetCursor(oldCur);
			}
		}

		private void ContextMenuItem_Property_File_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
			if (menuItem == null)
				return;

			CommandMenu menu = menuItem.Owner as CommandMenu;
			if (menu == null)
				return;

			Cursor oldCur = Utility.SetCursor(Cursors.WaitCursor);

			try
			{
				// On a filter, Properties means editing it. The Edit button is unchecked and
				// checked again so CheckedChanged fires, loading the filter into the detail panel
				// even if the button was already checked.
				if (menu is FilterCommandMenu)
				{
					if (toolStripButton_Edit.Checked) toolStripButton_Edit.Checked = false;
					toolStripButton_Edit.Checked = true;
				}
				else
					menu.Property();
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
				MessageTaskDialog.ShowErrorMessage(MainForm.Instance, ex.Message);
			}
			finally
			{
				Utility.SetCursor(oldCur);
			}
		}
		#endregion

		#region Manu Events
		private void MainMenuItem_Exit_Click(object sender, System.EventArgs e)
		{
			// Closing goes through FormClosing, so settings are saved as for any other close.
			Close();
		}

		private void MainMenuItem_UserSetting_Click(object sender, System.EventArgs e)
		{
			using (UserSettingForm settingForm = new UserSettingForm())
			{
				// The detail panel is closed before the dialog opens.
				toolStripButton_Detail.Checked = false;

				if (settingForm.ShowDialog(this) == DialogResult.OK)
				{
					Cursor oldCur = Utility.SetCursor(Cursors.WaitCursor);

					try
					{
						// The condition rows are dropped so the next opening rebuilds them under
						// the new settings, for example the AddCondition count.
						flowLayoutPanel_SearchDetail.Controls.Clear();
						ChangeSubViewTypeDisplay();
						fileListViewMgr.Reload(true);

						// The return inside the try still runs finally, so the cursor is restored.
						CommandMenu menu = GetSelecedNodeCommandMenu();
						if (menu == null)
							return;

						menu.RefreshData();
					}
					catch (Exception ex)
					{
						Trace.WriteLine(ex.ToString());
						MessageTaskDialog.ShowErrorMessage(MainForm.Instance, ex.Message);
					}
					finally
					{
						Utility.SetCursor(oldCur);
					}
				}
			}
		}

		private void MainMenuItem_IndexOption_Click(object sender, EventArgs e)
		{
			// Starts control.exe with srchadmin.dll as its argument.
			System.Diagnostics.Process.Start("control.exe", "srchadmin.dll");
		}

		private void MainMenuItem_SystemSetting_Click(object sender, System.EventArgs e)
		{
			using (SystemSettingForm settingForm = new SystemSettingForm())
			{
				// The folder list is copied before the dialog opens, so a change can be detected
				// after it closes.
				List<ManageData.FOLDERPAIR> originalFolders = new List<SearchManager.ManageData.FOLDERPAIR>();
				originalFolders.AddRange(SystemSetting.SearchManagerList);

				if (settingForm.ShowDialog(this) == DialogResult.OK)
				{
					Cursor oldCur = Utility.SetCursor(Cursors.WaitCursor);

					try
					{
						// When the managed folders changed, all cached data is dropped and the
						// tree is rebuilt. If the folders contain SolidWorks files and the user
						// agrees, the database dialog is shown. Otherwise only the list is cleared
						// and the tree selection reset.
						if (!SystemSetting.IsEqualSearchManagerFolderList(originalFolders))
						{
							ManageData.ClearAllData();
							fileListViewMgr.Clear();
							SMTreeView.Load();

							if ((new WindowsSearch()).CheckExistsSolidworks(SystemSetting.SearchManagerList.ToArray())
								&& MessageTaskDialog.ShowQuestionMessage(this, Resources.MESSAGE_UPDATE_REFDB))
							{
								using (DBTaskDialog dlg = new DBTaskDialog())
								{
									dlg.Show(this);
								}
							}
						}
						else
						{
							fileListViewMgr.Clear();
							SMTreeView.SelectedNode = null;
						}

						SMTreeView.CollapseAll();

					}
					catch (Exception ex)
					{
						Trace.WriteLine(ex.ToString());
						MessageTaskDialog.ShowErrorMessage(MainForm.Instance, ex.Message);
					}
					finally
					{
						Utility.SetCursor(oldCur);
					}
				}
			}
		}

		/// <summary>
		/// Has no body. ChangeEnableMenuControl hides and disables this item.
		/// </summary>
		private void MainMenuItem_CacheSetting_Click(object sender, System.EventArgs e)
		{
		}

		private void MainMenuItem_OpenHelp_Click(object sender, EventArgs e)
		{
			Cursor oldCur = Utility.SetCursor(Cursors.WaitCursor);

			try
			{
                // The help file is given by a relative name. The cursor is restored on both the
                // success path and the failure path.
                Help.ShowHelp(this, "SearchManager.chm", HelpNavigator.Topic, "topics/Overview.htm");
			}
			catch (Exception)
			{
				Utility.SetCursor(oldCur);
				return;
			}
			Utility.SetCursor(oldCur);
		}

		private void MainMenuItem_License_Click(object sender, EventArgs e)
		{
            // If either product license exists, an information message is shown and the license
            // form does not open. The form opens only when neither exists.
            if (license.HasSearchManagerLicense())
            {
                MessageTaskDialog.ShowInfomationMessage(this, "Search Managerのライセンスが存在するため、ライセンス設定をする必要がありません");
                return;
            }

            if (license.HasCSWLicense())
            {
                MessageTaskDialog.ShowInfomationMessage(this, "CADSUPER Worksのライセンスが存在するため、ライセンス設定をする必要がありません");
                return;
            }

			using (LicenseForm settingForm = new LicenseForm())
			{
				settingForm.ShowDialog(this);
			}
		}

		private void MainMenuItem_ShowVersion_Click(object sender, EventArgs e)
		{
			using (VersionInfoForm settingForm = new VersionInfoForm())
			{
				settingForm.ShowDialog(this);
			}
		}
		#endregion

		#region DetailSearchControl
		private void ToolStripTextBox_Quick_KeyPress(object sender, KeyPressEventArgs e)
		{
            // Enter runs the search unless another search, save or edit handler is already
            // running.
            if (e.KeyChar == '\r' && !suppressSearch)
			{
				toolStripButton_Search.PerformClick();
			}
		}

		private WindowsSearch CreateCurrentWindowsSearch()
		{
            // The condition rows are rebuilt first, so the folder-scope row matches the current
            // tree selection and the Search in folder setting.
            ChangeSearchCondition();

			WindowsSearch ws = new WindowsSearch();

			// The quick text becomes the first where condition. LoadSearchCondition relies on that
			// position to put it back in the box.
			SearchCondition scQuick = SearchDetailPanel.CreateSearchCondition(null, null, null, toolStripTextBox_Quick.Text);
			if (scQuick != null)
				ws.WhereList.Add(scQuick);

            DoEvents();
			foreach (SearchDetailPanel panel in flowLayoutPanel_SearchDetail.Controls)
			{
				if (panel == null)
					continue;

				SearchCondition sc = panel.CreateSearchCondition();
				if (sc != null)
				{
					// Group conditions go to GroupList and every other kind to WhereList. Rows
					// that produce no condition are skipped.
					if (sc.Type == SearchCondition.eConditionType.eGroup)
						ws.GroupList.Add(sc as GroupCondition);
					else
						ws.WhereList.Add(sc);
				}
			}

			return ws;
		}

		private void ToolStripButton_Search_Click(object sender, EventArgs e)
		{
            // The flag is set before any dialog can appear and cleared in finally, so an Enter key
            // press during the search cannot start another search.
            suppressSearch = true;

            Cursor oldCur = Utility.SetCursor(Cursors.WaitCursor);

			// Background loading of the previous list is cancelled before the new search starts.
			fileListViewMgr.CancelAsync();
            try
			{
                
				WindowsSearch ws = CreateCurrentWindowsSearch();
                if (ws == null || ws.IsEmpty)
                {
                    MessageTaskDialog.ShowWarningMessage(this, Resources.MESSAGE_NOTENTRY_CONDITION);
                    return;
                }

                if (!ws.IsCombination)
                {
                    MessageTaskDialog.ShowWarningMessage(this, Resources.MESSAGE_NOTSEARCH_CONDITION);
                    return;
                }

                // Each quick condition's text is checked with Utility.Checksqlword. A match stops
                // the search with an error before anything runs.
                foreach (SearchCondition s in ws.WhereList)
                {
                    if (s.Type == SearchCondition.eConditionType.eQuick)
                    {
                        if (Utility.Checksqlword(s.Value) == true)
                        {
                            MessageTaskDialog.ShowErrorMessage(this, Resources.MESSAGE_CheckQuick);
                            return;
                        }
                    }
                }

                toolStripButton_Detail.Checked = false;
                // Any previous search node is removed before a new one is created or a list is
                // loaded.
                SMTreeView.DeleteSearchTreeNode();
                
				DoEvents();

				// Every ad-hoc search gets the same fixed name, which also serves as the list
				// label.
				ws.Name = "検索";

                // Searches with group conditions appear as a tree node. Others run directly with a
                // progress display, and their results go to the list as a search.
                if (ws.GroupList.Count > 0)
                {
                    SMTreeView.CreateSearchTreeNode(ws);
                }
                else
                {
                    MainForm.Instance.FileListViewManager.Clear();
                    string error;
                    List<string> list;

                    if (ws.ExecuteWithProgress(out list, false, out error))
                        LoadFileList(ws.Name, list, FileListViewManager.eSearchMode.eSearch);
                    else
                        MessageTaskDialog.ShowErrorMessage(this, string.Format(Resources.MESSAGE_NOTMATCH_FILE, error));
                }
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
				MessageTaskDialog.ShowErrorMessage(MainForm.Instance, ex.Message);
			}
			finally
			{
				Utility.SetCursor(oldCur);
				suppressSearch = false;
			}
		}

		private void ToolStripButton_Save_Click(object sender, EventArgs e)
		{
            suppressSearch = true;

            Cursor oldCur = Utility.SetCursor(Cursors.WaitCursor);

			try
			{
				WindowsSearch ws = CreateCurrentWindowsSearch();
                if (ws == null || ws.IsEmpty)
                {
                    MessageTaskDialog.ShowWarningMessage(this, Resources.MESSAGE_NOTENTRY_CONDITION);
                    return;
                }

                if (!ws.IsCombination)
                {
                    MessageTaskDialog.ShowWarningMessage(this, Resources.MESSAGE_NOTSEARCH_CONDITION);
                    return;
                }

                toolStripButton_Detail.Checked = false;

                DoEvents();

                // The name dialog starts with the edited filter's name, so a plain OK overwrites
                // that filter.
                using (InputNameForm dlg = new InputNameForm())
                {
                    dlg.TextFormat = Resources.TEXT_NEW_FILTERNAME;
                    if (editSearchCondtion != null)
                        dlg.InputName = editSearchCondtion.Name;

                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        SMTreeView.DeleteSearchTreeNode();
                        ws.Name = dlg.InputName;

                        // Filters are matched by name. An existing filter with the same name takes
                        // the new conditions; otherwise the search is added.
                        WindowsSearch filter = MainForm.FilterSetting.GetFilter(ws.Name);
                        if (filter != null)
                            filter.CopyFrom(ws);
                        else
                            MainForm.FilterSetting.FilterList.Add(ws);

                        LoadFilterTree();

                        string error;
                        // The filter file is written at once. A failed write shows its error, but
                        // the filter stays in memory.
                        if (!SearchManager.ManageData.FilterSetting.Save(MainForm.FilterSetting, out error))
                            MessageTaskDialog.ShowErrorMessage(this, error);
                    }
                }			
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
				MessageTaskDialog.ShowErrorMessage(MainForm.Instance, ex.Message);
			}
			finally
			{
				// The edit state is cleared before the Edit button is unchecked. Its handler then
				// finds no filter being edited, skips its save prompt and only resets the panel
				// and the search node.
				editSearchCondtion = null;
				toolStripButton_Edit.Checked = false;

				Utility.SetCursor(oldCur);
                suppressSearch = false;
			}
		}

		private void ToolStripButton_Edit_CheckedChanged(object sender, EventArgs e)
		{
			ToolStripButton toolStripButton = sender as ToolStripButton;
			if (toolStripButton == null)
				return;

			if (toolStripButton.Checked)
			{
				SMTreeNode node = SMTreeView.SelectedNode as SMTreeNode;
				if (node == null)
					return;

				// Only root nodes carry a saved filter in Tag. Checking the button on any other
				// node changes nothing.
				if (node.Parent != null)
					return;

				MainForm.Instance.ShowSearchTabPage(node.Tag as WindowsSearch);
			}
			else
			{
                suppressSearch = true;
                try
                {
                    if (this.editSearchCondtion == null)
                        return;

                    // Unchecking ends editing. The rows are turned back into a search and compared
                    // with the filter being edited.
                    WindowsSearch ws = CreateCurrentWindowsSearch();
                    if (ws == null || ws.IsEmpty)
                        return;

                    // The name is copied first, so the comparison covers only the conditions.
                    ws.Name = this.editSearchCondtion.Name;

                    if (editSearchCondtion.Equal(ws))
                        return;

                    if (MessageTaskDialog.ShowQuestionMessage(this, Resources.MESSAGE_SAVE_SEARCHCONDITION))
                    {
                        // Declined or unchanged edits are discarded. Accepted edits replace the
                        // same-named filter, or are added if missing, and the filter file is
                        // saved.
                        if (!ws.IsCombination)
                        {
                            MessageTaskDialog.ShowWarningMessage(this, Resources.MESSAGE_NOTSEARCH_CONDITION);
                            return;
                        }

                        WindowsSearch filter = MainForm.FilterSetting.GetFilter(ws.Name);
                        if (filter != null)
                            filter.CopyFrom(ws);
                        else
                            MainForm.FilterSetting.FilterList.Add(ws);

                        toolStripButton_Detail.Checked = false;

                        DoEvents();

                        LoadFilterTree();

                        string error;
                        if (!SearchManager.ManageData.FilterSetting.Save(MainForm.FilterSetting, out error))
                            MessageTaskDialog.ShowErrorMessage(this, error);
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.ToString());
                    MessageTaskDialog.ShowErrorMessage(MainForm.Instance, ex.Message);
                }
                finally
                {
                    // Edit state, panel rows and the temporary search node are always reset when
                    // editing ends, whether the edit was saved or not.
                    editSearchCondtion = null;
                    MainForm.Instance.ShowSearchTabPage(null);

                    this.SMTreeView.DeleteSearchTreeNode();

                    suppressSearch = false;
                }
			}
		}

		private void toolStripButton_InFolder_CheckedChanged(object sender, EventArgs e)
		{
			UserSetting.SearchInFolder = toolStripButton_InFolder.Checked;
            // The button image shows the on or off state. The condition rows are then rebuilt,
            // adding or removing the folder-scope row.
            toolStripButton_InFolder.Image = (UserSetting.SearchInFolder) ?
                global::SearchManager.Properties.Resources.infolder24 : global::SearchManager.Properties.Resources.infolderoff24;

			ChangeSearchCondition();
		}

		private void ToolStripButton_Detail_CheckedChanged(object sender, EventArgs e)
		{
			ToolStripButton button = sender as ToolStripButton;
			if (button == null)
				return;

			ShowSearchDetailPanel(button.Checked);
		}

		/// <summary>
		/// When the search toolbar moves, the open panel is placed again relative to the toolbar's
		/// new position.
		/// </summary>
		private void ToolStrip_Search_Move(object sender, EventArgs e)
		{
			ShowSearchDetailPanel(toolStripButton_Detail.Checked);
		}
		#endregion

		private void MainListView_DoubleClick(object sender, EventArgs e)
		{
			if (SystemSetting.AppMode == SearchManager.ManageData.eAppMode.Manage)
			{
				// In Manage mode the DoubleClickLaunch setting picks the action: 1 views, 2 edits,
				// and any other value edits directly. In other modes the file is opened.
				switch (UserSetting.DoubleClickLaunch)
				{
				case 1:
					contextMenuItem_View.PerformClick();
					break;

				case 2:
					contextMenuItem_Edit.PerformClick();
					break;

				default:
					contextMenuItem_DirectEdit.PerformClick();
					break;
				}
			}
			else
			{
				contextMenuItem_Open.PerformClick();
			}
		}

		private void FileContextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The event starts out cancelled, so any early return keeps the file menu closed.
			e.Cancel = true;

			if (sender is FileCommandMenu)
			{
				// A right-click on a column header shows the column chooser instead of the file
				// menu.
				if (this.fileListViewMgr.IsOnMouseColumnHeader((sender as FileCommandMenu).SourceControl as FileListView))
				{
					ColumnSetMenu menu = new ColumnSetMenu();
					menu.ShowEx();
					return;
				}
			}


			ChangeEnableMenuControl();
			e.Cancel = false;
		}

		private void FilterContextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			e.Cancel = true;

			ContextMenuStrip contextMenu = sender as ContextMenuStrip;
			if (contextMenu == null)
				return;

			TreeNode node = SMTreeView.SelectedNode;
			if (node == null)
				return;

			// The filter commands are enabled only on the root node named FilterTreeNode.
			bool filterCtrl = (node.Parent == null && node.Name == "FilterTreeNode");
			contextMenuItem_Edit_Filter.Enabled		= filterCtrl;
			contextMenuItem_Rename_Filter.Enabled	= filterCtrl;
			contextMenuItem_Delete_Filter.Enabled	= filterCtrl;

			e.Cancel = false;
		}

		private void FolderContextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			e.Cancel = true;

			ContextMenuStrip contextMenu = sender as ContextMenuStrip;
			if (contextMenu == null)
				return;

			TreeNode node = SMTreeView.SelectedNode;
			if (node == null)
				return;

			ChangeEnableMenuControl();

			// Root nodes keep create, refresh and the file-management commands but hide cut, copy,
			// paste, rename and delete.
			toolStripSeparator_FolderCtrl.Visible = (node.Parent != null);
			contextMenuItem_Cut_Folder.Visible = (node.Parent != null);
			contextMenuItem_Copy_Folder.Visible = (node.Parent != null);
			contextMenuItem_Paste_Folder.Visible = (node.Parent != null);
			contextMenuItem_Rename_Folder.Visible = (node.Parent != null);
			contextMenuItem_Delete_Folder.Visible = (node.Parent != null);

			e.Cancel = false;
		}

		private void TabControl_BottomPanel_Selected(object sender, TabControlEventArgs e)
		{
			TabControl tabControl = sender as TabControl;
			if (tabControl == null)
				return;

			if (tabControl.SelectedTab == null)
				return;

			// Every BasePanel on the selected tab is shown. SetPanelPath shows only the first.
			foreach (System.Windows.Forms.Control con in tabControl.SelectedTab.Controls)
			{
				if (con is BasePanel)
					(con as BasePanel).ShowPanel();
			}
		}

		private void TabControl_Tree_Selected(object sender, TabControlEventArgs e)
		{
			ChangeEnableMenuControl();
		}

		private void FlowLayoutPanel_SearchDetail_Leave(object sender, EventArgs e)
		{
			// When focus leaves the detail panel, it goes back to the quick-search box.
			toolStripTextBox_Quick.Focus();
		}
	}
}
