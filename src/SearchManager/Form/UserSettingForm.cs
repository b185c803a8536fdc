/*
 * Copies the shared MainForm.UserSetting values into the controls on Load, lets the user change
 * them, and writes them back only in the OK handler. The two condition check boxes decide which
 * property rows (browse button plus read-only text box) are enabled, both during Load and on every
 * change. Each browse button opens a property picker, rejects properties that Check_TreeType
 * refuses, and keeps the chosen canonical name in name1 or name2 until OK saves it. Help opens a
 * topic anchored to the active tab.
 */
using static SearchManager.Common.FileIO;
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace SearchManager.Form {
    /// <summary>
    /// ユーザ設定フォーム
    /// </summary>
    public partial class UserSettingForm : System.Windows.Forms.Form {

        /// <summary>
        /// Canonical names picked through the browse buttons during this session. The text boxes
        /// only show display names, so these fields are what OK saves. Empty means nothing new was
        /// picked, and the stored name is kept.
        /// </summary>
        private string name1 = string.Empty;
        private string name2 = string.Empty;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UserSettingForm()
        {
            // The designer defaults (both conditions checked, timeout 30, thumbnail limit 1000,
            // display limit 3000) stay in effect only until Load overwrites them.
            InitializeComponent();
        }

        /// <summary>
        /// フォームロードイベント
        /// </summary>
        /// <param name="sender">イベント発行者</param>
        /// <param name="e">イベント</param>
        private void UserSettingForm_Load(object sender, EventArgs e)
        {
            // Any exception is traced and shown in an error dialog. Controls filled before the
            // failure show stored values; the rest keep their designer defaults.
            try {
                // コントロールの初期化
                CheckBox_Hide_Download.Checked = MainForm.UserSetting.Hide_Download;
                CheckBox_Hide_Checkout.Checked = MainForm.UserSetting.Hide_Checkout;
                CheckBox_Hide_Checkin.Checked = MainForm.UserSetting.Hide_Checkin;
                CheckBox_Hide_CancelCheckout.Checked = MainForm.UserSetting.Hide_CancelCheckout;
                CheckBox_Hide_RelationList.Checked = MainForm.UserSetting.Hide_RelationList;

                // These assignments raise Checkbox_Condition_CheckedChanged whenever the stored
                // value differs from the designer default of true. If DefaultCondition is false,
                // the handler unchecks and disables AddCondition. Setting AddCondition to true on
                // the next line then re-enters the handler, which unchecks it again, so the second
                // condition always loads off in that case.
                Checkbox_DefaultCondition.Checked = MainForm.UserSetting.DefaultCondition;
                Checkbox_AddCondition.Checked = MainForm.UserSetting.AddCondition;

                TextBox_Property1.Clear();
                TextBox_Property2.Clear();
                // The stored canonical names are converted to display names here; name1 and name2
                // stay empty.
                TextBox_Property1.Text = SearchManager.Common.Utility.GetDisplayPropertyName(MainForm.UserSetting.DefaultCanonicalname1);
                TextBox_Property2.Text = SearchManager.Common.Utility.GetDisplayPropertyName(MainForm.UserSetting.DefaultCanonicalname2);

                // Applies the same enable rules as the CheckedChanged handler, so each unchecked
                // condition's property row starts disabled.
                if (Checkbox_DefaultCondition.Checked == false) {
                    Browse_Button1.Enabled = false;
                    TextBox_Property1.Enabled = false;
                    if (Checkbox_AddCondition.Checked == false) {
                        Browse_Button2.Enabled = false;
                        TextBox_Property2.Enabled = false;
                    }
                }
                else if (Checkbox_AddCondition.Checked == false) {
                    Browse_Button2.Enabled = false;
                    TextBox_Property2.Enabled = false;
                }

                // Launch codes are 1 = view, 2 = edit, and 0 = direct edit. Any other stored value
                // selects direct edit, and OK then saves it as 0.
                switch (MainForm.UserSetting.DoubleClickLaunch) {
                case 1:     // 参照
                    RadioButton_View.Checked = true;
                    break;
                case 2:     // 編集
                    RadioButton_Edit.Checked = true;
                    break;
                case 0:     // 直接編集
                default:
                    RadioButton_DirectEdit.Checked = true;
                    break;
                }
                // The open-mode choices are shown only in Manage app mode. OK still saves the
                // checked radio button when they are hidden.
                groupBoxManageOpenMode.Visible = // マネージメント起動モードのグループボックスの表示
                    (SearchManager.ManageData.eAppMode.Manage == MainForm.SystemSetting.AppMode) ?
                        true : false;
                RadioButton_DirectEdit.Visible =    // マネージメント起動モードのラジオボタンの表示
                RadioButton_View.Visible =
                RadioButton_Edit.Visible = groupBoxManageOpenMode.Visible;

                // All three are cleared first so that exactly one ends up checked. An unknown view
                // type falls back to medium.
                RadioButton_ExtraLargeIcon.Checked =    // リスト表示モードの設定
                    false;
                RadioButton_LargeIcon.Checked = false;
                RadioButton_MediumIcon.Checked = false;
                switch (MainForm.UserSetting.SubListViewType) {
                case Common.eFileListViewType.eExtraLarge:
                    RadioButton_ExtraLargeIcon.Checked = true;  // 特大アイコン
                    break;
                case Common.eFileListViewType.eLarge:
                    RadioButton_LargeIcon.Checked = true;       // 大アイコン 
                    break;
                case Common.eFileListViewType.eMedium:
                default:
                    RadioButton_MediumIcon.Checked = true;      // 中アイコン
                    break;
                }

                // NumericUpDown.Value throws ArgumentOutOfRangeException outside the control's
                // range: timeout 1..1800, thumbnail limit 0..99999, display limit 1..99999. For
                // example, a stored SearchTimeout of 0 throws here, the catch shows the error, and
                // all three boxes keep 30, 1000 and 3000.
                NumericTimeout.Value = MainForm.UserSetting.SearchTimeout;
                NumericLimitThumb.Value = MainForm.UserSetting.LimitThumbnail;
                NumericLimitDisplay.Value = MainForm.UserSetting.LimitDisplay;

            }
            catch (Exception ex) {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                SearchManager.Dialog.MessageTaskDialog.ShowErrorMessage(this, ex.Message);
            }
        }

        /// <summary>
        /// OKボタンイベント
        /// </summary>
        /// <param name="sender">イベント発行者</param>
        /// <param name="e">イベント</param>
        private void OK_Button_Click(object sender, EventArgs e)
        {
            // Runs before the form closes with the button's DialogResult.OK. Values are copied as
            // they are, with no further checks.
            MainForm.UserSetting.Hide_Download = CheckBox_Hide_Download.Checked;
            MainForm.UserSetting.Hide_Checkout = CheckBox_Hide_Checkout.Checked;
            MainForm.UserSetting.Hide_Checkin = CheckBox_Hide_Checkin.Checked;
            MainForm.UserSetting.Hide_CancelCheckout = CheckBox_Hide_CancelCheckout.Checked;
            MainForm.UserSetting.Hide_RelationList = CheckBox_Hide_RelationList.Checked;

            MainForm.UserSetting.DefaultCondition = Checkbox_DefaultCondition.Checked;
            MainForm.UserSetting.AddCondition = Checkbox_AddCondition.Checked;

            // The control ranges keep these decimals within int, so the casts cannot overflow.
            MainForm.UserSetting.SearchTimeout = (int)NumericTimeout.Value;
            MainForm.UserSetting.LimitThumbnail = (int)NumericLimitThumb.Value;
            MainForm.UserSetting.LimitDisplay = (int)NumericLimitDisplay.Value;

            // A name is replaced only when one was picked in this session. A pick is saved even if
            // its condition is now unchecked.
            if (!string.IsNullOrEmpty(name1)) {
                MainForm.UserSetting.DefaultCanonicalname1 = name1;
            }
            if (!string.IsNullOrEmpty(name2)) {
                MainForm.UserSetting.DefaultCanonicalname2 = name2;
            }

            // This is the inverse of the Load mapping. When none is checked, 0 is stored.
            if (RadioButton_View.Checked) {
                MainForm.UserSetting.DoubleClickLaunch = 1;
            }
            else if (RadioButton_Edit.Checked) {
                MainForm.UserSetting.DoubleClickLaunch = 2;
            }
            else {
                MainForm.UserSetting.DoubleClickLaunch = 0;
            }

            // Unless extra large or large is checked, medium is stored.
            if (RadioButton_ExtraLargeIcon.Checked) {
                MainForm.UserSetting.SubListViewType = Common.eFileListViewType.eExtraLarge;
            }
            else if (RadioButton_LargeIcon.Checked) {
                MainForm.UserSetting.SubListViewType = Common.eFileListViewType.eLarge;
            }
            else {
                MainForm.UserSetting.SubListViewType = Common.eFileListViewType.eMedium;
            }
        }

        /// <summary>
        /// ヘルプボタンイベント
        /// </summary>
        /// <param name="sender">イベント発行者</param>
        /// <param name="e">イベント</param>
        private void Help_Button_Click(object sender, EventArgs e)
        {
            // The help anchor follows the selected tab: #dialog for the dialog tab, #general for
            // any other tab.
            if (Setting_TabControl.SelectedTab == TabPage_DialogBox) {
                System.Windows.Forms.Help.ShowHelp(this, "SearchManager.chm", HelpNavigator.Topic, "topics/UserSetting.htm" + "#dialog");
            }
            else {
                System.Windows.Forms.Help.ShowHelp(this, "SearchManager.chm", HelpNavigator.Topic, "topics/UserSetting.htm" + "#general");
            }
        }

        /// <summary>
        /// Conditionチェックボックスチェンジイベント
        /// </summary>
        /// <param name="sender">イベント発行者</param>
        /// <param name="e">イベント</param>
        private void Checkbox_Condition_CheckedChanged(object sender, EventArgs e)
        {
            // Shared by both condition check boxes. The second condition can be used only while
            // the first is checked.
            if (Checkbox_DefaultCondition.Checked == true) {    // 第一条件
                Browse_Button1.Enabled = true;
                TextBox_Property1.Enabled = true;
                Checkbox_AddCondition.Enabled = true;           // 第二条件
                if (Checkbox_AddCondition.Checked == true) {
                    Browse_Button2.Enabled = true;
                    TextBox_Property2.Enabled = true;
                }
                else {
                    Browse_Button2.Enabled = false;
                    TextBox_Property2.Enabled = false;
                }
            }
            else {
                Browse_Button1.Enabled = false;
                Browse_Button2.Enabled = false;
                TextBox_Property1.Enabled = false;
                // Unchecking the first condition forces the second off. If it was checked, this
                // re-enters the handler, which takes this same branch again with no further
                // effect.
                Checkbox_AddCondition.Checked = false;
                Checkbox_AddCondition.Enabled = false;
                TextBox_Property2.Enabled = false;
            }
        }

        /// <summary>
        /// 属性リスト画面呼出し
        /// </summary>
        /// <param name="sender">イベント</param>
        /// <param name="e">イベント</param>
        private void Browse_Button_Click(object sender, EventArgs e)
        {
            // Shared by both browse buttons. If the picker is cancelled, nothing changes.
            using (SelectPropertyListForm selectForm = new SelectPropertyListForm()) {
                if (selectForm.ShowDialog(this) == System.Windows.Forms.DialogResult.OK) {
                    // A refused property leaves the text box and the stored name untouched.
                    if (Check_TreeType(selectForm.SelectedItem) == false) {
                        SearchManager.Dialog.MessageTaskDialog.ShowErrorMessage(this, "この属性はツリー表示することができません。もう一度選択し直してください。");
                        return;
                    }
                    // The clicked button is told apart by comparing control names.
                    Button btn = (Button)sender;
                    if (btn.Name == Browse_Button1.Name) {
                        TextBox_Property1.Text = SearchManager.Common.Utility.GetDisplayPropertyName(selectForm.SelectedItem);
                        name1 = selectForm.SelectedItem;
                    }
                    else if (btn.Name == Browse_Button2.Name) {
                        TextBox_Property2.Text = SearchManager.Common.Utility.GetDisplayPropertyName(selectForm.SelectedItem);
                        name2 = selectForm.SelectedItem;
                    }
                }
            }
        }

        /// <summary>
        /// ツリー表示する属性かチェック
        /// </summary>
        /// <param name="canonicalname">正式名</param>
        /// <returns>対象属性か</returns>
        private bool Check_TreeType(string canonicalname)
        {
            // Only file-type properties can pass. Office, CsMgr and any other property type are
            // refused.
            switch (SearchManager.Common.Utility.GetPropertyType(canonicalname)) {
                case SearchManager.ManageData.ePropertyType.eFile:
                    // For file properties, the value type from SystemProperty decides: date-time
                    // passes, number is refused, and the rest go to the default branch below.
                    switch ((SearchManager.ManageData.ePropertyValueType)SearchManager.Common.FileIO.SystemProperty.GetPropertyType(canonicalname)) {
                        case SearchManager.ManageData.ePropertyValueType.ePDDT_DATETIME:
                            return true;
                        case SearchManager.ManageData.ePropertyValueType.ePDDT_NUMBER:
                            return false;
                        case SearchManager.ManageData.ePropertyValueType.ePDDT_BOOLEAN:
                        // Booleans, strings and unlisted types are accepted, except the folder and
                        // folder path properties.
                        default:
                            if (canonicalname == SearchManager.Properties.Resources.FILEPROP_FOLDER ||
                                canonicalname == SearchManager.Properties.Resources.FILEPROP_FOLDERPATH) {
                                return false;
                            }
                            return true;
                    }

                case SearchManager.ManageData.ePropertyType.eOffice:
                    return false;

                case SearchManager.ManageData.ePropertyType.eCsMgr:
                    return false;

                default:
                    return false;
            }
        }
    }
}
