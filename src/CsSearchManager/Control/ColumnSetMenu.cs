/*
 * Context menu for choosing, editing, saving, deleting and marking as default the list-view column
 * sets kept in MainForm.ListViewSetting.ColumnSets. ShowEx rebuilds every item each time and opens
 * the menu at the mouse position. Each column-set entry carries its ColumnSetInfo in Tag, which
 * the click handlers read back. Handlers change the shared settings and then either trigger the
 * main window's refresh menu item or just hide the menu, so a deleted set leaves the menu only
 * when ShowEx runs again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CsSearchManager.Common;
using CsSearchManager.ManageData;


namespace CsSearchManager.Control
{
    public class ColumnSetMenu : ContextMenuStrip
    {
        public ColumnSetMenu()
        {
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ResumeLayout(false);
        }

        public void ShowEx()
        {
            this.Items.Clear();

            // The checked entry is decided by this list view's ColumnSetName; when no info is
            // available, a fresh one built from the default setting's name is used instead.
            ListViewInfo listViewInfo = MainForm.Instance.FileListViewMgr.ListViewInfo;
            if (listViewInfo == null)
            {
                listViewInfo = new ListViewInfo(ListViewSetting.Default.Name);
            }

            ToolStripMenuItem editMenu = new ToolStripMenuItem(Properties.Resources.TEXT_COLUMN_EDIT, Properties.Resources.editinfo16);
            editMenu.Click += new EventHandler(Edit_Click);
            this.Items.Add(editMenu);
            
            this.Items.Add(new ToolStripSeparator());
            
            foreach (ColumnSetInfo columnSetInfo in MainForm.ListViewSetting.ColumnSets)
            {
                ToolStripMenuItem item = new ToolStripMenuItem(columnSetInfo.Name);
                item.Tag = columnSetInfo;
                item.Click += new EventHandler(ColumnSet_Click);
                
                ToolStripMenuItem defaultItem = new ToolStripMenuItem(Properties.Resources.NAME_SETDEFAULT);
                defaultItem.Tag = columnSetInfo;
                defaultItem.Click += new EventHandler(DefaultColumnSet_Click);
                item.DropDownItems.Add(defaultItem);
                if (columnSetInfo.Default)
                {
                    defaultItem.Checked = true;
                }
                // The set in use gets a check mark and no delete entry, so it cannot be removed
                // from this menu; every other set gets a delete entry after its set-default entry.
                if (columnSetInfo.Name == listViewInfo.ColumnSetName)
                {
                    item.Checked = true;
                }
                else
                {
                    ToolStripMenuItem deleteItem = new ToolStripMenuItem(Properties.Resources.NAME_DELETE, Properties.Resources.delete16);
                    deleteItem.Tag = columnSetInfo;
                    deleteItem.Click += new EventHandler(DeleteColumnSet_Click);
                    item.DropDownItems.Add(deleteItem);
                }

                this.Items.Add(item);
            }
            this.Items.Add(new ToolStripSeparator());
            {
                ToolStripMenuItem saveMenu = new ToolStripMenuItem(Properties.Resources.TEXT_COLUMN_CREATE, Properties.Resources.new16);
                saveMenu.Click += new EventHandler(Save_Click);
                this.Items.Add(saveMenu);

                this.Show(System.Windows.Forms.Control.MousePosition);
            }
        }

        private void ColumnSet_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            if (item == null)
            {
                return;
            }
            // Tag was set in ShowEx; a missing or foreign Tag ends the handler with nothing
            // changed.
            ColumnSetInfo columnSetInfo = item.Tag as ColumnSetInfo;
            if (columnSetInfo == null)
            {
                return;
            }

            this.Hide();
            // Only the name is stored; PerformClick raises the refresh item's Click handler so the
            // main window rebuilds its list with the chosen set.
            MainForm.ListViewSetting.CurrentListViewInfo.ColumnSetName = columnSetInfo.Name;
            MainForm.Instance.MainMenuItem_Refresh.PerformClick();
            this.Hide();
        }
        private void DefaultColumnSet_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            if (item == null)
            {
                return;
            }
            ColumnSetInfo columnSetInfo = item.Tag as ColumnSetInfo;
            if (columnSetInfo == null)
            {
                return;
            }
            if (Utility.ShowQuestionMessage(this, string.Format(Properties.Resources.MESSAGE_DEFAULT_COLUMNSET, columnSetInfo.Name)))
            {
                // After confirmation, Default is cleared on every listed set before it is set on
                // the chosen one, leaving a single default; declining changes no flags.
                foreach (ColumnSetInfo tmpColumnSetInfo in MainForm.ListViewSetting.ColumnSets)
                {
                    tmpColumnSetInfo.Default = false;
                }
                columnSetInfo.Default = true;
            }
            // Closes the submenu as well as the menu, whether or not the user confirmed.
            item.HideDropDown();
            this.Hide();
        }
        private void DeleteColumnSet_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            if (item == null)
            {
                return;
            }
            ColumnSetInfo columnSetInfo = item.Tag as ColumnSetInfo;
            if (columnSetInfo == null)
            {
                return;
            }
            if (Utility.ShowQuestionMessage(this, string.Format(Properties.Resources.MESSAGE_DELETE_ITEM, columnSetInfo.Name)))
            {
                // Removal happens only on confirmation, and nothing is refreshed, since the set in
                // use never offers this entry.
                MainForm.ListViewSetting.ColumnSets.Remove(columnSetInfo);
            }
            this.Hide();
        }

        private void Edit_Click(object sender, EventArgs e)
        {
            using (Form.EditColumnForm dlg = new Form.EditColumnForm())
            {
                dlg.EditInfo = MainForm.ListViewSetting.CurrentColumnSetInfo;
                // The current column set is handed to the dialog as EditInfo. The list refreshes
                // only on OK, and the using block disposes the dialog either way.
                if (dlg.ShowDialog(MainForm.Instance) == DialogResult.OK)
                {
                    MainForm.Instance.MainMenuItem_Refresh.PerformClick();
                }
            }
            this.Hide();
        }

        private void Save_Click(object sender, EventArgs e)
        {
            using (Form.InputNameForm dlg = new Form.InputNameForm())
            {
                dlg.TextFormat = CsSearchManager.Properties.Resources.TEXT_NEW_COLUMNSETNAME;
                if (dlg.ShowDialog(MainForm.Instance) == DialogResult.OK)
                {
                    // The new set starts as a copy of the current one and is added before it is
                    // named. The chained assignment gives dlg.InputName to info.Name and then to
                    // the current ColumnSetName, so the new set becomes the one in use. Cancel
                    // adds nothing.
                    ColumnSetInfo info = new ColumnSetInfo(MainForm.ListViewSetting.CurrentColumnSetInfo);
                    MainForm.ListViewSetting.ColumnSets.Add(info);
                    MainForm.ListViewSetting.CurrentListViewInfo.ColumnSetName = info.Name = dlg.InputName;
                }
            }
            this.Hide();
        }
    }
}
