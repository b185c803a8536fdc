// Stand-in for Microsoft.WindowsAPICodePack.Dialogs (the Windows task dialog): a modal WinForms
// window with instruction text, text, icon, command links, standard buttons, footer check box and
// progress bar. Only the members the program calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum TaskDialogResult { None, Ok, Yes, No, Cancel, Retry, Close }

    public enum TaskDialogStandardIcon { None, Information }

    [Flags]
    public enum TaskDialogStandardButtons { None = 0, Cancel = 8 }

    public enum TaskDialogProgressBarState { Normal, Marquee }

    public class TaskDialogCommandLink
    {
        public TaskDialogCommandLink(string name, string text) { Name = name; Text = text; }
        public string Name { get; }
        public string Text { get; }
        public bool Default { get; set; }
        public event EventHandler Click;
        internal void PerformClick() { Click?.Invoke(this, EventArgs.Empty); }
    }

    /// <summary>State and value of the dialog's progress bar; changes show at once while it is open.</summary>
    public class TaskDialogProgressBar
    {
        internal ProgressBar Bar;
        TaskDialogProgressBarState state;
        int value;
        public TaskDialogProgressBarState State { get { return state; } set { state = value; Apply(); } }
        public int Value { get { return value; } set { this.value = Math.Max(0, Math.Min(100, value)); Apply(); } }
        internal void Apply()
        {
            if (Bar == null) return;
            Bar.Style = state == TaskDialogProgressBarState.Marquee ? ProgressBarStyle.Marquee : ProgressBarStyle.Continuous;
            Bar.Value = value;
        }
    }

    public class TaskDialog : IDisposable
    {
        Form form;
        Label textLabel;
        CheckBox footer;
        TaskDialogProgressBar progressBar;
        TaskDialogResult result = TaskDialogResult.Close;
        string text;

        public IntPtr OwnerWindowHandle { get; set; }
        public string Caption { get; set; }
        public string InstructionText { get; set; }
        public string Text { get { return text; } set { text = value; if (textLabel != null) textLabel.Text = value; } }
        public TaskDialogStandardIcon Icon { get; set; }
        public TaskDialogStandardButtons StandardButtons { get; set; }
        public List<TaskDialogCommandLink> Controls { get; } = new List<TaskDialogCommandLink>();
        public string FooterCheckBoxText { get; set; }
        public bool? FooterCheckBoxChecked { get; set; }
        /// <summary>Shown only when the caller asks for it before Show.</summary>
        public TaskDialogProgressBar ProgressBar { get { return progressBar ?? (progressBar = new TaskDialogProgressBar()); } }
        public event EventHandler Opened;

        /// <summary>Shows the dialog modally and returns the result given to Close (Cancel for the
        /// Cancel button).</summary>
        public TaskDialogResult Show()
        {
            using (form = new Form { Text = Caption, FormBorderStyle = FormBorderStyle.FixedDialog, MinimizeBox = false, MaximizeBox = false,
                ShowInTaskbar = false, StartPosition = FormStartPosition.Manual,
                ControlBox = (StandardButtons & TaskDialogStandardButtons.Cancel) != 0 })
            {
                var panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(10), MaximumSize = new Size(520, 0) };
                if (Icon == TaskDialogStandardIcon.Information)
                    panel.Controls.Add(new PictureBox { Image = SystemIcons.Information.ToBitmap(), SizeMode = PictureBoxSizeMode.AutoSize });
                panel.Controls.Add(new Label { Text = InstructionText, AutoSize = true, MaximumSize = new Size(500, 0), Font = new Font(form.Font, FontStyle.Bold) });
                panel.Controls.Add(textLabel = new Label { Text = text, AutoSize = true, MaximumSize = new Size(500, 0) });
                foreach (TaskDialogCommandLink link in Controls)
                {
                    var button = new Button { Text = link.Text, AutoSize = true, MinimumSize = new Size(480, 0), TextAlign = ContentAlignment.MiddleLeft, Name = link.Name };
                    button.Click += (s, e) => link.PerformClick();
                    panel.Controls.Add(button);
                    if (link.Default) form.AcceptButton = button;
                }
                if (progressBar != null)
                {
                    panel.Controls.Add(progressBar.Bar = new ProgressBar { Width = 480 });
                    progressBar.Apply();
                }
                if (!string.IsNullOrEmpty(FooterCheckBoxText))
                    panel.Controls.Add(footer = new CheckBox { Text = FooterCheckBoxText, AutoSize = true, Checked = FooterCheckBoxChecked.GetValueOrDefault(false) });
                if ((StandardButtons & TaskDialogStandardButtons.Cancel) != 0)
                {
                    var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Right };
                    cancel.Click += (s, e) => Close(TaskDialogResult.Cancel);
                    panel.Controls.Add(cancel);
                    form.CancelButton = cancel;
                }
                form.Controls.Add(panel);
                form.ClientSize = panel.GetPreferredSize(Size.Empty);
                form.Shown += (s, e) => Opened?.Invoke(this, EventArgs.Empty);
                Control owner = Control.FromHandle(OwnerWindowHandle);
                Rectangle area = owner == null ? Screen.PrimaryScreen.WorkingArea : owner.RectangleToScreen(owner.ClientRectangle);
                form.Location = new Point(Math.Max(0, area.Left + (area.Width - form.Width) / 2), Math.Max(0, area.Top + (area.Height - form.Height) / 2));
                form.ShowDialog(owner);
                if (footer != null) FooterCheckBoxChecked = footer.Checked;
                if (progressBar != null) progressBar.Bar = null;
                textLabel = null; footer = null;
            }
            form = null;
            return result;
        }

        /// <summary>Closes the open dialog; Show returns the result.</summary>
        public void Close(TaskDialogResult closingResult)
        {
            result = closingResult;
            if (form == null) return;
            if (form.InvokeRequired) form.BeginInvoke((Action)form.Close);
            else form.Close();
        }

        /// <summary>
        /// Does nothing in this stub, unlike the Code Pack, which frees the native dialog; the
        /// WinForms window is already disposed when Show returns.
        /// </summary>
        public void Dispose() { }
    }
}
