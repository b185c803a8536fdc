/*
 * Shows the result status of a set of files in a sortable list, with one toolbar toggle per
 * status. ShowPanel stores the file names in filelist. refreshResultList then looks each name up
 * through MainForm.ManageData, counts it under its status, and lists it only when that status's
 * toggle is checked. Toggling a button or calling ShowPanel again rebuilds the whole list from
 * filelist, while clicking a column header only re-sorts it through the shared lvwColumnSorter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SearchManager.ManageData;

namespace SearchManager.Control
{
    public class ResultPanel : BasePanel
    {
        #region コンポーネント名
        private IContainer components;
        private Panel Panel_Result;
        private ListView listView;
        private ColumnHeader ColumnHeader_Status;
        private ColumnHeader ColumnHeader_FileName;
        private ColumnHeader ColumnHeader_SrcFolder;
        private ColumnHeader ColumnHeader_WorkFolder;
        private ColumnHeader ColumnHeader_Remark;
        private TransparentToolStrip ResultToolBar;
        private ToolStripButton ToolButton_ResultSuccess;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripButton ToolButton_ResultInfomation;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripButton ToolButton_ResultWarning;
        private ToolStripSeparator toolStripSeparator13;
        private ToolStripButton ToolButton_ResultError;
        private ImageList ResultImageList;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The four status buttons are set to Checked before their CheckedChanged handlers are
        /// attached, so building the form does not trigger refreshResultList. The image list order
        /// (error, warning, success, infomation at indexes 0 to 3) is what refreshResultList relies
        /// on when it uses the numeric status as ImageIndex.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ResultPanel));
            this.Panel_Result = new System.Windows.Forms.Panel();
            this.listView = new DoubleBufferListView();
            this.ColumnHeader_Status = new System.Windows.Forms.ColumnHeader();
            this.ColumnHeader_FileName = new System.Windows.Forms.ColumnHeader();
            this.ColumnHeader_SrcFolder = new System.Windows.Forms.ColumnHeader();
            this.ColumnHeader_WorkFolder = new System.Windows.Forms.ColumnHeader();
            this.ColumnHeader_Remark = new System.Windows.Forms.ColumnHeader();
            this.ResultImageList = new System.Windows.Forms.ImageList(this.components);
            this.ResultToolBar = new SearchManager.Control.TransparentToolStrip();
            this.ToolButton_ResultSuccess = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolButton_ResultInfomation = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolButton_ResultWarning = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolButton_ResultError = new System.Windows.Forms.ToolStripButton();
            this.Panel_Result.SuspendLayout();
            this.ResultToolBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // Panel_Result
            // 
            this.Panel_Result.Controls.Add(this.listView);
            resources.ApplyResources(this.Panel_Result, "Panel_Result");
            this.Panel_Result.Name = "Panel_Result";
            // 
            // ListView_CmdResult
            // 
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColumnHeader_Status,
            this.ColumnHeader_FileName,
            this.ColumnHeader_SrcFolder,
            this.ColumnHeader_WorkFolder,
            this.ColumnHeader_Remark});
            resources.ApplyResources(this.listView, "ListView_CmdResult");
            this.listView.FullRowSelect = true;
            this.listView.GridLines = true;
            this.listView.HideSelection = false;
            this.listView.Name = "ListView_CmdResult";
            this.listView.SmallImageList = this.ResultImageList;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.Details;
            this.listView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.ListView_CmdResult_ColumnClick);
            // 
            // ColumnHeader_Status
            // 
            resources.ApplyResources(this.ColumnHeader_Status, "ColumnHeader_Status");
            // 
            // ColumnHeader_FileName
            // 
            resources.ApplyResources(this.ColumnHeader_FileName, "ColumnHeader_FileName");
            // 
            // ColumnHeader_SrcFolder
            // 
            resources.ApplyResources(this.ColumnHeader_SrcFolder, "ColumnHeader_SrcFolder");
            // 
            // ColumnHeader_WorkFolder
            // 
            resources.ApplyResources(this.ColumnHeader_WorkFolder, "ColumnHeader_WorkFolder");
            // 
            // ColumnHeader_Remark
            // 
            resources.ApplyResources(this.ColumnHeader_Remark, "ColumnHeader_Remark");
            // 
            // ResultImageList
            // 
            this.ResultImageList.Images.AddRange(new System.Drawing.Image[] { global::SearchManager.Properties.Resources.error16, global::SearchManager.Properties.Resources.warning16, global::SearchManager.Properties.Resources.success16, global::SearchManager.Properties.Resources.infomation16 });
            this.ResultImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.ResultImageList.Images.SetKeyName(0, "error");
            this.ResultImageList.Images.SetKeyName(1, "warning");
            this.ResultImageList.Images.SetKeyName(2, "success");
            this.ResultImageList.Images.SetKeyName(3, "infomation");
            // 
            // ResultToolBar
            // 
            this.ResultToolBar.BackColor = System.Drawing.Color.Transparent;
            this.ResultToolBar.CanOverflow = false;
            this.ResultToolBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.ResultToolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolButton_ResultSuccess,
            this.toolStripSeparator11,
            this.ToolButton_ResultInfomation,
            this.toolStripSeparator12,
            this.ToolButton_ResultWarning,
            this.toolStripSeparator13,
            this.ToolButton_ResultError});
            resources.ApplyResources(this.ResultToolBar, "ResultToolBar");
            this.ResultToolBar.Name = "ResultToolBar";
            this.ResultToolBar.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // ToolButton_ResultSuccess
            // 
            resources.ApplyResources(this.ToolButton_ResultSuccess, "ToolButton_ResultSuccess");
            this.ToolButton_ResultSuccess.Checked = true;
            this.ToolButton_ResultSuccess.CheckOnClick = true;
            this.ToolButton_ResultSuccess.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ToolButton_ResultSuccess.Image = global::SearchManager.Properties.Resources.success16;
            this.ToolButton_ResultSuccess.Name = "ToolButton_ResultSuccess";
            this.ToolButton_ResultSuccess.CheckedChanged += new System.EventHandler(this.ToolButton_ResultSuccess_CheckedChanged);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            resources.ApplyResources(this.toolStripSeparator11, "toolStripSeparator11");
            // 
            // ToolButton_ResultInfomation
            // 
            resources.ApplyResources(this.ToolButton_ResultInfomation, "ToolButton_ResultInfomation");
            this.ToolButton_ResultInfomation.Checked = true;
            this.ToolButton_ResultInfomation.CheckOnClick = true;
            this.ToolButton_ResultInfomation.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ToolButton_ResultInfomation.Image = global::SearchManager.Properties.Resources.infomation16;
            this.ToolButton_ResultInfomation.Name = "ToolButton_ResultInfomation";
            this.ToolButton_ResultInfomation.CheckedChanged += new System.EventHandler(this.ToolButton_ResultInfomation_CheckedChanged);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            resources.ApplyResources(this.toolStripSeparator12, "toolStripSeparator12");
            // 
            // ToolButton_ResultWarning
            // 
            resources.ApplyResources(this.ToolButton_ResultWarning, "ToolButton_ResultWarning");
            this.ToolButton_ResultWarning.Checked = true;
            this.ToolButton_ResultWarning.CheckOnClick = true;
            this.ToolButton_ResultWarning.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ToolButton_ResultWarning.Image = global::SearchManager.Properties.Resources.warning16;
            this.ToolButton_ResultWarning.Name = "ToolButton_ResultWarning";
            this.ToolButton_ResultWarning.CheckedChanged += new System.EventHandler(this.ToolButton_ResultWarning_CheckedChanged);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            resources.ApplyResources(this.toolStripSeparator13, "toolStripSeparator13");
            // 
            // ToolButton_ResultError
            // 
            resources.ApplyResources(this.ToolButton_ResultError, "ToolButton_ResultError");
            this.ToolButton_ResultError.Checked = true;
            this.ToolButton_ResultError.CheckOnClick = true;
            this.ToolButton_ResultError.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ToolButton_ResultError.Image = global::SearchManager.Properties.Resources.error16;
            this.ToolButton_ResultError.Name = "ToolButton_ResultError";
            this.ToolButton_ResultError.CheckedChanged += new System.EventHandler(this.ToolButton_ResultError_CheckedChanged);
            // 
            // ResultPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.Panel_Result);
            this.Controls.Add(this.ResultToolBar);
            this.DoubleBuffered = true;
            this.Name = "ResultPanel";
            this.Panel_Result.ResumeLayout(false);
            this.ResultToolBar.ResumeLayout(false);
            this.ResultToolBar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Names passed to the last ShowPanel call; every refresh rebuilds the list from these, so
        /// toggling a filter needs no new input from the caller.
        /// </summary>
        protected List<String> filelist = new List<string>();
        /// <summary>
        /// Holds the current sort column and direction; the constructor installs it as the list's
        /// sorter and header clicks update it.
        /// </summary>
        protected ResultListViewSort lvwColumnSorter = new ResultListViewSort();
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ResultPanel()
        {
            InitializeComponent();

            // ソーターの設定
            listView.ListViewItemSorter = lvwColumnSorter;

            // 描画先をバックバッファに
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
        }

        /// <summary>
        /// パネルの表示を更新する
        /// </summary>
        public override void ShowPanel()
        {
            // ToArray takes a copy before the overload clears filelist, so the current names
            // survive and are shown again.
            this.ShowPanel(filelist.ToArray());
        }

        /// <summary>
        /// パネルの表示を更新する
        /// </summary>
        public void ShowPanel(string[] results)
        {
            // 一覧の表示をクリアする
            filelist.Clear();

            // 一覧に表示するファイル名を取得する
            filelist.AddRange(results);

            // 一覧の表示を更新する
            refreshResultList();
        }

        /// <summary>
        /// リストビューにファイル名を表示する
        /// </summary>
        public void refreshResultList()
        {
            // Per-status counts for this refresh; they include results whose button is unchecked,
            // so each button shows how many exist even while they are hidden.
            int itemCountSuccess = 0;
            int itemCountInfomation = 0;
            int itemCountWarning = 0;
            int itemCountError = 0;

            // 結果ビューの内容を削除する
            this.listView.Items.Clear();

            // Example: in SearchOnly mode with the source column 200 and the work column 150 wide,
            // the source column becomes 350 and the work column 0. In the other mode a zero-width
            // work column splits the source column, so 350 gives 175 and 175. The width tests keep
            // each step from repeating on later refreshes in the same mode.
            if (MainForm.SystemSetting.AppMode == eAppMode.SearchOnly)
            {
                if (this.ColumnHeader_WorkFolder.Width > 0)
                {
                    this.ColumnHeader_SrcFolder.Width += this.ColumnHeader_WorkFolder.Width;
                    this.ColumnHeader_WorkFolder.Width = 0;
                }
            }
            else
            {
                if (this.ColumnHeader_WorkFolder.Width == 0)
                {
                    this.ColumnHeader_SrcFolder.Width /= 2;
                    this.ColumnHeader_WorkFolder.Width = this.ColumnHeader_SrcFolder.Width;
                }
            }

            // メッセージ件数の表示を更新する
            this.ToolButton_ResultSuccess.Text = String.Format(Properties.Resources.RESULTSTATUS_SUCCESS, itemCountSuccess);
            // Together with the success line above, this resets each button's text to a zero
            // count, so a status with no results still shows 0.
            this.ToolButton_ResultInfomation.Text = String.Format(Properties.Resources.RESULTSTATUS_INFOMATION, itemCountInfomation);
            this.ToolButton_ResultWarning.Text = String.Format(Properties.Resources.RESULTSTATUS_WARNING, itemCountWarning);
            this.ToolButton_ResultError.Text = String.Format(Properties.Resources.RESULTSTATUS_ERROR, itemCountError);

            // 検索結果の表示を作成する
            List<ListViewItem> items = new List<ListViewItem>();
            foreach (String filename in filelist)
            {
                // Names with no data or no result are skipped without being counted.
                Data data = MainForm.ManageData.GetDataEx(filename);
                if (data != null && data.Result !=null)
                {
                    switch (data.Result.Status)
                    {
                        case eResultStatus.eSuccess:
                            // The count is raised and shown before the Checked test, so hidden
                            // results are still counted; continue only skips building the row.
                            this.ToolButton_ResultSuccess.Text = String.Format(Properties.Resources.RESULTSTATUS_SUCCESS, ++itemCountSuccess);
                            if (!this.ToolButton_ResultSuccess.Checked)
                                continue;
                            break;
                        case eResultStatus.eInfomation:
                            this.ToolButton_ResultInfomation.Text = String.Format(Properties.Resources.RESULTSTATUS_INFOMATION, ++itemCountInfomation);
                            if (!this.ToolButton_ResultInfomation.Checked)
                                continue;
                            break;
                        case eResultStatus.eWarning:
                            this.ToolButton_ResultWarning.Text = String.Format(Properties.Resources.RESULTSTATUS_WARNING, ++itemCountWarning);
                            if (!this.ToolButton_ResultWarning.Checked)
                                continue;
                            break;
                        case eResultStatus.eError:
                            this.ToolButton_ResultError.Text = String.Format(Properties.Resources.RESULTSTATUS_ERROR, ++itemCountError);
                            if (!this.ToolButton_ResultError.Checked)
                                continue;
                            break;
                        // Any other status is neither counted nor listed.
                        default:
                            continue;

                    }
                    // The first column is left empty and shows only the status icon; the other
                    // values follow the header order.
                    String[] subItems = new String[] { "", data.Name, data.Parent.SrcPath, data.Parent.WorkPath, data.Result.Text };
                    ListViewItem item = new ListViewItem(subItems);
                    // The numeric value of each status must match its image position in
                    // ResultImageList.
                    item.ImageIndex = (int)data.Result.Status;
                    items.Add(item);
                }
            }
            // Rows are added in one batch inside BeginUpdate and EndUpdate, and Sort reapplies the
            // sorter's current column and order to them.
            this.listView.BeginUpdate();
            this.listView.Items.AddRange(items.ToArray());
            this.listView.Sort();
            this.listView.EndUpdate();
        }

        /// <summary>
        /// ヘッダーがクリックされたときの処理
        /// </summary>
        private void ListView_CmdResult_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Clicking the sorted column flips between ascending and descending; any other column
            // becomes the sort column in ascending order.
            if (e.Column == this.lvwColumnSorter.SortColumn)
            {
                if (this.lvwColumnSorter.Order == SortOrder.Ascending)
                {
                    this.lvwColumnSorter.Order = SortOrder.Descending;
                }
                else
                {
                    this.lvwColumnSorter.Order = SortOrder.Ascending;
                }
            }
            else
            {
                // 違う列を選択した場合は列番を変更して昇順
                this.lvwColumnSorter.SortColumn = e.Column;
                this.lvwColumnSorter.Order = SortOrder.Ascending;
            }
            this.listView.Sort();
        }

        /// <summary>
        /// ボタン押下時の処理
        /// </summary>
        private void ToolButton_ResultSuccess_CheckedChanged(object sender, EventArgs e)
        {
            // CheckOnClick has already flipped Checked when this runs, so the rebuild uses the new
            // state; the other three handlers do the same for their status.
            refreshResultList();
        }

        /// <summary>
        /// ボタン押下時の処理
        /// </summary>
        private void ToolButton_ResultInfomation_CheckedChanged(object sender, EventArgs e)
        {
            refreshResultList();
        }

        /// <summary>
        /// ボタン押下時の処理
        /// </summary>
        private void ToolButton_ResultWarning_CheckedChanged(object sender, EventArgs e)
        {
            refreshResultList();
        }

        /// <summary>
        /// ボタン押下時の処理
        /// </summary>
        private void ToolButton_ResultError_CheckedChanged(object sender, EventArgs e)
        {
            refreshResultList();
        }

    }
}
