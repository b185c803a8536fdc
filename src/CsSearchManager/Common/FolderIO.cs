/*
 * Static helpers wrap System.IO folder work so that callers get a bool or a list instead of an
 * exception. Create, move and delete report failure as false plus an out error message, and fall
 * back to a resource text when the exception carries no message. The search methods return an
 * empty list when enumeration fails. FindManagementFiles runs FindFiles recursively over the
 * source or work folder of each pair in MainForm.SystemSetting.SearchManagerList.
 * IsManagementExists and ClearCacheFolder combine an existence check with the shared settings or
 * the cache location.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace CsSearchManager.Common
{
    public static class FolderIO
    {
        public static bool IsExists(string folderpath)
        {
            // Null and empty are answered before Directory.Exists, so callers may pass either; a
            // path naming a file rather than a folder also gives false.
            if (string.IsNullOrEmpty(folderpath))
            {
                return false;
            }
            return Directory.Exists(folderpath);
        }

        /// <summary>
        /// 資料夾が管理フォルダか判定
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool IsManagementExists(string path)
        {
            if (!IsExists(path))
            {
                return false;
            }

            string srcpath;
            string workpath;
            // The resolved source and work paths are discarded; only whether GetFolderPath matches
            // the path decides the result.
            if (!MainForm.SystemSetting.GetFolderPath(path, out srcpath, out workpath))
            {
                return false;
            }
            return true;
        }

        public static bool GetLastWriteTime(string filepath, out string updatetime)
        {
            updatetime = "";
            try
            {
                // A path that does not exist does not throw here; the call yields a fixed
                // placeholder time, so true is still returned. In the format, '/' and ':' are the
                // current culture's separators, so the text can differ by culture.
                DateTime time = Directory.GetLastWriteTime(filepath);
                updatetime = time.ToString("yyyy/MM/dd HH:mm:ss");
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// ======================================
        // 作成
        /// </summary>
        /// <param name="folderpath">作成フォルダパス</param>
        /// <param name="errormsg">エラーメッセージ（エラー時の詳細を返す）</param>
        /// <returns>作成中に thowでエラー発生時、false(thromは発生しない)</returns>
        public static bool CreateFolder(string folderpath, out string errormsg)
        {
            errormsg = "";
            try
            {
                // An empty path counts as success with nothing created.
                if (string.IsNullOrEmpty(folderpath))
                {
                    return true;
                }

                //すでに存在していた場合は何もしない
                if (Directory.Exists(folderpath))
                {
                    return true;
                }

                //作成する
                Directory.CreateDirectory(folderpath);
                return true;
            }
            catch (SystemException ex)
            {
                // CreateDirectory also builds every missing parent; only SystemException types are
                // caught, and the resource text covers an exception whose message is empty.
                errormsg = string.IsNullOrEmpty(ex.Message) ? Properties.Resources.MESSAGE_FAILED_CREATEFOLDER : ex.Message;
                return false;
            }
        }

        /// ======================================
        // 移動(リネーム, 削除)
        /// </summary>
        /// <param name="srcpath">移動元パス</param>
        /// <param name="destpath">移動先パス</param>
        /// <param name="errormsg">エラーメッセージ</param>
        /// <returns></returns>
        public static bool Move(string srcpath, string destpath, out string errormsg)
        {
            // True means no error, not that a move happened: an existing destination or a missing
            // source returns true and leaves everything in place. The checks use Directory.Exists,
            // so a file at the source path is not moved.
            errormsg = "";
            try
            {
                //すでに移動先パスが存在していた場合は、何もしない
                if (Directory.Exists(destpath))
                {
                    return true;
                }
                if (!Directory.Exists(srcpath))
                {
                    return true;
                }

                //移動
                Directory.Move(srcpath, destpath);
                return true;
            }
            catch (Exception ex)
            {
                errormsg = string.IsNullOrEmpty(ex.Message) ? Properties.Resources.MESSAGE_FAILED_RENAME : ex.Message;
                return false;
            }
        }

        public static bool Delete(string folderpath, out string errormsg)
        {
            errormsg = "";
            try
            {
                if (!Directory.Exists(folderpath))
                {
                    return true;
                }

                // The Visual Basic file system API removes the folder and its contents permanently
                // instead of sending them to the recycle bin, and may show the system error
                // dialog; a cancel in that dialog throws and becomes false below.
                Microsoft.VisualBasic.FileIO.FileSystem.DeleteDirectory(folderpath, Microsoft.VisualBasic.FileIO.UIOption.OnlyErrorDialogs, Microsoft.VisualBasic.FileIO.RecycleOption.DeletePermanently, Microsoft.VisualBasic.FileIO.UICancelOption.ThrowException);
                return true;
            }
            catch (Exception ex)
            {
                errormsg = string.IsNullOrEmpty(ex.Message) ? Properties.Resources.MESSAGE_FAILED_DELETE : ex.Message;
                return false;
            }
        }

        /// <summary>
        /// folder配下でfilename_patternに該当するファイルを検索
        /// </summary>
        /// <param name="folderpath"></param>
        /// <param name="filename_pattern"></param>
        /// <param name="all"></param>
        /// <returns></returns>
        public static List<string> FindFiles(string folderpath, string filename_pattern, bool all)
        {
            // A null or missing folder, a bad pattern or an unreadable subfolder under
            // AllDirectories makes GetFiles throw, and the result is then the empty list rather
            // than the files found so far.
            List<string> findfiles = new List<string>();
            try
            {
                string[] files = Directory.GetFiles(folderpath, filename_pattern, all ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
                if (files != null)
                {
                    findfiles.AddRange(files);
                }
                return findfiles;
            }
            catch (Exception)
            {
                return findfiles;
            }
        }

        /// <summary>
        /// 検索対象となる全ファイルから、ファイル名マッチングで該当するファイルパスリストを返す
        /// </summary>
        /// <param name="filename_pattern">マッチングに使用する文字列</param>
        /// <param name="search_srcfolder">SorceFolder一覧を対象とするなら true </param>
        /// <param name="findfiles"></param>
        /// <returns></returns>
        public static bool FindManagementFiles(string filename_pattern, bool search_srcfolder, out List<string> findfiles)
        {
            findfiles = new List<string>();
            // False comes only from a null or empty pattern. Pairs with an empty folder are
            // skipped, and results are appended in list order, so overlapping folders can yield
            // the same path twice.
            if (string.IsNullOrEmpty(filename_pattern))
            {
                return false;
            }
            filename_pattern = filename_pattern.Trim();
            foreach (ManageData.FOLDERPAIR folderPair in MainForm.SystemSetting.SearchManagerList)
            {
                string srcfolder = search_srcfolder ? folderPair.SrcFolder : folderPair.WorkFolder;
                if (!string.IsNullOrEmpty(srcfolder))
                {
                    findfiles.AddRange(FindFiles(srcfolder, filename_pattern, true));
                }
            }
            return true;
        }

        public static List<string> GetFiles(string folderpath, bool all)
        {
            List<string> files = new List<string>();
            try
            {
                // A missing folder gives an empty list before enumeration; with all set, one
                // inaccessible subfolder also makes the whole call return empty.
                if (!IsExists(folderpath))
                {
                    return files;
                }
                string[] tmpfiles = Directory.GetFiles(folderpath, "*", all ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
                if (tmpfiles != null)
                {
                    files.AddRange(tmpfiles);
                }
                return files;
            }
            catch (Exception)
            {
                return files;
            }
        }
        public static List<string> GetFolders(string folderpath, bool all)
        {
            List<string> folders = new List<string>();
            try
            {
                if (!IsExists(folderpath))
                {
                    return folders;
                }
                // Same rules as GetFiles, but for folders: recursive when all is true, and any
                // error gives an empty list.
                string[] tmpfolders = Directory.GetDirectories(folderpath, "*", all ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
                if (tmpfolders != null)
                {
                    folders.AddRange(tmpfolders);
                }
                return folders;
            }
            catch (Exception)
            {
                return folders;
            }
        }

        /// <summary>
        /// 一時利用キャッシュフォルダクリア
        /// thumbs.dbはexplorerが利用しているので、都度削除できないため残っていても仕方なし
        /// </summary>
        /// <returns></returns>
        public static bool ClearCacheFolder()
        {
            try
            {
                // The cache folder is deleted recursively and the same location is checked again.
                // If the folder is already absent, Directory.Delete throws and the result is
                // false; a file held open elsewhere also makes it throw.
                Directory.Delete(Utility.GetCacheFolder(), true);
                return !IsExists(Utility.GetCacheFolder());
            }
            catch
            {
                return false;
            }
        }
    }
}
