using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

using SearchManager.Common;
using SearchManager.ManageData;

namespace SearchManager.Dialog
{
    /// <summary>
    /// Download, check-out, check-in and cancel: asks for the options once, adds the referenced
    /// and linked files, then runs OperateFile for each file and lists it on the Result tab.
    /// </summary>
    public class ManageTaskDialog : BaseTaskDialog
    {
        protected List<string> _filelist = new List<string>();

        public void AddFileList(string[] files)
        {
            _filelist.AddRange(files);
        }

        /// <returns>false when the user cancels the options</returns>
        protected virtual bool ShowOptionDialog(string srcpath, string workpath) { return true; }

        /// <summary>
        /// true: the listed paths are source files, false: work files.
        /// </summary>
        protected virtual bool Src { get { return true; } }

        /// <summary>
        /// Throws to end the batch.
        /// </summary>
        protected virtual void OperateFile(Data data) { }

        public override bool Show(IWin32Window owner)
        {
            // Answers to the overwrite questions of an earlier batch are not reused.
            TempSetting.Initialize();
            // A folder in the list stands for all the files below it.
            _filelist = _filelist.SelectMany(path => FolderIO.IsExists(path) ? FolderIO.GetFiles(path, true) : new List<string> { path }).ToList();
            if (_filelist.Count == 0)
                return false;

            string src, work;
            MainForm.SystemSetting.GetFolderPath(Utility.GetParentPath(_filelist[0]), out src, out work);
            if (!ShowOptionDialog(src, work))
                return false;

            using (ReferenceTaskDialog reference = new ReferenceTaskDialog())
            {
                reference.Src = Src;
                reference.AddFileList(_filelist.ToArray());
                reference.Show(owner);
                _filelist = reference.GetFileList().ToList();
            }
            return base.Show(owner);
        }

        protected override void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = false;
            BackgroundWorker worker = sender as BackgroundWorker;
            try
            {
                for (int i = 0; i < _filelist.Count; i++)
                {
                    worker.ReportProgress((i + 1) * 100 / _filelist.Count, ProgressStatus.CreateProgress(_filelist[i]));
                    Data data = MainForm.ManageData.GetDataEx(_filelist[i]);
                    if (data == null)
                        continue;
                    MainForm.Instance.AddResultList(data.SrcPath);
                    OperateFile(data);
                }
                e.Result = true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                MessageTaskDialog.ShowErrorMessage(MainForm.Instance, ex.Message);
            }
        }
    }
}
