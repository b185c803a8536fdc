/*
 * Wraps System.IO directory calls in static helpers that mostly report failure through a bool
 * result and an error message string. The create, rename, delete and copy helpers catch
 * exceptions, trace them, and fall back to a resource message when the exception message is empty.
 * FindFiles and FindFolders append matches to a caller-owned list and, when a recursive search
 * throws, retry one level at a time so that readable branches are still collected. GetFiles and
 * GetFolders use them with the "*" pattern, Copy builds on GetFiles, and the management helpers
 * read MainForm.SystemSetting for the configured folder pairs.
 */
using System;
using System.Collections.Generic;

using Microsoft.VisualBasic;

namespace SearchManager.Common
{
    public static class FolderIO
    {
        /// <summary>
        /// folder is exists
        /// </summary>
        /// <param name="folderpath">folder path</param>
        /// <returns>cheked</returns>
        public static bool IsExists(string folderpath)
        {
            // A null or empty path is answered here so that Directory.Exists only ever sees a
            // non-empty string.
            if (string.IsNullOrEmpty(folderpath))
            {
                // Invalid argument
                return false;
            }
            return System.IO.Directory.Exists(folderpath);
        }

        /// <summary>
        /// folder empty
        /// </summary>
        /// <param name="folderpath">folder path</param>
        /// <returns>true=empty</returns>
        public static bool IsEmpty(string folderpath)
        {
            // A folder that does not exist counts as empty, so callers cannot tell missing from
            // empty by this result alone.
            if (!System.IO.Directory.Exists(folderpath))
            {
                return true;
            }
            try
            {
                // Entries include both files and subfolders, so a folder holding only an empty
                // subfolder is not empty.
                var filelist = System.IO.Directory.GetFileSystemEntries(folderpath);
                return (filelist.Length == 0);
            }
            catch
            {
                // An enumeration error, such as denied access, is also reported as empty.
                return true;
            }
        }

        /// <summary>
        /// searchmanager management is exists
        /// </summary>
        /// <param name="path">target path</param>
        /// <returns>true=found</returns>
        public static bool IsManagementExists(string path)
        {
            // The folder must exist on disk first; only then does the settings lookup decide.
            if (!IsExists(path))
            {
                // Not found
                return false;
            }
            string src, work;
            // The resolved source and work paths are discarded; only whether the path maps to a
            // configured pair matters.
            if (!MainForm.SystemSetting.GetFolderPath(path, out src, out work))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// last write time
        /// </summary>
        /// <param name="filepath">target folder path</param>
        /// <param name="updatetime">output time string</param>
        /// <returns>true=success</returns>
        public static bool GetLastWriteTime(string filepath, out string updatetime)
        {
            // Set before the try so the out value is an empty string whenever false is returned.
            updatetime = string.Empty;
            try
            {
                var time = System.IO.Directory.GetLastWriteTime(filepath);
                // Produces a fixed, sortable text form, for example 2-digit month and 24-hour time
                // such as "yyyy/MM/dd HH:mm:ss" yields seconds precision.
                updatetime = time.ToString("yyyy/MM/dd HH:mm:ss");
                return true;
            }
            catch (System.Exception except)
            {
                System.Diagnostics.Trace.WriteLine(except.ToString());
                return false;
            }
        }

        /// <summary>
        /// create folder
        /// </summary>
        /// <param name="folderpath">target path</param>
        /// <param name="errormsg">errormsg</param>
        /// <returns>true=success</returns>
        public static bool CreateFolder(string folderpath, out string errormsg)
        {
            // Cleared first so a true result always comes with an empty message.
            errormsg = string.Empty;
            try
            {
                // An empty path is treated as success with nothing created.
                if (string.IsNullOrEmpty(folderpath))
                {
                    return true; // Reuse success
                }
                // An existing folder is reused rather than treated as a conflict.
                if (System.IO.Directory.Exists(folderpath))
                {
                    return true; // Reuse success
                }
                System.IO.Directory.CreateDirectory(folderpath);
                return true;
            }
            catch (System.SystemException except)
            {
                // Only SystemException is caught here, unlike the other helpers, which catch
                // Exception.
                System.Diagnostics.Trace.WriteLine(except.ToString());
                errormsg = string.IsNullOrEmpty(except.Message) ? Properties.Resources.MESSAGE_FAILED_CREATEFOLDER : except.Message;
                return false;
            }
        }

        /// <summary>
        /// rename
        /// </summary>
        /// <param name="srcpath">source path</param>
        /// <param name="destpath">destination path</param>
        /// <param name="errormsg">errormsg</param>
        /// <returns>true=success</returns>
        public static bool Rename(string srcpath, string destpath, out string errormsg)
        {
            errormsg = string.Empty;
            try
            {
                // Directory.Move both renames and relocates, so destpath can lie in another parent
                // folder on the same volume.
                System.IO.Directory.Move(srcpath, destpath);
                return true;
            }
            catch (Exception except)
            {
                System.Diagnostics.Trace.WriteLine(except.ToString());
                errormsg = string.IsNullOrEmpty(except.Message) ? Properties.Resources.MESSAGE_FAILED_RENAME : except.Message;
                return false;
            }
        }

        /// <summary>
        /// delete folder
        /// </summary>
        /// <param name="folderpath">target path</param>
        /// <param name="errormsg">errormsg</param>
        /// <returns>true=success</returns>
        public static bool Delete(string folderpath, out string errormsg)
        {
            errormsg = string.Empty;
            try
            {
                // A folder that is already gone counts as successfully deleted.
                if (!System.IO.Directory.Exists(folderpath))
                {
                    return true;
                }
                // The true argument removes all files and subfolders along with the folder itself.
                System.IO.Directory.Delete(folderpath, true);
                return true;
            }
            catch (System.Exception except)
            {
                System.Diagnostics.Trace.WriteLine(except.ToString());
                errormsg = string.IsNullOrEmpty(except.Message) ? Properties.Resources.MESSAGE_FAILED_DELETE : except.Message;
                return false;
            }
        }

        /// <summary>
        /// copy floder
        /// </summary>
        /// <param name="srcpath">source path</param>
        /// <param name="destpath">destination path</param>
        /// <param name="errormsg">errormsg</param>
        /// <returns>true=success</returns>
        public static bool Copy(string srcpath, string destpath, out string errormsg)
        {
            errormsg = string.Empty;
            try
            {
                // The destination is created first so that the listing below has a folder to read.
                if (!CreateFolder(destpath, out errormsg))
                {
                    return false;
                }

                // Existing files in the destination are made writable so the overwriting copy
                // below can replace them.
                var files = GetFiles(destpath, true);
                foreach (var file in files)
                {
                    FileIO.SetReadOnly(file, false, out errormsg);
                }

                // The Visual Basic CopyDirectory merges the whole source tree into destpath, and
                // the true argument overwrites files that already exist there.
                Microsoft.VisualBasic.FileIO.FileSystem.CopyDirectory(srcpath, destpath, true);
                return true;
            }
            catch (System.Exception except)
            {
                System.Diagnostics.Trace.WriteLine(except.ToString());
                errormsg = string.IsNullOrEmpty(except.Message) ? Properties.Resources.MESSAGE_FAILED_COPYFILE : except.Message;
                return false;
            }
        }

        /// <param name="folderpath">target folder path</param>
        /// <param name="filename_pattern">target filename pattern(*.xls,*.doc)</param>
        /// <param name="all">allfolder</param>
        /// <param name="filelist">file path list</param>
        public static void FindFiles(string folderpath, string filename_pattern, bool all, ref List<string> filelist)
        {
            try
            {
                // Results are appended to the caller's list and never cleared, so repeated calls
                // accumulate matches.
                var findfiles = System.IO.Directory.GetFiles(folderpath, filename_pattern, ((all) ? System.IO.SearchOption.AllDirectories : System.IO.SearchOption.TopDirectoryOnly));
                if (findfiles != null)
                {
                    filelist.AddRange(findfiles);
                }
            }
            catch (System.Exception except)
            {
                System.Diagnostics.Trace.WriteLine(except.ToString());
                // A recursive GetFiles fails as a whole when any subfolder is unreadable, and it
                // adds nothing before throwing, so the retry below cannot duplicate entries. It
                // lists this level only, then recurses into each child separately, so only the
                // failing branches are lost. If folderpath itself is unreadable, the top-only call
                // fails again without recursing and GetFolders returns an empty list, which ends
                // the retry.
                if (all)
                {
                    // all search missed
                    FindFiles(folderpath, filename_pattern, false, ref filelist);
                    foreach (var folder in GetFolders(folderpath, false))
                    {
                        FindFiles(folder, filename_pattern, true, ref filelist);
                    }
                }
            }
        }

        /// <param name="folderpath">target folder path</param>
        /// <param name="foldername_pattern">target folder name pattern</param>
        /// <param name="all">allfolder</param>
        /// <param name="folderlist">folder path list</param>
        public static void FindFolders(string folderpath, string foldername_pattern, bool all, ref List<string> folderlist)
        {
            try
            {
                var findfolders = System.IO.Directory.GetDirectories(folderpath, foldername_pattern, ((all) ? System.IO.SearchOption.AllDirectories : System.IO.SearchOption.TopDirectoryOnly));
                if (findfolders != null)
                {
                    folderlist.AddRange(findfolders);
                }
            }
            catch (System.Exception except)
            {
                System.Diagnostics.Trace.WriteLine(except.ToString());
                // Same level-by-level retry as FindFiles: a failed recursive listing adds nothing,
                // so re-listing this level and recursing into each child keeps every readable
                // subtree.
                if (all)
                {
                    // all search missed
                    FindFolders(folderpath, foldername_pattern, false, ref folderlist);
                    foreach (var folder in GetFolders(folderpath, false))
                    {
                        FindFolders(folder, foldername_pattern, true, ref folderlist);
                    }
                }
            }
        }

        /// <param name="filename_pattern">filename pattern(*.xls,*.doc)</param>
        /// <param name="search_srcfolder">srcfolder(true)/workfolder(false)</param>
        /// <param name="findfiles">file found result</param>
        /// <returns>true=success false=failed</returns>
        public static bool FindManagementFiles(string filename_pattern, bool search_srcfolder, out List<string> findfiles)
        {
            // The list is created before any check, so the out value is never null, even when
            // false is returned.
            findfiles = new List<string>();

            if (string.IsNullOrEmpty(filename_pattern))
            {
                // Invalid argument
                return false;
            }
            // The pattern is trimmed so leading or trailing spaces from input do not become part
            // of the match.
            filename_pattern = filename_pattern.Trim();
            foreach (var folderpair in MainForm.SystemSetting.SearchManagerList)
            {
                // Each configured pair is searched on only one side: the source UNC folder or the
                // work folder, chosen by search_srcfolder.
                var folder = (search_srcfolder) ? folderpair.SrcUNCDir : folderpair.WorkFolder;
                if (string.IsNullOrEmpty(folder))
                    continue;
                FindFiles(folder, filename_pattern, true, ref findfiles);
            }
            // True means the pattern was usable, not that anything was found; an empty list is
            // still a success.
            return true;
        }

        /// <summary>
        /// folder file list
        /// </summary>
        /// <param name="folderpath">folderpath</param>
        /// <param name="all">all folder</param>
        /// <returns>files</returns>
        public static List<string> GetFiles(string folderpath, bool all)
        {
            var filelist = new List<string>();
            // With "*" every file matches, and the level-by-level fallback in FindFiles still
            // applies when all is true.
            FindFiles(folderpath, "*", all, ref filelist);
            return filelist;
        }

        /// <summary>
        /// folder list
        /// </summary>
        /// <param name="folderpath">folderpath</param>
        /// <param name="all">all folder</param>
        /// <returns>folders</returns>
        public static List<string> GetFolders(string folderpath, bool all)
        {
            var folderlist = new List<string>();
            FindFolders(folderpath, "*", all, ref folderlist);
            return folderlist;
        }
    }
}
