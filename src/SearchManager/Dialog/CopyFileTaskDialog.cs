/*
 * Builds the source and destination pairs for a copy, choosing a free name in the destination
 * folder for each item. It then copies each item as a folder or as a file.
 */
using System.IO;

using SearchManager.Common;

namespace SearchManager.Dialog
{
    /// <summary>
    /// Copies files and folders into a folder; a name already there gets a number, as "name (2).ext".
    /// </summary>
    public class CopyFileTaskDialog : FileTaskDialog
    {
        public void SetPathList(string[] srcPaths, string destFolder)
        {
            foreach (string src in srcPaths)
            {
                // The trailing separator is trimmed so that a folder path such as "C:\a\b\" yields
                // the name "b".
                string name = Utility.GetName(src.TrimEnd('\\', '/'));
                string dest = Utility.CombinePath(destFolder, name);
                // If "part.sldprt" is taken, the loop tries "part (2).sldprt", then "part
                // (3).sldprt", until neither a file nor a folder has that name.
                for (int i = 2; FileIO.IsExists(dest) || FolderIO.IsExists(dest); i++)
                    dest = Utility.CombinePath(destFolder, string.Format("{0} ({1}){2}", Path.GetFileNameWithoutExtension(name), i, Path.GetExtension(name)));
                _pathlist.Add(new System.Collections.Generic.KeyValuePair<string, string>(src, dest));
            }
        }

        protected override string InstructionText { get { return Properties.Resources.DIALOG_COPYFILE_CAPTION; } }

        protected override string SuccessText { get { return Properties.Resources.MESSAGE_SUCCESS_COPY; } }

        protected override bool OperatePath(string srcpath, string destpath, out string error)
        {
            // A source that exists as a folder is copied as a folder. Anything else is copied as a
            // file.
            return FolderIO.IsExists(srcpath) ? FolderIO.Copy(srcpath, destpath, out error) : FileIO.Copy(srcpath, destpath, out error);
        }
    }
}
