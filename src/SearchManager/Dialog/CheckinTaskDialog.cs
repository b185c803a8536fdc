/*
 * Checks in the listed work files. ShowOptionDialog asks once for the options and the comment and
 * saves the answers in the user settings, unless the user turned the form off. OperateFile then
 * checks in each file and throws on the first failure, which ends the batch in ManageTaskDialog's
 * loop.
 */
using System;

using SearchManager.ManageData;

namespace SearchManager.Dialog
{
    /// <summary>
    /// Check-in of the listed work files: asks once whether to keep them checked out and for the
    /// comment, then copies each back to its source file.
    /// </summary>
    public class CheckinTaskDialog : ManageTaskDialog
    {
        protected override bool ShowOptionDialog(string srcpath, string workpath)
        {
            // When an earlier "don't show again" set Hide_Checkin, the form is skipped and the
            // saved options are used as they are.
            if (MainForm.UserSetting.Hide_Checkin)
            {
                return true;
            }

            using (Form.CheckoutForm form = new Form.CheckoutForm(true))
            {
                form.SrcFolder = srcpath;
                form.WorkFolder = workpath;
                form.ReferenceFile = MainForm.UserSetting.ReferenceFile;
                form.LinkFile = MainForm.UserSetting.LinkFile;
                form.KeepCheckout = MainForm.UserSetting.KeepCheckout;
                form.Comment = MainForm.UserSetting.Comment_Checkin;
                // Any answer other than OK cancels the whole check-in, and none of the form's
                // values are saved.
                if (form.ShowDialog(MainForm.Instance) != System.Windows.Forms.DialogResult.OK)
                {
                    return false;
                }
                MainForm.UserSetting.ReferenceFile = form.ReferenceFile;
                MainForm.UserSetting.LinkFile = form.LinkFile;
                MainForm.UserSetting.KeepCheckout = form.KeepCheckout;
                MainForm.UserSetting.Comment_Checkin = form.Comment;
                // Unchecking ShowAgain sets Hide_Checkin, so later check-ins skip this form.
                MainForm.UserSetting.Hide_Checkin = !form.ShowAgain;
                return true;
            }
        }

        /// <summary>
        /// ManageTaskDialog passes this value to ReferenceTaskDialog when it gathers the referenced
        /// and linked files.
        /// </summary>
        protected override bool Src
        {
            get { return false; }
        }

        protected override string InstructionText
        {
            get { return Properties.Resources.FORMTITLE_CHECKIN; }
        }

        /// <summary>
        /// A null entry is skipped without error. A false from Checkin throws, which stops the
        /// remaining files.
        /// </summary>
        protected override void OperateFile(Data data)
        {
            if (data != null && !data.Checkin())
            {
                throw new Exception(Properties.Resources.MESSAGE_ERROR_RUNTIME);
            }
        }
    }
}
