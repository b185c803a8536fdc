/*
 * Shows the configured search folders as a double-buffered tree whose nodes load their subfolders
 * when expanded and show their files when clicked. Load rebuilds the root nodes from
 * MainForm.SystemSetting.SearchManagerList. BeforeExpand asks each FolderTreeNode to build its
 * children and cancels the expand if that fails. Click selects the node under the mouse and,
 * unless the Tag is "SelectOnly" or the right button was used, shows its file list. Selection and
 * focus changes make MainForm refresh its menu enabled states.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CsSearchManager.ManageData;
using CsSearchManager.Common;


namespace CsSearchManager.Control
{
    /// <summary>
    /// フォルダツリー・ビュー
    /// </summary>
    public class FolderTreeView : DoubleBufferTreeView {

        /// <summary>
        /// デザイナ・コンポーネント
        /// </summary>
        private IContainer components;

        /// <summary>
        /// 破棄処理
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true。アンマネージ リソースだけを破棄する場合は false。</param>
        protected override void Dispose(bool disposing) {
            // The components container is disposed only on a managed dispose and only if it was
            // created.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent() {
            this.SuspendLayout();

            this.LineColor = Color.Black;

            this.BeforeExpand += new TreeViewCancelEventHandler(this.FolderTreeView_BeforeExpand);
            this.AfterSelect += new TreeViewEventHandler(this.FolderTreeView_AfterSelect);
            this.Click += new EventHandler(this.FolderTreeView_Click);
            this.Enter += new EventHandler(this.FolderTreeView_Enter);
            this.Leave += new EventHandler(this.FolderTreeView_Leave);

            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FolderTreeView() : base() {
            // InitializeComponent must run first so the event handlers are attached before any
            // nodes are loaded.
            InitializeComponent();
            // Painting everything in WM_PAINT into an off-screen buffer cuts flicker. ResizeRedraw
            // repaints the whole control whenever it is resized.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);    // 描画の更新
        }
        
        /// <summary>
        /// データ読み込み
        /// </summary>
        public virtual void Load() {
            // フォルダ一覧を表示
            this.Nodes.Clear();

            // Each root node takes its data from ManageData, looked up by the pair's source
            // folder, and its label from the pair's Name.
            foreach (FOLDERPAIR fptmp in MainForm.SystemSetting.SearchManagerList)
            {
                DATAEX dataex = MainForm.ManageData.GetDataEx(fptmp.SrcFolder);
                FolderTreeNode viewitem = new FolderTreeNode(dataex);
                viewitem.Text = fptmp.Name;
                viewitem.ImageIndex = viewitem.SelectedImageIndex = 0;
                this.Nodes.Add(viewitem);
            }
        }

        /// <summary>
        /// 新規フォルダパスの生成
        /// </summary>
        /// <param name="parent_path">親フォルダパス</param>
        /// <returns>フォルダパス</returns>
        private string createNewFolderPath(string parent_path) {
            // Tries the plain new-folder name first. If it exists, numbered names are tried with
            // 1, 2, … until a free one is found, e.g. the base name and number 1 both taken gives
            // number 2.
            string folder_path = Utility.CombinePath(parent_path, Properties.Resources.TEXT_NEWFOLDERNAME);
            int i = 1;
            // 同じフォルダが存在した場合は、後ろに数を付加する 
            while (FolderIO.IsExists(folder_path)) {
                    folder_path = Utility.CombinePath(parent_path, string.Format(Properties.Resources.TEXT_NEWFOLDERNAME_NUMBERING, i++)); 
            }
            return folder_path;
        }

        #region イベントハンドラ

        #region FolderTreeView_BeforeExpand
        /// <summary>
        /// ツリーの展開直前イベント処理
        /// </summary>
        /// <param name="sender">イベント・ソース</param>
        /// <param name="e">イベント・データ</param>
        private void FolderTreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e) {

            // Events raised before the window handle exists are ignored.
            if (!this.IsHandleCreated) {
                return;
            }

            // Only FolderTreeNode children are built here; other node types expand unchanged.
            FolderTreeNode folderviewitem = e.Node as FolderTreeNode;
            if (folderviewitem != null) {

                // 待機
                Cursor previouscursor = Utility.SetCursor(Cursors.WaitCursor);

                // 下位フォルダ再取得
                if (!folderviewitem.CreateChildNodes()) {
                    // A failed child rebuild cancels the expand, so the node stays collapsed.
                    e.Cancel = true;
                }

                // 戻す
                Utility.SetCursor(previouscursor);
            }
        }
        #endregion

        #region FolderTreeView_Click
        /// <summary>
        /// クリックイベント処理
        /// </summary>
        /// <param name="sender">イベント・ソース</param>
        /// <param name="e">イベント・データ</param>
        private void FolderTreeView_Click(object sender, EventArgs e) {

            if (!this.IsHandleCreated) {
                return;
            }

            // マウスイベント
            MouseEventArgs mouseevent = e as MouseEventArgs;
            // A click raised without mouse data, such as one not coming from the mouse, carries no
            // position and is ignored.
            if(mouseevent == null) {
                return;
            }

            // ヒットテスト
            TreeViewHitTestInfo hittestinfo = this.HitTest(new Point(mouseevent.X, mouseevent.Y));

            // ヒットテストによる位置が画像ではないか、ラベルの上ではない場合は処理しない
            if((hittestinfo.Location != TreeViewHitTestLocations.Image) && (hittestinfo.Location != TreeViewHitTestLocations.StateImage) && (hittestinfo.Location != TreeViewHitTestLocations.Label)) {
                return;
            }

            // 選択したノードを取得
            this.SelectedNode = this.GetNodeAt(mouseevent.X, mouseevent.Y);
            if(this.SelectedNode == null) { 
                return;
            }

            // Tagに"SelectOnly"が設定されている場合は選択のみで処理しない
            if (this.Tag != null && this.Tag.ToString() == "SelectOnly")
            {
                return;
            }

            // 選択で選ばれた項目が右ボタンで指定されていた場合は処理しない
            if (mouseevent.Button == MouseButtons.Right) {
                return;
            }
 
            // ツリーのノードに対応するファイルの表示
            FolderTreeNode folderviewitem = this.SelectedNode as FolderTreeNode;
            if(folderviewitem != null) {
                // 待機
                Cursor previouscursor = Utility.SetCursor(Cursors.WaitCursor);

                // In the filter tree, a root node with children is expanded rather than listed.
                // Child nodes and childless roots show their files.
                if (this is FilterTreeView && folderviewitem.Parent == null && folderviewitem.Nodes.Count > 0)
                {
                    // 下位ノードがある場合は、展開する
                    if (! folderviewitem.IsExpanded)
                    {
                        folderviewitem.Expand();
                    }
                }
                else
                {
                    // ファイルリスト表示
                    folderviewitem.ShowFileListView();
                }

                // 戻す
                Utility.SetCursor(previouscursor);
            }
        }
        #endregion

        #region FolderTreeView_AfterSelect
        /// <summary>
        /// 選択後イベント処理
        /// </summary>
        /// <param name="sender">イベント・ソース</param>
        /// <param name="e">イベント・データ</param>
        private void FolderTreeView_AfterSelect(object sender, TreeViewEventArgs e) {

            // With no MainForm instance set there are no menus to update.
            if (MainForm.Instance == null)
            {
                return;
            }

            // メニュー活性変更
            MainForm.Instance.Menuenablechange();
        }
        #endregion

        #region FolderTreeView_Enter
        /// <summary>
        /// ビューアにフォーカスがきたときのイベント処理
        /// </summary>
        /// <param name="sender">イベント・ソース</param>
        /// <param name="e">イベント・データ</param>
        private void FolderTreeView_Enter(object sender, EventArgs e) {

            // Entering the tree changes which menu commands apply, so their enabled states are
            // recalculated.
            if (MainForm.Instance == null)
            {
                return;
            }

            // メニュー活性変更
            MainForm.Instance.Menuenablechange();
        }
        #endregion

        #region FolderTreeView_Leave
        /// <summary>
        /// ビューアのフォーカスが外れたときのイベント処理
        /// </summary>
        /// <param name="sender">イベント・ソース</param>
        /// <param name="e">イベント・データ</param>
        private void FolderTreeView_Leave(object sender, EventArgs e) {

            // Leaving the tree recalculates the menu states again, for the control that now has
            // focus.
            if (MainForm.Instance == null)
            {
                return;
            }

            // メニュー活性変更
            MainForm.Instance.Menuenablechange();
        }
        #endregion
        #endregion
    }
}
