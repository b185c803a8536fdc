using System.Windows.Forms;

namespace SearchManager.Form
{
    /// <summary>
    /// Options of a check-out, or with checkin set of a check-in: folders, referenced and linked
    /// files, copy to the work folder (check-in: keep checked out), comment and "show again".
    /// DownloadForm is the same form without the comment.
    /// </summary>
    public class CheckoutForm : System.Windows.Forms.Form
    {
        private Label Label_SrcFolder = new Label() { AutoSize = true };
        private Label Label_WorkFolder = new Label() { AutoSize = true };
        private CheckBox CheckBox_ReferenceFile = new CheckBox() { Text = "Include the referenced files", AutoSize = true };
        private CheckBox CheckBox_LinkFile = new CheckBox() { Text = "Include the linked files", AutoSize = true };
        private CheckBox CheckBox_Copy = new CheckBox() { AutoSize = true };
        private TextBox TextBox_Comment = new TextBox() { Width = 400 };
        private CheckBox CheckBox_ShowAgain = new CheckBox() { Text = "Show this dialog next time", AutoSize = true, Checked = true };

        public CheckoutForm() : this(false) { }

        public CheckoutForm(bool checkin)
            : this(checkin ? Properties.Resources.FORMTITLE_CHECKIN : Properties.Resources.FORMTITLE_CHECKOUT,
                checkin ? "Keep the files checked out" : "Copy the files to the work folder", true) { }

        /// <summary>
        /// The form with its title, the text of the Copy box and, when comment is set, the comment box.
        /// </summary>
        protected CheckoutForm(string title, string copy, bool comment)
        {
            this.Text = title;
            this.CheckBox_Copy.Text = copy;
            Button ok = new Button() { Text = "OK", DialogResult = DialogResult.OK };
            Button cancel = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel panel = new FlowLayoutPanel() { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(8) };
            FlowLayoutPanel buttons = new FlowLayoutPanel() { AutoSize = true };
            buttons.Controls.AddRange(new System.Windows.Forms.Control[] { ok, cancel });
            panel.Controls.AddRange(new System.Windows.Forms.Control[] { Label_SrcFolder, Label_WorkFolder, CheckBox_ReferenceFile, CheckBox_LinkFile, CheckBox_Copy });
            if (comment)
                panel.Controls.AddRange(new System.Windows.Forms.Control[] { new Label() { Text = "Comment:", AutoSize = true }, TextBox_Comment });
            panel.Controls.AddRange(new System.Windows.Forms.Control[] { CheckBox_ShowAgain, buttons });
            this.Controls.Add(panel);
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = this.MinimizeBox = this.ShowIcon = this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.AcceptButton = ok;
            this.CancelButton = cancel;
        }

        public string SrcFolder { set { Label_SrcFolder.Text = Properties.Resources.TEXT_SRCFOLDER + ": " + value; } }

        public string WorkFolder { set { Label_WorkFolder.Text = Properties.Resources.TEXT_WORKFOLDER + ": " + value; } }

        public bool ReferenceFile { get { return CheckBox_ReferenceFile.Checked; } set { CheckBox_ReferenceFile.Checked = value; } }

        public bool LinkFile { get { return CheckBox_LinkFile.Checked; } set { CheckBox_LinkFile.Checked = value; } }

        public bool Copy { get { return CheckBox_Copy.Checked; } set { CheckBox_Copy.Checked = value; } }

        /// <summary>
        /// The check-in's "keep checked out" (the same box as Copy).
        /// </summary>
        public bool KeepCheckout { get { return Copy; } set { Copy = value; } }

        public string Comment { get { return TextBox_Comment.Text; } set { TextBox_Comment.Text = value; } }

        public bool ShowAgain { get { return CheckBox_ShowAgain.Checked; } }
    }
}
