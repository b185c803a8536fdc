/*
 * Deletes a list of paths on a background worker while a task dialog shows progress. SetFileList
 * fills the list before the work starts. DoWork then goes through the list in order: it resets
 * each known item's result and adds the item to the main form's result list. It reports a
 * percentage with the path and deletes the item. ProgressChanged copies that path and percentage
 * into the dialog. The work stops at the first failed delete, which leaves the worker's result
 * false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

using Microsoft.WindowsAPICodePack.Dialogs;
using SearchManager.Common;
using SearchManager.ManageData;

namespace SearchManager.Dialog
{
    // --------------------------
    //Input
    //   list of path
    //Action
    //   delete job
    // --------------------------
    public class DeleteFileTaskDialog : BaseTaskDialog
    {
        //-----
        //Member
        protected List<string> _filelist = new List<string>();

        /// <summary>
        /// Appends rather than replaces, so two calls build up both arrays, and duplicate paths are
        /// kept.
        /// </summary>
        public void SetFileList(string[] src) { _filelist.AddRange(src); }

        //-----
        //Abstract
        protected override string InstructionText { get { return String.Format(Properties.Resources.DIALOG_DELETEFILE_CAPTION, _filelist.Count); } }
        protected override TaskDialogProgressBarState ProgressBarState
        {
            get
            {
                // With zero or one file a percentage tells little, so the bar animates instead of
                // filling.
                if (_filelist.Count <= 1)
                    return TaskDialogProgressBarState.Marquee;
                else
                    return TaskDialogProgressBarState.Normal;
            }
        }
        protected override void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Stays false unless every path is either skipped or deleted; any early return below
            // keeps it false.
            e.Result = false;

            BackgroundWorker bw = sender as BackgroundWorker;

            // Initialize
            int progress = 0;
            foreach (string path in _filelist)
            {
                if (String.IsNullOrEmpty(path))
                    continue;

                Data data = MainForm.ManageData.GetData(path);
                if (data == null)
                    continue;
                data.InitResult();
                MainForm.Instance.AddResultList(data.SrcPath);

                // Skipped entries do not move the counter, so the last report can end below 100:
                // with 4 paths and one unknown, it is 3*100/4 = 75. The pre-increment makes the
                // first item report 25, not 0.
                int percent = (++progress * 100) / _filelist.Count;
                bw.ReportProgress(percent, ProgressStatus.CreateProgress(path));

                if (data.DataType == eDataType.eFolder)
                {
                    FolderIO.GetFiles(path, true);
                    // A failed folder delete ends the whole job at this item; the remaining paths
                    // are left untouched.
                    if (data.Delete())
                        continue;
                    else
                        return;
                }
                else
                {
                    if (data.Delete() == false)
                        return;
                }
            }
            
            e.Result = true;
        }
        protected override void bgWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            ProgressStatus state = e.UserState as ProgressStatus;
            if (state == null)
                return;

            try
            {
                // _dialog can be gone if the dialog closed while the worker was still reporting.
                if (_dialog == null)
                    return;
                switch (state.Status)
                {
                    // 処理中
                    case ProgressStatus.eStatus.eProgress:
                        _dialog.Text = state.Value;
                        _dialog.ProgressBar.Value = e.ProgressPercentage;
                        _dialog.ProgressBar.State = TaskDialogProgressBarState.Normal;
                        break;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }
    }

}
