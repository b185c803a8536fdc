/*
 * Abstract base for managed items, each of which holds a source (本家) path and a work-folder path,
 * split from one input path by MainForm.SystemSetting.GetFolderPath. Subclasses supply the item
 * type, existence checks and file operations, while the base class answers path questions: name,
 * parent, target, path equality and the on-disk path. Parent and Target look up other items
 * through MainForm.ManageData.GetDataEx. The base operation methods reset the shared DataResult
 * through InitResult, and callers read the outcome from Result afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace SearchManager.ManageData
{
    /// <summary>
    /// Serializable: the two path fields are saved, but the operation result is not, so Result
    /// rebuilds it on demand after deserialization.
    /// </summary>
    [Serializable]
    abstract public class Data
    {
        /// <summary>
        /// CsMgrデータ本家パス
        /// </summary>
        public volatile string srcpath = System.String.Empty;

        /// <summary>
        /// CsMgrデータ作業フォルダパス
        /// </summary>
        public volatile string workpath = System.String.Empty;

        /// <summary>
        /// Created lazily by Result or InitResult, so code inside this class should reach it
        /// through those members, not directly.
        /// </summary>
        [NonSerialized]
        protected DataResult result; // 最終結果

        /// <summary>
        /// CsMgrデータ種別
        /// </summary>
        /// <remarks>継承クラスで定義される</remarks>
        abstract public eDataType DataType { get; }

        /// <summary>
        /// データの存在情報
        /// </summary>
        /// <remarks>継承クラスで定義される</remarks>
        abstract public bool Exists { get; }

        /// <summary>
        /// CsMgrデータ管理ファイル存在情報
        /// </summary>
        /// <remarks>継承クラスで定義される</remarks>
        abstract public bool IsExistsMgr { get;}

        /// <summary>
        /// 更新フラグ
        /// </summary>
        abstract public bool Updated { set; }

        /// <summary>
        /// オープン
        /// </summary>
        /// <param name="src">
        /// 本家=true,作業フォルダ=false
        /// </param>
        /// <returns>操作結果 OK=true,NG=false</returns>
        /// <remarks>継承クラスで定義される</remarks>
        abstract public bool Open(bool src);

        /// <summary>
        /// 配置フォルダをオープン
        /// </summary>
        /// <param name="src">
        /// 本家=true,作業フォルダ=false
        /// </param>
        /// <returns>操作結果 OK=true,NG=false</returns>
        /// <remarks>継承クラスで定義される</remarks>
        abstract public bool OpenFolder(bool src);

        /// <summary>
        /// 名称を設定
        /// </summary>
        /// <param name="newname">新しい名前</param>
        /// <param name="withUsedFile">紐付いているファイル</param>
        /// <returns>操作結果 OK=true,NG=false</returns>
        /// <remarks>継承クラスで定義される</remarks>
        abstract public bool Rename(string newname,bool withUsedFile);

        /// <summary>
        /// 削除
        /// </summary>
        /// <returns>操作結果 OK=true,NG=false</returns>
        /// <remarks>継承クラスで定義される</remarks>
        abstract public bool Delete();

        /// <summary>
        /// ファイル情報
        /// </summary>
        /// <returns>操作結果 OK=true,NG=false</returns>
        /// <remarks>継承クラスで定義される</remarks>
        abstract public bool ShowProperty();

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        /// <remarks>
        /// 主にDataResult 内で使用している
        /// </remarks>
        public Data()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <remarks>
        /// CsMgrデータ生成時に本家/作業フォルダの存在状態を取得する
        /// </remarks>
        /// <param name="path">対象パス</param>
        public Data(string path)
        {
            // When GetFolderPath cannot map the path, workpath stays empty, so IsWorkFolder
            // reports false and srcpath keeps the raw argument.
            String src, work;

            if (MainForm.SystemSetting.GetFolderPath(path, out src, out work))
            {
                srcpath = src;
                workpath = work;
            }
            else
            {
                srcpath = path;
            }
        }

        /// <summary>
        /// 保持している本家側のパス
        /// </summary>
        public string SrcPath
        {
            get { return srcpath; }
        }

        /// <summary>
        /// 保持している作業フォルダ側のパス
        /// </summary>
        public string WorkPath
        {
            get { return workpath; }
        }

        /// <summary>
        /// 名前
        /// </summary>
        virtual public string Name
        {
            get
            {
                // The name always comes from the source path, even for items whose file exists
                // only in the work folder.
                return Common.Utility.GetName(this.SrcPath);
            }
        }

        /// <summary>
        /// 最終更新日時
        /// </summary>
        virtual public string LastWriteTime
        {
            get
            {
                return System.String.Empty;
            }
        }

        /// <summary>
        /// 親フォルダ情報
        /// </summary>
        public Folder Parent
        {
            get
            {
                // Returns null when the parent path does not resolve to a Folder, because of the
                // "as" cast.
                return (MainForm.ManageData.GetDataEx(Common.Utility.GetParentPath(this.SrcPath))) as Folder;
            }
        }

        /// <summary>
        /// 対象ターゲットファイル情報取得
        /// </summary>
        public Data Target
        {
            get
            {
                if (IsCsMgrFile)
                {
                    // Cuts the management-file extension off the end, so the remaining prefix is
                    // the path of the item this management file belongs to.
                    int index = this.SrcPath.Length - Properties.Resources.SEARCHMGR_EXTNAME.Length;

                    if (this.SrcPath.Length < index)
                    {
                        return null;
                    }

                    // The target is looked up again through GetDataEx rather than built here, so
                    // it may be null if that path is not managed.
                    return MainForm.ManageData.GetDataEx(this.SrcPath.Substring(0, index));
                }
                else
                {
                    // An ordinary item is its own target.
                    return this;
                }
            }
        }

        /// <summary>
        /// 管理外のデータ情報
        /// </summary>
        public bool IsInvalid
        {
            get
            {
                // Both paths are empty only for objects made with the default constructor or whose
                // fields were cleared, so these are treated as outside management.
                return (string.IsNullOrEmpty(this.SrcPath) && string.IsNullOrEmpty(this.WorkPath));
            }
        }

        /// <summary>
        /// 作業フォルダが存在する
        /// </summary>
        public bool IsWorkFolder
        {
            get
            {
                return !String.IsNullOrEmpty(this.WorkPath);
            }
        }

        /// <summary>
        /// チェックアウト状態
        /// </summary>
        virtual public bool IsCheckout
        {
            get { return false; }
        }

        /// <summary>
        /// チェックアウト状態(チェックアウトが自分自身)
        /// </summary>
        virtual public bool IsCheckoutMySelf
        {
            get { return false; }
        }

        /// <summary>
        /// 読み取り専用
        /// </summary>
        virtual public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// 隠しファイル状態
        /// </summary>
        virtual public bool IsHidden
        {
            get { return false; }
        }

        /// <summary>
        /// システムファイル状態
        /// </summary>
        virtual public bool IsSystem
        {
            get { return false; }
        }

        /// <summary>
        /// UsedFilesフォルダに存在する
        /// </summary>
        virtual public bool IsExistsUsed
        {
            get { return false; }
        }

        /// <summary>
        /// CsMgrファイル
        /// </summary>
        virtual public bool IsCsMgrFile
        {
            get
            {
                // An empty source path is rejected before GetName is called, so an item with no
                // path is never a management file.
                if (this.SrcPath.Length == 0)
                {
                    return false;
                }
                
                string filename = Common.Utility.GetName(this.SrcPath);

                if(filename.Length == 0)
                {
                    return false;
                }

                // The extension test ignores case on both sides, so upper-case and lower-case
                // variants of the extension both match.
                return filename.ToLower().EndsWith(Properties.Resources.SEARCHMGR_EXTNAME.ToLower());
                
            }
        }

        /// <summary>
        /// データ操作結果
        /// </summary>
        public DataResult Result
        {
            get
            {
                // Lazy creation covers both a fresh object and one whose non-serialized result was
                // lost on deserialization.
                if (result == null)
                {
                    InitResult();
                }

                return result;
            }

            set
            {
                result = value;
            }
        }

        /// <summary>
        /// データ操作結果の初期化
        /// </summary>
        public void InitResult()
        {
            // Creates the result if needed, then clears it, so each operation starts from an empty
            // result whether or not one existed.
            if (result == null)
            {
                result = new DataResult();
            }

            result.Clear();
        }

        /// <summary>
        /// 引数のパスとデータが保持しているパスを比較する
        /// </summary>
        /// <param name="path">比較するパス</param>
        public bool IsEqualPath(string path)
        {
            String comparesrc, comparework;

            // A path that GetFolderPath cannot map never counts as equal, even if it is textually
            // identical to SrcPath.
            if (!(MainForm.SystemSetting.GetFolderPath(path, out comparesrc, out comparework)))
            {
                return false;
            }
            else
            {
                // Trailing separators are trimmed on both sides, and both the source and work
                // halves must match ignoring case; for example, "C:\A\" and "c:\a" compare equal.
                String src = SrcPath.TrimEnd(Path.DirectorySeparatorChar);
                String work = WorkPath.TrimEnd(Path.DirectorySeparatorChar);
                
                if(string.Compare(src, comparesrc.TrimEnd(Path.DirectorySeparatorChar),true) == 0)
                {
                    if(string.Compare(work, comparework.TrimEnd(Path.DirectorySeparatorChar),true) == 0)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// データをクリアする
        /// </summary>
        virtual public void ClearData() { }

        /// <summary>
        /// 最終更新日時のキャッシュをクリア
        /// </summary>
        virtual public void ClearLastWriteTime() { }

        /// <summary>
        /// 実体のパスを取得
        /// </summary>
        /// <param name="src">実体のパス取得</param>
        public String GetRealPath(bool src)
        {
            // temp is the fallback returned on every failure path, so the method never returns
            // null or throws.
            String temp = src ? SrcPath : WorkPath;

            try
            {
                String realpath = "";

                /// 完全に指定されたパスで検索
                if (DataType == eDataType.eFolder)
                {
                    // Existence is checked on the source path first and then on the work path,
                    // whichever side src asks for; the side actually requested is chosen only at
                    // the mapping step below.
                    if (Common.FolderIO.IsExists(SrcPath))
                    {
                        realpath = SrcPath;
                    }
                    else if (Common.FolderIO.IsExists(WorkPath))
                    {
                        realpath = WorkPath;
                    }
                }
                else
                {
                    if (Common.FileIO.IsExists(SrcPath))
                    {
                        realpath = SrcPath;
                    }
                    else if (Common.FileIO.IsExists(WorkPath))
                    {
                        realpath = WorkPath;
                    }
                }

                /// 見つからなかったら返却
                if (string.IsNullOrEmpty(realpath))
                {
                    // If neither path exists on disk, the stored path is returned unchanged.
                    return temp;
                }

                String root = Path.GetPathRoot(realpath);

                /// 一旦上位から配列に入れる
                List<string> paths = new List<string>();
                
                // Collects every ancestor of the found path below the drive root, stopping at the
                // root or at an empty parent, then reverses the list so it runs from the top
                // folder down.
                while (!string.IsNullOrEmpty(realpath)
                    && (string.Compare(root,realpath,true) != 0))
                {
                    paths.Add(realpath);
                    realpath = Common.Utility.GetParentPath(realpath);
                }
                paths.Reverse();

                /// 取得したパスを表示名に変換する
                Hashtable ht = new Hashtable();

                foreach (String i in paths)
                {
                    // The key is reset before each query so the Hashtable requests the file-name
                    // property again and no earlier value is reused.
                    ht[Properties.Resources.FILEPROP_FILENAME] = string.Empty;
                    string str = Common.FileIO.SystemProperty.GetPropertyValue(i, ht)[Properties.Resources.FILEPROP_FILENAME] as string;
                    
                    if(string.IsNullOrEmpty(str))
                    {
                        // Any level whose name cannot be read ends the conversion and returns the
                        // stored path.
                        return temp;
                    }

                    // Rebuilds the path from the root using the name reported for each level; for
                    // example, "C:\data\file.txt" with reported names "Data" and "File.txt"
                    // becomes "C:\Data\File.txt".
                    root = Common.Utility.CombinePath(root,str);
                }

                /// 変換したパスを本家/作業フォルダ側のパスに変換する
                {
                    String temp2src,temp2work;
                    if (MainForm.SystemSetting.GetFolderPath(root, out temp2src, out temp2work ))
                    {
                        // The rebuilt path is split back into source and work halves, and the half
                        // matching the src argument is taken.
                        realpath = src ? temp2src : temp2work;

                        // A match that ignores case means the rebuilt path is the same location,
                        // so it is returned with the spelling of the names reported at each level.
                        if (string.Compare(realpath, temp,true) == 0)
                        {
                            /// 完全にパスが一致する場合は、そのパスを返す
                            return realpath;
                        }

                    }
                }
                
                /// 引数の内容で返却する
                return temp;
            }
            catch
            {
                // Errors from property lookup or path handling fall back to the stored path.
                return temp;
            }

        }

        /// <summary>
        /// プロパティを取得する
        /// </summary>
        /// <param name="propname">取得するプロパティ名</param>
        /// <returns>プロパティ</returns>
        virtual public string GetProperty(string propname)
        { 
            // The base class has no properties to report; subclasses override this.
            return string.Empty;
        }

        /// <summary>
        /// 関連するファイルリストを取得
        /// </summary>
        /// <param name="srcfolder">本家を探す</param>
        /// <returns>関連するファイルリスト</returns>
        virtual public List<string> GetRelationalFileList(bool srcfolder)
        {
            // The base returns a new empty list, so callers can iterate it without a null check.
            return new List<string>();
        }

        /// <summary>
        /// リンクしている拡張子ファイルのファイルリストを取得
        /// </summary>
        /// <param name="srcfolder">本家を探す</param>
        /// <returns>リンクしているファイルリスト</returns>
        virtual public List<string> GetLinkExtFileList(bool srcfolder)
        {
            return new List<string>();
        }

        /// <summary>
        /// 参照パス更新
        /// </summary>
        /// <param name="oldThisPath">更新前の自分自身のパス</param>
        virtual public void UpdateReferencePath(string oldThisPath) { }

        /// <summary>
        /// ダウンロード
        /// </summary>
        /// <returns>ダウンロード結果</returns>
        virtual public bool Download()
        {
            // The base operations only reset Result and report success; subclasses that do real
            // work override them and fill Result themselves.
            InitResult();
            return true;
        }

        /// <summary>
        /// チェックアウト(一括チェックアウト)
        /// </summary>
        /// <returns>操作結果</returns>
        virtual public bool Checkout()
        {
            InitResult();
            return true;
        }

        /// <summary>
        /// チェックイン
        /// </summary>
        /// <returns>操作結果</returns>
        virtual public bool Checkin()
        {
            InitResult();
            return true;
        }
        
        /// <summary>
        /// チェックアウトキャンセル
        /// </summary>
        /// <returns>操作結果</returns>
        virtual public bool CancelCheckout()
        {
            InitResult();
            return true;
        }
    }
}
