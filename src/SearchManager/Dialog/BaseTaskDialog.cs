using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

using Microsoft.WindowsAPICodePack.Dialogs;

namespace SearchManager.Dialog
{
    /// <summary>
    /// Progress dialog that runs one batch on a background worker: the worker starts when the
    /// dialog opens and the dialog closes when the worker ends.
    /// </summary>
    public class BaseTaskDialog : IDisposable
    {
        protected TaskDialog _dialog;
        protected BackgroundWorker _bgWorker;

        protected virtual string InstructionText { get { return string.Empty; } }

        protected virtual TaskDialogProgressBarState ProgressBarState { get { return TaskDialogProgressBarState.Normal; } }

        /// <summary>
        /// Sets e.Result to true when the whole batch went through.
        /// </summary>
        protected virtual void bgWorker_DoWork(object sender, DoWorkEventArgs e) { }

        /// <summary>
        /// Shows the path and the percentage of a ProgressStatus.
        /// </summary>
        protected virtual void bgWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            ProgressStatus status = e.UserState as ProgressStatus;
            if (_dialog == null || status == null)
                return;
            _dialog.Text = status.Value;
            _dialog.ProgressBar.Value = e.ProgressPercentage;
        }

        protected virtual void dialog_Opened(object sender, EventArgs e)
        {
            _bgWorker.RunWorkerAsync();
        }

        /// <returns>the worker's result</returns>
        public virtual bool Show(IWin32Window owner)
        {
            bool result = false;
            using (_dialog = new TaskDialog())
            using (_bgWorker = new BackgroundWorker())
            {
                _dialog.OwnerWindowHandle = owner != null ? owner.Handle : IntPtr.Zero;
                _dialog.Caption = Application.ProductName;
                _dialog.InstructionText = InstructionText;
                _dialog.ProgressBar.State = ProgressBarState;
                _dialog.Opened += dialog_Opened;
                _bgWorker.WorkerReportsProgress = true;
                _bgWorker.DoWork += bgWorker_DoWork;
                _bgWorker.ProgressChanged += bgWorker_ProgressChanged;
                _bgWorker.RunWorkerCompleted += (sender, e) =>
                {
                    if (e.Error != null)
                        Trace.WriteLine(e.Error.ToString());
                    else
                        result = e.Result as bool? ?? false;
                    _dialog.Close(TaskDialogResult.Close);
                };
                _dialog.Show();
            }
            _dialog = null;
            _bgWorker = null;
            return result;
        }

        public virtual void Dispose() { }
    }
}
