using System.Windows.Forms;

namespace SearchManager.Form
{
    /// <summary>
    /// Options of a download: folders, referenced and linked files, writable work copies and "show again".
    /// </summary>
    public class DownloadForm : System.Windows.Forms.Form
    {
        private Label Label_SrcFolder = new Label() { AutoSize = true };
        private Label Label_WorkFolder = new Label() { AutoSize = true };
        private CheckBox CheckBox_ReferenceFile = new CheckBox() { Text = "Include the referenced files", AutoSize = true };
        private CheckBox CheckBox_LinkFile = new CheckBox() { Text = "Include the linked files", AutoSize = true };
        private CheckBox CheckBox_WriteFile = new CheckBox() { Text = "Make the work copies writable", AutoSize = true };
        private CheckBox CheckBox_ShowAgain = new CheckBox() { Text = "Show this dialog next time", AutoSize = true, Checked = true };

        public DownloadForm()
        {
            this.Text = Properties.Resources.FORMTITLE_DOWNLOAD;
            Button ok = new Button() { Text = "OK", DialogResult = DialogResult.OK };
            Button cancel = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel panel = new FlowLayoutPanel() { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(8) };
            FlowLayoutPanel buttons = new FlowLayoutPanel() { AutoSize = true };
            buttons.Controls.AddRange(new System.Windows.Forms.Control[] { ok, cancel });
            panel.Controls.AddRange(new System.Windows.Forms.Control[] { Label_SrcFolder, Label_WorkFolder, CheckBox_ReferenceFile,
                CheckBox_LinkFile, CheckBox_WriteFile, CheckBox_ShowAgain, buttons });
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

        public bool WriteFile { get { return CheckBox_WriteFile.Checked; } set { CheckBox_WriteFile.Checked = value; } }

        public bool ShowAgain { get { return CheckBox_ShowAgain.Checked; } }
    }
}
