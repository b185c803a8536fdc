/*
 * A Windows Forms panel showing a one-column detail list whose row labels can be edited from a
 * context menu. ShowPanel empties the list, then looks up the data for the given path and stops
 * unless it is an eSWFile. The edit menu item starts in-place editing of the selected row, and the
 * after-edit handler always cancels that edit before checking the label, row index and panel path.
 */
using System;
using System.Windows.Forms;
using SearchManager.Common;
using SearchManager.ManageData;

namespace SearchManager.Control
{
    public class HyperlinkPanel : BasePanel
    {
        private System.ComponentModel.IContainer components;
        private ListView listView;
        private ColumnHeader columnHeader1;
        private ContextMenuStrip contextMenuStripHyperlink;
        private ToolStripMenuItem editToolStripMenuItem;

        public HyperlinkPanel()
        {
            InitializeComponent();
        }

        public override void ShowPanel(string path)
        {
            // Clearing first means an empty path or a non-eSWFile lookup leaves the list empty
            // instead of showing the previous rows.
            listView.Items.Clear();

            if (string.IsNullOrEmpty(path) == true)
            {
                return;
            }

            // 一時ファイルは対象外
            Data data = MainForm.ManageData.GetDataEx(path);

            if (data == null
                || data.DataType != eDataType.eSWFile)
            {
                return;
            }

            SWFile swFile = data as SWFile;
        }

        public override void Clear()
        {
            listView.Items.Clear();
        }

        private void editToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // MultiSelect is false, so at most one row is selected and index 0 is that row.
            if (listView.SelectedItems.Count == 0)
            {
                return;
            }

            ListViewItem item = listView.SelectedItems[0];

            if (item == null)
            {
                return;
            }

            // ラベルの編集開始
            item.BeginEdit();
        }

        private void listView_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            // Set before any check, so every early return also rejects the typed text and the old
            // label stays.
            e.CancelEdit = true;

            if (string.IsNullOrEmpty(e.Label) == true)
            {
                return;
            }

            // Guards Items[e.Item], which throws for an index outside 0 to Count-1.
            if (e.Item < 0
                || listView.Items.Count <= e.Item)
            {
                return;
            }

            ListViewItem item = listView.Items[e.Item];

            if (item == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(Path) == true)
            {
                return;
            }

            FileIO.IsExists(Path);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HyperlinkPanel));
            listView = new ListView();
            columnHeader1 = new ColumnHeader();
            contextMenuStripHyperlink = new ContextMenuStrip(components);
            editToolStripMenuItem = new ToolStripMenuItem();
            contextMenuStripHyperlink.SuspendLayout();
            SuspendLayout();
            // 
            // listView
            // 
            listView.Columns.AddRange(new ColumnHeader[] { columnHeader1 });
            listView.ContextMenuStrip = contextMenuStripHyperlink;
            resources.ApplyResources(listView, "listView");
            listView.FullRowSelect = true;
            listView.GridLines = true;
            listView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            listView.LabelEdit = true;
            listView.MultiSelect = false;
            listView.Name = "listView";
            listView.UseCompatibleStateImageBehavior = false;
            listView.View = View.Details;
            listView.AfterLabelEdit += new LabelEditEventHandler(listView_AfterLabelEdit);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(columnHeader1, "columnHeader1");
            // 
            // contextMenuStripHyperlink
            // 
            contextMenuStripHyperlink.Items.AddRange(new ToolStripItem[] { editToolStripMenuItem });
            contextMenuStripHyperlink.Name = "contextMenuStripHyperlink";
            resources.ApplyResources(contextMenuStripHyperlink, "contextMenuStripHyperlink");
            // 
            // editToolStripMenuItem
            // 
            editToolStripMenuItem.Name = "editToolStripMenuItem";
            resources.ApplyResources(editToolStripMenuItem, "editToolStripMenuItem");
            editToolStripMenuItem.Click += new EventHandler(editToolStripMenuItem_Click);
            // 
            // HyperlinkPanel
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(listView);
            Name = "HyperlinkPanel";
            contextMenuStripHyperlink.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
