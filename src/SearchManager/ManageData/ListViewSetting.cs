/*
 * Holds the file-list column layouts and per-folder view choices, which are saved to and loaded
 * from an XML settings file. ColumnSetInfo is a named, ordered list of columns with widths, and
 * ListViewInfo records a folder's sort column, sort order and chosen column set. At run time the
 * per-folder entries live in a table keyed by lower-cased path; Save copies that table into the
 * serialized ListViews list and Load copies it back. The static Default property always yields a
 * column set, creating a built-in one in the main form's settings when none exists.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using System.Xml.Serialization;
using SearchManager.Common;
using ResourceProp = SearchManager.Properties.Resources;

namespace SearchManager.ManageData
{
    public class ColumnInfo
    {
        public string Name = string.Empty;
        /// <summary>
        /// This is the same width that Set gives newly added columns.
        /// </summary>
        public int Width = 100;
        public ColumnInfo() { }
        public ColumnInfo(ColumnInfo info) {
            this.Name = info.Name;
            this.Width = info.Width;
        }
        public ColumnInfo(string name, int width)
        {
            this.Name = name;
            this.Width = width;
        }
    }
    public class ColumnSetInfo
    {
        public bool Default = false;
        public string Name = string.Empty;
        [XmlElement]
        public List<ColumnInfo> ColumnList = new List<ColumnInfo>();
        public ColumnSetInfo() { }
        /// <summary>
        /// Copies the name and builds a new ColumnInfo for every column, so width edits on the copy
        /// leave the source unchanged; Default is not copied and stays false.
        /// </summary>
        public ColumnSetInfo(ColumnSetInfo info) {
            this.Name = info.Name;
            this.ColumnList.Clear();
            foreach (ColumnInfo ci in info.ColumnList)
            {
                this.ColumnList.Add(new ColumnInfo(ci));
            }
        }
        /// <summary>
        /// True when at least one column names an Office document property.
        /// </summary>
        public bool HasCustomPropertyColumn
        {
            get
            {
                foreach (ColumnInfo ci in this.ColumnList)
                {
                    if (Utility.GetPropertyType(ci.Name) == ePropertyType.eOffice)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// Both indices must lie inside the current list, and newIdx is applied after the removal.
        /// For example, columns A,B,C,D with Reordered(0,2) become B,C,A,D.
        /// </summary>
        public bool Reordered(int oldIdx, int newIdx)
        {
            if (oldIdx < 0 || this.ColumnList.Count <= oldIdx) return false;
            if (newIdx < 0 || this.ColumnList.Count <= newIdx) return false;
            ColumnInfo info = this.ColumnList[oldIdx];
            this.ColumnList.RemoveAt(oldIdx);
            this.ColumnList.Insert(newIdx, info);
            return true;
        }
        /// <summary>
        /// Rebuilds the list in the order of newproplist. Matching names keep their existing
        /// ColumnInfo and width, unknown names get width 100, and columns missing from newproplist
        /// are dropped. For example, A(80),B(120) with [B,C] becomes B(120),C(100).
        /// </summary>
        public void Set(List<string> newproplist)
        {
            List<ColumnInfo> mergelist = new List<ColumnInfo>();
            foreach (string modifiedName in newproplist)
            {
                bool hit = false;
                foreach (ColumnInfo ci in this.ColumnList)
                {
                    if (modifiedName == ci.Name)
                    {
                        hit = true;
                        mergelist.Add(ci);
                        break;
                    }
                }
                if (!hit)
                {
                    mergelist.Add(new ColumnInfo(modifiedName, 100));
                }
            }
            this.ColumnList.Clear();
            this.ColumnList.AddRange(mergelist);
        }
    }

    /// <summary>
    /// By default it sorts on the first column, ascending, with the column set named NAME_DEFAULT.
    /// </summary>
    public class ListViewInfo
    {
        public int SortFileColumn = 0;
        public SortOrder SortFileOrder = SortOrder.Ascending;
        public string ColumnSetName = ResourceProp.NAME_DEFAULT;

        public ListViewInfo() { }
        public ListViewInfo(string name)
        {
            this.ColumnSetName = name;
        }
    }
    public class ListViewSetting
    {
        public string Version;
        [XmlElement]
        public List<ColumnSetInfo> ColumnSets = new List<ColumnSetInfo>();
        [XmlElement]
        public List<Pair<string, ListViewInfo>> ListViews = new List<Pair<string, ListViewInfo>>();
        /// <summary>
        /// Keyed by lower-cased folder path. As a protected field it is not written by
        /// XmlSerializer, which is why Save and Load copy it to and from ListViews.
        /// </summary>
        protected Hashtable listviewmap = Hashtable.Synchronized(new Hashtable());
        public ListViewSetting() { }
        /// <summary>
        /// Empties the serialized lists and the lookup table; Load calls it before reading, so
        /// nothing from an earlier load survives.
        /// </summary>
        public void Initialize()
        {
            this.ColumnSets.Clear();
            this.ListViews.Clear();
            this.listviewmap.Clear();
        }
        /// <summary>
        /// Searches the main form's settings, not this instance. A set flagged Default wins;
        /// otherwise the set named NAME_DEFAULT is flagged and returned; otherwise a seven-column
        /// built-in set is created and added, so the result is never null.
        /// </summary>
        public static ColumnSetInfo Default
        {
            get
            {
                ColumnSetInfo info;
                // The search and the possible insert both happen under this lock, so two Default
                // calls cannot add two built-in sets.
                lock (MainForm.ListViewSetting)
                {
                    info = MainForm.ListViewSetting.ColumnSets.Find(
                        delegate(ColumnSetInfo c) { return c.Default == true; }
                        );
                    if (info != null) return info;
                    info = MainForm.ListViewSetting.ColumnSets.Find(
                        delegate(ColumnSetInfo c) { return c.Name == ResourceProp.NAME_DEFAULT; }
                        );
                    if (info != null)
                    {
                        info.Default = true;
                        return info;
                    }
                    // 「デフォルト」は予約済
                    info = new ColumnSetInfo();
                    info.Name = ResourceProp.NAME_DEFAULT;
                    info.Default = true;
                    info.ColumnList.Add(new ColumnInfo(ResourceProp.FILEPROP_FILENAME, 170));
                    info.ColumnList.Add(new ColumnInfo(ResourceProp.FILEPROP_ITEMTYPETEXT,170));
                    info.ColumnList.Add(new ColumnInfo(ResourceProp.FILEPROP_DATEMODIFIED, 120));
                    info.ColumnList.Add(new ColumnInfo(ResourceProp.FILEPROP_SIZE, 80));
                    info.ColumnList.Add(new ColumnInfo(ResourceProp.SEARCHMGR_CHECKOUTPC, 120));
                    info.ColumnList.Add(new ColumnInfo(ResourceProp.SEARCHMGR_CHECKOUTUSER, 120));
                    info.ColumnList.Add(new ColumnInfo(ResourceProp.SEARCHMGR_COMMENT, 150));
                    MainForm.ListViewSetting.ColumnSets.Add(info);
                    return info;
                }
            }
        }
        /// <summary>
        /// The fallback is a new object that is not stored, so changes to it are lost unless passed
        /// to Set.
        /// </summary>
        public ListViewInfo CurrentListViewInfo
        {
            get
            {
                if (MainForm.Instance.FileListViewManager.ListViewInfo != null)
                {
                    return MainForm.Instance.FileListViewManager.ListViewInfo;
                }
                return new ListViewInfo(ListViewSetting.Default.Name);
            }
        }
        public ColumnSetInfo CurrentColumnSetInfo
        {
            get
            {
                ColumnSetInfo info;
                // Resolves the current column set name, falling back to Default when the name is
                // empty or unknown.
                MainForm.ListViewSetting.Get(CurrentListViewInfo.ColumnSetName, out info);
                return info;
            }
        }

        public void ClearListViewSetting()
        {
            this.ListViews.Clear();
            this.listviewmap.Clear();
        }
        public void Get(string name, out ColumnSetInfo info)
        {
            if (!string.IsNullOrEmpty(name))
            {
                // The name comparison is exact and case-sensitive.
                info = ColumnSets.Find(delegate(ColumnSetInfo c) { return c.Name == name; });
                if (info == null)
                {
                    info = ListViewSetting.Default;
                }
            }
            else
            {
                info = ListViewSetting.Default;
            }
        }
        /// <summary>
        /// A miss or a null entry creates a default entry and stores it, so every lookup leaves an
        /// entry behind; a null keyvalue throws.
        /// </summary>
        public void Get(string keyvalue, out ListViewInfo info)
        {
            string key = keyvalue.ToLower();
            if (this.listviewmap.Contains(key))
            {
                if ((info = this.listviewmap[key] as ListViewInfo)==null)
                {
                    this.listviewmap[key] = info = new ListViewInfo(ListViewSetting.Default.Name);
                }
            }
            else
            {
                this.listviewmap[key] = info = new ListViewInfo(ListViewSetting.Default.Name);
            }
        }
        /// <summary>
        /// A null node gets a fresh default entry that is not stored.
        /// </summary>
        public void Get(TreeNode node, out ListViewInfo info)
        {
            if (node != null)
            {
                Get(node.FullPath, out info);
            }
            else
            {
                info = new ListViewInfo(ListViewSetting.Default.Name);
            }
       }
        /// <summary>
        /// An empty key is ignored; otherwise the entry is overwritten.
        /// </summary>
        public void Set(string keyvalue, ListViewInfo info)
        {
            string key = keyvalue.ToLower();
            if (string.IsNullOrEmpty(key)) return;
            this.listviewmap[key] = info;
        }
        /// <summary>
        /// Because Get creates an entry on a miss, renaming a path that has no entry moves a fresh
        /// default entry to the new path.
        /// </summary>
        public void RenameKey(string oldfolderpath, string newfolderpath)
        {
            string key = oldfolderpath.ToLower();
            if (string.IsNullOrEmpty(key)) return;

            string rename = newfolderpath.ToLower();
            if (string.IsNullOrEmpty(rename)) return;

            ListViewInfo info = null;
            this.Get(key, out info);
            if (info == null) return;

            this.listviewmap.Remove(key);
            this.Set(rename, info);
        }
        //static property method
        public static bool Load(ref ListViewSetting lstviewsetting, out string errormsg)
        {
            errormsg = String.Empty;
            lstviewsetting.Initialize();

            string filepath = Utility.GetDefaultListViewSettingPath();
            for(int i = 0; i<5; i++)
            {
                if (FileIO.Load_ListViewSetting(filepath, ref lstviewsetting, out errormsg))
                {
                    foreach (Pair<string, ListViewInfo> info in lstviewsetting.ListViews)
                    {
                        // Stored keys are used as written; Save took them from the lower-cased
                        // table.
                        if (info != null)
                            lstviewsetting.listviewmap[info.First] = info.Second;
                    }
                    return true;
                }
                System.Threading.Thread.Sleep(1000);    //１秒待って又コールする
            }
            return false;
        }

        /// <summary>
        /// Stamps the product version, then on each of up to five attempts rebuilds ListViews from
        /// the table, skipping empty keys and null entries, before writing.
        /// </summary>
        public static bool Save(ListViewSetting lstviewsetting, out string errormsg)
        {
            errormsg = String.Empty;
            string filepath = Utility.GetDefaultListViewSettingPath();
            lstviewsetting.Version = Application.ProductVersion;
            for (int i = 0; i < 5; i++)
            {
                lstviewsetting.ListViews.Clear();
                foreach (DictionaryEntry info in lstviewsetting.listviewmap)
                {
                    if (!string.IsNullOrEmpty(info.Key as string) && info.Value != null)
                    {
                        lstviewsetting.ListViews.Add(new Pair<string, ListViewInfo>(
                            info.Key.ToString(), info.Value as ListViewInfo));
                    }
                }
                // Column sets are sorted by name with the culture-sensitive String.Compare, so the
                // saved file lists them alphabetically.
                lstviewsetting.ColumnSets.Sort(delegate(ColumnSetInfo x, ColumnSetInfo y) 
                    { return String.Compare(x.Name, y.Name); }
                );
                if (FileIO.Save_ListViewSetting(filepath, lstviewsetting, out errormsg))
                {
                    return true;
                }
                System.Threading.Thread.Sleep(1000);
            }
            return false;
        }
    }
}
