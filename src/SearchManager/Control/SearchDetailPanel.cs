/*
 * Represents one row of a search-condition editor: an add button, an AND/OR combo, a property
 * combo, a condition combo, a value box (a text box or a date picker sharing the same spot) and a
 * delete button. Rows live as siblings in a FlowLayoutPanel; the add and delete buttons insert or
 * remove rows there and ask MainForm to recalculate the panel. Initialize fills the property
 * combo, and each property selection rebuilds the condition list, which in turn decides which
 * value control shows and whether AND/OR is locked. LoadSearchCondition turns a SearchCondition
 * into control selections, and CreateSearchCondition turns them back, with silentMode keeping the
 * pickers shut while selections are set from code. SortFlowLayoutPanel reorders rows so folder
 * rows come first and grouping rows last.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SearchManager.ManageData;
using SearchManager.Form;
using SearchManager.Common;
using SearchManager.Dialog;
using static SearchManager.Common.FileIO;
using SearchManager.Properties;

namespace SearchManager.Control
{
	public class SearchDetailPanel : UserControl
	{
		/// <summary>
		/// 日付型プロパティの型番号
		/// </summary>
		private const int PropertyTypeDate = 3;

		/// <summary>
		/// 数値型プロパティの型番号
		/// </summary>
		private const int PropertyTypeNumber = 1;

		private System.ComponentModel.IContainer components;
		private Button Button_Add;
		public ComboBox ComboBox_AndOr;
		public ComboBox ComboBox_Property;
		public ComboBox ComboBox_Condition;
		public TextBox TextBox_Value;
		public DateTimePicker DateTime_Value;
		private Button Button_Delete;
		/// <summary>
		/// Set to true only inside Initialize and LoadSearchCondition, and reset in their finally
		/// blocks, so the property handler does not open the folder or property picker while
		/// selections are set from code.
		/// </summary>
		private bool silentMode;

		private void InitializeComponent()
		{
			this.Button_Delete = new System.Windows.Forms.Button();
			this.TextBox_Value = new System.Windows.Forms.TextBox();
			this.DateTime_Value = new System.Windows.Forms.DateTimePicker();
			this.ComboBox_Condition = new System.Windows.Forms.ComboBox();
			this.ComboBox_Property = new System.Windows.Forms.ComboBox();
			this.ComboBox_AndOr = new System.Windows.Forms.ComboBox();
			this.Button_Add = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// Button_Delete
			// 
			this.Button_Delete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.Button_Delete.Image = global::SearchManager.Properties.Resources.delete16;
			this.Button_Delete.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.Button_Delete.Location = new System.Drawing.Point(498, 0);
			this.Button_Delete.Name = "Button_Delete";
			this.Button_Delete.Size = new System.Drawing.Size(24, 24);
			this.Button_Delete.TabIndex = 7;
			this.Button_Delete.UseVisualStyleBackColor = true;
			this.Button_Delete.Click += new System.EventHandler(this.Button_Delete_Click);
			// 
			// TextBox_Value
			// 
			this.TextBox_Value.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.TextBox_Value.Location = new System.Drawing.Point(340, 3);
			this.TextBox_Value.Name = "TextBox_Value";
			this.TextBox_Value.Size = new System.Drawing.Size(155, 19);
			this.TextBox_Value.TabIndex = 5;
			this.TextBox_Value.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_Value_KeyPress);
			// 
			// DateTime_Value
			// 
			this.DateTime_Value.CustomFormat = "yyyy/MM/dd HH:mm:ss";
			this.DateTime_Value.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.DateTime_Value.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.DateTime_Value.Location = new System.Drawing.Point(340, 3);
			this.DateTime_Value.Margin = new System.Windows.Forms.Padding(3, 3, 10, 3);
			this.DateTime_Value.Name = "DateTime_Value";
			this.DateTime_Value.Size = new System.Drawing.Size(155, 19);
			this.DateTime_Value.TabIndex = 6;
			// 
			// ComboBox_Condition
			// 
			this.ComboBox_Condition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBox_Condition.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.ComboBox_Condition.FormattingEnabled = true;
			this.ComboBox_Condition.Location = new System.Drawing.Point(222, 2);
			this.ComboBox_Condition.Name = "ComboBox_Condition";
			this.ComboBox_Condition.Size = new System.Drawing.Size(116, 20);
			this.ComboBox_Condition.TabIndex = 4;
			this.ComboBox_Condition.SelectedIndexChanged += new System.EventHandler(this.ComboBox_Condition_SelectedIndexChanged);
			// 
			// ComboBox_Property
			// 
			this.ComboBox_Property.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBox_Property.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.ComboBox_Property.FormattingEnabled = true;
			this.ComboBox_Property.Location = new System.Drawing.Point(81, 2);
			this.ComboBox_Property.Name = "ComboBox_Property";
			this.ComboBox_Property.Size = new System.Drawing.Size(139, 20);
			this.ComboBox_Property.TabIndex = 3;
			this.ComboBox_Property.SelectedIndexChanged += new System.EventHandler(this.ComboBox_Property_SelectedIndexChanged);
			// 
			// ComboBox_AndOr
			// 
			this.ComboBox_AndOr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBox_AndOr.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.ComboBox_AndOr.FormattingEnabled = true;
			this.ComboBox_AndOr.Items.AddRange(new object[] {
            "AND",
            "OR"});
			this.ComboBox_AndOr.Location = new System.Drawing.Point(28, 2);
			this.ComboBox_AndOr.Name = "ComboBox_AndOr";
			this.ComboBox_AndOr.Size = new System.Drawing.Size(51, 20);
			this.ComboBox_AndOr.TabIndex = 2;
			// 
			// Button_Add
			// 
			this.Button_Add.Image = global::SearchManager.Properties.Resources.add16;
			this.Button_Add.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.Button_Add.Location = new System.Drawing.Point(3, 0);
			this.Button_Add.Name = "Button_Add";
			this.Button_Add.Size = new System.Drawing.Size(24, 24);
			this.Button_Add.TabIndex = 1;
			this.Button_Add.UseVisualStyleBackColor = true;
			this.Button_Add.Click += new System.EventHandler(this.Button_Add_Click);
			// 
			// SearchDetailPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.Button_Add);
			this.Controls.Add(this.Button_Delete);
			this.Controls.Add(this.TextBox_Value);
			this.Controls.Add(this.DateTime_Value);
			this.Controls.Add(this.ComboBox_Condition);
			this.Controls.Add(this.ComboBox_Property);
			this.Controls.Add(this.ComboBox_AndOr);
			this.DoubleBuffered = true;
			this.Name = "SearchDetailPanel";
			this.Size = new System.Drawing.Size(525, 25);
			this.Resize += new System.EventHandler(this.SearchDetailPanel_Resize);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region コンストラクタ

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public SearchDetailPanel()
		{
			InitializeComponent();
		}
		#endregion

		/// <summary>
		/// Row height in pixels: the base length 31 passed through
		/// Utility.ConvertLengthForSystemDpi.
		/// </summary>
		public static int DefaultHeight { get { return Utility.ConvertLengthForSystemDpi(31); } }

		/// <summary>
		/// True only for the earliest sibling row whose property is the search-folder entry
		/// (canonical name ":"). With rows [all, folder, folder], only the row at index 1 returns
		/// true. When no row uses ":", the search yields -1 and the result is false. It is also
		/// false outside a FlowLayoutPanel that has a parent. ChangeEnableAndOrComboBox uses it to
		/// force AND on the first folder row and OR on later folder rows.
		/// </summary>
		public bool IsFirstSearchFolder
		{
			get
			{

				var flowlayoutpanel = Parent as FlowLayoutPanel;
				if (flowlayoutpanel == null || flowlayoutpanel.Parent == null) { return false; }

				int firstSearchFolderIndex = -1;
				for (int i = 0; i < flowlayoutpanel.Controls.Count; ++i) 
				{
					var child = flowlayoutpanel.Controls[i] as SearchDetailPanel;
					if (child != null && child.ComboBox_Property.SelectedItem is PropertyItem && (child.ComboBox_Property.SelectedItem as PropertyItem).CanonicalName == ":")
					{
						firstSearchFolderIndex = i;
						break;
					}
				}
				return firstSearchFolderIndex == flowlayoutpanel.Controls.IndexOf(this);
			}
		}

		/// <summary>
		/// プロパティ名がコンボボックスで何番目かを取得する
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public int GetIndexPropertyCombox(string name)
		{
			// Linear search by CanonicalName that returns the first matching index, or -1 when
			// nothing matches.
			for (int i = 0; i < ComboBox_Property.Items.Count; ++i)
			{
				PropertyItem item = ComboBox_Property.Items[i] as PropertyItem;
				if (item.CanonicalName == name)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// プロパティがコンボボックスに登録されているかどうかを判定する
		/// </summary>
		/// <param name="name"></param>
		/// <returns>すでに登録されていたらtrue、登録されていなかったらfalse</returns>
		public bool IsPropertyExists(string name)
		{
			// Lets Initialize skip an entry whose canonical name is already listed, so duplicates
			// between the default list and the column list appear once.
			if (GetIndexPropertyCombox(name) < 0)
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// 初期化
		/// </summary>
		public void Initialize(int x, bool create)
		{
			// x is the index the new row will take, since Button_Add passes the current row count.
			// create is true for a row added by the user. The property list is built in a fixed
			// order: all, search folder, existing default properties, extra columns of the current
			// list-view column set, and "other" last.
			try
			{
				this.silentMode = true;

				ComboBox_Property.Items.Clear();
				ComboBox_Property.Items.Add(new PropertyItem(Resources.TEXT_ALL, "*"));
				ComboBox_Property.Items.Add(new PropertyItem(Resources.TEXT_SRCFOLDER, ":"));
				
				//プロパティコンボボックスに既定のプロパティを追加する
				List<string> defPropList = SystemProperty.GetDefaultPropertys();
				foreach (string defProp in defPropList)
				{
					//プロパティが存在する場合のみ追加
					if (SystemProperty.IsExistProperty(defProp))
					{
						string displayName = Utility.GetDisplayPropertyName(defProp);
						if (!string.IsNullOrEmpty(displayName) && !IsPropertyExists(defProp))
						{
							ComboBox_Property.Items.Add(new PropertyItem(displayName, defProp));
						}
					}
				}

				//プロパティコンボボックスに前回検索時のプロパティを追加する
				foreach (ColumnInfo column in MainForm.ListViewSetting.CurrentColumnSetInfo.ColumnList)
				{
					// The column name is lowercased only for this lookup in the default list.
					// IsPropertyExists below compares the name as written, so a case-only
					// difference can still be caught there.
					if (defPropList.IndexOf(column.Name.ToLower()) < 0
						&& Utility.GetPropertyType(column.Name) != ePropertyType.eOffice)
					{
						string displayName = Utility.GetDisplayPropertyName(column.Name);
						if (!string.IsNullOrEmpty(displayName) && !IsPropertyExists(column.Name))
						{
							ComboBox_Property.Items.Add(new PropertyItem(displayName, column.Name));
						}
					}
				}

				//プロパティコンボボックスに「その他」を追加する
				ComboBox_Property.Items.Add(new PropertyItem(Resources.TEXT_OTHER, "-"));

				// Index 0 is "AND" in the designer item list.
				ComboBox_AndOr.SelectedIndex = 0;

				// The property index is set first because that fires
				// ComboBox_Property_SelectedIndexChanged, which fills the condition combo; only
				// then does index 0 exist in ComboBox_Condition.
				if (!create)
				{
					ComboBox_Property.SelectedIndex = 0;
					ComboBox_Condition.SelectedIndex = 0;
				}
				else
				{
					// With the default-condition setting off, every row starts on the
					// all-properties entry.
					if (!MainForm.UserSetting.DefaultCondition)
					{
						ComboBox_Property.SelectedIndex = 0;
						ComboBox_Condition.SelectedIndex = 0;
					}
					else if (x == 0)
					{
						//初回のみ
						foreach (PropertyItem item in ComboBox_Property.Items)
						{
							if (MainForm.UserSetting.DefaultCanonicalname1 == item.CanonicalName)
							{
								ComboBox_Property.SelectedItem = item;
								ComboBox_Condition.SelectedIndex = ComboBox_Condition.FindString(Resources.TEXT_CONDITION_CREATETREE);
							}
						}
					}
					else if (x == 1)
					{
						// Second row: use DefaultCanonicalname2 only when AddCondition is on;
						// otherwise, like every later row, it starts on the all-properties entry.
						if (MainForm.UserSetting.AddCondition)
						{
							//追加して初回
							foreach (PropertyItem item in ComboBox_Property.Items)
							{
								if (MainForm.UserSetting.DefaultCanonicalname2 == item.CanonicalName)
								{
									ComboBox_Property.SelectedItem = item;
									ComboBox_Condition.SelectedIndex = ComboBox_Condition.FindString(Resources.TEXT_CONDITION_CREATETREE);
								}
							}
						}
						else
						{
							ComboBox_Property.SelectedIndex = 0;
							ComboBox_Condition.SelectedIndex = 0;
						}
					}
					else
					{
						ComboBox_Property.SelectedIndex = 0;
						ComboBox_Condition.SelectedIndex = 0;
					}
				}

				TextBox_Value.ResetText();
				DateTime_Value.ResetText();
			}
			catch
			{
			}
			finally
			{
				// Runs even after an exception, so later user selections of the folder or "other"
				// entry still open their pickers.
				this.silentMode = false;
			}
		}

		/// <summary>
		/// 検索条件情報に応じて画面を初期化する
		/// </summary>
		/// <param name="condition"></param>
		public void LoadSearchCondition(SearchCondition condition)
		{
			try
			{
				// Reverses CreateSearchCondition: AndFlg selects index 0 (AND) or 1 (OR), the
				// property is matched by canonical name, the condition text is chosen from the
				// condition type and its flag, and the value goes to the text box or date picker.
				this.silentMode = true;

				ComboBox_AndOr.SelectedIndex = (condition.AndFlg ? 0 : 1);

				// Cleared first, so the null check after the loop tells whether any entry matched.
				ComboBox_Property.SelectedItem = null;
				foreach (PropertyItem item in ComboBox_Property.Items)
				{
					if (item.CanonicalName == condition.Property)
					{
						ComboBox_Property.SelectedItem = item;
						break;
					}
				}
				// For a property not in the list, a display name is looked up and the entry is
				// appended. With an empty display name, no property stays selected.
				if (ComboBox_Property.SelectedItem == null)
				{
					//プロパティコンボボックスに無いプロパティで前回検索した場合
					string displayname = SystemProperty.GetDisplayName(condition.Property);
					if (!string.IsNullOrEmpty(displayname))
					{
						int index = GetIndexPropertyCombox(condition.Property);
						if (index >= 0)
						{
							ComboBox_Property.SelectedIndex = index;
						}
						else
						{
							// Items.Add returns the new entry's index, so the appended entry is
							// added and selected in one step.
							ComboBox_Property.SelectedIndex = ComboBox_Property.Items.Add(new PropertyItem(displayname, condition.Property));
						}
					}
				}
				// Selecting the property above has already rebuilt the condition list, so the text
				// chosen here has to be among the conditions that handler offered for this
				// property.
				switch (condition.Type)
				{
					case SearchCondition.eConditionType.eQuick:
						ComboBox_Condition.SelectedItem = Resources.TEXT_CONDITION_QUICK;
						break;
					case SearchCondition.eConditionType.eContain:
						if ((condition as ContainCondition).NotFlg)
						{
							ComboBox_Condition.SelectedItem = Resources.TEXT_CONDITION_NOTCONTAIN;
						}
						else
						{
							ComboBox_Condition.SelectedItem = Resources.TEXT_CONDITION_CONTAIN;
						}
						break;
					case SearchCondition.eConditionType.eAgreement:
						if ((condition as AgreementCondition).NotFlg)
						{
							ComboBox_Condition.SelectedItem = Resources.TEXT_CONDITION_NOTAGREEMENT;
						}
						else
						{
							ComboBox_Condition.SelectedItem = Resources.TEXT_CONDITION_AGREEMENT;
						}
						break;
					case SearchCondition.eConditionType.eRange:
						if ((condition as RangeCondition).OverFlg)
						{
							ComboBox_Condition.SelectedItem = Resources.TEXT_CONDITION_OVER;
						}
						else
						{
							ComboBox_Condition.SelectedItem = Resources.TEXT_CONDITION_UNDER;
						}
						break;
					case SearchCondition.eConditionType.eGroup:
						ComboBox_Condition.SelectedItem = Resources.TEXT_CONDITION_CREATETREE;
						break;
					case SearchCondition.eConditionType.eFolder:
						if ((condition as SearchDirectory).NotFlg)
						{
							ComboBox_Condition.SelectedItem = Resources.TEXT_CONDITION_NOTCONTAIN_SUBFOLDER;
						}
						else
						{
							ComboBox_Condition.SelectedItem = Resources.TEXT_CONDITION_CONTAIN_SUBFOLDER;
						}
						break;
				}

				// Only type 3 (date) uses the picker. An unparsable value leaves the picker's
				// current value in place.
				if (SystemProperty.GetPropertyType(condition.Property) != PropertyTypeDate)
				{
					TextBox_Value.Text = condition.Value;
				}
				else
				{
					DateTime datetime;
					if (DateTime.TryParse(condition.Value, out datetime)) 
					{
						DateTime_Value.Value = datetime;
					}
				}
			}
			catch (Exception e)
			{
				// Errors are written to the trace output and shown in an error dialog owned by the
				// main form.
				System.Diagnostics.Trace.WriteLine(e.ToString());
				MessageTaskDialog.ShowErrorMessage(MainForm.Instance, e.Message);
			}
			finally
			{
				this.silentMode = false;
			}
		}

		/// <summary>
		/// このパネルに入力されている情報から検索条件を作成する
		/// </summary>
		/// <returns></returns>
		public SearchCondition CreateSearchCondition()
		{
			PropertyItem prop = ComboBox_Property.SelectedItem as PropertyItem;
			// With no property selected there is nothing to build, so the caller receives null.
			if (prop == null)
			{
				return null;
			}
			// Date values are formatted with the same pattern as the picker's CustomFormat, so
			// LoadSearchCondition's DateTime.TryParse can read them back.
			string value = (SystemProperty.GetPropertyType(prop.CanonicalName) != PropertyTypeDate ? TextBox_Value.Text : DateTime_Value.Value.ToString("yyyy/MM/dd HH:mm:ss"));

			return CreateSearchCondition(ComboBox_AndOr, ComboBox_Property, ComboBox_Condition, value);
		}

		/// <summary>
		/// 検索文字入力ボックスのVisible
		/// </summary>
		protected void ChengeVisibleEnableInputControl()
		{
			//日付型のコントロールも存在する
			bool textcontrol = true;
			// Defaults to the text box when no property is selected. Grouping needs no value, so
			// it hides both controls; otherwise exactly one of the two controls, which share one
			// location, is shown.
			if (ComboBox_Property.SelectedItem is PropertyItem)
			{
				textcontrol = (SystemProperty.GetPropertyType((ComboBox_Property.SelectedItem as PropertyItem).CanonicalName) != PropertyTypeDate);
			}
			bool createTree = false;
			if (ComboBox_Condition.SelectedIndex >= 0)
			{
				createTree = (ComboBox_Condition.Text == Resources.TEXT_CONDITION_CREATETREE);
			}
			if (createTree)
			{
				TextBox_Value.Visible = false;
				DateTime_Value.Visible = false;
			}
			else
			{
				TextBox_Value.Visible = textcontrol;
				DateTime_Value.Visible = !textcontrol;
			}
			RecalLayout();
		}

		/// <summary>
		/// ANDORコンボボックスの有効無効
		/// </summary>
		protected void ChangeEnableAndOrComboBox()
		{
			// Grouping rows are forced to AND and locked. Folder rows are locked to AND for the
			// first folder row and to OR for any later one. All other rows unlock the combo and
			// keep the user's choice.
			if (ComboBox_Condition.Text == Resources.TEXT_CONDITION_CREATETREE)
			{
				ComboBox_AndOr.SelectedIndex = 0;
				ComboBox_AndOr.Enabled = false;
			}
			else if (ComboBox_Property.SelectedItem is PropertyItem && (ComboBox_Property.SelectedItem as PropertyItem).CanonicalName == ":")
			{
				ComboBox_AndOr.SelectedIndex = this.IsFirstSearchFolder ? 0 : 1;
				ComboBox_AndOr.Enabled = false;
			}
			else
			{
				ComboBox_AndOr.Enabled = true;
			}
		}

		/// <summary>
		/// 位置の再計算
		/// </summary>
		protected void RecalLayout()
		{
			//位置
			Point tmpp = this.PointToClient(TextBox_Value.PointToScreen(new Point(0, 0)));
			//サイズ
			Size tmps = TextBox_Value.Size;
			// Stretches the value controls to the right edge, leaving room for the delete button.
			// With a 525-wide panel, the value box at x 340 and a 24-wide button, the width is 525
			// - 340 - 24 - 3 = 158. Both controls get the same size.
			tmps.Width = this.Width - tmpp.X - Button_Delete.Width - 3;
			DateTime_Value.Size = TextBox_Value.Size = tmps;
		}

		#region イベント定義

		/// <summary>
		/// 追加ボタン押下時の処理
		/// </summary>
		private void Button_Add_Click(object sender, EventArgs e)
		{
			// Only acts inside a FlowLayoutPanel that itself has a parent, the same check used by
			// the delete handler and IsFirstSearchFolder.
			FlowLayoutPanel frm = this.Parent as FlowLayoutPanel;
			if (frm == null || frm.Parent == null) { return; }

			SearchDetailPanel detailpanel = new SearchDetailPanel();
			// The current row count becomes x, so with one existing row the new row takes the
			// DefaultCanonicalname2 path.
			detailpanel.Initialize(frm.Controls.Count, true);
			// When no default property matched, the new row falls back to the first entry so it
			// never starts empty.
			if (detailpanel.ComboBox_Property.SelectedIndex < 0)
			{
				detailpanel.ComboBox_Property.SelectedIndex = 0;
				detailpanel.ComboBox_Condition.SelectedIndex = 0;
			}
			frm.Controls.Add(detailpanel);

			MainForm.Instance.RecalcFlowLayoutPanel();
			frm.Focus();
		}

		/// <summary>
		/// プロパティコンボボックスの値が変更されたときの処理
		/// </summary>
		private void ComboBox_Property_SelectedIndexChanged(object sender, EventArgs e)
		{
			ComboBox cbox = sender as ComboBox;
			if (cbox == null) { return; }
			ComboBox cCondition = ComboBox_Condition;
			if (cCondition == null) { return; }
			PropertyItem selectItem = cbox.SelectedItem as PropertyItem;
			if (selectItem == null) { return; }
			// The condition list is rebuilt from scratch for every property change, so previous
			// conditions never carry over.
			cCondition.Items.Clear();

			switch (selectItem.CanonicalName)
			{
				//全プロパティ対象
				case "*":
					cCondition.Items.Add(Resources.TEXT_CONDITION_QUICK);
					cCondition.SelectedIndex = 0;
					break;

				//検索対象フォルダ
				case ":":
					cCondition.Items.Add(Resources.TEXT_CONDITION_CONTAIN_SUBFOLDER);
					cCondition.Items.Add(Resources.TEXT_CONDITION_NOTCONTAIN_SUBFOLDER);
					// Outside silent mode, choosing the folder entry opens the folder picker. OK
					// writes the path into the value box and selects "include subfolders"; cancel
					// clears the value and leaves no condition selected.
					if (!silentMode)
					{
						using (SelectFolderListForm searchForm = new SelectFolderListForm())
						{
						   	if (searchForm.ShowDialog(this) == DialogResult.OK)
							{
								TextBox_Value.Text = searchForm.SelectFolderPath;
								cCondition.SelectedIndex = 0;
							}
							else
							{
								TextBox_Value.Clear();
								cCondition.SelectedIndex = -1;
							}
						}
					}
					break;

				//その他
				case "-":
					// Choosing "other" opens the property picker. A picked property that already
					// has an entry with the same display text (compared by ToString) is selected;
					// otherwise it is appended and selected. Either assignment re-enters this
					// handler for the real property, which fills the conditions. The early return
					// avoids a second layout update.
					if (!silentMode)
					{
						using (SelectPropertyListForm searchForm = new SelectPropertyListForm())
						{
							if (searchForm.ShowDialog(this) == DialogResult.OK)
							{
								PropertyItem selected = new PropertyItem(Utility.GetDisplayPropertyName(searchForm.SelectedItem), searchForm.SelectedItem);
								//既にプロパティにある時は選択済みにする
								foreach (PropertyItem cItem in cbox.Items)
								{
									if (selected.ToString() == cItem.ToString())
									{
										cbox.SelectedIndex = cbox.Items.IndexOf(cItem);
										return;
									}
								}
								//プロパティ追加、選択
								cbox.SelectedIndex = cbox.Items.Add(selected);
							}
							else
							{
								// After cancel no property is selected. In silent mode the "other"
								// entry stays selected with an empty condition list.
								cbox.SelectedIndex = -1;
							}
						}
					}
					return;
				default:
					// Property categories other than file, OfficePlus and content-management add
					// no conditions, leaving the list empty.
					switch (Utility.GetPropertyType(selectItem.CanonicalName))
					{
						//ファイルプロパティ
						case ePropertyType.eFile:
							switch (SystemProperty.GetPropertyType(selectItem.CanonicalName))
							{
								//日付型プロパティ
								case PropertyTypeDate:
									cCondition.Items.Add(Resources.TEXT_CONDITION_AGREEMENT);
									cCondition.Items.Add(Resources.TEXT_CONDITION_NOTAGREEMENT);
									cCondition.Items.Add(Resources.TEXT_CONDITION_OVER);
									cCondition.Items.Add(Resources.TEXT_CONDITION_UNDER);
									cCondition.Items.Add(Resources.TEXT_CONDITION_CREATETREE);
									// Index 4 is the grouping condition, the last of the five
									// added.
									cCondition.SelectedIndex = 4;
									break;
								//数値型プロパティ
								case PropertyTypeNumber:
									cCondition.Items.Add(Resources.TEXT_CONDITION_AGREEMENT);
									cCondition.Items.Add(Resources.TEXT_CONDITION_NOTAGREEMENT);
									cCondition.Items.Add(Resources.TEXT_CONDITION_OVER);
									cCondition.Items.Add(Resources.TEXT_CONDITION_UNDER);
									// Index 2 is "over" among the four numeric conditions.
									cCondition.SelectedIndex = 2;
									break;
								//その他のプロパティ
								default:
									cCondition.Items.Add(Resources.TEXT_CONDITION_QUICK);
									cCondition.Items.Add(Resources.TEXT_CONDITION_CONTAIN);
									cCondition.Items.Add(Resources.TEXT_CONDITION_NOTCONTAIN);
									cCondition.Items.Add(Resources.TEXT_CONDITION_AGREEMENT);
									cCondition.Items.Add(Resources.TEXT_CONDITION_NOTAGREEMENT);
									cCondition.Items.Add(Resources.TEXT_CONDITION_OVER);
									cCondition.Items.Add(Resources.TEXT_CONDITION_UNDER);
									// Folder and folder-path properties get seven conditions with
									// no grouping; other text-like properties get eight. Index 1
									// ("contain") exists in both.
									if (selectItem.CanonicalName != Resources.FILEPROP_FOLDER && selectItem.CanonicalName != Resources.FILEPROP_FOLDERPATH)
									{
										cCondition.Items.Add(Resources.TEXT_CONDITION_CREATETREE);
									}
									cCondition.SelectedIndex = 1;
									break;
							}
							break;
  						//OfficePlusプロパティ
						case ePropertyType.eOffice:
						//コンテンツ管理プロパティ
						case ePropertyType.eCsMgr:
							cCondition.Items.Add(Resources.TEXT_CONDITION_QUICK);
							cCondition.SelectedIndex = 0;
							break;
					}
					break;
			}

			// Runs after the condition list is complete, because both helpers read the selected
			// condition text.
			ChengeVisibleEnableInputControl();
			ChangeEnableAndOrComboBox();
		}

		/// <summary>
		/// 条件コンボボックスの値変更時
		/// </summary>
		private void ComboBox_Condition_SelectedIndexChanged(object sender, EventArgs e)
		{
			ChengeVisibleEnableInputControl();
			ChangeEnableAndOrComboBox();
		}

		private void DateTime_Value_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				MainForm.Instance.toolStripButton_Search.PerformClick();
			}
		}

		private void TextBox_Value_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Enter in the value box starts a search through the main form's search button.
			if (e.KeyChar == '\r')
			{
				MainForm.Instance.toolStripButton_Search.PerformClick();
			}
		}

		/// <summary>
		/// 削除ボタン押下時の処理
		/// </summary>
		private void Button_Delete_Click(object sender, EventArgs e)
		{
			FlowLayoutPanel frm = this.Parent as FlowLayoutPanel;
			if (frm == null || frm.Parent == null) { return; }

			// Removing a row can change which folder row is first and the row count, so the main
			// form recalculates afterwards.
			frm.Controls.Remove(this);

			MainForm.Instance.RecalcFlowLayoutPanel();

			// 検索条件が0になった場合は検索パネルを閉じる。
			if (frm.Controls.Count == 0)
			{
				// Unchecking the detail toolbar button is how the empty panel is closed.
				MainForm.Instance.toolStripButton_Detail.Checked = false;
			}
			else
			{
				frm.Focus();
			}
		}

		#endregion

		/// <summary>
		/// 与えられた情報から検索条件を作成する
		/// </summary>
		/// <param name="andComboBox"></param>
		/// <param name="propComboBox"></param>
		/// <param name="conComboBox"></param>
		/// <returns></returns>
		public static SearchCondition CreateSearchCondition(ComboBox andComboBox, ComboBox propComboBox, ComboBox conComboBox, string value)
		{
			// A missing combo falls back to AND, the all-properties name "*", or empty condition
			// text. Empty condition text matches none of the named conditions and lands in the
			// quick branch at the end. The condition is chosen by comparing the displayed text
			// with the resource strings. Every branch except grouping returns null for an empty
			// value.
			bool andFlg = true;
			if (andComboBox != null)
			{
				andFlg = (andComboBox.SelectedIndex == 0);
			}
			string prop = "*";
			if (propComboBox != null && propComboBox.SelectedItem != null)
			{
				prop = (propComboBox.SelectedItem as PropertyItem).CanonicalName;
			}
			string condition = string.Empty;
			if (conComboBox != null && conComboBox.SelectedIndex >= 0)
			{
				// GetItemText returns the displayed text of the selected item, which is what the
				// comparisons below match against.
				condition = conComboBox.GetItemText(conComboBox.SelectedItem);
			}
			// 包含
			if (condition == Resources.TEXT_CONDITION_CONTAIN)
			{
				if (string.IsNullOrEmpty(value))
				{
					return null;
				}
				return new ContainCondition(andFlg, prop, value, true, ContainCondition.eOption.ePartial);
			}
			else if (condition == Resources.TEXT_CONDITION_NOTCONTAIN)
			{
				// 否定包含
				if (string.IsNullOrEmpty(value))
				{
					return null;
				}
				return new ContainCondition(andFlg, prop, value, false, ContainCondition.eOption.ePartial);
			}
			else if (condition == Resources.TEXT_CONDITION_AGREEMENT)
			{
				// 一致
				if (string.IsNullOrEmpty(value))
				{
					return null;
				}
				return new AgreementCondition(andFlg, prop, value, true);
			}
			else if (condition == Resources.TEXT_CONDITION_NOTAGREEMENT)
			{
				// 否定一致
				if (string.IsNullOrEmpty(value))
				{
					return null;
				}
				return new AgreementCondition(andFlg, prop, value, false);
			}
			// 以上
			else if (condition == Resources.TEXT_CONDITION_OVER)
			{
				if (string.IsNullOrEmpty(value))
				{
					return null;
				}
				return new RangeCondition(andFlg, prop, value, true, true);
			}
			// 以下 
			else if (condition == Resources.TEXT_CONDITION_UNDER)
			{
				if (string.IsNullOrEmpty(value))
				{
					return null;
				}
				return new RangeCondition(andFlg, prop, value, false, true);

			}
			// グルーピング
			else if (condition == Resources.TEXT_CONDITION_CREATETREE)
			{
				// 日付
				if (SystemProperty.GetPropertyType(prop) == PropertyTypeDate)
				{
					return new GroupCondition(andFlg, prop, GroupCondition.eGroupType.eYear);
				}
				// それ以外
				else
				{
					return new GroupCondition(andFlg, prop, GroupCondition.eGroupType.ePropery);
				}
			}
			// 配下含む
			else if (condition == Resources.TEXT_CONDITION_CONTAIN_SUBFOLDER)
			{
				if (string.IsNullOrEmpty(value))
				{
					return null;
				}
				return new SearchDirectory(andFlg, value, true);
			}
			// 配下含まず
			else if (condition == Resources.TEXT_CONDITION_NOTCONTAIN_SUBFOLDER)
			{
				if (string.IsNullOrEmpty(value))
				{
					return null;
				}
				return new SearchDirectory(andFlg, value, false);
			}
			// クイック
			else
			{
				if (string.IsNullOrEmpty(value))
				{
					return null;
				}
				string tmp = value.Replace(" ", "").Replace("　", "");
				if (string.IsNullOrEmpty(tmp))
				{
					return null;
				}
				return new QuickCondition(andFlg, prop, value);
			}
		}

		/// <summary>
		/// 検索フォルダ条件を先頭に、グルーピング条件を末尾に並び替える
		/// </summary>
		/// <param name="flowlayoutpanel"></param>
		public static void SortFlowLayoutPanel(FlowLayoutPanel flowlayoutpanel)
		{
			// The forward pass moves each folder row to the next front slot. Rows between shift up
			// by one, so the row that lands at j has already been checked. [A, F1, B, F2] becomes
			// [F1, F2, A, B], keeping folder rows in their original order.
			if (flowlayoutpanel == null || flowlayoutpanel.Parent == null) { return; }

			int i = 0;
			for (int j = 0; j < flowlayoutpanel.Controls.Count; ++j)
			{
				var child = flowlayoutpanel.Controls[j] as SearchDetailPanel;
				if (child != null && child.ComboBox_Property.SelectedItem is PropertyItem && (child.ComboBox_Property.SelectedItem as PropertyItem).CanonicalName == ":")
				{
					flowlayoutpanel.Controls.SetChildIndex(child, i++);
				}
			}
			// The backward pass does the mirror for grouping rows. [G1, A, G2] becomes [A, G1,
			// G2], so grouping rows end up last in their original order.
			i = flowlayoutpanel.Controls.Count - 1;
			for (int j = flowlayoutpanel.Controls.Count - 1; j >= 0; --j)
			{
				var child = flowlayoutpanel.Controls[j] as SearchDetailPanel;
				if (child != null 
					&& (child.ComboBox_Condition.Text == Resources.TEXT_CONDITION_CREATETREE))
				{
					flowlayoutpanel.Controls.SetChildIndex(child, i--);
				}
			}
		}

		private void SearchDetailPanel_Resize(object sender, EventArgs e)
		{
			// Keeps the value controls fitted to the new panel width.
			RecalLayout();
		}
	}
}
