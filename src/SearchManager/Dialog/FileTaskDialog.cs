/*
 * Runs a copy or move batch on the base dialog's worker. A subclass fills _pathlist with source
 * and destination pairs and supplies OperatePath and SuccessText, and the pairs are processed in
 * order. Each outcome is stored on the managed data at the destination after a success, or at the
 * source after a failure, and that item is added to the Result list. The batch returns true only
 * when every pair's destination was recorded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

using SearchManager.Common;
using SearchManager.ManageData;

namespace SearchManager.Dialog
{
    /// <summary>
    /// Copy or move of files and folders (pairs of source and destination path); each result is
    /// listed on the Result tab under the path it ends up at.
    /// </summary>
    public class FileTaskDialog : BaseTaskDialog
    {
        /// <summary>
        /// Pairs in the order they are processed. A duplicate pair is processed twice.
        /// </summary>
        protected List<KeyValuePair<string, string>> _pathlist = new List<KeyValuePair<string, string>>();
        /// <summary>
        /// Destinations of the pairs that succeeded, in processing order.
        /// </summary>
        protected List<string> _destpaths = new List<string>();

        /// <summary>
        /// Checks that the destination folder and the sources exist and that no folder goes into
        /// itself; shows a warning and returns false otherwise.
        /// </summary>
        public static bool Check(string[] srcPaths, string destFolder)
        {
            string message = null;
            // A missing destination folder is reported before any source is checked.
            if (!FolderIO.IsExists(destFolder))
                message = string.Format(Properties.Resources.MESSAGE_NOTEXISTS_FOLDER, destFolder);
            foreach (string src in srcPaths)
            {
                // The trailing separator is trimmed so that "C:\a\" compares as "C:\a".
                string folder = src.TrimEnd('\\', '/');
                // Only the first problem found is shown.
                if (message != null)
                    break;
                if (!FileIO.IsExists(src) && !FolderIO.IsExists(src))
                    message = string.Format(Properties.Resources.MESSAGE_NOTEXISTS_FILE, src);
                else if (FolderIO.IsExists(src) && (string.Compare(destFolder, folder, true) == 0
                    || destFolder.StartsWith(folder + "\\", StringComparison.OrdinalIgnoreCase)
                    || destFolder.StartsWith(folder + "/", StringComparison.OrdinalIgnoreCase)))
                    message = string.Format(Properties.Resources.MESSAGE_PASTE_SUBFOLDER, src);
            }
            if (message == null)
                return true;
            MessageTaskDialog.ShowWarningMessage(MainForm.Instance, message);
            return false;
        }

        /// <summary>
        /// The paths the items now have; empty before Show.
        /// </summary>
        public string[] GetDestPaths()
        {
            return _destpaths.ToArray();
        }

        protected virtual bool OperatePath(string srcpath, string destpath, out string error)
        {
            error = string.Empty;
            return false;
        }

        protected virtual string SuccessText { get { return string.Empty; } }

        protected override void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = false;
            BackgroundWorker worker = sender as BackgroundWorker;
            for (int i = 0; i < _pathlist.Count; i++)
            {
                string src = _pathlist[i].Key, dest = _pathlist[i].Value, error;
                // Progress is reported before each item. With 4 pairs the bar reads 25, 50, 75 and
                // 100.
                worker.ReportProgress((i + 1) * 100 / _pathlist.Count, ProgressStatus.CreateProgress(src));
                bool done;
                try
                {
                    // An exception counts as a failure and carries its message, so the remaining
                    // pairs still run.
                    done = OperatePath(src, dest, out error);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.ToString());
                    done = false;
                    error = ex.Message;
                }
                // After a success the item exists at its destination, so the managed data is
                // looked up there.
                Data data = MainForm.ManageData.GetDataEx(done ? dest : src);
                if (data == null)
                    continue;
                data.InitResult();
                data.Result.Status = done ? eResultStatus.eSuccess : eResultStatus.eError;
                // A success shows SuccessText. A failure shows the error from OperatePath or from
                // the exception.
                data.Result.Text = done ? SuccessText : error;
                MainForm.Instance.AddResultList(data.SrcPath);
                if (done)
                    _destpaths.Add(dest);
            }
            // With an empty list the loop does not run and the result is true (0 equals 0).
            e.Result = _destpaths.Count == _pathlist.Count;
        }
    }
}
