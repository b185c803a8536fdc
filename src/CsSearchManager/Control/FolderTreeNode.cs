/*
 * A TreeNode for a folder record (a Data object in Tag) that adds subfolder nodes on demand and
 * sends the folder's files to the main form's file list. FilterTreeNode and SearchTreeNode
 * override its members to do the same for searches. A "*" placeholder child, added by
 * InitializeComponent, gives an unexpanded node an expand mark until CreateChildNodes clears it.
 * Sort is called after each Add and keeps children in case-insensitive alphabetical order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CsSearchManager.ManageData;
using System.IO;
using CsSearchManager.Common;

namespace CsSearchManager.Control
{
    /// <summary>
    /// フォルダーノードコントロール
    /// </summary>
    public class FolderTreeNode : TreeNode
    {
        /// <summary>
        /// ノードタイプ
        /// </summary>
        public enum eNodeType
        {
            /// <summary>フォルダー</summary>
            eFolder = 0,
            /// <summary>フィルター</summary>
            eFilter,
            /// <summary>検索結果</summary>
            eSearch
        }

        /// <summary>コンストラクタ</summary>
        public FolderTreeNode() { }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FolderTreeNode(Data data)
            : base(data.Name)
        {
            // The placeholder is added before any real child exists; CreateChildNodes replaces it.
            this.InitializeComponent();

            Name = "FolderTreeNode";
            Tag = data;
            this.ImageIndex = 1;
            this.SelectedImageIndex = 2;
        }

        /// <summary>
        /// ノードタイプ
        /// </summary>
        public virtual eNodeType NodeType
        {
            get { return eNodeType.eFolder; }
        }

        /// <summary>
        /// キー
        /// </summary>
        public virtual string Key
        {
            get
            {
                Data data = this.Tag as Data;
                if (data==null)
                {
                    return "";
                }
                // Gives "FolderTreeNode:" followed by the folder's source path.
                return string.Format("{0}:{1}", Name, data.SrcPath);
            }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        protected void InitializeComponent()
        {
            this.Nodes.Add(new TreeNode("*", 9, 9));
        }

        /// <summary>
        /// 子ノードの作成
        /// </summary>
        public virtual bool CreateChildNodes()
        {
            Data data = this.Tag as Data;
            if (data == null)
            {
                return false;
            }

            // Only folder records have child nodes; other data types, or a Data that is not a
            // Folder, return false.
            if (data.DataType != Data.eDataType.eFolder)
            {
                return false;
            }

            Folder folder = data as Folder;
            if (folder == null)
            {
                return false;
            }
            // Clearing removes the placeholder and any earlier children, so each expansion
            // rebuilds the list.
            this.Nodes.Clear();

            foreach (string key in folder.SubFolders)
            {
                // Empty subfolder keys are skipped; each other key is looked up through
                // MainForm.ManageData.GetDataEx.
                if (key.Length!=0)
                {
                    int i = this.Nodes.Add(new FolderTreeNode(MainForm.ManageData.GetDataEx(key)));
                    this.Sort(this.Nodes[i]);
                }
            }

            // Returns true for any folder, even one without subfolders.
            return true;
        }

        /// <summary>
        /// リストビュー表示
        /// </summary>
        public virtual bool ShowFileListView()
        {
            if (MainForm.Instance == null)
            {
                return false;
            }
            Data data = this.Tag as Data;
            if (data == null)
            {
                return false;
            }

            if (data.DataType != Data.eDataType.eFolder)
            {
                return false;
            }
            // A load still running for another node is cancelled before this folder's files are
            // loaded.
            MainForm.Instance.FileListViewMgr.CancelAsync();
            Folder folder = data as Folder;

            if (folder == null)
            {
                return false;
            }
            MainForm.Instance.LoadFileList( data.SrcPath, folder.SubFiles, FileListViewManager.eSearchMode.eNone );

            return true;
        }

        /// <summary>
        /// データをクリア
        /// </summary>
        public void ClearData()
        {
            Data data = this.Tag as Data;
            if (data == null)
            {
                return;
            }
            data.ClearData();
        }

        /// <summary>
        /// このノード以下のフルパスを持つノードが存在しているかチェック
        /// </summary>
        public virtual bool IsHasPath(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }
            if (string.IsNullOrEmpty(Tag.ToString()))
            {
                return false;
            }
            // Both paths get exactly one trailing separator, so only whole path segments match,
            // ignoring case. With Tag text "C:\Docs", the path "c:\docs\a" becomes "c:\docs\a\",
            // which starts with "c:\docs\" and returns true. "C:\Docs2" becomes "c:\docs2\" and
            // returns false.
            string checkpath = Tag.ToString().TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string targetpath = path.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return targetpath.ToLower().IndexOf(checkpath.ToLower()) == 0;
        }

        /// <summary>
        /// ソート比較
        /// </summary>
        protected virtual int CompareNodeForSort( TreeNode node1, TreeNode node2 )
        {
            if (node1 == null || node2 == null)
            {
                return 0;
            }
            // Case-insensitive comparison of node texts; a null on either side counts as equal.
            return string.Compare(node1.Text, node2.Text, true);
        }

        /// <summary>
        /// ソート
        /// </summary>
        public void Sort(TreeNode sort_node)
        {
            if (sort_node == null)
            {
                return;
            }
            // The node moves in front of the first sibling whose text sorts after it, ignoring
            // case; if none does, it stays where Add put it. The loop stops right after the move.
            foreach (TreeNode node in this.Nodes)
            {
                if (string.Compare(node.Text, sort_node.Text, true) > 0)
                {
                    if(Nodes.Contains(sort_node))
                    {
                        Nodes.Remove(sort_node);
                    }                    
                    this.Nodes.Insert(this.Nodes.IndexOf(node), sort_node);
                    break;
                }
            }
        }
    }
}
