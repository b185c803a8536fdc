/*
 * Handles the tree-view commands for folder nodes whose Tag is a Data object. These cover
 * creating, opening, clearing and refreshing, renaming, deleting, clipboard cut, copy and paste,
 * the download, check-out, check-in and cancel task dialogs, and the shell properties window. Most
 * commands start from SMTreeView.SelectedNode and return quietly when there is no node or no Data.
 * Cut, copy, rename and delete act only on nodes that have a parent. Longer operations follow one
 * order: clear the main form's result list, run a task dialog over a list of paths, refresh the
 * tree or the file list, then switch to the result tab. Renaming takes two steps: RenameBefore
 * enables label editing, and RenameAfter renames on disk, fixes the tree and restores state.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using SearchManager.Common;
using SearchManager.Dialog;
using SearchManager.ManageData;
using SearchManager.Properties;

namespace SearchManager.Control
{
    public class FolderCommandMenu : CommandMenu
    {
        public FolderCommandMenu()
        { }
        public FolderCommandMenu(IContainer container)
            : base(container)
        { }

        /// <summary>
        /// Creates a uniquely named folder under the selected folder node, adds a node for it and
        /// selects that node. Any failed step returns false. An error dialog appears only when the
        /// folder itself cannot be created.
        /// </summary>
        public override bool CreateNewFolder()
        {
            SMTreeNode parentNode = SMTreeView.SelectedNode as SMTreeNode;
            if (parentNode == null)
            {
                return false;
            }
            if (parentNode.NodeType != SMTreeNode.eNodeType.eFolder)
            {
                return false;
            }
            Data ownerdata = parentNode.Tag as Data;
            if (ownerdata == null)
            {
                return false;
            }
            string newpath = Utility.CombinePath(ownerdata.SrcPath, Resources.TEXT_NEWFOLDERNAME);

            // Numbering starts at 1 and climbs until no folder exists at the candidate path. For
            // example, if the plain name and the names numbered 1 and 2 all exist, the loop ends
            // with index 4 and the folder takes number 3.
            int index = 1;
            while(FolderIO.IsExists(newpath))
            {
                newpath = Utility.CombinePath(ownerdata.SrcPath, 
                    string.Format(Resources.TEXT_NEWFOLDERNAME_NUMBERING, index++));
            }

            if (string.IsNullOrEmpty(newpath))
            {
                return false;
            }
            string errorMsg;
            if (!FolderIO.CreateFolder(newpath, out errorMsg))
            {
                MessageTaskDialog.ShowErrorMessage(MainForm.Instance, errorMsg);
                return false;
            }

            // The new node wraps the Data that MainForm.ManageData returns for the new path. Add
            // returns the node's index, and a negative index means it was not added.
            FolderTreeNode childnode = new FolderTreeNode(MainForm.ManageData.GetDataEx(newpath));
            if (parentNode.Nodes.Add(childnode) < 0)
            {
                return false;
            }
            string newnode = childnode.FullPath;
            if (string.IsNullOrEmpty(newnode))
            {
                return false;
            }

            // The parent is expanded and pending UI events are processed before selecting. The
            // selection is then cleared and the node is found again among the parent's children by
            // its FullPath, rather than by reusing childnode.
            parentNode.Expand();

            MainForm.Instance.DoEvents();

            SMTreeView.SelectedNode = null;

            // ツリービューノード取得
            foreach (SMTreeNode tmpnode in parentNode.Nodes)
            {
                if (tmpnode.FullPath == newnode)
                {
                    SMTreeView.SelectedNode = tmpnode;
                    break;
                }
            }

            SMTreeView.Focus();

            return true;
        }
        public override void OpenFolder()
        {
            SMTreeNode smtreenode = SMTreeView.SelectedNode as SMTreeNode;
            if (smtreenode == null)
            {
                return;
            }
            Data data = smtreenode.Tag as Data;
            if (data == null)
            {
                return;
            }
            // Opens the data, passing true only when the application runs in SearchOnly mode.
            data.Open(MainForm.SystemSetting.AppMode == eAppMode.SearchOnly);
        }
        public override void ClearData()
        {
            SMTreeNode smtreenode = SMTreeView.SelectedNode as SMTreeNode;
            if (smtreenode == null)
            {
                return;
            }
            // The main form's file list is cleared before the node's own data. The children and
            // the file list are then rebuilt from scratch, in that order.
            MainForm.Instance.ClearFileList();
            smtreenode.ClearData();
            smtreenode.CreateChildNodes();
            smtreenode.ShowFileListView();
        }
        /// <summary>
        /// Rebuilds the children and shows files for folder nodes or any non-root node. Check-in,
        /// paste and RenameAfter call this to refresh the tree after their work.
        /// </summary>
        public override void RefreshData()
        {
            SMTreeNode smtreenode = SMTreeView.SelectedNode as SMTreeNode;
            if (smtreenode == null)
            {
                return;
            }
            smtreenode.CreateChildNodes();
            if (smtreenode.NodeType == SMTreeNode.eNodeType.eFolder
                || smtreenode.Parent != null)
            {
                smtreenode.ShowFileListView();
            }
        }
        /// <summary>
        /// The dialog gets only the folder's source path, not a list of its files.
        /// </summary>
        public override void Download()
        {
            SMTreeNode smtreenode = SMTreeView.SelectedNode as SMTreeNode;
            if (smtreenode == null)
            {
                return;
            }
            Data data = smtreenode.Tag as Data;
            if (data == null)
            {
                return;
            }
            MainForm.Instance.InitResultList();
            using (ManageTaskDialog dialog = new DownloadTaskDialog())
            {
                dialog.AddFileList(new string[] { data.SrcPath });
                dialog.Show(MainForm.Instance);
            }
            MainForm.Instance.ShowResultTabPage();
        }
        /// <summary>
        /// Check-out and cancel check-out collect files from SrcPath, while check-in collects them
        /// from WorkPath. All three refresh inside the using block, before the dialog is disposed.
        /// </summary>
        public override void Checkout()
        {
            SMTreeNode smtreenode = SMTreeView.SelectedNode as SMTreeNode;
            if (smtreenode == null)
            {
                return;
            }
            Data data = smtreenode.Tag as Data;
            if (data == null)
            {
                return;
            }
            MainForm.Instance.InitResultList();
            using (ManageTaskDialog dialog = new CheckoutTaskDialog())
            {
                dialog.AddFileList(FolderIO.GetFiles(data.SrcPath, true).ToArray());
                dialog.Show(MainForm.Instance);
                FileListViewMgr.Refresh();
            }
            MainForm.Instance.ShowResultTabPage();
        }
        /// <summary>
        /// Check-in reads files from the working path and refreshes the whole selected node with
        /// RefreshData, not just the file list.
        /// </summary>
        public override void Checkin()
        {
            SMTreeNode smtreenode = SMTreeView.SelectedNode as SMTreeNode;
            if (smtreenode == null)
            {
                return;
            }
            Data data = smtreenode.Tag as Data;
            if (data == null)
            {
                return;
            }
            MainForm.Instance.InitResultList();
            using (ManageTaskDialog dialog = new CheckinTaskDialog())
            {
                dialog.AddFileList(FolderIO.GetFiles(data.WorkPath, true).ToArray());
                dialog.Show(MainForm.Instance);
                RefreshData();
            }
            MainForm.Instance.ShowResultTabPage();
        }
        public override void CancelCheckout()
        {
            SMTreeNode smtreenode = SMTreeView.SelectedNode as SMTreeNode;
            if (smtreenode == null)
            {
                return;
            }
            Data data = smtreenode.Tag as Data;
            if (data == null)
            {
                return;
            }
            MainForm.Instance.InitResultList();
            using (ManageTaskDialog dialog = new CancelCheckoutTaskDialog())
            {
                dialog.AddFileList(FolderIO.GetFiles(data.SrcPath, true).ToArray());
                dialog.Show(MainForm.Instance);
                FileListViewMgr.Refresh();
            }
            MainForm.Instance.ShowResultTabPage();
        }
        /// <summary>
        /// Puts the folder's source path on the clipboard as a file drop with a drop-effect entry,
        /// and marks the node with different image indices. Missing or checked-out folders are
        /// refused with a warning.
        /// </summary>
        public override void Cut()
        {
            SMTreeNode smtreenode = SMTreeView.SelectedNode as SMTreeNode;
            if (smtreenode == null)
            {
                return;
            }
            if (smtreenode.Parent == null)
            {
                return;
            }
            Data data = smtreenode.Tag as Data;
            if (data == null)
            {
                return;
            }
            if (!data.Exists)
            {
                MessageTaskDialog.ShowWarningMessage(
                    MainForm.Instance,
                    string.Format(Resources.MESSAGE_NOTEXISTS_FOLDER, data.SrcPath));
                return;
            }
            if (data.IsCheckout)
            {
                MessageTaskDialog.ShowWarningMessage(
                    MainForm.Instance,
                    string.Format(Resources.MESSAGE_NOTEXECUTE_CHECKOUT,
                    data.SrcPath));
                return;
            }

            try
            {
                DataObject clip
                    = new DataObject(DataFormats.FileDrop, new string[] { data.SrcPath });
                // The bytes stored under "Preferred DropEffect" differ from the ones Copy stores.
                // Paste chooses between copying and moving from Utility.GetClipboardStatus.
                MemoryStream moveEffect = new MemoryStream(new byte[] { 2, 0, 0, 0 });
                clip.SetData("Preferred DropEffect", moveEffect);

                Clipboard.SetDataObject(clip);

                MainForm.Instance.FileListViewManager.LoadOverlayIconData();
                smtreenode.ImageIndex = 11;
                smtreenode.SelectedImageIndex = 13;
            }
            catch (System.Exception e)
            {
                Trace.WriteLine(e.ToString());
            }
        }
        /// <summary>
        /// Unlike Cut, a checked-out folder may be copied, because there is no IsCheckout check
        /// here.
        /// </summary>
        public override void Copy()
        {
            SMTreeNode smtreenode = SMTreeView.SelectedNode as SMTreeNode;
            if (smtreenode == null)
            {
                return;
            }
            if (smtreenode.Parent == null)
            {
                return;
            }
            Data data = smtreenode.Tag as Data;
            if (data == null)
            {
                return;
            }
            if (!data.Exists)
            {
                MessageTaskDialog.ShowWarningMessage(
                    MainForm.Instance,
                    string.Format(Resources.MESSAGE_NOTEXISTS_FOLDER, data.SrcPath));
                return;
            }

            try
            {
                DataObject clip
                    = new DataObject(DataFormats.FileDrop, new string[] { data.SrcPath });
                MemoryStream copyEffect = new MemoryStream(new byte[] { 5, 0, 0, 0 });
                clip.SetData("Preferred DropEffect", copyEffect);

                Clipboard.SetDataObject(clip);

                MainForm.Instance.FileListViewManager.LoadOverlayIconData();
                smtreenode.ImageIndex = 10;
                smtreenode.SelectedImageIndex = 12;
            }
            catch (System.Exception e)
            {
                Trace.WriteLine(e.ToString());
            }
        }
        /// <summary>
        /// Pastes the file-drop paths on the clipboard into the selected node's source path, either
        /// copying or moving depending on the clipboard state.
        /// </summary>
        public override void Paste()
        {
            SMTreeNode smtreenode = SMTreeView.SelectedNode as SMTreeNode;
            if (smtreenode == null)
            {
                return;
            }
            Data parentData = smtreenode.Tag as Data;
            if (parentData == null)
            {
                return;
            }
            string[] paths
                = Clipboard.GetDataObject().GetData(DataFormats.FileDrop) as string[];
            if (paths == null || paths.Length == 0)
            {
                return;
            }
            // FileTaskDialog.Check runs before the result list is cleared. When it fails, nothing
            // is pasted and the result tab is not shown.
            if (!FileTaskDialog.Check(paths, parentData.SrcPath))
            {
                return;
            }
            MainForm.Instance.InitResultList();
            try
            {
                // Copy, Link or both run the copy dialog. Move first checks every path for
                // check-out and then moves them. Any other state does nothing, but the result tab
                // is still shown.
                DragDropEffects clipState = Utility.GetClipboardStatus();
                switch (clipState)
                {
                    case DragDropEffects.Copy:
                    case DragDropEffects.Link:
                    case DragDropEffects.Copy | DragDropEffects.Link:
                        using (CopyFileTaskDialog dialog = new CopyFileTaskDialog())
                        {
                            dialog.SetPathList(paths, parentData.SrcPath);
                            dialog.Show(MainForm.Instance);
                        }
                        RefreshData();
                        break;
                    case DragDropEffects.Move:
                        // Files are checked through Data.IsCheckout, while folders load their
                        // property store with SearchManagerPropertyMgr. The first checked-out path
                        // stops the paste before anything moves, and the result tab is skipped.
                        // Paths with no Data are not checked.
                        foreach (string path in paths)
                        {
                            Data data = MainForm.ManageData.GetDataEx(path);
                            if (data != null)
                            {
                                if (data.DataType == eDataType.eFile)
                                {
                                    if (data.IsCheckout)
                                    {
                                        MessageTaskDialog.ShowWarningMessage(
                                            MainForm.Instance,
                                            string.Format(Resources.MESSAGE_NOTEXECUTE_CHECKOUT,
                                            data.SrcPath));
                                        return;
                                    }
                                }
                                else
                                {
                                    SearchManagerPropertyMgr prop = new SearchManagerPropertyMgr();
                                    if (prop.Load(path))
                                    {
                                        if (prop.IsCheckout)
                                        {
                                            MessageTaskDialog.ShowWarningMessage(
                                                MainForm.Instance,
                                                string.Format(Resources.MESSAGE_NOTEXECUTE_CHECKOUT,
                                                path));
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                        using (MoveFileTaskDialog dialog = new MoveFileTaskDialog())
                        {
                            dialog.SetPathList2(paths, parentData.SrcPath);
                            dialog.Show(MainForm.Instance);
                        }
                        RefreshData();

                        // After the move, any source path that FolderIO.IsExists no longer finds
                        // has its tree node removed. Paths that still exist keep their nodes.
                        foreach (string path in paths)
                        {
                            if (FolderIO.IsExists(path))
                            {
                                continue;
                            }
                            SMTreeView.RemoveNode(path);
                        }
                        // Clearing the clipboard and the overlay icons means the same move cannot
                        // be pasted a second time.
                        Clipboard.Clear();
                        MainForm.Instance.FileListViewManager.ClearOverlayIcon();
                        break;
                }
            }
            catch (System.Exception e)
            {
                // Exceptions are only traced. The method then goes on to show the result tab.
                Trace.WriteLine(e.ToString());
            }
            MainForm.Instance.ShowResultTabPage();
        }
        public override void RenameBefore()
        {
            SMTreeNode smtreenode = SMTreeView.SelectedNode as SMTreeNode;
            if (smtreenode == null)
            {
                return;
            }
            if (smtreenode.Parent == null)
            {
                return;
            }
            SMTreeView.LabelEdit = true;
            smtreenode.BeginEdit();
        }
        /// <summary>
        /// Renames the folder on disk after a label edit. It refuses the edit for root nodes,
        /// reserved characters, unchanged names, an existing target, a missing folder or a
        /// checked-out folder, each with its own warning. On success it fixes the tree, the sort
        /// key and the selection.
        /// </summary>
        public override bool RenameAfter(TreeNode treenode, string newname)
        {
            try
            {
                if (treenode == null)
                {
                    return false;
                }
                if (string.IsNullOrEmpty(newname))
                {
                    return false;
                }
                if (treenode.Parent == null)
                {
                    MessageTaskDialog.ShowWarningMessage(
                        MainForm.Instance,
                                            Resources.MESSAGE_RENAME_ROOTFOLDER);
                    return false;
                }
                // Any character from Path.GetInvalidFileNameChars, such as '\\' or '?', rejects
                // the name before the disk is touched.
                if (0 <= newname.IndexOfAny(Path.GetInvalidFileNameChars()))
                {
                    MessageTaskDialog.ShowWarningMessage(
                        MainForm.Instance,
                        Resources.MESSAGE_FOLDER_RESERVEDCHAR);
                    return false;
                }
                Data data = treenode.Tag as Data;
                if (data == null)
                {
                    return false;
                }
                // The comparison is against the last segment of the source path, not the node
                // text, and it is case-sensitive.
                if (0 == string.Compare(Utility.GetName(data.SrcPath), newname))
                {
                    // 同じ場合には処理しない
                    return false;
                }
                // The target path is the parent data's SrcPath joined with the new name. An
                // existing folder there blocks the rename.
                string newpath = Utility.CombinePath(data.Parent.SrcPath, newname);
                if (FolderIO.IsExists(newpath))
                {
                    MessageTaskDialog.ShowWarningMessage(
                        MainForm.Instance,
                        string.Format(Resources.MESSAGE_EXISTS_FOLDER,
                            Resources.TEXT_SRCFOLDER, ""));
                    return false;
                }
                if (!data.Exists)
                {
                    MessageTaskDialog.ShowWarningMessage(
                        MainForm.Instance,
                        string.Format(Resources.MESSAGE_NOTEXISTS_FOLDER, data.SrcPath));
                    return false;
                }
                if (data.IsCheckout)
                {
                    MessageTaskDialog.ShowWarningMessage(
                        MainForm.Instance,
                        string.Format(Resources.MESSAGE_NOTEXECUTE_CHECKOUT, data.SrcPath));
                    return false;
                }
                MainForm.Instance.InitResultList();
                bool withUsedFile = false;
                // withUsedFile stays false unless the data is in use and the user agrees. Declining
                // still renames, with that flag off.
                if (data.IsExistsUsed)
                {
                    withUsedFile = MessageTaskDialog.ShowQuestionMessage(MainForm.Instance,
                        Resources.MESSAGE_RENAMEFOLDER_WITHUSED);
                }
                // FullPath has to be read before the text changes, because RenameKey moves the
                // sort setting from the old path to the new one.
                string oldtreenodepath = treenode.FullPath;
                if (!data.Rename(newname, withUsedFile))
                {
                    MessageTaskDialog.ShowErrorMessage(
                        MainForm.Instance,
                        Resources.MESSAGE_FAILED_RENAME);
                    return false;
                }
                treenode.Text = newname;

                // ソート数値のキー変更
                MainForm.ListViewSetting.RenameKey(oldtreenodepath, treenode.FullPath);

                // ソートする
                if (treenode.Parent != null)
                {
                    var parent = treenode.Parent as SMTreeNode;
                    parent.Sort(treenode as SMTreeNode);
                    if (SMTreeView.SelectedNode != treenode)
                    {
                        SMTreeView.SelectedNode = treenode;
                    }

                    // 子供のフルパスを再作成させる
                    var smnode = treenode as SMTreeNode;
                    smnode.CreateChildNodes();
                }

                // The result tab is shown only on success.
                MainForm.Instance.ShowResultTabPage();
                return true;
            }
            catch (System.Exception e)
            {
                Trace.WriteLine(e.ToString());
                MessageTaskDialog.ShowErrorMessage(MainForm.Instance, e.Message);
                return false;
            }
            finally
            {
                // Runs on every exit, including early returns and errors. It ends label editing
                // and rebuilds the selected node through RefreshData.
                SMTreeView.LabelEdit = false;
                RefreshData();
            }
        }
        public override void Delete()
        {
            SMTreeNode smtreenode = SMTreeView.SelectedNode as SMTreeNode;
            if (smtreenode == null)
            {
                return;
            }
            // A root node, or a parent that is not an SMTreeNode, gets the root-folder warning,
            // and nothing is deleted.
            SMTreeNode parentnode = smtreenode.Parent as SMTreeNode;
            if (parentnode == null)
            {
                MessageTaskDialog.ShowWarningMessage(
                    MainForm.Instance,
                                        Resources.MESSAGE_RENAME_ROOTFOLDER);
                return;
            }
            Data data = smtreenode.Tag as Data;
            if (data == null)
            {
                return;
            }
            if (data.IsCheckout)
            {
                MessageTaskDialog.ShowWarningMessage(
                    MainForm.Instance,
                    string.Format(Resources.MESSAGE_NOTEXECUTE_CHECKOUT,
                    data.SrcPath));
                return;
            }
            // When the folder's data is in use, the question defaults to No. Otherwise the plain
            // delete question is asked.
            if (data.IsExistsUsed)
            {
                if (!MessageTaskDialog.ShowQuestionMessageDefaultNo(
                    MainForm.Instance,
                    Resources.MESSAGE_DELETEFOLDER_WITHUSED))
                {
                    return;
                }
            }
            else
            {
                if (!MessageTaskDialog.ShowQuestionMessage(
                    MainForm.Instance,
                    Resources.MESSAGE_DELETE_FOLDER))
                {
                    return;
                }
            }
            // Background file-list work is cancelled before deleting. After the dialog, the
            // parent's children are rebuilt, the selection is cleared and the file list is
            // emptied, all before the dialog is disposed.
            MainForm.Instance.FileListViewManager.CancelAsync();
            MainForm.Instance.InitResultList();
            using (DeleteFileTaskDialog dialog = new DeleteFileTaskDialog())
            {
                dialog.SetFileList(new string[] { data.SrcPath });
                dialog.Show(MainForm.Instance);
                var filelist = FolderIO.GetFiles(data.SrcPath, true);
                parentnode.CreateChildNodes();
                SMTreeView.SelectedNode = null;
                MainForm.Instance.ClearFileList();
            }

            MainForm.Instance.ShowResultTabPage();
        }
        public override void Property()
        {
            SMTreeNode smtreenode = SMTreeView.SelectedNode as SMTreeNode;
            if (smtreenode == null)
            {
                return;
            }
            Data data = smtreenode.Tag as Data;
            if (data == null)
            {
                return;
            }
            // Opens the shell properties window for the folder's source path, owned by the main
            // form's window handle.
            Utility.ShowProperties(MainForm.Instance.Handle, data.SrcPath);
        }
    }
}
