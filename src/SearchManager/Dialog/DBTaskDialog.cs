/*
 * Clears the where-used table and then walks every file below the source folder of each configured
 * folder pair. For each CAD file it collects the external references through a new
 * SWDocumentManager and adds them under that file. The work runs on the base dialog's worker with
 * a marquee bar, so progress shows only the current path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

using Microsoft.WindowsAPICodePack.Dialogs;
using SearchManager.Common;
using SearchManager.ManageData;
using SearchManager.Manager;

namespace SearchManager.Dialog
{
    /// <summary>
    /// Rebuilds the where-used table from the references of every CAD document in the source folders.
    /// </summary>
    public class DBTaskDialog : BaseTaskDialog
    {
        protected override string InstructionText { get { return Properties.Resources.DIALOG_REFDB_CAPTION; } }

        protected override TaskDialogProgressBarState ProgressBarState { get { return TaskDialogProgressBarState.Marquee; } }

        protected override void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The result stays false if an exception ends the walk. The table then holds only the
            // files added before that point.
            e.Result = false;
            BackgroundWorker worker = sender as BackgroundWorker;
            try
            {
                ReferenceDB.Clear();
                // The loop runs over a copy of the folder pair list.
                foreach (FOLDERPAIR pair in MainForm.SystemSetting.SearchManagerList.ToArray())
                {
                    foreach (string file in FolderIO.GetFiles(pair.SrcFolder, true))
                    {
                        if (!FileIO.IsSWFile(file))
                            continue;
                        // The percentage is 0 because a marquee bar does not show progress. Only
                        // the path is displayed.
                        worker.ReportProgress(0, ProgressStatus.CreateProgress(file));
                        List<string> references = new List<string>();
                        // Each file gets its own manager, which is disposed before the next file.
                        using (SWDocumentManager manager = new SWDocumentManager())
                        {
                            manager.InitSearchFolder(true, file);
                            manager.GetAllExternalReferences(file, ref references);
                        }
                        // The file's references are added after its manager is disposed.
                        ReferenceDB.Add(file, references);
                    }
                }
                e.Result = true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }
    }
}
