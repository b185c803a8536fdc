/*
 * Keeps the list of file paths shown by a main virtual list view and an optional sub list view,
 * both reading rows by index from one shared ArrayList. Load, Clear and Reload replace or refresh
 * that list, sort it with the column and order saved for the selected tree node or the quick
 * search, size both views, then start a background task. That task loads metadata, icons and
 * thumbnails in parallel and requests redraws on the UI thread. Calls that add, remove, rename or
 * reload first cancel any running load through the shared CancellationTokenSource. Rows are built
 * on demand from the managed data, with text colour and icon variant chosen from checkout,
 * read-only and clipboard copy or cut state.
 */
using System;
using System.Threading;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Linq;
using System.Threading.Tasks;
using System.Diagnostics;
using SearchManager.Common;
using SearchManager.Core;
using SearchManager.ManageData;
using SearchManager.Dialog;

namespace SearchManager.Control
{
	public class FileListViewManager
	{

		public enum eSearchMode
		{
			eNone,
			eSearch,
			eFilter,
		}

		#region Member
		
		/// <summary>
		/// Filled by load from the settings for "quicksearch" in search mode, or for the selected
		/// tree node otherwise; while it is null, load returns before sorting or sizing the views.
		/// </summary>
		public ListViewInfo	ListViewInfo;
		
		/// <summary>
		/// Set only by Load; Add refuses to add files unless this is eNone, and load uses eSearch
		/// to pick the quick-search settings.
		/// </summary>
		protected		eSearchMode										searchMode;
		
		protected		FileListView									mainListView;
		protected		SubFileListView									subListView;
		
		/// <summary>
		/// Null when no load is running or the last one was cancelled, because CancelAsync nulls it
		/// after signalling.
		/// </summary>
		protected		CancellationTokenSource							cancelLoad;
		
		protected		string											current					= string.Empty;
		/// <summary>
		/// A row's position here is its item index in both virtual views, so sorting or removing
		/// entries changes what each index shows; Clear and Load swap in a new list, while
		/// background loads work on a copy.
		/// </summary>
		protected		ArrayList										fileList				= ArrayList.Synchronized(new ArrayList());
		/// <summary>
		/// One comparer holds the sort column and order for the load-time sort, the sort after
		/// background loading and column clicks.
		/// </summary>
		protected		FileListViewSort 								lvwColumnSorter			= new FileListViewSort();
		/// <summary>
		/// False while LoadFileData runs; WaitAsync polls it.
		/// </summary>
		protected       bool                                            completeLoad            = true;
		
		/// <summary>
		/// Lower-cased paths from the clipboard FileDrop data, used to choose the copy and cut icon
		/// variants.
		/// </summary>
		protected		HashSet<string>									overlayIconCopys		= new HashSet<string>();
		protected		HashSet<string>									overlayIconCuts			= new HashSet<string>();
		#endregion



		/// <summary>
		/// Without a sub view, subListView stays null and methods that touch it check for null
		/// first.
		/// </summary>
		public FileListViewManager(FileListView main)
		{
			mainListView = main;
			mainListView.SetListViewCtrl(this);
			
			subListView = null;
		}
		
		/// <summary>
		/// Both views are registered with this manager so either can call back into it.
		/// </summary>
		public FileListViewManager(FileListView main, SubFileListView sub)
		{
			mainListView = main;
			mainListView.SetListViewCtrl(this);
			
			subListView = sub;
			subListView.SetListViewCtrl(this);
		}
		
		
		#region function

		public int Count {get{return fileList.Count;}}
		
		public eSearchMode SearchMode{get{return searchMode;}}
		
		public string Current {get{return current;}}
		
		/// <summary>
		/// True when any view that exists is not in thumbnail mode; false when neither view exists.
		/// </summary>
		public bool IsUseIconListView
		{
			get
			{
				if(mainListView != null && !mainListView.IsThumbnail)
				{
					return true;
				}

				if(subListView != null && !subListView.IsThumbnail)
				{
					return true;
				}
				return false;
			}
		}
		
		/// <summary>
		/// True when either existing view is in thumbnail mode.
		/// </summary>
		public bool IsUseThumbListView
		{
			get
			{
				if(IsMainThumbListView)
				{
					return true;
				}
				if(subListView != null && subListView.IsThumbnail)
				{
					return true;
				}
				return false;
			}
		}
		
		public bool IsMainThumbListView
		{
			get
			{
				if(mainListView != null && mainListView.IsThumbnail)
				{
					return true;
				}
				return false;
			}
		}
		
		/// <summary>
		/// An index must be valid in the main view and, when there is one, in the sub view too;
		/// with 10 main items and 8 sub items, index 9 counts as out of index.
		/// </summary>
		public bool IsOutOfIndex(int idx)
		{
			if (idx < 0)
			{
				return true;
			}
			
			if (idx >= mainListView.Items.Count)
			{
				return true;
			}
			
			if (subListView != null && idx >= subListView.Items.Count)
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Only the detail view has a column header; the mouse counts as on it when it is in the
		/// top 23 pixels of the client area.
		/// </summary>
		public bool IsOnMouseColumnHeader(FileListView listView)
		{
			if (listView == null)
			{
				return false;
			}
			
			Point p;
			if (listView.ViewType == eFileListViewType.eDetail)
			{
				p = listView.PointToClient(System.Windows.Forms.Control.MousePosition);
			}
			else
			{
				return false;
			}
			return p.Y <= 23;
		}
		
		/// <summary>
		/// Empties the list but keeps current and searchMode, then rebuilds both views through
		/// load.
		/// </summary>
		public void Clear()
		{
			CancelAsync();
			
			fileList = ArrayList.Synchronized(new ArrayList());
			load();
		}
		
		/// <summary>
		/// Copies files into a fresh list in the given order without removing duplicates; load then
		/// sorts it and starts the background load.
		/// </summary>
		public void Load(string current, List<string> files, eSearchMode mode)
		{
			CancelAsync();
			
			fileList = ArrayList.Synchronized(new ArrayList());
			searchMode = mode;
			this.current = current;
			fileList.AddRange(files);
			load();
		}
		
		/// <summary>
		/// Works only in normal folder mode. A path is accepted when its parent, with the trailing
		/// backslash trimmed, equals the current folder's source or work path ignoring case, its
		/// name is non-empty, no listed file has that name ignoring case, and it is a supported
		/// type. For example, with source path C:\src\, C:\src\a.txt is added unless some listed
		/// file is already named a.txt. New entries go at the end without sorting or a background
		/// load, and the result is true only when the count grew.
		/// </summary>
		public bool Add(List<string> addlist)
		{
			if(searchMode != eSearchMode.eNone)
			{
				return false;
			}
			
			CancelAsync();
			
			Data current_data = MainForm.ManageData.GetDataEx(Current);
			if(current_data == null)
			{
				return false;
			}
			
			string current_src_path = current_data.SrcPath.TrimEnd('\\');
			string current_work_path = current_data.WorkPath.TrimEnd('\\');
			
			int cnt = fileList.Count;
			foreach(string t in addlist)
			{
				string parent = 	Utility.GetParentPath(t).TrimEnd('\\');
				if(string.Compare(parent, current_src_path, true) != 0 && string.Compare(parent, current_work_path, true) != 0)
				{
					continue;
				}
			
				string name = Utility.GetName(t);
				if(string.IsNullOrEmpty(name))
				{
					continue;
				}
				
				bool hit = false;
				// A second copy of a name within addlist is also skipped, because the first copy
				// is already in fileList by then.
				foreach(string m in fileList)
				{
					if(string.Compare(name, Utility.GetName(m), true) == 0)
					{
						hit = true;
						break;
					}
				}
				if(Utility.IsSupported(t) == eExcludeType.eInclude && !hit)
				{
					fileList.Add(t);
				}
			}
			
			if(cnt == fileList.Count)
			{
				return false;
			}
			
			mainListView.VirtualListSize = fileList.Count;
			if (subListView != null)
			{
				subListView.VirtualListSize = fileList.Count;
			}
			return true;
		}
		
		/// <summary>
		/// Scans from the end and removes only the last matching entry, ignoring case. The
		/// selection is cleared because every later index shifts down by one. Both views are
		/// resized even when nothing matched.
		/// </summary>
		public void RemoveItem(string delfilepath)
		{
			CancelAsync();
			
			for(int i = fileList.Count - 1; i >= 0; i--)
			{
				if(string.Compare(delfilepath, fileList[i] as string, true) == 0)
				{
					fileList.RemoveAt(i);
					mainListView.SelectedIndices.Clear();
					break;
				}
			}
			mainListView.VirtualListSize = fileList.Count;
			if (subListView != null)
			{
				subListView.VirtualListSize = fileList.Count;
			}
		}
		
		/// <summary>
		/// Replaces the first matching entry in place, so its position and sort order stay as they
		/// were and only that row is redrawn.
		/// </summary>
		public void Rename(string oldfilepath, string newfilepath)
		{
			CancelAsync();
			
			for(int i = 0; i < fileList.Count; i++)
			{
				if(string.Compare(oldfilepath, fileList[i] as string, true) == 0)
				{
					fileList[i] = newfilepath;
					RedrawItem(i);
					return;
				}
			}
		}
		
		
		
		/// <summary>
		/// With force, each file's stored last write time is cleared before load; the background
		/// load compares it through IsDifference to decide whether to reload metadata.
		/// </summary>
		public void Reload(bool force)
		{
			CancelAsync();
			
			if(force)
			{
				foreach(string fp in fileList)
				{
					Data data = MainForm.ManageData.GetData(fp);
					if(data != null)
					{
						data.ClearLastWriteTime();
					}
				}
			}
			load();
		}
		
		/// <summary>
		/// Unlike load, this keeps the views, sort and headers as they are and forces no file,
		/// passing an empty selection set; only a copy of the list is handed to the task.
		/// </summary>
		public void ReloadAsync()
		{
			CancelAsync();
			
			MainForm.Instance.UpdateFileCountMessage();
			if(fileList.Count == 0)
			{
				return;
			}
			
			ArrayList tmplst = new ArrayList();
			tmplst.AddRange(fileList);
			
			MainForm.Instance.SetLoadProgressBar(0);
			
			this.cancelLoad = new CancellationTokenSource();
			
			Task.Factory.StartNew(() => 
				{
					LoadFileData(tmplst, new HashSet<string>(), cancelLoad);
				}, 
				cancelLoad.Token
			);
		}
		
		/// <summary>
		/// Polls up to 300 times at 100 ms, about 30 seconds, and pumps UI messages so queued
		/// redraws can run. It returns after that time even if the load is still running.
		/// </summary>
		public void WaitAsync()
		{
			for(int i = 0; i < 300 && !completeLoad; i++)
			{
				MainForm.Instance.DoEvents();
				Thread.Sleep(100);
			}
		}
		
		/// <summary>
		/// Only signals. A running Parallel.For stops at the next item's cancellation check, while
		/// items already under way finish.
		/// </summary>
		public void CancelAsync()
		{
			if(cancelLoad == null)
			{
				return;
			}
			cancelLoad.Cancel();
			cancelLoad = null;
		}
		
		/// <summary>
		/// Linear search ignoring case; returns the first match, or -1 when the path is not listed.
		/// </summary>
		public int GetItemIndex(string filepath)
		{ 
			for (int i = 0; i < fileList.Count; i++)
			{
				if (String.Compare(filepath, fileList[i].ToString(), true) == 0)
				{
					return i;
				}
			}
			return -1;
		}
		
		/// <summary>
		/// Adds to the main view's existing selection without clearing it; unknown paths are
		/// skipped, and the result is true when at least one path was found.
		/// </summary>
		public bool Select(string[] files)
		{
			bool ret = false;
			foreach (string fp in files)
			{
				int idx = GetItemIndex(fp);
				if (idx >= 0)
				{
					mainListView.EnsureVisible(idx);
					mainListView.Focus();
					mainListView.SelectedIndices.Add(idx);
					ret = true;
				}
			}
			return ret;
		}
		
		
		public delegate void SyncSelectItemsDelegate(bool src_main);
		
		
		
		
		public void RedrawItem(List<string> file_path)
		{
			foreach(string fp in file_path)
			{
				RedrawItem(fp);
			}
		}
		
		/// <summary>
		/// An unknown path gives -1, which IsOutOfIndex rejects, so nothing is drawn.
		/// </summary>
		public void RedrawItem(string filepath)
		{
			RedrawItem(GetItemIndex(filepath));
		}
		
		protected delegate void RedrawItemDelegate(int index);
		
		/// <summary>
		/// From a worker thread this blocks on Invoke until the UI thread has handled the row. The
		/// sub view is redrawn only when the form reports it visible, and exceptions are only
		/// traced.
		/// </summary>
		public void RedrawItem(int index)
		{
			if (MainForm.Instance.InvokeRequired)
			{
				MainForm.Instance.Invoke(new RedrawItemDelegate(RedrawItem), new object[] { index });
				return;
			}
			try
			{
				if (!IsOutOfIndex(index))
				{
					mainListView.RedrawItems(index, index, true);
					if(MainForm.Instance.IsVisibleSubListView)
					{
						subListView.RedrawItems(index, index, true);
					}
				}
			}
			catch(Exception ex)
			{
				Trace.WriteLine(ex.ToString());
			}
		}
		
		/// <summary>
		/// Queues the redraw with BeginInvoke so a worker thread does not wait for the UI; on the
		/// UI thread it redraws at once.
		/// </summary>
		public void BeginRedrawItem(int index)
		{
			if (MainForm.Instance.InvokeRequired)
			{
				MainForm.Instance.BeginInvoke(new RedrawItemDelegate(RedrawItem), new object[] { index });
				return;
			}
			RedrawItem(index);
		}
		
		protected delegate void RefreshDelegate();
		/// <summary>
		/// Always queued asynchronously when called off the UI thread.
		/// </summary>
		public void Refresh()
		{
			if (MainForm.Instance.InvokeRequired)
			{
				MainForm.Instance.BeginInvoke(new RefreshDelegate(Refresh));
				return;
			}
			mainListView.Refresh();
			if(MainForm.Instance.IsVisibleSubListView)
			{
				subListView.Refresh();
			}
		}
		
		/// <summary>
		/// Order matters: cancel the old load, remember the selected paths before Initialize resets
		/// the views, pick the saved settings, sort, build headers, size both views, scroll to the
		/// top, update the form, and only then start the background load. Errors are traced and
		/// shown in a dialog, and the cursor is restored in every case, including the early return
		/// when no settings exist.
		/// </summary>
		protected void load()
		{
			Cursor tmp = Utility.SetCursor(Cursors.WaitCursor);
			try
			{
				CancelAsync();

				//以前選択していたもの
				HashSet<string> sellst = new HashSet<string>();
				// These lower-cased paths go to LoadFileData, which reloads metadata, icon and
				// thumbnail for them without using the cache.
				foreach(string s in GetSelectedFileList())
				{
					sellst.Add(s.ToLower());
				}
					
				mainListView.Initialize();
				if (subListView != null)
				{
					subListView.Initialize();
				}
				
				MainForm.Instance.InitPanel();
				
				CancelAsync();

				if (this.searchMode == eSearchMode.eSearch)
				{
					MainForm.ListViewSetting.Get("quicksearch", out this.ListViewInfo);
				}
				else
				{
					TreeNode selected = MainForm.Instance.SMTreeView.SelectedNode;
					if (selected != null)
					{
						MainForm.ListViewSetting.Get(selected, out this.ListViewInfo);
					}
				}
				if (this.ListViewInfo == null)
				{
					return;
				}

				this.lvwColumnSorter.SortColumn		= this.ListViewInfo.SortFileColumn;
				this.lvwColumnSorter.Order			= this.ListViewInfo.SortFileOrder;
				// The list is shown in the order kept for this node.
				this.fileList.Sort(this.lvwColumnSorter);

				mainListView.CreateHeader();
				if (subListView != null)
				{
					subListView.CreateHeader();
				}
				
				mainListView.VirtualListSize = fileList.Count;
				if (subListView != null)
				{
					subListView.VirtualListSize = fileList.Count;
				}
				
				// Guarded because index 0 exists only when the list has items.
				if (mainListView.VirtualListSize > 0)
				{
					mainListView.EnsureVisible(0);
				}
				if (subListView != null && subListView.VirtualListSize > 0)
				{
					subListView.EnsureVisible(0);
				}
				
				MainForm.Instance.ChangeEnableMenuControl();
				
				MainForm.Instance.SetPanelPath("");
				MainForm.Instance.UpdateFileCountMessage();
				

				// The task gets its own copy of the list, so later changes to fileList do not
				// alter the iteration.
				if(fileList.Count > 0)
				{
					ArrayList tmplst = new ArrayList();
					tmplst.AddRange(fileList);
					
					MainForm.Instance.SetLoadProgressBar(0);
					
					this.cancelLoad = new CancellationTokenSource();
					
					Task.Factory.StartNew(() => 
						{
							LoadFileData(tmplst, sellst, cancelLoad);
						}, 
						cancelLoad.Token
					);
				}
			}
			catch(Exception ex)
			{
				Trace.WriteLine(ex.ToString());
				MessageTaskDialog.ShowErrorMessage(MainForm.Instance, ex.Message);
			}
			finally{
				Utility.SetCursor(tmp);
			}
		}
		
		
		#region 表示しているListViewで、フォーカスを持っているものを返す
		/// <summary>
		/// Returns the main view unless a sub view exists and has focus.
		/// </summary>
		public ListView GetActiveListView()
		{
			if(this.subListView == null)
			{
				return this.mainListView;
			}
			if(this.subListView.Focused == false)
			{
				return this.mainListView;
			}
			return this.subListView;
		}
		#endregion
		
		#region 選択しているファイルのリストを返す
		/// <summary>
		/// Maps the main view's selected indices to paths, skipping indices outside the list and
		/// empty entries; on an exception the paths gathered so far are returned.
		/// </summary>
		public List<string> GetSelectedFileList()
		{
			List<string> pathList = new List<string>();
			try
			{
				foreach (int idx in this.mainListView.SelectedIndices)
				{
					if (0 <= idx && idx < this.fileList.Count)
					{
						string path = this.fileList[idx] as string;
						if (!string.IsNullOrEmpty(path))
						{
							pathList.Add(path);
						}
					}
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
			}
			return pathList;
		}
		#endregion

		#region フォーカスされているファイルを取得する
		/// <summary>
		/// Prefers the main view's focused item and falls back to the sub view's. The Tag holds the
		/// path set by GetListViewItem; the result is an empty string when no item or path is
		/// found.
		/// </summary>
		public string GetFocusedFile()
		{
			ListViewItem select = this.mainListView.FocusedItem;
			if(select == null && this.subListView != null)
			{
				select = this.subListView.FocusedItem;
			}
			
			if(select == null || select.Tag == null)
			{
				return string.Empty;
			}
			
			string file = select.Tag.ToString();
			if (string.IsNullOrEmpty(file))
			{
				return string.Empty;
			}
			return file;
		}
		
		#endregion
		
		#region サムネイルサイズを取得する
		/// <summary>
		/// Returns the main view's size when it shows extra large, large or medium thumbnails,
		/// otherwise the sub view's size when that does. eMedium is returned when a sub view exists
		/// but neither shows thumbnails, or when there is no main view. With no sub view, the main
		/// view's own type is returned, for example eDetail.
		/// </summary>
		public eFileListViewType GetThumbnailType()
		{
			if (this.mainListView != null)
			{
				eFileListViewType mainType = this.mainListView.ViewType;
				switch (mainType)
				{
				case eFileListViewType.eExtraLarge:
				case eFileListViewType.eLarge:
				case eFileListViewType.eMedium:
					return this.mainListView.ViewType;
				default:
					if (this.subListView != null)
					{
						switch (this.subListView.ViewType)
						{
						case eFileListViewType.eExtraLarge:
						case eFileListViewType.eLarge:
						case eFileListViewType.eMedium:
							return this.subListView.ViewType;
						default:
							return eFileListViewType.eMedium;
						}
					}
					return this.mainListView.ViewType;
				}
			}
			return eFileListViewType.eMedium;
		}
		#endregion



		/// <summary>
		/// Builds a row for the virtual views on demand. For mainlist false it uses the sub view,
		/// or the main view when there is none. A blank row with image 0 comes back for an invalid
		/// index, missing data or a folder, and also on any exception.
		/// </summary>
		public ListViewItem GetListViewItem(int item_index, bool mainlist)
		{
			FileListView listview = mainlist ? mainListView : (subListView != null ? subListView : mainListView);
			
			string[] items = new string[listview.Columns.Count];
			ListViewItem lvi = new ListViewItem(items, 0);

			try
			{
				if (0 > item_index || item_index >= fileList.Count)
				{
					return lvi;
				}
				
				string filepath = fileList[item_index] as string;
				if(string.IsNullOrEmpty(filepath))
				{
					return lvi;
				}
				
				Data filedata = MainForm.ManageData.GetData(filepath);
				if(filedata == null)
				{
					return lvi;
				}
				
				if(filedata.DataType == eDataType.eFolder)
				{
					return lvi;
				}

				// Thumbnail views get empty texts; otherwise each column's Tag names the property
				// shown in it.
				if(!listview.IsThumbnail)
				{
					for (int j = 0; j < listview.Columns.Count; j++)
					{
						ColumnHeader ch = listview.Columns[j];
						if(ch != null)
						{
							string text = filedata.GetProperty(ch.Tag.ToString());
							items[j] = text;
						}
					}
				}
				lvi = new ListViewItem(items);
				lvi.Tag = filepath;
				
				#region 文字色の着色とSSのアイコン指定
				bool checkout	= filedata.IsCheckout;
				bool readonly_ 	= filedata.IsReadOnly;
				eIconType ico	= eIconType.eDefault;
				// Checkout wins over read-only for both colour and icon; a read-only file gets
				// blue text and the read-only icon.
				if(checkout)
				{
					lvi.ForeColor = Color.FromArgb(180,0,0);
					ico = eIconType.eCheckout;
				}
				else if(readonly_)
				{
					lvi.ForeColor = Color.FromArgb(0,0,200);
					ico = eIconType.eReadonly;
				}
				
				// For files not checked out, the copy icon, or else the cut icon, replaces the
				// default or read-only icon; the text colour stays. A read-only file on the copy
				// clipboard is blue with the copy icon.
				if(!checkout)
				{
					if(HasOverlayIconCopy(filedata.SrcPath))
					{
						ico = eIconType.eCopy;
					}
					else if(HasOverlayIconCut(filedata.SrcPath))
					{
						ico = eIconType.eCut;
					}
				}
				
				lvi.ImageIndex = listview.ImageIndexOfKey(listview.GetImageKey(filedata.SrcPath, ico));
				#endregion

			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
			}
			return lvi;
		}
		
		
		
		
		/// <summary>
		/// Adds nothing until the icon has finished loading. Only the default key is checked, so
		/// all five variants are added together the first time. The key from the main view is used
		/// for both views.
		/// </summary>
		public void AddIconImage(string filepath)
		{
			FileImage imgExe = MainForm.ManageData.GetIcon(filepath);
			if(imgExe == null)
			{
				return;
			}

			if(!imgExe.IsLoaded)
			{
				return;
			}
			
			// Taking the icon's lock here waits for any loader still holding it in LoadFileData
			// before its images are read.
			if(this.mainListView.ImageIndexOfKey(this.mainListView.GetImageKey(imgExe, eIconType.eDefault)) < 0)
			{
				//イメージマネージャから指定アイコンのロックを取得する
				lock(imgExe)
				{
					{
						//アイコンイメージを追加する
						string key = this.mainListView.GetSmallImageKey(imgExe, eIconType.eDefault);
						this.mainListView.SetImage(key, imgExe.GetImage(), "");
						this.subListView.SetImage(key, imgExe.GetImage(), "");
					}
					{
						//チェックアウトアイコンイメージを追加する
						string key = this.mainListView.GetSmallImageKey(imgExe, eIconType.eCheckout);
						this.mainListView.SetImage(key, imgExe.GetCheckoutImage(), "");
						this.subListView.SetImage(key, imgExe.GetCheckoutImage(), "");
					}
					{
						//読み取り専用アイコンイメージを追加する
						string key = this.mainListView.GetSmallImageKey(imgExe, eIconType.eReadonly);
						this.mainListView.SetImage(key, imgExe.GetReadOnlyImage(), "");
						this.subListView.SetImage(key, imgExe.GetReadOnlyImage(), "");
					}
					{
						//コピー半透明アイコンイメージを追加する
						string key = this.mainListView.GetSmallImageKey(imgExe, eIconType.eCopy);
						this.mainListView.SetImage(key, imgExe.GetCopyImage(), "");
						this.subListView.SetImage(key, imgExe.GetCopyImage(), "");
					}
					{
						//カット半透明アイコンイメージを追加する
						string key = this.mainListView.GetSmallImageKey(imgExe, eIconType.eCut);
						this.mainListView.SetImage(key, imgExe.GetCutImage(), "");
						this.subListView.SetImage(key, imgExe.GetCutImage(), "");
					}
				}
			}
		}
		
		
		
		#region clickした列によって、ソートを行なう
		/// <summary>
		/// Clicking the sorted column reverses the order; clicking another column sorts it
		/// ascending. For example, with column 2 ascending, clicking 2 gives descending and
		/// clicking 3 gives column 3 ascending. The choice is also written to the current saved
		/// settings. A refresh is enough, because virtual rows read the list by index.
		/// </summary>
		public void Sort(int column_index)
		{
			//押した列がソート対象の列と同じ場合は、ソート順を反転させる。
			if(column_index == this.lvwColumnSorter.SortColumn)
			{
				//現在のソート順で判定
				if(this.lvwColumnSorter.Order == SortOrder.Ascending)
				{
					//昇順の場合は、降順にする
					MainForm.ListViewSetting.CurrentListViewInfo.SortFileOrder = this.lvwColumnSorter.Order = SortOrder.Descending;
				}
				else
				{
					//降順の場合は、昇順にする
					MainForm.ListViewSetting.CurrentListViewInfo.SortFileOrder = this.lvwColumnSorter.Order = SortOrder.Ascending;
				}
			}
			else
			{
				//違うColumn押された場合は昇順ソート.
				MainForm.ListViewSetting.CurrentListViewInfo.SortFileColumn = this.lvwColumnSorter.SortColumn = column_index;
				MainForm.ListViewSetting.CurrentListViewInfo.SortFileOrder  = this.lvwColumnSorter.Order = SortOrder.Ascending;
			}
			this.fileList.Sort(this.lvwColumnSorter);
			Refresh();
		}
		#endregion
		
		#region BeginUpdate
		/// <summary>
		/// Must be paired with EndUpdate; the sub view is handled only when it exists.
		/// </summary>
		public void BeginUpdate()
		{
			this.mainListView.BeginUpdate();
			if (this.subListView != null)
			{
				this.subListView.BeginUpdate();
			}
		}
		#endregion
		
		#region EndUpdate
		public void EndUpdate()
		{
			this.mainListView.EndUpdate();
			if (this.subListView != null)
			{
				this.subListView.EndUpdate();
			}
		}
		#endregion

		
		public void SyncBGColor(int index)
		{
		}
		
		
		#region src_main = trueのとき、src= main, dis= sub
		/// <summary>
		/// Copies the focused view's selection to the other view. It does nothing without a sub
		/// view or when the source lacks focus. Sync is switched off on both views while indices
		/// change so the changes do not trigger another sync, and switched back on in every case;
		/// exceptions are ignored.
		/// </summary>
		public void SyncSelectItems(bool src_main)
		{
			if(this.subListView == null)
			{
				return;
			}
			
			FileListView src = src_main ? this.mainListView : this.subListView;
			FileListView dst = src_main ? this.subListView : this.mainListView;
			
			if(!src.Focused)
			{
				return;
			}

			try
			{
				src.EnableSelectItemSync	= false;
				dst.EnableSelectItemSync	= false;
				
				// First drops target indices not selected in the source, then adds missing ones,
				// so the target ends up matching the source.
				foreach(int idx in dst.SelectedIndices)
				{
					if(!src.SelectedIndices.Contains(idx))
					{
						dst.SelectedIndices.Remove(idx);
					}
				}
				
				foreach(int idx in src.SelectedIndices)
				{
					if(!dst.SelectedIndices.Contains(idx))
					{
						dst.SelectedIndices.Add(idx);
					}
				}
				
				if(dst.SelectedIndices.Count > 0)
				{
					dst.EnsureVisible(dst.SelectedIndices[0]);
				}
			}
			catch
			{
				//何もしない。
			}
			finally
			{
				src.EnableSelectItemSync	= true;
				dst.EnableSelectItemSync	= true;
			}
		}
		#endregion
		
		#region 一つのフォルダに、複数のファイルがうまれているファイルや、フォルダの変換(与えられているファイルパスの親フォルダをキー、ファイルパスのリストで返す)
		/// <summary>
		/// Groups paths by lower-cased parent folder; C:\A\x.txt and c:\a\y.txt share the key c:\a.
		/// Paths with no parent are skipped, and null input returns null.
		/// </summary>
		private Hashtable ConvertForEachFolders(ArrayList filepaths)
		{
			if(filepaths == null)
			{
				return null;
			}
			Hashtable dic = Hashtable.Synchronized(new Hashtable());
			foreach(string fp in filepaths)
			{
				string dt = Utility.GetParentPath(fp);

				if(!string.IsNullOrEmpty(dt))
				{
					dt = dt.ToLower();
					if(!dic.Contains(dt))
					{
						dic[dt] = new ArrayList();
					}
					
					ArrayList al = dic[dt] as ArrayList;
					al.Add(fp);
				}
			}
			return dic;
		}
		#endregion


		#region サムネイルの書き換えを同期する
		/// <summary>
		/// Records each finished step (1, 2 or 3) under the lower-cased path plus the step number,
		/// such as "c:\a.txt1". It redraws once steps 1 and 2 are recorded, and also needs step 3
		/// when thumbnails are enabled. The row index comes from an exact-case IndexOf, and -1
		/// draws nothing.
		/// </summary>
		private void RedrawItemSync(Hashtable db, ArrayList files, string filepath, int type)
		{
			string key = filepath.ToLower();
			if(string.IsNullOrEmpty(key))
			{
				return;
			}
			db[key + type.ToString()] = type;
			if( db.Contains(key + "1") && db.Contains(key + "2") )
			{
				if(!MainForm.Instance.IsEnableThumbnail || db.Contains(key + "3"))
				{
					BeginRedrawItem(files.IndexOf(filepath));
				}
			}
		}
		#endregion




		#region ファイルのデータを取得する
		/// <summary>
		/// Runs on a pool thread. Each file is handled in parallel: cancellation check, count, skip
		/// paths without an extension or without file data, read the last write time, then run
		/// metadata, icon and thumbnail loading side by side. Cancellation and other exceptions are
		/// traced. The finally block always finishes the progress display and resets completeLoad.
		/// </summary>
		private void LoadFileData(ArrayList allFilePaths, HashSet<string> selLowFilePaths, CancellationTokenSource cts)
		{
			bool showProgressBar = false;
			try
			{
				completeLoad = false;
				
				if(allFilePaths == null || cts == null)
				{
					return;
				}
				
				int fileCount = allFilePaths.Count;
				if(fileCount == 0)
				{
					return;
				}
				
				DateTime startTime = DateTime.Now;
				
				Hashtable db = Hashtable.Synchronized(new Hashtable());
				int filecnt_loaded = 0;
				int progress_value = 0;
				
				// When any custom property column is shown, metadata is reloaded for every file
				// regardless of its write time.
				bool loadPropForce = MainForm.ListViewSetting.CurrentColumnSetInfo.HasCustomPropertyColumn;
				
				
				MainForm.ManageData.ClearAllThumnail();
				using (ImageCache ImageCache = new ImageCache())
				{
					ImageCache.Open();
					
					System.Action<int> act = null;
					ParallelOptions po = Utility.ParallelOption;

					if (act == null)
					{
						act = (int i) =>
						{
							#region MyRegion
							cts.Token.ThrowIfCancellationRequested();
							// Counted before the skip checks, so skipped files still advance the
							// progress.
							Interlocked.Increment(ref filecnt_loaded);
							
							string filepath = allFilePaths[i] as string;
							if(string.IsNullOrEmpty(filepath))
							{
								return;
							}
							
							string ext = Utility.GetExtension(filepath).ToLower();
							if(string.IsNullOrEmpty(ext))
							{
								return;
							}
							
							SearchManager.ManageData.File filedata = MainForm.ManageData.GetDataEx(filepath) as SearchManager.ManageData.File;
							if(filedata == null)
							{
								return;
							}

							string lastwritetime;
							SearchManager.Common.FileIO.GetLastWriteTime(filepath, out lastwritetime);
							
							bool loadForce = selLowFilePaths.Contains(filepath.ToLower());
							
							Parallel.Invoke(
								//メタデータ取得
								() =>
								{
									// Metadata is reloaded for selected files, when custom
									// property columns exist, or when IsDifference reports a
									// change in the write time.
									if(loadForce || loadPropForce || filedata.IsDifference(lastwritetime))
									{
										filedata.Load();
										BeginRedrawItem(i);
									}
								},
								
								//icon
								() =>
								{
									FileImage imgExe = MainForm.ManageData.GetIcon(filepath);
									if(imgExe != null)
									{
										// Files of one type share this icon. One loads it while the others wait, so a second
										// load does not dispose the images that the first has already given to the list.
										lock(imgExe)
										{
											// A selected file reads its icon from the file and
											// writes it to the cache. Otherwise an unloaded icon
											// is tried from the cache first, and read from the
											// file and saved only if the cache did not provide it.
											if(loadForce)
											{
												if(imgExe.Load())
												{
													//dbにキャッシュ書き込み
													imgExe.Save();
												}
											}
											else if(!imgExe.IsLoaded)
											{
												//Iconのキャッシュロード
												imgExe.LastWriteTime = lastwritetime;
												imgExe.Load(ImageCache);
											
												if(!imgExe.IsLoaded && imgExe.Load())
												{
													//dbにキャッシュ書き込み
													imgExe.Save();
												}
											}
										}
										AddIconImage(filepath);
										RedrawItem(i);
									}
								},
								
								//thumbnai
								() =>
								{
									// Skipped when thumbnails are off. Unlike icons, a loaded
									// thumbnail is also reloaded when IsDifference reports a
									// change in the write time.
									if(MainForm.Instance.IsEnableThumbnail)
									{
										FileImage imgThum = MainForm.ManageData.GetThumbnail(filepath, MainForm.Instance.GetThumbnailType());
										if(imgThum != null)
										{
											if(loadForce)
											{
												if(imgThum.Load())
												{
													//dbにキャッシュ書き込み
													imgThum.Save();
												}
											}
											else if(!imgThum.IsLoaded || imgThum.IsDifference(lastwritetime))
											{
												//Thumbnailのキャッシュロード
												imgThum.LastWriteTime = lastwritetime;
												imgThum.Load(ImageCache);
												
												if(!imgThum.IsLoaded && imgThum.Load())
												{
													//dbにキャッシュ書き込み
													imgThum.Save();
												}
											}
											BeginRedrawItem(i);
										}
									}
								}
							);
							
							// Rounded percent of started files; 3 of 8 gives 37.5 + 0.5, which is
							// 38.
							int progressvalue = (int)((((double)filecnt_loaded) / allFilePaths.Count * 100) + 0.5);
							if(progressvalue > progress_value)
							{
								progress_value = progressvalue;
								
								if(!showProgressBar)
								{
									// The bar appears only after the load has taken more than two
									// seconds, so short loads never show it.
									showProgressBar = (DateTime.Now - startTime).Seconds > 2;
								}
								
								if(showProgressBar)
								{
									MainForm.Instance.SetLoadProgressBar(progress_value);
								}
							}
							#endregion
						};
					}
					
					Parallel.For(0, fileCount, po, act);
				}
			}
			catch(AggregateException ex)
			{
				Trace.WriteLine(ex.ToString());
			}
			catch(OperationCanceledException ex)
			{
				Trace.WriteLine(ex.ToString());
			}
			catch(Exception ex)
			{
				Trace.WriteLine(ex.ToString());
			}
			finally
			{
				// The saved sort compares the properties read here, so the list is sorted again once they are.
				MainForm.Instance.BeginInvoke((Action)(() => { if (cts != null && !cts.IsCancellationRequested) this.fileList.Sort(this.lvwColumnSorter); }));
				// Runs even after cancellation so rows already loaded are repainted.
				Refresh();
				if(showProgressBar)
				{
					MainForm.Instance.SetLoadProgressBar(100);
					
					// Keeps the full bar visible briefly before it is reset.
					Thread.Sleep(500);
				}
				MainForm.Instance.SetLoadProgressBar(0);
				completeLoad = true;

				SearchManager.Core.SQLite.UpdateNow();
			}
		}
		#endregion



		#region overlay icon

		/// <summary>
		/// Matches ignoring case because the set holds lower-cased paths; a null path is traced and
		/// gives false.
		/// </summary>
		public bool HasOverlayIconCopy(string path)
		{
			try
			{
				return overlayIconCopys.Contains(path.ToLower());
			}
			catch(Exception ex)
			{
				Trace.WriteLine(ex.ToString());
			}
			return false;
		}
		
		public bool HasOverlayIconCut(string path)
		{
			try
			{
				return overlayIconCuts.Contains(path.ToLower());
			}
			catch(Exception ex)
			{
				Trace.WriteLine(ex.ToString());
			}
			return false;
		}
		
		/// <summary>
		/// Redraws rows named in either overlay set. The paths are lower-case, but GetItemIndex
		/// ignores case, so they still find their rows.
		/// </summary>
		public void UpdateViewOverlayIcon()
		{
			try
			{
				MainForm.Instance.SMTreeView.InitializeIcon();
				
				List<string> files = new List<string>();
				foreach(string p in overlayIconCopys)
				{
					files.Add(p);
				}

				foreach(string p in overlayIconCuts)
				{
					files.Add(p);
				}
				
				MainForm.Instance.FileListViewManager.RedrawItem(files);
			}
			catch(Exception ex)
			{
				Trace.WriteLine(ex.ToString());
			}
		}
		
		/// <summary>
		/// Redraw requests go out while the sets still name the affected rows. RedrawItems is
		/// called with invalidateOnly true, so those rows repaint after the sets are emptied and
		/// lose their overlay.
		/// </summary>
		public void ClearOverlayIcon()
		{
			UpdateViewOverlayIcon();
			
			overlayIconCopys.Clear();
			overlayIconCuts.Clear();
		}
		
		/// <summary>
		/// Replaces the overlay sets from the clipboard: copy or link effects fill the copy set,
		/// move fills the cut set, and any other status leaves both empty. A path is mapped through
		/// GetFolderPath when that succeeds. The finally block redraws the new overlay rows even
		/// after an error.
		/// </summary>
		public void LoadOverlayIconData()
		{
			try
			{
				ClearOverlayIcon();
				
				DragDropEffects clipstatus;
				clipstatus = Utility.GetClipboardStatus();
				switch (clipstatus)
				{
				case DragDropEffects.Copy:
				case DragDropEffects.Link:
				case DragDropEffects.Copy | DragDropEffects.Link:
					string[] copy = Clipboard.GetDataObject().GetData(DataFormats.FileDrop) as string[];
					if (copy != null && copy.Length != 0)
					{
						foreach(string f in copy)
						{
							string path1;
							string path2;
							if(!MainForm.SystemSetting.GetFolderPath(f, out path1, out path2))
							{
								path1 = f;
							}
							overlayIconCopys.Add(path1.ToLower());
						}
					}
					break;

				case DragDropEffects.Move:
					string[] cut = Clipboard.GetDataObject().GetData(DataFormats.FileDrop) as string[];
					if (cut != null && cut.Length != 0)
					{
						foreach(string f in cut)
						{
							string path1;
							string path2;
							if(!MainForm.SystemSetting.GetFolderPath(f, out path1, out path2))
							{
								path1 = f;
							}
							overlayIconCuts.Add(path1.ToLower());
						}
					}
					break;
				}
			}
			catch(Exception ex)
			{
				Trace.WriteLine(ex.ToString());
			}
			finally{
				UpdateViewOverlayIcon();
			}
		}
		#endregion
		#endregion
	}
}
