/*
 * Shows files in a virtual-mode, owner-drawn list whose rows come from a FileListViewManager
 * supplied through SetListViewCtrl. The view type from the settings decides the column headers,
 * the large-image size and whether DrawItem paints thumbnails itself. SmallImageList also serves
 * as an image cache keyed by lower-cased extension or path. timeTable records each key's last
 * write time, so callers can tell when a cached image is stale. Selection changes update the main
 * form and then queue a sync on the manager; column resizes and reorders are written back to the
 * shared column settings.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using CsSearchManager.Common;
using CsSearchManager.ManageData;


namespace CsSearchManager.Control
{
	public class FileListView : DoubleBufferListView
	{
		//**********************************************************
		//* Member variable
		//**********************************************************
		protected FileListViewManager				listViewMgr;			// ListView管理クラス
		/// <summary>
		/// Disposed in Dispose(bool) when non-null.
		/// </summary>
		private IContainer							components;
		/// <summary>
		/// AttributeのSelectedIndexChangedを無効にする
		/// </summary>
		protected bool								enableSelectItemSync	= true;
		/// <summary>
		/// Maps a lower-cased image key to the last-write-time string given to SetImage. Initialize
		/// clears it.
		/// </summary>
		protected Hashtable							timeTable				= new Hashtable();

		//**********************************************************
		//* Method
		//**********************************************************
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public FileListView()
		{
			// Must run first so that the handlers and VirtualMode are in place before the image
			// lists are assigned.
			InitializeComponent();

			this.SetStyle( ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true );
			this.SetStyle( ControlStyles.ResizeRedraw, true );
	
			//---- ImageListの初期化
			LargeImageList	= new ImageList();
			// The large-image size is not set here; Initialize sets it for each thumbnail view
			// type.
			LargeImageList.ColorDepth = ColorDepth.Depth32Bit;

			SmallImageList	= new ImageList();
			SmallImageList.ColorDepth = ColorDepth.Depth32Bit;
			SmallImageList.ImageSize = new Size( 16, 16 );
		}

		/// <summary>
		/// ListView管理クラスを設定
		/// </summary>
		/// <param name="ctrl"></param>
		public void SetListViewCtrl( FileListViewManager ctrl )
		{
			// Must be called before any row is requested or a column is clicked, because those
			// handlers use listViewMgr without a null check.
			listViewMgr = ctrl;
		}

		/// <summary>
		/// リストビュー表示タイプ
		/// </summary>
		public virtual eFileListViewType ViewType
		{
			// Read on every access, so a settings change takes effect on the next Initialize or
			// CreateHeader. SubFileListView overrides this.
			get{ return MainForm.UserSetting.MainListViewType; }
		}

		// サムネイルモードかどうか
		public bool IsThumbnail
		{
			get{
				// Only the three large-icon sizes count as thumbnail mode.
				switch( ViewType ){
				case eFileListViewType.eExtraLarge:
				case eFileListViewType.eLarge:
				case eFileListViewType.eMedium:
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// AttributeのSelectedIndexChangedを利用するかどうか
		/// </summary>
		public bool EnableSelectItemSync
		{
			// Write-only; the selection handlers read the field directly.
			set{ enableSelectItemSync = value; }
		}

		/// <summary>
		/// 初期化
		/// </summary>
		public void Initialize()
		{
			// The virtual size is zeroed before the items are cleared so the control requests no
			// rows while it is empty.
			VirtualListSize = 0;
			Items.Clear();
			timeTable.Clear();
			// Only thumbnail modes resize LargeImageList. The spacing message gets the image size
			// plus 30 in each dimension, packed by MakeDWord; for eLarge that is 158 by 158.
			// Reading Handle here forces the control's window to be created.
			switch( ViewType ){
			case eFileListViewType.eExtraLarge:
				LargeImageList.ImageSize = new Size( 256, 256 );
				WindowsAPI.SendMessage( this.Handle, 0x1035, (IntPtr)0, (IntPtr)Utility.MakeDWord((ushort)(LargeImageList.ImageSize.Width + 30), (ushort)(LargeImageList.ImageSize.Height + 30)) );
				break;
			case eFileListViewType.eLarge:
				LargeImageList.ImageSize = new Size( 128, 128 );
				WindowsAPI.SendMessage( this.Handle, 0x1035, (IntPtr)0, (IntPtr)Utility.MakeDWord((ushort)(LargeImageList.ImageSize.Width + 30), (ushort)(LargeImageList.ImageSize.Height + 30)) );
				break;
			case eFileListViewType.eMedium:
				LargeImageList.ImageSize = new Size( 64, 64 );
				WindowsAPI.SendMessage( this.Handle, 0x1035, (IntPtr)0, (IntPtr)Utility.MakeDWord((ushort)(LargeImageList.ImageSize.Width + 30), (ushort)(LargeImageList.ImageSize.Height + 30)) );
				break;
			default: break;
			}
		}

		// 指定キーのデータと違う時間かを調査
		public bool IsDiffTime( string imagekey, string lastwritetime )
		{
			// A key that was never stored returns null, which differs from any non-null time, so
			// an unseen key reports true.
			return (string)timeTable[imagekey] != lastwritetime;
		}

		/// <summary>
		/// 小さいアイコン画像に使用するキーを取得する
		/// </summary>
		/// <param name="filepath"></param>
		/// <param name="checkoutflg"></param>
		/// <param name="readonlyflg"></param>
		/// <returns></returns>
		public string GetSmallImageKey( string filepath, bool checkoutflg, bool readonlyflg )
		{
			// 拡張子がない時は、*にする
			string	keystring = Utility.GetExtension( filepath ).ToLower();
			// Files without an extension share the "*" key.
			if( string.IsNullOrEmpty(keystring) ){
				keystring = "*";
			}

			// Checkout takes precedence over read-only, so a file flagged both gets the
			// "_checkout" suffix.
			if( checkoutflg ){		return keystring + "_checkout";	}
			else if( readonlyflg ){	return keystring + "_readonly";	}
			return keystring;
		}

		/// <summary>
		/// 小さいアイコン画像に使用するキーをファイル情報から取得する
		/// </summary>
		/// <param name="fileicon"></param>
		/// <param name="checkoutflg"></param>
		/// <param name="readonlyflg"></param>
		/// <returns></returns>
		public string GetSmallImageKey( FileImage fileicon, bool checkoutflg, bool readonlyflg )
		{
			// A null FileImage gives an empty key instead of throwing.
			if( fileicon == null ){ return ""; }
			return GetSmallImageKey( fileicon.Path, checkoutflg, readonlyflg );
		}

		/// <summary>
		/// ListViewで使用するアイコン画像に使用するキーを取得する
		/// </summary>
		/// <param name="filepath"></param>
		/// <param name="checkoutflg"></param>
		/// <param name="readonlyflg"></param>
		/// <returns></returns>
		public string GetImageKey( string filepath, bool checkoutflg, bool readonlyflg )
		{
			// In thumbnail modes each file gets its own image keyed by its lower-cased path. The
			// other modes share one icon per extension and state.
			if( IsThumbnail ){ return filepath.ToLower(); }
			return GetSmallImageKey( filepath, checkoutflg, readonlyflg );
		}

		/// <summary>
		/// ListViewで使用するアイコン画像に使用するキーを取得する
		/// </summary>
		/// <param name="fileicon"></param>
		/// <param name="checkoutflg"></param>
		/// <param name="readonlyflg"></param>
		/// <returns></returns>
		public string GetImageKey( FileImage fileicon, bool checkoutflg, bool readonlyflg )
		{
			if( fileicon == null ){ return ""; }
			return GetImageKey( fileicon.Path, checkoutflg, readonlyflg );
		}

		/// <summary>
		/// 指定キーを使用する画像がSmallImageListに登録されているかを取得
		/// </summary>
		/// <param name="imagekey"></param>
		/// <returns></returns>
		public int ImageIndexOfKey( string imagekey )
		{
			// Any exception, for example from a null key, is reported as -1, the same as not
			// found.
			try{
				lock( SmallImageList ){
					return SmallImageList.Images.IndexOfKey( imagekey.ToLower() );
				}
			}
			catch{
				return -1;
			}
		}

		/// <summary>
		///  指定キーの画像をImageListに設定する
		/// </summary>
		/// <param name="imagekey"></param>
		/// <param name="new_image"></param>
		/// <param name="lastwritetime"></param>
		public void SetImage( string imagekey, Image new_image, string lastwritetime )
		{
			try{
				string	key = imagekey.ToLower();
				if( new_image == null ){ return; }
				// ImageIndexOfKey locks the same object again on the same thread, which Monitor
				// allows. Replacing an existing entry keeps its index stable for items already
				// pointing at it.
				lock( SmallImageList ){
					int	index = ImageIndexOfKey(key);
					if( index < 0 ){ SmallImageList.Images.Add( key, new_image ); }
					else{ SmallImageList.Images[index] = new_image; }
					// The write time is recorded under the lock together with the image, so
					// IsDiffTime matches what is actually cached.
					timeTable[key] = lastwritetime;
				}
			}
			catch( Exception ){}
		}

		/// <summary>
		/// 指定インデックスの背景色と同期（未使用）
		/// </summary>
		/// <param name="index"></param>
		protected void syncBGColor( int index )
		{
			if( listViewMgr == null ){ return; }
		}

		/// <summary>
		/// 選択アイテムと同期
		/// </summary>
		protected virtual void syncSelectItems()
		{
			if( listViewMgr == null ){ return; }
			// BeginInvoke queues the manager's sync on the UI thread and returns at once. This
			// list passes true; SubFileListView passes false.
			this.BeginInvoke( new FileListViewManager.SyncSelectItemsDelegate(listViewMgr.SyncSelectItems), new object[]{true} );
		}

		/// <summary>
		/// スクロール（未使用）
		/// </summary>
		protected virtual void syncVerticalScroll()
		{
			if( listViewMgr == null ){ return; }
		}

		/// <summary>
		/// ヘッダーを作成
		/// </summary>
		public void CreateHeader()
		{
			//---- カラムヘッダー作成
			Columns.Clear();
			List<ColumnInfo>	columninfolist = MainForm.ListViewSetting.CurrentColumnSetInfo.ColumnList;
			// Details view gets one header per configured column whose display name is non-empty.
			// The Tag keeps the internal property name and the width comes from the setting.
			if( ViewType == eFileListViewType.eDetail ){
				foreach( ColumnInfo info in columninfolist ){
					string	str = Utility.GetDisplayPropertyName(info.Name);
					if( !string.IsNullOrEmpty(str) ){
						ColumnHeader	columnheader = new ColumnHeader();
						columnheader.Text	= str;
						columnheader.Tag	= info.Name;
						columnheader.Width	= info.Width;
						Columns.Add( columnheader );
					}
				}
			}
			else{
				// Other views get a single header from the first configured column, blank when
				// there are none. Its width fills the control for List, is 250 for SmallIcon and
				// is left at the default otherwise.
				string	firstname		= "";
				string	firstnametext	= "";
				if( columninfolist.Count > 0 ){
					firstname		= columninfolist[0].Name;
					firstnametext	= Utility.GetDisplayPropertyName( firstname );
				}
				ColumnHeader	columnheader = new ColumnHeader();
				columnheader.Text = firstnametext;
				columnheader.Tag  = firstname;
				if( ViewType == eFileListViewType.eList ){
					columnheader.Width = Width;
				}
				else if( ViewType == eFileListViewType.eSmall ){
					columnheader.Width = 250;
				}
				Columns.Add(columnheader);
			}

			// ListViewの種類を設定
			switch( ViewType ){
			// All three thumbnail sizes use LargeIcon; DrawItem paints that view by hand.
			case eFileListViewType.eExtraLarge:
			case eFileListViewType.eLarge:
			case eFileListViewType.eMedium:	View = View.LargeIcon; break;
			case eFileListViewType.eSmall:	View = View.SmallIcon; break;
			case eFileListViewType.eList:	View = View.List; break;
			case eFileListViewType.eDetail:
			default:						View = View.Details; break;
			}
		}

		//**********************************************************
		//* Event
		//**********************************************************
		private void FileListView_ColumnClick( object sender, ColumnClickEventArgs e )
		{
			Cursor	oldcursor = Utility.SetCursor( Cursors.WaitCursor );

			// The column index is passed as displayed in the header row.
			listViewMgr.Sort( e.Column );

			Utility.SetCursor( oldcursor );
		}

		private void FileListView_ColumnWidthChanged( object sender, ColumnWidthChangedEventArgs e )
		{
			//---- カラム幅を制御クラスに反映
			if( ViewType == eFileListViewType.eDetail ){
				List<ColumnInfo>	columninfolist = MainForm.ListViewSetting.CurrentColumnSetInfo.ColumnList;
				// The width is written back only for an index that exists in the setting, and only
				// when it actually changed.
				if( e.ColumnIndex < columninfolist.Count ){
					if( columninfolist[e.ColumnIndex].Width != Columns[e.ColumnIndex].Width ){
						columninfolist[e.ColumnIndex].Width = Columns[e.ColumnIndex].Width;
					}
				}
			}
		}

		private void FileListView_ColumnReordered( object sender, ColumnReorderedEventArgs e )
		{
			//---- カラムヘッダー表示位置を制御クラスに反映
			if( ViewType == eFileListViewType.eDetail ){
				if( !MainForm.ListViewSetting.CurrentColumnSetInfo.Reordered(e.OldDisplayIndex, e.NewDisplayIndex) ){
					e.Cancel = false;
				}
			}
		}

		protected virtual void FileListView_RetrieveVirtualItem( object sender, RetrieveVirtualItemEventArgs e )
		{
			// true asks the manager for an item of the main list.
			e.Item = listViewMgr.GetListViewItem( e.ItemIndex, true );
		}

		private void FileListView_ItemSelectionChanged( object sender, ListViewItemSelectionChangedEventArgs e )
		{
			// 下部リストの場合は、チェックしない
			if( !(sender is SubFileListView) ){
				MainForm.Instance.Menuenablechange();
				// Exactly one selected row passes its Tag (the file path) on; zero or several
				// selected rows clear the property path.
				MainForm.Instance.SetPropertyFilePath( (SelectedIndices.Count==1) ? Items[SelectedIndices[0]].Tag.ToString() : "" );
			}

			// The sync is skipped while it is disabled through EnableSelectItemSync or while the
			// main form has thumbnails turned off.
			if( !enableSelectItemSync ){ return; }
			if( !MainForm.Instance.IsEnableThumbnail ){ return; }

			// 非同期で実行
			syncSelectItems();
		}

		/// <summary>
		/// In virtual mode, range selections arrive through this event instead of
		/// ItemSelectionChanged, so the same steps are repeated here.
		/// </summary>
		private void FileListView_VirtualItemsSelectionRangeChanged( object sender, ListViewVirtualItemsSelectionRangeChangedEventArgs e )
		{
			// 下部リストの場合は、チェックしない
			if( !(sender is SubFileListView) ){
				MainForm.Instance.Menuenablechange();
				MainForm.Instance.SetPropertyFilePath( (SelectedIndices.Count==1) ? Items[SelectedIndices[0]].Tag.ToString() : "" );
			}

			if( !enableSelectItemSync ){ return; }
			if( !MainForm.Instance.IsEnableThumbnail ){ return; }

			// 非同期で実行
			syncSelectItems();
		}

		private void FileListView_VerticalScroll()
		{
			// Scroll同期
			syncVerticalScroll();
		}

		private void FileListView_ItemMouseHover( object sender, ListViewItemMouseHoverEventArgs e )
		{
			if( e.Item == null ){ return; }
			syncBGColor( e.Item.Index );
		}

		private void FileListView_DrawColumnHeader( object sender, DrawListViewColumnHeaderEventArgs e )
		{
			e.DrawDefault = true;
		}

		private void FileListView_DrawItem(object sender, DrawListViewItemEventArgs e)
		{
			FileListView file_lv = sender as FileListView;
			if (file_lv == null) { return; }

			// Only LargeIcon (thumbnail) view is custom-painted; every other view uses the default
			// drawing.
			if (file_lv.View != View.LargeIcon)
			{
				e.DrawDefault = true;
				return;
			}

			// e.Item が null の場合は描画をスキップ
			if (e.Item == null || e.Item.Tag == null) { return; }

			//*** 以下、サムネイル表示の描画処理 ***

			bool select = (file_lv.SelectedIndices.Contains(e.ItemIndex));

			// アイテムの背景を描画
			e.DrawBackground();

			// サムネイルの描画
			Data data = MainForm.ManageData.GetData(e.Item.Tag.ToString());
			// Both the data record and its thumbnail are looked up by the item's Tag. When either
			// is missing, only the text and selection overlay are drawn.
			FileImage thumbnail = MainForm.ManageData.GetThumbnail(e.Item.Tag.ToString(), file_lv.ViewType);
			if ((data != null) && (thumbnail != null))
			{
				// The thumbnail is locked so its image is not read while another holder of the
				// same lock is changing it; nothing is drawn until IsLoaded is true.
				lock (thumbnail)
				{
					if (thumbnail.IsLoaded)
					{
						Image image = null;
						// Checkout takes precedence over read-only, matching the key order in
						// GetSmallImageKey.
						if (data.IsCheckout)
						{
							image = thumbnail.GetCheckoutImage();
						}
						else if (data.IsReadOnly)
						{
							image = thumbnail.GetReadOnlyImage();
						}
						else
						{
							image = thumbnail.GetImage();
						}

						// アイコンの描画位置を取得
						int x = e.Bounds.Left + (e.Bounds.Width - image.Size.Width) / 2;
						int y = e.Bounds.Top + (e.Bounds.Height - image.Size.Height) / 2;
						e.Graphics.DrawImageUnscaled(image, x, y);
					}
				}
			}

			// The label goes at the bottom, centered, and cut off with an ellipsis.
			e.DrawText(TextFormatFlags.Bottom | TextFormatFlags.EndEllipsis | TextFormatFlags.HorizontalCenter);
			if (select)
			{
				e.DrawFocusRectangle();
				// A highlight at alpha 128 is filled over the whole cell after the image and text,
				// so both show through tinted.
				e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(128, SystemColors.Highlight)), e.Bounds);
			}
		}



		private void FileListView_DrawSubItem( object sender, DrawListViewSubItemEventArgs e )
		{
			e.DrawDefault = true;
		}

		private void FileListView_Enter( object sender, EventArgs e )
		{
			// Skipped when no main form instance exists.
			if( MainForm.Instance == null ){ return; }
			MainForm.Instance.Menuenablechange();
		}

		private void FileListView_Leave( object sender, EventArgs e )
		{
			if( MainForm.Instance == null ){ return; }
			MainForm.Instance.Menuenablechange();
		}

		/// <summary>
		/// 後始末
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			// Frees components before the base ListView disposes.
			if( disposing && (components != null) ){ components.Dispose(); }
			base.Dispose( disposing );
		}

		/// <summary>
		/// 初期化処理
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
//
// FileListView
//
			this.AllowColumnReorder = true;
			this.AutoArrange = false;
			this.OwnerDraw = true;
			this.View = System.Windows.Forms.View.Details;
			this.VirtualMode = true;
			this.ColumnClick			+= new ColumnClickEventHandler( FileListView_ColumnClick );
			this.ColumnReordered		+= new ColumnReorderedEventHandler( FileListView_ColumnReordered );
			this.ColumnWidthChanged		+= new ColumnWidthChangedEventHandler( FileListView_ColumnWidthChanged );
			this.DrawColumnHeader		+= new DrawListViewColumnHeaderEventHandler( FileListView_DrawColumnHeader );
			this.DrawItem				+= new DrawListViewItemEventHandler(FileListView_DrawItem);
			this.DrawSubItem			+= new DrawListViewSubItemEventHandler( FileListView_DrawSubItem );
			this.ItemMouseHover			+= new ListViewItemMouseHoverEventHandler( FileListView_ItemMouseHover );
			this.ItemSelectionChanged	+= new ListViewItemSelectionChangedEventHandler( FileListView_ItemSelectionChanged );
			this.RetrieveVirtualItem	+= new RetrieveVirtualItemEventHandler( FileListView_RetrieveVirtualItem );
			this.VirtualItemsSelectionRangeChanged += new ListViewVirtualItemsSelectionRangeChangedEventHandler( FileListView_VirtualItemsSelectionRangeChanged );
			this.Enter += new EventHandler(FileListView_Enter);
			this.Leave += new EventHandler(FileListView_Leave);

			this.ResumeLayout( false );
		}
	}
}
