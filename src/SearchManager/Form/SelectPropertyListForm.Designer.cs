using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SearchManager.Form
{
    using System.ComponentModel;
    using SearchManager.Control;

    public partial class SelectPropertyListForm : System.Windows.Forms.Form
    {

        /// <summary>
        /// 使用中のリソースを破棄する
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectPropertyListForm));
            this.Button_OK = new System.Windows.Forms.Button();
            this.Button_Cancel = new System.Windows.Forms.Button();
            this.TabControl_PropertyList = new System.Windows.Forms.TabControl();
            this.TabPage_File = new System.Windows.Forms.TabPage();
            this.ListView_FileProp_Usable = new DoubleBufferListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.TabPage_CsMgr = new System.Windows.Forms.TabPage();
            this.ListView_SearchManagerProp_Usable = new DoubleBufferListView();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.TabPage_Custom = new System.Windows.Forms.TabPage();
            this.ListBox_CustomProperty = new System.Windows.Forms.ListBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.button_Ref = new System.Windows.Forms.Button();
            this.textBox_FileName = new System.Windows.Forms.TextBox();
            this.CheckBox_ShowCanonicalName = new System.Windows.Forms.CheckBox();
            this.button_Search = new System.Windows.Forms.Button();
            this.textBox_Keyword = new System.Windows.Forms.TextBox();
            this.RadioButton_Ext = new System.Windows.Forms.RadioButton();
            this.RadioButton_Search = new System.Windows.Forms.RadioButton();
            this.CheckBox_ShowAll = new System.Windows.Forms.CheckBox();
            this.TabControl_PropertyList.SuspendLayout();
            this.TabPage_File.SuspendLayout();
            this.TabPage_CsMgr.SuspendLayout();
            this.TabPage_Custom.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Button_OK
            // 
            resources.ApplyResources(this.Button_OK, "Button_OK");
            this.Button_OK.Name = "Button_OK";
            this.Button_OK.UseVisualStyleBackColor = true;
            this.Button_OK.Click += new System.EventHandler(this.Button_OK_Click);
            // 
            // Button_Cancel
            // 
            resources.ApplyResources(this.Button_Cancel, "Button_Cancel");
            this.Button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Button_Cancel.Name = "Button_Cancel";
            this.Button_Cancel.UseVisualStyleBackColor = true;
            // 
            // TabControl_PropertyList
            // 
            this.TabControl_PropertyList.Controls.Add(this.TabPage_File);
            this.TabControl_PropertyList.Controls.Add(this.TabPage_CsMgr);
            resources.ApplyResources(this.TabControl_PropertyList, "TabControl_PropertyList");
            this.TabControl_PropertyList.Name = "TabControl_PropertyList";
            this.TabControl_PropertyList.SelectedIndex = 0;
            // 
            // TabPage_File
            // 
            this.TabPage_File.Controls.Add(this.ListView_FileProp_Usable);
            resources.ApplyResources(this.TabPage_File, "TabPage_File");
            this.TabPage_File.Name = "TabPage_File";
            this.TabPage_File.UseVisualStyleBackColor = true;
            // 
            // ListView_FileProp_Usable
            // 
            this.ListView_FileProp_Usable.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            resources.ApplyResources(this.ListView_FileProp_Usable, "ListView_FileProp_Usable");
            this.ListView_FileProp_Usable.FullRowSelect = true;
            this.ListView_FileProp_Usable.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.ListView_FileProp_Usable.HideSelection = false;
            this.ListView_FileProp_Usable.MultiSelect = false;
            this.ListView_FileProp_Usable.Name = "ListView_FileProp_Usable";
            this.ListView_FileProp_Usable.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.ListView_FileProp_Usable.UseCompatibleStateImageBehavior = false;
            this.ListView_FileProp_Usable.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // TabPage_CsMgr
            // 
            this.TabPage_CsMgr.Controls.Add(this.ListView_SearchManagerProp_Usable);
            resources.ApplyResources(this.TabPage_CsMgr, "TabPage_CsMgr");
            this.TabPage_CsMgr.Name = "TabPage_CsMgr";
            this.TabPage_CsMgr.UseVisualStyleBackColor = true;
            // 
            // ListView_SearchManagerProp_Usable
            // 
            this.ListView_SearchManagerProp_Usable.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3});
            resources.ApplyResources(this.ListView_SearchManagerProp_Usable, "ListView_SearchManagerProp_Usable");
            this.ListView_SearchManagerProp_Usable.FullRowSelect = true;
            this.ListView_SearchManagerProp_Usable.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.ListView_SearchManagerProp_Usable.HideSelection = false;
            this.ListView_SearchManagerProp_Usable.MultiSelect = false;
            this.ListView_SearchManagerProp_Usable.Name = "ListView_SearchManagerProp_Usable";
            this.ListView_SearchManagerProp_Usable.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.ListView_SearchManagerProp_Usable.UseCompatibleStateImageBehavior = false;
            this.ListView_SearchManagerProp_Usable.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader3
            // 
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            // 
            // TabPage_Custom
            // 
            this.TabPage_Custom.Controls.Add(this.ListBox_CustomProperty);
            resources.ApplyResources(this.TabPage_Custom, "TabPage_Custom");
            this.TabPage_Custom.Name = "TabPage_Custom";
            this.TabPage_Custom.UseVisualStyleBackColor = true;
            // 
            // ListBox_CustomProperty
            // 
            resources.ApplyResources(this.ListBox_CustomProperty, "ListBox_CustomProperty");
            this.ListBox_CustomProperty.FormattingEnabled = true;
            this.ListBox_CustomProperty.Name = "ListBox_CustomProperty";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.button_Ref);
            this.groupBox1.Controls.Add(this.textBox_FileName);
            this.groupBox1.Controls.Add(this.CheckBox_ShowCanonicalName);
            this.groupBox1.Controls.Add(this.button_Search);
            this.groupBox1.Controls.Add(this.textBox_Keyword);
            this.groupBox1.Controls.Add(this.RadioButton_Ext);
            this.groupBox1.Controls.Add(this.RadioButton_Search);
            this.groupBox1.Controls.Add(this.CheckBox_ShowAll);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // button_Ref
            // 
            resources.ApplyResources(this.button_Ref, "button_Ref");
            this.button_Ref.Name = "button_Ref";
            this.button_Ref.UseVisualStyleBackColor = true;
            this.button_Ref.Click += new System.EventHandler(this.button_Ref_Click);
            // 
            // textBox_FileName
            // 
            resources.ApplyResources(this.textBox_FileName, "textBox_Filename");
            this.textBox_FileName.Name = "textBox_Filename";
            this.textBox_FileName.ReadOnly = true;
            // 
            // CheckBox_ShowCanonicalName
            // 
            resources.ApplyResources(this.CheckBox_ShowCanonicalName, "CheckBox_ShowCanonicalName");
            this.CheckBox_ShowCanonicalName.Name = "CheckBox_ShowCanonicalName";
            this.CheckBox_ShowCanonicalName.UseVisualStyleBackColor = true;
            this.CheckBox_ShowCanonicalName.CheckedChanged += new System.EventHandler(this.CheckBox_ShowCanonicalName_CheckedChanged);
            // 
            // button_Search
            // 
            resources.ApplyResources(this.button_Search, "CheckButton_Search");
            this.button_Search.Name = "CheckButton_Search";
            this.button_Search.UseVisualStyleBackColor = true;
            this.button_Search.Click += new System.EventHandler(this.CheckButton_Search_Click);
            // 
            // textBox_Keyword
            // 
            resources.ApplyResources(this.textBox_Keyword, "TextBox_Keyword");
            this.textBox_Keyword.Name = "TextBox_Keyword";
            this.textBox_Keyword.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_Keyword_KeyPress);
            // 
            // RadioButton_Ext
            // 
            resources.ApplyResources(this.RadioButton_Ext, "RadioButton_Ext");
            this.RadioButton_Ext.Name = "RadioButton_Ext";
            this.RadioButton_Ext.UseVisualStyleBackColor = true;
            this.RadioButton_Ext.CheckedChanged += new System.EventHandler(this.RadioButtonExt_CheckedChanged);
            // 
            // RadioButton_Search
            // 
            resources.ApplyResources(this.RadioButton_Search, "RadioButton_Search");
            this.RadioButton_Search.Name = "RadioButton_Search";
            this.RadioButton_Search.UseVisualStyleBackColor = true;
            this.RadioButton_Search.CheckedChanged += new System.EventHandler(this.RadioButtonSearch_CheckedChanged);
            // 
            // CheckBox_ShowAll
            // 
            resources.ApplyResources(this.CheckBox_ShowAll, "CheckBox_ShowAll");
            this.CheckBox_ShowAll.Checked = true;
            this.CheckBox_ShowAll.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.CheckBox_ShowAll.Name = "CheckBox_ShowAll";
            this.CheckBox_ShowAll.UseVisualStyleBackColor = true;
            this.CheckBox_ShowAll.CheckStateChanged += new System.EventHandler(this.CheckBox_ShowAll_CheckStateChanged);
            // 
            // SelectPropertyListForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Button_Cancel;
            this.Controls.Add(this.Button_OK);
            this.Controls.Add(this.Button_Cancel);
            this.Controls.Add(this.TabControl_PropertyList);
            this.Controls.Add(this.panel1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectPropertyListForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.PropertyList_Load);
            this.Shown += new System.EventHandler(this.SelectPropertyListForm_Shown);
            this.TabControl_PropertyList.ResumeLayout(false);
            this.TabPage_File.ResumeLayout(false);
            this.TabPage_CsMgr.ResumeLayout(false);
            this.TabPage_Custom.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #region フィールド変数

        private IContainer components;        // コンテナコンポーネント
        private Button Button_OK;
        private Button Button_Cancel;
        private TabControl TabControl_PropertyList;
        private TabPage TabPage_File;
        private TabPage TabPage_Custom;
        private TabPage TabPage_CsMgr;
        private ListBox ListBox_CustomProperty;
        private Panel panel1;
        private TextBox textBox_Keyword;
        private Button button_Search;
        private GroupBox groupBox1;
        private CheckBox CheckBox_ShowCanonicalName;
        private RadioButton RadioButton_Ext;
        private RadioButton RadioButton_Search;
        private CheckBox CheckBox_ShowAll;
        private DoubleBufferListView ListView_FileProp_Usable;
        private ColumnHeader columnHeader1;
        private DoubleBufferListView ListView_SearchManagerProp_Usable;
        private ColumnHeader columnHeader3;
        private Button button_Ref;
        private TextBox textBox_FileName;
        #endregion
    }
}
