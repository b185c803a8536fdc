/*
 * Shows the application's modal message boxes and task dialogs, and turns the user's choice into a
 * bool, a TaskDialogResult or an OverwriteResult. Each public method first checks whether the main
 * form reports InvokeRequired. If it does, the method calls itself again through
 * MainForm.Instance.Invoke with a matching private delegate, and the caller's thread blocks until
 * the dialog closes. On the UI thread it builds and shows the dialog directly. The task dialogs
 * are built from command links whose click handlers close the dialog with a chosen
 * TaskDialogResult, which Show then returns; the overwrite dialogs also map that result and the
 * footer check box onto an OverwriteResult.
 */
using System;
using System.Windows.Forms;
using Microsoft.WindowsAPICodePack.Dialogs;

namespace SearchManager.Dialog
{
	// MessageBox TaskDialogでのラッパー。
	public class MessageTaskDialog
	{
		//-----------------------------------------------
		#region ◆デリゲート定義

		private delegate void ShowWarningMessageDelegate(System.Windows.Forms.IWin32Window owner, string message);
		/// <summary>
		/// Each delegate has the same parameters and return type as the public method of the
		/// matching name, so that method can wrap itself and pass itself to Invoke. The return type
		/// is what Invoke hands back, boxed as object.
		/// </summary>
		private delegate void ShowErrorMessageDelegate(System.Windows.Forms.IWin32Window owner, string message);
		private delegate void ShowInfomationMessageDelegate(System.Windows.Forms.IWin32Window owner, string message);
		private delegate bool ShowQuestionMessageDelegate(System.Windows.Forms.IWin32Window owner, string message);
		/// <summary>
		/// Has the same signature as the previous delegate, but is its own type so
		/// ShowQuestionMessageDefaultNo can wrap itself.
		/// </summary>
		private delegate bool ShowQuestionMessageDelegateDefaultNo(System.Windows.Forms.IWin32Window owner, string message);

		/// <summary>
		/// These three return the TaskDialogResult that the wrapped method gets from
		/// TaskDialog.Show.
		/// </summary>
		private delegate TaskDialogResult ShowOpenContinueAbortDelegate(System.Windows.Forms.IWin32Window owner, string filepath);
		private delegate TaskDialogResult ShowOpenRetrySkipDelegate(System.Windows.Forms.IWin32Window owner, string filepath, string refpath);
		private delegate TaskDialogResult ShowRetryMessageDelegate(System.Windows.Forms.IWin32Window owner, string message);

		/// <summary>
		/// These return the OverwriteResult built by the two overwrite dialogs, so the worker
		/// thread receives the user's choice and the check box state.
		/// </summary>
		private delegate SearchManager.ManageData.OverwriteResult ShowSrcFileOverwriteMessageDelegate(System.Windows.Forms.IWin32Window owner, string filepath);
		private delegate SearchManager.ManageData.OverwriteResult ShowWorkFileOverwriteMessageDelegate(System.Windows.Forms.IWin32Window owner, string filepath, SearchManager.Common.eCommandType cmdtype, bool writablemode);

		#endregion

		//-----------------------------------------------
		#region ◆ マネージダイアログ

		/// <summary>
		/// 警告ダイアログ表示
		/// </summary>
		public static void ShowWarningMessage(System.Windows.Forms.IWin32Window owner, string message)
		{
			// 呼び出し元スレッドが異なっていたときは、
			// デリゲートを使用する。
			if (MainForm.Instance.InvokeRequired)
			{
				// Invoke runs this same method on the UI thread, where InvokeRequired is false, so
				// the second call takes the else branch.
				MainForm.Instance.Invoke(
					new ShowWarningMessageDelegate(ShowWarningMessage), new object[] { owner, message });
			}
			else
			{
				// The title is always the application's product name. There is only an OK button,
				// so nothing needs to be returned.
				System.Windows.Forms.MessageBox.Show(owner, message, System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// エラーダイアログ表示
		/// </summary>
		public static void ShowErrorMessage(System.Windows.Forms.IWin32Window owner, string message)
		{
			// 呼び出し元スレッドが異なっていたときは、
			// デリゲートを使用する。
			if (MainForm.Instance.InvokeRequired)
			{
				// Re-enters this method on the UI thread and waits there, as in
				// ShowWarningMessage.
				MainForm.Instance.Invoke(
					new ShowErrorMessageDelegate(ShowErrorMessage), new object[] { owner, message });
			}
			else
			{
				// Same as the warning box except for the error icon.
				System.Windows.Forms.MessageBox.Show(owner, message, System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// 情報ダイアログ表示
		/// </summary>
		public static void ShowInfomationMessage(System.Windows.Forms.IWin32Window owner, string message)
		{
			// 呼び出し元スレッドが異なっていたときは、
			// デリゲートを使用する。
			if (MainForm.Instance.InvokeRequired)
			{
				MainForm.Instance.Invoke(
					new ShowInfomationMessageDelegate(ShowInfomationMessage), new object[] { owner, message });
			}
			else
			{
				// Same as the warning box except for the information icon.
				System.Windows.Forms.MessageBox.Show(owner, message, System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// 質問ダイアログ表示（選択必須）
		/// </summary>
		/// <returns></returns>
		public static bool ShowQuestionMessage(System.Windows.Forms.IWin32Window owner, string message)
		{
			// 呼び出し元スレッドが異なっていたときは、
			// デリゲートを使用する。
			if (MainForm.Instance.InvokeRequired)
			{
				// Invoke returns the re-entered call's bool boxed as object, so it is unboxed
				// here.
				return (bool)MainForm.Instance.Invoke(
					new ShowQuestionMessageDelegate(ShowQuestionMessage), new object[] { owner, message });
			}
			else
			{
				// Only a Yes answer returns true; any other DialogResult yields false.
				return System.Windows.Forms.MessageBox.Show(owner, message, System.Windows.Forms.Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
			}
		}

		/// <summary>
		/// 質問ダイアログ表示（選択必須,ボタン位置逆）
		/// </summary>
		/// <returns></returns>
		public static bool ShowQuestionMessageDefaultNo(System.Windows.Forms.IWin32Window owner, string message)
		{
			// 呼び出し元スレッドが異なっていたときは、
			// デリゲートを使用する。
			if (MainForm.Instance.InvokeRequired)
			{
				return (bool)MainForm.Instance.Invoke(
					new ShowQuestionMessageDelegateDefaultNo(ShowQuestionMessageDefaultNo), new object[] { owner, message });
			}
			else
			{
				// Same as ShowQuestionMessage, except that Button2 (No) is the default button, so
				// confirming without moving focus answers No and returns false.
				return System.Windows.Forms.MessageBox.Show(owner, message, System.Windows.Forms.Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes;
			}
		}

		#endregion

		//-----------------------------------------------
		#region ◆ 不正ファイルお知らせダイアログ

		/// <summary>
		/// 不正ファイル通知ダイアログ表示（フォルダを開く／続ける／中止）
		/// </summary>
		/// <returns></returns>
		public static TaskDialogResult ShowOpenContinueAbort(System.Windows.Forms.IWin32Window owner, string filepath)
		{
			// 呼び出し元スレッドが異なっていたときは、
			// デリゲートを使用する。
			if (MainForm.Instance.InvokeRequired)
			{
				// Unboxes the TaskDialogResult produced by the UI-thread call.
				return (TaskDialogResult)MainForm.Instance.Invoke(
					new ShowOpenContinueAbortDelegate(ShowOpenContinueAbort), new object[] { owner, filepath });
			}
			TaskDialogResult res;

			// The dialog is disposed when the using block ends, which is after Show has returned;
			// res is declared outside the block so its value outlives it.
			using (TaskDialog retrydlg = new TaskDialog())
			{
				// owner.Handle is dereferenced here, so owner must not be null; the dialog is
				// parented to that window.
				retrydlg.OwnerWindowHandle = owner.Handle;
				retrydlg.Caption = SearchManager.Properties.Resources.DIALOG_CONTINUE_CAPTION; 
				retrydlg.InstructionText = SearchManager.Properties.Resources.MESSAGE_WARNING_SWDEADLINK;
				retrydlg.Text = filepath;

				var open1 = new TaskDialogCommandLink("OpenFolder", SearchManager.Properties.Resources.DIALOG_OPENFOLDER_BUTTON);
				// On success this opens the folder, shows the reference tab page and closes with
				// Cancel, the same result the abort link gives, so the caller sees both as Cancel.
				// If either call throws a SystemException, the error box is shown and the dialog
				// stays open for another choice.
				open1.Click += (sd, ea) =>
				{
					try
					{
						MainForm.Instance.OpenFolder(filepath);
						// Reference Pageを表示する。
						MainForm.Instance.ShowReferenceTabPage();
						retrydlg.Close(TaskDialogResult.Cancel);
					}
					catch (System.SystemException e)
					{
						// This handler runs on the UI thread inside the dialog's message loop, so
						// ShowErrorMessage shows its box directly without Invoke.
						ShowErrorMessage(owner, e.Message);
					}
				};
				retrydlg.Controls.Add(open1);

				// The continue link closes the dialog with Ok, the only path in this dialog that
				// yields Ok.
				var retry = new TaskDialogCommandLink("Retry", SearchManager.Properties.Resources.DIALOG_CONTINUE_BUTTON);
				retry.Click += (sd, ea) =>
				{
					retrydlg.Close(TaskDialogResult.Ok);
				};
				retrydlg.Controls.Add(retry);

				var cancel = new TaskDialogCommandLink("Skip", SearchManager.Properties.Resources.DIALOG_ABORT_BUTTON);
				// The abort link is the default command link, and it closes with Cancel.
				cancel.Default = true;
				cancel.Click += (sd, ea) =>
				{
					retrydlg.Close(TaskDialogResult.Cancel);
				};
				retrydlg.Controls.Add(cancel);

				// Show blocks until a handler calls Close, then returns the value passed to Close.
				res = retrydlg.Show();
			}

			return res;
		}

		/// <summary>
		/// 不正ファイル通知ダイアログ表示（開く／フォルダを開く／再試行／スキップ）
		/// </summary>
		/// <param name="owner"></param>
		/// <param name="filepath">ファイル</param>
		/// <param name="refpath">ファイルを参照している配置先ファイル</param>
		/// <returns></returns>
		public static TaskDialogResult ShowOpenRetrySkip(System.Windows.Forms.IWin32Window owner, string filepath, string refpath)
		{
			// 呼び出し元スレッドが異なっていたときは、
			// デリゲートを使用する。
			if (MainForm.Instance.InvokeRequired)
			{
				return (TaskDialogResult)MainForm.Instance.Invoke(
					new ShowOpenRetrySkipDelegate(ShowOpenRetrySkip), new object[] { owner, filepath, refpath });
			}
			TaskDialogResult res;

			using (TaskDialog retrydlg = new TaskDialog())
			{
				retrydlg.OwnerWindowHandle = owner.Handle;
				retrydlg.Caption = SearchManager.Properties.Resources.DIALOG_RETRY_CAPTION;
				retrydlg.InstructionText = SearchManager.Properties.Resources.MESSAGE_ERROR_GENERAL;
				// The resource is used as a format string. Argument 0 is filepath. Argument 1 is
				// the name returned by Utility.GetName(refpath) when refpath is non-empty, and an
				// empty string otherwise.
				retrydlg.Text = string.Format(SearchManager.Properties.Resources.MASSAGE_ERROR_SWREPLACE, filepath,
                        ((refpath.Length > 0)?(SearchManager.Common.Utility.GetName(refpath).PadLeft(1).PadRight(1)):(string.Empty)));

				var open = new TaskDialogCommandLink("Open", SearchManager.Properties.Resources.DIALOG_OPEN_BUTTON);
				// Process.Start with a bare path opens the file through its shell association. If
				// that throws a SystemException, the exception is traced and shell32's
				// OpenAs_RunDLL is run through rundll32 to show the Open With chooser for the
				// file. The dialog stays open in both cases.
				open.Click += (sd, ea) =>
				{
					try
					{
						System.Diagnostics.Process.Start(filepath);
					}
					catch(System.SystemException e)
					{
                        System.Diagnostics.Trace.WriteLine(e.ToString());
						// “shell32.dll”の名前空間 - ファイルを開く関連付けをするには
                        System.Diagnostics.Process.Start("rundll32.exe",
							string.Format("{0},OpenAs_RunDLL {1}",
							System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.System), "shell32.dll"), filepath));
                    }
                };
				retrydlg.Controls.Add(open);

				var open1 = new TaskDialogCommandLink("OpenFolder", SearchManager.Properties.Resources.DIALOG_OPENFOLDER_BUTTON);
				// Opens Explorer on the file through FileIO.OpenExplorer. Unlike the open-folder
				// link of ShowOpenContinueAbort, it does not close the dialog, so the user can
				// still choose Retry or Skip afterwards.
				open1.Click += (sd, ea) =>
				{
					try
					{
						SearchManager.Common.FileIO.OpenExplorer(filepath);
					}
					catch (System.SystemException e)
					{
						ShowErrorMessage(owner, e.Message);
					}
				};
				retrydlg.Controls.Add(open1);

				var retry = new TaskDialogCommandLink("Retry", SearchManager.Properties.Resources.DIALOG_RETRY_BUTTON);
				// Retry is the default command link and closes the dialog with Retry.
				retry.Default = true;
				retry.Click += (sd, ea) =>
				{
					retrydlg.Close(TaskDialogResult.Retry);
				};
				retrydlg.Controls.Add(retry);

				var cancel = new TaskDialogCommandLink("Skip", SearchManager.Properties.Resources.DIALOG_SKIP_BUTTON);
				cancel.Click += (sd, ea) =>
				{
					// Skip closes with No, which is the value callers receive for skipping.
					retrydlg.Close(TaskDialogResult.No);
				};
				retrydlg.Controls.Add(cancel);

				res = retrydlg.Show();
			}

			return res;
		}

		/// <summary>
		/// 不正ファイル通知ダイアログ（再試行／スキップ）
		/// </summary>
		/// <param name="owner"></param>
		/// <param name="message"></param>
		/// <returns></returns>
		public static TaskDialogResult ShowRetryMessage(System.Windows.Forms.IWin32Window owner, string message)
		{
			// 呼び出し元スレッドが異なっていたときは、
			// デリゲートを使用する。
			if (MainForm.Instance.InvokeRequired)
			{
				return (TaskDialogResult)MainForm.Instance.Invoke(
					new ShowRetryMessageDelegate(ShowRetryMessage), new object[] { owner, message });
			}
			// Any exception while building or showing the dialog is traced, and the method then
			// falls through to return No, the same value as Skip.
			try
			{
				using (TaskDialog dialog = new TaskDialog())
				{
					dialog.OwnerWindowHandle = owner.Handle;
					dialog.Caption = System.Windows.Forms.Application.ProductName;
					dialog.InstructionText = SearchManager.Properties.Resources.DIALOG_RETRY_CAPTION;
					dialog.Text = message;
					// Unlike the two dialogs above, this one sets an explicit information icon and
					// uses the product name as its caption.
					dialog.Icon = TaskDialogStandardIcon.Information;

			        var retry = new TaskDialogCommandLink("Retry", SearchManager.Properties.Resources.DIALOG_RETRY_BUTTON);
			        retry.Default = true;
			        retry.Click += (sd, ea) =>
			        {
			            dialog.Close(TaskDialogResult.Retry);
			        };
			        dialog.Controls.Add(retry);

			        var cancel = new TaskDialogCommandLink("Skip", SearchManager.Properties.Resources.DIALOG_SKIP_BUTTON);
			        cancel.Click += (sd, ea) =>
			        {
			            dialog.Close(TaskDialogResult.No);
			        };
			        dialog.Controls.Add(cancel);

			        // Returning from inside the using block still disposes the dialog before the
			        // value reaches the caller.
			        return dialog.Show();
				}
			}
			catch (System.Exception e)
			{
                // Only traced; the exception goes no further than this method.
                System.Diagnostics.Trace.WriteLine(e.ToString());
            }

			return TaskDialogResult.No;
		}

		#endregion

		//-----------------------------------------------
		#region ◆ ファイル上書きダイアログ

		/// <summary>
		/// 上書き確認メッセージボックス
		/// 便宜的にここに記述する。
		/// </summary>
		public static SearchManager.ManageData.OverwriteResult ShowSrcFileOverwriteMessage(
		  System.Windows.Forms.IWin32Window owner, string filepath)
		{
			// 呼び出し元スレッドが異なっていたときは、
			// デリゲートを使用する。
			if (MainForm.Instance.InvokeRequired)
			{
				return (SearchManager.ManageData.OverwriteResult)MainForm.Instance.Invoke(
					new ShowSrcFileOverwriteMessageDelegate(ShowSrcFileOverwriteMessage), new object[] { owner, filepath });
			}

			// Created before the try block, so the caller still gets a result if anything throws.
			// In that case it keeps whatever values OverwriteResult's constructor gives it.
			SearchManager.ManageData.OverwriteResult overwriteresult = new SearchManager.ManageData.OverwriteResult();

			try
			{
				using (TaskDialog dialog = new TaskDialog())
				{
					dialog.OwnerWindowHandle = owner.Handle;
					dialog.Caption = System.Windows.Forms.Application.ProductName;
					dialog.InstructionText = SearchManager.Properties.Resources.DIALOG_OVERWRITE_CAPTION;
					// The resource is used as a format string, with filepath as argument 0.
					dialog.Text = string.Format(SearchManager.Properties.Resources.MESSAGE_CHECKIN_DATE, filepath);
					dialog.Icon = TaskDialogStandardIcon.Information;
					// The standard Cancel button gives the user a way to abort the whole operation
					// besides the two command links.
					dialog.StandardButtons = TaskDialogStandardButtons.Cancel;

			        var open = new TaskDialogCommandLink("Overwrite", SearchManager.Properties.Resources.DIALOG_OVERWRITE1_BUTTON1);
			        // Overwrite is the default command link and closes the dialog with Yes.
			        open.Default = true;
			        open.Click += (sd, ea) =>
			        {
			            dialog.Close(TaskDialogResult.Yes);
			        };
			        dialog.Controls.Add(open);

			        var cancel = new TaskDialogCommandLink("Skip", SearchManager.Properties.Resources.DIALOG_OVERWRITE1_BUTTON2);
			        cancel.Click += (sd, ea) =>
			        {
			            dialog.Close(TaskDialogResult.No);
			        };
			        dialog.Controls.Add(cancel);

			        // The footer check box starts unchecked, and its state is read only after a
			        // Yes or No result.
			        dialog.FooterCheckBoxText = SearchManager.Properties.Resources.DIALOG_PERFORM_CHECK;
			        dialog.FooterCheckBoxChecked = false;

			        TaskDialogResult res = dialog.Show();
			        // Example: ticking the check box and clicking Skip makes Show return No, so
			        // ApplyAllItem becomes true and Option becomes eNotOverwrite. Cancel or Close
			        // sets Option to eAbort and leaves ApplyAllItem at its constructed value. Any
			        // other result leaves overwriteresult as constructed.
			        switch (res)
			        {
			            case TaskDialogResult.Yes:
			                // FooterCheckBoxChecked is a nullable bool, and a null value is
			                // treated as unchecked.
			                overwriteresult.ApplyAllItem = dialog.FooterCheckBoxChecked.GetValueOrDefault(false);
			                overwriteresult.Option = SearchManager.ManageData.OverwriteResult.eOverwriteOption.eOverwrite;
			                break;
			            case TaskDialogResult.No:
			                overwriteresult.ApplyAllItem = dialog.FooterCheckBoxChecked.GetValueOrDefault(false);
			                overwriteresult.Option = SearchManager.ManageData.OverwriteResult.eOverwriteOption.eNotOverwrite;
			                break;
			            case TaskDialogResult.Cancel:
			            case TaskDialogResult.Close:
			                overwriteresult.Option = SearchManager.ManageData.OverwriteResult.eOverwriteOption.eAbort;
			                break;
			        }
				}
			}
			catch (System.Exception e)
			{
                // Traced only; overwriteresult is returned with whatever fields had been set
                // before the failure.
                System.Diagnostics.Trace.WriteLine(e.ToString());
            }

			return overwriteresult;
		}

		/// <summary>
		/// 上書き確認メッセージボックス
		/// 便宜的にここに記述する。
		/// </summary>
		public static SearchManager.ManageData.OverwriteResult ShowWorkFileOverwriteMessage(
		  System.Windows.Forms.IWin32Window owner, string filepath,
		  SearchManager.Common.eCommandType cmdtype,
		  bool writablemode)
		{
			// 呼び出し元スレッドが異なっていたときは、
			// デリゲートを使用する。
			if (MainForm.Instance.InvokeRequired)
			{
				// The command type and writable flag are passed through with the other arguments
				// so that the UI-thread call builds the same dialog.
				return (SearchManager.ManageData.OverwriteResult)MainForm.Instance.Invoke(
					new ShowWorkFileOverwriteMessageDelegate(ShowWorkFileOverwriteMessage), new object[] { owner, filepath, cmdtype, writablemode });
			}

			SearchManager.ManageData.OverwriteResult overwriteresult = new SearchManager.ManageData.OverwriteResult();

			try
			{
				using (TaskDialog dialog = new TaskDialog())
				{
					dialog.OwnerWindowHandle = owner.Handle;
					dialog.Caption = System.Windows.Forms.Application.ProductName;
					dialog.InstructionText = SearchManager.Properties.Resources.DIALOG_OVERWRITE_CAPTION;
					// writablemode picks which of the two resource strings is formatted, with
					// filepath as argument 0.
					dialog.Text = string.Format(
							(writablemode ? SearchManager.Properties.Resources.MESSAGE_CHECK_WRITABLEFILE : SearchManager.Properties.Resources.MESSAGE_CHECK_DATE),
							filepath);
					dialog.Icon = TaskDialogStandardIcon.Information;
					dialog.StandardButtons = TaskDialogStandardButtons.Cancel;

			        // The Overwrite link closes the dialog with Yes; whether it is the default is
			        // decided further down, from cmdtype.
			        var open = new TaskDialogCommandLink("Overwrite", SearchManager.Properties.Resources.DIALOG_OVERWRITE2_BUTTON1);
			        open.Click += (sd, ea) =>
			        {
			            dialog.Close(TaskDialogResult.Yes);
			        };
			        dialog.Controls.Add(open);

			        // The checkout-only link is added only for checkout and edit commands. It
			        // closes with Ok, which the switch below maps to eCheckoutOnly.
			        if (cmdtype == SearchManager.Common.eCommandType.eCheckout ||
						cmdtype == SearchManager.Common.eCommandType.eEdit)
			        {
				        var co = new TaskDialogCommandLink("CheckoutOnly", SearchManager.Properties.Resources.DIALOG_OVERWRITE2_BUTTON2);
				        // Inside this branch cmdtype is checkout or edit, so this comparison
				        // evaluates to true and the checkout-only link becomes the default.
				        co.Default = (cmdtype != SearchManager.Common.eCommandType.eDownload);
				        co.Click += (sd, ea) =>
				        {
				            dialog.Close(TaskDialogResult.Ok);
				        };
				        dialog.Controls.Add(co);
			        }

			        var cancel = new TaskDialogCommandLink("Skip", SearchManager.Properties.Resources.DIALOG_OVERWRITE2_BUTTON3);
			        // For a download command the Overwrite link becomes the default. For a command
			        // type that is neither download nor covered by the branch above, no link is
			        // marked default here.
			        open.Default = (cmdtype == SearchManager.Common.eCommandType.eDownload);
			        cancel.Click += (sd, ea) =>
			        {
			            dialog.Close(TaskDialogResult.No);
			        };
			        dialog.Controls.Add(cancel);

			        dialog.FooterCheckBoxText = SearchManager.Properties.Resources.DIALOG_PERFORM_CHECK;
			        // As in ShowSrcFileOverwriteMessage, the check box starts unchecked and is
			        // read only for the Yes, Ok and No results.
			        dialog.FooterCheckBoxChecked = false;

			        TaskDialogResult res = dialog.Show();
			        // This uses the same mapping as ShowSrcFileOverwriteMessage, plus Ok for
			        // checkout-only. Example: with an edit command, choosing the checkout-only
			        // link with the box ticked gives Ok, so Option becomes eCheckoutOnly and
			        // ApplyAllItem becomes true.
			        switch (res)
			        {
			            case TaskDialogResult.Yes:
			                overwriteresult.ApplyAllItem = dialog.FooterCheckBoxChecked.GetValueOrDefault(false);
			                overwriteresult.Option = SearchManager.ManageData.OverwriteResult.eOverwriteOption.eOverwrite;
			                break;
			            case TaskDialogResult.Ok:
			                overwriteresult.ApplyAllItem = dialog.FooterCheckBoxChecked.GetValueOrDefault(false);
			                overwriteresult.Option = SearchManager.ManageData.OverwriteResult.eOverwriteOption.eCheckoutOnly;
			                break;
			            case TaskDialogResult.No:
			                overwriteresult.ApplyAllItem = dialog.FooterCheckBoxChecked.GetValueOrDefault(false);
			                overwriteresult.Option = SearchManager.ManageData.OverwriteResult.eOverwriteOption.eNotOverwrite;
			                break;
			            case TaskDialogResult.Cancel:
			            case TaskDialogResult.Close:
			                overwriteresult.Option = SearchManager.ManageData.OverwriteResult.eOverwriteOption.eAbort;
			                break;
			        }
				}
			}
			catch (System.Exception e)
			{
                // Traced only; overwriteresult is returned as it stood when the exception
                // occurred.
                System.Diagnostics.Trace.WriteLine(e.ToString());
            }

			return overwriteresult;
		}

		#endregion
	}
}
