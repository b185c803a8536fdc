/*
 * Handles the tree-view commands for saved search filters: refresh, rename, delete and show
 * properties. Each command acts on the currently selected SMTreeNode. A filter is a top-level node
 * whose Tag is a WindowsSearch, and rename, delete and property skip nodes that have a parent, so
 * only those roots are changed. Renaming takes two steps: RenameBefore checks the node and turns
 * on label editing, and RenameAfter checks the typed name, updates both the WindowsSearch and the
 * node text, moves the list-view sort key, and turns label editing off on every exit. Deleting
 * removes the filter from MainForm.FilterSetting.FilterList and its node from the tree together.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using SearchManager.Common;
using SearchManager.Dialog;
using SearchManager.ManageData;
using SearchManager.Properties;


namespace SearchManager.Control
{
    public class FilterCommandMenu : CommandMenu
    {
        public FilterCommandMenu()
        { }
        public FilterCommandMenu(IContainer container)
            : base(container)
        { }

        /// <summary>
        /// Rebuilds the selected node's children, then shows its files only when it is a folder
        /// node or any node below the root. A root node of another type only has its children
        /// rebuilt.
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
        public override void RenameBefore()
        {
            SMTreeNode smtreenode = SMTreeView.SelectedNode as SMTreeNode;
            if (smtreenode == null)
            {
                return;
            }
            WindowsSearch windSearch = smtreenode.Tag as WindowsSearch;
            if (windSearch == null)
            {
                return;
            }
            // A filter whose name matches the search open for editing in the main form cannot be
            // renamed. The error dialog returns before label editing is turned on.
            if (windSearch.Name == MainForm.Instance.EditSearchName)
            {
                MessageTaskDialog.ShowErrorMessage(
                    MainForm.Instance,
                                        "このアイテムは現在編集中の為、名前を変更できません。");
                return;
            }
            // Nodes under a filter root are not renamed here, so editing never starts for them.
            if (smtreenode.Parent != null)
            {
                return;
            }

            // LabelEdit has to be on before BeginEdit can start editing. RenameAfter turns it off
            // again in its finally block.
            SMTreeView.LabelEdit = true;
            smtreenode.BeginEdit();
        }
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
                if (treenode.Parent != null)
                {
                    MessageTaskDialog.ShowWarningMessage(
                        MainForm.Instance,
                                            Resources.MESSAGE_RENAME_ROOTFOLDER);
                    return false;
                }
                WindowsSearch windSearch = treenode.Tag as WindowsSearch;
                if (windSearch == null)
                {
                    return false;
                }
                // string.Compare here is case-sensitive, so renaming "abc" to "ABC" is not treated
                // as unchanged and goes on to the duplicate check.
                if (0 == string.Compare(windSearch.Name, newname))
                {
                    // 同じ場合には処理しない
                    return false;
                }
                // Only top-level nodes of filter type are checked. A text match with any of them
                // shows the warning and returns false, leaving the filter unchanged.
                foreach (TreeNode tmp in SMTreeView.Nodes)
                {
                    SMTreeNode node = tmp as SMTreeNode;
                    if (node.NodeType != SMTreeNode.eNodeType.eFilter)
                    {
                        continue;
                    }
                    if (0 == string.Compare(tmp.Text, newname))
                    {
                        MessageTaskDialog.ShowWarningMessage(
                            MainForm.Instance,
                            string.Format(Resources.MESSAGE_EXISTS_FOLDER,
                                Resources.TEXT_SRCFOLDER, ""));
                        return false;
                    }
                }

                // FullPath is built from node texts, so the old path has to be read before Text
                // changes. RenameKey needs both the old and the new path to carry the stored sort
                // setting across.
                string oldtreenodepath = treenode.FullPath;

                // The WindowsSearch name and the node text are set together, so the filter list
                // and the tree show the same name.
                windSearch.Name = newname;
                treenode.Text = newname;

                // ソート数値のキー変更
                MainForm.ListViewSetting.RenameKey(oldtreenodepath, treenode.FullPath);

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
                // Runs on every exit, including the early returns and the catch, so the tree never
                // stays in label-edit mode.
                SMTreeView.LabelEdit = false;
            }
        }
        public override void Delete()
        {
            SMTreeNode smtreenode = SMTreeView.SelectedNode as SMTreeNode;
            if (smtreenode == null)
            {
                return;
            }
            if (smtreenode.Parent != null)
            {
                return;
            }
            WindowsSearch windSearch = smtreenode.Tag as WindowsSearch;
            if (windSearch == null)
            {
                return;
            }
            // This is the same guard as in rename: the filter open in the editor cannot be
            // deleted.
            if (windSearch.Name == MainForm.Instance.EditSearchName)
            {
                MessageTaskDialog.ShowErrorMessage(
                    MainForm.Instance,
                                        "このアイテムは現在編集中の為、削除できません。");
                return;
            }
            if (!MessageTaskDialog.ShowQuestionMessage(
                MainForm.Instance, 
                string.Format(Resources.MESSAGE_DELETE_FILTER, smtreenode.Text)))
            {
                return;
            }
            // Background file-list loading is cancelled before the filter leaves FilterList and
            // its node leaves the tree. The menu enable states are then recomputed.
            MainForm.Instance.FileListViewManager.CancelAsync();
            MainForm.FilterSetting.FilterList.Remove(windSearch);
            SMTreeView.Nodes.Remove(smtreenode);
            MainForm.Instance.ChangeEnableMenuControl();
        }
        public override void Property()
        {
            SMTreeNode smtreenode = SMTreeView.SelectedNode as SMTreeNode;
            if (smtreenode == null)
            {
                return;
            }
            if (smtreenode.Parent != null)
            {
                return;
            }
            // Passes the root node's Tag, cast to WindowsSearch, to the main form's search tab
            // page.
            MainForm.Instance.ShowSearchTabPage(smtreenode.Tag as WindowsSearch);
        }
    }
}
