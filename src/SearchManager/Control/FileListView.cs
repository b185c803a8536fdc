/*
 * A virtual, owner-drawn list view shows files, and a FileListViewManager set through
 * SetListViewCtrl supplies its rows, sorting, selected paths and the current folder. The view type
 * comes from the user setting. Initialize uses it to size thumbnails and reset contents, and
 * CreateHeader uses it to build the columns and the WinForms View mode. Images are kept in
 * SmallImageList under keys from GetImageKey, and timeTable records each image's last-write time
 * so IsDiffTime can tell when a refresh is needed. Selection changes update the main form's menus
 * and path panel, and may post a selection sync to the manager. Dragging out and dropping in both
 * move files.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Windows.Forms;

using SearchManager.Common;
using SearchManager.Dialog;
using SearchManager.ManageData;
using SearchManager.Properties;

namespace SearchManager.Control
{
    public class FileListView : DoubleBufferListView
    {
        #region デザイナ

        /// <summary>
        /// Win32 list-view message that sets the spacing of icon views. Initialize packs the
        /// horizontal spacing into the low word and the vertical spacing into the high word with
        /// Utility.MakeDWord.
        /// </summary>
        private const uint LVM_SETICONSPACING = 0x1035;

        private IContainer components;

        /// <summary>
        /// Set by SetListViewCtrl. The row, sort, drag and drop handlers use it without a null
        /// check, so it must be set before the list receives items or user input.
        /// </summary>
        protected FileListViewManager fileListViewMgr;

        /// <summary>
        /// When false, selection changes still update the main form but are not forwarded to the
        /// manager. It is written only through EnableSelectItemSync.
        /// </summary>
        protected bool enableSelectItemSync = true;

        /// <summary>
        /// Maps the lower-cased image key to the last-write-time string recorded when SetImage
        /// stored that image. Initialize empties it.
        /// </summary>
        protected Hashtable timeTable = new Hashtable();

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Virtual mode means rows come only from RetrieveVirtualItem. Owner draw routes painting
        /// through the Draw* handlers wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AllowColumnReorder = true;
            this.AllowDrop = true;
            this.AutoArrange = false;
            this.OwnerDraw = true;
            this.View = System.Windows.Forms.View.Details;
            this.VirtualMode = true;
            this.ColumnClick += new ColumnClickEventHandler(this.FileListView_ColumnClick);
            this.ColumnReordered += new ColumnReorderedEventHandler(this.FileListView_ColumnReordered);
            this.ColumnWidthChanged += new ColumnWidthChangedEventHandler(this.FileListView_ColumnWidthChanged);
            this.DrawColumnHeader += new DrawListViewColumnHeaderEventHandler(this.FileListView_DrawColumnHeader);
            this.DrawItem += new DrawListViewItemEventHandler(this.FileListView_DrawItem);
            this.DrawSubItem += new DrawListViewSubItemEventHandler(this.FileListView_DrawSubItem);
            this.ItemDrag += new ItemDragEventHandler(this.FileListView_ItemDrag);
            this.ItemMouseHover += new ListViewItemMouseHoverEventHandler(this.FileListView_ItemMouseHover);
            this.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(this.FileListView_ItemSelectionChanged);
            this.RetrieveVirtualItem += new RetrieveVirtualItemEventHandler(this.FileListView_RetrieveVirtualItem);
            this.VirtualItemsSelectionRangeChanged += new ListViewVirtualItemsSelectionRangeChangedEventHandler(this.FileListView_VirtualItemsSelectionRangeChanged);
            this.DragDrop += new DragEventHandler(this.FileListView_DragDrop);
            this.DragEnter += new DragEventHandler(this.FileListView_DragEnter);
            this.Enter += new EventHandler(this.FileListView_Enter);
            this.Leave += new EventHandler(this.FileListView_Leave);
            this.ResumeLayout(false);
        }

        #endregion

        #region コンストラクタ

        public FileListView()
        {
            InitializeComponent();

            SetStyle(
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.ResizeRedraw |
                ControlStyles.OptimizedDoubleBuffer,
                true);

            // Thumbnail images use a 32-bit colour list so alpha is kept, and Initialize sets
            // their size per view type. Small icons are fixed at 16x16.
            LargeImageList = new ImageList();
            LargeImageList.ColorDepth = ColorDepth.Depth32Bit;

            SmallImageList = new ImageList();
            SmallImageList.ColorDepth = ColorDepth.Depth32Bit;
            SmallImageList.ImageSize = new Size(16, 16);
        }

        public void SetListViewCtrl(FileListViewManager ctrl)
        {
            this.fileListViewMgr = ctrl;
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// Read from the user setting on every access, so a changed setting takes effect at the
        /// next Initialize or CreateHeader. It is virtual so a derived view can report its own
        /// type.
        /// </summary>
        public virtual eFileListViewType ViewType
        {
            get { return MainForm.UserSetting.MainListViewType; }
        }

        /// <summary>
        /// Only the three large-icon types count as thumbnail views. eSmall, eList and eDetail do
        /// not.
        /// </summary>
        public bool IsThumbnail
        {
            get
            {
                switch (this.ViewType)
                {
                    case eFileListViewType.eExtraLarge:
                    case eFileListViewType.eLarge:
                    case eFileListViewType.eMedium:
                        return true;
                    default:
                        return false;
                }
            }
        }

        public bool EnableSelectItemSync
        {
            set { this.enableSelectItemSync = value; }
        }

        #endregion
        #region サムネイル

        public void Initialize()
        {
            // The virtual item count is reset first so the control stops asking
            // RetrieveVirtualItem for indexes of the previous contents. In virtual mode that
            // empties the list; Items.Clear is refused there (Mono throws).
            VirtualListSize = 0;
            if (!VirtualMode)
                Items.Clear();
            timeTable.Clear();

            // Each thumbnail type sets the image size and a cell spacing of that size plus 30 px
            // each way. For example, eLarge gives 128x128 images in 158x158 cells. Other types
            // leave the previous size and spacing unchanged. Reading Handle creates the window
            // handle if it does not exist yet.
            switch (ViewType)
            {
                case eFileListViewType.eExtraLarge:
                    LargeImageList.ImageSize = new Size(256, 256);
                    WindowsAPI.SendMessage(Handle, LVM_SETICONSPACING, (IntPtr)0, (IntPtr)Utility.MakeDWord((UInt16)(LargeImageList.ImageSize.Width + 30), (UInt16)(LargeImageList.ImageSize.Height + 30)));
                    break;
                case eFileListViewType.eLarge:
                    LargeImageList.ImageSize = new Size(128, 128);
                    WindowsAPI.SendMessage(Handle, LVM_SETICONSPACING, (IntPtr)0, (IntPtr)Utility.MakeDWord((UInt16)(LargeImageList.ImageSize.Width + 30), (UInt16)(LargeImageList.ImageSize.Height + 30)));
                    break;
                case eFileListViewType.eMedium:
                    LargeImageList.ImageSize = new Size(64, 64);
                    WindowsAPI.SendMessage(Handle, LVM_SETICONSPACING, (IntPtr)0, (IntPtr)Utility.MakeDWord((UInt16)(LargeImageList.ImageSize.Width + 30), (UInt16)(LargeImageList.ImageSize.Height + 30)));
                    break;
            }
        }

        /// <summary>
        /// Returns true when no time is recorded for the key, because null differs from any
        /// non-null string, or when the recorded time differs. The lookup uses the key as given,
        /// while SetImage stores it lower-cased.
        /// </summary>
        public bool IsDiffTime(string imagekey, string lastwritetime)
        {
            return timeTable[imagekey] as string != lastwritetime;
        }

        /// <summary>
        /// Every file with the same extension and icon type shares one key, and so one small icon.
        /// Files without an extension all use "*" followed by the icon type's name.
        /// </summary>
        public string GetSmallImageKey(string filepath, eIconType icontype)
        {
            string extension = Utility.GetExtension(filepath).ToLower();
            if (string.IsNullOrEmpty(extension))
            {
                extension = "*";
            }
            return extension + icontype;
        }

        /// <summary>
        /// A null FileImage yields an empty key rather than an exception.
        /// </summary>
        public string GetSmallImageKey(FileImage fileicon, eIconType icontype)
        {
            if (fileicon == null)
            {
                return string.Empty;
            }
            return GetSmallImageKey(fileicon.Path, icontype);
        }

        /// <summary>
        /// In thumbnail views each file gets its own key, its lower-cased path. In other views
        /// icons are shared per extension through GetSmallImageKey.
        /// </summary>
        public string GetImageKey(string filepath, eIconType icontype)
        {
            if (IsThumbnail)
            {
                return filepath.ToLower();
            }
            else
            {
                return GetSmallImageKey(filepath, icontype);
            }
        }

        /// <summary>
        /// A null FileImage yields an empty key, as in GetSmallImageKey.
        /// </summary>
        public string GetImageKey(FileImage fileicon, eIconType icontype)
        {
            if (fileicon == null)
            {
                return string.Empty;
            }
            return GetImageKey(fileicon.Path, icontype);
        }

        /// <summary>
        /// Lower-cases the key so the lookup matches what SetImage stored. Any exception, for
        /// example from a null key, is reported as -1, the same as not found. The lock serialises
        /// with SetImage.
        /// </summary>
        public int ImageIndexOfKey(string imagekey)
        {
            int index;
            try
            {
                lock (SmallImageList)
                {
                    index = SmallImageList.Images.IndexOfKey(imagekey.ToLower());
                }
            }
            catch
            {
                index = -1;
            }

            return index;
        }

        /// <summary>
        /// Adds the image under the lower-cased key, or replaces the existing one, then records its
        /// time. A null image returns before anything is recorded, so IsDiffTime stays true for
        /// that key. Exceptions are written to the trace and swallowed.
        /// </summary>
        public void SetImage(string imagekey, Image new_image, string lastwritetime)
        {
            try
            {
                string key = imagekey.ToLower();
                if (new_image == null)
                {
                    return;
                }

                lock (SmallImageList)
                {
                    // SetImage already holds this lock, and C# locks are re-entrant for the same
                    // thread, so the nested lock in ImageIndexOfKey does not block.
                    int index = ImageIndexOfKey(key);
                    if (index < 0)
                    {
                        SmallImageList.Images.Add(key, new_image);
                    }
                    else
                    {
                        SmallImageList.Images[index] = new_image;
                    }
                    // The time is recorded only after the image is stored, so a failed add leaves
                    // the old time in place.
                    timeTable[key] = lastwritetime;
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            }
        }
        #endregion

        #region サムネイルと一覧の連動
        protected void syncBGColor(int index)
        {
            if (this.fileListViewMgr == null)
            {
                return;
            }
        }

        protected virtual void syncSelectItems()
        {
            if (this.fileListViewMgr == null)
            {
                return;
            }

            // BeginInvoke posts the call to the UI message queue, so the manager syncs after the
            // current selection event has finished. The argument passed is true.
            BeginInvoke(new FileListViewManager.SyncSelectItemsDelegate(this.fileListViewMgr.SyncSelectItems), new object[] { true });
        }

        protected virtual void syncVerticalScroll()
        {
            if (this.fileListViewMgr == null)
            {
                return;
            }
        }
        #endregion

        /// <summary>
        /// Rebuilds the columns from the current column set. Each header's Tag holds the property
        /// name that the column handlers use to find the matching setting.
        /// </summary>
        public void CreateHeader()
        {
            Columns.Clear();

            List<ColumnInfo> columnList = MainForm.ListViewSetting.CurrentColumnSetInfo.ColumnList;
            if (this.ViewType == eFileListViewType.eDetail)
            {
                foreach (ColumnInfo item in columnList)
                {
                    // Properties without a display name are skipped, so a column index need not
                    // equal its position in ColumnList.
                    string disp = Utility.GetDisplayPropertyName(item.Name);
                    if (string.IsNullOrEmpty(disp)) {
                        continue;
                    }
                    ColumnHeader column = new ColumnHeader();
                    column.Text = disp;
                    column.Tag = item.Name;
                    column.Width = item.Width;
                    
                    Columns.Add(column);
                }
            }
            else
            {
                // Non-detail views get a single column from the first entry. An empty column set
                // gives a blank header and an empty Tag.
                string name_str = "";
                string disp = String.Empty;
                if (columnList.Count > 0)
                {
                    name_str = columnList[0].Name;
                    disp = Utility.GetDisplayPropertyName(name_str);
                }

                ColumnHeader column = new ColumnHeader();
                column.Text = disp;
                column.Tag = name_str;
                // The List view's column spans the control's width and Small uses 250. Thumbnail
                // views keep the default width.
                if (this.ViewType == eFileListViewType.eList)
                {
                    column.Width = this.Width;
                }
                else if (this.ViewType == eFileListViewType.eSmall)
                {
                    column.Width = 250;
                }
                Columns.Add(column);
            }

            // All three thumbnail types map to LargeIcon. They differ only in the image size and
            // spacing set by Initialize.
            switch (ViewType)
            {
                case eFileListViewType.eExtraLarge:
                case eFileListViewType.eLarge:
                case eFileListViewType.eMedium:
                    View = System.Windows.Forms.View.LargeIcon;
                    break;
                case eFileListViewType.eSmall:
                    View = System.Windows.Forms.View.SmallIcon;
                    break;
                case eFileListViewType.eList:
                    View = System.Windows.Forms.View.List;
                    break;
                case eFileListViewType.eDetail:
                default:
                    View = System.Windows.Forms.View.Details;
                    break;
            }
        }

        #region イベント

        private void FileListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // The wait cursor stays while the manager sorts, and the previous cursor is restored
            // afterwards.
            Cursor cursor = Utility.SetCursor(Cursors.WaitCursor);
            // The header's property picks the column of the set (the shown columns can differ from it).
            fileListViewMgr.Sort(MainForm.ListViewSetting.CurrentColumnSetInfo.ColumnList.FindIndex(c => c.Name == Columns[e.Column].Tag as string));
            Utility.SetCursor(cursor);
        }

        private void FileListView_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            // Widths are written back only in the detail view. Other views build their single
            // column with fixed widths.
            if (this.ViewType != eFileListViewType.eDetail)
            {
                return;
            }

            // The saved column is found by the header's property, as the order of the set follows reordering.
            ColumnInfo column_info = MainForm.ListViewSetting.CurrentColumnSetInfo.ColumnList.Find(c => c.Name == Columns[e.ColumnIndex].Tag as string);
            if (column_info != null)
            {
                column_info.Width = Columns[e.ColumnIndex].Width;
            }
        }

        private void FileListView_ColumnReordered(object sender, ColumnReorderedEventArgs e)
        {
            if (this.ViewType != eFileListViewType.eDetail)
            {
                return;
            }

            // The column set decides whether the move from the old to the new display index is
            // accepted. A refusal cancels the move so the header order and the setting stay in
            // step.
            if (!MainForm.ListViewSetting.CurrentColumnSetInfo.Reordered(e.OldDisplayIndex, e.NewDisplayIndex))
            {
                e.Cancel = true;
            }
        }

        protected virtual void FileListView_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            // Every visible row is built on demand by the manager from its index.
            e.Item = this.fileListViewMgr.GetListViewItem(e.ItemIndex, true);
        }

        private void FileListView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (sender is SubFileListView)
            {
                // 上段のリストビュー
            }
            else
            {
                // メインのリストビュー
                MainForm.Instance.ChangeEnableMenuControl();
                string path = string.Empty;
                // The path is taken from SelectedIndices, not from e.Item.
                ListViewItem selected = SelectedIndices.Count == 1 ? Items[SelectedIndices[0]] : null;
                if (selected != null && selected.Tag != null)
                {
                    path = selected.Tag.ToString();
                }
                // The path is shown only for exactly one selection, and it is the selected item's
                // path, also when e.Item was just deselected. Zero or several selections clear it.
                MainForm.Instance.SetPanelPath(path);
            }

            // Focus follows the item whose selection changed, whether it was selected or
            // deselected.
            FocusedItem = e.Item;

            if (!enableSelectItemSync)
            {
                return;
            }

            if (!MainForm.Instance.IsEnableThumbnail)
            {
                return;
            }

            syncSelectItems();
        }

        /// <summary>
        /// In virtual mode, range selections such as Shift+click raise this event instead of
        /// per-item events. It does the same updates as the single-item handler but does not move
        /// focus.
        /// </summary>
        private void FileListView_VirtualItemsSelectionRangeChanged(object sender, ListViewVirtualItemsSelectionRangeChangedEventArgs e)
        {
            if (sender is SubFileListView)
            {
                // 上段のリストビュー
            }
            else
            {
                // メインのリストビュー
                MainForm.Instance.ChangeEnableMenuControl();
                // Exactly one selection shows that item's path; any other count shows an empty
                // string.
                MainForm.Instance.SetPanelPath(SelectedIndices.Count == 1 ? Items[SelectedIndices[0]].Tag.ToString() : "");
            }

            if (!enableSelectItemSync)
            {
                return;
            }

            if (!MainForm.Instance.IsEnableThumbnail)
            {
                return;
            }

            syncSelectItems();
        }

        private void FileListView_VerticalScroll()
        {
            syncVerticalScroll();
        }

        private void FileListView_ItemMouseHover(object sender, ListViewItemMouseHoverEventArgs e)
        {
            if (e.Item == null)
            {
                return;
            }

            // The hovered index goes to syncBGColor, which returns at once when no manager is set.
            syncBGColor(e.Item.Index);
        }

        private void FileListView_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
        }

        private void FileListView_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            FileListView owner = sender as FileListView;
            if (owner == null)
            {
                return;
            }

            // Only the LargeIcon view (the thumbnail views) is painted here. Every other view uses
            // the default drawing.
            switch (owner.View)
            {
                case System.Windows.Forms.View.LargeIcon:
                    {
                        if (e.Item != null && e.Item.Tag != null)
                        {
                            e.DrawBackground();

                            // The item's Tag holds its path. It is used to look up both the data
                            // record and the thumbnail for the current view type.
                            Data data = MainForm.ManageData.GetData(e.Item.Tag.ToString());
                            FileImage fileicon = MainForm.ManageData.GetThumbnail(e.Item.Tag.ToString(), owner.ViewType);
                            if (data != null && fileicon != null)
                            {
                                // The lock keeps the thumbnail from being read while other code
                                // holding the same FileImage lock works on it. Nothing is drawn
                                // until IsLoaded is true.
                                lock (fileicon)
                                {
                                    if (fileicon.IsLoaded)
                                    {
                                        Image image = null;
                                        // Only one overlay is chosen, in this priority: checked
                                        // out, read-only, pending copy, pending cut, then the
                                        // plain image.
                                        if (data.IsCheckout)
                                        {
                                            image = fileicon.GetCheckoutImage();
                                        }
                                        else if (data.IsReadOnly)
                                        {
                                            image = fileicon.GetReadOnlyImage();
                                        }
                                        else if (fileListViewMgr.HasOverlayIconCopy(data.SrcPath)) {
                                            image = fileicon.GetCopyImage();
                                        }
                                        else if (fileListViewMgr.HasOverlayIconCut(data.SrcPath))
                                        {
                                            image = fileicon.GetCutImage();
                                        }
                                        else
                                        {
                                            image = fileicon.GetImage();
                                        }

                                        // Centres the image in the cell. For example, a 158-wide
                                        // cell with a 128-wide image gives x = Left + 15.
                                        int x = e.Bounds.Left + (e.Bounds.Width - image.Size.Width) / 2;
                                        int y = e.Bounds.Top + (e.Bounds.Height - image.Size.Height) / 2;

                                        e.Graphics.DrawImageUnscaled(image, x, y);
                                    }
                                }
                            }

                            // The name is drawn without setting Item.Text: on Mono that repaints the item, so
                            // every paint would start the next one.
                            TextRenderer.DrawText(e.Graphics, data.Name, e.Item.Font, e.Bounds, e.Item.ForeColor, TextFormatFlags.Bottom | TextFormatFlags.EndEllipsis | TextFormatFlags.HorizontalCenter);
                            // Selected items get a focus rectangle and a half-transparent (alpha
                            // 128) highlight. The highlight is drawn last, over the image and
                            // name.
                            if (owner.SelectedIndices.Contains(e.ItemIndex))
                            {
                                e.DrawFocusRectangle();
                                e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(128, SystemColors.Highlight)), e.Bounds);
                            }
                        }
                    }
                    break;

                default:
                    e.DrawDefault = true;
                    break;
            }
        }

        private void FileListView_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            e.DrawDefault = true;
        }

        private void FileListView_Enter(object sender, EventArgs e)
        {
            if (MainForm.Instance == null)
            {
                return;
            }
            MainForm.Instance.ChangeEnableMenuControl();
        }

        private void FileListView_Leave(object sender, EventArgs e)
        {
            if (MainForm.Instance == null)
            {
                return;
            }
            MainForm.Instance.ChangeEnableMenuControl();
        }

        private void FileListView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Only a left-button drag starts a move, and only when the manager returns at least
            // one selected path.
            if (e.Button == MouseButtons.Left)
            {
                List<string> pathlist = fileListViewMgr.GetSelectedFileList();
                if (pathlist.Count == 0)
                {
                    return;
                }

                // DoDragDrop returns only after the drop ends. After a move, any listed path that
                // no longer exists is removed from the list.
                DoDragDrop(new DataObject(DataFormats.FileDrop, pathlist.ToArray()), DragDropEffects.Move);

                foreach (string filepath in pathlist)
                {
                    if (!FileIO.IsExists(filepath))
                    {
                        fileListViewMgr.RemoveItem(filepath);
                    }
                }
            }
        }

        private void FileListView_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops are accepted, and only while the manager is not in a search mode.
            // Otherwise the cursor shows no effect.
            e.Effect = DragDropEffects.None;
            if (!e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                return;
            }

            if (fileListViewMgr.SearchMode != FileListViewManager.eSearchMode.eNone)
            {
                return;
            }

            e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// The drop runs these checks in order: file data present, not in search mode (shows an
        /// error), a current folder as destination, FileTaskDialog.Check, and a confirmation that
        /// defaults to No. Then the result list is reset before the checkout scan.
        /// </summary>
        private void FileListView_DragDrop(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                return;
            }
            string[] pathlist = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (pathlist == null || pathlist.Length == 0)
            {
                return;
            }

            if (fileListViewMgr.SearchMode != FileListViewManager.eSearchMode.eNone)
            {
                MessageTaskDialog.ShowErrorMessage(this, Resources.MESSAGE_NOTDRAGDROP_FILELIST);
                return;
            }

            string destDir = fileListViewMgr.Current;
            if (string.IsNullOrEmpty(destDir))
            {
                return;
            }

            if (!FileTaskDialog.Check(pathlist, destDir))
            {
                return;
            }

            if (!MessageTaskDialog.ShowQuestionMessageDefaultNo(
                this, string.Format(Resources.MESSAGE_MOVE_SELECTITEM, Utility.GetName(destDir))))
            {
                return;
            }

            MainForm.Instance.InitResultList();

            foreach (string path in pathlist)
            {
                // Paths with no data record are skipped. The first checked-out file, or folder
                // whose saved properties load as checked out, stops the whole drop with a warning
                // before anything is moved.
                Data data = MainForm.ManageData.GetDataEx(path);
                if (data == null)
                {
                    continue;
                }
                else if (data.DataType == eDataType.eFile)
                {
                    if (data.IsCheckout)
                    {
                        MessageTaskDialog.ShowWarningMessage(MainForm.Instance, string.Format(Resources.MESSAGE_NOTEXECUTE_CHECKOUT, data.SrcPath));
                        return;
                    }
                }
                else
                {
                    SearchManagerPropertyMgr savePropertyMgr = new SearchManagerPropertyMgr();
                    // チェックアウト状態（サブフォルダにAdvancedXMLが存在する可能性がある）
                    if (savePropertyMgr.Load(path) && savePropertyMgr.IsCheckout)
                    {
                        MessageTaskDialog.ShowWarningMessage(MainForm.Instance, string.Format(Resources.MESSAGE_NOTEXECUTE_CHECKOUT, path));
                        return;
                    }
                }

            }

            // The move is done by MoveFileTaskDialog with the full dropped list and the
            // destination. The result tab is then shown and the refresh menu item is clicked to
            // reload the view.
            using (MoveFileTaskDialog dlg = new MoveFileTaskDialog())
            {
                dlg.SetPathList2(pathlist, destDir);
                dlg.Show(MainForm.Instance);
            }
            MainForm.Instance.ShowResultTabPage();
            MainForm.Instance.mainMenuItem_Refresh.PerformClick();
        }
        #endregion
    }
}
