/*
 * Modal dialog that asks for a name. On load, when no name was given, it proposes TextFormat,
 * adding a numbered suffix until the name differs from every saved filter name. OK checks the
 * name: an empty name is refused, and, depending on TextFormat, a duplicate column set name is
 * refused or a duplicate filter name needs the user's confirmation. The caller reads the entered
 * name through InputName after the dialog closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.ComponentModel;
using SearchManager.Dialog;
using SearchManager.ManageData;

namespace SearchManager.Form
{
    public class InputNameForm : System.Windows.Forms.Form
    {
        #region  コンポーネント名
        private IContainer components;
        private Button Button_OK;
        private Button Button_Cancel;
        private TextBox TextBox_Name;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InputNameForm));
            this.Button_OK = new System.Windows.Forms.Button();
            this.Button_Cancel = new System.Windows.Forms.Button();
            this.TextBox_Name = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // Button_OK
            // 
            resources.ApplyResources(this.Button_OK, "Button_OK");
            this.Button_OK.Name = "Button_OK";
            this.Button_OK.UseVisualStyleBackColor = true;
            this.Button_OK.Click += new System.EventHandler(this.Button_OK_Click);
            // 
            // Button_Cancel
            // 
            resources.ApplyResources(this.Button_Cancel, "Button_Cancel");
            this.Button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Button_Cancel.Name = "Button_Cancel";
            this.Button_Cancel.UseVisualStyleBackColor = true;
            // 
            // TextBox_Name
            // 
            resources.ApplyResources(this.TextBox_Name, "TextBox_Name");
            this.TextBox_Name.Name = "TextBox_Name";
            // 
            // FilterNameForm
            // 
            this.AcceptButton = this.Button_OK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Button_Cancel;
            this.Controls.Add(this.TextBox_Name);
            this.Controls.Add(this.Button_Cancel);
            this.Controls.Add(this.Button_OK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FilterNameForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.FilterName_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Base text for the suggested name; it also chooses the duplicate check in
        /// Button_OK_Click, column sets when it equals TEXT_NEW_COLUMNSETNAME and filters
        /// otherwise.
        /// </summary>
        public string TextFormat = string.Empty;

        public InputNameForm()
        {
            InitializeComponent();
        }

        public string InputName
        {
            set
            {
                this.TextBox_Name.Text = value;
            }
            get
            {
                return this.TextBox_Name.Text;
            }
        }

        private void FilterName_Load(object sender, System.EventArgs e)
        {
            try
            {
                // A name set through InputName before the dialog is shown is kept as it is.
                if (!String.IsNullOrEmpty(this.TextBox_Name.Text))
                {
                    return;
                }
                String name = this.TextFormat;
                // Example: with TextFormat "Filter" and saved filters "Filter" and "Filter (2)",
                // i=2 turns "Filter" into "Filter (2)", i=3 turns that into "Filter (3)", and i=4
                // finds no match and stops.
                for (int i = 2; i < int.MaxValue; i++)
                {
                    bool isSame = false;
                    foreach (WindowsSearch search in MainForm.FilterSetting.FilterList)
                    {
                        if (name == search.Name)
                        {
                            isSame = true;
                            name = String.Format("{0} ({1})", this.TextFormat, i);
                            break;
                        }
                    }
                    if (!isSame)
                    {
                        break;
                    }
                }
                this.TextBox_Name.Text = name;
                this.TextBox_Name.Select();
            }
            catch (Exception ex)
            {
                // The exception is traced and reported, and the dialog still opens with whatever
                // text it has.
                Trace.WriteLine(ex.ToString());
                MessageTaskDialog.ShowErrorMessage(this, ex.Message);
            }
        }

        private void Button_OK_Click(object sender, System.EventArgs e)
        {
            // OK is kept in result and reset to None on any failure, which keeps the dialog open.
            // Form.DialogResult is set only at the end: Mono closes a modal form as soon as it is set.
            DialogResult result = DialogResult.OK;

            // The checks below still run after an empty name is refused, since only result is
            // changed.
            if (this.InputName.Length == 0)
            {
                MessageTaskDialog.ShowErrorMessage(this, Properties.Resources.MESSAGE_INPUT_VIRTUALFOLDER);
                result = DialogResult.None;
            }

            if (this.TextFormat == SearchManager.Properties.Resources.TEXT_NEW_COLUMNSETNAME)
            {
                foreach (ColumnSetInfo columnSet in MainForm.ListViewSetting.ColumnSets)
                {
                    if (columnSet.Name == this.InputName)
                    {
                        MessageTaskDialog.ShowErrorMessage(this, Properties.Resources.MESSAGE_SAVE_SAMECULUMNSET);
                        result = DialogResult.None;
                        break;
                    }
                }
            }
            else
            {
                foreach (WindowsSearch search in MainForm.FilterSetting.FilterList)
                {
                    if (search.Name == this.InputName)
                    {
                        // Answering no keeps the dialog open so the name can be edited; answering
                        // yes lets the existing name be reused.
                        if (!MessageTaskDialog.ShowQuestionMessage(this, Properties.Resources.MESSAGE_SAVE_SAMEFILTER))
                        {
                            result = DialogResult.None;
                        }
                        break;
                    }
                }
            }
            this.DialogResult = result;
        }
    }
}
