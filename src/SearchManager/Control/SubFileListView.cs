/*
 * A secondary file list view that shows the detail view unless the main list's view type is past
 * eMedium. It queues selection syncing to its manager without waiting. It skips vertical scroll
 * syncing and gets its virtual items from the manager with the flag set to false.
 */
using System.Windows.Forms;
using SearchManager.Common;

namespace SearchManager.Control
{
    public class SubFileListView : FileListView
    {
        public new void Refresh()
        {
            base.Refresh();
        }

        // ListView の表示方法(これを変えることでViewファイルを変える)
        public override eFileListViewType ViewType
        {
            get
            {
                // Uses its own view type only when the main list's type is after eMedium;
                // otherwise it always shows details.
                return (MainForm.UserSetting.MainListViewType > eFileListViewType.eMedium) ? MainForm.UserSetting.SubListViewType : eFileListViewType.eDetail;
            }
        }

        protected override void syncSelectItems()
        {
            if (fileListViewMgr == null)
            {
                return;
            }

            // BeginInvoke queues the sync on the control's UI thread and returns at once, so the
            // sync runs after the current event handler finishes.
            this.BeginInvoke(new FileListViewManager.SyncSelectItemsDelegate(fileListViewMgr.SyncSelectItems), false);
        }

        /// <summary>
        /// The empty override replaces the base behaviour, so scrolling this list triggers no
        /// vertical scroll sync.
        /// </summary>
        protected override void syncVerticalScroll()
        {
        }

        protected override void FileListView_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            e.Item = fileListViewMgr.GetListViewItem(e.ItemIndex, false);
        }
    }
}
