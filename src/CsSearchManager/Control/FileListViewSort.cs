/*
 * Compares two file-list items by the currently sorted column. Each item's managed data is found
 * from the argument's string form, and the column's property is read from that data. File-size
 * columns are turned into zero-padded numeric strings so that text comparison orders them by size;
 * every other column compares as case-insensitive text. OrderOfSort then keeps or flips the
 * result.
 */
using System;
using System.Windows.Forms;
using CsSearchManager.ManageData;
using CsSearchManager.Common;

namespace CsSearchManager.Control
{
    /// <summary>
    /// ファイルリストビューのリストアイテムソート用クラス
    /// </summary>
    public class FileListViewSort : TextListViewSort
    {
        public FileListViewSort()
        {
            OrderOfSort = SortOrder.Ascending;
        }

        public override int Compare(Object x, Object y)
        {
            try
            {
                // Unknown data, a column index out of range, an unnamed column or any exception
                // all give 0, so such items count as equal instead of stopping the sort.
                if (x == null || y == null)
                    return 0;

                //インスタンスを取得
                CsSearchManager.ManageData.Data dx = MainForm.ManageData.GetDataEx(x.ToString());
                CsSearchManager.ManageData.Data dy = MainForm.ManageData.GetDataEx(y.ToString());
                if (dx == null || dy == null)
                    return 0;

                //現在の列情報を取得
                ColumnSetInfo set = MainForm.ListViewSetting.CurrentColumnSetInfo;

                //ソートする列情報のプロパティ名を取得
                if (ColumnToSort < 0 || ColumnToSort >= set.ColumnList.Count)
                    return 0;
                string colname = set.ColumnList[ColumnToSort].Name;
                if (colname.Length == 0)
                    return 0;

                string s1 = dx.GetProperty(colname);
                string s2 = dy.GetProperty(colname);

                //プロパティの型がサイズ型なら数値文字列に変換し桁を揃えて比較する
                if (CsSearchManager.Common.FileIO.SystemProperty.GetPropertyType(colname) == PropertyType.Filesize)
                {
                    // Example: 1024 and 512 become "1024" and "0512", which compare by size;
                    // unpadded, "512" would sort after "1024" as text.
                    s1 = Utility.ConvertFileSizeStrToNum(s1);
                    s2 = Utility.ConvertFileSizeStrToNum(s2);
                    int len = Math.Max(s1.Length, s2.Length);
                    s1 = s1.PadLeft(len, '0');
                    s2 = s2.PadLeft(len, '0');
                }

                //strを比較する
                int ret = String.Compare(s1, s2, true);

                //降順の場合は戻り値を正負逆にして返す
                if (OrderOfSort == SortOrder.Ascending)
                    return ret;
                else if (OrderOfSort == SortOrder.Descending)
                    return -ret;
                else
                    return 0;
            }
            catch (System.Exception)
            {
                return 0;
            }
        }
    }
}
