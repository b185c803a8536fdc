/*
 * Represents one managed folder: it lists the folder's supported files and subfolders, checks
 * whether the folder or its management data exists, and scans for a checked-out management file
 * beneath it. It also opens, adds to, renames, deletes and shows properties for the folder, and
 * each operation writes its outcome into the inherited result object for the caller to read. Most
 * work goes through FolderIO on SrcPath. Open can target the working path instead, and Rename
 * re-reads SrcPath and WorkPath from the system setting after the move.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Diagnostics;
using System.Threading.Tasks;
using System.IO.Pipes;
using System.Xml.Serialization;
using System.Xml.XPath;
using CsSearchManager.Common;
using CsSearchManager.Control;
using CsSearchManager.Data;
using CsSearchManager.Setting;
using CsSearchManager.Properties;
using CsSearchEx;
using Microsoft.VisualBasic.FileIO;
namespace CsSearchManager.ManageData
{
	public class Folder : Data
	{
		#region コンストラクタ
		public Folder()
		{
		}
		public Folder(string path) : base(path)
		{
		}
		#endregion
		#region プロパティ
		public override eDataType DataType
		{
			get{return eDataType.eFolder;}
		}
		public List<string> SubFiles
		{
			get
			{
				Task.Factory.StartNew(() =>
				{
					string results;
					List<string> paths;
					SearchCondition[] conditions={
						new SearchDirectory(true, SrcPath, false)
					};
					WindowsSearch search=new WindowsSearch{WhereList={conditions[0]}};
					search.Execute(out paths, false, out results);
				});
				var result=FolderIO.GetFiles(SrcPath, false);
				// Keeps only paths the system setting classifies as eInclude; every other
				// exclusion type drops the file.
				result.RemoveAll((path)=>
				{
					return MainForm.SystemSetting.IsSupported(path)!=eExcludeType.eInclude;
				});
				return result;
			}
		}
		public List<string> SubFolders
		{
			get{return FolderIO.GetFolders(SrcPath, false);}
		}
		public override bool Exists
		{
			get{return FolderIO.IsExists(SrcPath);}
		}
		public override bool IsExistsMgr
		{
			get
			{
				// True when management data is found under either the source path or the working
				// path.
				return FolderIO.IsManagementExists(SrcPath)
					|| FolderIO.IsManagementExists(WorkPath);
			}
		}
		public override bool IsCheckout
		{
			get
			{
				var managementfiles=FolderIO.FindFiles(SrcPath, string.Format("*{0}", Properties.Resources.SEARCHMGR_EXTNAME), true);
				foreach(string managementfile in managementfiles)
				{
					// Strips the management extension to get the managed file's path, so a hit
					// named "a.txt" plus the extension yields "a.txt".
					var path=managementfile.Substring(0, managementfile.Length-Properties.Resources.SEARCHMGR_EXTNAME.Length);
					// Only a managed file that still exists is loaded, and the first loaded one
					// reporting a checkout ends the scan with true.
					if(FileIO.IsExists(path))
					{
						CsSearchManagerPropertyMgr scissors=new CsSearchManagerPropertyMgr();
						if(scissors.Load(path, true) && scissors.IsCheckout) return true;
					}
				}
				return false;
			}
		}
		// キャッシュを整理
		public override bool Updated
		{
			set
			{
				// Marking the folder as updated clears cache_saved, and marking it not updated
				// sets it.
				cache_saved=!value;
			}
		}
		#endregion
		#region キャッシュを整理
		protected volatile bool cache_loaded;
		protected volatile bool cache_saved;
		public override void ClearData()
		{
			// Only cache_loaded is changed here; cache_saved keeps its value.
			cache_loaded=true;
		}
		#endregion
		#region データ
		public override List<string> GetRelationalFileList(BackgroundWorkerForward worker, bool srcfolder)
		{
			// The worker and srcfolder arguments are not used; the list always comes from SrcPath.
			return FolderIO.GetFiles(SrcPath, true);
		}
		#endregion
		#region 操作
		public override bool Open(bool src)
		{
			InitResult();								// 結果
			// 不正？
			if(IsInvalid)
			{
				Utility.ShowErrorMessage(MainForm.Instance, string.Format(Properties.Resources.MESSAGE_ERROR_EXECMGRDATA, ""));
				return false;
			}
			// 検索Onlyは開けない
			if(!src && IsSearchOnly)
			{
				Utility.ShowErrorMessage(MainForm.Instance, string.Format(Properties.Resources.MESSAGE_ERROR_NOTWORKFOLDER, ""));
				return false;
			}
			// パスの取得
			string path=GetRealPath(src);
			// パスを開く
			if(!src)
			{
				string where;
				// The working folder is created before it is opened, and a creation failure
				// reports FolderIO's message as the error text.
				if(!FolderIO.CreateFolder(path, out where))
				{
					result.Status=eResultStatus.eError;
					result.Text=where;
					return false;
				}
			}
			try
			{
				// パス
				Process.Start(path);
				return true;
			}
			catch(SystemException exception)
			{
				result.Status=eResultStatus.eError;
				result.Text=exception.Message;
				return false;
			}
		}
		// 追加
		public override bool Add(BackgroundWorkerForward worker, string addpath)
		{
			// Without a worker, or once cancellation is pending, Add returns false and leaves
			// result untouched.
			if(worker==null) return false;
			if(worker.CancellationPending) return false;
			// 進行状況
			worker.ReportProgress(0, addpath);
			// コピー先
			string copyto=Utility.CombinePath(SrcPath, Utility.GetName(addpath));
			// ファイル
			if(FileIO.IsExists(addpath))
			{
				// 存在
				if(FileIO.IsExists(copyto))
				{
					// An existing target is a warning that still returns true. The message is
					// written only if the text does not already mention the source folder, so
					// repeated adds keep a single notice.
					result.Status=eResultStatus.eWarning;
					if(result.Text.IndexOf(Properties.Resources.TEXT_SRCFOLDER)<0) result.Text=string.Format(Properties.Resources.MESSAGE_EXISTS_FILE, Properties.Resources.TEXT_SRCFOLDER, "");
					return true;
				}
				else
				{
					try
					{
						// AllDialogs shows the shell's copy UI, and ThrowException turns a user
						// cancel into an exception, which the catch records as a copy failure.
						FileSystem.CopyFile(addpath, copyto, UIOption.AllDialogs, UICancelOption.ThrowException);
						result.Status=eResultStatus.eSuccess;
						// Success text is set only when the text is empty, so an earlier warning
						// from the same batch is kept.
						if(string.IsNullOrEmpty(result.Text)) result.Text=Properties.Resources.MESSAGE_SUCCESS_ADDFILE;
						return true;
					}
					catch
					{
						result.Status=eResultStatus.eError;
						result.Text=Properties.Resources.MESSAGE_FAILED_COPYFILE;
						return false;
					}
				}
			}
			// フォルダ
			if(FolderIO.IsExists(addpath))
			{
				// 存在
				if(FolderIO.IsExists(copyto))
				{
					result.Status=eResultStatus.eWarning;
					if(result.Text.IndexOf(Properties.Resources.TEXT_SRCFOLDER)<0) result.Text=string.Format(Properties.Resources.MESSAGE_EXISTS_FOLDER, Properties.Resources.TEXT_SRCFOLDER, "");
					return true;
				}
				else
				{
					try
					{
						FileSystem.CopyDirectory(addpath, copyto, UIOption.AllDialogs, UICancelOption.ThrowException);
						result.Status=eResultStatus.eSuccess;
						if(string.IsNullOrEmpty(result.Text)) result.Text=Properties.Resources.MESSAGE_SUCCESS_ADDFOLDER;
						return true;
					}
					catch
					{
						result.Status=eResultStatus.eError;
						result.Text=Properties.Resources.MESSAGE_FAILED_COPYFOLDER;
						return false;
					}
				}
			}
			// エラー
			else
			{
				// Add never calls InitResult, so result is created here if no earlier call did.
				if(result==null) InitResult();
				result.Status=eResultStatus.eError;
				result.Text=string.Format(Properties.Resources.MESSAGE_NOTEXISTS_FILE, addpath);
				return false;
			}
		}
		// 改名
		public override bool Rename(string newname)
		{
			InitResult();								// 結果
			// 名前
			if(newname.Length==0)
			{
				result.Status=eResultStatus.eError;
				result.Text=Properties.Resources.MESSAGE_FAILED_FOLDERNAME;
				return false;
			}
			// パス
			string path=Utility.CombinePath(Parent.SrcPath, newname);
			if(path.Length==0)
			{
				result.Status=eResultStatus.eError;
				result.Text=Properties.Resources.MESSAGE_FAILED_FOLDERPATH;
				return false;
			}
			// The comparison ignores case, so renaming to the same name differing only in case is
			// rejected as already existing.
			if(string.Compare(SrcPath, path, true)==0)
			{
				result.Status=eResultStatus.eError;
				result.Text=string.Format(Properties.Resources.MESSAGE_EXISTS_FOLDER, Parent.SrcPath, "");
				return false;
			}
			// リネーム
			string where;
			if(!FolderIO.Move(SrcPath, path, out where))
			{
				result.Status=eResultStatus.eError;
				result.Text=where;
				return false;
			}
			string oldsrcpath, oldworkpath;
			// 設定
			if(MainForm.SystemSetting.GetFolderPath(path, out oldsrcpath, out oldworkpath))
			{
				MainForm.ManageData.Rename(SrcPath, oldsrcpath);
				SrcPath=oldsrcpath;
				WorkPath=oldworkpath;
			}
			// 成功
			return true;
		}
		// 削除
		public override bool Delete(BackgroundWorkerForward worker)
		{
			InitResult();								// 結果
			// フォルダが存在しない
			if(!FolderIO.IsExists(SrcPath))
			{
				// A folder that is already gone counts as a successful delete.
				return true;
			}
			InitResult();								// 結果
			if(worker==null) return false;
			if(worker.CancellationPending) return false;
			// 進行状況
			worker.ReportProgress(0, SrcPath);
			string where;
			if(FolderIO.Delete(SrcPath, out where))
			{
				result.Status=eResultStatus.eSuccess;
				// Outcome messages are appended to the text rather than replacing it.
				result.Text+=Properties.Resources.MESSAGE_SUCCESS_DELETE;
				return true;
			}
			result.Status=eResultStatus.eError;
			result.Text+=Properties.Resources.MESSAGE_FAILED_DELETE;
			return false;
		}
		// プロパティ
		public override bool ShowProperty()
		{
			InitResult();								// 結果
			// Returns whatever the properties dialog call reports; result stays freshly
			// initialized.
			return Utility.ShowProperties(MainForm.Instance.Handle, SrcPath);
		}
		#endregion
	}
}
