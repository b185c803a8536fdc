/*
 * Shows the properties of the file selected in the main form in a three-column list (name, value,
 * type), and lets the user edit and write back the file's custom properties. A toolbar picks one
 * of three modes. File mode reads Windows Shell properties through ShellFile. Custom mode reads
 * custom properties either through SWDocumentManager or through FileIO.CustomProperty. The third
 * mode only empties the list. In custom mode, a left click on a value cell lays a typed editor
 * over that cell; editor change events copy the new text into the selected row and enable Apply.
 * Apply turns the rows back into typed values and writes them to the file. All list loads reapply
 * the sort column and order saved in MainForm.UserSetting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

using System.Diagnostics;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using SearchManager.Common;
using SearchManager.Core;
using SearchManager.ManageData;
using SearchManager.Dialog;
using SearchManager.Properties;

using Microsoft.WindowsAPICodePack.Shell;
using Microsoft.WindowsAPICodePack.Shell.PropertySystem;

namespace SearchManager.Control
{
    public class PropertyPanel : BasePanel
    {
        /// <summary>
        /// Comparer installed as the list's ListViewItemSorter; its SortColumn and Order are
        /// reloaded from user settings after each listing and changed by column clicks.
        /// </summary>
        private TextListViewSort lvwColumnSorter = new TextListViewSort();
        /// <summary>
        /// True while PropListView_MouseDown fills an editor, so the change handlers ignore the
        /// values it sets and neither enable Apply nor rewrite the row.
        /// </summary>
        private bool load_control = false;
        /// <summary>
        /// Set by showCustomPropertyList and read by PropListView_MouseDown to block editing; no
        /// other code changes it, so it keeps the value from the last custom listing.
        /// </summary>
        private bool file_readonly = false;

        private IContainer components;
        private TransparentToolStrip PropertyToolBar;
        private ToolStripButton ToolButton_FileProperty;
        private ToolStripButton ToolButton_CustomProperty;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton ToolButton_SearchManagerProperty;
        private Button Button_Apply;
        private ToolStripSeparator toolStripSeparator3;
        /// <summary>
        /// The four value editors share one off-screen, hidden slot; PropListView_MouseDown moves
        /// at most one of them over a value cell, chosen by the row's Type column text.
        /// </summary>
        private TextBox TextBox_Value;
        private ComboBox ComboBox_Value;
        private DateTimePicker DateTimePicker_Value;
        private NumericUpDown NumericUpDown_Value;
        private ColumnHeader ColumnHeader_Name;
        private ColumnHeader ColumnHeader_Value;
        private ColumnHeader ColumnHeader_Type;
        private Panel Panel_PropListView;
        private Button Button_ShowPropDialog;
        private DoubleBufferListView PropListView;
        private ContextMenuStrip PropertyContextMenu;
        private ToolStripMenuItem refreshRToolStripMenuItem;

        //*********************************************************************//
        #region Cunstructor

        public PropertyPanel()
            : base()
        {
            // Must run first, because every control field used on the next lines is created here.
            InitializeComponent();

            PropListView.ListViewItemSorter = lvwColumnSorter;

            // Starts with Apply disabled and all editors hidden off-screen.
            initializeControl();
        }

        #endregion

        //*********************************************************************//
        #region Interface
        //*********************************************************************//

        public override void ShowPanel(string path)
        {
            // Re-runs the click handler of whichever mode is checked, so the list is rebuilt for
            // the newly selected item; if no button is checked it falls back to file mode. The
            // list itself is built from the Path property through getFilePath, not from the path
            // argument.
            if (ToolButton_FileProperty.Checked)
            {
                ToolButton_FileProperty_Click(null, null);
            }
            else if (ToolButton_CustomProperty.Checked)
            {
                ToolButton_CustomProperty_Click(null, null);
            }
            else if (ToolButton_SearchManagerProperty.Checked)
            {
                ToolButton_SearchManagerProperty_Click(null, null);
            }
            else
            {
                ToolButton_FileProperty_Click(null, null);
            }

            // The argument only decides whether the Shell property dialog can be opened.
            Button_ShowPropDialog.Enabled = !string.IsNullOrEmpty(path);
        }

        /// <summary>
        /// Empties the rows only; the mode and the editor state are left as they are.
        /// </summary>
        public override void Clear()
        {
            PropListView.Items.Clear();
        }

        #endregion

        //*********************************************************************//
        #region Private Function Implement
        //*********************************************************************//

        private void initializeControlPosition()
        {
            // A 30 by 15 rectangle at x = -50 lies left of the visible area, so any editor parked
            // here cannot be seen even before Visible is cleared.
            Rectangle r = new Rectangle(-50, 0, 30, 15);
            TextBox_Value.Bounds = r;
            DateTimePicker_Value.Bounds = r;
            NumericUpDown_Value.Bounds = r;
            ComboBox_Value.Bounds = r;

            // Both button positions are design lengths scaled for the system DPI by
            // Utility.ConvertLengthForSystemDpi.
            Button_Apply.Location = new Point(Utility.ConvertLengthForSystemDpi(340), 0);
            Button_ShowPropDialog.Location = new Point(Utility.ConvertLengthForSystemDpi(620), 0);

            TextBox_Value.Visible = false;
            DateTimePicker_Value.Visible = false;
            NumericUpDown_Value.Visible = false;
            ComboBox_Value.Visible = false;
        }

        /// <summary>
        /// Called on every mode switch: it discards a pending edit state by disabling Apply and
        /// closes any open editor.
        /// </summary>
        private void initializeControl()
        {
            Button_Apply.Enabled = false;

            initializeControlPosition();
        }

        /// <summary>
        /// The handler sets all three Checked states itself, so exactly one mode stays checked even
        /// when CheckOnClick has just unchecked the clicked button.
        /// </summary>
        private void ToolButton_FileProperty_Click(object sender, EventArgs e)
        {
            ToolButton_FileProperty.Checked = true;
            ToolButton_CustomProperty.Checked = false;
            ToolButton_SearchManagerProperty.Checked = false;

            initializeControl();

            // The force argument is false here and true from the Refresh menu item.
            showFilePropertyList(getFilePath(), false);
            PropListView.Sort();
        }

        private void ToolButton_CustomProperty_Click(object sender, EventArgs e)
        {
            ToolButton_FileProperty.Checked = false;
            ToolButton_CustomProperty.Checked = true;
            ToolButton_SearchManagerProperty.Checked = false;

            initializeControl();

            // Reads custom properties of the working copy or source file chosen by getFilePath.
            showCustomPropertyList(getFilePath());
            PropListView.Sort();
        }

        private void ToolButton_SearchManagerProperty_Click(object sender, EventArgs e)
        {
            ToolButton_FileProperty.Checked = false;
            ToolButton_CustomProperty.Checked = false;
            ToolButton_SearchManagerProperty.Checked = true;

            initializeControl();

            // This mode only clears the list, so it shows no rows.
            showSearchManagerPropertyList(getFilePath());
            PropListView.Sort();
        }

        /// <summary>
        /// Builds a name-to-value table from every row and writes it to the file in one call. Rows
        /// with an empty Name are skipped. When two rows share a name, the first one wins. Rows
        /// whose text does not parse as their type are left out of the write.
        /// </summary>
        private void Button_Apply_Click(object sender, EventArgs e)
        {
            Cursor bkCursor = Utility.SetCursor(Cursors.WaitCursor);

            // With nothing selected, the editor change handlers, which write only to a single
            // selected row, can no longer alter any row while the values are collected.
            PropListView.SelectedItems.Clear();

            Hashtable ht = new Hashtable();

            int iData;
            decimal dData;
            DateTime dtData;

            foreach (ListViewItem item in PropListView.Items)
            {
                if (!string.IsNullOrEmpty(item.Name) && !ht.Contains(item.Name))
                {
                    switch (Utility.PropertyTextToType(item.SubItems[2].Text))
                    {
                        case ePropertyValueType.ePDDT_NUMBER:
                            // The presence of a dot chooses the parse: "42" becomes int 42,
                            // "12.50" becomes decimal 12.50, and "abc" fails int.TryParse, so its
                            // row is skipped.
                            if (item.SubItems[1].Text.IndexOf('.') < 0)
                            {
                                if(!int.TryParse(item.SubItems[1].Text, out iData))
                                {
                                    continue;
                                }

                                ht.Add(item.Name, iData);
                            }
                            else
                            {
                                if (!decimal.TryParse(item.SubItems[1].Text, out dData))
                                {
                                    continue;
                                }

                                ht.Add(item.Name, dData);
                            }
                            break;

                        case ePropertyValueType.ePDDT_BOOLEAN:
                            // True only when the cell text equals Resources.TEXT_YES; any other
                            // text is stored as false.
                            ht.Add(item.Name, item.SubItems[1].Text == Resources.TEXT_YES);
                            break;

                        case ePropertyValueType.ePDDT_DATETIME:
                            if (!DateTime.TryParse(item.SubItems[1].Text, out dtData))
                            {
                                continue;
                            }

                            ht.Add(item.Name, dtData);
                            break;

                        case ePropertyValueType.ePDDT_STRING:
                        default:
                            // Unknown type texts fall through to this case and are written as
                            // plain strings.
                            ht.Add(item.Name, item.SubItems[1].Text);
                            break;
                    }
                }
            }

            string filePath = getFilePath();
            // The document manager API takes string values only, so every collected value, int,
            // decimal, bool or DateTime, is flattened with ToString before the write.
            if (FileIO.IsSWFile(filePath))
            {
                using (SWDocumentManager swDocMng = new SWDocumentManager())
                {
                    Dictionary<string, string> propDic = new Dictionary<string, string>();
                    foreach (string key in ht.Keys)
                    {
                        propDic[key] = ht[key].ToString();
                    }

                    if (swDocMng.SetCustomPropertyList(filePath, ref propDic))
                    {
                        // After a successful write, Apply is disabled, the managed data entry for
                        // Path is reloaded, and its row in the file list is redrawn so the new
                        // values show there. On failure an error dialog appears and Apply stays
                        // enabled, so the user can try again.
                        Button_Apply.Enabled = false;

                        ManageData.File file = MainForm.ManageData.GetDataEx(Path) as ManageData.File;
                        if (file != null)
                        {
                            file.Load();
                            MainForm.Instance.FileListViewManager.RedrawItem(file.SrcPath);
                        }
                    }
                    else
                    {
                        MessageTaskDialog.ShowErrorMessage(this, Resources.MESSAGE_ERROR_WRITE_CUSTOMPROP);
                    }
                }
            }
            else
            {
                // Other files take the typed Hashtable directly, so numbers, booleans and dates
                // keep their types.
                if (FileIO.CustomProperty.SetAllPropertys(filePath, ht))
                {
                    Button_Apply.Enabled = false;

                    ManageData.File file = MainForm.ManageData.GetDataEx(Path) as ManageData.File;
                    if (file != null)
                    {
                        file.Load();
                        MainForm.Instance.FileListViewManager.RedrawItem(file.SrcPath);
                    }
                }
                else
                {
                    MessageTaskDialog.ShowErrorMessage(this, Resources.MESSAGE_ERROR_WRITE_CUSTOMPROP);
                }
            }

            // Restores the cursor that was active before the wait cursor was shown.
            Utility.SetCursor(bkCursor);
        }

        private void Button_ShowPropDialog_Click(object sender, EventArgs e)
        {
            // Opens the Shell property dialog for the same working or source path the list shows,
            // owned by the main window.
            Utility.ShowProperties(MainForm.Instance.Handle, getFilePath());
        }

        /// <summary>
        /// Lists Windows Shell properties of path. An empty path leaves the list empty. Any
        /// exception is only traced, so a partly filled list can remain. The finally block still
        /// reapplies the saved sort in both cases.
        /// </summary>
        private void showFilePropertyList(string path, bool force)
        {
            try
            {

                PropListView.Items.Clear();
                if (string.IsNullOrEmpty(path))
                {
                    return;
                }

                using (ShellFile file = ShellFile.FromFilePath(path))
                {
                    foreach (IShellProperty prop in file.Properties.DefaultPropertyCollection)
                    {
                        addListViewItem(prop);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
            finally
            {
                lvwColumnSorter.SortColumn = MainForm.UserSetting.SortPropColumn;
                lvwColumnSorter.Order = MainForm.UserSetting.SortPropOrder;
                PropListView.Sort();
            }
        }

        /// <summary>
        /// Adds one Shell property as a row. Null properties are skipped, as are properties with a
        /// null value or without a display name. A property whose canonical name is already a row
        /// key is also skipped, so duplicates from the collection appear once.
        /// </summary>
        private void addListViewItem(IShellProperty property)
        {
            if (property == null)
            {
                return;
            }

            if (property.ValueAsObject == null)
            {
                return;
            }

            if(property.Description == null || string.IsNullOrEmpty(property.Description.DisplayName))
            {
                return;
            }

            if (PropListView.Items.ContainsKey(property.CanonicalName.ToLower()))
            {
                return;
            }

            string valueString = string.Empty;
            string typeString = string.Empty;
            switch (property.Description.ConditionType)
            {
                // Date values use the raw object text; every other type uses the Shell's display
                // formatting.
                case PropertyConditionType.DateTime:
                    valueString = property.ValueAsObject.ToString();
                    typeString = Resources.TEXT_PROPTYPE_DATETIME;
                    break;

                case PropertyConditionType.Boolean:
                    valueString = property.FormatForDisplay(PropertyDescriptionFormatOptions.None);
                    typeString = Resources.TEXT_PROPTYPE_BOOLEAN;
                    break;

                // Size and Number both map to the number type text, which is what
                // Button_Apply_Click and PropListView_MouseDown read back from the third column.
                case PropertyConditionType.Size:
                case PropertyConditionType.Number:
                    valueString = property.FormatForDisplay(PropertyDescriptionFormatOptions.None);
                    typeString = Resources.TEXT_PROPTYPE_NUMBER;
                    break;

                case PropertyConditionType.String:
                default:
                    valueString = property.FormatForDisplay(PropertyDescriptionFormatOptions.None);
                    typeString = Resources.TEXT_PROPTYPE_STRING;
                    break;
            }

            string[] listData = new string[] { property.Description.DisplayName, valueString, typeString };
            ListViewItem listItem = new ListViewItem(listData);
            // The canonical name is both the row key and its tag; the ContainsKey check above
            // depends on this key.
            listItem.Tag = listItem.Name = property.CanonicalName;
            PropListView.Items.Add(listItem);
        }

        /// <summary>
        /// Lists custom properties of the selected file. Folders and items unknown to
        /// MainForm.ManageData give an empty list. Exceptions are traced, and the finally block
        /// reapplies the saved sort.
        /// </summary>
        private void showCustomPropertyList(string path)
        {
            try
            {
                PropListView.Items.Clear();
                if (string.IsNullOrEmpty(path))
                {
                    return;
                }

                ManageData.Data data = MainForm.ManageData.GetDataEx(Path);
                if (data == null) return;
                if (data.DataType == eDataType.eFolder) return;

                // Editing is blocked when someone else has the file checked out, or when it is not
                // checked out but marked read-only; a file checked out by this user stays editable
                // even if read-only.
                file_readonly = false;
                if (data.IsCheckout)
                {
                    file_readonly = !data.IsCheckoutMySelf;
                }
                else if (data.IsReadOnly)
                {
                    file_readonly = true;
                }

                string srcPath = getFilePath();

                // SWファイルは特別あつかい
                if (FileIO.IsSWFile(srcPath))
                {
                    using (SWDocumentManager swDocMag = new SWDocumentManager())
                    {
                        Dictionary<string, string> propList;
                        Dictionary<string, ePropertyValueType> propListType;
                        if (!swDocMag.GetCustomPropertyList(srcPath, out propList, out propListType))
                        {
                            return;
                        }

                        foreach (KeyValuePair<string, string> prop in propList)
                        {
                            // The type dictionary is indexed by each value key, so both
                            // dictionaries are expected to share keys. Rows are keyed by property
                            // name, which Button_Apply_Click uses as the write key.
                            string[] listData = new string[] { prop.Key, prop.Value, Utility.PropertyTypeToText(propListType[prop.Key]) };
                            ListViewItem listItem = new ListViewItem(listData);
                            listItem.Name = prop.Key;
                            PropListView.Items.Add(listItem);
                        }
                    }
                }
                else
                {
                    // A null table means nothing could be read and leaves the list empty.
                    Hashtable allProp = FileIO.CustomProperty.GetAllPropertys(srcPath);
                    if (allProp == null)
                    {
                        return;
                    }

                    foreach (string key in allProp.Keys)
                    {
                        object propObj = allProp[key];
                        if (propObj == null)
                        {
                            continue;
                        }

                        // The type text is derived from the runtime type of the stored object, and
                        // null entries were already skipped above.
                        ePropertyValueType propType = Utility.PropertyObjectToType(propObj);
                        string propVal = Utility.PropertyObjectToText(propObj);

                        string[] listData = new string[] { key, propVal, Utility.PropertyTypeToText(propType) };
                        ListViewItem listItem = new ListViewItem(listData);
                        listItem.Name = key;
                        PropListView.Items.Add(listItem);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
            finally
            {
                lvwColumnSorter.SortColumn = MainForm.UserSetting.SortPropColumn;
                lvwColumnSorter.Order = MainForm.UserSetting.SortPropOrder;
                PropListView.Sort();
            }
        }

        /// <summary>
        /// Only empties the list.
        /// </summary>
        private void showSearchManagerPropertyList(string path)
        {
            PropListView.Items.Clear();
        }

        /// <summary>
        /// Maps the panel's Path to the file to read or write. Empty Path, an unknown item or a
        /// folder gives an empty string. If this user has the file checked out and the working copy
        /// exists, the working path is used; otherwise the source path.
        /// </summary>
        private string getFilePath()
        {
            if (string.IsNullOrEmpty(Path))
            {
                return string.Empty;
            }

            ManageData.Data data = MainForm.ManageData.GetDataEx(Path);
            if (data == null) return string.Empty;
            if (data.DataType == eDataType.eFolder) return string.Empty;

            if (data.IsCheckoutMySelf && FileIO.IsExists(data.WorkPath))
            {
                return data.WorkPath;
            }

            return data.SrcPath;
        }

        private void PropListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Determine if clicked column is already the column that is being sorted.
            if (e.Column == lvwColumnSorter.SortColumn)
            {
                // Reverse the current sort direction for this column.
                if (lvwColumnSorter.Order == SortOrder.Ascending)
                {
                    // The new order and column are stored in MainForm.UserSetting, so later
                    // listings reapply them in their finally blocks.
                    MainForm.UserSetting.SortPropOrder = lvwColumnSorter.Order = SortOrder.Descending;
                }
                else
                {
                    MainForm.UserSetting.SortPropOrder = lvwColumnSorter.Order = SortOrder.Ascending;
                }
            }
            else
            {
                // Set the column number that is to be sorted; default to ascending.
                MainForm.UserSetting.SortPropColumn = lvwColumnSorter.SortColumn = e.Column;
                MainForm.UserSetting.SortPropOrder = lvwColumnSorter.Order = SortOrder.Ascending;
            }

            // Perform the sort with these new sort options.
            PropListView.Sort();
        }

        /// <summary>
        /// Opens an inline editor over the clicked value cell. Any editor already open is closed
        /// first. Nothing opens when the file is read-only, the button is not the left one, or file
        /// mode is active. Nothing opens either when no row or no value cell was hit.
        /// </summary>
        private void PropListView_MouseDown(object sender, MouseEventArgs e)
        {
            initializeControlPosition();
            if (file_readonly)
            {
                return;
            }

            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            if (!ToolButton_CustomProperty.Checked && !ToolButton_SearchManagerProperty.Checked)
            {
                return;
            }

            ListViewItem item = PropListView.GetItemAt(e.X, e.Y);
            if (item == null)
            {
                return;
            }

            Rectangle r = item.SubItems[1].Bounds;
            // The editor rectangle is moved 2 pixels right of the cell, and the hit test uses this
            // moved rectangle, so a click on the cell's leftmost 2 pixels opens nothing.
            r.Offset(2, 0);

            if (!r.Contains(e.X, e.Y))
            {
                return;
            }
            // Raised before any editor value is set, because setting Text or SelectedItem fires
            // the change handlers synchronously.
            load_control = true;
            ePropertyValueType type = Utility.PropertyTextToType(item.SubItems[2].Text);
            switch (type)
            {
                case ePropertyValueType.ePDDT_NUMBER:
                    NumericUpDown_Value.Bounds = r;
                    NumericUpDown_Value.Visible = true;

                    NumericUpDown_Value.DecimalPlaces = 0;
                    int idx = item.SubItems[1].Text.IndexOf('.');
                    if (idx >= 0)
                    {
                        // Decimal places equal the digits after the dot: "3.125" has the dot at
                        // index 1, so 5 - (1 + 1) = 3 places.
                        NumericUpDown_Value.DecimalPlaces = item.SubItems[1].Text.Length - (idx + 1);
                    }
                    NumericUpDown_Value.Text = item.SubItems[1].Text;

                    NumericUpDown_Value.Focus();
                    break;

                case ePropertyValueType.ePDDT_BOOLEAN:
                    ComboBox_Value.Bounds = r;
                    ComboBox_Value.Visible = true;
                    // Selects the combo entry whose text matches the cell; the combo holds only
                    // the two resource entries added in InitializeComponent.
                    ComboBox_Value.SelectedItem = item.SubItems[1].Text;

                    ComboBox_Value.Focus();
                    break;

                case ePropertyValueType.ePDDT_DATETIME:
                    DateTimePicker_Value.Bounds = r;
                    DateTimePicker_Value.Visible = true;
                    DateTimePicker_Value.Text = item.SubItems[1].Text;

                    DateTimePicker_Value.Focus();
                    break;

                case ePropertyValueType.ePDDT_STRING:
                    TextBox_Value.Bounds = r;
                    TextBox_Value.Visible = true;
                    TextBox_Value.Text = item.SubItems[1].Text;

                    TextBox_Value.Focus();
                    break;
            }
            load_control = false;
        }

        /// <summary>
        /// After the click finishes, focus returns to the open editor; the text box and number box
        /// also select their whole text, so typing replaces the old value.
        /// </summary>
        private void PropListView_MouseUp(object sender, MouseEventArgs e)
        {
            if (TextBox_Value.Visible)
            {
                TextBox_Value.Focus();
                TextBox_Value.SelectAll();
            }
            else if (NumericUpDown_Value.Visible)
            {
                NumericUpDown_Value.Focus();
                NumericUpDown_Value.Select(0, NumericUpDown_Value.Text.Length);
            }
            else if (ComboBox_Value.Visible)
            {
                ComboBox_Value.Focus();
            }
            else if (DateTimePicker_Value.Visible)
            {
                DateTimePicker_Value.Focus();
            }
        }

        /// <summary>
        /// Each keystroke enables Apply and copies the text into the selected row, which
        /// Button_Apply_Click later reads. MultiSelect is off, so at most one row can be selected.
        /// </summary>
        private void TextBox_Value_TextChanged(object sender, EventArgs e)
        {
            if (load_control)
            {
                return;
            }
            
            if (!Button_Apply.Enabled)
            {
                Button_Apply.Enabled = true;
            }
        
            if (PropListView.SelectedItems.Count == 1)
            {
                PropListView.SelectedItems[0].SubItems[1].Text = TextBox_Value.Text;
            }
        }

        private void NumericUpDown_Value_ValueChanged(object sender, EventArgs e)
        {
            if (load_control)
            {
                return;
            }

            if (!Button_Apply.Enabled)
            {
                Button_Apply.Enabled = true;
            }

            if (PropListView.SelectedItems.Count == 1)
            {
                // Stores the decimal's own text form, so a value like 3.5 keeps its dot and is
                // parsed as decimal on Apply.
                PropListView.SelectedItems[0].SubItems[1].Text = NumericUpDown_Value.Value.ToString();
            }
        }

        private void ComboBox_Value_SelectedValueChanged(object sender, EventArgs e)
        {
            if (load_control)
            {
                return;
            }

            if (!Button_Apply.Enabled)
            {
                Button_Apply.Enabled = true;
            }

            if (PropListView.SelectedItems.Count == 1)
            {
                PropListView.SelectedItems[0].SubItems[1].Text = ComboBox_Value.Text;
            }
        }

        private void DateTimePicker_Value_ValueChanged(object sender, EventArgs e)
        {
            if (load_control)
            {
                return;
            }

            if (!Button_Apply.Enabled)
            {
                Button_Apply.Enabled = true;
            }

            if (PropListView.SelectedItems.Count == 1)
            {
                // Stores the full DateTime text, which Button_Apply_Click parses back with
                // DateTime.TryParse.
                PropListView.SelectedItems[0].SubItems[1].Text = DateTimePicker_Value.Value.ToString();
            }
        }

        private void TextBox_Value_KeyPress(object sender, KeyPressEventArgs e)
        {
            Control_KeyPress(sender, e);
        }

        private void NumericUpDown_Value_KeyPress(object sender, KeyPressEventArgs e)
        {
            Control_KeyPress(sender, e);
        }

        private void ComboBox_Value_KeyPress(object sender, KeyPressEventArgs e)
        {
            Control_KeyPress(sender, e);
        }

        private void DateTimePicker_Value_KeyPress(object sender, KeyPressEventArgs e)
        {
            Control_KeyPress(sender, e);
        }

        /// <summary>
        /// Enter closes the open editor by parking it off-screen again; the value was already
        /// copied into the row by the change handlers.
        /// </summary>
        private void Control_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                initializeControlPosition();
            }
        }

        private void PropertyContextMenu_Opening(object sender, CancelEventArgs e)
        {
            // The Refresh menu appears only in file mode.
            e.Cancel = !ToolButton_FileProperty.Checked;
        }

        private void refreshRToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Re-reads the Shell properties of the current file into the list.
            showFilePropertyList(getFilePath(), true);
        }
       
        #endregion

        //*********************************************************************//
        #region Component Designer generated code
        //*********************************************************************//

        protected override void Dispose(bool disposing)
        {
            // Disposes the components container, which owns the context menu, then the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates all child controls, loads their text and layout from the form's resources, and
        /// wires the click, change, key and mouse handlers used above. The editors and the list
        /// share Panel_PropListView, and the combo is a drop-down list holding two resource
        /// strings. File mode starts checked.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PropertyPanel));
            this.Button_Apply = new Button();
            this.TextBox_Value = new TextBox();
            this.ComboBox_Value = new ComboBox();
            this.DateTimePicker_Value = new DateTimePicker();
            this.NumericUpDown_Value = new NumericUpDown();
            this.Panel_PropListView = new Panel();
            this.PropertyContextMenu = new ContextMenuStrip(this.components);
            this.refreshRToolStripMenuItem = new ToolStripMenuItem();
            this.Button_ShowPropDialog = new Button();
            this.PropListView = new DoubleBufferListView();
            this.ColumnHeader_Name = new ColumnHeader();
            this.ColumnHeader_Value = new ColumnHeader();
            this.ColumnHeader_Type = new ColumnHeader();
            this.PropertyToolBar = new TransparentToolStrip();
            this.ToolButton_FileProperty = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.ToolButton_CustomProperty = new ToolStripButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.ToolButton_SearchManagerProperty = new ToolStripButton();
            this.toolStripSeparator3 = new ToolStripSeparator();
            ((ISupportInitialize)(this.NumericUpDown_Value)).BeginInit();
            this.Panel_PropListView.SuspendLayout();
            this.PropertyContextMenu.SuspendLayout();
            this.PropertyToolBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // Button_Apply
            // 
            resources.ApplyResources(this.Button_Apply, "Button_Apply");
            this.Button_Apply.ForeColor = Color.Red;
            this.Button_Apply.Name = "Button_Apply";
            this.Button_Apply.UseVisualStyleBackColor = true;
            this.Button_Apply.Click += new EventHandler(this.Button_Apply_Click);
            // 
            // TextBox_Value
            // 
            resources.ApplyResources(this.TextBox_Value, "TextBox_Value");
            this.TextBox_Value.Name = "TextBox_Value";
            this.TextBox_Value.TextChanged += new EventHandler(this.TextBox_Value_TextChanged);
            this.TextBox_Value.KeyPress += new KeyPressEventHandler(this.TextBox_Value_KeyPress);
            // 
            // ComboBox_Value
            // 
            this.ComboBox_Value.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ComboBox_Value.FormattingEnabled = true;
            this.ComboBox_Value.Items.AddRange(new object[] {
                resources.GetString("ComboBox_Value.Items"),
                resources.GetString("ComboBox_Value.Items1")});
            resources.ApplyResources(this.ComboBox_Value, "ComboBox_Value");
            this.ComboBox_Value.Name = "ComboBox_Value";
            this.ComboBox_Value.SelectedValueChanged += new EventHandler(this.ComboBox_Value_SelectedValueChanged);
            this.ComboBox_Value.KeyPress += new KeyPressEventHandler(this.ComboBox_Value_KeyPress);
            // 
            // DateTimePicker_Value
            // 
            this.DateTimePicker_Value.Format = DateTimePickerFormat.Short;
            resources.ApplyResources(this.DateTimePicker_Value, "DateTimePicker_Value");
            this.DateTimePicker_Value.Name = "DateTimePicker_Value";
            this.DateTimePicker_Value.Value = new DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.DateTimePicker_Value.ValueChanged += new EventHandler(this.DateTimePicker_Value_ValueChanged);
            this.DateTimePicker_Value.KeyPress += new KeyPressEventHandler(this.DateTimePicker_Value_KeyPress);
            // 
            // NumericUpDown_Value
            // 
            resources.ApplyResources(this.NumericUpDown_Value, "NumericUpDown_Value");
            this.NumericUpDown_Value.Maximum = new decimal(new int[] {
                -1,
                -1,
                -1,
                0});
            this.NumericUpDown_Value.Minimum = new decimal(new int[] {
                -1,
                -1,
                -1,
                -2147483648});
            this.NumericUpDown_Value.Name = "NumericUpDown_Value";
            this.NumericUpDown_Value.ValueChanged += new EventHandler(this.NumericUpDown_Value_ValueChanged);
            this.NumericUpDown_Value.KeyPress += new KeyPressEventHandler(this.NumericUpDown_Value_KeyPress);
            // 
            // Panel_PropListView
            // 
            this.Panel_PropListView.Controls.Add(this.NumericUpDown_Value);
            this.Panel_PropListView.Controls.Add(this.DateTimePicker_Value);
            this.Panel_PropListView.Controls.Add(this.TextBox_Value);
            this.Panel_PropListView.Controls.Add(this.ComboBox_Value);
            this.Panel_PropListView.Controls.Add(this.PropListView);
            resources.ApplyResources(this.Panel_PropListView, "Panel_PropListView");
            this.Panel_PropListView.Name = "Panel_PropListView";
            // 
            // PropertyContextMenu
            // 
            this.PropertyContextMenu.Items.AddRange(new ToolStripItem[] {
                this.refreshRToolStripMenuItem});
            this.PropertyContextMenu.Name = "PropertyContextMenu";
            resources.ApplyResources(this.PropertyContextMenu, "PropertyContextMenu");
            this.PropertyContextMenu.Opening += new CancelEventHandler(this.PropertyContextMenu_Opening);
            // 
            // refreshRToolStripMenuItem
            // 
            this.refreshRToolStripMenuItem.Image = Resources.refresh16;
            this.refreshRToolStripMenuItem.Name = "refreshRToolStripMenuItem";
            resources.ApplyResources(this.refreshRToolStripMenuItem, "refreshRToolStripMenuItem");
            this.refreshRToolStripMenuItem.Click += new EventHandler(this.refreshRToolStripMenuItem_Click);
            // 
            // Button_ShowPropDialog
            // 
            resources.ApplyResources(this.Button_ShowPropDialog, "Button_ShowPropDialog");
            this.Button_ShowPropDialog.ForeColor = SystemColors.ControlText;
            this.Button_ShowPropDialog.Name = "Button_ShowPropDialog";
            this.Button_ShowPropDialog.UseVisualStyleBackColor = true;
            this.Button_ShowPropDialog.Click += new EventHandler(this.Button_ShowPropDialog_Click);
            // 
            // PropListView
            // 
            this.PropListView.Columns.AddRange(new ColumnHeader[] {
                this.ColumnHeader_Name,
                this.ColumnHeader_Value,
                this.ColumnHeader_Type});
            this.PropListView.ContextMenuStrip = this.PropertyContextMenu;
            resources.ApplyResources(this.PropListView, "PropListView");
            this.PropListView.FullRowSelect = true;
            this.PropListView.GridLines = true;
            this.PropListView.HideSelection = false;
            this.PropListView.MultiSelect = false;
            this.PropListView.Name = "PropListView";
            this.PropListView.UseCompatibleStateImageBehavior = false;
            this.PropListView.View = View.Details;
            this.PropListView.ColumnClick += new ColumnClickEventHandler(this.PropListView_ColumnClick);
            this.PropListView.MouseDown += new MouseEventHandler(this.PropListView_MouseDown);
            this.PropListView.MouseUp += new MouseEventHandler(this.PropListView_MouseUp);
            // 
            // ColumnHeader_Name
            // 
            resources.ApplyResources(this.ColumnHeader_Name, "ColumnHeader_Name");
            // 
            // ColumnHeader_Value
            // 
            resources.ApplyResources(this.ColumnHeader_Value, "ColumnHeader_Value");
            // 
            // ColumnHeader_Type
            // 
            resources.ApplyResources(this.ColumnHeader_Type, "ColumnHeader_Type");
            // 
            // PropertyToolBar
            // 
            this.PropertyToolBar.BackColor = Color.Transparent;
            this.PropertyToolBar.GripStyle = ToolStripGripStyle.Hidden;
            this.PropertyToolBar.Items.AddRange(new ToolStripItem[] {
                this.ToolButton_FileProperty,
                this.toolStripSeparator1,
                this.ToolButton_CustomProperty,
                this.toolStripSeparator2,
                this.ToolButton_SearchManagerProperty,
                this.toolStripSeparator3});
            resources.ApplyResources(this.PropertyToolBar, "PropertyToolBar");
            this.PropertyToolBar.Name = "PropertyToolBar";
            this.PropertyToolBar.RenderMode = ToolStripRenderMode.System;
            // 
            // ToolButton_FileProperty
            // 
            resources.ApplyResources(this.ToolButton_FileProperty, "ToolButton_FileProperty");
            this.ToolButton_FileProperty.Checked = true;
            this.ToolButton_FileProperty.CheckOnClick = true;
            this.ToolButton_FileProperty.CheckState = CheckState.Checked;
            this.ToolButton_FileProperty.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.ToolButton_FileProperty.Name = "ToolButton_FileProperty";
            this.ToolButton_FileProperty.Click += new EventHandler(this.ToolButton_FileProperty_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // ToolButton_CustomProperty
            // 
            resources.ApplyResources(this.ToolButton_CustomProperty, "ToolButton_CustomProperty");
            this.ToolButton_CustomProperty.CheckOnClick = true;
            this.ToolButton_CustomProperty.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.ToolButton_CustomProperty.Name = "ToolButton_CustomProperty";
            this.ToolButton_CustomProperty.Click += new EventHandler(this.ToolButton_CustomProperty_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // ToolButton_SearchManagerProperty
            // 
            resources.ApplyResources(this.ToolButton_SearchManagerProperty, "ToolButton_SearchManagerProperty");
            this.ToolButton_SearchManagerProperty.CheckOnClick = true;
            this.ToolButton_SearchManagerProperty.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.ToolButton_SearchManagerProperty.Name = "ToolButton_SearchManagerProperty";
            this.ToolButton_SearchManagerProperty.Click += new EventHandler(this.ToolButton_SearchManagerProperty_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // PropertyPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.Panel_PropListView);
            this.Controls.Add(this.Button_ShowPropDialog);
            this.Controls.Add(this.Button_Apply);
            this.Controls.Add(this.PropertyToolBar);
            this.DoubleBuffered = true;
            this.Name = "PropertyPanel";
            ((ISupportInitialize)(this.NumericUpDown_Value)).EndInit();
            this.Panel_PropListView.ResumeLayout(false);
            this.Panel_PropListView.PerformLayout();
            this.PropertyContextMenu.ResumeLayout(false);
            this.PropertyToolBar.ResumeLayout(false);
            this.PropertyToolBar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
