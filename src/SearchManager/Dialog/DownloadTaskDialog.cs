/*
 * Runs downloads through the shared task dialog: before the run it may ask for download options,
 * and for each item it calls Data.Download. The options form is prefilled from
 * MainForm.UserSetting and written back on OK. Clearing ShowAgain sets Hide_Download, so later
 * downloads skip the form.
 */
using System;
using System.Windows.Forms;

using SearchManager.Common;
using SearchManager.ManageData;
using SearchManager.Form;
using ResourceProp = SearchManager.Properties.Resources;

namespace SearchManager.Dialog
{
    public class DownloadTaskDialog : ManageTaskDialog
    {
        #region Constructor
        public DownloadTaskDialog()
        {
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Cancelling returns false. OK stores the reference, link and write choices, where
        /// WriteFile is the inverse of Readonly in both directions.
        /// </summary>
        protected override bool ShowOptionDialog(string srcpath, string workpath)
        {
            if (MainForm.UserSetting.Hide_Download)
            {
                return true;//showoptionがfalseだとメイン強制ロックになるので、常にtrue
            }
            using (DownloadForm form = new DownloadForm())
            {
                form.SrcFolder = srcpath;
                form.WorkFolder = workpath;

                form.ReferenceFile = MainForm.UserSetting.ReferenceFile;
                form.LinkFile = MainForm.UserSetting.LinkFile;
                form.WriteFile = !MainForm.UserSetting.Readonly;
                if (form.ShowDialog(MainForm.Instance) == DialogResult.OK)
                {
                    MainForm.UserSetting.ReferenceFile = form.ReferenceFile;
                    MainForm.UserSetting.LinkFile = form.LinkFile;
                    MainForm.UserSetting.Readonly = !form.WriteFile;
                    MainForm.UserSetting.Hide_Download = !form.ShowAgain;
                    return true;
                }
            }
            return false;
        }

        protected override bool Src
        {
            get
            {
                return true;
            }
        }

        protected override string InstructionText
        {
            get
            {
                return ResourceProp.FORMTITLE_DOWNLOAD;
            }
        }

        /// <summary>
        /// A null item is skipped. A failed download becomes an exception carrying the generic
        /// runtime error message, so the base dialog sees the failure only through the throw.
        /// </summary>
        protected override void OperateFile(Data data)
        {
            if (data == null) return;
            if (!data.Download())
            {
                throw new Exception(ResourceProp.MESSAGE_ERROR_RUNTIME);
            }
        }

        #endregion
    }
}
