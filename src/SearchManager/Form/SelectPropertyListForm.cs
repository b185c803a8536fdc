/*
 * Lists Windows shell properties on two tabs and hands back the canonical name the user picks
 * through SelectedItem. One tab holds system properties enumerated through SystemProperty, the
 * other the names in MainForm.SystemSetting.CsMgrPropList. Initialize rebuilds both lists from a
 * keyword and the defaultProperties filter; the show-all check box, the search button and the
 * Enter key drive it. The reference button instead fills the first list with the properties of a
 * chosen file. Each ListViewItem keeps its canonical name in Tag, which the name toggle and the OK
 * button read back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.WindowsAPICodePack.Shell;
using Microsoft.WindowsAPICodePack.Shell.PropertySystem;
using SearchManager.Common;
using static SearchManager.Common.FileIO;
using SearchManager.Control;
using SearchManager.Dialog;
using SearchManager.Properties;

namespace SearchManager.Form
{
    /// <summary>
    /// プロパティリスト表示フォーム
    /// </summary>
    public partial class SelectPropertyListForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Filter used only when the keyword is empty: null lets every displayable property
        /// through, otherwise only names found in this list appear.
        /// </summary>
        private List<string> defaultProperties;

        /// <summary>
        /// プロパティ正規名
        /// </summary>
        protected string canonicalname = string.Empty;

        /// <summary>
        /// 選択中のプロパティ正規名
        /// </summary>
        public string SelectedItem { get { return canonicalname; } }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SelectPropertyListForm()
		{
            // 初期化
            InitializeComponent();

		}

        /// <summary>
        /// プロパティリストの初期化
        /// </summary>
        protected void Initialize(string keyword)
        {
            // リストのアイテムのクリア
            ListView_FileProp_Usable.Items.Clear();
            // Both lists are rebuilt from scratch, so a repeated call never leaves stale or
            // duplicate rows.
            ListView_SearchManagerProp_Usable.Items.Clear();

            // 使用可能な全てのプロパティをリストに表示する
            int cnt = SystemProperty.GetCount();
            for (int i = 0; i < cnt; i++)
            {
                // This local shadows the canonicalname field, so building the list never changes
                // SelectedItem.
                string canonicalname = SystemProperty.GetCanonicalName(i);

                if (canonicalname.Length == 0)
                    continue;

                // Properties rejected here or by an empty display name below never reach either
                // list.
                if (!SystemProperty.IsEnableDisplayProperty(canonicalname)) // 表示可能なプロパティ？
                    continue;

                // プロパティリストName列の名称を取得
                var display_name = Utility.GetDisplayPropertyName(canonicalname);
                if (string.IsNullOrEmpty(display_name))
                {
                    continue;
                }

                // 検索キーワードがある場合
                if (!string.IsNullOrEmpty(keyword))
                {
                    // Case-insensitive substring match on either the canonical or the display
                    // name; for example keyword "auth" keeps "System.Author" through its canonical
                    // name.
                    if (canonicalname.ToLower().IndexOf(keyword.ToLower()) < 0 && display_name.ToLower().IndexOf(keyword.ToLower()) < 0)
                    {
                        continue;
                    }
                }
                else if (defaultProperties != null && defaultProperties.IndexOf(canonicalname.ToLower()) < 0)
                {
                    // The lookup uses the lowercased name with the list's default, case-sensitive
                    // comparison, so only entries stored in lowercase can match.
                    continue;
                }

                ListViewItem lvi = new ListViewItem(CheckBox_ShowCanonicalName.Checked ? string.Format("{0} ({1})", display_name, canonicalname) : display_name);
                // Tag carries the canonical name that the OK handler and the name toggle read
                // back, independent of the visible text.
                lvi.Tag = canonicalname;
                ListView_FileProp_Usable.Items.Add(lvi);

            }

            // Second tab: no defaultProperties filter applies here, only the display-name check
            // and the keyword.
            foreach (var canonicalName in MainForm.SystemSetting.CsMgrPropList)
            {
                var display_name = Utility.GetDisplayPropertyName(canonicalName);
                if (string.IsNullOrEmpty(display_name))
                {
                    continue;
                }

                // 検索キーワードがある場合
                if (!string.IsNullOrEmpty(keyword))
                {
                    if (canonicalName.ToLower().IndexOf(keyword.ToLower()) < 0 && display_name.ToLower().IndexOf(keyword.ToLower()) < 0)
                    {
                        continue;
                    }
                }

                ListViewItem lvi = new ListViewItem(CheckBox_ShowCanonicalName.Checked ? string.Format("{0} ({1})", display_name, canonicalName) : display_name);
                lvi.Tag = canonicalName;
                ListView_SearchManagerProp_Usable.Items.Add(lvi);
            }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void PropertyList_Load(object sender, EventArgs e)
        {
            try
            {
                //初期設定でデフォルトプロパティ表示かmyプロパティ表示かを設定します
                CheckBox_ShowAll.Checked = false;
                // Setting Checked false fires CheckStateChanged as Unchecked, which loads the
                // default list and already calls Initialize; this line fires
                // RadioButtonSearch_CheckedChanged before the explicit rebuild below.
                RadioButton_Search.Checked = true;
                Initialize("");
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                // Unlike the reference button, a failure while loading is reported to the user as
                // well as traced.
                MessageTaskDialog.ShowErrorMessage(this, ex.Message);
            }

        }
        /// <summary>
        /// キーワード検索ラジオボタンがチェックされたとき
        /// </summary>
        private void RadioButtonSearch_CheckedChanged(object sender, EventArgs e)
        {
            textBox_Keyword.Enabled = true;
            button_Search.Enabled = true;

            // Enabled states are set whether this button became checked or unchecked; only the
            // focus move below depends on Checked.
            button_Ref.Enabled = false;

            if (RadioButton_Search.Checked)
            {
                textBox_Keyword.Focus();
            }

            // Switching mode clears both the keyword and the file name text.
            textBox_Keyword.ResetText();
            textBox_FileName.ResetText();
        }

        /// <summary>
        /// ファイル参照ラジオボタンがチェックされたとき
        /// </summary>
        private void RadioButtonExt_CheckedChanged(object sender, EventArgs e)
        {
            textBox_Keyword.Enabled = false;
            button_Search.Enabled = false;

            button_Ref.Enabled = true;

            if (RadioButton_Ext.Checked)
            {
                button_Ref.Focus();
            }

            textBox_Keyword.ResetText();
            textBox_FileName.ResetText();
        }

        /// <summary>
        /// 検索キーワード入力テキストボックスでキー入力が押されたときのイベント
        /// Enterキー[13]
        /// </summary>
        private void TextBox_Keyword_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enterキーが押された
            if (e.KeyChar == 13)
            {
                //デフォルトプロパティの表示フラグを不確定にして対象プロパティが
                //リストに全部出るように
                CheckBox_ShowAll.CheckState = CheckState.Indeterminate;
                // Indeterminate makes CheckBox_ShowAll_CheckStateChanged return without
                // rebuilding, so only this keyword-driven rebuild runs.
                Initialize(textBox_Keyword.Text);
            }
        }

        /// <summary>
        /// 検索キーワードで絞るボタン
        /// </summary>
        private void CheckButton_Search_Click(object sender, EventArgs e)
        {
            //デフォルトプロパティの表示フラグを不確定にして対象プロパティが
            //リストに全部出るように
            CheckBox_ShowAll.CheckState = CheckState.Indeterminate;
            Initialize(textBox_Keyword.Text);
        }

        /// <summary>
        /// 参照ボタンが押されたとき
        /// </summary>
        private void button_Ref_Click(object sender, EventArgs e)
        {
            try
            {
                string filepath = null;

                //ファイルリファレンス
                List<string> filelist;
                // If the dialog is cancelled or returns no usable path, the method leaves the
                // current list untouched.
                if (!Utility.ShowFileDialog(this, Resources.DIALOG_TITLE_REF_PROPERTY_FILE, "", "All Files(*.*)|*.*", true, true, out filelist))
                {
                    return;
                }

                if (filelist.Count <= 0)
                {
                    return;
                }

                // Only the first selected file is used.
                filepath = filelist[0];

                if (string.IsNullOrEmpty(filepath))
                {
                    return;
                }
                textBox_FileName.Text = Utility.GetName(filepath);
                // リストのアイテムのクリア
                ListView_FileProp_Usable.Items.Clear();

                // Replaces the first tab's contents with the properties this file exposes; the
                // using block releases the shell object afterwards.
                using (ShellFile shellFile = Microsoft.WindowsAPICodePack.Shell.ShellFile.FromFilePath(filepath))
                {
                    foreach (IShellProperty property in shellFile.Properties.DefaultPropertyCollection)
                    {
                        addListViewItem(property);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only traced; the user sees no message and the list may stay partly
                // filled.
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Adds one shell property to the first list, skipping those with no value, no display
        /// name, no GetDisplayPropertyName name, or one already listed.
        /// </summary>
        private void addListViewItem(IShellProperty property)
        {
            if (property == null)
            {
                return;
            }

            if (property.ValueAsObject == null)
            {
                return;
            }

            if ((property.Description == null) || (string.IsNullOrEmpty(property.Description.DisplayName)))
            {
                return;
            }

            // The item key is set from CanonicalName below, and the collection's key lookup
            // ignores case, so a property appearing twice is added once.
            if (ListView_FileProp_Usable.Items.ContainsKey(property.CanonicalName.ToLower()))
            {
                return;
            }

            string name = Common.Utility.GetDisplayPropertyName(property.CanonicalName);
            // プロパティリストに「Name」列を作る設定で作られていないプロパティは省く
            if (string.IsNullOrEmpty(name))
            {
                return;
            }

            // Text comes from the shell description here, while the name toggle later rebuilds it
            // from GetDisplayPropertyName.
            ListViewItem lvi = new ListViewItem(CheckBox_ShowCanonicalName.Checked ? string.Format("{0} ({1})", property.Description.DisplayName, property.CanonicalName) : property.Description.DisplayName);
            // Name is set as well as Tag so the ContainsKey check above can find this item.
            lvi.Tag = lvi.Name = property.CanonicalName;
            ListView_FileProp_Usable.Items.Add(lvi);

        }

        /// <summary>
        /// デフォルトプロパティ表示チェックボタンチェック状態が変更されたとき
        /// </summary>
        private void CheckBox_ShowAll_CheckStateChanged(object sender, EventArgs e)
        {
            // Checked shows every property, Unchecked limits the empty-keyword view to the default
            // list, and Indeterminate (set by keyword search) changes nothing.
            switch (CheckBox_ShowAll.CheckState)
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
            // Rebuilding with an empty keyword discards any keyword filter currently shown.
            Initialize("");
        }

        /// <summary>
        /// プロパティの正規名表示チェックボタンチェック状態が変更されたとき
        /// </summary>
        private void CheckBox_ShowCanonicalName_CheckedChanged(object sender, EventArgs e)
        {
            // Relabels existing rows in place from their Tag rather than rebuilding, so keyword or
            // file-based contents are kept.
            foreach (ListViewItem lvi in ListView_FileProp_Usable.Items)
            {
                string canonicalName = lvi.Tag as string;
                if (string.IsNullOrEmpty(canonicalName))
                {
                    continue;
                }
                // プロパティリストName列の名称を取得
                var displayName = Utility.GetDisplayPropertyName(canonicalName);
                if (string.IsNullOrEmpty(displayName))
                {
                    continue;
                }

                // For example display name "Author" with canonical name "System.Author" becomes
                // "Author (System.Author)" when checked.
                lvi.Text = CheckBox_ShowCanonicalName.Checked ? string.Format("{0} ({1})", displayName, canonicalName) : displayName;
            }

            foreach (ListViewItem lvi in ListView_SearchManagerProp_Usable.Items)
            {
                string canonicalName = lvi.Tag as string;
                if (string.IsNullOrEmpty(canonicalName))
                {
                    continue;
                }
                // プロパティリストName列の名称を取得
                var displayName = Utility.GetDisplayPropertyName(canonicalName);
                if (string.IsNullOrEmpty(displayName))
                {
                    continue;
                }

                lvi.Text = CheckBox_ShowCanonicalName.Checked ? string.Format("{0} ({1})", displayName, canonicalName) : displayName;
            }
        }

        /// <summary>
        /// OKボタンがクリックされた時
        /// </summary>
        private void Button_OK_Click(object sender, EventArgs e)
        {
            // Reset first so an earlier choice never survives a press with nothing selected.
            canonicalname = string.Empty;
            // The designer adds only the file and program tabs, so index 0 is the file list and 1
            // the program list.
            switch (TabControl_PropertyList.SelectedIndex)
            {
                case 0:
                    if (ListView_FileProp_Usable.SelectedItems.Count > 0)
                    {
                        canonicalname = ListView_FileProp_Usable.SelectedItems[0].Tag as string;
                    }
                    break;
                case 1:
                    if (ListView_SearchManagerProp_Usable.SelectedItems.Count > 0)
                    {
                        canonicalname = ListView_SearchManagerProp_Usable.SelectedItems[0].Tag as string;
                    }
                    break;
                default:
                    break;
            }
            // None keeps the modal dialog open when nothing is chosen; OK closes it and
            // SelectedItem then holds the name.
            DialogResult = string.IsNullOrEmpty(canonicalname) ? System.Windows.Forms.DialogResult.None : DialogResult.OK;
        }

        /// <summary>
        /// 表示時にキーワード入力欄へフォーカスを移す
        /// </summary>
        private void SelectPropertyListForm_Shown(object sender, EventArgs e)
        {
            // Load runs before the form is visible, when Focus has no effect, so focus is set
            // again here.
            this.textBox_Keyword.Focus();
        }
    }
}
