/*
 * Shows a list of documents with their search result status, and lets the user filter that list by
 * status and sort it by column. ShowList stores a list of document IDs, and refreshResultList
 * rebuilds the ListView from those IDs by looking each one up in MainForm.ManageData. The four
 * status buttons act as filters and show a count for each status, and toggling any of them
 * rebuilds the list. Sorting is handled by a shared ResultListViewSort instance, so the chosen
 * column and direction stay in effect across rebuilds.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CsSearchManager.ManageData;
using CsSearchManager.Properties;

namespace CsSearchManager.Control
{
    /// <summary>
    ///  검색결과 리스트 UI     
    /// </summary>
    public partial class ResultPanel : UserControl
    {
        /// <summary>
        /// IDs of the documents last passed to ShowList. Every refresh rebuilds the view from this
        /// list, so changing a filter needs no new data from the caller.
        /// </summary>
        protected List<string> filelist = new List<string>();
        /// <summary>
        /// Set as the ListView's sorter in the constructor and changed by column clicks. Because it
        /// is never replaced, a rebuilt list is sorted the same way as before.
        /// </summary>
        protected ResultListViewSort lvwColumnSorter = new ResultListViewSort();

        /// <summary>
        ///  컨트롤러 초기화
        /// </summary>
        public ResultPanel()
        {
            InitializeComponent();

            // 컬럼 정렬 처리기      
            ListView_CmdResult.ListViewItemSorter = lvwColumnSorter;

            // Painting in WM_PAINT with double buffering cuts flicker while the list is rebuilt,
            // and ResizeRedraw repaints the whole control on resize.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
        }

        /// <summary>
        ///  결과 리스트 표시   
        /// </summary>
        /// <param name="results">표시할 문서 ID 리스트</param>
        public void ShowList(List<string> results)
        {
            // The IDs are copied into filelist, so later changes to the caller's list have no
            // effect until ShowList is called again.
            filelist.Clear();
            filelist.AddRange(results);

            refreshResultList();
        }

        /// <summary>
        ///  결과 리스트 갱신
        /// </summary>
        public void refreshResultList()
        {           
            // The counts include every document with a known status, even if its button is
            // unchecked. The button labels therefore show totals while the list shows only the
            // checked statuses.
            int countSuccess = 0;
            int countInfomation = 0;
            int countWarning = 0;
            int countError = 0;

            // ListView Item 초기화
            ListView_CmdResult.Items.Clear();

            // 툴바 버튼 초기화
            ToolButton_ResultSuccess.Text = string.Format(Properties.Resources.RESULTSTATUS_SUCCESS, countSuccess);
            // All labels are reset to zero here because inside the loop a label changes only when
            // a matching document is found, so a status with no documents would otherwise keep its
            // old count.
            ToolButton_ResultInfomation.Text = string.Format(Properties.Resources.RESULTSTATUS_INFOMATION, countInfomation);
            ToolButton_ResultWarning.Text = string.Format(Properties.Resources.RESULTSTATUS_WARNING, countWarning);
            ToolButton_ResultError.Text = string.Format(Properties.Resources.RESULTSTATUS_ERROR, countError);
     
            List<ListViewItem> items = new List<ListViewItem>();

            foreach (var item in filelist)
            {
                // IDs that GetDataEx cannot resolve, and documents with no Result, are skipped:
                // they are neither counted nor listed.
                var dmdoc = MainForm.ManageData.GetDataEx(item);
                if (dmdoc != null)
                {
                    if (dmdoc.Result != null)
                    {
                        switch (dmdoc.Result.Status)
                        {
                            case eResultStatus.eSuccess:
                                {
                                    ToolButton_ResultSuccess.Text = string.Format(Properties.Resources.RESULTSTATUS_SUCCESS, ++countSuccess);
                                    // This continue leaves the switch and moves on to the next ID,
                                    // so the document is counted but gets no row. For example,
                                    // with three successes and the success button unchecked, the
                                    // label shows 3 and no success rows appear.
                                    if (ToolButton_ResultSuccess.Checked == false)
                                        continue;
                                }
                                break;
                            case eResultStatus.eInfomation:
                                {
                                    ToolButton_ResultInfomation.Text = string.Format(Properties.Resources.RESULTSTATUS_INFOMATION, ++countInfomation);
                                    if (ToolButton_ResultInfomation.Checked == false)
                                        continue;
                                }
                                break;
                            case eResultStatus.eWarning:
                                {
                                    ToolButton_ResultWarning.Text = string.Format(Properties.Resources.RESULTSTATUS_WARNING, ++countWarning);
                                    if (ToolButton_ResultWarning.Checked == false)
                                        continue;
                                }
                                break;
                            case eResultStatus.eError:
                                {
                                    ToolButton_ResultError.Text = string.Format(Properties.Resources.RESULTSTATUS_ERROR, ++countError);
                                    if (ToolButton_ResultError.Checked == false)
                                        continue;
                                }
                                break;
                            default:
                                // A status outside the four handled cases is neither counted nor
                                // shown.
                                continue;
                        }

                        // 표시할 컬럼 목록
                        string[] drow = new string[] {
                            "",
                            dmdoc.Name,
                            dmdoc.Parent.SrcPath,
                            dmdoc.Parent.WorkPath,
                            dmdoc.Result.Text };

                        // The first column's text is empty; the status appears only as the row
                        // icon.
                        ListViewItem view = new ListViewItem(drow);

                        // The icon is picked by using the status's numeric value as an index into
                        // ResultImageList. The enum order must therefore match the image order:
                        // error, warning, success, infomation.
                        view.ImageIndex = (int)dmdoc.Result.Status;

                        items.Add(view);
                    }
                }
            }

            ListView_CmdResult.BeginUpdate();
            ListView_CmdResult.Items.AddRange(items.ToArray());
            // Sort reapplies lvwColumnSorter to the new rows inside the BeginUpdate/EndUpdate
            // pair, so the list is drawn once, already sorted.
            ListView_CmdResult.Sort();
            ListView_CmdResult.EndUpdate();
        }

        /// <summary>
        ///  리스트 항목 클릭, 정렬 기능 처리
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ListView_CmdResult_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // 클릭한 컬럼이 기존 컬럼과 같을 경우 오름차순 내림차순 변경
            if (e.Column == lvwColumnSorter.SortColumn)
            {
                // Clicking the current sort column again flips its direction; clicking a different
                // column starts it in ascending order.
                if (lvwColumnSorter.Order == SortOrder.Ascending)
                    lvwColumnSorter.Order = SortOrder.Descending;
                else
                    lvwColumnSorter.Order = SortOrder.Ascending;
            }
            else
            {
                // 컬럼이 다른경우 새로운 컬럼이 갖는다.
                lvwColumnSorter.SortColumn = e.Column;
                lvwColumnSorter.Order = SortOrder.Ascending;
            }

            // 갱신
            ListView_CmdResult.Sort();
        }

        /// <summary>
        ///  버튼 설정이 바뀔 때 리스트 갱신
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        #region ToolButton
        private void ToolButton_ResultSuccess_CheckedChanged(object sender, EventArgs e)
        {
            // Each toggle rebuilds the whole list from filelist, so the counts and rows always
            // match the current button states.
            refreshResultList();
        }

        private void ToolButton_ResultInfomation_CheckedChanged(object sender, EventArgs e)
        {
            refreshResultList();
        }

        private void ToolButton_ResultWarning_CheckedChanged(object sender, EventArgs e)
        {
            refreshResultList();
        }

        private void ToolButton_ResultError_CheckedChanged(object sender, EventArgs e)
        {
            refreshResultList();
        }
        #endregion


    }
}
