/*
 * Runs one document command (add, view, edit, download, checkout, checkin, cancel checkout or
 * delete) over a list of managed paths on a background worker while a progress dialog is shown.
 * The caller fills FileList, OpenList, CommandType and ExecType, then calls ShowDialog, which
 * first collects command options through showExecOptionDialog and saves them to
 * MainForm.UserSetting. When the form appears, the Shown handler expands FileList with related
 * files through PreProgressForm, optionally lets the user trim it in RelationListForm, and starts
 * the worker. DoWork dispatches on CommandType, ProgressChanged advances the bar, and
 * RunWorkerCompleted sets OK or Abort and closes the form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CsSearchManager.Common;
using CsSearchManager.Control;

namespace CsSearchManager.Form
{
	/// <summary>
	/// 実行進捗フォーム
	/// </summary>
	public partial class ExecProgressForm : System.Windows.Forms.Form
	{
		/// <summary>ファイルリスト(追加時に利用)</summary>
		public List<string> FileList = new List<string>();
		/// <summary>オープン対象ファイルリスト(追加/編集時に利用)</summary>
		public List<string> OpenList = new List<string>();

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ExecProgressForm()
		{
			InitializeComponent();
			// ダプルバッファリングを有効(DoubleBufferedプロパティでは効果がない)
			this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
			// ResizeRedraw repaints the whole client area on every resize rather than only the
			// newly exposed part.
			this.SetStyle(ControlStyles.ResizeRedraw, true);
		}

		/// <summary>
		/// 実行タイプ
		/// </summary>
		public ManageData.eDataType ExecType
		{
			// The execution type lives on the worker object, not on the form, so the worker
			// carries it and getRelationList can pass it on to PreProgressForm.
			get { return this.BGWorker_ExecProgress.ExecType; }
			set { this.BGWorker_ExecProgress.ExecType = value; }
		}
		/// <summary>文書実行コマンドタイプ</summary>
		public Common.eCommandType CommandType;

		/// <summary>
		/// 処理実行
		/// </summary>
		/// <param name="owner">親オブジェクト</param>
		/// <returns>DialogResultの値</returns>
		/// <remarks>
		/// FileList格納済みのリストを処理する
		/// </remarks>
		public DialogResult ShowDialog(IWin32Window owner)
		{
			// 処理対象なし
			if (this.FileList.Count == 0)
			{
				// With nothing to process, neither the option dialog nor the form is shown. This
				// method hides rather than overrides Form.ShowDialog, so the check runs only when
				// it is called through an ExecProgressForm reference.
				return System.Windows.Forms.DialogResult.Cancel;
			}

			// コマンド実行オプションの準備
			if (this.showExecOptionDialog(owner) == false)
			{
				// False means the user cancelled the option dialog, an item failed validation, or
				// every edit target was opened directly without a checkout.
				return System.Windows.Forms.DialogResult.Cancel;
			}

			// The designer sets Opacity to 0, so the form stays invisible until the Shown handler
			// has started the worker.
			return base.ShowDialog(owner);
		}

		#region 画面イベント処理

		/// <summary>
		/// [表示]完了時イベント処理
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト</param>
		/// <param name="e">イベント引数</param>
		private void ExecProgressForm_Shown(object sender, EventArgs e)
		{
			// The previous cursor is restored in the finally block, so every early return also
			// resets it.
			Cursor beforCursor = Utility.SetCursor(Cursors.WaitCursor);
			try
			{
				// 実行対象なし
				if (this.FileList.Count == 0)
				{
					// FileList is checked again because showExecOptionDialog removes entries from
					// it for edit commands.
					this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
					this.Close();
					return;
				}

				// リストの作成
				List<string> files = new List<string>();
				// The lookup works on a copy, so FileList keeps its original count for the
				// comparison that decides whether to show the relation dialog.
				files.AddRange(this.FileList);

				// 関連情報の取得
				if (this.getRelationList(this, ref files) == false)
				{
					// Clearing FileList lets the caller see that nothing was processed after the
					// pre-progress step was cancelled.
					this.FileList.Clear();
					this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
					this.Close();
					return;
				}
				// 文書コマンド+ビュー以外かつユーザ設定のダイアログ非表示が偽のとき
				if ((this.ExecType != ManageData.eDataType.eView) && (files.Count > this.FileList.Count) && (MainForm.UserSetting.Hide_RelationList == false))
				{
					// The selection dialog appears only when the lookup added related files. For
					// example, 3 selected paths that grow to 5 show the dialog, while 3 that stay
					// 3 skip it.
					if (this.showRelationListDialog(this, ref files) == false)
					{
						this.FileList.Clear();
						this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
						this.Close();
						return;
					}
				}
				// The user may have unchecked every entry in the relation dialog.
				if (files.Count == 0)
				{
					this.FileList.Clear();
					this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
					this.Close();
					return;
				}
				// 関連情報格納済みのリストに差し替える
				this.FileList.Clear();
				// From here on FileList is the final work list. The bar maximum equals its count,
				// and each progress report at zero percent moves the bar one step.
				this.FileList.AddRange(files);

				// プログレスバーの設定
				this.Status_ProgressBar.Maximum = this.FileList.Count;

				// バックグラウンド処理開始
				this.BGWorker_ExecProgress.RunWorkerAsync(this.FileList);

				// 表示(ちらつき防止)
				if (1.0 != this.Opacity)
				{
					// Opacity is raised only after the worker has started, so the form does not
					// flash while the earlier dialogs are shown.
					this.Opacity = 1.0;
				}
			}
			finally
			{
				Utility.SetCursor(beforCursor);
			}
		}

		/// <summary>
		/// [中止]ボタンクリック時イベント処理
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト</param>
		/// <param name="e">イベント引数</param>
		private void Cancel_Button_Click(object sender, EventArgs e)
		{
			// If the user declines, nothing changes and the worker keeps running.
			if (Utility.ShowQuestionMessage(this, Properties.Resources.MESSAGE_ABORT_EXECUTE) == false)
			{
				return;
			}
			// CancelAsync only sets CancellationPending. DoWork checks it before each item, so the
			// item in progress still finishes. A disabled button is also how FormClosing tells
			// that the abort was confirmed.
			this.BGWorker_ExecProgress.CancelAsync();
			this.Cancel_Button.Enabled = false;
			this.DialogResult = System.Windows.Forms.DialogResult.Abort;
			// Since the button is now disabled, the FormClosing handler does not cancel this
			// close.
			this.Close();
		}

		#endregion

		#region 内部メソッド

		/// <summary>
		/// タイトルバーに表示するテキストを取得する
		/// </summary>
		/// <returns>タイトルバーに表示するテキスト</returns>
		protected string getFormTitle()
		{
			// View uses the download title and Edit the checkout title. eNone, and any value not
			// listed, gets an empty title.
			switch (this.CommandType)
			{
				case Common.eCommandType.eAdd:
					return Properties.Resources.FORMTITLE_ADD;
				case Common.eCommandType.eEdit:
					return Properties.Resources.FORMTITLE_CHECKOUT;
				case Common.eCommandType.eView:
					return Properties.Resources.FORMTITLE_DOWNLOAD;
				case Common.eCommandType.eDownload:
					return Properties.Resources.FORMTITLE_DOWNLOAD;
				case Common.eCommandType.eCheckout:
					return Properties.Resources.FORMTITLE_CHECKOUT;
				case Common.eCommandType.eCheckin:
					return Properties.Resources.FORMTITLE_CHECKIN;
				case Common.eCommandType.eCancelCheckout:
					return Properties.Resources.FORMTITLE_CANCEL;
				case Common.eCommandType.eDelete:
					return Properties.Resources.FORMTITLE_DELETE;
			}
			return "";
		}

		/// <summary>
		/// 分割リストのオプション設定ダイアログを表示する
		/// </summary>
		/// <param name="owner">親オブジェクト</param>
		/// <returns>真=OK/偽=中止</returns>
		protected bool showExecOptionDialog(IWin32Window owner)
		{
			// 親フォルダタイトルの準備
			string title = "";
			// Folder names and work folder names are each joined with ", " for display in the
			// option dialog.
			string comment = "";
			// Used only as a set of lower-cased folder paths, so each folder is listed once. For
			// example, two files in the same folder add that folder name once.
			Hashtable allowList = new Hashtable();
			foreach (string path in this.FileList)
			{
				// Paths with no managed data are skipped silently.
				ManageData.Data temp = MainForm.ManageData.GetDataEx(path);
				if (temp == null)
				{
					continue;
				}
				if (temp.IsInvalid)
				{
					Utility.ShowErrorMessage(MainForm.Instance, string.Format(Properties.Resources.MESSAGE_ERROR_EXECMGRDATA, path));
					// One invalid item aborts the whole command before any dialog is shown.
					return false;
				}
				// 文書コマンド+削除以外で検索専用フォルダは除く
				if ((this.CommandType != Common.eCommandType.eNone) && (this.CommandType != Common.eCommandType.eDelete) && (temp.IsSearchOnly == true))
				{
					// Apart from delete and eNone, a command on a search-only item is refused as a
					// whole.
					Utility.ShowErrorMessage(MainForm.Instance, string.Format(Properties.Resources.MESSAGE_ERROR_NOTWORKFOLDER, path));
					return false;
				}
				if (temp.DataType != ManageData.Data.eDataType.eFolder)
				{
					// A file contributes its parent folder. A file without a parent adds no name.
					temp = temp.Parent;
					if (temp == null)
					{
						continue;
					}
				}
				string key = temp.SrcPath.ToLower();
				if (allowList.Contains(key) == false)
				{
					string folder;
					string workfolder;
					// If the folder path cannot be resolved, the key is still marked as seen but
					// adds no names.
					if (MainForm.SystemSetting.GetFolderPath(temp.SrcPath, out folder, out workfolder) == true)
					{
						title += (0 < title.Length ? ", " : "") + folder;
						comment += (0 < comment.Length ? ", " : "") + workfolder;
					}
					allowList.Add(key, null);
				}
			}

			// ユーザ設定に応じて設定ダイアログを表示
			DialogResult answer = System.Windows.Forms.DialogResult.OK;
			// Each dialog is skipped when its Hide flag is set, and the options saved earlier are
			// reused. Add, delete and eNone show no dialog, so answer stays OK.
			switch (this.CommandType)
			{
				case Common.eCommandType.eView:
				case Common.eCommandType.eDownload:
					{
						if (MainForm.UserSetting.Hide_Download == true)
						{
							return true;
						}
						DownloadForm frm = new DownloadForm();
						try
						{
							// フォルダ名/作業フォルダ名割り当て
							frm.SrcFolder = title;
							frm.WorkFolder = comment;
							answer = frm.ShowDialog(owner);
							if (answer == System.Windows.Forms.DialogResult.OK)
							{
								// On OK, choices are saved to user settings. Readonly is the
								// inverse of WriteFile, and Hide_Download is the inverse of
								// ShowAgain.
								MainForm.UserSetting.ReferenceFile = frm.ReferenceFile;
								MainForm.UserSetting.LinkFile = frm.LinkFile;
								MainForm.UserSetting.Readonly = frm.WriteFile == false;
								MainForm.UserSetting.Hide_Download = frm.ShowAgain == false;
							}
						}
						finally
						{
							if (frm != null)
							{
								frm.Dispose();
							}
						}
					}
					break;
				// Edit shares the checkout option dialog.
				case Common.eCommandType.eEdit:
				case Common.eCommandType.eCheckout:
					{
						// ユーザ設定を見る
						if (MainForm.UserSetting.Hide_Checkout == true)
						{
							return true;
						}
						// 編集コマンドの特殊処理
						if (this.CommandType == Common.eCommandType.eEdit)
						{
							// チェックアウト対象がすべてチェックアウト自身なら、最新化コマンドの問い合わせを行わない
							bool allCheckoutMySelf = true;
							// The loop iterates over a copy because OpenList is modified inside
							// it.
							foreach (string RealPath in this.OpenList.ToArray())
							{
								ManageData.Data md = MainForm.ManageData.GetDataEx(RealPath);
								if ((md != null) && (md.IsCheckoutMySelf == true) && (FileIO.IsExists(md.WorkPath) == true))
								{
									// A file already checked out by this user whose work file
									// exists is opened directly. A warning result is recorded and
									// the path is removed from both lists, so it is not checked
									// out again.
									md.Open(false);
									md.Result = new ManageData.DataResult(ManageData.eResultStatus.eWarning, Properties.Resources.MESSAGE_INFO_SKIP_CHECKOUT);
									this.OpenList.Remove(RealPath);
									this.FileList.Remove(RealPath);
									continue;
								}
								allCheckoutMySelf = false;
							}
							if (allCheckoutMySelf == true)
							{
								// Returning false makes ShowDialog return Cancel, even though the
								// files were already opened. An empty OpenList also leaves the
								// flag true and ends here.
								return false;
							}
						}
						CheckoutForm frm = new CheckoutForm();
						try
						{
							// フォルダ名/作業フォルダ名割り当て
							frm.SrcFolder = title;
							frm.WorkFolder = comment;
							answer = frm.ShowDialog(owner);
							if (answer == System.Windows.Forms.DialogResult.OK)
							{
								MainForm.UserSetting.ReferenceFile = frm.ReferenceFile;
								MainForm.UserSetting.LinkFile = frm.LinkFile;
								MainForm.UserSetting.Copy = frm.Copy;
								MainForm.UserSetting.Comment_Checkout = frm.Comment;
								MainForm.UserSetting.Hide_Checkout = frm.ShowAgain == false;
							}
						}
						finally
						{
							if (frm != null)
							{
								frm.Dispose();
							}
						}
					}
					break;
				case Common.eCommandType.eCheckin:
					{
						if (MainForm.UserSetting.Hide_Checkin == true)
						{
							return true;
						}
						CheckinForm frm = new CheckinForm();
						try
						{
							// フォルダ名/作業フォルダ名割り当て
							frm.SrcFolder = title;
							frm.WorkFolder = comment;
							answer = frm.ShowDialog(owner);
							if (answer == System.Windows.Forms.DialogResult.OK)
							{
								MainForm.UserSetting.ReferenceFile = frm.ReferenceFile;
								MainForm.UserSetting.LinkFile = frm.LinkFile;
								MainForm.UserSetting.KeepCheckout = frm.KeepCheckout;
								MainForm.UserSetting.Comment_Checkin = frm.Comment;
								MainForm.UserSetting.Hide_Checkin = frm.ShowAgain == false;
							}
						}
						finally
						{
							if (frm != null)
							{
								frm.Dispose();
							}
						}
					}
					break;
				case Common.eCommandType.eCancelCheckout:
					{
						if (MainForm.UserSetting.Hide_CancelCheckout == true)
						{
							return true;
						}
						CancelCheckoutForm frm = new CancelCheckoutForm();
						try
						{
							// フォルダ名/作業フォルダ名割り当て
							frm.SrcFolder = title;
							frm.WorkFolder = comment;
							answer = frm.ShowDialog(owner);
							if (answer == System.Windows.Forms.DialogResult.OK)
							{
								MainForm.UserSetting.ReferenceFile = frm.ReferenceFile;
								MainForm.UserSetting.LinkFile = frm.LinkFile;
								MainForm.UserSetting.Hide_CancelCheckout = frm.ShowAgain == false;
							}
						}
						finally
						{
							if (frm != null)
							{
								frm.Dispose();
							}
						}
					}
					break;
			}

			// Commands that show no dialog return true because answer keeps its OK default.
			return answer == System.Windows.Forms.DialogResult.OK;
		}

		/// <summary>
		/// 関連ファイルのリストを指定リストに格納する(プログレスフォーム)
		/// </summary>
		/// <param name="owner">親オブジェクト</param>
		/// <param name="relations">取得関連ファイル(引数指定のListObjectは初期化して使われる)</param>
		/// <returns>真=成功/偽=失敗</returns>
		protected bool getRelationList(IWin32Window owner, ref List<string> relations)
		{
			// PreProgressForm gets the same command, execution type, list and worker options. Its
			// resulting FileList replaces relations. Only a Cancel result counts as failure, and
			// on failure relations is cleared.
			using (PreProgressForm frm = new PreProgressForm())
			{
				frm.CommandType = this.CommandType;
				frm.ExecType = this.ExecType;
				frm.FileList.AddRange(relations);
				frm.CopyOptionFrom(this.BGWorker_ExecProgress);
				if (frm.ShowDialog(owner) == System.Windows.Forms.DialogResult.Cancel)
				{
					relations.Clear();
					return false;
				}
				relations.Clear();
				relations.AddRange(frm.FileList);
			}
			return true;
		}

		/// <summary>
		/// 関連ファイルのリストを指定リストに格納する(選択ダイアログ)
		/// </summary>
		/// <param name="owner">親オブジェクト</param>
		/// <param name="relations">取得関連ファイル(引数指定のListObjectは初期化して使われる)</param>
		/// <returns>真=成功/偽=失敗</returns>
		protected bool showRelationListDialog(IWin32Window owner, ref List<string> relations)
		{
			// The dialog is owned by this form, not by the owner argument. Hide_RelationList is
			// saved only when the dialog ends with OK.
			using (RelationListForm frm = new RelationListForm())
			{
				// 親と文書コマンドを合わせる
				frm.CommandType = this.CommandType;
				// 親とタイトルを合わせる
				frm.Text = this.getFormTitle();
				// 現在のリストをフォームに
				frm.FileList.AddRange(relations);
				// ダイアログ表示と取消対応
				if (frm.ShowDialog(this) != System.Windows.Forms.DialogResult.OK)
				{
					return false;
				}
				// 非表示フラグを反映
				MainForm.UserSetting.Hide_RelationList = (frm.ShowAgain == false);
				// 選択結果をリストに反映
				relations.Clear();
				relations.AddRange(frm.FileList);
			}
			return true;
		}

		#endregion

		#region バックグラウンド処理

		/// <summary>
		/// BackgroundWorker DoWork イベント処理
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト</param>
		/// <param name="e">イベント引数</param>
		/// <remarks>
		/// バックグランド処理で処理するべき内容を記述する。
		/// 他スレッドで動作するので、フォーム等の GUI コントロール
		/// を触る処理は描かないこと
		/// </remarks>
		private void BGWorker_ExecProgress_DoWork(object sender, DoWorkEventArgs e)
		{
			// This runs on the worker thread. The three early returns end the work with no cancel
			// flag set, so RunWorkerCompleted reports OK.
			BackgroundWorkerForward worker = sender as BackgroundWorkerForward;
			if (worker == null)
			{
				return;
			}
			// 引数の取得
			List<string> realPathList = e.Argument as List<string>;
			if (realPathList == null)
			{
				return;
			}
			if (realPathList.Count == 0)
			{
				return;
			}

			// Each branch stops at the first pending cancel or failed operation by setting
			// e.Cancel, which RunWorkerCompleted reports as Abort. Paths without managed data are
			// skipped.
			switch (this.CommandType)
			{
				case Common.eCommandType.eAdd:
				{
					// オープン対象なし
					if (this.OpenList.Count == 0)
					{
						// Add uses the first OpenList entry as the target, and every path is added
						// through it.
						return;
					}
					ManageData.Data firstData = MainForm.ManageData.GetDataEx(this.OpenList[0]);
					if (firstData == null)
					{
						return;
					}
					// 追加処理結果の初期化
					firstData.InitResult();
					// 追加処理
					foreach (string realpath in realPathList)
					{
						if (worker.CancellationPending == true)
						{
							e.Cancel = true;
							return;
						}
						// 追加処理
						if (firstData.Add(worker, realpath) == false)
						{
							// A failed add stops the remaining paths.
							e.Cancel = true;
							return;
						}
					}
				} break;
				// Every path is downloaded first, then each OpenList entry is opened. Empty
				// entries are skipped, and opening happens only after all downloads succeed.
				case Common.eCommandType.eView:
				{
					// 元から1本の操作
					foreach (string realPath in realPathList)
					{
						ManageData.Data mgrData = MainForm.ManageData.GetDataEx(realPath);
						if (mgrData != null)
						{
							if (worker.CancellationPending == true)
							{
								e.Cancel = true;
								return;
							}
							if (mgrData.Download(worker) == false)
							{
								e.Cancel = true;
								return;
							}
						}
					}
					// OpenList is read here from the worker thread, so the UI thread must not
					// modify it while the worker runs.
					foreach (string realPath in this.OpenList)
					{
						if (realPath.Length == 0)
						{
							continue;
						}
						ManageData.Data mgrData = MainForm.ManageData.GetDataEx(realPath);
						if (mgrData != null)
						{
							mgrData.Open(false);
						}
					}
				} break;
				// Edit checks out each path and then opens the OpenList entries, like view but
				// with a checkout instead of a download.
				case Common.eCommandType.eEdit:
				{
					// 取り出し(作業ファイル最新化指定あり)
					foreach (string realPath in realPathList)
					{
						ManageData.Data mgrData = MainForm.ManageData.GetDataEx(realPath);
						if (mgrData != null)
						{
							if (worker.CancellationPending == true)
							{
								e.Cancel = true;
								return;
							}
							if (mgrData.Checkout(worker) == false)
							{
								e.Cancel = true;
								return;
							}
							// 該当アイテムの再描画
							MainForm.Instance.FileListViewMgr.RedrawItem(mgrData.SrcPath);
						}
					}
					foreach (string realPath in this.OpenList)
					{
						if (realPath.Length == 0)
						{
							continue;
						}
						ManageData.Data mgrData = MainForm.ManageData.GetDataEx(realPath);
						if (mgrData != null)
						{
							mgrData.Open(false);
						}
					}
				} break;
				// Download only fetches the files and opens nothing.
				case Common.eCommandType.eDownload:
				{
					// データ展開
					foreach (string realPath in realPathList)
					{
						ManageData.Data mgrData = MainForm.ManageData.GetDataEx(realPath);
						if (mgrData != null)
						{
							if (worker.CancellationPending == true)
							{
								e.Cancel = true;
								return;
							}
							if (mgrData.Download(worker) == false)
							{
								e.Cancel = true;
								return;
							}
						}
					}
				} break;
				// Each successful checkout refreshes that item's row in the main list.
				case Common.eCommandType.eCheckout:
				{
					// 取り出し
					foreach (string realPath in realPathList)
					{
						ManageData.Data mgrData = MainForm.ManageData.GetDataEx(realPath);
						if (mgrData != null)
						{
							if (worker.CancellationPending == true)
							{
								e.Cancel = true;
								return;
							}
							if (mgrData.Checkout(worker) == false)
							{
								e.Cancel = true;
								return;
							}
							// 該当アイテムの再描画
							MainForm.Instance.FileListViewMgr.RedrawItem(mgrData.SrcPath);
						}
					}
				} break;
				// Checkin refreshes each item's row after it succeeds.
				case Common.eCommandType.eCheckin:
				{
					// 返却
					foreach (string realPath in realPathList)
					{
						ManageData.Data mgrData = MainForm.ManageData.GetDataEx(realPath);
						if (mgrData != null)
						{
							if (worker.CancellationPending == true)
							{
								e.Cancel = true;
								return;
							}
							if (mgrData.Checkin(worker) == false)
							{
								e.Cancel = true;
								return;
							}
							// 該当アイテムの再描画
							MainForm.Instance.FileListViewMgr.RedrawItem(mgrData.SrcPath);
						}
					}
				} break;
				// Cancel checkout refreshes each item's row after it succeeds.
				case Common.eCommandType.eCancelCheckout:
				{
					// 取消
					foreach (string realPath in realPathList)
					{
						ManageData.Data mgrData = MainForm.ManageData.GetDataEx(realPath);
						if (mgrData != null)
						{
							if (worker.CancellationPending == true)
							{
								e.Cancel = true;
								return;
							}
							if (mgrData.CancelCheckout(worker) == false)
							{
								e.Cancel = true;
								return;
							}
							// 該当アイテムの再描画
							MainForm.Instance.FileListViewMgr.RedrawItem(mgrData.SrcPath);
						}
					}
				} break;
				// Delete stops at the first failed item. Items already deleted stay deleted.
				case Common.eCommandType.eDelete:
				{
					// 削除
					foreach (string realPath in realPathList)
					{
						ManageData.Data mgrData = MainForm.ManageData.GetDataEx(realPath);
						if (mgrData != null)
						{
							if (worker.CancellationPending == true)
							{
								e.Cancel = true;
								return;
							}
							if (mgrData.Delete(worker) == false)
							{
								e.Cancel = true;
								return;
							}
						}
					}
				} break;
			}
		}

		/// <summary>
		/// BackgroundWorker ProgressChanged イベント処理
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト</param>
		/// <param name="e">イベント引数</param>
		/// <remarks>
		/// プログレスバーUIの更新を行なう
		/// </remarks>
		private void BGWorker_ExecProgress_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			// Only reports at zero percent are handled, and each one moves the bar one step. Such
			// reports must carry a non-null UserState, which becomes the label text. Reports at
			// any other percentage are ignored.
			if (e.ProgressPercentage == 0)
			{
				// UIスレッドで Label を操作
				this.Status_Label.Text = e.UserState.ToString();
				this.Status_ProgressBar.PerformStep();
			}
		}

		/// <summary>
		/// BackgroundWorker RunWorkerCompleted イベント処理
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト</param>
		/// <param name="e">イベント引数</param>
		private void BGWorker_ExecProgress_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Cancelled is true both after a confirmed abort and after a failure that set
			// e.Cancel, so both give Abort.
			if ((e.Cancelled == false) && (e.Error == null))
			{
				this.DialogResult = System.Windows.Forms.DialogResult.OK;
				// The bar is filled on success because skipped items never report progress and
				// would leave it short.
				this.Status_ProgressBar.Value = this.Status_ProgressBar.Maximum;
			}
			else
			{
				this.DialogResult = System.Windows.Forms.DialogResult.Abort;
			}
			// Update repaints the bar before the form closes.
			this.Status_ProgressBar.Update();
			this.Close();
		}

		#endregion

		/// <summary>
		/// [閉じる]前イベント処理
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト</param>
		/// <param name="e">イベント引数</param>
		/// <remarks>
		/// バックグランド処理の完了を待たないように、事前に処理中止する
		/// </remarks>
		private void ExecProgressForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// A close while the worker is busy, for example from the title bar, goes through the
			// same confirmation as the Cancel button. When RunWorkerCompleted calls Close, the
			// worker is no longer busy, so that close goes straight through.
			if (this.BGWorker_ExecProgress.IsBusy == true)
			{
				// 中断ボタンを押した処理とする
				this.Cancel_Button.PerformClick();
				// An enabled button means the user declined the abort, so the close is cancelled.
				if (this.Cancel_Button.Enabled == true)
				{
					e.Cancel = true;
				}
			}
		}
	}
}
