/*
 * Shows the filter folder tree: Load builds one root node per entry of
 * MainForm.FilterSetting.FilterList, and CreateSearchTreeNode adds or reuses a single root node
 * named "SearchTreeNode" for the current search. When that node has no children after expanding,
 * it is removed and a warning is shown. DeleteSearchTreeNode removes that node again.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using CsSearchManager.ManageData;
using CsSearchManager.Common;

namespace CsSearchManager.Control
{
    /// <summary>
    /// フィルター表示用フォルダツリービュー
    /// </summary>
    public class FilterTreeView : FolderTreeView
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FilterTreeView()
            : base()
        {
        }

        /// <summary>
        /// 初期表示
        /// </summary>
        public override void Load()
        {
            this.Nodes.Clear();

            foreach (WindowsSearch pair in MainForm.FilterSetting.FilterList)
            {
                FilterTreeNode viewitem = new FilterTreeNode(pair);
                // Filter roots use images 3 and 4, while plain folder roots use image 0.
                viewitem.ImageIndex = 3;
                viewitem.SelectedImageIndex = 4;

                this.Nodes.Add(viewitem);
            }

        }

        /// <summary>
        /// 検索項目反映
        /// </summary>
        public void CreateSearchTreeNode(WindowsSearch ws)
        {
            SearchTreeNode node = null;

            // Looks the node up by its Name, so only one search node exists at a time and a repeat
            // search reuses it.
            int index = this.Nodes.IndexOfKey("SearchTreeNode");

            if (index < 0)
            {
                node = new SearchTreeNode(ws);
                this.Nodes.Add(node);
            }
            else
            {
                node = this.Nodes[index] as SearchTreeNode;
                // The reused node only gets its Tag replaced with the new condition.
                node.Tag = ws; 
            }

            node.Expand();

            // No children after expanding means the condition matched nothing, so the empty node
            // is not kept.
            if (node.Nodes.Count == 0)
            {
                this.Nodes.Remove(node);
                Utility.ShowWarningMessage(this, Properties.Resources.MESSAGE_NOTMATCH_CONDITION);
            }

            // Clearing the selection and the file list keeps the list from showing results of the
            // old node.
            this.SelectedNode = null;
            MainForm.Instance.ClearFileList();
            MainForm.Instance.ShowFilterTreeTabPage();
        }

        /// <summary>
        /// フィルタ検索項目削除
        /// </summary>
        public void DeleteSearchTreeNode()
        {
            int index = this.Nodes.IndexOfKey("SearchTreeNode");

            // A missing node is ignored, so calling this twice is harmless.
            if (index >= 0)
            {
                this.Nodes.RemoveAt(index);
            }
        }

    }
}
