/*
 * Builds move pairs that keep each item's name under the destination folder, or a single rename
 * pair, and then moves each item. A folder goes through FolderIO.Rename and a file through
 * FileIO.Move. After a move, the managed data at the new path receives the old path through
 * UpdateReferencePath.
 */
using System.Collections.Generic;

using SearchManager.Common;

namespace SearchManager.Dialog
{
    /// <summary>
    /// Moves files and folders into a folder, or renames one folder; the files that refer to a
    /// moved item are pointed at its new path.
    /// </summary>
    public class MoveFileTaskDialog : FileTaskDialog
    {
        public void SetPathList2(string[] srcPaths, string destFolder)
        {
            // Name clashes are not numbered here as they are for a copy. OperatePath refuses an
            // existing target.
            foreach (string src in srcPaths)
                _pathlist.Add(new KeyValuePair<string, string>(src, Utility.CombinePath(destFolder, Utility.GetName(src.TrimEnd('\\', '/')))));
        }

        public void SetRenamePath(string oldPath, string newPath)
        {
            _pathlist.Add(new KeyValuePair<string, string>(oldPath, newPath));
        }

        protected override string InstructionText { get { return Properties.Resources.DIALOG_MOVEFILE_CAPTION; } }

        protected override string SuccessText { get { return Properties.Resources.MESSAGE_SUCCESS_MOVE; } }

        protected override bool OperatePath(string srcpath, string destpath, out string error)
        {
            error = string.Empty;
            // A destination equal to the source, ignoring case, counts as success with nothing
            // done, for example when an item is moved into the folder it is already in.
            if (string.Compare(srcpath, destpath, true) == 0)
                return true;
            bool folder = FolderIO.IsExists(srcpath);
            // An existing file or folder at the target is never overwritten. The pair fails with a
            // message naming the target's parent folder.
            if (FileIO.IsExists(destpath) || FolderIO.IsExists(destpath))
            {
                error = string.Format(folder ? Properties.Resources.MESSAGE_EXISTS_FOLDER : Properties.Resources.MESSAGE_EXISTS_FILE, Utility.GetParentPath(destpath), "");
                return false;
            }
            // Whether the source is a folder is decided before the move, because the source path
            // no longer exists afterwards.
            if (!(folder ? FolderIO.Rename(srcpath, destpath, out error) : FileIO.Move(srcpath, destpath, out error)))
                return false;
            // The data is looked up at the new path, where the moved item now is.
            ManageData.Data data = MainForm.ManageData.GetDataEx(destpath);
            if (data != null)
                data.UpdateReferencePath(srcpath);
            return true;
        }
    }
}
