/*
 * Context-menu commands for the file list: an abstract base with do-nothing virtual command hooks
 * and two abstract ones (RefreshData, Property), plus a file-level menu that acts on paths taken
 * from the main form's file list view. The batch commands (read-only or editable open, download,
 * check-out, check-in, cancel check-out, delete) share one shape. They read the selected paths and
 * return if there are none. Otherwise they hand the paths to a modal ExecProgressForm with a
 * command type, show its FileList in the result tab, and then redraw the list. Direct open,
 * refresh and rename instead resolve each path to its managed data through MainForm.ManageData and
 * act on it one at a time. Renaming is split in two: RenameBefore starts in-place label editing
 * and RenameAfter checks and applies the typed name. Every shared view is read through the
 * MainForm.Instance singleton, so the main form must exist before any command runs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CsSearchManager.Form;
using CsSearchManager.Common;
using CsSearchManager.ManageData;
using CsSearchManager.Properties;
using CsSearchManager.Control;
using System.Data;

namespace CsSearchManager.Control
{
    /// <summary>
    /// Base menu whose command methods are empty virtual hooks: a subclass overrides only the
    /// commands it supports, and calling one it does not override does nothing. RefreshData and
    /// Property are abstract, so every concrete menu must implement them.
    /// </summary>
    public abstract class CommandMenu : ContextMenuStrip
    {
        //******************************************************************************
        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        //******************************************************************************
        public CommandMenu()
            : base()
        {
            ;
        }

        /// <summary>
        /// Container-aware constructor; passing the container to the ContextMenuStrip base adds
        /// this menu to it, so it is disposed along with the container's other components.
        /// </summary>
        public CommandMenu(System.ComponentModel.IContainer container)
            : base(container)
        {
            ;
        }
        //******************************************************************************
        /// <summary>
        /// 新規フォルダ作成
        /// </summary>
        //******************************************************************************
        public virtual void CreateNewFolder()
        {
            ;
        }

        //******************************************************************************
        /// <summary>
        /// ファイルの新規追加
        /// </summary>
        //******************************************************************************
        public virtual void AddFiles()
        {
            ;
        }

        //******************************************************************************
        /// <summary>
        /// フォルダの新規追加
        /// </summary>
        //******************************************************************************
        public virtual void AddFolders()
        {
            ;
        }

        //******************************************************************************
        /// <summary>
        /// 親フォルダを開く
        /// </summary>
        //******************************************************************************
        public virtual void OpenFolder()
        {
            ;
        }

        //******************************************************************************
        /// <summary>
        /// データの再取得
        /// </summary>
        //******************************************************************************
        public abstract void RefreshData();

        //******************************************************************************
        /// <summary>
        /// プロパティの表示
        /// </summary>
        //******************************************************************************
        public abstract void Property();

        //******************************************************************************
        /// <summary>
        /// データのクリア
        /// </summary>
        //******************************************************************************
        public virtual void ClearData()
        {
            ;
        }

        //******************************************************************************
        /// <summary>
        /// オープン
        /// </summary>
        /// <param name="Direct">直接オープン</param>
        /// <param name="ReadOnly">読み込み専用</param>
        //******************************************************************************
        public virtual void Open(bool Direct, bool ReadOnly)
        {
            ;
        }

        //******************************************************************************
        /// <summary>
        /// ダウンロード
        /// </summary>
        //******************************************************************************
        public virtual void Download()
        {
            ;
        }

        //******************************************************************************
        /// <summary>
        /// チェックアウト
        /// </summary>
        //******************************************************************************
        public virtual void Checkout()
        {
            ;
        }

        //******************************************************************************
        /// <summary>
        /// チェックイン
        /// </summary>
        //******************************************************************************
        public virtual void Checkin()
        {
            ;
        }

        //******************************************************************************
        /// <summary>
        /// チェックアウトのキャンセル
        /// </summary>
        //******************************************************************************
        public virtual void CancelCheckout()
        {
            ;
        }

        //******************************************************************************
        /// <summary>
        /// 名前の変更前
        /// </summary>
        //******************************************************************************
        public virtual void RenameBefore()
        {
            ;
        }


        //******************************************************************************
        /// <summary>
        /// 削除
        /// </summary>
        //******************************************************************************
        public virtual void Delete()
        {
            ;
        }

        //******************************************************************************
        //******************************************************************************
        protected FolderTreeView FolderTreeView
        {
            get
            {
                // These properties hold no state of their own: each read goes through
                // MainForm.Instance, so they return whatever views the main form holds at that
                // moment.
                return MainForm.Instance.FolderTreeView;
            }
        }
        //******************************************************************************
        //******************************************************************************
        protected FilterTreeView FilterTreeView
        {
            get
            {
                return MainForm.Instance.FilterTreeView;
            }
        }
        //******************************************************************************
        //******************************************************************************
        protected FileListViewManager FileListViewMgr
        {
            get
            {
                return MainForm.Instance.FileListViewMgr;
            }
        }
    }

    /// <summary>
    /// File-level command menu. Most commands work on the paths from
    /// FileListViewMgr.GetSelectedFileList. RenameAfter instead works from a list item index,
    /// OpenFolder can fall back to the focused item or the folder tree, and Property works from no
    /// selection at all.
    /// </summary>
    public class FileCommandMenu : CommandMenu
    {
        //******************************************************************************
        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        //******************************************************************************
        public FileCommandMenu()
            : base()
        {
            ;
        }

        //******************************************************************************
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="container">コンテナ</param>
        //******************************************************************************
        public FileCommandMenu(System.ComponentModel.IContainer container)
            : base(container)
        {
            ;
        }

        //******************************************************************************
        /// <summary>
        /// オープン
        /// </summary>
        /// <param name="Direct">直接オープン</param>
        /// <param name="ReadOnly">読み込み専用</param>
        //******************************************************************************
        public override void Open(bool Direct, bool ReadOnly)
        {
            //選択ファイルリスト取得
            List<string> srclist = FileListViewMgr.GetSelectedFileList();
            // An empty selection ends the command before any progress form is created or any data
            // is touched.
            if (srclist.Count == 0)
            {
                return;
            }

            //直接オープンしない場合
            if (!Direct)
            {
                // A non-direct open runs the whole list through the modal progress form; the using
                // block disposes the form only after the result tab and the list refresh below
                // have used its FileList.
                using (ExecProgressForm execform = new ExecProgressForm())
                {
                    //プログレスフォームにオープンリストを指定
                    execform.OpenList.AddRange(srclist);

                    // ReadOnly only chooses the command type: true gives a read-only open, false
                    // an editable one.
                    execform.CommandType = ReadOnly ? eCommandType.eOpen_ReadOnly : eCommandType.eOpen_Editable;
                    execform.ExecType = eDataType.eFile;
                    // The same paths go into both OpenList and FileList; FileList is the list read
                    // back after the dialog for the result tab.
                    execform.FileList.AddRange(srclist);
                    execform.ShowDialog(MainForm.Instance);

                    // ShowDialog blocks until the progress form closes, so this shows the finished
                    // batch rather than a partial one.
                    MainForm.Instance.ShowResultTabPage(execform.FileList);

                    //一覧の再表示
                    FileListViewMgr.Refresh();
                }
            }
            //直接オープンする場合
            else
            {
                //選択リストのオープン
                foreach (string s in srclist)
                {
                    // Direct open: each path is resolved to its managed data, and a path that
                    // gives no data, or data that is not a File, is skipped.
                    CsSearchManager.ManageData.File f = MainForm.ManageData.GetDataEx(s) as CsSearchManager.ManageData.File;
                    if (f == null)
                        continue;

                    //データの初期化
                    f.ClearLastWriteTime();
                    // Load runs before the IsCheckout test below, so that test sees the state just
                    // loaded rather than what was held before.
                    f.Load();
                    //チェックアウトファイルは処理を行わない
                    if (f.IsCheckout)
                    {
                        // A checked-out file gets an error message and is skipped; the other
                        // selected files are still opened, so several checked-out files give
                        // several messages.
                        Utility.ShowErrorMessage(MainForm.Instance, "チェックアウトされているファイルを直接編集することはできません。");
                        continue;
                    }
                    //オープン
                    f.Open(true);
                }
            }
        }

        //******************************************************************************
        /// <summary>
        /// 親フォルダを開く
        /// </summary>
        //******************************************************************************
        public override void OpenFolder()
        {
            //ファイルリストビューのフォーカス選択アイテムを取得する
            string focusedfile = "";
            //選択状態のアイテムがあれば最初のアイテムを利用する
            List<string> selectedfiles = FileListViewMgr.GetSelectedFileList();
            if (selectedfiles.Count > 0)
            {
                focusedfile = selectedfiles[0];
            }
            //取得できなければフォーカス選択中のアイテムを利用する
            if (string.IsNullOrEmpty(focusedfile))
            {
                focusedfile = FileListViewMgr.GetFocusedFile();
            }

            if (!string.IsNullOrEmpty(focusedfile))
            {
                //指定したファイルの親フォルダを開く
                Data d = MainForm.ManageData.GetDataEx(focusedfile);
                // A path with no managed data ends the command here; it does not go on to try the
                // folder tree.
                if (d == null)
                    return;
                // Opens the parent folder of the file, not the file itself, and passes the file's
                // own IsSearchOnly flag to the parent's Open.
                d.Parent.Open(d.IsSearchOnly);
            }
            else
            {
                //フォルダツリーで選択中のアイテムを利用する
                FolderTreeNode node = this.FolderTreeView.SelectedNode as FolderTreeNode;
                if (node == null)
                    return;
                // With no file to go on, the tree's selected node is used. Its Tag carries its
                // Data, and that data is opened directly because the node already is the folder.
                Data d = node.Tag as Data;
                if (d == null)
                    return;
                d.Open(d.IsSearchOnly);
            }
        }

        //******************************************************************************
        /// <summary>
        /// データの再取得
        /// </summary>
        //******************************************************************************
        public override void RefreshData()
        {
            // The previous cursor is kept so the finally block can restore it on every way out,
            // including the early return below and any exception from the reload steps.
            Cursor preCursor = Utility.SetCursor(Cursors.WaitCursor);

            try
            {
                List<string> list = MainForm.Instance.FileListViewMgr.GetSelectedFileList();
                foreach (string s in list)
                {
                    // Each selected path is reloaded in place: result info, file data, icon and
                    // thumbnail, in that order. Paths that give no File are skipped.
                    CsSearchManager.ManageData.File file = MainForm.ManageData.GetDataEx(s) as CsSearchManager.ManageData.File;
                    if (file == null)
                        continue;

                    //結果情報に対象パスを設定しておく
                    file.InitResult();

                    //ファイル情報
                    file.ClearData();
                    // ClearData runs before Load so the file's data is read again instead of kept
                    // from the earlier load.
                    file.Load();

                    //アイコン情報
                    FileImage iconimage = MainForm.ManageData.GetIcon(file.SrcPath);
                    if (iconimage != null)
                    {
                        iconimage.Load();
                    }

                    //サムネイル情報
                    FileImage thumbnail = MainForm.ManageData.GetThumbnail(file.SrcPath, MainForm.Instance.GetThumbnailType());
                    // Only the thumbnail for the main form's current thumbnail type is fetched and
                    // reloaded, and that same object is passed to the cache update.
                    if (thumbnail != null)
                    {
                        thumbnail.Load();
                    }

                    //キャッシュ情報
                    CacheMDB.UpdateCache(thumbnail);
                }

                //フィルタまたは一覧表示を再度行う
                if (MainForm.Instance.FileListViewMgr.SearchMode == FileListViewManager.eSearchMode.eSearch)
                {
                    // In search mode the list is rebuilt by clicking the search button in code, so
                    // the current search runs again over the reloaded data.
                    MainForm.Instance.ToolStripButton_Search.PerformClick();
                }
                else
                {
                    // Otherwise the list is rebuilt from whichever tree is visible; the filter
                    // tree can be held in a FolderTreeView variable because it is a
                    // FolderTreeView.
                    FolderTreeView treeview = MainForm.Instance.IsVisibleFolderTree ? this.FolderTreeView : this.FilterTreeView;
                    // A missing tree ends the method without redrawing the list; the finally block
                    // still restores the cursor.
                    if (treeview == null)
                        return;

                    FolderTreeNode node = treeview.SelectedNode as FolderTreeNode;
                    // With a selected node, that node rebuilds its children and then fills the
                    // list with its files; with no node, the list view just refreshes what it
                    // already shows.
                    if (node != null)
                    {
                        node.CreateChildNodes();
                        node.ShowFileListView();
                    }
                    else
                    {
                        MainForm.Instance.FileListViewMgr.Refresh();
                    }
                }
            }
            finally
            {
                Utility.SetCursor(preCursor);
            }
        }

        //******************************************************************************
        /// <summary>
        /// ダウンロードコマンド実行
        /// </summary>
        //******************************************************************************
        public override void Download()
        {
            // The download follows the batch shape: an empty selection returns early, otherwise
            // all selected paths go to the progress form as one eDownload run.
            List<string> srclist = FileListViewMgr.GetSelectedFileList();
            if (srclist.Count == 0)
            {
                return;
            }

            using (ExecProgressForm execform = new ExecProgressForm())
            {
                if (execform == null)
                {
                    return;
                }

                execform.CommandType = eCommandType.eDownload;
                execform.ExecType = eDataType.eFile;
                execform.FileList.AddRange(srclist);
                // Modal: the result tab and the refresh below only run after every path has been
                // processed and the form has closed.
                execform.ShowDialog(MainForm.Instance);

                MainForm.Instance.ShowResultTabPage(execform.FileList);

                //一覧の再表示
                FileListViewMgr.Refresh();
            }
        }

        //******************************************************************************
        /// <summary>
        /// チェックアウト
        /// </summary>
        //******************************************************************************
        public override void Checkout()
        {
            // Check-out uses the same batch shape with eCheckout; the list is refreshed afterwards
            // so each item's check-out state shows.
            List<string> srclist = FileListViewMgr.GetSelectedFileList();
            if (srclist.Count == 0)
            {
                return;
            }

            using (ExecProgressForm execform = new ExecProgressForm())
            {
                if (execform == null)
                {
                    return;
                }

                execform.CommandType = eCommandType.eCheckout; ;
                execform.ExecType = eDataType.eFile;
                execform.FileList.AddRange(srclist);
                execform.ShowDialog(MainForm.Instance);

                MainForm.Instance.ShowResultTabPage(execform.FileList);

                //一覧の再表示
                FileListViewMgr.Refresh();
            }
        }

        //******************************************************************************
        /// <summary>
        /// チェックイン
        /// </summary>
        //******************************************************************************
        public override void Checkin()
        {
            List<string> srclist = FileListViewMgr.GetSelectedFileList();
            if (srclist.Count == 0)
            {
                return;
            }

            using (ExecProgressForm execform = new ExecProgressForm())
            {
                if (execform == null)
                {
                    return;
                }

                execform.CommandType = eCommandType.eCheckin;
                execform.ExecType = eDataType.eFile;
                execform.FileList.AddRange(srclist);
                execform.ShowDialog(MainForm.Instance);

                // After the result tab, the returned paths are passed to FileListViewMgr.Add. When
                // Add returns true the list is reloaded in the background with ReloadAsync;
                // otherwise it is only refreshed in place.
                MainForm.Instance.ShowResultTabPage(execform.FileList);

                //ファイルリストビューにデータ追加
                if (FileListViewMgr.Add(execform.FileList))
                {
                    //一覧の再表示(バックグラウンド)
                    FileListViewMgr.ReloadAsync();
                }
                else
                {
                    //一覧の再表示
                    FileListViewMgr.Refresh();
                }
            }
        }

        //******************************************************************************
        /// <summary>
        /// チェックアウトのキャンセル
        /// </summary>
        //******************************************************************************
        public override void CancelCheckout()
        {
            List<string> srclist = FileListViewMgr.GetSelectedFileList();
            if (srclist.Count == 0)
            {
                return;
            }

            // Cancelling a check-out uses the same batch shape with eCancelCheckout, followed by a
            // plain refresh.
            using (ExecProgressForm execform = new ExecProgressForm())
            {
                if (execform == null)
                {
                    return;
                }

                execform.CommandType = eCommandType.eCancelCheckout; ;
                execform.ExecType = eDataType.eFile;
                execform.FileList.AddRange(srclist);
                execform.ShowDialog(MainForm.Instance);

                MainForm.Instance.ShowResultTabPage(execform.FileList);

                //一覧の再表示
                FileListViewMgr.Refresh();
            }
        }

        //******************************************************************************
        /// <summary>
        /// 名前の変更前
        /// </summary>
        //******************************************************************************
        public override void RenameBefore()
        {
            List<string> srclist = FileListViewMgr.GetSelectedFileList();
            // Renaming works on exactly one item; no selection or a multiple selection ends the
            // command with no message.
            if (srclist.Count != 1)
                return;

            //データインスタンスがわからない場合は名前変更を行わない
            CsSearchManager.ManageData.Data data = MainForm.ManageData.GetData(srclist[0]);
            // Data that is not found or is marked invalid is reported with its path and is not put
            // into edit mode.
            if (data == null || data.IsInvalid)
            {
                Utility.ShowErrorMessage(MainForm.Instance, string.Format(Resources.MESSAGE_ERROR_EXECMGRDATA, srclist[0]));
                return;
            }

            ListView lv = FileListViewMgr.GetActiveListView();
            if (lv == null)
                return;

            //一つのファイルだけ選択されていること
            ListView.SelectedIndexCollection idxs = lv.SelectedIndices;
            // The selection is checked again on the active ListView itself, because editing starts
            // from a ListViewItem rather than from a path.
            if (idxs.Count != 1)
                return;

            ListViewItem item = lv.Items[idxs[0]];
            if (item == null)
                return;

            //名前を編集する
            lv.LabelEdit = true;
            // BeginEdit throws unless the ListView's LabelEdit is true, so it is switched on just
            // before; RenameAfter switches it back off when the edit is handled.
            item.BeginEdit();
        }

        //******************************************************************************
        /// <summary>
        /// 名前の変更
        /// </summary>
        /// <param name="itemidx">リストビューのアイテムインデックス</param>
        /// <param name="newname">新しい名前</param>
        //******************************************************************************
        public bool RenameAfter(int itemidx, string newname)
        {
            // Returns true only when the rename was carried out. An itemidx out of range throws
            // from the Items indexer; the finally block still runs.
            ListView lv = FileListViewMgr.GetActiveListView();
            try
            {
                //入力値が見つからない場合は終了
                if (lv == null)
                    return false;
                //名前が無しの場合
                if (string.IsNullOrEmpty(newname))
                {
                    return false;
                }
                //アイテム情報が見つからない場合は終了
                ListViewItem item = lv.Items[itemidx];
                if (item == null)
                    return false;

                //ファイルパスを取得
                string srcpath = item.Tag as string;
                // Each list item's Tag must hold its source path as a string; an item without one
                // is refused with no message.
                if (string.IsNullOrEmpty(srcpath))
                    return false;

                //ファイル名に使用できない文字がないかチェックする
                if (newname.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) >= 0)
                {
                    // A name such as "a/b.txt" is rejected here, because '/' is one of the invalid
                    // file-name characters.
                    Utility.ShowWarningMessage(this, Resources.MESSAGE_FILE_RESERVEDCHAR);
                    return false;
                }

                //インスタンス取得
                CsSearchManager.ManageData.Data data = MainForm.ManageData.GetDataEx(srcpath);
                // Missing data returns false with no message. Next, string.Compare is
                // case-sensitive, so "a.txt" to "A.txt" counts as a change, while an identical
                // name returns false with no message.
                if (data == null)
                    return false;

                //ファイル名が異なるかチェックする
                if (string.Compare(Utility.GetName(srcpath), newname) == 0)
                    return false;

                //すでに同名のファイル、フォルダがある場合はリネーム不可
                if (CsSearchManager.Common.FileIO.IsExists(Utility.CombinePath(data.Parent.SrcPath, newname)))
                {
                    // The target is the new name joined to the parent folder's path, so any
                    // existing file or folder of that name there blocks the rename.
                    Utility.ShowWarningMessage(this, string.Format(Resources.MESSAGE_EXISTS_FILE, Resources.TEXT_SRCFOLDER, ""));
                    return false;
                }

                //存在しないファイルのリネームは行わない
                if (!data.Exists)
                {
                    // The checks run in a fixed order: name clash first, then existence, then
                    // check-out state; only the first one that fails is reported.
                    Utility.ShowWarningMessage(this, string.Format(Resources.MESSAGE_NOTEXISTS_FILE, data.SrcPath));
                    return false;
                }

                //チェックアウトファイルは処理を行わない
                if (data.IsCheckout)
                {
                    // A checked-out file is refused with its path in the message.
                    Utility.ShowWarningMessage(this, string.Format(Resources.MESSAGE_NOTEXECUTE_CHECKOUT, data.SrcPath));
                    return false;
                }

                //リネーム
                if (!data.Rename(newname))
                {
                    Utility.ShowErrorMessage(this, Resources.MESSAGE_FAILED_RENAME);
                    return false;
                }

                //成功したら表示名を更新する
                FileListViewMgr.Rename(srcpath, data.SrcPath);

                //一覧の再表示
                FileListViewMgr.Refresh();

                // srcpath was read before data.Rename, so FileListViewMgr.Rename receives the old
                // path and data.SrcPath as read after the rename. True is returned only after the
                // list has been refreshed.
                return true;
            }
            finally
            {
                // Label editing is switched off whether the rename succeeded, was refused or
                // threw, so items do not stay editable afterwards.
                if (lv != null)
                    lv.LabelEdit = false;
            }
        }

        //******************************************************************************
        /// <summary>
        /// 削除
        /// </summary>
        //******************************************************************************
        public override void Delete()
        {
            List<string> srclist = FileListViewMgr.GetSelectedFileList();
            if (srclist.Count == 0)
            {
                return;
            }

            // The user confirms before anything changes; declining leaves the list and the managed
            // data untouched.
            if(!Utility.ShowQuestionMessage(MainForm.Instance, Resources.MESSAGE_DELETE_FILE))
                return;

            //非同期キャンセル
            MainForm.Instance.FileListViewMgr.CancelAsync();

            // CancelAsync stops the list's background work before the modal delete batch runs.
            using (ExecProgressForm execform = new ExecProgressForm())
            {
                execform.CommandType = eCommandType.eDelete;
                execform.ExecType = eDataType.eFile;
                execform.FileList.AddRange(srclist);
                execform.ShowDialog(MainForm.Instance);

                MainForm.Instance.ShowResultTabPage(execform.FileList);

                //ファイルリストビューから削除
                foreach (string path in execform.FileList)
                {
                    CsSearchManager.ManageData.Data f = MainForm.ManageData.GetDataEx(path);
                    // Only paths whose result status is eSuccess are removed from both the list
                    // view and ManageData; failed or result-less paths stay. Reload(false) then
                    // rebuilds the list once, after all removals.
                    if (f != null && f.Result != null && f.Result.Status == eResultStatus.eSuccess)
                    {
                        FileListViewMgr.Delete(path);
                        MainForm.ManageData.Remove(path);
                    }
                }
                //一覧の再表示
                FileListViewMgr.Reload(false);
            }
        }

        //******************************************************************************
        /// <summary>
        /// プロパティを表示する
        /// </summary>
        //******************************************************************************
        public override void Property()
        {
            // No selection is read here: properties are shown in the main form's property tab
            // page.
            MainForm.Instance.ShowPropertyTabPage();
        }
    }
}
