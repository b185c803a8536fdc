/*
 * Holds the saved search filters as an XML-serializable list of WindowsSearch items, together with
 * the product version, and reads or writes them at the default filter-setting path through FileIO.
 * Load clears the list first. Both Load and Save try up to five times, one second apart, and
 * return true on the first success. Otherwise they return false with the last error message. Save
 * stamps the current product version before each write.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using SearchManager.Common;

namespace SearchManager.ManageData
{
    public class FilterSetting
    {
        public string Version = string.Empty;
        public FilterSetting()
        {
            this.Version = Application.ProductVersion;
        }
        [XmlElement]
        public List<WindowsSearch> FilterList = new List<WindowsSearch>();

        public void Initialize()
        {
            this.FilterList.Clear();
        }
        /// <summary>
        /// Does a linear search with exact, case-sensitive name equality. It returns the first
        /// match, or null when no filter has that name.
        /// </summary>
        public WindowsSearch GetFilter(string name)
        {
            foreach (var filter in this.FilterList)
            {
                if (filter.Name == name)
                {
                    return filter;
                }
            }
            return null;
        }

        #region SearchSetting ファイル操作
        public static bool Load(ref FilterSetting filtersetting,
            out string errormsg)
        {
            errormsg = string.Empty;
            // The list is cleared before any attempt, so every load starts from an empty filter
            // list.
            filtersetting.Initialize();
            string filePath = Utility.GetDefaultFilterSettingPath();
            // The sleep also follows the last failed attempt, so a complete failure blocks the
            // calling thread for about five seconds before returning false.
            for (int i = 0; i < 5; i++)
            {
                if (FileIO.Load_FilterSetting(filePath, ref filtersetting, out errormsg))
                {
                    return true;
                }
                System.Threading.Thread.Sleep(1000);
            }
            return false;
        }
        public static bool Save(FilterSetting filtersetting, out string errormsg)
        {
            errormsg = string.Empty;
            string filePath = Utility.GetDefaultFilterSettingPath();
            filtersetting.Version = Application.ProductVersion;
            for (int i = 0; i < 5; i++)
            {
                if (FileIO.Save_FilterSetting(filePath, filtersetting, out errormsg))
                {
                    return true;
                }
                System.Threading.Thread.Sleep(1000);
            }
            return false;
        }
        #endregion
    }
}
