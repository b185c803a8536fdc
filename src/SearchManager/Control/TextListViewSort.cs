using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Diagnostics;

using SearchManager.ManageData;
using SearchManager.Common;

namespace SearchManager.Control
{
    /// <summary>
    /// Compares ListView rows by the text of one subitem, in the direction set by Order.
    /// </summary>
    public class TextListViewSort : IComparer
    {
        protected int ColumnToSort;
        protected SortOrder OrderOfSort;
        protected CaseInsensitiveComparer ObjectCompare;

        public TextListViewSort()
        {
            // Initialize the column to '0'.
            ColumnToSort = 0;

            // Initialize the sort order to 'none'.
            OrderOfSort = SortOrder.None;

            // Initialize the CaseInsensitiveComparer object.
            ObjectCompare = new CaseInsensitiveComparer();
        }

        // Perform the sort comparison
        public virtual int Compare(object x, object y)
        {
            try
            {
                // A null item compares equal to anything instead of raising an exception.
                if (x == null || y == null)
                {
                    return (0);
                }

                ListViewItem lviX = (ListViewItem)x;
                ListViewItem lviY = (ListViewItem)y;

                // Compare the two items.
                int compareResult = string.Compare(lviX.SubItems[ColumnToSort].Text, lviY.SubItems[ColumnToSort].Text);
                
                // Calculate correct return value based on object comparison
                if (OrderOfSort == SortOrder.Ascending)
                {
                    return compareResult;
                }
                else if (OrderOfSort == SortOrder.Descending)
                {
                    // Negating the result reverses the order; with SortOrder.None every pair is
                    // equal and the list keeps no defined order.
                    return (-compareResult);
                }
                else
                {
                    // Return '0' to indicate they are equal
                    return (0);
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a row that is not a ListViewItem or a column index past its
                // subitems, is logged and treated as equal, so a sort never throws.
                Trace.WriteLine(ex.ToString());
                return (0);
            }
        }

        // Gets or sets the column number to sort.
        public int SortColumn
        {
            set
            {
                ColumnToSort = value;
            }
            get
            {
                return (ColumnToSort);
            }
        }

        // Gets or sets the order of sorting to use.
        public SortOrder Order
        {
            set
            {
                OrderOfSort = value;
            }
            get
            {
                return (OrderOfSort);
            }
        }
    }

    /// <summary>
    /// Compares rows by the chosen property of the file behind each row rather than by the shown
    /// text.
    /// </summary>
    public class FileListViewSort : TextListViewSort
    {
        public FileListViewSort()
            : base()
        {
            // File lists sort ascending from the start, whereas the base class starts with None.
            this.OrderOfSort = SortOrder.Ascending;
        }

        public override int Compare(object x, object y)
        {
            try
            {
                if (x == null || y == null)
                {
                    return (0);
                }

                // Rows are looked up by their text (x.ToString()) in the shared data store; a row
                // with no matching entry compares equal to everything.
                Data dataX = MainForm.ManageData.GetDataEx(x.ToString());
                Data dataY = MainForm.ManageData.GetDataEx(y.ToString());
                if (dataX == null || dataY == null)
                {
                    return (0);
                }

                ColumnSetInfo columnSetInfo = MainForm.ListViewSetting.CurrentColumnSetInfo;
                // The column index is checked against the current column set, since that set can
                // change while this sorter keeps an old index.
                if (ColumnToSort < 0 || ColumnToSort >= columnSetInfo.ColumnList.Count)
                {
                    return (0);
                }
                string propertyName = columnSetInfo.ColumnList[ColumnToSort].Name;
                // A column with no property name has nothing to sort by, so all rows compare
                // equal.
                if (propertyName.Length == 0)
                {
                    return (0);
                }

                string strX = dataX.GetProperty(propertyName);
                string strY = dataY.GetProperty(propertyName);

                // for file size
                if( (ePropertyValueType)FileIO.SystemProperty.GetPropertyType(propertyName) == ePropertyValueType.ePDDT_NUMBER)
                {
                    strX = Utility.ConvertFileSizeStrToNum(strX);
                    strY = Utility.ConvertFileSizeStrToNum(strY);

                    // Sizes are compared as text, so both numbers are zero-padded to the same
                    // width first; "900" and "1024" become "0900" and "1024", which then order by
                    // numeric value.
                    int nMaxLen = Math.Max(strX.Length, strY.Length );
                    strX = strX.PadLeft(nMaxLen, '0');
                    strY = strY.PadLeft(nMaxLen, '0');
                }

                // Compare the two items.
                int compareResult = string.Compare(strX, strY, true);

                // Calculate correct return value based on object comparison
                if (OrderOfSort == SortOrder.Ascending)
                {
                    return compareResult;
                }
                else if (OrderOfSort == SortOrder.Descending)
                {
                    return (-compareResult);
                }
                else
                {
                    // Return '0' to indicate they are equal
                    return (0);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                return (0);
            }
        }
    }

    /// <summary>
    /// Like FileListViewSort, except that column 0 sorts by the result status icon.
    /// </summary>
    public class ResultListViewSort : FileListViewSort
    {
        public ResultListViewSort()
            : base()
        {
            this.OrderOfSort = SortOrder.Ascending;
        }

        public override int Compare(object x, object y)
        {
            try
            {
                // ファイルの種類
                if (ColumnToSort == 0)
                {
                    // Rows are ordered by icon index, so items sharing a status icon stay
                    // together; the subtraction cannot overflow for image list indices.
                    int compareResult = (x as ListViewItem).ImageIndex - (y as ListViewItem).ImageIndex;

                    // Calculate correct return value based on object comparison
                    if (OrderOfSort == SortOrder.Ascending)
                    {
                        return compareResult;
                    }
                    else if (OrderOfSort == SortOrder.Descending)
                    {
                        return (-compareResult);
                    }
                    else
                    {
                        // Return '0' to indicate they are equal
                        return (0);
                    }
                }
                else
                {
                    // Every column other than 0 is sorted by file property.
                    return base.Compare(x, y);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                return (0);
            }
        }
    }
}
