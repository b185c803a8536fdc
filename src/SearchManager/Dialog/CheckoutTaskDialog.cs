/*
 * Adds checkout to the task dialog. Before any work starts, it can show a checkout options form
 * filled from the user settings. When that form is confirmed, the choices are written back to the
 * settings. Each item is then checked out, and a failed checkout throws an exception carrying the
 * runtime error message.
 */
using System;

namespace SearchManager.Dialog
{
    public class CheckoutTaskDialog : ManageTaskDialog
    {
        protected override bool ShowOptionDialog(string srcpath, string workpath)
        {
            // When the user has turned the prompt off, the stored settings are used and the form
            // is not shown.
            if (MainForm.UserSetting.Hide_Checkout)
            {
                return true;
            }

            using (Form.CheckoutForm actf = new SearchManager.Form.CheckoutForm())
            {
                actf.SrcFolder = srcpath;
                actf.WorkFolder = workpath;
                actf.ReferenceFile = MainForm.UserSetting.ReferenceFile;
                actf.LinkFile = MainForm.UserSetting.LinkFile;
                actf.Copy = MainForm.UserSetting.Copy;
                actf.Comment = MainForm.UserSetting.Comment_Checkout;

                if (actf.ShowDialog(MainForm.Instance) == System.Windows.Forms.DialogResult.OK)
                {
                    MainForm.UserSetting.ReferenceFile = actf.ReferenceFile;
                    MainForm.UserSetting.LinkFile = actf.LinkFile;
                    MainForm.UserSetting.Copy = actf.Copy;
                    MainForm.UserSetting.Comment_Checkout = actf.Comment;
                    // Clearing ShowAgain sets Hide_Checkout, so later checkouts skip the form.
                    MainForm.UserSetting.Hide_Checkout = !(actf.ShowAgain);
                    return true;
                }
            }
            // Any result other than OK returns false and leaves the settings unchanged.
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
                return SearchManager.Properties.Resources.FORMTITLE_CHECKOUT;
            }
        }

        protected override void OperateFile(ManageData.Data data)
        {
            // Null items are skipped without error.
            if (data == null)
            {
                return;
            }

            if (!data.Checkout())
            {
                throw new Exception(Properties.Resources.MESSAGE_ERROR_RUNTIME);
            }
        }
    }
}
