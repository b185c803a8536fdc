/*
 * The dialog gathers check-out or check-in options through properties that read and write its
 * controls directly, so values set before ShowDialog appear as defaults and are read back
 * afterwards. The two public constructors pick the title and the text of the Copy box by the
 * checkin flag and keep the comment. The protected constructor, used by DownloadForm, can hide the
 * comment and shorten the form. OK and Cancel close the dialog through their DialogResult, and
 * "show again" starts checked.
 */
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
        #region Components
        private System.ComponentModel.IContainer components = null;
        private Label Label_SrcFolder;
        private Label Label_WorkFolder;
        private CheckBox CheckBox_ReferenceFile;
        private CheckBox CheckBox_LinkFile;
        private CheckBox CheckBox_Copy;
        private Label Label_Comment;
        private TextBox TextBox_Comment;
        private CheckBox CheckBox_ShowAgain;
        private Button Button_OK;
        private Button Button_Cancel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CheckoutForm));
            this.Label_SrcFolder = new System.Windows.Forms.Label();
            this.Label_WorkFolder = new System.Windows.Forms.Label();
            this.CheckBox_ReferenceFile = new System.Windows.Forms.CheckBox();
            this.CheckBox_LinkFile = new System.Windows.Forms.CheckBox();
            this.CheckBox_Copy = new System.Windows.Forms.CheckBox();
            this.Label_Comment = new System.Windows.Forms.Label();
            this.TextBox_Comment = new System.Windows.Forms.TextBox();
            this.CheckBox_ShowAgain = new System.Windows.Forms.CheckBox();
            this.Button_OK = new System.Windows.Forms.Button();
            this.Button_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // Label_SrcFolder
            // 
            resources.ApplyResources(this.Label_SrcFolder, "Label_SrcFolder");
            this.Label_SrcFolder.Name = "Label_SrcFolder";
            // 
            // Label_WorkFolder
            // 
            resources.ApplyResources(this.Label_WorkFolder, "Label_WorkFolder");
            this.Label_WorkFolder.Name = "Label_WorkFolder";
            // 
            // CheckBox_ReferenceFile
            // 
            resources.ApplyResources(this.CheckBox_ReferenceFile, "CheckBox_ReferenceFile");
            this.CheckBox_ReferenceFile.Name = "CheckBox_ReferenceFile";
            this.CheckBox_ReferenceFile.UseVisualStyleBackColor = true;
            // 
            // CheckBox_LinkFile
            // 
            resources.ApplyResources(this.CheckBox_LinkFile, "CheckBox_LinkFile");
            this.CheckBox_LinkFile.Name = "CheckBox_LinkFile";
            this.CheckBox_LinkFile.UseVisualStyleBackColor = true;
            // 
            // CheckBox_Copy
            // 
            resources.ApplyResources(this.CheckBox_Copy, "CheckBox_Copy");
            this.CheckBox_Copy.Name = "CheckBox_Copy";
            this.CheckBox_Copy.UseVisualStyleBackColor = true;
            // 
            // Label_Comment
            // 
            resources.ApplyResources(this.Label_Comment, "Label_Comment");
            this.Label_Comment.Name = "Label_Comment";
            // 
            // TextBox_Comment
            // 
            resources.ApplyResources(this.TextBox_Comment, "TextBox_Comment");
            this.TextBox_Comment.Name = "TextBox_Comment";
            // 
            // CheckBox_ShowAgain
            // 
            resources.ApplyResources(this.CheckBox_ShowAgain, "CheckBox_ShowAgain");
            this.CheckBox_ShowAgain.Checked = true;
            this.CheckBox_ShowAgain.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CheckBox_ShowAgain.Name = "CheckBox_ShowAgain";
            this.CheckBox_ShowAgain.UseVisualStyleBackColor = true;
            // 
            // Button_OK
            // 
            resources.ApplyResources(this.Button_OK, "Button_OK");
            this.Button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Button_OK.Name = "Button_OK";
            this.Button_OK.UseVisualStyleBackColor = true;
            // 
            // Button_Cancel
            // 
            resources.ApplyResources(this.Button_Cancel, "Button_Cancel");
            this.Button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Button_Cancel.Name = "Button_Cancel";
            this.Button_Cancel.UseVisualStyleBackColor = true;
            // 
            // CheckoutForm
            // 
            this.AcceptButton = this.Button_OK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Button_Cancel;
            this.Controls.Add(this.Label_SrcFolder);
            this.Controls.Add(this.Label_WorkFolder);
            this.Controls.Add(this.CheckBox_ReferenceFile);
            this.Controls.Add(this.CheckBox_LinkFile);
            this.Controls.Add(this.CheckBox_Copy);
            this.Controls.Add(this.Label_Comment);
            this.Controls.Add(this.TextBox_Comment);
            this.Controls.Add(this.CheckBox_ShowAgain);
            this.Controls.Add(this.Button_OK);
            this.Controls.Add(this.Button_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CheckoutForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// With no argument the form is the check-out variant.
        /// </summary>
        public CheckoutForm() : this(false) { }

        /// <summary>
        /// With checkin set, the Copy box reads as "keep checked out" and the title changes; both
        /// variants keep the comment box.
        /// </summary>
        public CheckoutForm(bool checkin)
            : this(checkin ? Properties.Resources.FORMTITLE_CHECKIN : Properties.Resources.FORMTITLE_CHECKOUT,
                checkin ? Properties.Resources.TEXT_KEEP_CHECKOUT : Properties.Resources.TEXT_COPY_WORKFOLDER, true) { }

        /// <summary>
        /// The form with its title, the text of the Copy box and, when comment is set, the comment box.
        /// </summary>
        protected CheckoutForm(string title, string copy, bool comment)
        {
            InitializeComponent();
            this.Text = title;
            this.CheckBox_Copy.Text = copy;
            if (!comment)
            {
                // Without the comment the form is shorter by the comment's rows; the "show again"
                // box and the buttons are anchored to the bottom and move up with it.
                this.Label_Comment.Visible = false;
                this.TextBox_Comment.Visible = false;
                // The form loses the height from the Copy box's bottom to the comment box's
                // bottom, e.g. 60 pixels if Copy ends at 120 and the comment at 180. This has to
                // come after InitializeComponent, because only then do the controls hold their
                // laid-out positions.
                this.ClientSize = new System.Drawing.Size(this.ClientSize.Width, this.ClientSize.Height - (this.TextBox_Comment.Bottom - this.CheckBox_Copy.Bottom));
            }
            // The form widens to show the whole folder paths. Set once the controls are laid out: under Mono a form
            // that sizes itself lays out its controls only when its size changes.
            this.AutoSize = true;
        }

        /// <summary>
        /// The property is write-only: the label shows the resource prefix, ": " and the path as
        /// given.
        /// </summary>
        public string SrcFolder { set { Label_SrcFolder.Text = Properties.Resources.TEXT_SRCFOLDER + ": " + value; } }

        public string WorkFolder { set { Label_WorkFolder.Text = Properties.Resources.TEXT_WORKFOLDER + ": " + value; } }

        public bool ReferenceFile { get { return CheckBox_ReferenceFile.Checked; } set { CheckBox_ReferenceFile.Checked = value; } }

        public bool LinkFile { get { return CheckBox_LinkFile.Checked; } set { CheckBox_LinkFile.Checked = value; } }

        public bool Copy { get { return CheckBox_Copy.Checked; } set { CheckBox_Copy.Checked = value; } }

        /// <summary>
        /// The check-in's "keep checked out" (the same box as Copy).
        /// </summary>
        public bool KeepCheckout { get { return Copy; } set { Copy = value; } }

        /// <summary>
        /// On DownloadForm the box is hidden, but it still holds and returns any value set here.
        /// </summary>
        public string Comment { get { return TextBox_Comment.Text; } set { TextBox_Comment.Text = value; } }

        /// <summary>
        /// The property is read-only and starts checked, so the caller gets true unless the user
        /// clears the box.
        /// </summary>
        public bool ShowAgain { get { return CheckBox_ShowAgain.Checked; } }
    }
}
