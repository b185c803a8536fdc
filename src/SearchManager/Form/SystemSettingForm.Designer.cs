namespace SearchManager.Form
{
	public partial class SystemSettingForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( SystemSettingForm ) );
			this.OK_Button = new System.Windows.Forms.Button();
			this.Cancel_Button = new System.Windows.Forms.Button();
			this.TabControl_Setting = new System.Windows.Forms.TabControl();
			this.TabPage_General = new System.Windows.Forms.TabPage();
			this.groupBox_SystemSettingFile = new System.Windows.Forms.GroupBox();
			this.TextBox_SystemSettingFile = new System.Windows.Forms.TextBox();
			this.label_SettingFileDesc = new System.Windows.Forms.Label();
			this.Button_RefFile = new System.Windows.Forms.Button();
			this.groupBox_Mode = new System.Windows.Forms.GroupBox();
			this.label_FileMangeDesc = new System.Windows.Forms.Label();
			this.label_SearchOnlyDesc = new System.Windows.Forms.Label();
			this.radioButton_SearchOnly = new System.Windows.Forms.RadioButton();
			this.radioButton_Manage = new System.Windows.Forms.RadioButton();
			this.TabPage_Manage = new System.Windows.Forms.TabPage();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.CheckBox_NotChangeTimeSWRef = new System.Windows.Forms.CheckBox();
			this.CheckBox_SearchManager_CheckoutReadOnly = new System.Windows.Forms.CheckBox();
			this.label8 = new System.Windows.Forms.Label();
			this.DateTime_MinSearch = new System.Windows.Forms.DateTimePicker();
			this.CheckBox_SearchManager_ShowCheckinComment = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.Button_SearchManager_MoveDown = new System.Windows.Forms.Button();
			this.Button_SearchManager_MoveUp = new System.Windows.Forms.Button();
			this.Button_SearchManager_Edit = new System.Windows.Forms.Button();
			this.Button_SearchManager_Delete = new System.Windows.Forms.Button();
			this.Button_SearchManager_Add = new System.Windows.Forms.Button();
			this.ListView_SearchManager = new SearchManager.Control.DoubleBufferListView();
			this.PairName = new System.Windows.Forms.ColumnHeader();
			this.SrcPath = new System.Windows.Forms.ColumnHeader();
			this.WorkPath = new System.Windows.Forms.ColumnHeader();
			this.TabPage_Search = new System.Windows.Forms.TabPage();
			this.Button_FileSearch_Delete = new System.Windows.Forms.Button();
			this.Button_FileSearch_Add = new System.Windows.Forms.Button();
			this.Listview_FileSearch = new SearchManager.Control.DoubleBufferListView();
			this.columnHeader5 = ( (System.Windows.Forms.ColumnHeader)( new System.Windows.Forms.ColumnHeader() ) );
			this.label9 = new System.Windows.Forms.Label();
			this.TabPage_Link = new System.Windows.Forms.TabPage();
			this.label_LinkInfo = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.Button_FileLink_Edit = new System.Windows.Forms.Button();
			this.Button_FileLink_Delete = new System.Windows.Forms.Button();
			this.ListView_FileLink = new SearchManager.Control.DoubleBufferListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.Button_FileLink_Add = new System.Windows.Forms.Button();
			this.TabPage_Exclude = new System.Windows.Forms.TabPage();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.CheckBox_ExcFile_SystemFile = new System.Windows.Forms.CheckBox();
			this.CheckBox_ExcFile_HideFile = new System.Windows.Forms.CheckBox();
			this.label4 = new System.Windows.Forms.Label();
			this.Button_ExcFile_Edit = new System.Windows.Forms.Button();
			this.Button_ExcFile_Delete = new System.Windows.Forms.Button();
			this.ListView_ExcFile = new SearchManager.Control.DoubleBufferListView();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.Button_ExcFile_Add = new System.Windows.Forms.Button();
			this.TabPage_Property = new System.Windows.Forms.TabPage();
			this.label7 = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.ListView_SearchManagerProperty = new SearchManager.Control.DoubleBufferListView();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.Button_DeleteCustomProp = new System.Windows.Forms.Button();
			this.Button_AddCustomProp = new System.Windows.Forms.Button();
			this.TextBox_CustomPropName = new System.Windows.Forms.TextBox();
			this.ListView_CustomProperty = new SearchManager.Control.DoubleBufferListView();
			this.ColumnHeader_CustomProp = new System.Windows.Forms.ColumnHeader();
			this.Help_Button = new System.Windows.Forms.Button();
			this.listBoxContents = new System.Windows.Forms.ListBox();
			this.Next_Button = new System.Windows.Forms.Button();
			this.Back_Button = new System.Windows.Forms.Button();
			this.TabControl_Setting.SuspendLayout();
			this.TabPage_General.SuspendLayout();
			this.groupBox_SystemSettingFile.SuspendLayout();
			this.groupBox_Mode.SuspendLayout();
			this.TabPage_Manage.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.TabPage_Search.SuspendLayout();
			this.TabPage_Link.SuspendLayout();
			this.TabPage_Exclude.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.TabPage_Property.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)( this.pictureBox1 ) ).BeginInit();
			this.SuspendLayout();
			// 
			// OK_Button
			// 
			resources.ApplyResources( this.OK_Button, "OK_Button" );
			this.OK_Button.Name = "OK_Button";
			this.OK_Button.UseVisualStyleBackColor = true;
			this.OK_Button.Click += new System.EventHandler( this.OKButton_Click );
			// 
			// Cancel_Button
			// 
			resources.ApplyResources( this.Cancel_Button, "Cancel_Button" );
			this.Cancel_Button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Cancel_Button.Name = "Cancel_Button";
			this.Cancel_Button.UseVisualStyleBackColor = true;
			// 
			// TabControl_Setting
			// 
			resources.ApplyResources( this.TabControl_Setting, "TabControl_Setting" );
			this.TabControl_Setting.Controls.Add( this.TabPage_General );
			this.TabControl_Setting.Controls.Add( this.TabPage_Manage );
			this.TabControl_Setting.Controls.Add( this.TabPage_Search );
			this.TabControl_Setting.Controls.Add( this.TabPage_Link );
			this.TabControl_Setting.Controls.Add( this.TabPage_Exclude );
			this.TabControl_Setting.Controls.Add( this.TabPage_Property );
			this.TabControl_Setting.Name = "TabControl_Setting";
			this.TabControl_Setting.SelectedIndex = 0;
			this.TabControl_Setting.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
			this.TabControl_Setting.SelectedIndexChanged += new System.EventHandler( this.Setting_TabControl_SelectedIndexChanged );
			// 
			// TabPage_General
			// 
			resources.ApplyResources( this.TabPage_General, "TabPage_General" );
			this.TabPage_General.BackColor = System.Drawing.SystemColors.Window;
			this.TabPage_General.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.TabPage_General.Controls.Add( this.groupBox_SystemSettingFile );
			this.TabPage_General.Controls.Add( this.groupBox_Mode );
			this.TabPage_General.Name = "TabPage_General";
			// 
			// groupBox_SystemSettingFile
			// 
			resources.ApplyResources( this.groupBox_SystemSettingFile, "groupBox_SystemSettingFile" );
			this.groupBox_SystemSettingFile.Controls.Add( this.TextBox_SystemSettingFile );
			this.groupBox_SystemSettingFile.Controls.Add( this.label_SettingFileDesc );
			this.groupBox_SystemSettingFile.Controls.Add( this.Button_RefFile );
			this.groupBox_SystemSettingFile.Name = "groupBox_SystemSettingFile";
			this.groupBox_SystemSettingFile.TabStop = false;
			// 
			// TextBox_SystemSettingFile
			// 
			resources.ApplyResources( this.TextBox_SystemSettingFile, "TextBox_SystemSettingFile" );
			this.TextBox_SystemSettingFile.Name = "TextBox_SystemSettingFile";
			this.TextBox_SystemSettingFile.ReadOnly = true;
			// 
			// label_SettingFileDesc
			// 
			resources.ApplyResources( this.label_SettingFileDesc, "label_SettingFileDesc" );
			this.label_SettingFileDesc.Name = "label_SettingFileDesc";
			// 
			// Button_RefFile
			// 
			resources.ApplyResources( this.Button_RefFile, "Button_RefFile" );
			this.Button_RefFile.Name = "Button_RefFile";
			this.Button_RefFile.UseVisualStyleBackColor = true;
			this.Button_RefFile.Click += new System.EventHandler( this.Button_RefFile_Click );
			// 
			// groupBox_Mode
			// 
			resources.ApplyResources( this.groupBox_Mode, "groupBox_Mode" );
			this.groupBox_Mode.Controls.Add( this.label_FileMangeDesc );
			this.groupBox_Mode.Controls.Add( this.label_SearchOnlyDesc );
			this.groupBox_Mode.Controls.Add( this.radioButton_SearchOnly );
			this.groupBox_Mode.Controls.Add( this.radioButton_Manage );
			this.groupBox_Mode.Name = "groupBox_Mode";
			this.groupBox_Mode.TabStop = false;
			// 
			// label_FileMangeDesc
			// 
			resources.ApplyResources( this.label_FileMangeDesc, "label_FileMangeDesc" );
			this.label_FileMangeDesc.Name = "label_FileMangeDesc";
			// 
			// label_SearchOnlyDesc
			// 
			resources.ApplyResources( this.label_SearchOnlyDesc, "label_SearchOnlyDesc" );
			this.label_SearchOnlyDesc.Name = "label_SearchOnlyDesc";
			// 
			// radioButton_SearchOnly
			// 
			resources.ApplyResources( this.radioButton_SearchOnly, "radioButton_SearchOnly" );
			this.radioButton_SearchOnly.Name = "radioButton_SearchOnly";
			this.radioButton_SearchOnly.TabStop = true;
			this.radioButton_SearchOnly.UseVisualStyleBackColor = true;
			// 
			// radioButton_Manage
			// 
			resources.ApplyResources( this.radioButton_Manage, "radioButton_Manage" );
			this.radioButton_Manage.Name = "radioButton_Manage";
			this.radioButton_Manage.TabStop = true;
			this.radioButton_Manage.UseVisualStyleBackColor = true;
			// 
			// TabPage_Manage
			// 
			resources.ApplyResources( this.TabPage_Manage, "TabPage_Manage" );
			this.TabPage_Manage.BackColor = System.Drawing.SystemColors.Window;
			this.TabPage_Manage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.TabPage_Manage.Controls.Add( this.groupBox1 );
			this.TabPage_Manage.Controls.Add( this.label1 );
			this.TabPage_Manage.Controls.Add( this.Button_SearchManager_MoveDown );
			this.TabPage_Manage.Controls.Add( this.Button_SearchManager_MoveUp );
			this.TabPage_Manage.Controls.Add( this.Button_SearchManager_Edit );
			this.TabPage_Manage.Controls.Add( this.Button_SearchManager_Delete );
			this.TabPage_Manage.Controls.Add( this.Button_SearchManager_Add );
			this.TabPage_Manage.Controls.Add( this.ListView_SearchManager );
			this.TabPage_Manage.Name = "TabPage_Manage";
			// 
			// groupBox1
			// 
			resources.ApplyResources( this.groupBox1, "groupBox1" );
			this.groupBox1.Controls.Add( this.CheckBox_NotChangeTimeSWRef );
			this.groupBox1.Controls.Add( this.CheckBox_SearchManager_CheckoutReadOnly );
			this.groupBox1.Controls.Add( this.label8 );
			this.groupBox1.Controls.Add( this.DateTime_MinSearch );
			this.groupBox1.Controls.Add( this.CheckBox_SearchManager_ShowCheckinComment );
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// CheckBox_NotChangeTimeSWRef
			// 
			resources.ApplyResources( this.CheckBox_NotChangeTimeSWRef, "CheckBox_NotChangeTimeSWRef" );
			this.CheckBox_NotChangeTimeSWRef.Name = "CheckBox_NotChangeTimeSWRef";
			this.CheckBox_NotChangeTimeSWRef.UseVisualStyleBackColor = true;
			// 
			// CheckBox_SearchManager_CheckoutReadOnly
			// 
			resources.ApplyResources( this.CheckBox_SearchManager_CheckoutReadOnly, "CheckBox_SearchManager_CheckoutReadOnly" );
			this.CheckBox_SearchManager_CheckoutReadOnly.Name = "CheckBox_SearchManager_CheckoutReadOnly";
			this.CheckBox_SearchManager_CheckoutReadOnly.UseVisualStyleBackColor = true;
			// 
			// label8
			// 
			resources.ApplyResources( this.label8, "label8" );
			this.label8.Name = "label8";
			// 
			// DateTime_MinSearch
			// 
			resources.ApplyResources( this.DateTime_MinSearch, "DateTime_MinSearch" );
			this.DateTime_MinSearch.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.DateTime_MinSearch.Name = "DateTime_MinSearch";
			this.DateTime_MinSearch.Value = new System.DateTime( 1995, 1, 1, 0, 0, 0, 0 );
			// 
			// CheckBox_SearchManager_ShowCheckinComment
			// 
			resources.ApplyResources( this.CheckBox_SearchManager_ShowCheckinComment, "CheckBox_SearchManager_ShowCheckinComment" );
			this.CheckBox_SearchManager_ShowCheckinComment.Name = "CheckBox_SearchManager_ShowCheckinComment";
			this.CheckBox_SearchManager_ShowCheckinComment.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			resources.ApplyResources( this.label1, "label1" );
			this.label1.Name = "label1";
			// 
			// Button_SearchManager_MoveDown
			// 
			resources.ApplyResources( this.Button_SearchManager_MoveDown, "Button_SearchManager_MoveDown" );
			this.Button_SearchManager_MoveDown.Name = "Button_SearchManager_MoveDown";
			this.Button_SearchManager_MoveDown.UseVisualStyleBackColor = true;
			this.Button_SearchManager_MoveDown.Click += new System.EventHandler( this.Button_SearchManager_MoveDown_Click );
			// 
			// Button_SearchManager_MoveUp
			// 
			resources.ApplyResources( this.Button_SearchManager_MoveUp, "Button_SearchManager_MoveUp" );
			this.Button_SearchManager_MoveUp.Name = "Button_SearchManager_MoveUp";
			this.Button_SearchManager_MoveUp.UseVisualStyleBackColor = true;
			this.Button_SearchManager_MoveUp.Click += new System.EventHandler( this.Button_SearchManager_MoveUp_Click );
			// 
			// Button_SearchManager_Edit
			// 
			resources.ApplyResources( this.Button_SearchManager_Edit, "Button_SearchManager_Edit" );
			this.Button_SearchManager_Edit.Name = "Button_SearchManager_Edit";
			this.Button_SearchManager_Edit.UseVisualStyleBackColor = true;
			this.Button_SearchManager_Edit.Click += new System.EventHandler( this.Button_SearchManager_Edit_Click );
			// 
			// Button_SearchManager_Delete
			// 
			resources.ApplyResources( this.Button_SearchManager_Delete, "Button_SearchManager_Delete" );
			this.Button_SearchManager_Delete.Name = "Button_SearchManager_Delete";
			this.Button_SearchManager_Delete.UseVisualStyleBackColor = true;
			this.Button_SearchManager_Delete.Click += new System.EventHandler( this.Button_SearchManager_Delete_Click );
			// 
			// Button_SearchManager_Add
			// 
			resources.ApplyResources( this.Button_SearchManager_Add, "Button_SearchManager_Add" );
			this.Button_SearchManager_Add.Name = "Button_SearchManager_Add";
			this.Button_SearchManager_Add.UseVisualStyleBackColor = true;
			this.Button_SearchManager_Add.Click += new System.EventHandler( this.Button_SearchManager_Add_Click );
			// 
			// ListView_SearchManager
			// 
			resources.ApplyResources( this.ListView_SearchManager, "ListView_SearchManager" );
			this.ListView_SearchManager.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
            this.PairName,
            this.SrcPath,
            this.WorkPath} );
			this.ListView_SearchManager.FullRowSelect = true;
			this.ListView_SearchManager.GridLines = true;
			this.ListView_SearchManager.MultiSelect = false;
			this.ListView_SearchManager.Name = "ListView_SearchManager";
			this.ListView_SearchManager.UseCompatibleStateImageBehavior = false;
			this.ListView_SearchManager.View = System.Windows.Forms.View.Details;
			this.ListView_SearchManager.SelectedIndexChanged += new System.EventHandler( this.ListView_SearchManager_SelectedIndexChanged );
			// 
			// PairName
			// 
			resources.ApplyResources( this.PairName, "PairName" );
			// 
			// SrcPath
			// 
			resources.ApplyResources( this.SrcPath, "SrcPath" );
			// 
			// WorkPath
			// 
			resources.ApplyResources( this.WorkPath, "WorkPath" );
			// 
			// TabPage_Search
			// 
			resources.ApplyResources( this.TabPage_Search, "TabPage_Search" );
			this.TabPage_Search.BackColor = System.Drawing.SystemColors.Window;
			this.TabPage_Search.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.TabPage_Search.Controls.Add( this.Button_FileSearch_Delete );
			this.TabPage_Search.Controls.Add( this.Button_FileSearch_Add );
			this.TabPage_Search.Controls.Add( this.Listview_FileSearch );
			this.TabPage_Search.Controls.Add( this.label9 );
			this.TabPage_Search.Name = "TabPage_Search";
			// 
			// Button_FileSearch_Delete
			// 
			resources.ApplyResources( this.Button_FileSearch_Delete, "Button_FileSearch_Delete" );
			this.Button_FileSearch_Delete.Name = "Button_FileSearch_Delete";
			this.Button_FileSearch_Delete.UseVisualStyleBackColor = true;
			this.Button_FileSearch_Delete.Click += new System.EventHandler( this.Button_FileSearch_Delete_Click );
			// 
			// Button_FileSearch_Add
			// 
			resources.ApplyResources( this.Button_FileSearch_Add, "Button_FileSearch_Add" );
			this.Button_FileSearch_Add.Name = "Button_FileSearch_Add";
			this.Button_FileSearch_Add.UseVisualStyleBackColor = true;
			this.Button_FileSearch_Add.Click += new System.EventHandler( this.Button_FileSearch_Add_Click );
			// 
			// Listview_FileSearch
			// 
			resources.ApplyResources( this.Listview_FileSearch, "Listview_FileSearch" );
			this.Listview_FileSearch.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader5} );
			this.Listview_FileSearch.FullRowSelect = true;
			this.Listview_FileSearch.GridLines = true;
			this.Listview_FileSearch.MultiSelect = false;
			this.Listview_FileSearch.Name = "Listview_FileSearch";
			this.Listview_FileSearch.UseCompatibleStateImageBehavior = false;
			this.Listview_FileSearch.View = System.Windows.Forms.View.Details;
			this.Listview_FileSearch.SelectedIndexChanged += new System.EventHandler( this.Listview_FileSearch_SelectedIndexChanged );
			// 
			// columnHeader5
			// 
			resources.ApplyResources( this.columnHeader5, "columnHeader5" );
			// 
			// label9
			// 
			resources.ApplyResources( this.label9, "label9" );
			this.label9.Name = "label9";
			// 
			// TabPage_Link
			// 
			resources.ApplyResources( this.TabPage_Link, "TabPage_Link" );
			this.TabPage_Link.BackColor = System.Drawing.SystemColors.Window;
			this.TabPage_Link.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.TabPage_Link.Controls.Add( this.label_LinkInfo );
			this.TabPage_Link.Controls.Add( this.label2 );
			this.TabPage_Link.Controls.Add( this.Button_FileLink_Edit );
			this.TabPage_Link.Controls.Add( this.Button_FileLink_Delete );
			this.TabPage_Link.Controls.Add( this.ListView_FileLink );
			this.TabPage_Link.Controls.Add( this.Button_FileLink_Add );
			this.TabPage_Link.Name = "TabPage_Link";
			// 
			// label_LinkInfo
			// 
			resources.ApplyResources( this.label_LinkInfo, "label_LinkInfo" );
			this.label_LinkInfo.Name = "label_LinkInfo";
			// 
			// label2
			// 
			resources.ApplyResources( this.label2, "label2" );
			this.label2.Name = "label2";
			// 
			// Button_FileLink_Edit
			// 
			resources.ApplyResources( this.Button_FileLink_Edit, "Button_FileLink_Edit" );
			this.Button_FileLink_Edit.Name = "Button_FileLink_Edit";
			this.Button_FileLink_Edit.UseVisualStyleBackColor = true;
			this.Button_FileLink_Edit.Click += new System.EventHandler( this.Button_FileLink_Edit_Click );
			// 
			// Button_FileLink_Delete
			// 
			resources.ApplyResources( this.Button_FileLink_Delete, "Button_FileLink_Delete" );
			this.Button_FileLink_Delete.Name = "Button_FileLink_Delete";
			this.Button_FileLink_Delete.UseVisualStyleBackColor = true;
			this.Button_FileLink_Delete.Click += new System.EventHandler( this.Button_FileLink_Delete_Click );
			// 
			// ListView_FileLink
			// 
			resources.ApplyResources( this.ListView_FileLink, "ListView_FileLink" );
			this.ListView_FileLink.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2} );
			this.ListView_FileLink.FullRowSelect = true;
			this.ListView_FileLink.GridLines = true;
			this.ListView_FileLink.MultiSelect = false;
			this.ListView_FileLink.Name = "ListView_FileLink";
			this.ListView_FileLink.UseCompatibleStateImageBehavior = false;
			this.ListView_FileLink.View = System.Windows.Forms.View.Details;
			this.ListView_FileLink.SelectedIndexChanged += new System.EventHandler( this.ListView_FileLink_SelectedIndexChanged );
			// 
			// columnHeader1
			// 
			resources.ApplyResources( this.columnHeader1, "columnHeader1" );
			// 
			// columnHeader2
			// 
			resources.ApplyResources( this.columnHeader2, "columnHeader2" );
			// 
			// Button_FileLink_Add
			// 
			resources.ApplyResources( this.Button_FileLink_Add, "Button_FileLink_Add" );
			this.Button_FileLink_Add.Name = "Button_FileLink_Add";
			this.Button_FileLink_Add.UseVisualStyleBackColor = true;
			this.Button_FileLink_Add.Click += new System.EventHandler( this.Button_FileLink_Add_Click );
			// 
			// TabPage_Exclude
			// 
			resources.ApplyResources( this.TabPage_Exclude, "TabPage_Exclude" );
			this.TabPage_Exclude.BackColor = System.Drawing.SystemColors.Window;
			this.TabPage_Exclude.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.TabPage_Exclude.Controls.Add( this.groupBox3 );
			this.TabPage_Exclude.Controls.Add( this.label4 );
			this.TabPage_Exclude.Controls.Add( this.Button_ExcFile_Edit );
			this.TabPage_Exclude.Controls.Add( this.Button_ExcFile_Delete );
			this.TabPage_Exclude.Controls.Add( this.ListView_ExcFile );
			this.TabPage_Exclude.Controls.Add( this.Button_ExcFile_Add );
			this.TabPage_Exclude.Name = "TabPage_Exclude";
			// 
			// groupBox3
			// 
			resources.ApplyResources( this.groupBox3, "groupBox3" );
			this.groupBox3.Controls.Add( this.CheckBox_ExcFile_SystemFile );
			this.groupBox3.Controls.Add( this.CheckBox_ExcFile_HideFile );
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.TabStop = false;
			// 
			// CheckBox_ExcFile_SystemFile
			// 
			resources.ApplyResources( this.CheckBox_ExcFile_SystemFile, "CheckBox_ExcFile_SystemFile" );
			this.CheckBox_ExcFile_SystemFile.Name = "CheckBox_ExcFile_SystemFile";
			this.CheckBox_ExcFile_SystemFile.UseVisualStyleBackColor = true;
			// 
			// CheckBox_ExcFile_HideFile
			// 
			resources.ApplyResources( this.CheckBox_ExcFile_HideFile, "CheckBox_ExcFile_HideFile" );
			this.CheckBox_ExcFile_HideFile.Name = "CheckBox_ExcFile_HideFile";
			this.CheckBox_ExcFile_HideFile.UseVisualStyleBackColor = true;
			// 
			// label4
			// 
			resources.ApplyResources( this.label4, "label4" );
			this.label4.Name = "label4";
			// 
			// Button_ExcFile_Edit
			// 
			resources.ApplyResources( this.Button_ExcFile_Edit, "Button_ExcFile_Edit" );
			this.Button_ExcFile_Edit.Name = "Button_ExcFile_Edit";
			this.Button_ExcFile_Edit.UseVisualStyleBackColor = true;
			this.Button_ExcFile_Edit.Click += new System.EventHandler( this.Button_ExcFile_Edit_Click );
			// 
			// Button_ExcFile_Delete
			// 
			resources.ApplyResources( this.Button_ExcFile_Delete, "Button_ExcFile_Delete" );
			this.Button_ExcFile_Delete.Name = "Button_ExcFile_Delete";
			this.Button_ExcFile_Delete.UseVisualStyleBackColor = true;
			this.Button_ExcFile_Delete.Click += new System.EventHandler( this.Button_ExcFile_Delete_Click );
			// 
			// ListView_ExcFile
			// 
			resources.ApplyResources( this.ListView_ExcFile, "ListView_ExcFile" );
			this.ListView_ExcFile.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3} );
			this.ListView_ExcFile.FullRowSelect = true;
			this.ListView_ExcFile.GridLines = true;
			this.ListView_ExcFile.MultiSelect = false;
			this.ListView_ExcFile.Name = "ListView_ExcFile";
			this.ListView_ExcFile.UseCompatibleStateImageBehavior = false;
			this.ListView_ExcFile.View = System.Windows.Forms.View.Details;
			this.ListView_ExcFile.SelectedIndexChanged += new System.EventHandler( this.ListView_ExcFile_SelectedIndexChanged );
			// 
			// columnHeader3
			// 
			resources.ApplyResources( this.columnHeader3, "columnHeader3" );
			// 
			// Button_ExcFile_Add
			// 
			resources.ApplyResources( this.Button_ExcFile_Add, "Button_ExcFile_Add" );
			this.Button_ExcFile_Add.Name = "Button_ExcFile_Add";
			this.Button_ExcFile_Add.UseVisualStyleBackColor = true;
			this.Button_ExcFile_Add.Click += new System.EventHandler( this.Button_ExcFile_Add_Click );
			// 
			// TabPage_Property
			// 
			resources.ApplyResources( this.TabPage_Property, "TabPage_Property" );
			this.TabPage_Property.BackColor = System.Drawing.SystemColors.Window;
			this.TabPage_Property.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.TabPage_Property.Controls.Add( this.label7 );
			this.TabPage_Property.Controls.Add( this.pictureBox1 );
			this.TabPage_Property.Controls.Add( this.ListView_SearchManagerProperty );
			this.TabPage_Property.Controls.Add( this.label6 );
			this.TabPage_Property.Controls.Add( this.label5 );
			this.TabPage_Property.Controls.Add( this.Button_DeleteCustomProp );
			this.TabPage_Property.Controls.Add( this.Button_AddCustomProp );
			this.TabPage_Property.Controls.Add( this.TextBox_CustomPropName );
			this.TabPage_Property.Controls.Add( this.ListView_CustomProperty );
			this.TabPage_Property.Name = "TabPage_Property";
			// 
			// label7
			// 
			resources.ApplyResources( this.label7, "label7" );
			this.label7.Name = "label7";
			// 
			// pictureBox1
			// 
			resources.ApplyResources( this.pictureBox1, "pictureBox1" );
			this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			// 
			// ListView_SearchManagerProperty
			// 
			resources.ApplyResources( this.ListView_SearchManagerProperty, "ListView_SearchManagerProperty" );
			this.ListView_SearchManagerProperty.AutoArrange = false;
			this.ListView_SearchManagerProperty.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4} );
			this.ListView_SearchManagerProperty.FullRowSelect = true;
			this.ListView_SearchManagerProperty.GridLines = true;
			this.ListView_SearchManagerProperty.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.ListView_SearchManagerProperty.Name = "ListView_SearchManagerProperty";
			this.ListView_SearchManagerProperty.UseCompatibleStateImageBehavior = false;
			this.ListView_SearchManagerProperty.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader4
			// 
			resources.ApplyResources( this.columnHeader4, "columnHeader4" );
			// 
			// label6
			// 
			resources.ApplyResources( this.label6, "label6" );
			this.label6.Name = "label6";
			// 
			// label5
			// 
			resources.ApplyResources( this.label5, "label5" );
			this.label5.Name = "label5";
			// 
			// Button_DeleteCustomProp
			// 
			resources.ApplyResources( this.Button_DeleteCustomProp, "Button_DeleteCustomProp" );
			this.Button_DeleteCustomProp.Name = "Button_DeleteCustomProp";
			this.Button_DeleteCustomProp.UseVisualStyleBackColor = true;
			this.Button_DeleteCustomProp.Click += new System.EventHandler( this.Button_DeleteCustomProp_Click );
			// 
			// Button_AddCustomProp
			// 
			resources.ApplyResources( this.Button_AddCustomProp, "Button_AddCustomProp" );
			this.Button_AddCustomProp.Name = "Button_AddCustomProp";
			this.Button_AddCustomProp.UseVisualStyleBackColor = true;
			this.Button_AddCustomProp.Click += new System.EventHandler( this.Button_AddCustomProp_Click );
			// 
			// TextBox_CustomPropName
			// 
			resources.ApplyResources( this.TextBox_CustomPropName, "TextBox_CustomPropName" );
			this.TextBox_CustomPropName.Name = "TextBox_CustomPropName";
			this.TextBox_CustomPropName.TextChanged += new System.EventHandler( this.TextBox_CustomPropName_TextChanged );
			// 
			// ListView_CustomProperty
			// 
			resources.ApplyResources( this.ListView_CustomProperty, "ListView_CustomProperty" );
			this.ListView_CustomProperty.AutoArrange = false;
			this.ListView_CustomProperty.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
            this.ColumnHeader_CustomProp} );
			this.ListView_CustomProperty.FullRowSelect = true;
			this.ListView_CustomProperty.GridLines = true;
			this.ListView_CustomProperty.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.ListView_CustomProperty.Name = "ListView_CustomProperty";
			this.ListView_CustomProperty.UseCompatibleStateImageBehavior = false;
			this.ListView_CustomProperty.View = System.Windows.Forms.View.Details;
			this.ListView_CustomProperty.SelectedIndexChanged += new System.EventHandler( this.ListView_CustomProperty_SelectedIndexChanged );
			// 
			// ColumnHeader_CustomProp
			// 
			resources.ApplyResources( this.ColumnHeader_CustomProp, "ColumnHeader_CustomProp" );
			// 
			// Help_Button
			// 
			resources.ApplyResources( this.Help_Button, "Help_Button" );
			this.Help_Button.Name = "Help_Button";
			this.Help_Button.UseVisualStyleBackColor = true;
			this.Help_Button.Click += new System.EventHandler( this.Help_Button_Click );
			// 
			// listBoxContents
			// 
			resources.ApplyResources( this.listBoxContents, "listBoxContents" );
			this.listBoxContents.FormattingEnabled = true;
			this.listBoxContents.Items.AddRange( new object[] {
            resources.GetString( "listBoxContents.Items" ),
            resources.GetString( "listBoxContents.Items1" ),
            resources.GetString( "listBoxContents.Items2" ),
            resources.GetString( "listBoxContents.Items3" ),
            resources.GetString( "listBoxContents.Items4" ),
            resources.GetString( "listBoxContents.Items5" )} );
			this.listBoxContents.Name = "listBoxContents";
			this.listBoxContents.SelectedIndexChanged += new System.EventHandler( this.listBoxContents_SelectedIndexChanged );
			// 
			// Next_Button
			// 
			resources.ApplyResources( this.Next_Button, "Next_Button" );
			this.Next_Button.Name = "Next_Button";
			this.Next_Button.UseVisualStyleBackColor = true;
			this.Next_Button.Click += new System.EventHandler( this.Next_Button_Click );
			// 
			// Back_Button
			// 
			resources.ApplyResources( this.Back_Button, "Back_Button" );
			this.Back_Button.Name = "Back_Button";
			this.Back_Button.UseVisualStyleBackColor = true;
			this.Back_Button.Click += new System.EventHandler( this.Back_Button_Click );
			// 
			// SystemSettingForm
			// 
			this.AcceptButton = this.OK_Button;
			resources.ApplyResources( this, "$this" );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.Cancel_Button;
			this.Controls.Add( this.Back_Button );
			this.Controls.Add( this.Next_Button );
			this.Controls.Add( this.listBoxContents );
			this.Controls.Add( this.Help_Button );
			this.Controls.Add( this.TabControl_Setting );
			this.Controls.Add( this.Cancel_Button );
			this.Controls.Add( this.OK_Button );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SystemSettingForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Shown += new System.EventHandler( this.SystemSettingForm_Shown );
			this.TabControl_Setting.ResumeLayout( false );
			this.TabPage_General.ResumeLayout( false );
			this.groupBox_SystemSettingFile.ResumeLayout( false );
			this.groupBox_SystemSettingFile.PerformLayout();
			this.groupBox_Mode.ResumeLayout( false );
			this.groupBox_Mode.PerformLayout();
			this.TabPage_Manage.ResumeLayout( false );
			this.TabPage_Manage.PerformLayout();
			this.groupBox1.ResumeLayout( false );
			this.groupBox1.PerformLayout();
			this.TabPage_Search.ResumeLayout( false );
			this.TabPage_Search.PerformLayout();
			this.TabPage_Link.ResumeLayout( false );
			this.TabPage_Link.PerformLayout();
			this.TabPage_Exclude.ResumeLayout( false );
			this.TabPage_Exclude.PerformLayout();
			this.groupBox3.ResumeLayout( false );
			this.groupBox3.PerformLayout();
			this.TabPage_Property.ResumeLayout( false );
			this.TabPage_Property.PerformLayout();
			( (System.ComponentModel.ISupportInitialize)( this.pictureBox1 ) ).EndInit();
			this.ResumeLayout( false );

        }

		#endregion

		private System.Windows.Forms.CheckBox CheckBox_SearchManager_CheckoutReadOnly;
		private System.Windows.Forms.Button OK_Button;
		private System.Windows.Forms.Button Cancel_Button;
		private System.Windows.Forms.TabControl TabControl_Setting;
		private System.Windows.Forms.TabPage TabPage_Link;
		private System.Windows.Forms.TabPage TabPage_Manage;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button Button_SearchManager_MoveDown;
		private System.Windows.Forms.Button Button_SearchManager_MoveUp;
		private System.Windows.Forms.Button Button_SearchManager_Edit;
		private System.Windows.Forms.Button Button_SearchManager_Delete;
		private System.Windows.Forms.Button Button_SearchManager_Add;
		private System.Windows.Forms.ColumnHeader PairName;
		private System.Windows.Forms.ColumnHeader SrcPath;
		private System.Windows.Forms.ColumnHeader WorkPath;
		private System.Windows.Forms.TabPage TabPage_Exclude;
		private System.Windows.Forms.TextBox TextBox_SystemSettingFile;
		private System.Windows.Forms.Button Button_RefFile;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox CheckBox_SearchManager_ShowCheckinComment;
		private System.Windows.Forms.Button Button_FileLink_Edit;
		private System.Windows.Forms.Button Button_FileLink_Delete;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.Button Button_FileLink_Add;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.CheckBox CheckBox_ExcFile_HideFile;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button Button_ExcFile_Edit;
		private System.Windows.Forms.Button Button_ExcFile_Delete;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.Button Button_ExcFile_Add;
		private System.Windows.Forms.CheckBox CheckBox_ExcFile_SystemFile;
		private System.Windows.Forms.TabPage TabPage_Property;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Button Button_DeleteCustomProp;
		private System.Windows.Forms.Button Button_AddCustomProp;
		private System.Windows.Forms.TextBox TextBox_CustomPropName;
		private System.Windows.Forms.ColumnHeader ColumnHeader_CustomProp;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.DateTimePicker DateTime_MinSearch;
		private Control.DoubleBufferListView ListView_SearchManager;
		private Control.DoubleBufferListView ListView_FileLink;
		private Control.DoubleBufferListView ListView_ExcFile;
		private Control.DoubleBufferListView ListView_CustomProperty;
		private Control.DoubleBufferListView ListView_SearchManagerProperty;
		private System.Windows.Forms.TabPage TabPage_Search;
		private System.Windows.Forms.Label label9;
		private Control.DoubleBufferListView Listview_FileSearch;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.Button Button_FileSearch_Delete;
		private System.Windows.Forms.Button Button_FileSearch_Add;
		private System.Windows.Forms.Button Help_Button;
		private System.Windows.Forms.ListBox listBoxContents;
		private System.Windows.Forms.TabPage TabPage_General;
		private System.Windows.Forms.Button Next_Button;
		private System.Windows.Forms.Button Back_Button;
		private System.Windows.Forms.Label label_SettingFileDesc;
		private System.Windows.Forms.GroupBox groupBox_Mode;
		private System.Windows.Forms.Label label_FileMangeDesc;
		private System.Windows.Forms.Label label_SearchOnlyDesc;
		private System.Windows.Forms.RadioButton radioButton_SearchOnly;
		private System.Windows.Forms.RadioButton radioButton_Manage;
		private System.Windows.Forms.GroupBox groupBox_SystemSettingFile;
		private System.Windows.Forms.Label label_LinkInfo;
		private System.Windows.Forms.CheckBox CheckBox_NotChangeTimeSWRef;
	}
}
