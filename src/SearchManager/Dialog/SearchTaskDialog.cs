/*
 * Shows a marquee progress dialog while a search task runs, with a background worker that only
 * waits on that task. When the dialog opens, the worker is started with WaitTask as its argument.
 * DoWork then polls the task every half second until it completes or until the user's
 * SearchTimeout in seconds has passed. Reaching the timeout only stops the wait; the task itself
 * is neither cancelled nor inspected, and a missing or non-Task argument ends the wait at once.
 */
using System;
using System.Threading.Tasks;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

using Microsoft.WindowsAPICodePack.Dialogs;

namespace SearchManager.Dialog
{
    /// <summary>
    /// file serach wait(async operation)dialog
    /// </summary>
    public class SearchTaskDialog : BaseTaskDialog
    {
        /// <summary>
        /// operation task
        /// </summary>
        public Task WaitTask;

        protected override String InstructionText
        {
            get { return Properties.Resources.DIALOG_SEARCHFILE_CAPTION; }
        }

        protected override TaskDialogProgressBarState ProgressBarState
        {
            get { return TaskDialogProgressBarState.Marquee; }
        }

        protected override void dialog_Opened(object sender, EventArgs e)
        {
            _dialog.ProgressBar.State = TaskDialogProgressBarState.Marquee;

            if (_bgWorker != null)
            {
                // WaitTask is read at this point, so it has to be assigned before the dialog
                // opens; a null value makes DoWork return immediately.
                _bgWorker.RunWorkerAsync(WaitTask);
            }
        }

        protected override void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var task = e.Argument as Task;
            if (task == null)
            {
                return;
            }

            var waitsec = MainForm.UserSetting.SearchTimeout;
            var datetime = DateTime.Now;

            try
            {
                if (task.IsCompleted)
                {
                    return;
                }
                // The loop waits until the task has finished, also while it is still waiting to
                // start.
                while (!task.IsCompleted)
                {
                    // Example: with SearchTimeout set to 10, the loop checks about twenty times
                    // and leaves on the first check after more than 10 seconds have passed, so the
                    // wait can run to roughly 10.5 seconds.
                    if ((DateTime.Now - datetime).TotalSeconds > waitsec)
                    {
                        // timeout
                        break;
                    }
                    System.Threading.Thread.Sleep(500);
                }
            }
            catch (System.Exception except)
            {
                // An exception while waiting is only traced, and the worker then ends as if the
                // task had finished.
                System.Diagnostics.Trace.WriteLine(except.ToString());
            }
        }

    }
}
