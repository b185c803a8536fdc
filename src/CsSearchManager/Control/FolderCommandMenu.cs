/*
 * Commands for the folder tree. Each starts from the FolderTreeView's selected FolderTreeNode and,
 * for most commands, from its Data tag and SrcPath. Bulk work is handed to a modal
 * ExecProgressForm set up with CommandType, ExecType and FileList: adding files or folders,
 * download, checkout, checkin, cancel checkout and delete. After that, the result tab is shown and
 * the tree or file list view is rebuilt. Renaming is split between RenameBefore, which enables
 * label editing for a non-root node, and RenameAfter, which validates the name, renames on disk,
 * moves list-view settings and turns label editing off again. Root folders cannot be renamed or
 * deleted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using CsSearchManager.Common;
using CsSearchManager.ManageData;
using static CsSearchManager.Common.Utility;

namespace CsSearchManager.Control
{
    public class FolderCommandMenu : CommandMenu
    {
        public FolderCommandMenu()
        {
            // デザインサポート用のコンストラクタ
        }
		public FolderCommandMenu(IContainer container) : base(container)
		{
        }

        public override void CreateNewFolder()
        {
            if (!(this.FolderTreeView.SelectedNode is FolderTreeNode treenode))
                return;

            if (!(treenode.Tag is Data data))
                return;

            // 新規フォルダ名取得
            string path = CombinePath(data.SrcPath, Properties.Resources.TEXT_NEWFOLDERNAME);
            // Numbering starts at 1. If the plain new-folder name and the name numbered 1 both
            // exist, the loop settles on the name numbered 2.
            int i = 1;
            while (FolderIO.IsExists(path))
            {
                path = CombinePath(data.SrcPath, 
                    string.Format(Properties.Resources.TEXT_NEWFOLDERNAME_NUMBERING, i++));
            }

            if (string.IsNullOrEmpty(path))
                return;

            // 新規フォルダ作成
            if (!FolderIO.CreateFolder(path, out string errormessage))
            {
                ShowErrorMessage(MainForm.Instance, errormessage);
                return;
            }

            // ツリーノード追加
            FolderTreeNode addtreenode = new FolderTreeNode(MainForm.ManageData.GetDataEx(path));
            // The new node's data comes from GetDataEx for the created path, and a negative index
            // from Add stops the command.
            if (treenode.Nodes.Add(addtreenode) < 0)
                return;

            // The node's FullPath is kept so the new child can be found again among the parent's
            // children after the parent is expanded.
            string FullPath = addtreenode.FullPath;
            if (string.IsNullOrEmpty(FullPath))
                return;

            // 新規フォルダを選択
            treenode.Expand();
            MainForm.Instance.DoEvents();
            // The selection is cleared first, so it stays empty if no child's FullPath matches.
            FolderTreeView.SelectedNode = null;
            foreach (FolderTreeNode foldernode in treenode.Nodes)
            {
                if (foldernode.FullPath == FullPath)
                {
                    FolderTreeView.SelectedNode = foldernode;
                    break;
                }
            }

            // フォーカスをセットする
            FolderTreeView.Focus();
        }
        /// <summary>
        /// Lets the user pick files, refuses the whole batch if any chosen name already exists in
        /// the target folder, and then adds them through the progress form.
        /// </summary>
        public override void AddFiles()
        {
            if (!(this.FolderTreeView.SelectedNode is FolderTreeNode treenode))
                return;

            if (!(treenode.Tag is Data data))
                return;

            // GetFolderPath yields, from SrcPath, the target folder and the name passed to the
            // file dialog. An empty target ends the command.
            MainForm.SystemSetting.GetFolderPath(data.SrcPath, out string openfolderpath, out string openfilename);
            if (string.IsNullOrEmpty(openfolderpath))
                return;

            // 追加ファイル取得
            if (!ShowFileDialog(MainForm.Instance, Properties.Resources.FORMTITLE_SELECT_ADDFILE,
                openfilename, Properties.Resources.FILTER_ALLFILE, true, false, out List<string> filelist))
                return;

            // 重複ファイルチェック
            var addfilelist = new List<string>();
            foreach (string filepath in filelist)
            {
                // One name clash aborts the whole batch, so nothing is added.
                if (FileIO.IsExists(CombinePath(openfolderpath, GetName(filepath))))
                {
                    ShowWarningMessage(MainForm.Instance, string.Format(
                        Properties.Resources.MESSAGE_EXISTS_FILE,
                        Properties.Resources.TEXT_SRCFOLDER, filepath));
                    return;
                }
                addfilelist.Add(filepath);
            }

            // 進捗フォーム実行
            using (var progressform = new Form.ExecProgressForm())
            {
                if (progressform == null)
                    return;

                progressform.OpenList.Add(openfolderpath);
                progressform.CommandType = eCommandType.eAdd;
                progressform.ExecType = eDataType.eFile;
                progressform.FileList.AddRange(addfilelist);
                progressform.ShowDialog(MainForm.Instance);
                var openlist = new List<string>();
                openlist.Add(openfolderpath);
                // The result tab and the list refresh happen only when the progress form's
                // FileList is non-empty after the dialog closes.
                if ( 0 < progressform.FileList.Count )
                {
                    MainForm.Instance.ShowResultTabPage(openlist);
                    treenode.ShowFileListView();
                }
            }
        }
        /// <summary>
        /// Lets the user pick one folder and refuses it if its name exists in the target, if it is
        /// the target itself, or if IsParentPath(chosen, target) holds. Otherwise it is added
        /// through the progress form.
        /// </summary>
        public override void AddFolders()
        {
            if (!(this.FolderTreeView.SelectedNode is FolderTreeNode treenode))
                return;

            if (!(treenode.Tag is Data data))
                return;

            MainForm.SystemSetting.GetFolderPath(data.SrcPath, out string openfolderpath, out string openfolder);
            if (string.IsNullOrEmpty(openfolderpath))
                return;

            // 追加フォルダ取得
            string secondAddFolder = openfolder;
            if (!ShowFolderBrowserDialog(MainForm.Instance, Properties.Resources.FORMTITLE_SELECT_ADDFOLDER,
                ref secondAddFolder))
                return;

            if (FolderIO.IsExists(CombinePath(openfolderpath, GetName(secondAddFolder))))
            {
                ShowWarningMessage(MainForm.Instance, string.Format(
                    Properties.Resources.MESSAGE_EXISTS_FILE,
                    Properties.Resources.TEXT_SRCFOLDER, GetName(secondAddFolder)));
                return;
            }

            if (IsEqualPath(secondAddFolder, openfolderpath))
            {
                ShowWarningMessage(MainForm.Instance, Properties.Resources.MESSAGE_NOTADD_SOURCEFOLDER);
                return;
            }

            if (IsParentPath(secondAddFolder, openfolderpath))
            {
                ShowWarningMessage(MainForm.Instance, Properties.Resources.MESSAGE_NOTADD_PARENTFOLDER);
                return;
            }

            // 進捗フォーム実行
            using (var progressform = new Form.ExecProgressForm())
            {
                if (progressform == null)
                    return;

                progressform.OpenList.Add(openfolderpath);
                progressform.CommandType = eCommandType.eAdd;
                progressform.ExecType = eDataType.eFolder;
                progressform.FileList.Add(secondAddFolder);
                progressform.ShowDialog(MainForm.Instance);
                var openlist = new List<string>();
                openlist.Add(openfolderpath);
                if (0 < progressform.FileList.Count)
                {
                    MainForm.Instance.ShowResultTabPage(openlist);
                    // Adding a folder changes the tree, so the child nodes are rebuilt, where
                    // AddFiles only refreshes the file list.
                    treenode.CreateChildNodes();
                }
            }
        }
        public override void OpenFolder()
        {
            if (!(this.FolderTreeView.SelectedNode is FolderTreeNode treenode))
                return;

            if (!(treenode.Tag is Data data))
                return;

            data.Open(data.IsSearchOnly);
        }
        public override void ClearData()
        {
            if (!(this.FolderTreeView.SelectedNode is FolderTreeNode treenode))
                return;

            // The file list is emptied before the node's data is cleared, and then the children
            // and the list are rebuilt.
            MainForm.Instance.ClearFileList();
            treenode.ClearData();
            treenode.CreateChildNodes();
            treenode.ShowFileListView();
        }
        public override void RefreshData()
        {
            if (!(this.FolderTreeView.SelectedNode is FolderTreeNode treenode))
                return;

            treenode.CreateChildNodes();
            treenode.ShowFileListView();
        }
        public override void Download()
        {
            if (!(this.FolderTreeView.SelectedNode is FolderTreeNode treenode))
                return;

            if (!(treenode.Tag is Data data))
                return;

            using (var progressform = new Form.ExecProgressForm())
            {
                if (progressform == null)
                    return;

                // The result tab receives the progress form's FileList as it stands after the
                // dialog closes.
                progressform.CommandType = eCommandType.eDownload;
                progressform.ExecType = eDataType.eFolder;
                progressform.FileList.Add(data.SrcPath);
                progressform.ShowDialog(MainForm.Instance);
                MainForm.Instance.ShowResultTabPage(progressform.FileList);
            }
        }
        public override void Checkout()
        {
            if (!(this.FolderTreeView.SelectedNode is FolderTreeNode treenode))
                return;

            if (!(treenode.Tag is Data data))
                return;

            using (var progressform = new Form.ExecProgressForm())
            {
                if (progressform == null)
                    return;
                progressform.CommandType = eCommandType.eCheckout;
                progressform.ExecType = eDataType.eFolder;
                progressform.FileList.Add(data.SrcPath);
                progressform.ShowDialog(MainForm.Instance);
                MainForm.Instance.ShowResultTabPage(progressform.FileList);
                // The file list view is refreshed after checkout, and Checkin and CancelCheckout
                // below follow the same pattern.
                FileListViewMgr.Refresh();
            }
        }
        public override void Checkin()
        {
            if (!(this.FolderTreeView.SelectedNode is FolderTreeNode treenode))
                return;

            if (!(treenode.Tag is Data data))
                return;

            using (var progressform = new Form.ExecProgressForm())
            {
                if (progressform == null)
                    return;
                progressform.CommandType = eCommandType.eCheckin;
                progressform.ExecType = eDataType.eFolder;
                progressform.FileList.Add(data.SrcPath);
                progressform.ShowDialog(MainForm.Instance);
                MainForm.Instance.ShowResultTabPage(progressform.FileList);
                FileListViewMgr.Refresh();
            }
        }
        public override void CancelCheckout()
        {
            if (!(this.FolderTreeView.SelectedNode is FolderTreeNode treenode))
                return;

            if (!(treenode.Tag is Data data))
                return;

            using (var progressform = new Form.ExecProgressForm())
            {
                if (progressform == null)
                    return;
                progressform.CommandType = eCommandType.eCancelCheckout;
                progressform.ExecType = eDataType.eFolder;
                progressform.FileList.Add(data.SrcPath);
                progressform.ShowDialog(MainForm.Instance);
                MainForm.Instance.ShowResultTabPage(progressform.FileList);
                FileListViewMgr.Refresh();
            }
        }
        public override void RenameBefore()
        {
            if (!(this.FolderTreeView.SelectedNode is FolderTreeNode treenode))
                return;

            // ルートフォルダはリネームできない
            if (treenode.Parent == null)
                return;

            // LabelEdit must be true for BeginEdit, and RenameAfter resets it.
            this.FolderTreeView.LabelEdit = true;
            treenode.BeginEdit();
        }
        public bool RenameAfter(TreeNode treenode, string newname)
        {
            try
            {
                // Checks run in this order: null node, empty name, root node, invalid file-name
                // characters, unchanged name, a sibling folder already using the name, missing
                // source, checked-out folder. Each failure returns false before anything on disk
                // or in the tree changes.
                if (treenode == null)
                    return false;
                if (string.IsNullOrEmpty(newname))
                    return false;

                // ルートフォルダはリネームできない
                if (treenode.Parent == null)
                {
                    ShowWarningMessage(this, Properties.Resources.MESSAGE_RENAME_ROOTFOLDER);
                    return false;
                }

                // フォルダ名の入力チェック
                if (newname.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                {
                    ShowWarningMessage(this, Properties.Resources.MESSAGE_FOLDER_RESERVEDCHAR);
                    return false;
                }

                if (!(treenode.Tag is Data data))
                    return false;

                // 入力前後で名前がかわっていない時は何もしない
                if (string.Compare(GetName(data.SrcPath), newname) == 0)
                    return false;

                // 既に同じ名前のフォルダが存在するかチェック
                if (FolderIO.IsExists(CombinePath(data.Parent.SrcPath, newname)))
                {
                    ShowWarningMessage(this, string.Format(
                        Properties.Resources.MESSAGE_EXISTS_FOLDER, Properties.Resources.TEXT_SRCFOLDER, ""));
                    return false;
                }
                if (!data.Exists)
                {
                    ShowWarningMessage(this, string.Format(
                        Properties.Resources.MESSAGE_NOTEXISTS_FOLDER, data.SrcPath));
                    return false;
                }
                if (data.IsCheckout)
                {
                    ShowWarningMessage(this, string.Format(
                        Properties.Resources.MESSAGE_NOTEXECUTE_CHECKOUT, data.SrcPath));
                    return false;
                }

                // フォルダ名の変更
                string oldkeypath = treenode.FullPath;
                // The disk rename happens before the tree is touched, and the old FullPath was
                // captured first because TreeNode.FullPath is built from ancestor Text values.
                if (!data.Rename(newname))
                {
                    ShowErrorMessage(this, Properties.Resources.MESSAGE_FAILED_RENAME);
                    return false;
                }
                treenode.Text = newname;
                MainForm.ListViewSetting.RenameKey(oldkeypath, treenode.FullPath);
                if (treenode.Parent != null)
                {
                    ((FolderTreeNode)treenode.Parent).Sort((FolderTreeNode)treenode);
                    // After Sort moves the node among its siblings, it is selected again and its
                    // children are rebuilt under the new path.
                    if (FolderTreeView.SelectedNode != treenode)
                        FolderTreeView.SelectedNode = treenode;
                    ((FolderTreeNode)treenode).CreateChildNodes();
                }
                return true;
            }
            finally
            {
                // This runs on every exit, so label editing never stays on after a rename attempt.
                FolderTreeView.LabelEdit = false;
            }
        }
        public override void Delete()
        {
            if (!(this.FolderTreeView.SelectedNode is FolderTreeNode treenode))
                return;

            // 親ノードが取得できなければルートフォルダなので
            // 削除できない
            if (!(treenode.Parent is FolderTreeNode parentnode))
            {
                ShowWarningMessage(this, Properties.Resources.MESSAGE_RENAME_ROOTFOLDER);
                return;
            }
            if (!(treenode.Tag is Data data))
                return;

            if (data.IsCheckout)
            {
                ShowWarningMessage(this, string.Format(
                    Properties.Resources.MESSAGE_NOTEXECUTE_CHECKOUT, data.SrcPath));
                return;
            }
            if (!ShowQuestionMessage(this, Properties.Resources.MESSAGE_DELETE_FOLDER))
                return;

            // Background file-list loading is cancelled before the folder is deleted.
            MainForm.Instance.FileListViewMgr.CancelAsync();

            using (var progressform = new Form.ExecProgressForm())
            {
                progressform.CommandType = eCommandType.eDelete;
                progressform.ExecType = eDataType.eFolder;
                progressform.FileList.Add(data.SrcPath);
                // Files and folders under SrcPath are collected before the dialog runs, because
                // after deletion they can no longer be listed, and ManageData still needs them.
                List<string> filelist = FolderIO.GetFiles(data.SrcPath, true);
                List<string> folderlist = FolderIO.GetFolders(data.SrcPath, true);
                progressform.ShowDialog(MainForm.Instance);
                MainForm.Instance.ShowResultTabPage(progressform.FileList);

                // ManageData entries for the folder and everything collected above are removed
                // only when data.Result reports eSuccess. The parent's children and the file list
                // are reset either way.
                if (data.Result != null)
                    if (data.Result.Status == eResultStatus.eSuccess)
                    {
                        MainForm.ManageData.Remove(data.SrcPath);
                        foreach (string folder in folderlist)
                        {
                            MainForm.ManageData.Remove(folder);
                        }
                        foreach (string file in filelist)
                        {
                            MainForm.ManageData.Remove(file);
                        }
                    }
                parentnode.CreateChildNodes();
                // The selection is cleared because the rebuilt children no longer include a node
                // for a deleted folder.
                FolderTreeView.SelectedNode = null;
                MainForm.Instance.ClearFileList();
            }
        }
        public override void Property()
        {
            if (!(this.FolderTreeView.SelectedNode is FolderTreeNode treenode))
                return;

            if (!(treenode.Tag is Data data))
                return;

            // The properties view for SrcPath is shown, owned by the main window's handle.
            ShowProperties(MainForm.Instance.Handle, data.SrcPath);
        }
    }
}
