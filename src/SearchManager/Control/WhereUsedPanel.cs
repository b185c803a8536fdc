/*
 * Shows the files listed by an SWFile's where-used list for a given path, and lets the user open
 * them or their folder. ShowPanel looks the path up in MainForm.ManageData and fills the list view
 * with one row per path, keeping the full path in each item's Tag. The double-click and
 * context-menu handlers read those Tags back through GetSelectedItemPath. How a selected file is
 * opened depends on MainForm.SystemSetting.AppMode.
 */
using SearchManager.Common;
using SearchManager.Dialog;
using SearchManager.ManageData;
using SearchManager.Manager;
using System;
using System.Collections.Generic;
using System.IO;

namespace SearchManager.Control
{
    /// <summary>
    /// 参照ファイルパネルクラス
    /// </summary>
    public class WhereUsedPanel : BasePanel
    {
        /// <summary>
        /// Owns the context menu and image list, which are both created with it, so disposing it in
        /// Dispose releases them.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListView listView;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripWhereUsed;
        private System.Windows.Forms.ToolStripMenuItem openFolderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public WhereUsedPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ファイル情報を表示する
        /// </summary>
        /// <param name="path">ファイルパス</param>
        public override void ShowPanel(string path)
        {
            // Clearing comes before the early returns, so an empty path or data that is not an
            // SWFile leaves an empty list rather than the previous rows.
            listView.Items.Clear();
            if (string.IsNullOrEmpty(path)){ return; }

            Data data = MainForm.ManageData.GetDataEx(path);
            if (data == null || data.DataType != SearchManager.ManageData.eDataType.eSWFile){ return; }

            SWFile swFile = data as SWFile;
            if (swFile == null) { return; }

            foreach (string path2 in swFile.GetWhereUsedList())
            {
                if (string.IsNullOrEmpty(path2)) { continue; }

                // The int value of the extension type is used as the image index into imageList,
                // whose four images sit at indices 0 to 3; the columns that follow are path, size
                // and last write time.
                System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem(SearchManager.Common.Utility.GetName(path2), (int)SearchManager.Common.FileIO.GetFileExtType(path2));

                item.SubItems.Add(path2);
                if (FileIO.IsExists(path2))
                {
                    var info = new System.IO.FileInfo(path2);
                    item.SubItems.Add(Utility.ConvertFileSizeNumToStr(info.Length.ToString()));
                    item.SubItems.Add(info.LastWriteTime.ToString(Utility.DATETIME_FORMAT));
                }
                else
                {
                    // A file that does not exist still gets all four columns, with "?" for size
                    // and time, and its row is drawn in red.
                    item.SubItems.Add("?");
                    item.SubItems.Add("?");
                    item.ForeColor = System.Drawing.Color.Red;
                }

                // The full path is kept in Tag because the handlers below take their paths from
                // it, not from the displayed name.
                item.Tag = path2;
                listView.Items.Add(item);
            }
        }

        /// <summary>
        /// クリアする
        /// </summary>
        public override void Clear()
        {
            listView.Items.Clear();
        }

        /// <summary>
        /// 選択されたアイテムのパスを取得する
        /// </summary>
        /// <returns>選択されたアイテムのパス</returns>
        private List<string> GetSelectedItemPath()
        {
            List<string> pathList = new List<string>();

            foreach (System.Windows.Forms.ListViewItem item in listView.SelectedItems)
            {
                // Items whose Tag is not a non-empty string are skipped, so the result can be
                // empty even when a row is selected.
                if (item != null && !string.IsNullOrEmpty(item.Tag as string))
                {
                    pathList.Add(item.Tag.ToString());
                }
            }

            return pathList;
        }

        private void listView_DoubleClick(object sender, EventArgs e)
        {
            // The open handler does not read sender or e, so passing null is harmless here.
            openToolStripMenuItem_Click(null, null);
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var pathList = GetSelectedItemPath();
            if (pathList.Count == 0) { return; }

            // The result list is reset before anything opens, and the result tab is shown at the
            // end even if no file was opened.
            MainForm.Instance.InitResultList();
            switch (MainForm.SystemSetting.AppMode)
            {
                // Each file has its last write time cleared and is then loaded before opening. A
                // checked-out file shows an error and is skipped, while the rest are opened with
                // true.
                case eAppMode.SearchOnly:
                    foreach (var path in pathList)
                    {
                        var file = MainForm.ManageData.GetDataEx(path) as ManageData.File;
                        if (file != null)
                        {
                            file.ClearLastWriteTime();
                            file.Load();
                            if (file.IsCheckout)
                            {
                                MessageTaskDialog.ShowErrorMessage(MainForm.Instance, SearchManager.Properties.Resources.ERROR_DIRECTEDIT_CHECKOUT);
                                continue;
                            }
                            file.Open(true);
                        }
                    }
                    break;
                default:
                    // In every other mode, all selected paths go to the download dialog, which is
                    // shown before each file is opened with false. The dialog is disposed only
                    // after that loop.
                    using (DownloadTaskDialog dialog = new DownloadTaskDialog())
                    {
                        dialog.AddFileList(pathList.ToArray());
                        dialog.Show(MainForm.Instance);

                        foreach (var path in pathList)
                        {
                            var file = MainForm.ManageData.GetDataEx(path) as ManageData.File;
                            if (file != null) { file.Open(false); }
                        }
                    }
                    break;
            }
            MainForm.Instance.ShowResultTabPage();
        }

        private void openFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var pathList = GetSelectedItemPath();
            if (pathList.Count == 0) { return; }
            // Only the first path is used; MultiSelect is off, and the menu opens only when
            // exactly one item is selected.
            MainForm.Instance.OpenFolder(pathList[0]);
        }

        private void contextMenuStripWhereUsed_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The menu is cancelled unless exactly one row with a usable path is selected, so
            // right-clicking empty space shows nothing.
            e.Cancel = (GetSelectedItemPath().Count != 1);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a details-view list with four columns and single full-row selection, wires the
        /// double-click and menu events, and loads the texts and layout from resources.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WhereUsedPanel));
            listView = new System.Windows.Forms.ListView();
            columnHeader1 = new System.Windows.Forms.ColumnHeader();
            columnHeader2 = new System.Windows.Forms.ColumnHeader();
            columnHeader3 = new System.Windows.Forms.ColumnHeader();
            columnHeader4 = new System.Windows.Forms.ColumnHeader();
            contextMenuStripWhereUsed = new System.Windows.Forms.ContextMenuStrip(components);
            openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            openFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            imageList = new System.Windows.Forms.ImageList(components);
            contextMenuStripWhereUsed.SuspendLayout();
            this.SuspendLayout();
            // 
            // listView
            // 
            listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { columnHeader1, columnHeader2, columnHeader3, columnHeader4 });
            listView.ContextMenuStrip = contextMenuStripWhereUsed;
            resources.ApplyResources(listView, "listView");
            listView.FullRowSelect = true;
            listView.GridLines = true;
            listView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            listView.HideSelection = false;
            listView.MultiSelect = false;
            listView.Name = "listView";
            listView.SmallImageList = imageList;
            listView.UseCompatibleStateImageBehavior = false;
            listView.View = System.Windows.Forms.View.Details;
            listView.DoubleClick += new EventHandler(listView_DoubleClick);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(columnHeader2, "columnHeader2");
            // 
            // columnHeader3
            // 
            resources.ApplyResources(columnHeader3, "columnHeader3");
            // 
            // columnHeader4
            // 
            resources.ApplyResources(columnHeader4, "columnHeader4");
            // 
            // contextMenuStripWhereUsed
            // 
            contextMenuStripWhereUsed.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { openToolStripMenuItem, openFolderToolStripMenuItem });
            contextMenuStripWhereUsed.Name = "contextMenuStripWhereUsed";
            resources.ApplyResources(contextMenuStripWhereUsed, "contextMenuStripWhereUsed");
            contextMenuStripWhereUsed.Opening += new System.ComponentModel.CancelEventHandler(contextMenuStripWhereUsed_Opening);
            // 
            // openToolStripMenuItem
            // 
            openToolStripMenuItem.Name = "openToolStripMenuItem";
            resources.ApplyResources(openToolStripMenuItem, "openToolStripMenuItem");
            openToolStripMenuItem.Click += new EventHandler(openToolStripMenuItem_Click);
            // 
            // openFolderToolStripMenuItem
            // 
            openFolderToolStripMenuItem.Name = "openFolderToolStripMenuItem";
            resources.ApplyResources(openFolderToolStripMenuItem, "openFolderToolStripMenuItem");
            openFolderToolStripMenuItem.Click += new EventHandler(openFolderToolStripMenuItem_Click);
            // 
            // imageList
            // 
            imageList.Images.AddRange(new System.Drawing.Image[] { Properties.Resources.generic_file16, Properties.Resources.swassm_overlay64, Properties.Resources.swparts_overlay64, Properties.Resources.swdrw_overlay64 });
            imageList.TransparentColor = System.Drawing.Color.Transparent;
            imageList.Images.SetKeyName(0, "generic_file.png");
            imageList.Images.SetKeyName(1, "swassem.png");
            imageList.Images.SetKeyName(2, "swparts.png");
            imageList.Images.SetKeyName(3, "swdrw.png");
            // 
            // WhereUsedPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(listView);
            this.Name = "WhereUsedPanel";
            contextMenuStripWhereUsed.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
