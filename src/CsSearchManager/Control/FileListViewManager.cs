//---------------------------------------------------------------------------
namespace CsSearchManager.Control
{
    using Common;
    using ManageData;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Forms;

    /// <summary>
    /// ファイルリストビューコントロール
    /// </summary>
    public class FileListViewManager
    {
        // 各一覧ビューのフォーム(現状1固定)
        protected FileListView mainListView;
        protected SubFileListView subListView;
        // リスト情報
        public ListViewInfo ListViewInfo = null;
        // 検索モード
        public enum eSearchMode { eNone, eSearch, eFilter };
        /// <summary>
        /// Only Load sets searchMode, so Clear and Reload keep the previous mode. The mode decides
        /// which ListViewInfo load() fetches, and Add refuses changes in any mode but eNone.
        /// </summary>
        protected eSearchMode searchMode = eSearchMode.eNone;
        public eSearchMode SearchMode { get { return searchMode; } }

        // ファイルパスのリスト(全てここで保持、ここだけself.lockで排他制御)
        protected ArrayList fileList = ArrayList.Synchronized(new ArrayList());
        /// <summary>
        /// Number of paths held in fileList. load, Add and Delete give this same value to each view
        /// as its VirtualListSize, so view row indexes are positions in fileList.
        /// </summary>
        public int Count
        {
            get { return fileList.Count; }
        }
        // ソートクラス(反映)
        protected FileListViewSort lvwColumnSorter = new FileListViewSort();
        // ファイルリストで利用している全プロパティ
        public List<string> Properties
        {
            // Passes the whole path list to ListViewSetting.GetPropertyNames, which decides which
            // names are collected.
            get { return MainForm.ListViewSetting.GetPropertyNames(fileList); }
        }

        /// <summary>
        /// Token source of the running background load. ReloadAsync creates it; CancelAsync cancels
        /// it and sets it back to null, so calling CancelAsync again does nothing.
        /// </summary>
        protected CancellationTokenSource cancelLoad = null;
        /// <summary>
        /// False while BGWorker_Load_DoWork runs and true again in its finally block. WaitAsync
        /// polls this flag. It starts as true, so WaitAsync returns at once when no load has run.
        /// </summary>
        protected bool completeLoad = true;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FileListViewManager(FileListView main)
        {
            mainListView = main;
            mainListView.SetListViewCtrl(this);
            // With this constructor there is no sub list, and the members below test subListView
            // for null before touching it.
            subListView = null;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FileListViewManager(FileListView main, SubFileListView sub)
        {
            mainListView = main;
            mainListView.SetListViewCtrl(this);
            subListView = sub;
            // Both views are bound to this one manager. They read rows from the same fileList and
            // get the same VirtualListSize, so an index means the same file in either view.
            subListView.SetListViewCtrl(this);
        }

        #region 状態確認
        /// <summary>
        /// リストビューがアイコン型か
        /// </summary>
        /// <returns>[true]アイコン型/[false]詳細型</returns>
        public bool IsUseIconListView
        {
            get
            {
                // True when at least one view that exists is not in thumbnail mode, and false when
                // both are null. Example: main in thumbnail mode and sub in detail mode gives
                // true. In that same case IsUseThumbListView is also true.
                bool ret = false;
                if ((mainListView != null) && (!mainListView.IsThumbnail))
                {
                    ret = true;
                }
                if ((subListView != null) && (!subListView.IsThumbnail))
                {
                    ret = true;
                }
                return ret;
            }
        }

        /// <summary>
        /// リストビューがサムネイル型か
        /// </summary>
        /// <returns>[true]サムネイル型/[false]アイコン型</returns>
        public bool IsUseThumbListView
        {
            get
            {
                // True when the main view or, if it exists, the sub view is in thumbnail mode.
                if (this.IsMainThumbListView) return true;
                // サブリストビューを確認
                if ((subListView != null) && (subListView.IsThumbnail)) return true;
                return false;
            }
        }
        public bool IsMainThumbListView
        {
            get
            {
                // メインリストビューの確認
                if ((mainListView != null) && (mainListView.IsThumbnail)) return true;
                return false;
            }
        }

        /// <summary>
        /// 該当インデックスがリストビューの外か確認
        /// </summary>
        /// <param name="idx">インデックス</param>
        /// <returns>[true]外/[false]中</returns>
        public bool IsOutOfIndex(int idx)
        {
            // An index counts as inside only when it is valid in the main view and, when a sub
            // view exists, in the sub view too. Example: main has 10 rows and sub has 8, so idx 9
            // is out and idx 7 is in.
            if (idx < 0)
            {
                return true;
            }
            if (idx >= this.mainListView.Items.Count)
            {
                return true;
            }
            if (null != this.subListView)
            {
                if (idx >= this.subListView.Items.Count)
                {
                    return true;
                }
            }
            return false;
        }

        // マウスがカラムヘッダーにあるか
        public bool IsOnMouseColumnHeader(FileListView lisztview)
        {
            // Returns false for a null view, and for any view type other than eDetail, without
            // reading the mouse.
            if (lisztview == null)
            {
                return false;
            }
            Point pt;
            if (lisztview.ViewType == eFileListViewType.eDetail)
            {
                pt = lisztview.PointToClient(System.Windows.Forms.Control.MousePosition);
            }
            else
            {
                return false;
            }
            // The screen mouse position is converted to client coordinates of the given view. Any
            // Y at or above 23 counts as the header band, including negative Y above the control.
            return (pt.Y <= 23);
        }
        #endregion

        #region 一覧操作
        /// <summary>
        /// リストを全てクリアする
        /// </summary>
        public void Clear()
        {
            // The running background load is cancelled first. The list is replaced with a new
            // synchronized ArrayList rather than emptied, and load() then rebuilds the views with
            // zero rows.
            this.CancelAsync();
            this.fileList = ArrayList.Synchronized(new ArrayList());

            this.load();
        }
        /// <summary>
        /// リストを読み込む
        /// </summary>
        public void Load(string name, List<string> files, eSearchMode mode)
        {
            this.CancelAsync();
            this.fileList = ArrayList.Synchronized(new ArrayList());

            // The mode must be stored before load(), because load() chooses the ListViewInfo by
            // searchMode.
            this.searchMode = mode;

            // Paths are taken as given. Unlike Add, nothing here checks for duplicates or
            // unsupported files.
            this.fileList.AddRange(files);

            this.load();
        }
        /// <summary>
        /// 再読込する
        /// </summary>
        /// <param name="force">キャッシュデータの更新時刻Cleanを強制するか</param>
        public void Reload(bool force)
        {
            // Reload keeps the current list and mode, and only rebuilds the views and restarts the
            // background load.
            this.CancelAsync();

            // 強制的にキャッシュ更新
            if (force)
            {
                // With force, the stored write time of every cached Data is cleared before load()
                // starts the background pass. That pass decides whether to reload each file by
                // comparing write times through IsDifference.
                Data data;
                foreach (string filepath in this.fileList)
                {
                    // 強制的にCache更新時刻Clean
                    data = MainForm.ManageData.GetData(filepath);
                    if (data != null)
                    {
                        data.ClearLastWriteTime();
                    }
                }
            }
            this.load();
        }
        /// <summary>
        /// ファイル一覧が表示されている場合の追加時の処理
        /// </summary>
        /// <param name="addlist">追加するファイルパスリスト</param>
        public bool Add(List<string> addlist)
        {
            // 通常表示以外除去
            if (this.SearchMode != eSearchMode.eNone)
            {
                // Additions are accepted only while a plain folder listing is shown. Search and
                // filter results are left unchanged.
                return false;
            }

            this.CancelAsync();

            // 一覧に表示されているフォルダを取得
            FolderTreeNode ftnode = MainForm.Instance.FolderTreeView.SelectedNode as FolderTreeNode;
            // New paths are matched against the folder selected in the folder tree. Without a
            // selected FolderTreeNode whose Tag is Data, nothing is added.
            if (ftnode == null)
            {
                return false;
            }
            Data data = ftnode.Tag as Data;
            if (data == null)
            {
                return false;
            }
            // Trailing backslashes are removed from both folder paths so they compare equal to
            // each file's trimmed parent path. Example: "C:\a\" and "C:\a" both become "C:\a".
            string Lstpath = data.SrcPath.TrimEnd('\\');
            string wkPath = data.WorkPath.TrimEnd('\\');

            int oldCount = this.fileList.Count;

            foreach (string addPath in addlist)
            {
                // フォルダの存在確認
                string dirPath = Utility.GetParentPath(addPath).TrimEnd('\\');
                // A path is kept only when its parent folder matches SrcPath or WorkPath of the
                // selected folder, ignoring case.
                if ((String.Compare(dirPath, Lstpath, true) != 0) &&
                    (String.Compare(dirPath, wkPath, true) != 0))
                {
                    continue;
                }

                // ファイルの存在確認
                string fileName = Utility.GetName(addPath); // [test.txt]
                if (String.IsNullOrEmpty(fileName))
                {
                    continue;
                }
                // The duplicate test compares file names only, ignoring case, across the whole
                // list. A file with the same name from the other of the two folders is therefore
                // not added. Paths added earlier in this same call are already in fileList, so
                // they count too.
                bool isFind = false;
                foreach (string filepath in this.fileList)
                {
                    if (String.Compare(fileName, Utility.GetName(filepath), true) == 0)
                    {
                        isFind = true;
                        break;
                    }
                }

                // 対応外ファイルの確認
                if ((MainForm.SystemSetting.IsSupported(addPath) != Common.eExtensionType.Unsupport) &&
                    (!isFind))
                {
                    this.fileList.Add(addPath);
                }
            }

            // 件数を比較して変化がなければfalseを返す
            if (oldCount == this.fileList.Count)
            {
                // Nothing was added, so the views are left untouched and false is returned,
                // although the background load has already been cancelled.
                return false;
            }

            // 件数更新
            this.mainListView.VirtualListSize = this.fileList.Count;
            if (this.subListView != null)
            {
                this.subListView.VirtualListSize = this.fileList.Count;
            }
            return true;
        }
        /// <summary>
        /// ファイル一覧が表示されている場合の削除時の処理
        /// </summary>
        /// <param name="delfilepath">削除対象ファイルパス</param>
        public void Delete(string delfilepath)
        {
            this.CancelAsync();

            // The search runs from the end and stops at the first match, ignoring case. Only one
            // entry is removed even if the path occurs more than once. The row counts are reset
            // even when nothing matched.
            for (int idx = this.fileList.Count - 1; idx >= 0; idx--)
            {
                if (String.Compare(delfilepath, (this.fileList[idx] as string), true) == 0)
                {
                    this.fileList.RemoveAt(idx);
                    break;
                }
            }
            this.mainListView.VirtualListSize = this.fileList.Count;
            if (this.subListView != null)
            {
                this.subListView.VirtualListSize = this.fileList.Count;
            }
        }
        /// <summary>
        /// ファイル一覧が表示されている場合のリネーム時の処理
        /// </summary>
        /// <param name="oldfilepath">旧ファイルパス</param>
        /// <param name="newfilepath">新ファイルパス</param>
        public void Rename(string oldfilepath, string newfilepath)
        {
            this.CancelAsync();

            // Only the first matching entry, compared ignoring case, is replaced and redrawn. The
            // sort order is not applied again.
            for (int idx = 0; idx < this.fileList.Count; idx++)
            {
                if (String.Compare(oldfilepath, (this.fileList[idx] as string), true) == 0)
                {
                    this.fileList[idx] = newfilepath;
                    this.RedrawItem(idx);
                    break;
                }
            }
        }
        #endregion

        #region 非同期処理
        /// <summary>
        /// 非同期でファイルリストを再取得する
        /// </summary>
        public void ReloadAsync()
        {
            this.CancelAsync();
            MainForm.Instance.UpdateFileCountMessage();

            // For an empty list no task starts, so completeLoad and the progress bar are left as
            // they are.
            if (this.fileList.Count == 0)
            {
                return;
            }
            // The worker gets a copy of the list, so changes to fileList during the run do not
            // change what it walks. Redraw indexes are looked up in this copy.
            ArrayList tmplst = new ArrayList();
            tmplst.AddRange(this.fileList);

            MainForm.Instance.SetLoadProgressBar(0);
            // The lambda reads this.cancelLoad when the task body starts. If CancelAsync has
            // already set it to null, the worker receives null and returns at once. A token
            // cancelled before the task is scheduled keeps the task from running at all.
            this.cancelLoad = new CancellationTokenSource();
            Task.Factory.StartNew(
                () => this.BGWorker_Load_DoWork(tmplst, this.cancelLoad), this.cancelLoad.Token);
        }
        /// <summary>
        /// 完了を待つ
        /// </summary>
        public void WaitAsync()
        {
            // 300回待つ
            for (int i = 0; (i < 300) && (!completeLoad); i++)
            {
                // Returns once completeLoad is true, or after 300 polls 100 ms apart, about 30
                // seconds. A timeout does not cancel the load. DoEvents runs between polls so
                // queued UI work can proceed.
                MainForm.Instance.DoEvents();
                Thread.Sleep(100);
            }
        }
        /// <summary>
        /// 非同期でのファイル再取得を断念する
        /// </summary>
        public void CancelAsync()
        {
            if (this.cancelLoad != null)
            {
                // This only signals cancellation and does not wait. The worker stops when its
                // loops next check the token, and completeLoad stays false until its finally block
                // runs.
                this.cancelLoad.Cancel();
                this.cancelLoad = null;
            }
        }
        #endregion

        /// <summary>
        /// 指定範囲のアイテムを再描画する
        /// </summary>
        /// <param name="file_path">ファイルパスの配列</param>
        public void RedrawItem(List<string> file_path)
        {
            // Each path is looked up and redrawn separately; paths not in the list are skipped by
            // IsOutOfIndex.
            foreach (string file in file_path)
            {
                this.RedrawItem(file);
            }
        }
        protected delegate void RedrawItemDelegate(int index);
        /// <summary>
        /// 指定アイテムを再描画する
        /// </summary>
        /// <param name="filepath">ファイルパス</param>
        public void RedrawItem(string filepath)
        {
            // IndexOf uses the ArrayList's default string equality, so the match is
            // case-sensitive, unlike Delete and Rename. An unknown path gives -1, which
            // IsOutOfIndex rejects.
            this.RedrawItem(this.fileList.IndexOf(filepath));
        }
        /// <summary>
        /// 指定アイテムを再描画する
        /// </summary>
        public void RedrawItem(int index)
        {
            if (MainForm.Instance.InvokeRequired)
            {
                // Invoke blocks the calling thread until the UI thread has run the redraw.
                // BeginRedrawItem is the form that does not wait.
                MainForm.Instance.Invoke(new RedrawItemDelegate(this.RedrawItem), index);
                return;
            }
            try
            {
                if (!this.IsOutOfIndex(index))
                {
                    Rectangle rt = this.mainListView.GetItemRect(index);
                    // y is the row's top minus one row height. The row is redrawn only when 0 < y
                    // <= view height. Example: rows 20 high at Y=100 give y=80, which is redrawn;
                    // a row at Y=15 gives y=-5, which is skipped.
                    int y = rt.Y - rt.Height;
                    if ((this.mainListView.Height >= y) && (y > 0))
                    {
                        this.mainListView.RedrawItems(index, index, true);
                    }

                    // The sub view is handled only when the form reports it visible. The row
                    // position is taken from the main view and compared with the sub view's
                    // height.
                    if (MainForm.Instance.IsVisibleSubListView)
                    {
                        Rectangle rt2 = this.mainListView.GetItemRect(index);
                        int y2 = rt2.Y - rt2.Height;
                        if ((this.subListView.Height >= y2) && (y2 > 0))
                        {
                            this.subListView.RedrawItems(index, index, true);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Exceptions from measuring or redrawing are dropped, so a failed redraw never
                // reaches the caller, which may be a worker thread.
                ;
            }
        }
        /// <summary>
        /// 指定アイテムを再描画する
        /// </summary>
        public void BeginRedrawItem(int index)
        {
            if (MainForm.Instance.InvokeRequired)
            {
                // From a worker thread the redraw is queued with BeginInvoke and the thread
                // carries on. On the UI thread it runs directly.
                MainForm.Instance.BeginInvoke(new RedrawItemDelegate(this.RedrawItem), index);
                return;
            }
            this.RedrawItem(index);
        }
        protected delegate void RefreshDelegate();
        public void Refresh()
        {
            if (MainForm.Instance.InvokeRequired)
            {
                // Calls from other threads are queued to the UI thread without waiting. The sub
                // view repaints only when the form reports it visible.
                MainForm.Instance.BeginInvoke(new RefreshDelegate(this.Refresh));
                return;
            }
            this.mainListView.Refresh();
            if (MainForm.Instance.IsVisibleSubListView)
            {
                this.subListView.Refresh();
            }
        }

        /// <summary>
        /// 一覧の再表示
        /// </summary>
        protected void load()
        {
            // The previous cursor is restored in finally, also on the early returns below.
            Cursor saveCursor = Utility.SetCursor(Cursors.WaitCursor);
            try
            {
                // Views are reset first; columns and row count are then rebuilt from the
                // ListViewInfo chosen below.
                this.mainListView.Initialize();
                if (this.subListView != null)
                {
                    this.subListView.Initialize();
                }

                this.CancelAsync();
                switch (this.searchMode)
                {
                    case eSearchMode.eSearch:
                        // Search results use the fixed "quicksearch" setting, while filter and
                        // folder modes use the setting for the selected tree node. With no node
                        // selected, ListViewInfo keeps its previous value.
                        MainForm.ListViewSetting.Get("quicksearch", out this.ListViewInfo);
                        break;

                    case eSearchMode.eFilter:
                        {
                            TreeNode tnode = MainForm.Instance.FilterTreeView.SelectedNode;
                            if (null != tnode)
                            {
                                MainForm.ListViewSetting.Get(tnode, out this.ListViewInfo);
                            }
                        }
                        break;

                    case eSearchMode.eNone:
                        {
                            TreeNode tnode = MainForm.Instance.FolderTreeView.SelectedNode;
                            if (null != tnode)
                            {
                                MainForm.ListViewSetting.Get(tnode, out this.ListViewInfo);
                            }
                        }
                        break;

                    default:
                        return;
                }
                if (this.ListViewInfo == null)
                {
                    // When no info was ever set, the views stay initialised without headers or
                    // rows, and no background load is started.
                    return;
                }

                // ソート情報に反映
                this.lvwColumnSorter.SortColumn = this.ListViewInfo.SortFileColumn;
                this.lvwColumnSorter.Order = this.ListViewInfo.SortFileOrder;

                {
                    // Headers are built before the row count is set, because rows are produced by
                    // GetListViewItem from the view's current columns.
                    this.mainListView.CreateHeader();
                    if (this.subListView != null)
                    {
                        this.subListView.CreateHeader();
                    }

                    // 再表示
                    this.mainListView.VirtualListSize = this.fileList.Count;
                    {
                        if (this.subListView != null)
                        {
                            this.subListView.VirtualListSize = this.fileList.Count;
                        }

                        // 先頭へ移動
                        if (this.mainListView.VirtualListSize > 0)
                        {
                            this.mainListView.EnsureVisible(0);
                        }
                        if ((null != this.subListView) && (this.subListView.VirtualListSize > 0))
                        {
                            this.subListView.EnsureVisible(0);
                        }
                    }
                }
                MainForm.Instance.Menuenablechange();
                MainForm.Instance.SetPropertyFilePath("");

                // 非同期処理開始
                this.ReloadAsync();
            }
            finally
            {
                Utility.SetCursor(saveCursor);
            }
        }
        /// <summary>
        /// いま利用しているリストビューを返す
        /// </summary>
        public ListView GetActiveListView()
        {
            // サブなし
            if (null == this.subListView)
            {
                // The sub view is returned only when it exists and has focus. Otherwise the main
                // view is returned, even when neither view is focused.
                return this.mainListView;
            }
            // メインにフォーカス
            if (!this.subListView.Focused)
            {
                return this.mainListView;
            }
            // サブにフォーカス
            return this.subListView;
        }
        /// <summary>
        /// リストビューで選択中のファイルの一覧を返す
        /// </summary>
        public List<string> GetSelectedFileList()
        {
            List<string> ret = new List<string>();

            // Only the main view's selection is read; SyncSelectItems keeps the sub view's
            // selection matching it. Rows whose Tag is empty, such as placeholder items from
            // GetListViewItem, are skipped.
            foreach (int idx in this.mainListView.SelectedIndices)
            {
                if (this.mainListView.Items[idx].Tag != null)
                {
                    string sPath = this.mainListView.Items[idx].Tag.ToString();
                    if (!String.IsNullOrEmpty(sPath))
                    {
                        ret.Add(sPath);
                    }
                }
            }

            return ret;
        }
        /// <summary>
        /// リストビューにフォーカスしているファイル情報を返す
        /// </summary>
        public string GetFocusedFile()
        {
            // The main view's focused item is tried first, then the sub view's. An empty string
            // means no focus, or a placeholder row without a path.
            ListViewItem lvItem = this.mainListView.FocusedItem;
            if (null == lvItem)
            {
                if (null != this.subListView)
                {
                    lvItem = this.subListView.FocusedItem;
                }
            }
            if (null == lvItem)
            {
                return "";
            }
            if (null == lvItem.Tag)
            {
                return "";
            }

            string sPath = lvItem.Tag.ToString();
            if (String.IsNullOrEmpty(sPath))
            {
                return "";
            }
            return sPath;
        }
        /// <summary>
        /// リストビューのサムネイルモード
        /// </summary>
        public eFileListViewType GetThumbnailType()
        {
            // The main view's type is returned when it is one of the three thumbnail sizes.
            // Otherwise the sub view's type is returned when it is one of them. With a sub view of
            // any other type the result is eMedium; without a sub view it is the main view's own
            // type, e.g. eDetail. With no main view it is also eMedium.
            if (this.mainListView != null)
            {
                switch (this.mainListView.ViewType)
                {
                    case eFileListViewType.eExtraLarge:
                    case eFileListViewType.eLarge:
                    case eFileListViewType.eMedium:
                        return this.mainListView.ViewType;
                }
                if (this.subListView != null)
                {
                    switch (this.subListView.ViewType)
                    {
                        case eFileListViewType.eExtraLarge:
                        case eFileListViewType.eLarge:
                        case eFileListViewType.eMedium:
                            return this.subListView.ViewType;
                    }
                    return eFileListViewType.eMedium;
                }
                return this.mainListView.ViewType;
            }
            return eFileListViewType.eMedium;
        }

        /// <summary>
        /// リストビューアイテムを取得する
        /// </summary>
        public ListViewItem GetListViewItem(int item_index, bool mainlist)
        {
            // リストビューに応じてインスタンスを変更する
            FileListView lv = mainlist ? this.mainListView :
                              (null != this.subListView) ? this.subListView : this.mainListView;

            // リストビューのアイテムを作成
            string[] item = new string[lv.Columns.Count];
            // This placeholder, with one blank cell per column and image index 0, is returned on
            // any failure, so the virtual list always gets an item.
            ListViewItem istItem = new ListViewItem(item, 0);
            try
            {
                // 範囲外を除去
                if ((0 > item_index) || (item_index >= this.fileList.Count))
                {
                    return istItem;
                }

                // ファイルパス取得
                string filepath = this.fileList[item_index] as string;
                if (string.IsNullOrEmpty(filepath))
                {
                    return istItem;
                }
                Data data = MainForm.ManageData.GetData(filepath);
                if (data == null)
                {
                    return istItem;
                }
                if (data.DataType == Common.eFileKind.eNone)
                {
                    return istItem;
                }

                // 属性情報を更新
                for (int c = 0; c < lv.Columns.Count; c++)
                {
                    ColumnHeader column = lv.Columns[c];
                    if (column == null)
                    {
                        continue;
                    }
                    // Each column's Tag holds the property key passed to GetProperty, and cell c
                    // gets that property's value.
                    string columntag = column.Tag.ToString();
                    string valueStr = data.GetProperty(columntag);
                    item[c] = valueStr;
                }
                // The item is rebuilt with the filled cells. Its Tag carries the path that
                // GetSelectedFileList and GetFocusedFile read back.
                istItem = new ListViewItem(item);
                istItem.Tag = filepath;

                bool isCheckout = data.IsCheckout;
                bool isReadOnly = data.IsReadOnly;
                // Checkout colour takes precedence; the read-only colour is used only for files
                // that are not checked out.
                if (isCheckout)
                {
                    istItem.ForeColor = Color.FromArgb(180, 0, 0);
                }
                else if (isReadOnly)
                {
                    istItem.ForeColor = Color.FromArgb(0, 0, 200);
                }

                // アイコン情報を確定
                istItem.ImageIndex = lv.ImageIndexOfKey(lv.GetImageKey(data.SrcPath, isCheckout, isReadOnly));
            }
            catch (Exception)
            {
                // On an exception the item built so far is returned, which may be the filled item
                // without its icon index.
                ;
            }
            return istItem;
        }

        /// <summary>
        /// アイコンを追加する
        /// </summary>
        /// <param name="filepath">ファイルパス</param>
        public void AddIconImage(string filepath)
        {
            FileImage img = MainForm.ManageData.GetIcon(filepath);
            if (img == null)
            {
                return;
            }
            // Icons that are missing or not yet loaded are not registered; the background icon
            // pass calls this again after loading.
            if (!img.IsLoaded)
            {
                return;
            }

            // All three icon variants are added together. The check is done on the main list only,
            // and the images are written to both lists, or to the main list alone when there is no
            // sub list.
            if (this.mainListView.ImageIndexOfKey(this.mainListView.GetImageKey(img, false, false)) < 0)
            {
                lock (img)
                {
                    string sIconKey;

                    // Three keys are built from the flag pairs (false,false), (true,false) and
                    // (false,true), each paired with the matching getter: normal, checkout and
                    // read-only image.
                    sIconKey = this.mainListView.GetSmallImageKey(img, false, false);
                    this.mainListView.SetImage(sIconKey, img.GetImage(), "");
                    if (this.subListView != null) this.subListView.SetImage(sIconKey, img.GetImage(), "");

                    sIconKey = this.mainListView.GetSmallImageKey(img, true, false);
                    this.mainListView.SetImage(sIconKey, img.GetCheckoutImage(), "");
                    if (this.subListView != null) this.subListView.SetImage(sIconKey, img.GetCheckoutImage(), "");

                    sIconKey = this.mainListView.GetSmallImageKey(img, false, true);
                    this.mainListView.SetImage(sIconKey, img.GetReadOnlyImage(), "");
                    if (this.subListView != null) this.subListView.SetImage(sIconKey, img.GetReadOnlyImage(), "");
                }
            }
        }

        #region ソート表示
        /// <summary>
        /// ソートする
        /// </summary>
        /// <param name="column_index">ソート対象ヘッダーインデックス</param>
        public void Sort(int column_index)
        {
            // 既に指定されている回
            if (column_index == this.lvwColumnSorter.SortColumn)
            {
                // 表示順序を逆にする
                if (this.lvwColumnSorter.Order == SortOrder.Ascending)
                {
                    MainForm.ListViewSetting.CurrentListViewInfo.SortFileOrder =
                        this.lvwColumnSorter.Order = SortOrder.Descending;
                }
                else
                {
                    MainForm.ListViewSetting.CurrentListViewInfo.SortFileOrder =
                        this.lvwColumnSorter.Order = SortOrder.Ascending;
                }
            }
            else
            {
                // オブジェクトのSortKeyColumnに、クリックした列番号を設定して昇順に設定
                MainForm.ListViewSetting.CurrentListViewInfo.SortFileColumn =
                    this.lvwColumnSorter.SortColumn = column_index;
                MainForm.ListViewSetting.CurrentListViewInfo.SortFileOrder =
                    this.lvwColumnSorter.Order = SortOrder.Ascending;
            }

            // fileList is sorted in place. Because the views are virtual, Refresh alone shows the
            // new order. A running background load keeps using its own copy.
            this.fileList.Sort(this.lvwColumnSorter);
            this.Refresh();
        }
        #endregion

        /// <summary>
        /// ListViewのスクロールを止める
        /// </summary>
        public void BeginUpdate()
        {
            // Each BeginUpdate should be matched by EndUpdate; both act on the main view and on
            // the sub view when present.
            this.mainListView.BeginUpdate();
            if (null != this.subListView)
            {
                this.subListView.BeginUpdate();
            }
        }
        /// <summary>
        /// ListViewのスクロールを再開する
        /// </summary>
        public void EndUpdate()
        {
            this.mainListView.EndUpdate();
            if (null != this.subListView)
            {
                this.subListView.EndUpdate();
            }
        }

        /// <summary>
        /// 選択している色を変更する
        /// </summary>
        /// <param name="index">ListViewのRetrieveVirtualItemEventArgs.ItemIndex</param>
        public void SyncBGColor(int index)
        {
        }
        /// <summary>
        /// サブリストビューの配色を同期する
        /// </summary>
        /// <param name="src_main">サブ側を流す</param>
        public delegate void SyncSelectItemsDelegate(bool src_main);
        public void SyncSelectItems(bool src_main)
        {
            // Without a sub view there is nothing to keep in step.
            if (null == this.subListView)
            {
                return;
            }

            // src_main true copies main to sub, false copies sub to main. Nothing happens unless
            // the source view has focus.
            FileListView tgtview = src_main ? this.mainListView : this.subListView;
            FileListView synctgt = src_main ? this.subListView : this.mainListView;
            if (!tgtview.Focused)
            {
                return;
            }
            try
            {
                // 一度開放して操作不能に
                tgtview.EnableSelectItemSync = false;
                synctgt.EnableSelectItemSync = false;

                // 反対側にあるなら除去
                foreach (int idx in synctgt.SelectedIndices)
                {
                    if (!tgtview.SelectedIndices.Contains(idx))
                    {
                        synctgt.SelectedIndices.Remove(idx);
                    }
                }
                foreach (int idx in tgtview.SelectedIndices)
                {
                    if (!synctgt.SelectedIndices.Contains(idx))
                    {
                        synctgt.SelectedIndices.Add(idx);
                    }
                }

                // 表示する
                if (synctgt.SelectedIndices.Count > 0)
                {
                    // The target scrolls to its first selected index.
                    synctgt.EnsureVisible(synctgt.SelectedIndices[0]);
                }
            }
            finally
            {
                tgtview.EnableSelectItemSync = true;
                synctgt.EnableSelectItemSync = true;
            }
        }


        #region スレッド
        /// <summary>
        /// フォルダごとにファイルを集約
        /// </summary>
        /// <param name="filepaths">ファイルパスのリスト</param>
        private Hashtable ConvertForEachFolders(ArrayList filepaths)
        {
            if (filepaths == null)
            {
                // Paths are grouped by parent folder into a table of folder to ArrayList of paths.
                // Paths with no parent are skipped, and a null input gives null.
                return null;
            }

            Hashtable ret = Hashtable.Synchronized(new Hashtable());
            foreach (string filepath in filepaths)
            {
                // 親フォルダを探す
                string parentPath = Utility.GetParentPath(filepath);
                if (String.IsNullOrEmpty(parentPath)) continue;

                parentPath.ToLower();
                if (!ret.Contains(parentPath))
                {
                    // 空を格納
                    ret[parentPath] = new ArrayList();
                }
                // 見つけたリストの中にファイルを格納
                (ret[parentPath] as ArrayList).Add(filepath);
            }
            return ret;
        }
        /// <summary>
        /// 同期的に再描画
        /// </summary>
        private void RedrawItemSync(
            Hashtable db, ArrayList files, string filepath, int type)
        {
            // Finished steps are recorded per file under the lower-cased path plus the step
            // number: 1 properties, 2 icon, 3 thumbnail. Example: step 2 for "c:\x\a.txt" stores
            // "c:\x\a.txt2".
            string file = filepath.ToLower();
            if (string.IsNullOrEmpty(file))
            {
                return;
            }
            // どこの処理が終わったか登録していく
            db[file + type.ToString()] = type;
            // ファイルのプロパティとアイコンの処理がおわったならば
            if ((db.Contains(file + "1")) &&
                (db.Contains(file + "2")))
            {
                // サムネイルの処理をしない
                // サムネイルの処理がおわったならば
                if ((!MainForm.Instance.IsEnableThumbnail) ||
                    (db.Contains(file + "3")))
                {
                    // The index is the file's position in the worker's copy of the list.
                    this.BeginRedrawItem(files.IndexOf(filepath));
                }
            }
        }

        // ファイルリストを非同期で読込む
        private void BGWorker_Load_DoWork(ArrayList allFilePaths, CancellationTokenSource cts)
        {
            try
            {
                this.completeLoad = false;
                // A null token source, from a cancel before start, returns here; the finally block
                // still sets the progress bar to 100, then to 0, and marks completion.
                if (allFilePaths == null || cts == null) return;
                if (allFilePaths.Count == 0)
                {
                    return;
                }

                int filecnt_loaded = 0; // 処理済みのファイル数
                int progress_value = 0;
                // Each file is counted once per pass: 2 passes, or 3 when thumbnails are on.
                // Example: 40 files with thumbnails give 120 steps, and after 30 increments
                // 30/120*100+0.5 = 25.5, shown as 25.
                int filecnt_max = allFilePaths.Count * (MainForm.Instance.IsEnableThumbnail ? 3 : 2);

                Hashtable redrawTable = Hashtable.Synchronized(new Hashtable());
                // A custom property column forces every file's data to reload, whatever its write
                // time.
                bool loadPropForce = MainForm.ListViewSetting.CurrentColumnSetInfo.HasCustomPropertyColumn;
                MainForm.ManageData.ClearAllThumnail();

                // Parallel.Invoke runs four actions at once and returns only after all finish:
                // properties, icons, thumbnails and per-extension properties. The first three are
                // counted in progress and record redraw steps 1, 2 and 3.
                Parallel.Invoke(
                    // メタ情報の読込
                    new Action(delegate
                    {
                        try
                        {
                            ParallelLoopResult result = Parallel.For(
                                0,
                                allFilePaths.Count,
                                delegate(int i)
                                {
                                    // A cancelled token throws here. Parallel.For stops and wraps
                                    // the exception, and the catch blocks below drop it.
                                    cts.Token.ThrowIfCancellationRequested();
                                    // The counter rises before the empty or missing checks, so
                                    // skipped files still advance progress.
                                    Interlocked.Increment(ref filecnt_loaded);
                                    string filepath = allFilePaths[i] as string;
                                    if (string.IsNullOrEmpty(filepath))
                                    {
                                        return;
                                    }
                                    File f = MainForm.ManageData.GetDataEx(filepath) as File;
                                    if (f == null) return;
                                    // データの更新を確認
                                    string updateStr;
                                    FileIO.GetLastWriteTime(filepath, out updateStr);
                                    if (loadPropForce || f.IsDifference(updateStr))
                                    {
                                        // Loads run under lock(this), the same lock the icon and
                                        // thumbnail passes use, so all loads in this manager run
                                        // one at a time.
                                        lock (this)
                                        {
                                            f.Load(); // reload
                                        }
                                    }
                                    // Step 1 is recorded whether or not a reload was needed.
                                    RedrawItemSync(redrawTable, allFilePaths, filepath, 1);

                                    int value100 = (int)((double)filecnt_loaded / (double)filecnt_max * 100 + 0.5);
                                    // The bar is set only when the rounded percentage rises above
                                    // the last value reported.
                                    if (value100 > progress_value)
                                    {
                                        progress_value = value100;
                                        MainForm.Instance.SetLoadProgressBar(progress_value);
                                    }
                                });
                        }
                        catch (AggregateException)
                        {
                        }
                        catch (OperationCanceledException)
                        {
                        }
                        catch (Exception)
                        {
                            ;
                        }
                        // After the pass ends, whether finished, cancelled or failed, a repaint of
                        // the whole views is queued.
                        this.Refresh();
                    }),

                    // アイコンの読込
                    new Action(delegate
                    {
                        try
                        {
                            ParallelLoopResult result = Parallel.For(
                                0,
                                allFilePaths.Count,
                                delegate(int i)
                                {
                                    cts.Token.ThrowIfCancellationRequested();
                                    Interlocked.Increment(ref filecnt_loaded);
                                    string filepath = allFilePaths[i] as string;
                                    if (string.IsNullOrEmpty(filepath))
                                    {
                                        return;
                                    }
                                    File f = MainForm.ManageData.GetDataEx(filepath) as File;
                                    if (f == null)
                                    {
                                        return;
                                    }

                                    // 読み込みが必要なイメージファイルを探す
                                    string updateStr;
                                    FileIO.GetLastWriteTime(filepath, out updateStr);
                                    FileImage img = MainForm.ManageData.GetIcon(filepath);
                                    if (img != null)
                                    {
                                        // Each icon is loaded once if not yet loaded. AddIconImage
                                        // then registers its three variants with the views.
                                        if (!img.IsLoaded)
                                        {
                                            lock (this)
                                            {
                                                img.Load(); // reload
                                            }
                                        }
                                        AddIconImage(filepath);
                                    }
                                    // Step 2 is recorded even for files that have no icon object.
                                    RedrawItemSync(redrawTable, allFilePaths, filepath, 2);

                                    int value100 = (int)((double)filecnt_loaded / (double)filecnt_max * 100 + 0.5);
                                    if (value100 > progress_value)
                                    {
                                        progress_value = value100;
                                        MainForm.Instance.SetLoadProgressBar(progress_value);
                                    }
                                });
                        }
                        catch (AggregateException)
                        {
                        }
                        catch (OperationCanceledException)
                        {
                        }
                        catch (Exception)
                        {
                            ;
                        }
                        this.Refresh();
                    }),

                    // サムネイルの読込
                    new Action(() =>
                    {
                        try
                        {
                            // The thumbnail pass ends at once when thumbnails are off, which
                            // matches filecnt_max counting only two passes.
                            if (!MainForm.Instance.IsEnableThumbnail)
                            {
                                return;
                            }

                            // Files are grouped by folder so that each folder's cache is opened
                            // once and all its files are read through it.
                            Hashtable folderTable = this.ConvertForEachFolders(allFilePaths);
                            if (folderTable == null)
                            {
                                return;
                            }

                            string[] folderKeys = new string[folderTable.Keys.Count];
                            folderTable.Keys.CopyTo(folderKeys, 0);

                            // サムネイルキャッシュをフォルダ毎にロック
                            Parallel.ForEach(
                                folderKeys,
                                folderpath =>
                                {
                                    // The folder loop checks the token without throwing; the inner
                                    // file loop throws instead.
                                    if (cts.IsCancellationRequested) return;
                                    if (string.IsNullOrEmpty(folderpath))
                                    {
                                        return;
                                    }
                                    ArrayList filepaths = ArrayList.Synchronized(
                                        folderTable[folderpath] as ArrayList);
                                    if (filepaths == null)
                                    {
                                        return;
                                    }

                                    CacheMDB cacheMdb = new CacheMDB(folderpath);
                                    if (cacheMdb == null)
                                    {
                                        return;
                                    }
                                    lock (this)
                                    {
                                        // Cache Open, Get, Set and Close all run under the same
                                        // lock(this) as the other loads.
                                        cacheMdb.Open();
                                    }

                                    try
                                    {
                                        // 対象ファイルのサムネイルを順次キャッシュから読み込む
                                        ParallelLoopResult result = Parallel.For(
                                            0,
                                            filepaths.Count,
                                            delegate(int i, ParallelLoopState loopState2)
                                            {
                                                cts.Token.ThrowIfCancellationRequested();
                                                Interlocked.Increment(ref filecnt_loaded);
                                                string filepath = filepaths[i] as string;
                                                if (string.IsNullOrEmpty(filepath))
                                                {
                                                    return;
                                                }
                                                File f = MainForm.ManageData.GetDataEx(filepath) as File;
                                                if (f == null)
                                                {
                                                    return;
                                                }

                                                // 読み込みが必要なイメージファイルを探す
                                                string updateStr;
                                                FileIO.GetLastWriteTime(filepath, out updateStr);
                                                FileImage fImg = MainForm.ManageData.GetThumbnail(filepath, MainForm.Instance.GetThumbnailType());
                                                if (fImg != null)
                                                {
                                                    // A thumbnail is fetched when it is not loaded or
                                                    // its write time differs. The cache is tried first,
                                                    // and the file itself is read only if the cache
                                                    // result is still missing or stale.
                                                    if ((!fImg.IsLoaded) || (fImg.IsDifference(updateStr)))
                                                    {
                                                        lock (this)
                                                        {
                                                            bool isOk = cacheMdb.Get(ref fImg);

                                                            // キャッシュからの読み込みに失敗した場合はファイルから読み込む
                                                            if ((!fImg.IsLoaded) || (fImg.IsDifference(updateStr)))
                                                            {
                                                                if (fImg.Load())
                                                                {
                                                                    // After a successful file read the thumbnail is
                                                                    // written back to the cache with !isOk, which is
                                                                    // true when the cache read failed.
                                                                    cacheMdb.Set(fImg, !isOk);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                // Step 3 is recorded even when no thumbnail object
                                                // exists, so the row can still be redrawn.
                                                RedrawItemSync(redrawTable, allFilePaths, filepath, 3);

                                                int value100 = (int)((double)filecnt_loaded / (double)filecnt_max * 100 + 0.5);
                                                if (value100 > progress_value)
                                                {
                                                    progress_value = value100;
                                                    MainForm.Instance.SetLoadProgressBar(progress_value);
                                                }
                                            });
                                    }
                                    catch (AggregateException)
                                    {
                                    }
                                    catch (OperationCanceledException)
                                    {
                                    }
                                    catch (Exception)
                                    {
                                        ;
                                    }
                                    finally
                                    {
                                        lock (this)
                                        {
                                            // Each folder's cache is closed in finally, also after
                                            // a cancel or an error.
                                            cacheMdb.Close();
                                            cacheMdb = null;
                                        }
                                    }
                                });
                        }
                        catch (AggregateException)
                        {
                        }
                        catch (OperationCanceledException)
                        {
                        }
                        catch (Exception)
                        {
                            ;
                        }
                        this.Refresh();
                    }),

                    // 拡張子毎のプロパティ取得
                    new Action(() =>
                    {
                        try
                        {
                            // 拡張子一覧
                            foreach (string filepath in allFilePaths)
                            {
                                // This pass counts neither toward progress nor toward redraw
                                // steps; it only asks FileIO for system properties once per new
                                // extension.
                                cts.Token.ThrowIfCancellationRequested();

                                // Files with no extension or with an extension that is already
                                // registered are skipped. Later files in the list are still
                                // looked at.
                                string ext = Utility.GetExtension(filepath).ToLower();
                                // The extension is lower-cased, so ".TXT" and ".txt" count as one
                                // extension.
                                if (String.IsNullOrEmpty(ext)) continue;

                                // 既に登録されているなら除外
                                if (MainForm.ExtPropSetting.IsExist(ext)) continue;

                                // 拡張子毎にファイルプロパティの取得
                                FileIO.GetSystemProperties(filepath, false);
                            }
                        }
                        catch (AggregateException)
                        {
                        }
                        catch (OperationCanceledException)
                        {
                        }
                        catch (Exception)
                        {
                            ;
                        }
                    }));
            }
            catch (AggregateException)
            {
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception)
            {
                ;
            }
            finally
            {
                // On every exit, including cancel, the bar shows 100, pauses 500 ms, resets to 0,
                // and only then is completeLoad set. WaitAsync therefore returns after the pause.
                MainForm.Instance.SetLoadProgressBar(100);
                Thread.Sleep(500);
                MainForm.Instance.SetLoadProgressBar(0);
                this.completeLoad = true;
            }
        }
        #endregion
    }
}
//---------------------------------------------------------------------------
