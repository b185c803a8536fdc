/*
 * Represents one managed folder as a Data item and answers its queries by reading the file system
 * through FolderIO at the moment they are asked. SrcPath is the watched source folder and WorkPath
 * its paired work folder, and most file listings are filtered with Utility.IsSupported so that
 * only included file types count. Recursive checks such as IsExistsUsed and UpdateReferencePath
 * look up each file's own data object in MainForm.ManageData and delegate to it. Open, Rename,
 * Delete and ShowProperty first reset the shared result through InitResult, and the first three
 * report failures in result.Status and result.Text.
 */
using System;
using System.Collections.Generic;

using SearchManager.Common;

namespace SearchManager.ManageData
{
    /// <summary>
    /// folder object
    /// </summary>
    public class Folder : Data
    {
        protected volatile bool cache_loaded = false;
        protected volatile bool cache_saved = false;

        /// <summary>
        /// Folder
        /// </summary>
        public Folder()
        {
        }

        /// <summary>
        /// Folder
        /// </summary>
        /// <param name="path">folder path</param>
        public Folder(string path)
            : base(path)
        {
        }

        public override eDataType DataType 
        { 
            get { return eDataType.eFolder; }
        }

        /// <summary>
        /// file list
        /// </summary>
        public List<string> SubFiles
        {
            get
            {
                // Only the folder's own level is listed; files in subfolders belong to the child
                // Folder objects.
                var sublist = FolderIO.GetFiles(SrcPath, false);
                sublist.RemoveAll(path => Utility.IsSupported(path) != eExcludeType.eInclude);
                return sublist;
            }
        }

        /// <summary>
        /// folder list
        /// </summary>
        public List<string> SubFolders
        {
            get
            {
                return FolderIO.GetFolders(SrcPath, false);
            }
        }

        public override bool Exists
        {
            get
            {
                return FolderIO.IsExists(SrcPath);
            }
        }

        public override bool IsExistsMgr
        {
            get
            {
                // Check src
                if (FolderIO.IsManagementExists(SrcPath))
                {
                    return true;
                }
                // The folder counts as managed if either its source path or its work path maps to
                // a configured pair.
                if (FolderIO.IsManagementExists(WorkPath))
                {
                    return true;
                }
                return false;
            }
        }

        public override bool IsExistsUsed
        {
            get
            {
                // Searches recursively, so a used file anywhere below this folder marks the folder
                // as used. GetData adds paths it does not track yet; a null (on an error) is skipped.
                var filelist = FolderIO.GetFiles(SrcPath, true);
                filelist.RemoveAll(path => Utility.IsSupported(path) != eExcludeType.eInclude);
                foreach (var file in filelist)
                {
                    var data = MainForm.ManageData.GetData(file);
                    if ((data != null) && data.IsExistsUsed)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public override bool IsCheckout
        {
            get
            {
                var filelist = new List<string>();
                // Each match is a companion file whose name is a source file's full name with the
                // management extension appended.
                FolderIO.FindFiles(SrcPath, string.Format("*{0}", Properties.Resources.SEARCHMGR_EXTNAME), true, ref filelist);
                foreach (var file in filelist)
                {
                    // Stripping the extension's length recovers the source file path; for example,
                    // a 20-character match with a 4-character extension gives its first 16
                    // characters.
                    var src_file = file.Substring(0, (file.Length - Properties.Resources.SEARCHMGR_EXTNAME.Length));
                    if (FileIO.IsExists(src_file))
                    {
                        var prop = new SearchManagerPropertyMgr();
                        // The folder counts as checked out as soon as one source file's loaded
                        // properties say so; files whose properties fail to load are skipped.
                        if (prop.Load(src_file) && prop.IsCheckout)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        public override bool Updated
        {
            set
            {
                // Marking the folder as updated clears cache_saved, and marking it not updated
                // sets it.
                this.cache_saved = !value;
            }
        }

        public override void ClearData()
        {
            this.cache_loaded = true;
        }

        /// <param name="srcfolder">true=folder(src)/false=work(store)</param>
        public override List<string> GetRelationalFileList(bool srcfolder)
        {
            var filelist = FolderIO.GetFiles(srcfolder ? SrcPath : WorkPath, false);
            filelist.RemoveAll(path => Utility.IsSupported(path) != eExcludeType.eInclude);
            return filelist;
        }

        /// <param name="src">true=src/false=work</param>
        /// <returns>open/notop</returns>
        public override bool Open(bool src)
        {
            InitResult();

            if (IsInvalid)
            {
                Dialog.MessageTaskDialog.ShowErrorMessage(MainForm.Instance, string.Format(Properties.Resources.MESSAGE_ERROR_EXECMGRDATA, ""));
                return false;
            }
            // The work side can be opened only when IsWorkFolder holds; the source side has no
            // such check.
            if (!src && !IsWorkFolder)
            {
                Dialog.MessageTaskDialog.ShowErrorMessage(MainForm.Instance, string.Format(Properties.Resources.MESSAGE_ERROR_NOTWORKFOLDER, ""));
                return false;
            }
            var realpath = GetRealPath(src);
            string errormsg;
            // The work folder is created on demand, so opening the work side of a new pair does
            // not fail just because the folder is missing.
            if (!src && !FolderIO.CreateFolder(realpath, out errormsg))
            {
                result.Status = eResultStatus.eError;
                result.Text = errormsg;
                return false;
            }
            try
            {
                // Starting a process with a folder path asks the Windows shell to open that
                // folder.
                System.Diagnostics.Process.Start(realpath);
                return true;
            }
            catch (SystemException except)
            {
                System.Diagnostics.Trace.WriteLine(except.ToString());
                result.Status = eResultStatus.eError;
                result.Text = except.Message;
                return false;
            }
        }

        /// <param name="src">true=src/false=work</param>
        /// <returns>open/notop</returns>
        public override bool OpenFolder(bool src)
        {
            return Open(src);
        }

        /// <summary>
        /// rename
        /// </summary>
        /// <param name="newname">newname</param>
        /// <param name="withUsedFile">IsExistsUsed=true</param>
        public override bool Rename(string newname, bool withUsedFile)
        {
            InitResult();
            if (newname.Length == 0)
            {
                result.Status = eResultStatus.eError;
                result.Text = Properties.Resources.MESSAGE_FAILED_FOLDERNAME;
                return false;
            }
            // The new name is resolved against the parent's source folder, so a rename never moves
            // the folder to another parent.
            var newpath = Utility.CombinePath(Parent.SrcPath, newname);
            if (newpath.Length == 0)
            {
                result.Status = eResultStatus.eError;
                result.Text = Properties.Resources.MESSAGE_FAILED_FOLDERPATH;
                return false;
            }
            // The comparison ignores case, so a name that differs only in letter case is rejected
            // as an existing folder.
            if (string.Compare(SrcPath, newpath, true) == 0)
            {
                result.Status = eResultStatus.eError;
                result.Text = string.Format(Properties.Resources.MESSAGE_EXISTS_FOLDER, Parent.SrcPath, "");
                return false;
            }
            var oldpath = SrcPath;
            // When used files are requested and the folder holds any file at any depth, the move
            // dialog performs the rename; otherwise a plain directory rename is done.
            if (withUsedFile && (FolderIO.GetFiles(oldpath, true).Count > 0))
            {
                using (var dialog = new Dialog.MoveFileTaskDialog())
                {
                    dialog.SetRenamePath(SrcPath, newpath);
                    dialog.Show(MainForm.Instance);
                }
            }
            else
            {
                string errormsg;
                if (!FolderIO.Rename(SrcPath, newpath, out errormsg))
                {
                    result.Status = eResultStatus.eError;
                    result.Text = errormsg;
                    return false;
                }
            }
            string _srcpath, _workpath;
            // The stored paths are re-resolved from the new location, which also recomputes the
            // paired work path; if the lookup fails, both fields keep their old values.
            if (MainForm.SystemSetting.GetFolderPath(newpath, out _srcpath, out _workpath))
            {
                this.srcpath = _srcpath;
                this.workpath = _workpath;
            }
            return true;
        }

        /// <param name="oldThisPath">old</param>
        public override void UpdateReferencePath(string oldThisPath)
        {
            // Runs after the folder has moved: each file is found under the new SrcPath and its
            // old path is rebuilt under oldThisPath. For example, with SrcPath "D:\new",
            // oldThisPath "D:\old" and a file "D:\new\sub\a.xls", the remainder "\sub\a.xls" is
            // combined with "D:\old".
            var filelist = FolderIO.GetFiles(SrcPath, true);
            filelist.RemoveAll(path => Utility.IsSupported(path) != eExcludeType.eInclude);
            foreach (var file in filelist)
            {
                var data = MainForm.ManageData.GetData(file);
                if (data != null)
                {
                    data.UpdateReferencePath(Utility.CombinePath(oldThisPath, data.SrcPath.Substring(SrcPath.Length)));
                }
            }
        }

        /// <returns>delete/faileddelete</returns>
        public override bool Delete()
        {
            InitResult();

            // A folder that is already missing counts as deleted and leaves result as InitResult
            // set it.
            if (!Common.FolderIO.IsExists(SrcPath))
            {
                // File does not exist
                return true;
            }
            string errormsg;
            if (Common.FolderIO.Delete(SrcPath, out errormsg))
            {
                result.Status = eResultStatus.eSuccess;
                // The message is appended to result.Text, not assigned.
                result.Text += Properties.Resources.MESSAGE_SUCCESS_DELETE;
                return true;
            }
            else
            {
                result.Status = eResultStatus.eError;
                result.Text += Properties.Resources.MESSAGE_FAILED_DELETE;
                return false;
            }
        }

        public override bool ShowProperty()
        {
            InitResult();
            return Utility.ShowProperties(MainForm.Instance.Handle, SrcPath);
        }
    }
}
