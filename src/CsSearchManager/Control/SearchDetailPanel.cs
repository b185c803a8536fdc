/*
 * Represents one row of the search-condition editor: an AND/OR choice, a property, a condition
 * kind and a text or date value. Initialize fills the property list from system properties and the
 * current list-view columns, then picks defaults. LoadSearchCondition pushes a saved
 * SearchCondition into the controls, and CreateSearchCondition builds one back from them. Changing
 * the property rebuilds the condition list, and that in turn decides which value control is
 * visible and whether AND/OR can be edited. Rows sit in a FlowLayoutPanel that must itself have a
 * parent. The add and delete buttons insert and remove sibling rows, and SortFlowLayoutPanel
 * reorders them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CsSearchManager.Common.FileIO;
using CsSearchManager.Common;
using CsSearchManager.ManageData;
using CsSearchManager.Form;
using CsSearchManager.Properties;

namespace CsSearchManager.Control
{
	/// <summary>
	/// 検索条件の入力項目をまとめたコントロールです。
	/// </summary>
	public partial class SearchDetailPanel : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Set only inside Initialize and LoadSearchCondition, and reset in their finally blocks;
		/// while it is true, selecting the folder ":" or other "-" property fills the lists without
		/// opening a selection dialog.
		/// </summary>
		private bool silentMode;
		/// <summary>
		/// コンストラクタです。
		/// </summary>
		public SearchDetailPanel()
		{
			//
			// この呼び出しはデザイナで必要です。
			//
			InitializeComponent();
		}
		
		/// <summary>
		/// SearchDetailPanelの既定の高さを取得します。
		/// </summary>
		public static int DefaultHeight {
			get {
				// The base length 31 is passed through ConvertLengthForSystemDpi, so the returned
				// height follows the system DPI.
				return CsSearchManager.Common.Utility.ConvertLengthForSystemDpi(31);
			}
		}

		/// <summary>
		/// SearchDetailPanelが先頭のフォルダ検索かどうかを取得します。
		/// </summary>
		public bool IsFirstSearchFolder {
			// True only when this row is the first row in the parent panel whose selected property
			// is the folder search ":". Example: rows [quick, folder (this), folder] give index 1,
			// which equals this row's index, so the result is true; the third row gets false. With
			// no folder row, index stays -1 and never matches.
			get {
				FlowLayoutPanel flp = this.Parent as FlowLayoutPanel;
				if(flp == null || flp.Parent == null) {
					return false;
				}
				int index = -1;
				for(int i = 0; i < flp.Controls.Count; i++) {
					SearchDetailPanel sdp = flp.Controls[i] as SearchDetailPanel;
					if(sdp == null) {
						continue;
					}
					// Rows with no PropertyItem selected, such as after a cancelled selection
					// dialog set SelectedIndex to -1, are skipped.
					if( sdp.ComboBox_Property.SelectedItem is PropertyItem == false ) {
						continue;
					}
					if( (sdp.ComboBox_Property.SelectedItem as PropertyItem).CanonicalName != ":" ) {
						continue;
					}
					index = i;
					break;
				}
				return( index == flp.Controls.IndexOf(this) );
			}
		}

		/// <summary>
		/// Does a linear search by CanonicalName and returns the first matching index, or -1. It
		/// relies on every item in the list being a PropertyItem.
		/// </summary>
		public int GetIndexPropertyCombox(string name)
		{
			for(int i = 0; i < ComboBox_Property.Items.Count; ++i ) {
				PropertyItem item = ComboBox_Property.Items[i] as PropertyItem;
				if( item.CanonicalName == name) {
					return  i;
				}
			}
			return (-1);
		}
		/// <summary>
		/// Used by the list-building code to keep a canonical name from being added twice.
		/// </summary>
		public bool IsexsitProperty(string name )
		{
			int index =  GetIndexPropertyCombox(name);
			if( index < 0)
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// SearchDetailPaneを更新します。
		/// </summary>
		/// <param name="x">検索条件行の列数。</param>
		public void Initialize(int x,bool create)
		{
			try {
				// Selecting items below raises SelectedIndexChanged; silent mode keeps that
				// handler from opening dialogs, and finally clears the flag even if an exception
				// is thrown.
				silentMode = true;
				// 検索項目を初期化します。
				ComboBox_Property.Items.Clear();
				// The list order is: "*" (all properties) at index 0, which the SelectedIndex = 0
				// fallbacks rely on, then system properties, then extra list-view columns, then
				// ":" folder and "-" other at the end.
				ComboBox_Property.Items.Add(new PropertyItem(Properties.Resources.TEXT_ALL, "*"));
				List<string> SystemPropertyList = SystemProperty.GetDefaultPropertys();
				foreach( string item in SystemPropertyList )
				{
					// A default property is added only when it exists, has a display name and is
					// not already listed.
					if( SystemProperty.IsExistProperty(item) ==false)
					{
						continue;
					}
					string name = Utility.GetDisplayPropertyName(item);
					if( string.IsNullOrEmpty(name))
					{
						continue;
					}
					if(IsexsitProperty(item))
					{
						continue;
					}
					ComboBox_Property.Items.Add( new PropertyItem( name, item ));
				}
				// Columns of the current list-view column set can add properties beyond the
				// defaults. The default-list lookup lowercases the column name, and Office-type
				// properties are skipped.
				foreach( ColumnInfo col in MainForm.ListViewSetting.CurrentColumnSetInfo.ColumnList )
				{
					if( SystemPropertyList.IndexOf(col.Name.ToLower()) >= 0 )  // システム定義済みプロパティは除く
					{	// すでに登録済みのプロパティはスキップする
						continue;
					}
					if( Utility.GetPropertyType(col.Name) == ePropertyType.eOffice )
					{	// OFFICEプロパティの場合はスキップする
						continue;
					}
					string name = Utility.GetDisplayPropertyName(col.Name);
					if( string.IsNullOrEmpty(name))
					{
						continue;
					}
					if(IsexsitProperty(col.Name))
					{
						continue;
					}
					ComboBox_Property.Items.Add( new PropertyItem( name, col.Name ) );
				}
				ComboBox_Property.Items.Add(new PropertyItem(Properties.Resources.TEXT_SRCFOLDER, ":"));
				
				ComboBox_Property.Items.Add( new PropertyItem(Properties.Resources.TEXT_OTHER, "-"));
				
				// 「かつ、または」の設定
				ComboBox_AndOr.SelectedIndex = 0;
				// 「条件」、「項目」の設定
				// （ここではインデックス番号で判定しています。）
				if(create == false) {  //　作成時のみ有効
					ComboBox_Property.SelectedIndex = 0;
					ComboBox_Condition.SelectedIndex = 0;
				} else if(MainForm.UserSetting.DefaultCondition == false) {
					ComboBox_Property.SelectedIndex = 0;
					ComboBox_Condition.SelectedIndex = 0;
				} else {
					// 検索項目、条件
					if(x == 0) {
						foreach(PropertyItem it in ComboBox_Property.Items) {
							if(MainForm.UserSetting.DefaultCanonicalname1 == it.CanonicalName) {
								ComboBox_Property.SelectedItem = it;
								// FindString returns -1 when the tree condition text is not in the
								// list that the handler just built, which leaves no condition
								// selected.
								ComboBox_Condition.SelectedIndex = ComboBox_Condition.FindString(Resources.TEXT_CONDITION_CREATETREE);
							}
						}
					} else if(x == 1) {
						if(MainForm.UserSetting.AddCondition) {
							foreach(PropertyItem it in ComboBox_Property.Items) {
								if(MainForm.UserSetting.DefaultCanonicalname2 == it.CanonicalName) {
									ComboBox_Property.SelectedItem = it;
									ComboBox_Condition.SelectedIndex = ComboBox_Condition.FindString(Resources.TEXT_CONDITION_CREATETREE);
								}
							}
						} else {
							ComboBox_Property.SelectedIndex = 0;
							ComboBox_Condition.SelectedIndex = 0;
						}
					} else {
						ComboBox_Property.SelectedIndex = 0;
						ComboBox_Condition.SelectedIndex = 0;
					}
				}
				// Clears any earlier input so a reinitialized row starts empty.
				TextBox_Value.ResetText();
				DateTime_Value.ResetText();
			} finally {
				silentMode = false;
			}
		}
		
		/// <summary>
		/// SearchConditionを読み込みます。
		/// </summary>
		/// <param name="condition"> 読み込むSearchCondition。</param>
		public void LoadSearchCondition (SearchCondition condition)
		{
			try {
				// Silent mode lets a saved ":" or "-" property be selected without prompting for a
				// folder or property.
				silentMode = true;
				
				// 「かつ、または」の設定
				ComboBox_AndOr.SelectedIndex = (condition.AndFlg) ? 0 : 1;
				// 検索項目
				ComboBox_Property.SelectedItem = null;
				foreach(PropertyItem pi in ComboBox_Property.Items ) {
					if(pi.CanonicalName == condition.Property) {
						ComboBox_Property.SelectedItem = pi;
						break;
					}
				}
				// 検索項目が未登録な場合は、未登録扱いになるので再登録
				if(ComboBox_Property.SelectedItem == null){
					string name = CsSearchManager.Common.FileIO.SystemProperty.GetDisplayName(condition.Property);
					if( string.IsNullOrEmpty(name) == false) {
						int index = GetIndexPropertyCombox(condition.Property);
						if(index >=0)
						{
							ComboBox_Property.SelectedIndex = index;
						}else
						{
							ComboBox_Property.SelectedIndex = ComboBox_Property.Items.Add( new PropertyItem(name, condition.Property) );
						}
					}
				}
				// 条件
				switch (condition.Type) {
					case SearchCondition.eConditionType.eQuick:
						ComboBox_Condition.SelectedItem = Resources.TEXT_CONDITION_QUICK;
						break;
					case SearchCondition.eConditionType.eContain:
						if((condition as ContainCondition).NotFlg) {
							ComboBox_Condition.SelectedItem = Resources.TEXT_CONDITION_NOTCONTAIN;
						} else {
							ComboBox_Condition.SelectedItem = Resources.TEXT_CONDITION_CONTAIN;
						}
						break;
					case SearchCondition.eConditionType.eAgreement:
						if((condition as AgreementCondition).NotFlg) {
							ComboBox_Condition.SelectedItem = Resources.TEXT_CONDITION_NOTAGREEMENT;
						} else {
							ComboBox_Condition.SelectedItem = Resources.TEXT_CONDITION_AGREEMENT;
						}
						break;
					case SearchCondition.eConditionType.eRange:
						if((condition as RangeCondition).OverFlg) {
							ComboBox_Condition.SelectedItem = Resources.TEXT_CONDITION_OVER;
						} else {
							ComboBox_Condition.SelectedItem = Resources.TEXT_CONDITION_UNDER;
						}
						break;
					case SearchCondition.eConditionType.eGroup:
						ComboBox_Condition.SelectedItem = Resources.TEXT_CONDITION_CREATETREE;
						break;
					case SearchCondition.eConditionType.eFolder:
						if((condition as SearchDirectory).NotFlg) {
							ComboBox_Condition.SelectedItem = Resources.TEXT_CONDITION_NOTCONTAIN_SUBFOLDER;
						} else {
							ComboBox_Condition.SelectedItem = Resources.TEXT_CONDITION_CONTAIN_SUBFOLDER;
						}
						break;
				}
				// 値（3：日時型）
				if(CsSearchManager.Common.FileIO.SystemProperty.GetPropertyType(condition.Property) != 3) {
					TextBox_Value.Text = condition.Value;
				} else {
					DateTime dt;
					if(DateTime.TryParse(condition.Value, out dt)) {
						DateTime_Value.Value = dt;
					}
				}
			} finally {
				silentMode = false;
			}
		}
		
		/// <summary>
		/// 検索条件を作成して返します。
		/// </summary>
		/// <returns> 作成された検索条件。</returns>
		public SearchCondition CreateSearchCondition()
		{
			// Returns null when no property is selected. Date values are written as "yyyy/MM/dd
			// HH:mm:ss", the same layout as the picker's CustomFormat, so LoadSearchCondition can
			// parse them back.
			PropertyItem pi = ComboBox_Property.SelectedItem as PropertyItem;
			if(pi == null) {
				return null;
			}
			string value;
			if(CsSearchManager.Common.FileIO.SystemProperty.GetPropertyType(pi.CanonicalName) != 3) {
				value = TextBox_Value.Text;
			} else {
				value = DateTime_Value.Value.ToString("yyyy/MM/dd HH:mm:ss");
			}
			return CreateSearchCondition(ComboBox_AndOr, ComboBox_Property, ComboBox_Condition, value);
		}
		
		/// <summary>
		/// SearchDetailPanelの配置と有効状態を変更します。
		/// </summary>
		protected void ChengeVisibleEnableInputControl()
		{
			// val is true for a text value; it stays true when no property is selected. A tree
			// condition hides both value controls because grouping takes no value. Example: a date
			// property with the over condition hides the text box and shows the picker.
			bool val = true;
			if(ComboBox_Property.SelectedItem is PropertyItem) {
				val = ( CsSearchManager.Common.FileIO.SystemProperty.GetPropertyType((ComboBox_Property.SelectedItem as PropertyItem).CanonicalName) != 3 );
			}
			bool group = false;
			if(ComboBox_Condition.SelectedIndex >= 0) {
				group = (this.ComboBox_Condition.Text == CsSearchManager.Properties.Resources.TEXT_CONDITION_CREATETREE);
			}
		

			if(group == true)
			{
				TextBox_Value.Visible = false;
				DateTime_Value.Visible = false;
			}else
			{
				TextBox_Value.Visible = val;
				DateTime_Value.Visible = (val == false);				
			}
		}
		/// <summary>
		/// SearchDetailPanelのANDコンボボックスの有効状態を変更します。
		/// </summary>
		protected void ChangeEnableAndOrComboBox()
		{
			// Tree rows are forced to AND and locked. Folder rows are locked to AND when they are
			// the first folder row and to OR otherwise, so two folder rows read AND then OR. Every
			// other row can edit AND/OR.
			if( this.ComboBox_Condition.Text == CsSearchManager.Properties.Resources.TEXT_CONDITION_CREATETREE)
			{
				ComboBox_AndOr.SelectedIndex = 0;
				ComboBox_AndOr.Enabled = false;
				return;
			}
			if(this.ComboBox_Property.SelectedItem is PropertyItem)
			{
				var item = this.ComboBox_Property.SelectedItem as PropertyItem;
				if( item.CanonicalName == ":" )
				{	// フォルダ検索
					ComboBox_AndOr.SelectedIndex = (IsFirstSearchFolder) ? 0 : 1;
					ComboBox_AndOr.Enabled = false;
					return;
				}
			}
			ComboBox_AndOr.Enabled = true;
		}
		
		/// <summary>
		/// Button_Add_Clickのイベント処理です。
		/// </summary>
		/// <param name="sender">イベント呼び出し元。</param>
		/// <param name="e">イベント情報。</param>
		private void Button_Add_Click(object sender, EventArgs e)
		{
			// The new row is initialized with create set to true and x set to the current row
			// count, so its defaults depend on its position. If that leaves no property selected,
			// it falls back to index 0.
			FlowLayoutPanel flp = this.Parent as FlowLayoutPanel;
			if(flp == null || flp.Parent == null) {
				return;
			}
			// SearchDetailPanelの追加
			SearchDetailPanel sdp = new SearchDetailPanel();
			sdp.Initialize(flp.Controls.Count,true);
			if(sdp.ComboBox_Property.SelectedIndex < 0)
			{
				sdp.ComboBox_Property.SelectedIndex = 0;
				sdp.ComboBox_Condition.SelectedIndex = 0;
			}
			flp.Controls.Add(sdp);
			// レイアウト調整
			MainForm.Instance.RecalcFlowLayoutPanel();
			flp.Focus();
		}
		
		/// <summary>
		/// ComboBox_Property_SelectedIndexChangedのイベント処理です。
		/// </summary>
		/// <param name="sender">イベント呼び出し元。</param>
		/// <param name="e">イベント情報。</param>
		private void ComboBox_Property_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Rebuilds the condition list for the newly selected property, picks a default
			// condition, then updates the value controls and AND/OR. A null selection, such as
			// after a cancelled dialog, returns at once and leaves the condition list as it was.
			ComboBox cb = sender as ComboBox;
			if(cb == null) {
				return;
			}
			ComboBox cb1 = ComboBox_Condition;
			if(cb1 == null) {
				return;
			}
			PropertyItem pi = cb.SelectedItem as PropertyItem;
			if(pi == null) {
				return;
			}
			cb1.Items.Clear();
			switch(pi.CanonicalName) {
				case "*":		// 全項目
					cb1.Items.Add(Properties.Resources.TEXT_CONDITION_QUICK);
					cb1.SelectedIndex = 0;
					break;
				case ":":		// フォルダ検索
					cb1.Items.Add(Properties.Resources.TEXT_CONDITION_CONTAIN_SUBFOLDER);
					cb1.Items.Add(Properties.Resources.TEXT_CONDITION_NOTCONTAIN_SUBFOLDER);
					// Outside silent mode, OK on the folder dialog stores the folder path and
					// selects "include subfolders". Cancel clears the value and deselects the
					// condition.
					if( silentMode == false) {
						using(var sflForm = new SelectFolderListForm()) {
							if(sflForm.ShowDialog(this) == DialogResult.OK) {
								TextBox_Value.Text = sflForm.SelectFolderPath;
								cb1.SelectedIndex = 0;
							} else {
								TextBox_Value.Clear();
								cb1.SelectedIndex = -1;
							}
						}
					}
					break;
				case "-":		// その他
					// The picked property is matched by display text. An existing item is
					// reselected; otherwise a new item is added and selected. Either change raises
					// this handler again for the real property, which is why this branch returns
					// without updating visibility. Cancel sets -1, and the handler then exits on
					// null.
					if( silentMode == false) {
						using(var sflForm = new SelectPropertyListForm()) {
							if(sflForm.ShowDialog(this) == DialogResult.OK) {
								var newPi = new PropertyItem(Common.Utility .GetDisplayPropertyName(sflForm.SelectedItem), sflForm.SelectedItem);
								foreach (PropertyItem item in cb.Items) 
								{
									if(newPi.ToString ()==item.ToString ())
									{
										cb.SelectedIndex = cb.Items.IndexOf (item);
										return;
									}
								}
								cb.SelectedIndex = cb.Items.Add(newPi);
							} else {
								cb.SelectedIndex = -1;
							}
						}
					}
					return;
				default:
					// For file properties the list depends on the SystemProperty type. Type 3
					// (date) gets match, not-match, over, under and tree, with tree selected
					// (index 4). Type 1 gets the first four, with over selected (index 2). Other
					// types get the text list with contain selected (index 1), plus tree except
					// for folder name and folder path. Office and CsMgr properties get only quick.
					switch(CsSearchManager.Common.Utility.GetPropertyType(pi.CanonicalName))
					{
						case ePropertyType.eFile:
							switch(CsSearchManager.Common.FileIO.SystemProperty.GetPropertyType(pi.CanonicalName)) {
								case 3:
									cb1.Items.Add(Properties.Resources.TEXT_CONDITION_AGREEMENT);
									cb1.Items.Add(Properties.Resources.TEXT_CONDITION_NOTAGREEMENT);
									cb1.Items.Add(Properties.Resources.TEXT_CONDITION_OVER);
									cb1.Items.Add(Properties.Resources.TEXT_CONDITION_UNDER);
									cb1.Items.Add(Properties.Resources.TEXT_CONDITION_CREATETREE);
									cb1.SelectedIndex = 4;
									break;
								case 1:
									cb1.Items.Add(Properties.Resources.TEXT_CONDITION_AGREEMENT);
									cb1.Items.Add(Properties.Resources.TEXT_CONDITION_NOTAGREEMENT);
									cb1.Items.Add(Properties.Resources.TEXT_CONDITION_OVER);
									cb1.Items.Add(Properties.Resources.TEXT_CONDITION_UNDER);
									cb1.SelectedIndex = 2;
									break;
								case 2:
								default:
									cb1.Items.Add(Properties.Resources.TEXT_CONDITION_QUICK);
									cb1.Items.Add(Properties.Resources.TEXT_CONDITION_CONTAIN);
									cb1.Items.Add(Properties.Resources.TEXT_CONDITION_NOTCONTAIN);
									cb1.Items.Add(Properties.Resources.TEXT_CONDITION_AGREEMENT);
									cb1.Items.Add(Properties.Resources.TEXT_CONDITION_NOTAGREEMENT);
									cb1.Items.Add(Properties.Resources.TEXT_CONDITION_OVER);
									cb1.Items.Add(Properties.Resources.TEXT_CONDITION_UNDER);
									if( (pi.CanonicalName != CsSearchManager.Properties.Resources.FILEPROP_FOLDER) &&
									   (pi.CanonicalName != CsSearchManager.Properties.Resources.FILEPROP_FOLDERPATH))
									{	// フォルダ名とフォルダパスのみ、ツリー表示条件を持たない
										cb1.Items.Add(Properties.Resources.TEXT_CONDITION_CREATETREE);
									}
									cb1.SelectedIndex = 1;
									break;
							}
							break;
						case ePropertyType.eOffice:
						case ePropertyType.eCsMgr:
							cb1.Items.Add(Properties.Resources.TEXT_CONDITION_QUICK);
							cb1.SelectedIndex = 0;
							break;
					}
					break;
			}
			ChengeVisibleEnableInputControl();
			ChangeEnableAndOrComboBox();
		}
		
		/// <summary>
		/// ComboBox_Condition_SelectedIndexChangedのイベント処理です。
		/// 表示、入力コントロールの値を設定します。
		/// </summary>
		/// <param name="sender">イベント呼び出し元。</param>
		/// <param name="e">イベント情報。</param>
		private void ComboBox_Condition_SelectedIndexChanged(object sender, EventArgs e)
		{
			ChengeVisibleEnableInputControl();
			ChangeEnableAndOrComboBox();
		}
		
		private void DateTime_Value_KeyPress(object sender, KeyPressEventArgs e)
		{
			if(e.KeyChar == (char) 13) {
				MainForm.Instance.ToolStripButton_Search.PerformClick();
			}
		}
		
		private void TextBox_Value_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Enter (character 13) in the value box starts a search by clicking the main form's
			// search button.
			if(e.KeyChar == (char) 13) {
				MainForm.Instance.ToolStripButton_Search.PerformClick();
			}
		}
		
		/// <summary>
		/// Button_Delete_Clickのイベント処理です。
		/// </summary>
		/// <param name="sender">イベント呼び出し元。</param>
		/// <param name="e">イベント情報。</param>
		private void Button_Delete_Click(object sender, EventArgs e)
		{
			// Removes this row and recalculates the layout. Removing the last row unchecks the
			// main form's detail toggle; otherwise focus moves to the panel.
			FlowLayoutPanel flp = this.Parent as FlowLayoutPanel;
			if(flp == null || flp.Parent == null) {
				return;
			}
			// SearchDetailPanelの削除
			flp.Controls.Remove(this);
			// レイアウト調整
			MainForm.Instance.RecalcFlowLayoutPanel();
			if(flp.Controls.Count == 0) {
				MainForm.Instance.ToolStripButton_Detail.Checked = false;
			} else {
				flp.Focus();
			}
		}
		
		/// <summary>
		/// CreateSearchCondition
		/// </summary>
		public static SearchCondition CreateSearchCondition(ComboBox andComboBox, ComboBox propComboBox, ComboBox conComboBox, string value)
		{
			// With null or unselected combos, the defaults are AND, property "*" and an empty
			// condition text, and the empty text falls through to the quick branch. Each condition
			// kind that takes a value returns null when the value is null or empty.
			bool and = true;
			if(andComboBox != null) {
				and = (andComboBox.SelectedIndex == 0) ? true : false;
			}
			string prop = "*";
			if(propComboBox != null) {
				if(propComboBox.SelectedItem != null) {
					// The selected item is read as a PropertyItem for its canonical name.
					prop = (propComboBox.SelectedItem as PropertyItem).CanonicalName;
				}
			}
			string condition = "";
			if(conComboBox != null) {
				if(conComboBox.SelectedIndex >= 0) {
					condition = conComboBox.GetItemText(conComboBox.SelectedItem);
				}
			}

			if(condition == Properties.Resources.TEXT_CONDITION_CONTAIN) {
				if( string.IsNullOrEmpty(value) ) {
					return null;
				}
				return new ContainCondition(and, prop, value, true, ContainCondition.eOption.ePartial);
			} else if(condition == Properties.Resources.TEXT_CONDITION_NOTCONTAIN) {
				if( string.IsNullOrEmpty(value) ) {
					return null;
				}
				return new ContainCondition(and, prop, value, false, ContainCondition.eOption.ePartial);
			} else if(condition == Properties.Resources.TEXT_CONDITION_AGREEMENT) {
				if( string.IsNullOrEmpty(value) ) {
					return null;
				}
				return new AgreementCondition(and, prop, value, true);
			} else if(condition == Properties.Resources.TEXT_CONDITION_NOTAGREEMENT) {
				if( string.IsNullOrEmpty(value) ) {
					return null;
				}
				return new AgreementCondition(and, prop, value, false);
			} else if(condition == Properties.Resources.TEXT_CONDITION_OVER) {
				if( string.IsNullOrEmpty(value) ) {
					return null;
				}
				return new RangeCondition(and, prop, value, true, true);
			} else if(condition == Properties.Resources.TEXT_CONDITION_UNDER) {
				if( string.IsNullOrEmpty(value) ) {
					return null;
				}
				return new RangeCondition(and, prop, value, false, true);
			} else if(condition == Properties.Resources.TEXT_CONDITION_CREATETREE) {
				// Tree conditions need no value. Date properties group by year, and all others
				// group by property value.
				if(SystemProperty.GetPropertyType(prop) == 3) {
					return new GroupCondition(and, prop, GroupCondition.eGroupType.eYear);
				} else {
					return new GroupCondition(and, prop, GroupCondition.eGroupType.ePropery);
				}
			} else if(condition == Properties.Resources.TEXT_CONDITION_CONTAIN_SUBFOLDER) {
				if( string.IsNullOrEmpty(value) ) {
					return null;
				}
				// Folder conditions ignore the property and use the value as the folder path.
				return new SearchDirectory(and, value, true);
			} else if(condition == Properties.Resources.TEXT_CONDITION_NOTCONTAIN_SUBFOLDER) {
				if( string.IsNullOrEmpty(value) ) {
					return null;
				}
				return new SearchDirectory(and, value, false);
			} else {
				if( string.IsNullOrEmpty(value) ) {
					return null;
				}
				if( string.IsNullOrEmpty(value.Replace(" ", "").Replace("　","")) ) {
					return null;
				}
				return new QuickCondition(and, prop, value);
			}
		}
		
		/// <summary>
		/// SearchDetailPanelを件数連続判定向け並び替えます。
		/// </summary>
		/// <param name="flowlayoutpanel">検索情詳細表示。</param>
		public static void SortFlowLayoutPanel(FlowLayoutPanel flowlayoutpanel)
		{
			// Makes two passes. Example: [A tree, B folder, C] becomes [B, A, C] after the forward
			// pass and [B, C, A] after the backward pass.
			if(flowlayoutpanel == null || flowlayoutpanel.Parent == null) {
				return;
			}
			int i = 0;
			// フォルダ検索分を先頭に持ってくる
			for (int index = 0; index < flowlayoutpanel.Controls.Count; index++) {
				SearchDetailPanel sdp = flowlayoutpanel.Controls[index] as SearchDetailPanel;
				if(sdp == null) {
					continue;
				}
				if((sdp.ComboBox_Property.SelectedItem is PropertyItem)== false){
					continue;
				}
				if( (sdp.ComboBox_Property.SelectedItem as PropertyItem).CanonicalName != ":" ) {
					continue;
				}
				// Moving a row forward to slot i shifts only rows already scanned, so the scan
				// continues correctly and folder rows keep their relative order.
				flowlayoutpanel.Controls.SetChildIndex(sdp, i++);
			}
			// 条件「ツリー表示」分を末尾に持ってくる
			i = flowlayoutpanel.Controls.Count-1;
			for (int index = flowlayoutpanel.Controls.Count -1 ; index >=0 ; index--) {
				SearchDetailPanel sdp = flowlayoutpanel.Controls[index] as SearchDetailPanel;
				if(sdp == null) {
					continue;
				}
				if(sdp.ComboBox_Condition.Text == CsSearchManager.Properties.Resources.TEXT_CONDITION_CREATETREE){
					// Scanning from the end and moving each tree row to the last free slot shifts
					// only rows already scanned, so tree rows keep their relative order at the
					// end.
					flowlayoutpanel.Controls.SetChildIndex(sdp, i--);
				}
			}
		}
	}
}
