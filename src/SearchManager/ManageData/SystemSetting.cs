/*
 * Holds the system-wide settings: the pairs of source and working folders, linked-extension rules,
 * property lists, the app mode and flags. It also maps a path onto those pairs. GetFolderPath and
 * CheckSearchManagerFolderPath both rely on NormalizePath and GetRelativePath, which compare
 * folders without case and only on whole path segments. Load and Save go through FileIO with up to
 * five tries one second apart, and the file's location is read and written through RegistryIO.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SearchManager.Common;
using ResourceProp = SearchManager.Properties.Resources;

namespace SearchManager.ManageData
{
    /// <summary>
    /// 動作モード（検索のみ／管理）
    /// </summary>
    public enum eAppMode
    {
        SearchOnly,
        Manage,
    }

    /// <summary>
    /// 本家フォルダと作業フォルダの組
    /// </summary>
    public class FOLDERPAIR
    {
        public string Name = string.Empty;
        public string SrcFolder = string.Empty;
        public string WorkFolder = string.Empty;

        /// <summary>
        /// ネットワークドライブをUNCに変換した本家フォルダ
        /// </summary>
        public string SrcUNCDir
        {
            // A source folder on a network drive is given in its UNC form, so paths written either
            // way can be matched; any other folder is returned as it is.
            get { return SearchManagerDll.Utility.IsRemoteDrive(SrcFolder) ? SearchManagerDll.Utility.ConvertRemoteDriveToUNC(SrcFolder) : SrcFolder; }
        }
    }

    /// <summary>
    /// Ext のファイルには同じパスに LinkExt のファイルが付随する
    /// </summary>
    public class LINKEXT
    {
        public string Ext = string.Empty;
        public string LinkExt = string.Empty;
    }

    /// <summary>
    /// システム設定（ファイルの場所はレジストリに保存）
    /// </summary>
    public class SystemSetting
    {
        public List<FOLDERPAIR> SearchManagerList = new List<FOLDERPAIR>();
        public List<LINKEXT> FileLinkList = new List<LINKEXT>();
        public List<string> FileSaerch = new List<string>();
        public List<string> FileExcList = new List<string>();
        public List<string> OfficePropList = new List<string>();
        public List<string> CsMgrPropList = new List<string>();
        public eAppMode AppMode = eAppMode.Manage;
        public bool NotChangeTimeSWRef;
        public bool ShowCheckinComment;
        public bool ChangeReadOnlyCheckout;
        public bool ExcludeHiddenFile;
        public bool ExcludeSystemFile;
        public DateTime MinSearchTime;

        public void Initialize()
        {
            SearchManagerList.Clear();
            FileLinkList.Clear();
            FileSaerch.Clear();
            FileExcList.Clear();
            OfficePropList.Clear();
            CsMgrPropList.Clear();
            // After clearing, CsMgrPropList is filled with three resource-named entries, so a
            // freshly initialized setting is not empty there.
            CsMgrPropList.AddRange(new string[] { ResourceProp.SEARCHMGR_CHECKOUTUSER, ResourceProp.SEARCHMGR_CHECKOUTPC, ResourceProp.SEARCHMGR_COMMENT });
            AppMode = eAppMode.Manage;
            NotChangeTimeSWRef = ShowCheckinComment = ChangeReadOnlyCheckout = ExcludeHiddenFile = ExcludeSystemFile = false;
            MinSearchTime = DateTime.MinValue;
        }

        /// <summary>
        /// 管理フォルダ内のパスを本家側と作業側のパスに変換する（どの組にも属さなければ false）
        /// </summary>
        public bool GetFolderPath(string path, out string src, out string work)
        {
            src = work = string.Empty;
            if (string.IsNullOrEmpty(path)) return false;
            // The input path is normalized once here, and each root is normalized inside
            // GetRelativePath.
            string target = NormalizePath(path);
            foreach (FOLDERPAIR pair in SearchManagerList.ToArray())
            {
                string rel;
                // A pair matches when the path lies under its UNC source, its source as written or
                // its work folder, tried in that order, and the first pair in list order wins. For
                // example, with SrcFolder Z:\Src, WorkFolder C:\Work and the path
                // C:\Work\a\b.sldprt, rel is \a\b.sldprt, src is the UNC form of Z:\Src plus
                // \a\b.sldprt, and work is C:\Work\a\b.sldprt.
                if (!GetRelativePath(target, pair.SrcUNCDir, out rel) && !GetRelativePath(target, pair.SrcFolder, out rel)
                    && !GetRelativePath(target, pair.WorkFolder, out rel)) continue;

                src = NormalizePath(pair.SrcUNCDir) + rel;
                // With no work folder, work stays empty, but the pair still counts as a match and
                // true is returned.
                work = string.IsNullOrEmpty(pair.WorkFolder) ? string.Empty : NormalizePath(pair.WorkFolder) + rel;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 管理フォルダの一覧が同じか（名前・本家・作業フォルダを順に比較）
        /// </summary>
        public bool IsEqualSearchManagerFolderList(List<FOLDERPAIR> list)
        {
            if (list == null || list.Count != SearchManagerList.Count) return false;
            for (int i = 0; i < list.Count; i++)
            {
                // Pairs are compared by position, so the same pairs in a different order count as
                // a different list.
                if (list[i].Name != SearchManagerList[i].Name || list[i].SrcFolder != SearchManagerList[i].SrcFolder
                    || list[i].WorkFolder != SearchManagerList[i].WorkFolder) return false;
            }
            return true;
        }

        /// <summary>
        /// 他の組の本家・作業フォルダと同じか、その中か親であれば false
        /// </summary>
        public static bool CheckSearchManagerFolderPath(string path, List<FOLDERPAIR> others)
        {
            // An empty path always passes the check.
            if (string.IsNullOrEmpty(path)) return true;
            string target = NormalizePath(path), rel;
            foreach (FOLDERPAIR pair in others)
            {
                foreach (string folder in new string[] { pair.SrcFolder, pair.SrcUNCDir, pair.WorkFolder })
                {
                    if (string.IsNullOrEmpty(folder)) continue;
                    // The first test rejects a path that is the folder or lies inside it. The
                    // second, with the roles swapped, rejects a path that is a parent of the
                    // folder: for C:\Data against C:\Data\Src the remainder is \Src, so false is
                    // returned.
                    if (GetRelativePath(target, folder, out rel) || GetRelativePath(NormalizePath(folder), path, out rel)) return false;
                }
            }
            return true;
        }

        private static string NormalizePath(string path)
        {
            // Only where the separator is '/' are backslashes converted and doubled slashes
            // collapsed; elsewhere only trailing separators are trimmed, so C:\Data\ becomes
            // C:\Data.
            if (Path.DirectorySeparatorChar == '/')
            {
                path = path.Replace('\\', '/');
                while (path.Contains("//")) path = path.Replace("//", "/");
            }
            return path.TrimEnd(Path.DirectorySeparatorChar);
        }

        private static bool GetRelativePath(string path, string root, out string rel)
        {
            rel = string.Empty;
            if (string.IsNullOrEmpty(root)) return false;
            root = NormalizePath(root);
            // The prefix test ignores case. The check on the next character stops C:\Data from
            // matching C:\Database, whose remainder "base" does not start with a separator.
            if (!path.StartsWith(root, StringComparison.OrdinalIgnoreCase)) return false;
            rel = path.Substring(root.Length);
            // An empty remainder means the path is the root itself.
            return rel.Length == 0 || rel[0] == Path.DirectorySeparatorChar;
        }

        #region SystemSetting ファイル操作
        public static bool GetSystemSettingFilePath(out string filepath, out string errormsg)
        {
            return RegistryIO.Load_SystemSettingPath(out filepath, out errormsg);
        }

        public static bool SetSystemSettingFilePath(string filepath, out string errormsg)
        {
            return RegistryIO.Save_SystemSettingPath(filepath, out errormsg);
        }

        public static bool Load(ref SystemSetting systemsetting, out string errormsg)
        {
            string filepath;
            if (!GetSystemSettingFilePath(out filepath, out errormsg)) return false;
            return Load(filepath, ref systemsetting, out errormsg);
        }

        public static bool Load(string filepath, ref SystemSetting systemsetting, out string errormsg)
        {
            errormsg = string.Empty;
            // The object is reset to its defaults before any load is tried.
            systemsetting.Initialize();
            for (int i = 0; i < 5; i++)
            {
                // Loading is tried up to five times, one second apart, so a failure that clears
                // within a few seconds does not end the load; on false, errormsg holds the message
                // of the last try.
                if (FileIO.Load_SystemSetting(filepath, ref systemsetting, out errormsg)) return true;
                System.Threading.Thread.Sleep(1000);
            }
            return false;
        }

        public static bool Save(string filepath, SystemSetting systemsetting, out string errormsg)
        {
            errormsg = string.Empty;
            for (int i = 0; i < 5; i++)
            {
                try
                {
                    if (FileIO.Save_SystemSetting(filepath, systemsetting, out errormsg)) return true;
                }
                catch (Exception e)
                {
                    // An exception from the save counts as a failed try: its message becomes
                    // errormsg and the loop goes on to the next try.
                    errormsg = e.Message;
                }
                System.Threading.Thread.Sleep(1000);
            }
            return false;
        }
        #endregion
    }
}
