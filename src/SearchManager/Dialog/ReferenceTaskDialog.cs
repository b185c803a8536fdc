/*
 * Collects file names in a set and grows it with each entry's related and linked files, as the
 * user settings choose. Show first checks whether any listed file maps to an eSWFile entry. If
 * none does, the expansion runs at once on the calling thread with no progress reporting.
 * Otherwise the base dialog's Show takes over, and the dialog displays a marquee bar and the name
 * of the file being processed.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using SearchManager.Common;
using SearchManager.ManageData;
using SearchManager.Properties;
using Microsoft.WindowsAPICodePack.Dialogs;

namespace SearchManager.Dialog
{
    public class ReferenceTaskDialog : BaseTaskDialog
    {
        /// <summary>
        /// Names already in the set are ignored, so duplicates from several sources collapse to one
        /// entry.
        /// </summary>
        public void AddFileList(string[] files)
        {
            foreach (string file in files)
            {
                _filelist.Add(file);
            }
        }

        /// <summary>
        /// Returns the live set rather than a copy, so the caller sees every name the expansion
        /// added.
        /// </summary>
        public HashSet<string> GetFileList()
        {
            return _filelist;
        }

        /// <summary>
        /// Write-only flag that is passed unchanged to both file-list lookups in the expansion.
        /// </summary>
        public bool Src
        {
            set { _src = value; }
        }
        public override bool Show(IWin32Window owner)
        {
            bool exist = false;
            foreach (string filename in _filelist)
            {
                var data = MainForm.ManageData.GetDataEx(filename);
                if (data != null && data.DataType == eDataType.eSWFile)
                {
                    exist = true;
                    break;
                }
            }

            // Passing null, null means no worker and no event args, so progress and Result are
            // skipped.
            if (exist == false)
            {
                bgWorker_DoWork(null, null);
                return true;
            }
            return base.Show(owner);
        }

        protected override string InstructionText
        {
            get { return Resources.DIALOG_REFERENCE_CAPTION; }
        }

        protected override TaskDialogProgressBarState ProgressBarState
        {
            get { return TaskDialogProgressBarState.Marquee; }
        }

        protected override void dialog_Opened(object sender, System.EventArgs e)
        {
            _dialog.ProgressBar.State = TaskDialogProgressBarState.Marquee;
            base.dialog_Opened(sender, e);
        }

        protected override void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (e != null)
            {
                e.Result = false;
            }
            try
            {
                BackgroundWorker worker = sender as BackgroundWorker;
                // Count is read again on each pass, so names added inside the loop are processed
                // too. Because the set rejects duplicates, the loop ends once no new names appear.
                for (int i = 0; i < _filelist.Count; i++)
                {
                    string filename = _filelist.ElementAt(i);
                    if (string.IsNullOrEmpty(filename) == true)
                    {
                        continue;
                    }
                    var data = MainForm.ManageData.GetDataEx(filename);
                    // Names with no data entry, or with invalid data, add nothing to the set.
                    if (data == null || data.IsInvalid)
                    {
                        continue;
                    }

                    if (worker != null)
                        worker.ReportProgress(0, Utility.GetName(filename));

                    if (MainForm.UserSetting.ReferenceFile)
                        AddFileList(data.GetRelationalFileList(_src).ToArray());
                    if (MainForm.UserSetting.LinkFile)
                        AddFileList(data.GetLinkExtFileList(_src).ToArray());

                    if (data.DataType != eDataType.eSWFile)
                    {
                        data = data.Parent;
                    }
                }
                // Result is set only when the method runs as a worker, and the short sleep runs
                // only in that case too.
                if (e != null)
                {
                    e.Result = true;
                    Thread.Sleep(300);
                }
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        protected override void bgWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                // Progress can arrive before the dialog exists or after it is gone, so a null
                // dialog is skipped.
                if (_dialog != null)
                    _dialog.Text = e.UserState.ToString();
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        protected HashSet<string> _filelist = new HashSet<string>();
        protected bool _src = true;
    }
}
