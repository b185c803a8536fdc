/*
 * Context-menu commands for the file list: an abstract menu base supplies empty defaults, and
 * FileCommandMenu acts mostly on the paths the file list reports as selected. Several commands
 * share one sequence: read the selection, return early when it is empty, clear the result list,
 * hand the paths to a task dialog, refresh the view, then show the result tab. Cut and Copy put
 * the paths on the Windows clipboard with a preferred drop effect, and Paste switches on the
 * clipboard effect to choose between the copy and move dialogs. Renaming is split in two:
 * RenameBefore starts label editing, and RenameAfter validates the edited name and carries out the
 * rename. All shared state is reached through MainForm.Instance and MainForm's static ManageData
 * and SystemSetting.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SearchManager.Dialog;
using SearchManager.ManageData;
using System.Diagnostics;
using SearchManager.Properties;
using SearchManager.Common;using System.IO;

namespace SearchManager
{
    namespace Control
    {
        /// <summary>
        /// Base for the context menus: the command methods are virtual with empty or false
        /// defaults, so a subclass overrides only the commands it supports, while RefreshData,
        /// RenameBefore, Delete and Property must be implemented.
        /// </summary>
        public abstract class CommandMenu : ContextMenuStrip
        {
            /// <summary>
            /// Read through the MainForm singleton on every access rather than cached, so
            /// MainForm.Instance must exist before any command runs.
            /// </summary>
            protected SMTreeView SMTreeView { get { return MainForm.Instance.SMTreeView; } }

            protected FileListViewManager FileListViewMgr { get { return MainForm.Instance.FileListViewManager; } }

            public CommandMenu() { }

            public CommandMenu(System.ComponentModel.IContainer container) : base(container) { }

            /// <summary>
            /// The default returns false, meaning no folder was created; FileCommandMenu does not
            /// override it.
            /// </summary>
            public virtual bool CreateNewFolder() { return false; }

            public virtual void OpenFolder() { }

            public virtual void ClearData() { }

            public virtual void Open(bool Direct, bool ReadOnly) { }

            public virtual void Download() { }
            
            public virtual void Checkout() { }

            public virtual void Checkin() { }

            public virtual void CancelCheckout() { }

            public virtual void Cut() { }

            public virtual void Copy() { }

            public virtual void Paste() { }
		
		    public abstract void RefreshData();

            public abstract void RenameBefore();

            /// <summary>
            /// The base version always returns false. FileCommandMenu declares RenameAfter(int,
            /// string) as an overload, not an override, so a call through a CommandMenu reference
            /// with a TreeNode still reaches this one.
            /// </summary>
            public virtual bool RenameAfter(TreeNode treenode, string newname) { return false; }

            public abstract void Delete();

            public abstract void Property();
        }

        /// <summary>
        /// Commands for items in the file list; most of them work on the paths returned by
        /// GetSelectedFileList rather than on the tree selection.
        /// </summary>
        public class FileCommandMenu : CommandMenu
        {
            public FileCommandMenu() { }

            public FileCommandMenu(System.ComponentModel.IContainer container) : base(container) { }
        
            /// <summary>
            /// With Direct, each selected file is reloaded and opened in place unless it is checked
            /// out. Otherwise ReadOnly picks a download dialog (true) or a checkout dialog (false),
            /// and each file is opened with Open(false) after the dialog returns.
            /// </summary>
            public override void Open(bool Direct, bool ReadOnly)
            {
                List<string> filelist = FileListViewMgr.GetSelectedFileList();
                // An empty selection returns before InitResultList, so the result tab is neither
                // cleared nor shown.
                if (filelist.Count == 0)
                    return;

                MainForm.Instance.InitResultList();
                if (Direct)
                {
                    foreach(string filepath in filelist)
                    {   
                        ManageData.File file = MainForm.ManageData.GetDataEx(filepath) as ManageData.File;
                        if (file != null)
                        {
                            // ClearLastWriteTime runs before Load, and IsCheckout is tested only
                            // after both.
                            file.ClearLastWriteTime();
                            file.Load();

                            // A checked-out file gets an error dialog and is skipped; the loop
                            // carries on with the remaining files.
                            if (file.IsCheckout)
                                MessageTaskDialog.ShowErrorMessage(MainForm.Instance, Resources.ERROR_DIRECTEDIT_CHECKOUT);
                            else
                                file.Open(true);
                        }
                    }
                }
                else
                {
                    // Both dialogs derive from ManageTaskDialog, so the casts let one variable
                    // hold either.
                    ManageTaskDialog task = (ReadOnly) ? (ManageTaskDialog)new DownloadTaskDialog() : (ManageTaskDialog)new CheckoutTaskDialog();
                    try
                    {
                        task.AddFileList(filelist.ToArray());
                        task.Show(MainForm.Instance);
                        // The list is refreshed before the files are opened, and any path that
                        // ManageData cannot resolve as a File is skipped without a message.
                        FileListViewMgr.Refresh();

                        foreach (string filepath in filelist)
                        {
                            ManageData.File file = MainForm.ManageData.GetDataEx(filepath) as ManageData.File;
                            if (file != null)
                                file.Open(false);
                        }
                    }
					finally {
                        // Disposed in finally, so the dialog is released even if opening a file
                        // throws.
                        if (task != null) task.Dispose();
                    }
                }

                MainForm.Instance.ShowResultTabPage();
            }

            /// <summary>
            /// Opens the folder holding the first selected item, falling back to the focused item.
            /// With neither, and the list in plain folder view (eNone), it opens the current folder
            /// itself through Data.Open. The boolean passed is whether the app runs in SearchOnly
            /// mode.
            /// </summary>
            public override void OpenFolder()
            {
                string path = string.Empty;

                List<string> filelist = FileListViewMgr.GetSelectedFileList();
                if (filelist.Count > 0)
                    path = filelist[0];

                if(string.IsNullOrEmpty(path))
                    path = FileListViewMgr.GetFocusedFile();

                if (!string.IsNullOrEmpty(path))
                {
                    Data data = MainForm.ManageData.GetDataEx(path);
                    // A path unknown to ManageData ends the command without any message.
                    if (data == null)
                        return;

                    data.OpenFolder(MainForm.SystemSetting.AppMode == eAppMode.SearchOnly);
                }
                else if (MainForm.Instance.FileListViewManager.SearchMode == FileListViewManager.eSearchMode.eNone)
                {
                    Data data = MainForm.ManageData.GetDataEx(FileListViewMgr.Current);
                    if (data == null)
                        return;

                    data.Open(MainForm.SystemSetting.AppMode == eAppMode.SearchOnly);
                }
            }

            /// <summary>
            /// In search mode the search is rerun by clicking the toolbar button. Otherwise the
            /// selected tree node rebuilds its children and repopulates the list, and the list is
            /// refreshed directly only when no SMTreeNode is selected.
            /// </summary>
            public override void RefreshData()
            {
                // The previous cursor is kept so that the finally block can restore it even when
                // the refresh throws; errors are traced and shown, not rethrown.
                Cursor old = Utility.SetCursor(Cursors.WaitCursor);
                try
                {
                    if (MainForm.Instance.FileListViewManager.SearchMode == FileListViewManager.eSearchMode.eSearch)
                        MainForm.Instance.toolStripButton_Search.PerformClick();
                    else
                    {
                        SMTreeNode node = SMTreeView.SelectedNode as SMTreeNode;
                        if (node != null)
                        {
                            node.CreateChildNodes();
                            node.ShowFileListView();
                        }
                        else
                            MainForm.Instance.FileListViewManager.Refresh();
                    }
                }
                catch (System.Exception ex)
                {
                    Trace.WriteLine(ex.ToString());
                    MessageTaskDialog.ShowErrorMessage(MainForm.Instance, ex.Message);
                }
                finally
                {
                    Utility.SetCursor(old);
                }
            }

            /// <summary>
            /// Runs the download dialog on the selection; unlike Checkout and CancelCheckout, it
            /// does not refresh the list afterwards.
            /// </summary>
            public override void Download()
            {
                List<string> filelist = FileListViewMgr.GetSelectedFileList();
                if (filelist.Count == 0)
                    return;

                MainForm.Instance.InitResultList();
                using (ManageTaskDialog task = new DownloadTaskDialog())
                {
                    task.AddFileList(filelist.ToArray());
                    task.Show(MainForm.Instance);
                }

                MainForm.Instance.ShowResultTabPage();                
            }

            public override void Checkout()
            {
                List<string> filelist = FileListViewMgr.GetSelectedFileList();
                if (filelist.Count == 0)
                    return;

                MainForm.Instance.InitResultList();
                using (ManageTaskDialog task = new CheckoutTaskDialog())
                {
                    task.AddFileList(filelist.ToArray());
                    task.Show(MainForm.Instance);
                    // Refreshed after the dialog returns, so the list is redrawn with whatever
                    // state the checkout left.
                    FileListViewMgr.Refresh();
                }

                MainForm.Instance.ShowResultTabPage();
            }

            /// <summary>
            /// Check-in works on working paths: each selected path is mapped through
            /// SystemSetting.GetFolderPath, and a path it cannot map is passed on unchanged.
            /// </summary>
            public override void Checkin()
            {
                List<string> filelist = FileListViewMgr.GetSelectedFileList();
                if (filelist.Count == 0)
                    return;

                List<string> files = new List<string>();
                foreach (string file in filelist)
                {
                    string srcPath, workPath;
                    // When GetFolderPath returns false, files gets the selected path itself; when
                    // it returns true, only workPath is used and srcPath is discarded.
                    if (!MainForm.SystemSetting.GetFolderPath(file, out srcPath, out workPath))
                        workPath = file;

                    files.Add(workPath);
                }

                MainForm.Instance.InitResultList();
                using (ManageTaskDialog task = new CheckinTaskDialog())
                {
                    task.AddFileList(files.ToArray());
                    task.Show(MainForm.Instance);
                    // Uses the full RefreshData rather than a list refresh, so in search mode the
                    // search is rerun and otherwise the tree node is rebuilt.
                    RefreshData();
                }

                MainForm.Instance.ShowResultTabPage();
            }

            public override void CancelCheckout()
            {
                List<string> filelist = FileListViewMgr.GetSelectedFileList();
                if (filelist.Count == 0)
                    return;

                MainForm.Instance.InitResultList();
                using (ManageTaskDialog task = new CancelCheckoutTaskDialog())
                {
                    task.AddFileList(filelist.ToArray());
                    task.Show(MainForm.Instance);
                    FileListViewMgr.Refresh();
                }

                MainForm.Instance.ShowResultTabPage();
            }

            /// <summary>
            /// Marks the selection for moving. The whole command aborts on the first item that is
            /// missing or checked out, leaving the clipboard as it was; paths that ManageData does
            /// not know pass unchecked.
            /// </summary>
            public override void Cut()
            {
                List<string> filelist = FileListViewMgr.GetSelectedFileList();
                if (filelist.Count == 0)
                    return;

                foreach (string filepath in filelist)
                {
                    Data data = MainForm.ManageData.GetDataEx(filepath);
                    if (data != null)
                    {
                        if (!data.Exists)
                        {
                            MessageTaskDialog.ShowWarningMessage(MainForm.Instance, string.Format(Resources.MESSAGE_NOTEXISTS_FILE, filepath));
                            return;
                        }
                        if (data.IsCheckout)
                        {
                            MessageTaskDialog.ShowWarningMessage(MainForm.Instance, string.Format(Resources.MESSAGE_NOTEXECUTE_CHECKOUT, filepath));
                            return;
                        }
                    }
                }

                try
                {
                    // "Preferred DropEffect" is the shell clipboard format that names the intended
                    // operation, stored as a 4-byte little-endian DWORD. Move is 2, so the bytes
                    // are 2,0,0,0, and Paste switches on the effect that GetClipboardStatus
                    // returns.
                    IDataObject dataObject = new DataObject(DataFormats.FileDrop, filelist.ToArray());
                    byte[] dropEffect = new byte[4];
                    dropEffect[0] = (byte)DragDropEffects.Move;
                    MemoryStream stream = new MemoryStream(dropEffect);
                    dataObject.SetData("Preferred DropEffect", stream);
                    Clipboard.SetDataObject(dataObject);
                    // Overlay data is reloaded after the clipboard changes. Any failure in this
                    // block is only traced, so the user sees no error.
                    MainForm.Instance.FileListViewManager.LoadOverlayIconData();
                }
                catch (System.Exception ex)
                {
                    Trace.WriteLine(ex.ToString());
                }
            }

            /// <summary>
            /// Works like Cut, except that only missing items abort; checked-out items may be
            /// copied.
            /// </summary>
            public override void Copy()
            {
                List<string> filelist = FileListViewMgr.GetSelectedFileList();
                if (filelist.Count == 0)
                    return;

                foreach (string filepath in filelist)
                {   
                    Data data = MainForm.ManageData.GetDataEx(filepath);
                    if(data != null && !data.Exists)
                    {
                        MessageTaskDialog.ShowWarningMessage(MainForm.Instance, string.Format(Resources.MESSAGE_NOTEXISTS_FILE, data.SrcPath));
                        return ;                    
                    }
                }

                try
                {
                    IDataObject dataObject = new DataObject(DataFormats.FileDrop, filelist.ToArray());
                    byte[] dropEffect = new byte[4];
                    // Copy (1) combined with Link (4) gives 5, written as bytes 5,0,0,0; Paste
                    // treats Copy, Link and this combination alike.
                    dropEffect[0] = (byte)(DragDropEffects.Copy | DragDropEffects.Link);
                    MemoryStream stream = new MemoryStream(dropEffect);
                    dataObject.SetData("Preferred DropEffect", stream);
                    Clipboard.SetDataObject(dataObject);
                    MainForm.Instance.FileListViewManager.LoadOverlayIconData();
                }
                catch (System.Exception ex)
                {
                    Trace.WriteLine(ex.ToString());
                }
            }

            /// <summary>
            /// Pastes only in plain folder view (eNone), into FileListViewMgr.Current, and only
            /// when the clipboard holds a non-empty file drop list that FileTaskDialog.Check
            /// accepts.
            /// </summary>
            public override void Paste()
            {
                if (FileListViewMgr.SearchMode != FileListViewManager.eSearchMode.eNone)
                    return;

                string destFolder = FileListViewMgr.Current;
                if (string.IsNullOrEmpty(destFolder))
                    return;

                string[] srcFiles = Clipboard.GetDataObject().GetData(DataFormats.FileDrop) as string[];
                if (srcFiles == null || srcFiles.Length == 0)
                    return;

                if (!FileTaskDialog.Check(srcFiles, destFolder))
                    return;

                MainForm.Instance.InitResultList();
                try
                {
                    // Any effect other than the copy/link values or Move falls to default and
                    // pastes nothing, though the result tab is still shown.
                    var effect = Utility.GetClipboardStatus();
                    switch (effect)
                    {
                        case DragDropEffects.Copy:
                        case DragDropEffects.Link:
                        case DragDropEffects.Copy | DragDropEffects.Link:   //Link
                            // After copying, the view is refreshed and the new paths are selected;
                            // a null from GetDestPaths skips the selection.
                            string[] newpaths = null;
                            using (CopyFileTaskDialog dlg = new CopyFileTaskDialog())
                            {
                                dlg.SetPathList(srcFiles, destFolder);
                                dlg.Show(MainForm.Instance);
                                newpaths = dlg.GetDestPaths();
                            }

                            RefreshData();
                            if (newpaths != null)
                                MainForm.Instance.FileListViewManager.Select(newpaths);

                            break;
                        case DragDropEffects.Move:
                            // Before moving, each source known to ManageData is checked again:
                            // files by their own IsCheckout, anything else by loading a
                            // SearchManagerPropertyMgr from its path. A checked-out source aborts
                            // the paste after InitResultList, so the result tab is cleared but not
                            // shown.
                            foreach (string srcfile in srcFiles)
                            {
                                Data data = MainForm.ManageData.GetDataEx(srcfile);
                                if (data != null)
                                {
                                    if (data.DataType == eDataType.eFile)
                                    {
                                        if (data.IsCheckout)
                                        {
                                            MessageTaskDialog.ShowWarningMessage(MainForm.Instance, string.Format(Resources.MESSAGE_NOTEXECUTE_CHECKOUT, data.SrcPath));
                                            return;
                                        }
                                    }
                                    else
                                    {
                                        SearchManagerPropertyMgr mgr = new SearchManagerPropertyMgr();
                                        if (mgr.Load(srcfile))
                                        {
                                            if (mgr.IsCheckout)
                                            {
                                                MessageTaskDialog.ShowWarningMessage(MainForm.Instance, string.Format(Resources.MESSAGE_NOTEXECUTE_CHECKOUT, srcfile));
                                                return;
                                            }
                                        }
                                    }
                                }
                            }

                            string[] newpaths2 = null;
                            using (MoveFileTaskDialog dlg = new MoveFileTaskDialog())
                            {
                                dlg.SetPathList2(srcFiles, destFolder);
                                dlg.Show(MainForm.Instance);
                                newpaths2 = dlg.GetDestPaths();
                            }

                            RefreshData();
                            if (newpaths2 != null)
                                MainForm.Instance.FileListViewManager.Select(newpaths2);

                            // Clearing the clipboard and the overlay icons after a move means a
                            // second Paste finds no file drop and returns, so the same files
                            // cannot be moved twice.
                            Clipboard.Clear();
                            MainForm.Instance.FileListViewManager.ClearOverlayIcon();

                            break;
                        default: break;
                    }
                }
                catch (System.Exception ex)
                {
                    // Exceptions are only traced; ShowResultTabPage still runs afterwards.
                    Trace.WriteLine(ex.ToString());
                }

                MainForm.Instance.ShowResultTabPage();
            }

            /// <summary>
            /// Starts in-place editing of the single selected item, and RenameAfter finishes it and
            /// turns LabelEdit back off. Nothing happens unless exactly one file and exactly one
            /// list item are selected.
            /// </summary>
            public override void RenameBefore()
            {
                List<string> filelist = FileListViewMgr.GetSelectedFileList();
                if (filelist.Count != 1)
                    return;

                Data data = MainForm.ManageData.GetData(filelist[0]);
                // A null or invalid data item is reported as an error, and editing does not start.
                if (data == null || data.IsInvalid)
                {
                    MessageTaskDialog.ShowErrorMessage(MainForm.Instance, string.Format(Resources.MESSAGE_ERROR_EXECMGRDATA, filelist[0]));
                    return;
                }

                ListView listview = FileListViewMgr.GetActiveListView();
                if (listview == null)
                    return;

                ListView.SelectedIndexCollection indices = listview.SelectedIndices;
                if (indices.Count != 1)
                    return;

                ListViewItem item = listview.Items[listview.SelectedIndices[0]];
                if (item == null)
                    return;

                listview.LabelEdit = true;
                item.BeginEdit();

                // The edit box is fetched with LVM_GETEDITCONTROL, and EM_SETSEL selects from 0 to
                // the length of the name without its extension. For "report.txt" that is the first
                // 6 characters, leaving ".txt" unselected.
                IntPtr hwnd = WindowsAPI.SendMessage(listview.Handle, (uint) WindowsAPI.eMsg.LVM_GETEDITCONTROL, IntPtr.Zero, IntPtr.Zero);
                if (hwnd != IntPtr.Zero)
                    WindowsAPI.SendMessage(hwnd, (uint)WindowsAPI.eMsg.EM_SETSEL, IntPtr.Zero, (IntPtr)Path.GetFileNameWithoutExtension(item.Text).Length);
            }

            /// <summary>
            /// Validates and applies the edited label of the item at itemidx, returning true only
            /// when the rename ran and the list was updated. Each rejection returns false, most of
            /// them with a warning, and the finally block ends label editing in every case.
            /// </summary>
            public bool RenameAfter(int itemidx, string newname)
            {
                ListView listview = FileListViewMgr.GetActiveListView();
                try
                {
                    if (listview == null)
                        return false;

                    if (string.IsNullOrEmpty(newname))
                        return false;

                    ListViewItem item = listview.Items[itemidx];
                    if (item == null)
                        return false;

                    string oldname = item.Text;
                    if (string.IsNullOrEmpty(oldname))
                        return false;

                    string filepath = item.Tag as string;
                    if (string.IsNullOrEmpty(filepath))
                        return false;

                    // When the label differs from the name Utility.GetName gives for the path, the
                    // path's extension is appended. For example, with label "report", name
                    // "report.txt" and a GetExtension result of ".txt", typing "summary" gives
                    // "summary.txt".
                    string curname = Utility.GetName(filepath);
                    if (string.Compare(oldname, curname) != 0)
                        newname += Utility.GetExtension(filepath);

                    // Checked after the extension is appended, so the full new name is tested
                    // against the invalid file-name characters.
                    if (newname.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) >= 0)
                    {
                        MessageTaskDialog.ShowWarningMessage(MainForm.Instance, Resources.MESSAGE_FILE_RESERVEDCHAR);
                        return false;
                    }

                    Data data = MainForm.ManageData.GetDataEx(filepath);
                    if (data == null)
                        return false;

                    // An unchanged name, compared case-sensitively, is not treated as an error; it
                    // returns false without a message.
                    if (string.Compare(Utility.GetName(filepath), newname) == 0)
                        return false;

                    // The new name is tested against the parent's source folder, and an existing
                    // entry there stops the rename.
                    if (SearchManager.Common.FileIO.IsExists(Utility.CombinePath(data.Parent.SrcPath, newname)))
                    {
                        MessageTaskDialog.ShowWarningMessage(MainForm.Instance, string.Format(Resources.MESSAGE_EXISTS_FILE, Resources.TEXT_SRCFOLDER, ""));
                        return false;
                    }

                    if (!data.Exists)
                    {
                        MessageTaskDialog.ShowWarningMessage(MainForm.Instance, string.Format(Resources.MESSAGE_NOTEXISTS_FILE, data.SrcPath));
                        return false;
                    }



                    if (data.IsCheckout)
                    {
                        MessageTaskDialog.ShowWarningMessage(MainForm.Instance, string.Format(Resources.MESSAGE_NOTEXECUTE_CHECKOUT, data.SrcPath));
                        return false;
                    }

                    // Extensions are compared ignoring case, so changing .TXT to .txt asks
                    // nothing, while any other change of extension needs the user's yes.
                    if (string.Compare(Utility.GetExtension(data.SrcPath), Utility.GetExtension(newname), true) != 0
                        && !MessageTaskDialog.ShowQuestionMessage(MainForm.Instance, Resources.MESSAGE_RENAME_EXT))
                    {
                        return false;
                    }

                    MainForm.Instance.InitResultList();

                    // Stays false when the item has no uses elsewhere, so Rename is then told not
                    // to include used files.
                    bool withUsedFile = false;
                    // For an item referenced elsewhere, the where-used tab is shown first. The
                    // answer to the question is passed to Rename as withUsedFile.
                    if (data.IsExistsUsed)
                    {
                        MainForm.Instance.ShowWhereUsedTabPage();
                        withUsedFile = MessageTaskDialog.ShowQuestionMessage(MainForm.Instance, Resources.MESSAGE_RENAMEFILE_WITHUSED);
                    }

                    if (!data.Rename(newname, withUsedFile))
                    {
                        MessageTaskDialog.ShowErrorMessage(MainForm.Instance, Resources.MESSAGE_FAILED_RENAME);
                        return false;
                    }

                    // The list entry is moved from the old filepath to data.SrcPath as read after
                    // Rename.
                    FileListViewMgr.Rename(filepath, data.SrcPath);
                    MainForm.Instance.ShowResultTabPage();                
                    FileListViewMgr.Refresh();

                    return true;
                }
                catch (System.Exception ex)
                {
                    Trace.WriteLine(ex.ToString());
                    MessageTaskDialog.ShowErrorMessage(MainForm.Instance, ex.Message);
                    return false;
                }
                finally
                {
                    if (listview != null)
                        listview.LabelEdit = false;
                }
            }

            /// <summary>
            /// Deletes the selection after confirmation. If any item is referenced elsewhere
            /// (IsExistsUsed), the where-used tab is shown and the question defaults to No;
            /// otherwise the plain delete question is asked.
            /// </summary>
            public override void Delete()
            {
                List<string> filelist = FileListViewMgr.GetSelectedFileList();
                if (filelist.Count == 0)
                    return;

                bool exists_flag = false;
                foreach (string filepath in filelist)
                {
                    Data data = MainForm.ManageData.GetData(filepath);                    
                    if (data != null && data.IsExistsUsed)
                    {
                        exists_flag = true;
                        break;
                    }
                }

                if(exists_flag) {
					MainForm.Instance.ShowWhereUsedTabPage();
                    if (!MessageTaskDialog.ShowQuestionMessageDefaultNo(MainForm.Instance, Resources.MESSAGE_DELETEFILE_WITHUSED))
						return;
                }
                else
                    if (!MessageTaskDialog.ShowQuestionMessage(MainForm.Instance, Resources.MESSAGE_DELETE_FILE))
                        return;
                
                // Pending asynchronous list work is cancelled before the delete dialog runs.
                MainForm.Instance.FileListViewManager.CancelAsync();
                MainForm.Instance.InitResultList();
                using (DeleteFileTaskDialog task = new DeleteFileTaskDialog())
                {
                    task.SetFileList(filelist.ToArray());
                    task.Show(MainForm.Instance);

                    // Only items whose Result reports eSuccess are removed from the list, and
                    // failed or unresolved items stay. Reload(false) runs afterwards in every
                    // case.
                    foreach (string filepath in filelist)
                    {
                        Data data2 = MainForm.ManageData.GetDataEx(filepath);
                        if (data2 != null && data2.Result != null && data2.Result.Status == eResultStatus.eSuccess)
                            FileListViewMgr.RemoveItem(filepath);
                    }

                    FileListViewMgr.Reload(false);
                }

                MainForm.Instance.ShowResultTabPage();                
            }
            
            /// <summary>
            /// Shows the property tab; the selection itself is not read here.
            /// </summary>
            public override void Property()
            {
                MainForm.Instance.ShowPropertyTabPage();                
            }
        }
    }
}
