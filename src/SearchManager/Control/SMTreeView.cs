using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using SearchManager.Common;
using SearchManager.ManageData;
using SearchManager.Dialog;
using SearchManager.Properties;

namespace SearchManager.Control
{
    public class SMTreeView : DoubleBufferTreeView
    {
        #region フィールド
        /// <summary>
        /// ドラッグドロップ状態のチェック回数
        /// Number of checking drag-drop state
        /// </summary>
        protected const int WAIT_COUNT_MAX = 30;

        /// <summary>
        /// ドラッグ状態に変化したノード
        /// Node changed to drag state
        /// </summary>
        protected TreeNode HighlightedNode;

        /// <summary>
        /// ドラッグ時のタイムカウンタ
        /// Time counter while dragging
        /// </summary>
        protected int waitCount;

        /// <summary>
        ///  展開直前の一番上に表示されているノード
        ///  Node indicated on top just before Enter
        /// </summary>
        protected TreeNode expandTopNode;

        private System.ComponentModel.IContainer components = null;
        #endregion フィールド


        #region コンストラクタ

        public SMTreeView()
        {
            InitializeComponent();

            // Opaque together with AllPaintingInWmPaint skips background erasing, which cuts
            // flicker when the tree is redrawn or resized.
            SetStyle(ControlStyles.AllPaintingInWmPaint |
                     ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.Opaque, true);
        }

        #endregion コンストラクタ

        #region public メソッド

        /// <summary>
        /// 表示情報の初期化
        /// Initialize displayed information
        /// </summary>
        private void InitHighlight()
        {
            if (HighlightedNode != null)
            {
                // The highlight is reset to White, not to the node's earlier back color.
                HighlightedNode.BackColor = System.Drawing.Color.White;
                HighlightedNode = null;
            }
        }

        /// <summary>
        /// フォルダ、フィルタを読み込んで表示する
        /// Read folder and filter and show those
        /// </summary>
        public void Load()
        {
            Nodes.Clear();
            LoadFolder();
            LoadFilter();
        }

        /// <summary>
        /// フォルダを読み込んで表示する
        /// Load folder and show them
        /// </summary>
        public void LoadFolder()
        {
            RemoveNodes(SMTreeNode.eNodeType.eFolder);

            FolderTreeNode fTree;
            foreach (FOLDERPAIR fp in MainForm.SystemSetting.SearchManagerList)
            {
                fTree = new FolderTreeNode(MainForm.ManageData.GetDataEx(fp.SrcUNCDir));
                fTree.Text = fp.Name;
                fTree.ImageIndex = fTree.SelectedImageIndex = 0;
                Nodes.Add(fTree);
            }
        }

        /// <summary>
        /// フィルタを読み込んで表示する
        /// Load filters and show them
        /// </summary>
        public void LoadFilter()
        {
            RemoveNodes(SMTreeNode.eNodeType.eFilter);

            FilterTreeNode fTree;
            foreach (WindowsSearch ws in MainForm.FilterSetting.FilterList)
            {
                fTree = new FilterTreeNode(ws);
                fTree.ImageIndex = 3;
                fTree.SelectedImageIndex = 4;
                Nodes.Add(fTree);
            }
        }

        /// <summary>
        /// アイコンをキャッシュする
        /// Cache icon
        /// </summary>
        public void InitializeIcon()
        {
            foreach (SMTreeNode node in Nodes)
            {
                node.InitializeIcon();
            }
        }

        /// <summary>
        /// ノードを削除する
        /// Delete node
        /// </summary>
        /// <param name="type"></param>
        private void RemoveNodes(SMTreeNode.eNodeType type)
        {
            // Walks backwards so RemoveAt does not shift the nodes still to be visited. Assumes
            // every top-level node is an SMTreeNode.
            for (int i = Nodes.Count - 1; i >= 0; i--)
            {
                if ((Nodes[i] as SMTreeNode).NodeType == type)
                {
                    Nodes.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// ノードを削除する
        /// Delete node
        /// </summary>
        /// <param name="folderpath"></param>
        public void RemoveNode(string folderpath)
        {
            for (int i = Nodes.Count - 1; i >= 0; i--)
            {
                SMTreeNode node = Nodes[i] as SMTreeNode;
                if (node == null) continue;

                if (node.NodeType != SMTreeNode.eNodeType.eFolder) continue;
                // Skips folder nodes whose subtree cannot contain the path, so only the one tree
                // holding it is searched.
                if (node.IsHasPath(folderpath) == false) continue;

                Data data = node.Tag as Data;
                if (data == null) continue;

                // The path comparison ignores case. A top-level match removes the whole node;
                // otherwise the node removes the match from its own children.
                if (String.Compare(folderpath, data.SrcPath, true) == 0)
                {
                    Nodes.RemoveAt(i);
                    return;
                }

                node.RemoveNode(folderpath);
            }
        }

        /// <summary>
        /// 検索TreeNodeを作成する
        /// Create TreeNode of search.
        /// </summary>
        /// <param name="ws"></param>
        public void CreateSearchTreeNode(WindowsSearch ws)
        {
            SearchTreeNode tree = null;
            // 既にある場合、上書きする
            // Overwite if that's exists already
            int index = Nodes.IndexOfKey("SearchTreeNode");
            if (index < 0)
            {
                tree = new SearchTreeNode(ws);
                Nodes.Add(tree);
            }
            else
            {
                tree = Nodes[index] as SearchTreeNode;
                tree.Tag = ws;
            }

            SelectedNode = tree;
            // Expanding builds the result children through BeforeExpand; a node left with no
            // children means nothing matched.
            tree.Expand();
            
            // 検索結果がなかったらノードを削除する
            // Remove nodes if search result isn't exists.
            if (tree.Nodes.Count == 0)
            {
                // The empty search node is removed before the warning so no empty result entry
                // stays in the tree.
                Nodes.Remove(tree);

                MessageTaskDialog.ShowWarningMessage(this, Resources.MESSAGE_NOTMATCH_CONDITION);
            }

            MainForm.Instance.ClearFileList();
        }

        /// <summary>
        /// 検索TreeNodeを削除する
        /// Delete node of search.
        /// </summary>
        public void DeleteSearchTreeNode()
        {
            int index = Nodes.IndexOfKey("SearchTreeNode");
            if (index >= 0)
            {
                // Mono keeps a removed node selected; the selection is moved off it, as Windows does.
                for (TreeNode node = SelectedNode; node != null; node = node.Parent)
                    if (node == Nodes[index]) { SelectedNode = null; break; }
                Nodes.RemoveAt(index);
            }
        }

        /// <summary>
        /// フォルダノードを作成する
        /// Create Folder node.
        /// </summary>
        /// <param name="parent_path"></param>
        /// <returns></returns>
        private string createNewFolderPath(string parent_path)
        {
            string folderpath = Utility.CombinePath(parent_path, Resources.TEXT_NEWFOLDERNAME);
            // Numbering starts at 1 and goes up until a free name is found; the unnumbered name is
            // tried first.
            for (int i = 1; FolderIO.IsExists(folderpath); ++i)
            {
                folderpath = Utility.CombinePath(parent_path,
                                                 String.Format(Resources.TEXT_NEWFOLDERNAME_NUMBERING, i ));
            }

            return folderpath;
        }
        #endregion public メソッド

        #region イベントハンドラ

        /// <summary>
        /// イベント登録
        /// Event registration
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SMTreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            if (IsHandleCreated == false) return;

            SMTreeNode tNode = e.Node as SMTreeNode;
            if (tNode != null)
            {
                Cursor prevCursor = Utility.SetCursor(Cursors.WaitCursor);

                // Expanding can scroll the view; the top node is kept here so AfterExpand can
                // restore the scroll position.
                expandTopNode = this.TopNode;
                // CreateChildNodes returning false cancels the expand, so a node whose children
                // cannot be built stays collapsed.
                if (tNode.CreateChildNodes() == false)
                {
                    e.Cancel = true;
                }

                Utility.SetCursor(prevCursor);
            }
        }

        /// <summary>
        /// イベント登録
        /// Event registration
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SMTreeView_AfterExpand(object sender, TreeViewEventArgs e)
        {
            if (IsHandleCreated == false) return;

            // 展開する前に表示されていたノードを先頭にする
            // Set node head of node that had been indicated before Enter.
            this.TopNode = expandTopNode;
            // Cleared so that a later AfterExpand without a matching BeforeExpand sets TopNode to
            // null rather than to an old node.
            expandTopNode = null;
        }

        /// <summary>
        /// イベント登録
        /// Event registration
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SMTreeView_Click(object sender, EventArgs e)
        {
            if (IsHandleCreated == false) return;
            
            MouseEventArgs me = e as MouseEventArgs;
            if (me == null) return;

            // A click on the plus/minus glyph only toggles expansion and must not change the
            // selection or the file list.
            if (HitTest(new Point(me.X, me.Y)).Location == TreeViewHitTestLocations.PlusMinus)
            {
                // 何もしない
                // Nothing processed
                return;    
            }

            SelectedNode = GetNodeAt(me.X, me.Y);
            if (SelectedNode == null) return;

            if (this.Tag != null)
            {
                // Setting the control's Tag to "SelectOnly" makes clicks only select nodes, with
                // no menu or file list update.
                if (this.Tag.ToString() == "SelectOnly")
                {
                    // 選択だけして何もしない
                    // Just select,nothing processed
                    return;
                }
            }

            // TreeNodeのみ行う
            // Only node of TreeView does
            if (me.Button == MouseButtons.Right) return;

            SMTreeNode sNode = SelectedNode as SMTreeNode;
            if (sNode != null)
            {
                Cursor prevCursor = Utility.SetCursor(Cursors.WaitCursor);

                // A top-level node that is not a folder and has children only expands on click;
                // every other node shows its files.
                if (sNode.NodeType != SMTreeNode.eNodeType.eFolder &&
                    sNode.Parent == null &&
                    sNode.Nodes.Count > 0)
                {
                    // フォルダ以外の最上位ノードの場合、展開する
                    // In case of a top node other than folder, expand it.
                    if (sNode.IsExpanded == false)
                    {
                        sNode.Expand();
                    }
                }
                else
                {
                    sNode.ShowFileListView();
                }

                Utility.SetCursor(prevCursor);
            }
        }

        /// <summary>
        /// イベント登録
        /// Event registration
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SMTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // ファイル表示のViewの色などを変更する
            // Change color and so on of File displayed View.
            if (MainForm.Instance == null) return;
            
            MainForm.Instance.ChangeEnableMenuControl();

            MainForm.Instance.ChangeSearchCondition();

            this.ContextMenuStrip = MainForm.Instance.GetSelecedNodeCommandMenu();
        }

        /// <summary>
        /// イベント登録
        /// Event registration
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SMTreeView_Enter(object sender, EventArgs e)
        {
            // メニュー表示を切り替える
            // Change display of Menu
            if (MainForm.Instance == null) return;
            MainForm.Instance.ChangeEnableMenuControl();
        }

        /// <summary>
        /// イベント登録
        /// Event registration
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SMTreeView_Leave(object sender, EventArgs e)
        {
            // メニュー表示を切り替える
            // Change display of Menu.
            if (MainForm.Instance == null) return;
            MainForm.Instance.ChangeEnableMenuControl();

            InitHighlight();
        }

        /// <summary>
        /// イベント登録
        /// Event registration
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SMTreeView_MouseLeave(object sender, EventArgs e)
        {
            InitHighlight();
        }

        /// <summary>
        /// イベント登録
        /// Event registration
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SMTreeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // ドラック時の動作定義
            // Define action at drag
            if (e.Button == MouseButtons.Left)
            {
                SMTreeNode node = e.Item as SMTreeNode;
                if (node == null) return;

                if (node.NodeType != SMTreeNode.eNodeType.eFolder) return;
                Data data = node.Tag as Data;
                if (data == null) return;

                DoDragDrop(new DataObject(DataFormats.FileDrop, new string[] { data.SrcPath }),
                           DragDropEffects.Move);
                if (FolderIO.IsExists(data.SrcPath) == false)
                {
                    RemoveNode(data.SrcPath);
                }
            }
        }

        /// <summary>
        /// イベント登録
        /// Event registration
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SMTreeView_DragOver(object sender, DragEventArgs e)
        {
            // Effect starts as None so any early return refuses the drop.
            e.Effect = DragDropEffects.None;
            if (e.Data.GetDataPresent(DataFormats.FileDrop) == false) return;

            // ドロップ時の座標からTreeViewのNodeを取得する
            // Get Node of TreeView from coordinate at Drop
            SMTreeNode node = GetNodeAt(PointToClient(new Point(e.X, e.Y))) as SMTreeNode;
            if (node == null) return;

            // フォルダTreeViewのNodeの場合のみ許可する
            // Allow only in case of Folder TreeView
            if (node.NodeType != SMTreeNode.eNodeType.eFolder)
            {
                InitHighlight();
                return;
            }

            e.Effect = DragDropEffects.Move;
            if (node == HighlightedNode)
            {
                // DragOver fires repeatedly while the cursor is over a node, so hovering on one
                // folder for 30 such events expands it; the count restarts when the cursor reaches
                // another node.
                if (++waitCount >= WAIT_COUNT_MAX)
                {
                    if (node.IsExpanded == false)
                    {
                        node.Expand();
                        return;
                    }
                }
            }
            else
            {
                waitCount = 0;

                try
                {
                    // BeginUpdate/EndUpdate stop flicker while one highlight is removed and the
                    // next is drawn, and finally makes sure painting resumes.
                    BeginUpdate();

                    // 前にハイライトされたNodeの座標に戻す
                    // Revert coordinate of Node that's highlighted before. 
                    InitHighlight();

                    HighlightedNode = node;
                    if (HighlightedNode != null)
                        HighlightedNode.BackColor = System.Drawing.Color.LightSkyBlue;
                }
                finally
                {
                    EndUpdate();
                }
            }
        }

        /// <summary>
        /// イベント登録
        /// Event registration
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SMTreeView_DragLeave(object sender, EventArgs e)
        {
            InitHighlight();
        }

        /// <summary>
        /// イベント登録
        /// Event registration
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SMTreeView_DragDrop(object sender, DragEventArgs e)
        {
            // ドラック状態を解除する
            // Release drag state
            InitHighlight();

            if (e.Data.GetDataPresent(DataFormats.FileDrop) == false) return;

            string[] srcPathList = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (srcPathList == null || srcPathList.Length == 0) return;

            // ドロップ時の座標からTreeViewのNodeを取得する
            // Get Node of TreeView from coordinate at dropping
            SMTreeNode node = GetNodeAt(PointToClient(new Point(e.X, e.Y))) as SMTreeNode;
            if (node == null) return;

            // フォルダTreeViewのNodeの場合のみ許可する
            // Allow only in case of Folder TreeView
            if (node.NodeType != SMTreeNode.eNodeType.eFolder)
            {
                MessageTaskDialog.ShowErrorMessage(this, Resources.MESSAGE_NOTSELECT_FOLDERTREE);
                return;
            }

            Data data = node.Tag as Data;
            if (data == null) return;

            // 移動できるかをチェック
            // Chack it can be moved
            if (FileTaskDialog.Check(srcPathList, data.SrcPath) == false)
            {
                return;
            }

            if (MessageTaskDialog.ShowQuestionMessageDefaultNo(this, String.Format(Resources.MESSAGE_MOVE_SELECTITEM, Utility.GetName(data.SrcPath))) == false)
            {
                return;
            }

            // ファイルリストの表示の内容をクリアする
            // Clear display of File List
            MainForm.Instance.InitResultList();

            // チェックアウトしているものは、実行できないようにする
            // Restrct actions for checkout
            Data chkData;
            SearchManagerPropertyMgr mgr;
            // The move is cancelled completely if any one source item is checked out; nothing is
            // moved in part.
            foreach (string path in srcPathList)
            {
                chkData = MainForm.ManageData.GetDataEx(path);
                if ( chkData != null )
                {
                    // ファンクションのチェック
                    // Check function
                    if( chkData.DataType == eDataType.eFile )
                    {
                        if (chkData.IsCheckout)
                        {
                            MessageTaskDialog.ShowWarningMessage(MainForm.Instance,
                                String.Format(Resources.MESSAGE_NOTEXECUTE_CHECKOUT, chkData.SrcPath));
                            return;
                        }
                    }
                    else
                    {
                        // フォルダのチェック
                        // Check folder.
                        mgr = new SearchManagerPropertyMgr();
                        // A folder with no loadable properties is treated as not checked out.
                        if (mgr.Load(path))
                        {
                            if (mgr.IsCheckout)
                            {
                                MessageTaskDialog.ShowWarningMessage(MainForm.Instance,
                                    String.Format(Resources.MESSAGE_NOTEXECUTE_CHECKOUT, path));
                                return;
                            }
                        }
                    }
                }
            }

            using (MoveFileTaskDialog dlg = new MoveFileTaskDialog())
            {
                dlg.SetPathList2(srcPathList, data.SrcPath);
                dlg.Show(MainForm.Instance);
            }

            // TreeのNode情報を更新する
            // Update Node information of TreeView
            node.CreateChildNodes();

            // ファイルリストの画面を表示する
            // Dislay windows of File list.
            MainForm.Instance.ShowResultTabPage();
        }
        #endregion イベントハンドラ

        #region デザイナ

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AllowDrop = true;
            this.FullRowSelect = true;
            this.HideSelection = false;
            this.LineColor = System.Drawing.Color.Black;
            this.ShowLines = false;
            this.BeforeExpand += new TreeViewCancelEventHandler(this.SMTreeView_BeforeExpand);
            this.AfterExpand += new TreeViewEventHandler(this.SMTreeView_AfterExpand);
            this.ItemDrag += new ItemDragEventHandler(this.SMTreeView_ItemDrag);
            this.AfterSelect += new TreeViewEventHandler(this.SMTreeView_AfterSelect);
            this.Click += new EventHandler(this.SMTreeView_Click);
            this.DragDrop += new DragEventHandler(this.SMTreeView_DragDrop);
            this.DragOver += new DragEventHandler(this.SMTreeView_DragOver);
            this.DragLeave += new EventHandler(this.SMTreeView_DragLeave);
            this.Enter += new EventHandler(this.SMTreeView_Enter);
            this.Leave += new EventHandler(this.SMTreeView_Leave);
            this.MouseLeave += new EventHandler(this.SMTreeView_MouseLeave);
            this.ResumeLayout(false);
        }

        #endregion デザイナ
    }
}
