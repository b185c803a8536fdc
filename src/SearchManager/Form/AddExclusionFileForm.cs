using System;
using System.Windows.Forms;
using SearchManager.Common;

namespace SearchManager.Form
{
	/// <summary>
	/// 除外ファイル追加フォーム
	/// </summary>
	public partial class AddExclusionFileForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public AddExclusionFileForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 除外ファイル指定パターン
		/// </summary>
		public string Pattern
		{
			get { return this.TextBox_ExcFilePattern.Text; }
			set { this.TextBox_ExcFilePattern.Text = value; }
		}

		private void OK_Button_Click(object sender, EventArgs e)
		{
			// 要入力チェック
			if (this.TextBox_ExcFilePattern.Text.Length == 0)
			{
				Dialog.MessageTaskDialog.ShowWarningMessage(this, Properties.Resources.MESSAGE_NOTINPUT_TEXT);
				// DialogResult stays None, so the dialog stays open until a pattern is entered.
				this.DialogResult = System.Windows.Forms.DialogResult.None;
				return;
			}
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
		}
	}
}
