/*
 * Collects a folder pair: a name, a reference folder and an optional work folder, and checks them
 * before the dialog may close with OK. The caller fills SearchOnly and SearchManagerList before
 * showing the form, because Load reads SearchOnly and the OK handler reads the list. The browse
 * buttons fill the text boxes through a folder dialog. OKButton_Click runs its checks in a fixed
 * order and sets DialogResult, and RootName, SrcPath and WorkPath expose the values.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SearchManager.Common;
using SearchManager.ManageData;
using SearchManager.Dialog;
using SearchManager.Properties;

namespace SearchManager.Form
{
    public partial class AddManageFolderForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Folders that are already registered; both folder checks pass it to
        /// SystemSetting.CheckSearchManagerFolderPath. It starts empty, so the caller must fill it
        /// before OK is pressed.
        /// </summary>
        public List<FOLDERPAIR> SearchManagerList = new List<FOLDERPAIR>();	//Add v2.1.3

        //==================================================================
        /// <summary>
        /// コンストラクタ
        /// </summary>
        //==================================================================
        public AddManageFolderForm()
        {
            //
            // Windows フォーム デザイナ サポートに必要です。
            //
            this.InitializeComponent();
        }

        //==================================================================
        /// <summary>
        /// ペアフォルダ名称
        /// </summary>
        //==================================================================
        public string RootName
        {
            // Returns the text as typed, with no trimming, so the OK check only rejects null or
            // empty.
            get { return this.PairFolderName.Text; }
            set{ this.PairFolderName.Text = value; }
        }

        //==================================================================
        /// <summary>
        /// 参照先パスへのアクセサ
        /// </summary>
        //==================================================================
        public string SrcPath
        {
            // Adds a trailing separator to any non-empty text, so callers get a folder path ending
            // in a separator, or "".
            get
            {
                if (!string.IsNullOrEmpty(this.SrcFolderPath.Text)) return Utility.Add_LastSeparator(this.SrcFolderPath.Text);
                else return "";
            }
            // Applies the same rule when the value is written, so the text box shows the
            // normalised form.
            set
            {
                this.SrcFolderPath.Text = (string.IsNullOrEmpty(value)) ? 
                    "" : Utility.Add_LastSeparator(value);
            }
        }

        //==================================================================
        /// <summary>
        /// 作業先パスへのアクセサ
        /// </summary>
        //==================================================================
        public string WorkPath
        {
            // Follows the same rule as SrcPath: empty text gives "", and anything else gets a
            // trailing separator.
            get
            {
                if (!string.IsNullOrEmpty(this.WorkFolderPath.Text)) return Utility.Add_LastSeparator(this.WorkFolderPath.Text);
                else return "";
            }
            set
            {
                this.WorkFolderPath.Text = (string.IsNullOrEmpty(value)) ? 
                    "" : Utility.Add_LastSeparator(value);
            }
        }

        /// <summary>
        /// Only read in the Load handler, so it must be set before the form is shown. Setting it
        /// later changes nothing.
        /// </summary>
        public bool SearchOnly; //Add v2.2.1
        //========================================================
        //	フォームロード
        //========================================================
        private void AddManageFolderForm_Load(object sender, System.EventArgs e)
        {
            // In search-only mode the work folder inputs are disabled.
            this.WorkFolderPath.Enabled = !SearchOnly;	//Add v2.2.1
            this.label3.Enabled = !SearchOnly;			//Add v2.2.1
            this.LocalRefButton.Enabled = !SearchOnly;	//Add v2.2.1
            // The text is cleared, so WorkPath reads "" and the OK handler takes the
            // no-work-folder path.
            if (SearchOnly) this.WorkFolderPath.Text = "";	//Add v2.2.1
        }

        //========================================================
        //	参照先フォルダ参照押下
        //========================================================
        private void NetworkRefButton_Click(object sender, System.EventArgs e)
        {
            // The current text seeds the folder dialog. If the dialog is cancelled, the method
            // returns and leaves both boxes unchanged.
            string _RootPath = this.SrcFolderPath.Text;
            if (!Utility.ShowFolderBrowserDialog
                (this, Properties.Resources.FORMTITLE_SELECT_FOLDER, ref _RootPath)) return;
            this.SrcFolderPath.Text = Utility.Add_LastSeparator(_RootPath);

            //Add v2.0.1 Start
            //ペア名称が未入力の場合はフォルダ名を設定する
            if (this.PairFolderName.TextLength == 0)
            {
                // Filled only when the user has typed no name. Trailing separators are trimmed
                // first, so "C:\Data\Docs\" is passed to GetName as "C:\Data\Docs".
                this.PairFolderName.Text = Utility.GetName(this.SrcFolderPath.Text.TrimEnd('\\', System.IO.Path.DirectorySeparatorChar));
            }
            //Add end
        }

        //========================================================
        //	作業先フォルダ参照押下
        //========================================================
        private void LocalRefButton_Click(object sender, System.EventArgs e)
        {
            // Same flow as the reference browse, but it never fills the pair name.
            string _RootPath = this.WorkFolderPath.Text;
            if (!Utility.ShowFolderBrowserDialog
                (this, Properties.Resources.FORMTITLE_SELECT_FOLDER, ref _RootPath)) return;
            this.WorkFolderPath.Text = Utility.Add_LastSeparator(_RootPath);
        }

        //========================================================
        //	OKボタン押下
        //========================================================
        private void OKButton_Click(object sender, System.EventArgs e)
        {
            //ペアフォルダ名称の未入力チェック
            if (string.IsNullOrEmpty(RootName))
            {
                MessageTaskDialog.ShowWarningMessage
                    (this, Resources.MESSAGE_NOTINPUT_NAME);

                // The dialog closes only when DialogResult is set to OK after the checks pass (Mono
                // closes a modal form as soon as it is set). A failing check leaves None, so the
                // user can correct the input. Every failing check below repeats this step.
                this.DialogResult = DialogResult.None;
                return;
            }

            // Holds the trimmed path for the emptiness test of each folder in turn.
            string _TargetPath;

            //==============================================================
            // チェックはここに記述
            //==============================================================
            _TargetPath = this.SrcPath.TrimEnd('\\');
            //参照フォルダパスチェック
            //空白
            if (string.IsNullOrEmpty(_TargetPath))
            {
                // SrcPath already ends in a separator, so trimming backslashes catches text made
                // only of them: "\\" gives "" and is rejected here. Other checks use the untrimmed
                // SrcPath.
                MessageTaskDialog.ShowWarningMessage(this, Resources.MESSAGE_NOTINPUT_SEARCHFOLDER);
                this.DialogResult = DialogResult.None;
                return;
            }

            //フルパス判定
            if (!Utility.IsRootPath(this.SrcPath))
            {
                // Runs only after the empty check, so IsRootPath always receives a non-empty path
                // with a trailing separator.
                MessageTaskDialog.ShowWarningMessage(this, Properties.Resources.MESSAGE_NOTFULLPATH);
                this.DialogResult = DialogResult.None;
                return;
            }

            //存在チェック
            if (!FolderIO.IsExists(this.SrcPath))
            {
                MessageTaskDialog.ShowWarningMessage
                    (this, string.Format(Properties.Resources.MESSAGE_NOTEXISTS_FOLDER, this.SrcPath));
                this.DialogResult = DialogResult.None;
                return;
            }

            //エージェント使用フォルダのチェック
            if (!SystemSetting.CheckSearchManagerFolderPath(this.SrcPath, this.SearchManagerList))	//Add v2.1.3
            {
                // A reference folder that conflicts with a folder in SearchManagerList is refused,
                // and its path appears in the message.
                MessageTaskDialog.ShowWarningMessage(this, string.Format(Properties.Resources.MESSAGE_CONFLICT_MGRFOLDER, this.SrcPath));
                this.DialogResult = DialogResult.None;
                return;
            }

            //作業先フォルダパスチェック
            //未入力の場合は同期処理しない（OKを押してよい）
            _TargetPath = this.WorkPath.TrimEnd('\\');
            // The work folder is optional; an empty or separator-only value ends validation here
            // with OK, so none of the later work folder checks run.
            if (string.IsNullOrEmpty(_TargetPath))
            {
                // An empty work folder is allowed. The pair is accepted without one. Writing
                // Empty also clears a value made only of separators.
                this.WorkPath = string.Empty;
                this.DialogResult = DialogResult.OK;
                return;
            }

            //フルパス判定
            if (!Utility.IsRootPath(this.WorkPath))
            {
                // From here on, WorkPath is non-empty and is checked against the same rules as the
                // reference folder.
                MessageTaskDialog.ShowWarningMessage(this, Properties.Resources.MESSAGE_NOTFULLPATH);
                this.DialogResult = DialogResult.None;
                return;
            }

            //参照先と一致する場合はエラー
            if (Utility.IsEqualPath(this.SrcPath, this.WorkPath))
            {
                // The reference and work folders must differ; both are passed with trailing
                // separators.
                MessageTaskDialog.ShowWarningMessage(this, Properties.Resources.MESSAGE_EQUAL_REFWORK);
                this.DialogResult = DialogResult.None;
                return;
            }

            //存在チェック
            if (!FolderIO.IsExists(this.WorkPath))
            {
                //作成問い合わせ
                if (!MessageTaskDialog.ShowQuestionMessage
                    (this, string.Format(Properties.Resources.MESSAGE_NOTEXISTS_CREATEFOLDER, this.WorkPath)))
                {
                    // If the user declines to create the missing folder, the dialog stays open.
                    this.DialogResult = DialogResult.None;
                    return;
                }
                else
                {
                    //フォルダ作成
                    string _Message;
                    // A failure is reported through the out message, which is shown as an error,
                    // and the dialog stays open.
                    if (!FolderIO.CreateFolder(this.WorkPath, out _Message))
                    {
                        MessageTaskDialog.ShowErrorMessage(this, _Message);
                        this.DialogResult = DialogResult.None;
                        return;
                    }
                }
            }
            
            //エージェント使用フォルダのチェック
            if (!SystemSetting.CheckSearchManagerFolderPath(this.WorkPath, this.SearchManagerList))	//Add v2.1.3
            {
                // This check runs after any folder creation above, so a newly created work folder
                // is also compared with SearchManagerList.
                MessageTaskDialog.ShowWarningMessage(this, string.Format(Properties.Resources.MESSAGE_CONFLICT_MGRFOLDER, this.WorkPath));
                this.DialogResult = DialogResult.None;
                return;
            }
            // Reached only when every reference and work folder check has passed.
            this.DialogResult = DialogResult.OK;
        }
    }
}
