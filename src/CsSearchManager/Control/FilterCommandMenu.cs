/*
 * Commands for the saved-filter tree. Each method starts from the FilterTreeView's selected
 * FilterTreeNode and acts only on root nodes whose Tag is a WindowsSearch. Renaming is split in
 * two: RenameBefore enables label editing and starts the edit, and RenameAfter gets the typed
 * text, validates it, updates the filter and node, and turns label editing off again. The filter
 * loaded in the main form's editor can be neither renamed nor deleted.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CsSearchManager.Common;
using CsSearchManager.ManageData;
using static CsSearchManager.Common.Utility;

namespace CsSearchManager.Control
{
    public class FilterCommandMenu : CommandMenu
    {
        public FilterCommandMenu()
        {
            // デザインサポート用のコンストラクタ
        }
        public FilterCommandMenu(IContainer container) : base(container)
        {
        }

        public override void RefreshData()
        {
            if (!(this.FilterTreeView.SelectedNode is FilterTreeNode treenode))
                return;

            treenode.CreateChildNodes();
            treenode.ShowFileListView();
        }
        // 名前の変更
        public override void RenameBefore()
        {
            if (!(this.FilterTreeView.SelectedNode is FilterTreeNode treenode))
                return;

            if (!(treenode.Tag is WindowsSearch data))
                return;

            // The filter loaded in the editor is matched by name through EditSearchName, and is
            // refused here before any edit starts.
            if (data.Name == MainForm.Instance.EditSearchName)
            {
                Utility.ShowErrorMessage(MainForm.Instance, "このアイテムは現在編集中の為、名前を変更できません。");
                return;
            }

            if (treenode.Parent != null)
                return;

            // TreeNode.BeginEdit requires LabelEdit to be true, and RenameAfter switches it back
            // off.
            this.FilterTreeView.LabelEdit = true;
            treenode.BeginEdit();
        }
        public bool RenameAfter(TreeNode treenode, string newname)
        {
            try
            {
                if (treenode == null)
                    return false;
                if (string.IsNullOrEmpty(newname))
                    return false;

                // ルートアイテム以外はリネームできない
                if (treenode.Parent != null)
                {
                    ShowWarningMessage(this, Properties.Resources.MESSAGE_RENAME_ROOTFOLDER);
                    return false;
                }

                if (!(treenode.Tag is WindowsSearch data))
                    return false;

                // 入力前後で名前がかわっていない時は何もしない
                if (string.Compare(data.Name, newname) == 0)
                    return false;

                // 既に同じ名前の項目が存在するかチェック
                foreach (TreeNode item in FilterTreeView.Nodes)
                {
                    // string.Compare here is case-sensitive, so a name that differs from an
                    // existing root node only in letter case passes this check.
                    if (string.Compare(item.Text, newname) == 0)
                    {
                        ShowWarningMessage(this, string.Format(
                            Properties.Resources.MESSAGE_EXISTS_FOLDER, Properties.Resources.TEXT_SRCFOLDER, ""));
                        return false;
                    }
                }

                // 名前の変更
                string oldkeypath = treenode.FullPath;
                // The old FullPath was captured first because TreeNode.FullPath is built from node
                // Text; RenameKey then moves list-view settings from the old key to the new one.
                data.Name = newname;
                treenode.Text = newname;
                MainForm.ListViewSetting.RenameKey(oldkeypath, treenode.FullPath);
                return true;
            }
            finally
            {
                // This runs on every exit, including each early return, so label editing stays on
                // only from RenameBefore to the end of RenameAfter.
                FilterTreeView.LabelEdit = false;
            }
        }
        // フィルタ削除
        public override void Delete()
        {
            if (!(this.FilterTreeView.SelectedNode is FilterTreeNode treenode))
                return;

            // 親ノードが取得できればルートアイテムではないら削除できない
            if (treenode.Parent != null)
                return;

            if (!(treenode.Tag is WindowsSearch data))
                return;

            if (data.Name == MainForm.Instance.EditSearchName)
            {
                Utility.ShowErrorMessage(MainForm.Instance, "このアイテムは現在編集中の為、削除できません。");
                return;
            }

            if (!ShowQuestionMessage(this, string.Format(
                Properties.Resources.MESSAGE_DELETE_FILTER, treenode.Text)))
                return;

            // Any asynchronous file-list work is cancelled before the filter and its node are
            // removed.
            MainForm.Instance.FileListViewMgr.CancelAsync();

            MainForm.FilterSetting.FilterList.Remove(data);
            this.FilterTreeView.Nodes.Remove(treenode);
            // Menu enablement is recomputed now that the selected node is gone.
            MainForm.Instance.Menuenablechange();
        }
        // 詳細情報を表示する
        public override void Property()
        {
            if (!(this.FilterTreeView.SelectedNode is FilterTreeNode treenode))
                return;

            // ルートアイテム以外は何もしない
            if (treenode.Parent != null)
                return;

            // If Tag is not a WindowsSearch, the as cast passes null.
            MainForm.Instance.ShowSearchTabPage(treenode.Tag as WindowsSearch);
        }
    }
}
