/*
 * Each node stands for one WindowsSearch held in Tag. It either expands into child result nodes or
 * fills the main form's file list with that search's results. Group searches get a "*" placeholder
 * child at construction so they show an expand mark. CreateChildNodes later runs the search, drops
 * the placeholder and adds one SearchTreeNode per distinct result value, each built by
 * GetGroupSearch. Both CreateChildNodes and ShowFileListView first reject quick conditions that
 * Utility.Checksqlword flags, then run ExecuteWithProgress and report a failing column through
 * MainForm.Instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CsSearchManager.ManageData;
using CsSearchManager.Common;
using CsSearchManager.Properties;

namespace CsSearchManager.Control
{
    /// <summary>
    /// フィルターノードコントロール
    /// </summary>
    public class FilterTreeNode : FolderTreeNode
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FilterTreeNode(WindowsSearch ws)
        {
            Name = "FilterTreeNode";
            Text = ws.Name;
            
            Tag = ws;
            this.ImageIndex = 5;
            this.SelectedImageIndex = 6;

            // Only group searches can expand, and the placeholder gives the tree an expand mark
            // before CreateChildNodes has run.
            if (ws.IsGroupSearch)
            {
                InitializeComponent();
            }
        }

        #region property

        /// <summary>
        /// ノードタイプ
        /// </summary>
        public override eNodeType NodeType
        {
            get { return eNodeType.eFilter; }
        }

        /// <summary>
        /// キー
        /// </summary>
        public override string Key
        {
            get
            {
                WindowsSearch ws = this.Tag as WindowsSearch;
                if (ws == null)
                {
                    return "";
                }
                // For a search named "Docs" this gives "FilterTreeNode:Docs"; SearchTreeNode
                // changes Name, so its keys start with "SearchTreeNode:" instead.
                return string.Format("{0}:{1}", Name, ws.Name);
            }
        }

        #endregion

        /// <summary>
        /// 子ノードの作成
        /// </summary>
        public override bool CreateChildNodes()
        {
            WindowsSearch ws = this.Tag as WindowsSearch;
            if (ws == null)
            {
                return false;
            }

            // A search that is not a group search has nothing to expand into, so no children are
            // built.
            if (ws.IsGroupSearch == false)
                return false;

            // A quick condition whose value Checksqlword flags stops the expansion before the
            // search runs and leaves the current children untouched.
            foreach (SearchCondition condition in ws.WhereList)
            {
                if (condition.Type == SearchCondition.eConditionType.eQuick)
                {
                    if (Utility.Checksqlword(condition.Value))
                    {
                        Utility.ShowErrorMessage(MainForm.Instance, Resources.MESSAGE_CheckQuick);
                        return false;
                    }
                }
            }

            // Clearing removes the "*" placeholder; if the search below fails, the placeholder is
            // put back so the node can be expanded again.
            this.Nodes.Clear();
            GroupCondition firstgroup = ws.GroupList[0];
            string columnname = "";
            List<string> resultlist;

            // The strings returned in resultlist become the child node texts; on failure
            // columnname goes into the not-match message.
            if (ws.ExecuteWithProgress(out resultlist, true, out columnname) == false)
            {
                this.InitializeComponent();
                Utility.ShowErrorMessage(MainForm.Instance, String.Format(Resources.MESSAGE_NOTMATCH_FILE, columnname));
                return false;
            }

            // With a property grouping and at least one separator configured, joined values are
            // split so each item gets its own node, and the two passes share the setting table to
            // drop duplicates. With separator ";" and results "a;b", "b", "c", the first pass adds
            // a and b through GetGroupSearch(v, true); the second skips "b" as already added and
            // adds c through GetGroupSearch(v, false).
            if (firstgroup.GroupType == GroupCondition.eGroupType.ePropery
                && MainForm.SystemSetting.FileSaerch.Count > 0)
            {
                Hashtable setting = new Hashtable();
                foreach (string key in resultlist)
                {
                    // Empty values and the placeholder name are left for the single catch-all node
                    // added after the loops.
                    if (string.IsNullOrEmpty(key) || key == Resources.TEXT_NOTHING_NODENAME)
                    {
                        continue;
                    }

                    // A key that contains the search manager extension text, checked after
                    // lowercasing the key, never becomes a node.
                    if (key.ToLower().Contains(Resources.SEARCHMGR_EXTNAME))
                    {
                        continue;
                    }

                    string[] keyarray = key.Split(MainForm.SystemSetting.FileSaerch.ToArray(), StringSplitOptions.None);
                    // This pass takes only keys that actually split; single values wait for the
                    // second pass.
                    if (keyarray.Length == 1)
                    {
                        continue;
                    }

                    foreach (string keyitem in keyarray)
                    {
                        string v = keyitem.Trim();
                        if (string.IsNullOrEmpty(v) || setting.ContainsKey(v) == true)
                        {
                            continue;
                        }

                        // Sort moves the new node into case-insensitive alphabetical place among
                        // its siblings.
                        int i2 = this.Nodes.Add(new SearchTreeNode(ws.GetGroupSearch(v, true)));
                        if (i2 < 0)
                        {
                            continue;
                        }
                        // Recording the value makes later copies from either pass skip.
                        setting.Add(v, null);
                        this.Sort(this.Nodes[i2]);
                    }
                }

                foreach (string key in resultlist)
                {
                    if (string.IsNullOrEmpty(key) || key == Resources.TEXT_NOTHING_NODENAME)
                    {
                        continue;
                    }

                    if (key.ToLower().Contains(Resources.SEARCHMGR_EXTNAME))
                    {
                        continue;
                    }

                    string[] keyarray = key.Split(MainForm.SystemSetting.FileSaerch.ToArray(), StringSplitOptions.None);
                    // Keys that split were handled in the first pass.
                    if (keyarray.Length > 1)
                    {
                        continue;
                    }

                    foreach (string keyitem in keyarray)
                    {
                        string v = keyitem.Trim();
                        if (string.IsNullOrEmpty(v) || setting.ContainsKey(v) == true)
                        {
                            continue;
                        }

                        int i2 = this.Nodes.Add(new SearchTreeNode(ws.GetGroupSearch(v, false)));
                        if (i2 < 0)
                        {
                            continue;
                        }
                        setting.Add(v, null);
                        this.Sort(this.Nodes[i2]);
                    }
                }
            }
            else
            {
                // Without separators, each result key becomes a node as it stands, with no
                // duplicate check.
                foreach (string key in resultlist)
                {
                    if (string.IsNullOrEmpty(key) || key == Resources.TEXT_NOTHING_NODENAME)
                    {
                        continue;
                    }

                    if (key.ToLower().Contains(Resources.SEARCHMGR_EXTNAME))
                    {
                        continue;
                    }

                    int i2 = this.Nodes.Add(new SearchTreeNode(ws.GetGroupSearch(key, false)));
                    if (i2 < 0)
                    {
                        continue;
                    }
                    this.Sort(this.Nodes[i2]);
                }
            }

            // For a property grouping, null, empty or placeholder-named results share one
            // empty-value node. It is appended without Sort, so it follows the sorted nodes, and
            // its flag is true only when separators are configured.
            if (firstgroup.GroupType == GroupCondition.eGroupType.ePropery)
            {
                if (resultlist.IndexOf(null) >= 0 || resultlist.IndexOf("") >= 0 || resultlist.IndexOf(Resources.TEXT_NOTHING_NODENAME) >= 0)
                {
                    this.Nodes.Add(new SearchTreeNode(ws.GetGroupSearch("", MainForm.SystemSetting.FileSaerch.Count > 0)));
                }
            }

            // Returns false when no value produced a node, even though the search ran.
            return this.Nodes.Count > 0;
        }

        /// <summary>
        /// リストビュー表示
        /// </summary>
        public override bool ShowFileListView()
        {
            if (MainForm.Instance == null)
            {
                return false;
            }
            WindowsSearch ws = this.Tag as WindowsSearch;
            if (ws == null)
            {
                return false;
            }

            // This runs the same quick-condition check as CreateChildNodes before the file list is
            // touched, so a rejected search leaves the current list in place.
            foreach (SearchCondition condition in ws.WhereList)
            {
                if (condition.Type == SearchCondition.eConditionType.eQuick)
                {
                    if (Utility.Checksqlword(condition.Value))
                    {
                        Utility.ShowErrorMessage(MainForm.Instance, Resources.MESSAGE_CheckQuick);
                        return false;
                    }
                }
            }

            // Any list load still running is cancelled and the list emptied before the new search
            // runs.
            MainForm.Instance.FileListViewMgr.CancelAsync();
            MainForm.Instance.FileListViewMgr.Clear();

            string columnname;
            List<string> list;
            bool result = ws.ExecuteWithProgress(out list, false, out columnname);
            if (result == true)
            {
                MainForm.Instance.LoadFileList(ws.Name, list, FileListViewManager.eSearchMode.eFilter);
            }
            else
            {
                Utility.ShowErrorMessage(MainForm.Instance, String.Format(Resources.MESSAGE_NOTMATCH_FILE, columnname));
            }

            // Returns true once the checks above pass, whether the results were loaded or the
            // error message was shown.
            return true;
        }

        /// <summary>
        /// このノード以下のフルパスを持つノードが存在しているかチェック
        /// </summary>
        public override bool IsHasPath(string path)
        {
            // Filter nodes never report holding a file system path.
            return false;
        }

        /// <summary>
        /// ソート比較
        /// </summary>
        protected override int CompareNodeForSort(TreeNode node1, TreeNode node2)
        {
            if (node1 == null || node2 == null)
            {
                return 0;
            }
            // Case-insensitive comparison of node texts; a null on either side counts as equal.
            return string.Compare(node1.Text, node2.Text, true);
        }
    }
}
