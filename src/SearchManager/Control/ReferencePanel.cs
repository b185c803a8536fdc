/*
 * Shows the files in the selected CAD file's relational file list in a two-column list of name and
 * full path. Each listed file that no longer exists on disk is drawn in red.
 */
using System.Windows.Forms;
using SearchManager.ManageData;

namespace SearchManager.Control
{
    /// <summary>
    /// 参照先ファイルパネルクラス: lists the files the selected CAD file references
    /// (the opposite direction of WhereUsedPanel).
    /// </summary>
    public class ReferencePanel : BasePanel
    {
        private ListView listView = new ListView();

        public ReferencePanel()
        {
            listView.Dock = DockStyle.Fill;
            listView.View = View.Details;
            listView.FullRowSelect = true;
            listView.GridLines = true;
            // Keeps the selected row highlighted after the list loses focus.
            listView.HideSelection = false;
            listView.Columns.Add("Name", 200);
            listView.Columns.Add("Path", 400);
            this.Controls.Add(listView);
        }

        public override void ShowPanel(string path)
        {
            // The list is cleared first so that an empty path, an unknown path or a non-CAD file
            // leaves the list empty instead of showing the previous file's rows.
            listView.Items.Clear();
            if (string.IsNullOrEmpty(path)) { return; }

            Data data = MainForm.ManageData.GetDataEx(path);
            // Only data of type eSWFile get rows. Unmanaged paths and other data types end here
            // with an empty list.
            if (data == null || data.DataType != eDataType.eSWFile) { return; }

            foreach (string path2 in data.GetRelationalFileList(true))
            {
                // Empty entries are skipped, so they never produce a blank row.
                if (string.IsNullOrEmpty(path2)) { continue; }
                ListViewItem item = listView.Items.Add(SearchManager.Common.Utility.GetName(path2));
                item.SubItems.Add(path2);
                // A referenced file that is missing on disk is shown in red.
                if (!SearchManager.Common.FileIO.IsExists(path2)) { item.ForeColor = System.Drawing.Color.Red; }
            }
        }

        public override void Clear()
        {
            listView.Items.Clear();
        }
    }
}
