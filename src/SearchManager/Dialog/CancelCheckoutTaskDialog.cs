using System;

using SearchManager.ManageData;

namespace SearchManager.Dialog
{
    /// <summary>
    /// Releases the check-out of the listed source files; the source and work files stay as they are.
    /// </summary>
    public class CancelCheckoutTaskDialog : ManageTaskDialog
    {
        protected override string InstructionText
        {
            get { return Properties.Resources.FORMTITLE_CANCELCHECKOUT; }
        }

        protected override void OperateFile(Data data)
        {
            if (data != null && !data.CancelCheckout())
            {
                throw new Exception(Properties.Resources.MESSAGE_ERROR_RUNTIME);
            }
        }
    }
}
