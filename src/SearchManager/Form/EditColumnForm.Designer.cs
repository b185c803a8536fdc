using SearchManager.Control;
using System;
using System.Windows.Forms;
using Microsoft.WindowsAPICodePack.Shell;
using Microsoft.WindowsAPICodePack.Shell.PropertySystem;
using System.Collections.Generic;
using SearchManager.Common;
using static SearchManager.Common.FileIO;

namespace SearchManager.Form
{
    public class EditColumnForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// 表示する項目キー配列
        /// </summary>
        private List<String> defaultProperties;

        /// <summary>
        /// 編集対象の列設定情報
        /// </summary>
        public ManageData.ColumnSetInfo EditInfo;

        #region DesignerCode

        #region Fields
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button button_Ref;
        private System.Windows.Forms.Button button_Search;
        private System.Windows.Forms.TextBox textBox_FileName;
        private System.Windows.Forms.TextBox textBox_Keyword;
        private System.Windows.Forms.TabControl TabControl_Column;
        private System.Windows.Forms.TabPage TabPage_FileProp;
        private DoubleBufferListView ListView_FileProp_Usable;
        private System.Windows.Forms.TabPage TabPage_CustomProp;
        private DoubleBufferListView ListView_CustomProp_Usable;
        private System.Windows.Forms.TabPage TabPage_SearchManagerProp;
        private DoubleBufferListView ListView_SearchManagerProp_Usable;
        private DoubleBufferListView ListView_Column_Used;
        private System.Windows.Forms.Button Button_Column_MoveDown;
        private System.Windows.Forms.Button Button_Column_MoveUp;
        private System.Windows.Forms.Button Button_Column_Delete;
        private System.Windows.Forms.Button Button_Column_Add;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox CheckBox_ShowAll;
        private System.Windows.Forms.Button Cancel_Button;
        private System.Windows.Forms.Button OK_Button;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton RadioButton_Ext;
        private System.Windows.Forms.RadioButton RadioButton_Search;
        private System.Windows.Forms.CheckBox CheckBox_ShowCanonicalName;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        #endregion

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditColumnForm));
            this.button_Search = new System.Windows.Forms.Button();
            this.textBox_Keyword = new System.Windows.Forms.TextBox();
            this.TabControl_Column = new System.Windows.Forms.TabControl();
            this.TabPage_FileProp = new System.Windows.Forms.TabPage();
            this.ListView_FileProp_Usable = new SearchManager.Control.DoubleBufferListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.TabPage_CustomProp = new System.Windows.Forms.TabPage();
            this.ListView_CustomProp_Usable = new SearchManager.Control.DoubleBufferListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.TabPage_SearchManagerProp = new System.Windows.Forms.TabPage();
            this.ListView_SearchManagerProp_Usable = new SearchManager.Control.DoubleBufferListView();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.Button_Column_MoveDown = new System.Windows.Forms.Button();
            this.Button_Column_MoveUp = new System.Windows.Forms.Button();
            this.Button_Column_Delete = new System.Windows.Forms.Button();
            this.Button_Column_Add = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.CheckBox_ShowAll = new System.Windows.Forms.CheckBox();
            this.Cancel_Button = new System.Windows.Forms.Button();
            this.OK_Button = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.button_Ref = new System.Windows.Forms.Button();
            this.textBox_FileName = new System.Windows.Forms.TextBox();
            this.CheckBox_ShowCanonicalName = new System.Windows.Forms.CheckBox();
            this.RadioButton_Ext = new System.Windows.Forms.RadioButton();
            this.RadioButton_Search = new System.Windows.Forms.RadioButton();
            this.ListView_Column_Used = new SearchManager.Control.DoubleBufferListView();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.TabControl_Column.SuspendLayout();
            this.TabPage_FileProp.SuspendLayout();
            this.TabPage_CustomProp.SuspendLayout();
            this.TabPage_SearchManagerProp.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // CheckButton_Search
            // 
            resources.ApplyResources(this.button_Search, "CheckButton_Search");
            this.button_Search.Name = "CheckButton_Search";
            this.button_Search.UseVisualStyleBackColor = true;
            this.button_Search.Click += new System.EventHandler(this.CheckButton_Search_Click);
            // 
            // TextBox_Keyword
            // 
            resources.ApplyResources(this.textBox_Keyword, "TextBox_Keyword");
            this.textBox_Keyword.Name = "TextBox_Keyword";
            this.textBox_Keyword.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_Keyword_KeyPress);
            // 
            // TabControl_Column
            // 
            this.TabControl_Column.Controls.Add(this.TabPage_FileProp);
            this.TabControl_Column.Controls.Add(this.TabPage_CustomProp);
            this.TabControl_Column.Controls.Add(this.TabPage_SearchManagerProp);
            resources.ApplyResources(this.TabControl_Column, "TabControl_Column");
            this.TabControl_Column.Name = "TabControl_Column";
            this.TabControl_Column.SelectedIndex = 0;
            // 
            // TabPage_FileProp
            // 
            this.TabPage_FileProp.Controls.Add(this.ListView_FileProp_Usable);
            resources.ApplyResources(this.TabPage_FileProp, "TabPage_FileProp");
            this.TabPage_FileProp.Name = "TabPage_FileProp";
            this.TabPage_FileProp.UseVisualStyleBackColor = true;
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
            // TabPage_CustomProp
            // 
            this.TabPage_CustomProp.Controls.Add(this.ListView_CustomProp_Usable);
            resources.ApplyResources(this.TabPage_CustomProp, "TabPage_CustomProp");
            this.TabPage_CustomProp.Name = "TabPage_CustomProp";
            this.TabPage_CustomProp.UseVisualStyleBackColor = true;
            // 
            // ListView_CustomProp_Usable
            // 
            this.ListView_CustomProp_Usable.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2});
            resources.ApplyResources(this.ListView_CustomProp_Usable, "ListView_CustomProp_Usable");
            this.ListView_CustomProp_Usable.FullRowSelect = true;
            this.ListView_CustomProp_Usable.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.ListView_CustomProp_Usable.HideSelection = false;
            this.ListView_CustomProp_Usable.MultiSelect = false;
            this.ListView_CustomProp_Usable.Name = "ListView_CustomProp_Usable";
            this.ListView_CustomProp_Usable.UseCompatibleStateImageBehavior = false;
            this.ListView_CustomProp_Usable.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // TabPage_SearchManagerProp
            // 
            this.TabPage_SearchManagerProp.Controls.Add(this.ListView_SearchManagerProp_Usable);
            resources.ApplyResources(this.TabPage_SearchManagerProp, "TabPage_SearchManagerProp");
            this.TabPage_SearchManagerProp.Name = "TabPage_SearchManagerProp";
            this.TabPage_SearchManagerProp.UseVisualStyleBackColor = true;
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
            // Button_Column_MoveDown
            // 
            resources.ApplyResources(this.Button_Column_MoveDown, "Button_Column_MoveDown");
            this.Button_Column_MoveDown.Name = "Button_Column_MoveDown";
            this.Button_Column_MoveDown.UseVisualStyleBackColor = true;
            this.Button_Column_MoveDown.Click += new System.EventHandler(this.Button_Column_MoveDown_Click);
            // 
            // Button_Column_MoveUp
            // 
            resources.ApplyResources(this.Button_Column_MoveUp, "Button_Column_MoveUp");
            this.Button_Column_MoveUp.Name = "Button_Column_MoveUp";
            this.Button_Column_MoveUp.UseVisualStyleBackColor = true;
            this.Button_Column_MoveUp.Click += new System.EventHandler(this.Button_Column_MoveUp_Click);
            // 
            // Button_Column_Delete
            // 
            resources.ApplyResources(this.Button_Column_Delete, "Button_Column_Delete");
            this.Button_Column_Delete.Name = "Button_Column_Delete";
            this.Button_Column_Delete.UseVisualStyleBackColor = true;
            this.Button_Column_Delete.Click += new System.EventHandler(this.Button_Column_Delete_Click);
            // 
            // Button_Column_Add
            // 
            resources.ApplyResources(this.Button_Column_Add, "Button_Column_Add");
            this.Button_Column_Add.Name = "Button_Column_Add";
            this.Button_Column_Add.UseVisualStyleBackColor = true;
            this.Button_Column_Add.Click += new System.EventHandler(this.Button_Column_Add_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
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
            // Cancel_Button
            // 
            this.Cancel_Button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.Cancel_Button, "Cancel_Button");
            this.Cancel_Button.Name = "Cancel_Button";
            this.Cancel_Button.UseVisualStyleBackColor = true;
            // 
            // OK_Button
            // 
            resources.ApplyResources(this.OK_Button, "OK_Button");
            this.OK_Button.Name = "OK_Button";
            this.OK_Button.UseVisualStyleBackColor = true;
            this.OK_Button.Click += new System.EventHandler(this.OK_Button_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.button_Ref);
            this.groupBox1.Controls.Add(this.textBox_FileName);
            this.groupBox1.Controls.Add(this.CheckBox_ShowCanonicalName);
            this.groupBox1.Controls.Add(this.RadioButton_Ext);
            this.groupBox1.Controls.Add(this.RadioButton_Search);
            this.groupBox1.Controls.Add(this.button_Search);
            this.groupBox1.Controls.Add(this.textBox_Keyword);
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
            resources.ApplyResources(this.textBox_FileName, "textBox_FileName");
            this.textBox_FileName.Name = "textBox_FileName";
            this.textBox_FileName.ReadOnly = true;
            // 
            // CheckBox_ShowCanonicalName
            // 
            resources.ApplyResources(this.CheckBox_ShowCanonicalName, "CheckBox_ShowCanonicalName");
            this.CheckBox_ShowCanonicalName.Name = "CheckBox_ShowCanonicalName";
            this.CheckBox_ShowCanonicalName.UseVisualStyleBackColor = true;
            this.CheckBox_ShowCanonicalName.CheckedChanged += new System.EventHandler(this.CheckBox_ShowCanonicalName_CheckedChanged);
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
            this.RadioButton_Search.Checked = true;
            resources.ApplyResources(this.RadioButton_Search, "RadioButton_Search");
            this.RadioButton_Search.Name = "RadioButton_Search";
            this.RadioButton_Search.TabStop = true;
            this.RadioButton_Search.UseVisualStyleBackColor = true;
            this.RadioButton_Search.CheckedChanged += new System.EventHandler(this.RadioButtonSearch_CheckedChanged);
            // 
            // ListView_Column_Used
            // 
            this.ListView_Column_Used.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4});
            this.ListView_Column_Used.FullRowSelect = true;
            this.ListView_Column_Used.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.ListView_Column_Used.HideSelection = false;
            resources.ApplyResources(this.ListView_Column_Used, "ListView_Column_Used");
            this.ListView_Column_Used.MultiSelect = false;
            this.ListView_Column_Used.Name = "ListView_Column_Used";
            this.ListView_Column_Used.UseCompatibleStateImageBehavior = false;
            this.ListView_Column_Used.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader4
            // 
            resources.ApplyResources(this.columnHeader4, "columnHeader4");
            // 
            // EditColumnForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Cancel_Button;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.Cancel_Button);
            this.Controls.Add(this.OK_Button);
            this.Controls.Add(this.TabControl_Column);
            this.Controls.Add(this.ListView_Column_Used);
            this.Controls.Add(this.Button_Column_MoveDown);
            this.Controls.Add(this.Button_Column_MoveUp);
            this.Controls.Add(this.Button_Column_Delete);
            this.Controls.Add(this.Button_Column_Add);
            this.Controls.Add(this.label2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditColumnForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.EditColumnForm_Load);
            this.Shown += new System.EventHandler(this.EditColumnForm_Shown);
            this.TabControl_Column.ResumeLayout(false);
            this.TabPage_FileProp.ResumeLayout(false);
            this.TabPage_CustomProp.ResumeLayout(false);
            this.TabPage_SearchManagerProp.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region フォームイベント処理メソッド
        public EditColumnForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// フォームが読み込まれたとき
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EditColumnForm_Load(object sender, EventArgs e)
        {
            try
            {
                foreach (ManageData.ColumnInfo info in this.EditInfo.ColumnList)
                {
                    String displayName = Common.Utility.GetDisplayPropertyName(info.Name);
                    if (string.IsNullOrEmpty(displayName)) continue;

                    ListViewItem clonelitem = new ListViewItem(displayName);
                    clonelitem.Tag = info.Name;
                    this.ListView_Column_Used.Items.Add(clonelitem);
                }

                //表示条件を初期化
                this.CheckBox_ShowAll.Checked = false;
                this.RadioButton_Search.Checked = true;

                this.Initialize("");
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                Dialog.MessageTaskDialog.ShowErrorMessage(this, ex.Message);
            }
        }

        private void EditColumnForm_Shown(object sender, EventArgs e)
        {
            this.textBox_Keyword.Focus();
        }
        #endregion

        #region コントロールイベント処理メソッド
        private void RadioButtonSearch_CheckedChanged(object sender, EventArgs e)
        {
            this.textBox_Keyword.Enabled = true;
            this.button_Search.Enabled = true;
            this.button_Ref.Enabled = false;
            if (this.RadioButton_Search.Checked) this.textBox_Keyword.Focus();
            this.textBox_Keyword.ResetText();
            this.textBox_FileName.ResetText();
        }

        private void RadioButtonExt_CheckedChanged(object sender, EventArgs e)
        {
            this.textBox_Keyword.Enabled = false;
            this.button_Search.Enabled = false;
            this.button_Ref.Enabled = true;
            if (this.RadioButton_Ext.Checked) this.button_Ref.Focus();
            this.textBox_Keyword.ResetText();
            this.textBox_FileName.ResetText();
        }

        /// <summary>
        /// キーワード入力欄でEnterキーが押されたらキーワードで検索する。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_Keyword_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                this.CheckBox_ShowAll.CheckState = CheckState.Indeterminate;
                this.Initialize(this.textBox_Keyword.Text);
            }
        }

        /// <summary>
        /// キーワード検索時に呼ばれます
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckButton_Search_Click(object sender, EventArgs e)
        {
            this.CheckBox_ShowAll.CheckState = CheckState.Indeterminate;
            this.Initialize(this.textBox_Keyword.Text);
        }

        /// <summary>
        /// リファレンス実行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_Ref_Click(object sender, EventArgs e)
        {
            try
            {
                List<String> lvFiles;
                if (!Utility.ShowFileDialog(this, Properties.Resources.DIALOG_TITLE_REF_PROPERTY_FILE, "", "All Files(*.*)|*.*",
                    true, true, out lvFiles)) return;
                if (lvFiles.Count == 0) return;
                string path = lvFiles[0];
                if (string.IsNullOrEmpty(path)) return;

                this.textBox_FileName.Text = Common.Utility.GetName(path);
                this.ListView_FileProp_Usable.Items.Clear();
                using (ShellFile file = ShellFile.FromFilePath(path))
                {
                    foreach (IShellProperty property in file.Properties.DefaultPropertyCollection)
                    {
                        this.addListViewItem(property);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// リストアイテムを設定します。
        /// </summary>
        /// <param name="property"></param>
        private void addListViewItem(IShellProperty property)
        {
            if (property == null) return;
            if (property.ValueAsObject == null) return;
            if (property.Description == null || string.IsNullOrEmpty(property.Description.DisplayName)) return;
            if (this.ListView_FileProp_Usable.Items.ContainsKey(property.CanonicalName.ToLower())) return;
            if (this.IsExistUsedColumnList(property.CanonicalName)) return;
            string displayName = Common.Utility.GetDisplayPropertyName(property.CanonicalName);
            if (string.IsNullOrEmpty(displayName)) return;

            ListViewItem item = new ListViewItem(this.CheckBox_ShowCanonicalName.Checked ? string.Format("{0} ({1})", property.Description.DisplayName, property.CanonicalName) : property.Description.DisplayName);
            item.Tag = item.Name = property.CanonicalName;
            this.ListView_FileProp_Usable.Items.Add(item);
        }

        /// <summary>
        /// Display full propaties Changed Propaty
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBox_ShowAll_CheckStateChanged(object sender, EventArgs e)
        {
            switch (this.CheckBox_ShowAll.CheckState)
            {
                case CheckState.Checked:
                    defaultProperties = null;
                    break;
                case CheckState.Unchecked:
                    defaultProperties = SystemProperty.GetDefaultPropertys();
                    break;
                default:
                    return;
            }
            this.Initialize("");
        }

        private void CheckBox_ShowCanonicalName_CheckedChanged(object sender, EventArgs e)
        {
            foreach (ColumnHeader header in this.ListView_FileProp_Usable.Columns)
            {
                header.Width = this.CheckBox_ShowCanonicalName.Checked ? 360 : 180;
            }
            foreach (ColumnHeader header in this.ListView_SearchManagerProp_Usable.Columns)
            {
                header.Width = this.CheckBox_ShowCanonicalName.Checked ? 360 : 180;
            }
            foreach (ColumnHeader header in this.ListView_Column_Used.Columns)
            {
                header.Width = this.CheckBox_ShowCanonicalName.Checked ? 360 : 180;
            }
            foreach (ListViewItem item in this.ListView_FileProp_Usable.Items)
            {
                string cannonicalName = item.Tag as string;
                if (!string.IsNullOrEmpty(cannonicalName))
                {
                    string displayName = Common.Utility.GetDisplayPropertyName(cannonicalName);
                    if (!string.IsNullOrEmpty(displayName))
                    {
                        item.Text = this.CheckBox_ShowCanonicalName.Checked? string.Format("{0} ({1})", displayName, cannonicalName): displayName;
                    }
                }
            }
            foreach (ListViewItem item in this.ListView_SearchManagerProp_Usable.Items)
            {
                string cannonicalName = item.Tag as string;
                if (!string.IsNullOrEmpty(cannonicalName))
                {
                    string displayName = Common.Utility.GetDisplayPropertyName(cannonicalName);
                    if (!string.IsNullOrEmpty(displayName))
                    {
                        item.Text = this.CheckBox_ShowCanonicalName.Checked ? string.Format("{0} ({1})", displayName, cannonicalName) : displayName;
                    }
                }
            }
            foreach (ListViewItem item in this.ListView_Column_Used.Items)
            {
                string cannonicalName = item.Tag as string;
                if (!string.IsNullOrEmpty(cannonicalName))
                {
                    string displayName = Common.Utility.GetDisplayPropertyName(cannonicalName);
                    if (!string.IsNullOrEmpty(displayName))
                    {
                        item.Text = this.CheckBox_ShowCanonicalName.Checked ? string.Format("{0} ({1})", displayName, cannonicalName) : displayName;
                    }
                }
            }

        }

        #region 列情報変更処理
        private void Button_Column_Add_Click(object sender, EventArgs e)
        {
            switch (this.TabControl_Column.SelectedIndex)
            {
                case 2:
                    {
                        var listview = this.ListView_SearchManagerProp_Usable;
                        if (listview.SelectedItems.Count == 0) return;
                        var item = listview.SelectedItems[0];
                        if (item == null) return;
                        var clonelitem = this.ListView_Column_Used.Items.Add(new ListViewItem(item.Text));
                        if (clonelitem == null) return;
                        clonelitem.Tag = item.Tag;

                        int index = item.Index;
                        item.Remove();
                        if (0 <= index && index < listview.Items.Count)
                        {
                            listview.Items[index].Selected = true;
                            listview.Items[index].Focused = true;
                        }
                        listview.Focus();
                        break;
                    }
                case 1:
                    {
                        var listview = this.ListView_CustomProp_Usable;
                        if (listview.SelectedItems.Count == 0) return;
                        var item = listview.SelectedItems[0];
                        if (item == null) return;
                        var clonelitem = this.ListView_Column_Used.Items.Add(new ListViewItem(item.Text));
                        if (clonelitem == null) return;
                        clonelitem.Tag = item.Tag;

                        int index = item.Index;
                        item.Remove();
                        if (0 <= index && index < listview.Items.Count)
                        {
                            listview.Items[index].Selected = true;
                            listview.Items[index].Focused = true;
                        }
                        listview.Focus();
                        break;
                    }
                case 0:
                default:
                    {
                        var listview = this.ListView_FileProp_Usable;
                        if (listview.SelectedItems.Count == 0) return;
                        var item = listview.SelectedItems[0];
                        if (item == null) return;
                        var clonelitem = this.ListView_Column_Used.Items.Add(new ListViewItem(item.Text));
                        if (clonelitem == null) return;
                        clonelitem.Tag = item.Tag;

                        int index = item.Index;
                        item.Remove();
                        if (0 <= index && index < listview.Items.Count)
                        {
                            listview.Items[index].Selected = true;
                            listview.Items[index].Focused = true;
                        }
                        listview.Focus();
                        break;
                    }
            }
        }


        private void Button_Column_Delete_Click(object sender, EventArgs e)
        {
            if (this.ListView_Column_Used.SelectedItems.Count == 0) return;
            var selectedItem = this.ListView_Column_Used.SelectedItems[0];
            if (selectedItem == null) return;
            int index = selectedItem.Index;
            selectedItem.Remove();
            if (0 <= index && index < this.ListView_Column_Used.Items.Count)
            {
                this.ListView_Column_Used.Items[index].Selected = true;
                this.ListView_Column_Used.Items[index].Focused = true;
            }
            this.Initialize(this.textBox_Keyword.Text);

            this.ListView_Column_Used.Focus();
        }

        private void Button_Column_MoveUp_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in this.ListView_Column_Used.SelectedItems)
            {
                if (0 < item.Index)
                {
                    var clonelitem = this.ListView_Column_Used.Items.Insert(item.Index - 1, new ListViewItem(item.Text));
                    if (clonelitem == null) continue;
                    clonelitem.Tag = item.Tag;

                    item.Remove();
                    clonelitem.Selected = true;
                    break;
                }
            }

            this.ListView_Column_Used.Focus();
        }

        private void Button_Column_MoveDown_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in this.ListView_Column_Used.SelectedItems)
            {
                if (item.Index + 1 < this.ListView_Column_Used.Items.Count)
                {
                    var clonelitem = this.ListView_Column_Used.Items.Insert(item.Index + 2, new ListViewItem(item.Text));
                    if (clonelitem == null) continue;
                    clonelitem.Tag = item.Tag;

                    item.Remove();
                    clonelitem.Selected = true;
                    break;
                }
            }

            this.ListView_Column_Used.Focus();
        }
        #endregion

        /// <summary>
        /// OK button is clicked. Save my edition.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OK_Button_Click(object sender, EventArgs e)
        {
            List<String> properties = new List<String>();
            foreach (ListViewItem item in this.ListView_Column_Used.Items)
            {
                String property = item.Tag as String;
                if (!string.IsNullOrEmpty(property))
                {
                    properties.Add(property);
                }
            }
            if (properties.Count == 0)
            {
                Dialog.MessageTaskDialog.ShowWarningMessage(this, Properties.Resources.MESSAGE_NOTSETTING_COLUMN);
                this.DialogResult = DialogResult.None;
                return;
            }
            MainForm.ListViewSetting.CurrentColumnSetInfo.Set(properties);
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        #endregion

        /// <summary>
        /// リストビュー初期化
        /// </summary>
        /// <param name="keyword"></param>
        protected void Initialize(string keyword)
        {
            this.ListView_FileProp_Usable.Items.Clear();
            this.ListView_CustomProp_Usable.Items.Clear();
            this.ListView_SearchManagerProp_Usable.Items.Clear();

            int propertyCount = SystemProperty.GetCount();
            for (int i = 0; i < propertyCount; i++)
            {
                string canonicalName = SystemProperty.GetCanonicalName(i);
                if (canonicalName.Length == 0) continue;
                if (!SystemProperty.IsEnableDisplayProperty(canonicalName)) continue;
                if (IsExistUsedColumnList(canonicalName)) continue;
                string displayName =Common.Utility.GetDisplayPropertyName(canonicalName);
                if(string.IsNullOrEmpty(displayName)) continue;

                // 表示するプロパティ以外は表示しない
                if (!string.IsNullOrEmpty(keyword))
                {
                    //検索表示
                    if (canonicalName.ToLower().IndexOf(keyword.ToLower()) < 0 && displayName.ToLower().IndexOf(keyword.ToLower()) < 0)
                        continue;
                }
                else
                {
                    //通常表示
                    if (this.defaultProperties != null && this.defaultProperties.IndexOf(canonicalName.ToLower()) < 0)
                        continue;
                }

                ListViewItem item = new ListViewItem(this.CheckBox_ShowCanonicalName.Checked? string.Format("{0} ({1})", displayName, canonicalName): displayName);
                item.Tag = canonicalName; 
                this.ListView_FileProp_Usable.Items.Add(item);

            }

            foreach (string column in MainForm.SystemSetting.OfficePropList)
            {
                if (IsExistUsedColumnList(column)) continue;
                if (string.IsNullOrEmpty(keyword) || column.ToLower().IndexOf(keyword.ToLower()) >= 0)
                {
                    ListViewItem item = new ListViewItem(column);
                    item.Tag = column;
                    this.ListView_CustomProp_Usable.Items.Add(item);
                }
            }

            foreach (string column in MainForm.SystemSetting.CsMgrPropList)
            {
                if (IsExistUsedColumnList(column)) continue;

                string displayName = Common.Utility.GetDisplayPropertyName(column);
                if (string.IsNullOrEmpty(displayName)) continue;

                //概要名での検索
                if (string.IsNullOrEmpty(keyword) || column.ToLower().IndexOf(keyword.ToLower()) >= 0 || displayName.ToLower().IndexOf(keyword.ToLower()) >= 0)
                {
                    ListViewItem item = new ListViewItem(this.CheckBox_ShowCanonicalName.Checked ? string.Format("{0} ({1})", displayName, column) : displayName);
                    item.Tag = column;
                    this.ListView_SearchManagerProp_Usable.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// 使用中リストビューに含まれているかを判定する。
        /// </summary>
        /// <param name="canonicalname"></param>
        /// <returns></returns>
        protected bool IsExistUsedColumnList(string canonicalname)
        {
            foreach (ListViewItem item in this.ListView_Column_Used.Items)
            {
                if (string.Compare(canonicalname, item.Tag.ToString(), true) == 0)
                    return true;
            }
            return false;
        }
    }
}
