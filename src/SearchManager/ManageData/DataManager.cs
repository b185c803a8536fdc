/*
 * Caches Data objects, thumbnails and file-type icons so callers reuse them instead of rebuilding
 * them for every request. Data and thumbnail entries are keyed by the lower-cased path, with a
 * mapped network drive first converted to its UNC form; icons are keyed by the lower-cased
 * extension. Getters return a cached entry when it matches and otherwise build one and store it
 * through AddData or AddThumbnail, which call ClearData on any entry they replace. The Clear
 * methods release entries the same way and then empty the tables.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.IO;
using System.Diagnostics;

using SearchManager.Common;
using SearchManager.Dialog;


namespace SearchManager.ManageData
{
    public class DataManager
    {
        #region DeclareMember
        /// <summary>
        /// The synchronized wrappers make each single read or write thread-safe, but a lookup
        /// followed by an insert is not one step; only GetIcon locks around both.
        /// </summary>
        protected Hashtable datamap_data = Hashtable.Synchronized(new Hashtable());
        protected Hashtable datamap_thumbnail = Hashtable.Synchronized(new Hashtable());
        protected Hashtable datamap_icon = Hashtable.Synchronized(new Hashtable());
        #endregion

        #region Constructor
        public DataManager() { }
        #endregion

        #region Methods
        /// <summary>
        /// Unlike GetData, the path is not converted to UNC, and a cached object is reused only
        /// when it is a File. Anything else under the key is overwritten without ClearData being
        /// called.
        /// </summary>
        public File GetFileDataForWS(string srcpath)
        {
            string key = srcpath.ToLower();

            File file = datamap_data[key] as File;
            if (file != null) return file;

            object obj;
            if (FileIO.IsSWFile(srcpath))
            {
                datamap_data[key] = obj = new SWFile(srcpath);
            }
            else
            {
                datamap_data[key] = obj = new File(srcpath);
            }
            return obj as File;
        }

        /// <summary>
        /// Returns null for empty input or on any exception, which is only traced.
        /// </summary>
        public Data GetData(string srcpath)
        {
            try
            {
                if (string.IsNullOrEmpty(srcpath)) return null;

                if (SearchManagerDll.Utility.IsRemoteDrive(srcpath))
                {
                    srcpath = SearchManagerDll.Utility.ConvertRemoteDriveToUNC(srcpath);
                }

                string key = srcpath.ToLower();

                Data data = datamap_data[key] as Data;
                // A hit is used only when its SrcPath equals the requested path, ignoring case;
                // otherwise a new object replaces it through AddData.
                if (data != null && String.Compare(srcpath, data.SrcPath, true) == 0) return data;

                // The type is chosen in order: a folder according to isFolder, then a file that
                // FileIO reports as an SW file, then a plain File.
                if (isFolder(srcpath))
                {
                    return AddData(srcpath, new Folder(srcpath));
                }
                else if (FileIO.IsSWFile(srcpath))
                {
                    return AddData(srcpath, new SWFile(srcpath));
                }
                return AddData(srcpath, new File(srcpath));
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                return null;
            }
        }

        public Data GetDataEx(string path)
        {
            try
            {
                if (string.IsNullOrEmpty(path)) return null;

                //路線検索表示中では設計書パスが取得できないため、元データのパスを設計書パスに強制的に変換
                string convpath = "";
                string workpath = string.Empty;
                // When no design-document path is mapped, the original path is looked up
                // unchanged.
                if (!MainForm.SystemSetting.GetFolderPath(path, out convpath, out workpath))
                {
                    convpath = path;
                }

                return GetData(convpath);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Replacing an entry calls ClearData on the old object before the new one is stored, so a
        /// caller must not keep using a Data it got earlier for the same path.
        /// </summary>
        public Data AddData(string path, Data data)
        {
            try
            {
                if (string.IsNullOrEmpty(path) || data == null) return null;

                if (SearchManagerDll.Utility.IsRemoteDrive(path))
                {
                    path = SearchManagerDll.Utility.ConvertRemoteDriveToUNC(path);
                }

                string key = path.ToLower();
                if (datamap_data.Contains(key))
                {
                    Data tmp = datamap_data[key] as Data;
                    if (tmp != null)
                    {
                        tmp.ClearData();
                    }
                    datamap_data[key] = null;
                    datamap_data.Remove(key);
                }
                datamap_data[key] = data;
                return data;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// A cached thumbnail counts only when it was built for the same view type. Switching the
        /// view type builds a new one and clears the old image.
        /// </summary>
        public FileImage GetThumbnail(string path, eFileListViewType type)
        {
            try
            {
                if (string.IsNullOrEmpty(path)) return null;

                if (SearchManagerDll.Utility.IsRemoteDrive(path))
                {
                    path = SearchManagerDll.Utility.ConvertRemoteDriveToUNC(path);
                }

                string key = path.ToLower();

                FileImage img = datamap_thumbnail[key] as FileImage;
                if (img != null && img.Type == type) return img;

                return AddThumbnail(path, new FileImage(path, type));
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                return null;
            }
        }

        public FileImage AddThumbnail(string path, FileImage data)
        {
            try
            {
                if (string.IsNullOrEmpty(path) || data == null) return null;

                if (SearchManagerDll.Utility.IsRemoteDrive(path))
                {
                    path = SearchManagerDll.Utility.ConvertRemoteDriveToUNC(path);
                }

                string key = path.ToLower();
                if (datamap_thumbnail.Contains(key))
                {
                    FileImage tmp = datamap_thumbnail[key] as FileImage;
                    if (tmp != null)
                    {
                        tmp.ClearData();
                    }
                    datamap_thumbnail[key] = null;
                    datamap_thumbnail.Remove(key);
                }
                datamap_thumbnail[key] = data;
                return data;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Icons are shared by extension, so ".TXT" and ".txt" files get the same FileImage.
        /// Holding the lock over both the lookup and the insert keeps two concurrent calls from
        /// each building an icon for the same extension.
        /// </summary>
        public FileImage GetIcon(string path)
        {
            try
            {
                if (string.IsNullOrEmpty(path)) return null;

                if (SearchManagerDll.Utility.IsRemoteDrive(path))
                {
                    path = SearchManagerDll.Utility.ConvertRemoteDriveToUNC(path);
                }

                string ext = Utility.GetExtension(path).ToLower();
                lock (datamap_icon)
                {
                    FileImage img = datamap_icon[ext] as FileImage;
                    if (img != null && img.Type == eFileListViewType.eDetail) return img;

                    // Files without an extension share one entry under the empty key, built from
                    // an empty path rather than from the first such file seen.
                    if (string.IsNullOrEmpty(ext))
                    {
                        img = new FileImage("", eFileListViewType.eDetail);
                    }
                    else
                    {
                        img = new FileImage(path, eFileListViewType.eDetail);
                    }
                    datamap_icon[ext] = img;
                    return img;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Keys are copied into an array first because changing a Hashtable while enumerating its
        /// keys throws. Thumbnails are cleared as well, but icons stay cached.
        /// </summary>
        public void ClearAllData()
        {
            try
            {
                string[] keys = new string[datamap_data.Keys.Count];
                datamap_data.Keys.CopyTo(keys, 0);
                for (int i = 0; i < keys.Length; i++)
                {
                    Data data = datamap_data[keys[i]] as Data;
                    if (data != null)
                    {
                        data.ClearData();
                    }
                    datamap_data[keys[i]] = null;
                }
                datamap_data.Clear();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }

            ClearAllThumnail();
        }

        public void ClearAllThumnail()
        {
            try
            {
                //探索中に強制終了するとエラーが発生する事があるので対処
                try
                {
                    string[] keys = new string[datamap_thumbnail.Keys.Count];
                    datamap_thumbnail.Keys.CopyTo(keys, 0);
                    for (int i = 0; i < keys.Length; i++)
                    {
                        FileImage img = datamap_thumbnail[keys[i]] as FileImage;
                        if (img != null)
                        {
                            img.ClearData();
                        }
                        datamap_thumbnail[keys[i]] = null;
                    }
                    datamap_thumbnail.Clear();
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.ToString());
                }
            }
            finally
            {
                // The full garbage collection runs whether or not clearing succeeded.
                GC.Collect();
            }
        }

        public void ClearAllIcon()
        {
            try
            {
                //探索中に強制終了するとエラーが発生する事があるので対処
                try
                {
                    string[] keys = new string[datamap_icon.Keys.Count];
                    datamap_icon.Keys.CopyTo(keys, 0);
                    for (int i = 0; i < keys.Length; i++)
                    {
                        FileImage img = datamap_icon[keys[i]] as FileImage;
                        if (img != null)
                        {
                            img.ClearData();
                        }
                        datamap_icon[keys[i]] = null;
                    }
                    datamap_icon.Clear();
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.ToString());
                }
            }
            finally
            {
                GC.Collect();
            }
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Decides from the path when the disk cannot. An empty path or any exception gives false,
        /// and a trailing backslash or an existing folder gives true. For a path that does not
        /// exist, "C:\work\draft" is treated as a folder and "C:\work\draft.txt" as a file.
        /// </summary>
        protected bool isFolder(string path)
        {
            try
            {
                if (path.Length == 0) return false;

                if (path.EndsWith("\\")) return true;

                if (FolderIO.IsExists(path)) return true;

                if (FileIO.IsExists(path)) return false;

                //↓------------------------------
                // ファイルとして存在しないが
                // 拡張子がついていたらファイルだと決め打ちする
                //-------------------------------↓
                if (Utility.GetExtension(path).Length > 0) return false;
                //↑------------------------------
                return true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                return false;
            }
        }
        #endregion
    }
}
