/*
 * Result-list sorter: the status column (index 0) is ordered by each item's ImageIndex, and every
 * other column goes to the file-list comparison.
 */
using System;
using System.Windows.Forms;
using CsSearchManager.ManageData;

namespace CsSearchManager.Control
{
    /// <summary>
    /// 結果リストビューのリストアイテムソート用クラス
    /// </summary>
    public class ResultListViewSort : FileListViewSort
    {
        public ResultListViewSort()
        {
            OrderOfSort = SortOrder.Ascending;
        }

        /// <summary>
        /// Example: ImageIndex 2 against 0 gives 2, so ascending puts the index-0 item first and
        /// descending reverses that; an argument that is not a ListViewItem throws and gives 0.
        /// </summary>
        public override int Compare(Object x, Object y)
        {
            try
            {
                //ステータス列の場合
                if (ColumnToSort == 0)
                {
                    //ステータスの比較
                    int ret = (x as ListViewItem).ImageIndex - (y as ListViewItem).ImageIndex;

                    //降順の場合は戻り値を正負逆にして返す
                    if (OrderOfSort == SortOrder.Ascending)
                        return ret;
                    else if (OrderOfSort == SortOrder.Descending)
                        return -ret;
                    else
                        return 0;
                }

                return base.Compare(x, y);
            }
            catch (System.Exception)
            {
                return 0;
            }
        }
    }

}
