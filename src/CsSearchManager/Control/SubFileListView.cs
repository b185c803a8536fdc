/*
 * A second file list that behaves like FileListView but has its own view-type rule. It passes
 * false to the manager's item lookup and selection sync, so the manager serves the sub list
 * instead of the main one.
 */
using System.Windows.Forms;
using CsSearchManager.Common;
using CsSearchManager.ManageData;

namespace CsSearchManager.Control
{
	public class SubFileListView : FileListView
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public SubFileListView()
		{
		}

		public new void Refresh()
		{
			base.Refresh();
		}

		/// <summary>
		/// サブ側の場合の表示タイプ
		/// </summary>
		public override eFileListViewType ViewType
		{
			// The sub list uses its own setting only when the main type compares greater than
			// eMedium; otherwise it is forced to Details.
			get{ return (MainForm.UserSetting.MainListViewType > eFileListViewType.eMedium) ? MainForm.UserSetting.SubListViewType : eFileListViewType.eDetail; }
		}

		/// <summary>
		/// 選択アイテムと同期
		/// </summary>
		protected override void syncSelectItems()
		{
			if( listViewMgr == null ){ return; }
			this.BeginInvoke( new FileListViewManager.SyncSelectItemsDelegate(listViewMgr.SyncSelectItems), new object[]{false} );
		}

		protected override void syncVerticalScroll()
		{
			if( listViewMgr == null ){ return; }
		}

		protected override void FileListView_RetrieveVirtualItem( object sender, RetrieveVirtualItemEventArgs e )
		{
			// false asks the manager for an item of the sub list.
			e.Item = listViewMgr.GetListViewItem( e.ItemIndex, false );
		}
	}
}
