/*
 * Supplies the node types for a Windows Forms tree that shows folder nodes and saved Windows
 * Search filter nodes, each carrying its data object in Tag. The tree asks a node to build its
 * children with CreateChildNodes and to fill the main form's file list with ShowFileListView.
 * Until children are built, a node holds a single placeholder child "*" so that the expand glyph
 * shows. Folder nodes also find and remove nodes by path (Expand, IsHasPath, RemoveNode). Every
 * insertion goes through Sort, which keeps siblings in case-insensitive text order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using Microsoft.WindowsAPICodePack.Shell;
using Microsoft.WindowsAPICodePack.Shell.PropertySystem;
using SearchManager.Common;
using SearchManager.ManageData;
using SearchManager.Dialog;

namespace SearchManager.Control
{
    /// <summary>
    /// Base class for every node in the tree; NodeType and Key let callers tell folder, filter and
    /// search nodes apart without casting.
    /// </summary>
    public abstract class SMTreeNode : TreeNode
    {
        #region "Constractor"

        /// <summary>
        /// Creates a node with no text and no placeholder child; the constructor taking Data adds
        /// the placeholder.
        /// </summary>
        public SMTreeNode()
            : base()
        {
        }

        public SMTreeNode(Data data)
            : base(data.Name)
        {
            // 符号ダミー追加
            InitializeComponent();
        }

        /// <summary>
        /// Adds the placeholder child "*" with image 9; CreateChildNodes calls Nodes.Clear first,
        /// which removes the placeholder again once the real children are built.
        /// </summary>
        protected void InitializeComponent()
        {
            //ノード表示以前にカウントアイコン表示を行うために符号で子供がいる事をあらかじめ設定する
            this.Nodes.Add(new TreeNode("*", 9, 9));
        }

        #endregion "Constractor"

        #region "Method"

        #region "Abstract"

        /// <summary>
        /// ノードのタイプ
        /// </summary>
        public abstract eNodeType NodeType
        {
            get;
        }

        /// <summary>
        /// ノードのキー
        /// </summary>
        public abstract string Key
        {
            get;
        }

        /// <summary>
        /// 子供ノードの作成
        /// </summary>
        public abstract bool CreateChildNodes();

        /// <summary>
        /// ファイル一覧を表示する。
        /// </summary>
        public abstract bool ShowFileListView();

        #endregion "Abstract"

        #region "Virtual"

        /// <summary>
        /// アイコンの初期化
        /// </summary>
        public virtual void InitializeIcon()
        {
        }

        /// <summary>
        /// フォルダ名（参照パス）から再帰的にツリーを展開を行います。
        /// </summary>
        /// <param name="folderpath">フォルダ名（参照パス）</param>
        /// <returns></returns>
        public virtual SMTreeNode Expand(string folderpath)
        {
            // Nodes that do not override this, the filter and search nodes, always return null, so
            // a path lookup stops when it reaches them.
            return null;
        }
       

        /// <summary>
        /// データ クリア
        /// </summary>
        public void ClearData()
        {
            // Nodes whose Tag is not a Data, the filter and search nodes, are left unchanged.
            var data = Tag as Data;
            if (data == null)
            {
                return;
            }

            data.ClearData();
        }

        public virtual bool IsHasPath(string path)
        {
            // The base version matches no path, so RemoveNode and Expand never descend into nodes
            // that do not override it.
            return false;
        }

        /// <summary>
        /// ノードの削除
        /// </summary>
        /// <param name="folderpath">フォルダ名（参照パス）</param>
        public void RemoveNode(string folderpath)
        {
            // Walks the children from last to first, so RemoveAt(i) does not shift the indexes
            // still to be visited; it only descends into folder nodes whose path contains the
            // target.
            for (int i = Nodes.Count - 1; i >= 0; i--)
            {
                var node = Nodes[i] as SMTreeNode;
                if (node == null)
                {
                    continue;
                }

                // フォルダの削除をツリーで再帰的に行う。
                if (node.NodeType == eNodeType.eFolder && node.IsHasPath(folderpath))
                {
                    // When a folder contains the target path but is not the target itself, the
                    // call below repeats the search one level down, until the exact node is found
                    // and removed.
                    Data data = node.Tag as Data;
                    if (data == null)
                    {
                        continue;
                    }

                    // 削除対象フォルダ
                    if (string.Compare(folderpath, data.SrcPath, true) == 0)
                    {
                        // 削除がファイル一覧に表示されているなら表示をクリアする。
                        if (node.IsSelected || MainForm.Instance.FileListViewManager.Current == data.SrcPath)
                        {
                            // The file list is cleared first so it does not keep showing files
                            // from a folder whose node is about to disappear.
                            MainForm.Instance.FileListViewManager.Clear();
                        }

                        // 削除対象のフォルダを削除
                        Nodes.RemoveAt(i);
                        // Only one node can equal the path, so the scan stops once it has been
                        // removed.
                        break;
                    }
                    // 子供から順に削除対象のフォルダまで再帰的に削除
                    node.RemoveNode(folderpath);
                }
            }
        }

        #endregion "Virtual"

        #region "Public"

        /// <summary>
        /// Moves sort_node in front of the first child whose text is greater, ignoring case; if no
        /// child is greater, the node stays where it is, which for a freshly added node is the end.
        /// Example: with children "b", "d" and "c" just added at index 2, the loop reaches "d",
        /// removes "c" and inserts it at the index of "d", giving "b", "c", "d".
        /// </summary>
        public void Sort(TreeNode sort_node)
        {
            if (sort_node == null) { return; }

            foreach (TreeNode node in Nodes)
            {
                // The loop stops right after the collection is changed, so the foreach never reads
                // a modified collection.
                if (string.Compare(node.Text, sort_node.Text, true) > 0)
                {
                    // 現在ツリーに配置している場合は一旦削除して挿入
                    if (Nodes.Contains(sort_node))
                    {
                        Nodes.Remove(sort_node);
                    }
                    // IndexOf is taken after the removal, so the index of node is already correct
                    // for the shortened list.
                    Nodes.Insert(Nodes.IndexOf(node), sort_node);
                    break;
                }
            }
        }

        #endregion "Public"

        #endregion "Method"

        #region "Type"

        /// <summary>
        /// The values returned by NodeType; RemoveNode only acts on eFolder nodes.
        /// </summary>
        public enum eNodeType
        {
            eFolder,
            eFilter,
            eSearch
        }

        #endregion "Type"
    }

    /// <summary>
    /// A folder node whose Tag is the Data for one folder; its children are built from that
    /// folder's SubFolders.
    /// </summary>
    public class FolderTreeNode : SMTreeNode
    {
        public FolderTreeNode()
        { 
        }

        /// <summary>
        /// The base constructor has already set Text to data.Name and added the placeholder child.
        /// </summary>
        public FolderTreeNode(Data data)
            : base(data)
        {
            Name = "FolderTreeNode";

            Tag = data;

            // Images 1 and 2 are the normal and selected folder icons; InitializeIcon sets the
            // same pair again.
            ImageIndex = 1;
            SelectedImageIndex = 2; 
        }
      
        #region "Override"

        /// <summary>
        /// ノードのタイプ
        /// </summary>
        public override eNodeType NodeType
        {
            get { return eNodeType.eFolder; }
        }

        /// <summary>
        /// ノードのキー
        /// </summary>
        public override string Key
        {
            // The key combines the node Name with the source path, for example "FolderTreeNode:"
            // followed by the path, so two folders with the same display name still get different
            // keys.
            get
            {
                var data = Tag as Data;
                if (data == null)
                {
                    return string.Empty;
                }

                return string.Format("{0}:{1}", Name, data.SrcPath);
            }
        }

        /// <summary>
        /// 子供ノードの作成
        /// </summary>
        public override bool CreateChildNodes()
        {
            var data = Tag as Data;
            if (data == null)
            {
                return false;
            }

            if (data.DataType != eDataType.eFolder)
            {
                return false;
            }

            Folder folder = data as Folder;
            if (folder == null)
            {
                return false;
            }

            // Clearing removes the placeholder, and also any children built earlier, so calling
            // this again rebuilds the list from scratch.
            Nodes.Clear();

            foreach (string path in folder.SubFolders)
            {
                // Empty entries in SubFolders are skipped rather than turned into nodes.
                if(0 == path.Length) 
                {
                    continue;
                }

                int index;

                // Each child is created through its Data constructor, so it gets its own
                // placeholder and can be expanded in turn.
                index = Nodes.Add(new FolderTreeNode(MainForm.ManageData.GetDataEx(path)));
                Sort(Nodes[index]);
            }

            return true;
        }


        /// <summary>
        /// アイコンの初期化
        /// </summary>
        public override void InitializeIcon()
        {
            // Nodes that have a parent get the folder icons back, while a root node keeps its own
            // icon; the call then passes down through every descendant.
            if (this.Parent != null)
            {
                ImageIndex = 1;
                SelectedImageIndex = 2;
            }

            // 子要素も呼ぶ
            foreach (TreeNode node in Nodes)
            {
                SMTreeNode smnode = node as SMTreeNode;
                if (smnode != null)
                {
                    smnode.InitializeIcon();
                }
            }
        }
        /// <summary>
        /// ファイル一覧を表示する。
        /// </summary>
        public override bool ShowFileListView()
        {
            // Returns false without touching the list when there is no main form or the Tag is not
            // folder data.
            if (MainForm.Instance == null) { return false; }

            var data = Tag as Data;
            if (data == null)
            {
                return false;
            }

            if (data.DataType != eDataType.eFolder)
            {
                return false;
            }

            // 非同期処理をキャンセルする
            MainForm.Instance.FileListViewManager.CancelAsync();

            // Any file list that is still loading was cancelled just above, before the subfolder
            // files of this folder are loaded.
            Folder folder = data as Folder;
            if (folder == null)
            {
                return false;
            }

            // The folder's source path is passed as the list's current location; RemoveNode
            // compares against it to decide whether to clear the list.
            MainForm.Instance.LoadFileList(data.SrcPath, folder.SubFiles, FileListViewManager.eSearchMode.eNone);
            return true;
        }

        /// <summary>
        /// フォルダ名（参照パス）から再帰的にツリーを展開を行います。
        /// </summary>
        /// <param name="folderpath">フォルダ名（参照パス）</param>
        /// <returns></returns>
        public override SMTreeNode Expand(string folderpath)
        {
            // ツリーを展開する
            Expand();

            // 子ノードのなかで指定されたフォルダが含まれるノードを返す。

            foreach (TreeNode node in Nodes)
            {
                // The tree is expanded before this loop, so the children exist when they are
                // searched.
                SMTreeNode smnode = node as SMTreeNode;
                if (smnode == null)
                {
                    continue;
                }

                // 指定されたパスのフォルダが含まれていないばいはスキップ
                if (smnode.IsHasPath(folderpath) == false)
                {
                    // Only the first child that contains the path is followed; the others are
                    // passed over.
                    continue;
                }

                // 親フォルダを発見したら、Treeを再帰的に遡る。
                if (string.Compare(folderpath, (node.Tag as Data).SrcPath, true) == 0)
                {
                    // An exact match, ignoring case, ends the search, and this child is the node
                    // returned.
                    return smnode;
                }
                else
                {
                    // A child that only contains the path is expanded in turn, so the search goes
                    // one level deeper with each call.
                    return smnode.Expand(folderpath);
                }
            }

            // Null means no child contains the path.
            return null;
        }

        /// <summary>
        /// Tells whether path is this folder or lies inside it; null or empty paths never match.
        /// </summary>
        public override bool IsHasPath(string path)
        {
            if (string.IsNullOrEmpty(path)) return false;
            if (string.IsNullOrEmpty(this.Tag.ToString())) return false;

            var thispath = Utility.Add_LastSeparator((this.Tag as Data).SrcPath);
            var targetpath = Utility.Add_LastSeparator(path);

            // Both paths are lower-cased, so the test is a prefix match at position 0 that ignores
            // case.
            return targetpath.ToLower().IndexOf(thispath.ToLower()) == 0;
        }

        #endregion "Override"
    }

    /// <summary>
    /// A node whose Tag is a WindowsSearch; it is expandable only when the search is grouped, and
    /// its children are one SearchTreeNode per group value.
    /// </summary>
    public class FilterTreeNode : SMTreeNode
    {
        public FilterTreeNode(WindowsSearch ws)
        { 
            Name = "FilterTreeNode";
            Text = ws.Name;
            Tag = ws;

            ImageIndex = 5;
            SelectedImageIndex = 6;

            // グループ化の設定を行っているなら、符号を表示する
            if (ws.IsGroupSearch)
            {
                // A search that is not grouped gets no placeholder, so it shows no expand glyph.
                InitializeComponent();
            }
        }

        #region "Override"


        /// <summary>
        /// ノードのタイプ
        /// </summary>
        public override eNodeType NodeType
        {
            get { return eNodeType.eFilter; }
        }

        /// <summary>
        /// ノードのキー
        /// </summary>
        public override string Key
        {
            // The key uses the search name, so two searches with the same name produce the same
            // key.
            get
            {
                var ws = Tag as WindowsSearch;
                if (ws == null)
                {
                    return string.Empty;
                }

                return string.Format("{0}:{1}", Name, ws.Name);
            }
        }
        /// <summary>
        /// 子供ノードの作成
        /// </summary>
        public override bool CreateChildNodes()
        {
            var ws = Tag as WindowsSearch;
            if (ws == null)
            {
                return false;
            }

            // A search that is not grouped has no children to build.
            if (!ws.IsGroupSearch)
            {
                return false;
            }

            //ステータスの時にキャンセルして終了
            foreach (SearchCondition condition in ws.WhereList)
            {
                // Quick conditions that fail Utility.Checksqlword stop the build with an error
                // message, before any query runs.
                if (condition.Type == SearchCondition.eConditionType.eQuick && Utility.Checksqlword(condition.Value))
                {
                    MessageTaskDialog.ShowErrorMessage(MainForm.Instance, SearchManager.Properties.Resources.MESSAGE_CheckQuick);
                    return false;
                }
            }

            // The placeholder is removed here; if the query then fails, it is added back below so
            // the node can be expanded again.
            Nodes.Clear();

            // Only the first group condition decides how the results are split into child nodes.
            GroupCondition gcondition = ws.GroupList[0];

            // Windows Search 検索 Show
            List<string> items;
            string canceledPath = string.Empty;

            // The second argument is true when building group nodes and false when listing files.
            if (!ws.ExecuteWithProgress(out items, true, out canceledPath))
            {
                // エラーが返却された場合は、符号を戻す。
                InitializeComponent();

                MessageTaskDialog.ShowErrorMessage(MainForm.Instance, string.Format(SearchManager.Properties.Resources.MESSAGE_NOTMATCH_FILE, canceledPath));
                return false;
            }

            // 各項目の重複削除条件に「|」があった場合就職ノードで表示させる
            // または条件に該当している「abcde a|b|c」ならば parent abcde 定義する。 
            if (gcondition.GroupType == GroupCondition.eGroupType.ePropery && MainForm.SystemSetting.FileSaerch.Count > 0)
            {
                // 検索、重複削除実行
                Hashtable ht = new Hashtable();

                foreach (string item in items)
                {
                    // Skips empty values, the text used for "nothing", and values that contain the
                    // extension name, ignoring case; the same filter is used in every pass below.
                    if (string.IsNullOrEmpty(item) || item == Properties.Resources.TEXT_NOTHING_NODENAME || item.ToLower().Contains(Properties.Resources.SEARCHMGR_EXTNAME))
                    {
                        continue;
                    }
                    var fileSerchs = item.Split(MainForm.SystemSetting.FileSaerch.ToArray(), StringSplitOptions.None);
                    // The first pass only handles values that the configured separators split into
                    // two or more parts.
                    if (fileSerchs.Length == 1) { continue; }
                    foreach (string fileSerch in fileSerchs)
                    {
                        var name = fileSerch.Trim();

                        // 重複チェック
                        if (string.IsNullOrEmpty(name) || ht.ContainsKey(name))
                        {
                            continue;
                        }

                        // Parts from multi-valued items are built with true as the second argument
                        // to GetGroupSearch.
                        int index = Nodes.Add(new SearchTreeNode(ws.GetGroupSearch(name, true)));
                        if (index < 0)
                        {
                            continue;
                        }

                        // The Hashtable stores the names already added, which removes duplicates
                        // across both passes. Example with separator "|" and items "a|b", "b",
                        // "c": the first pass adds "a" and "b", and the second pass skips "b" and
                        // adds "c".
                        ht.Add(name, null);
                        Sort(Nodes[index]);
                    }
                }

                // 検索、重複削除実行
                foreach (string item in items)
                {
                    // The second pass takes the single-valued items, built with false, so a name
                    // first seen as part of a multi-valued item keeps the node from the first
                    // pass.
                    if (string.IsNullOrEmpty(item) || item == Properties.Resources.TEXT_NOTHING_NODENAME || item.ToLower().Contains(Properties.Resources.SEARCHMGR_EXTNAME))
                    {
                        continue;
                    }
                    var fileSerchs = item.Split(MainForm.SystemSetting.FileSaerch.ToArray(), StringSplitOptions.None);
                    // 「|」が一つでもあっら除外する。
                    if (!(fileSerchs.Length <= 1)) { continue; }
                    foreach (string fileSerch in fileSerchs)
                    {
                        var name = fileSerch.Trim();

                        // 重複チェック
                        if (string.IsNullOrEmpty(name) || ht.ContainsKey(name))
                        {
                            continue;
                        }

                        int index = Nodes.Add(new SearchTreeNode(ws.GetGroupSearch(name, false)));
                        if (index < 0)
                        {
                            continue;
                        }

                        ht.Add(name, null);
                        Sort(Nodes[index]);
                    }
                }
            }
            else
            {
                // With no separators or a non-property group type, each item becomes one node,
                // with no duplicate check.
                foreach (string item in items)
                {
                    if (string.IsNullOrEmpty(item) || item == Properties.Resources.TEXT_NOTHING_NODENAME || item.ToLower().Contains(Properties.Resources.SEARCHMGR_EXTNAME)) 
                    {
                        continue;
                    }

                    int index = Nodes.Add(new SearchTreeNode(ws.GetGroupSearch(item, false)));
                    if (index < 0)
                    {
                        continue;
                    }

                    Sort(Nodes[index]);
                }
            }

            // 無しを定義
            if (gcondition.GroupType == GroupCondition.eGroupType.ePropery)
            {
                // For property grouping, if any value was empty or "nothing", one extra group for
                // the empty value is appended after the sorted nodes, so it stays last.
                if (items.IndexOf(null) >= 0 || items.IndexOf("") >= 0 || items.IndexOf(Properties.Resources.TEXT_NOTHING_NODENAME) >= 0)
                {
                    // The flag passed matches the first pass: true when any separators are
                    // configured.
                    Nodes.Add(new SearchTreeNode(ws.GetGroupSearch("", (MainForm.SystemSetting.FileSaerch.ToArray().Length > 0) ? true : false)));
                }
            }
            // The build counts as a success only if at least one child node was created.
            return Nodes.Count > 0;
        }

        /// <summary>
        /// ファイル一覧を表示する。
        /// </summary>
        public override bool ShowFileListView()
        {
            // Returns false for no main form, a Tag that is not a WindowsSearch, or a rejected
            // quick condition; otherwise it returns true even when the query fails.
            if (MainForm.Instance == null) { return false; }

            var ws = Tag as WindowsSearch;
            if (ws == null)
            {
                return false;
            }

            //ステータスの時にキャンセルして終了
            foreach (SearchCondition condition in ws.WhereList)
            {
                if (condition.Type == SearchCondition.eConditionType.eQuick && Utility.Checksqlword(condition.Value))
                {
                    MessageTaskDialog.ShowErrorMessage(MainForm.Instance, SearchManager.Properties.Resources.MESSAGE_CheckQuick);
                    return false;
                }
            }

            // キャンセルする
            MainForm.Instance.FileListViewManager.CancelAsync();

            // クエリを実行して取得したリストをリストビューに表示する

            List<string> items;
            string canceledPath = string.Empty;

            // Passing false runs the query in its file-listing mode, the counterpart of the group
            // mode used by CreateChildNodes.
            if (ws.ExecuteWithProgress(out items, false, out canceledPath))
            {
                // The search name stands in for the folder path as the list's current location,
                // and eFilter marks the list as search results.
                MainForm.Instance.LoadFileList(ws.Name, items, FileListViewManager.eSearchMode.eFilter);
            }
            else
            {
                MessageTaskDialog.ShowErrorMessage(MainForm.Instance, string.Format(SearchManager.Properties.Resources.MESSAGE_NOTMATCH_FILE, canceledPath));
            }

            return true;
        }

        #endregion "Override"
    }

    /// <summary>
    /// A child of a grouped filter node, built by CreateChildNodes for one group value; it shares
    /// all of the filter behaviour.
    /// </summary>
    public class SearchTreeNode : FilterTreeNode
    {
        public SearchTreeNode(WindowsSearch ws)
            : base(ws)
        {
            // Name is set after the base constructor, so Key returns "SearchTreeNode:" plus the
            // search name.
            Name = "SearchTreeNode";
        }

        #region "Override"

        /// <summary>
        /// ノードのタイプ
        /// </summary>
        public override eNodeType NodeType
        {
            // eSearch sets these child nodes apart from the top-level filter nodes, which report
            // eFilter.
            get { return eNodeType.eSearch; }
        }

        #endregion "Override"

    }


}
