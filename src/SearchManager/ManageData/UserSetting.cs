/*
 * Holds per-user choices for dialogs, search, list views and window layout, each with a default,
 * and loads and saves them at the default user-setting path. Both Load and Save try FileIO up to
 * five times, one second apart, and return false with the last message if every try fails. Save
 * also turns an exception into a failed try.
 */
using System.Drawing;
using System.Windows.Forms;
using SearchManager.Common;

namespace SearchManager.ManageData
{
    /// <summary>
    /// ユーザー設定（UserSetting.config）
    /// </summary>
    public class UserSetting
    {
        #region ダイアログ
        public bool Hide_Download = false;
        public bool Hide_Checkout = false;
        public bool Hide_Checkin = false;
        public bool Hide_CancelCheckout = false;
        public bool Hide_RelationList = false;
        public bool ReferenceFile = true;
        public bool LinkFile = true;
        public bool Readonly = true;
        public bool Copy = true;
        public string Comment_Checkout = string.Empty;
        public bool KeepCheckout = false;
        public string Comment_Checkin = string.Empty;
        #endregion

        #region 検索
        public bool DefaultCondition = false;
        public bool AddCondition = false;
        public string DefaultCanonicalname1 = string.Empty;
        public string DefaultCanonicalname2 = string.Empty;
        public bool SearchInFolder = false;
        public int SearchTimeout = 30;
        public int LimitThumbnail = 1000;
        /// <summary>
        /// Caps the number of file paths that a non-group search keeps; WindowsSearch.Execute
        /// treats zero or less as no cap and drops the TOP clause.
        /// </summary>
        public int LimitDisplay = 3000;
        #endregion

        #region 表示
        public eFileListViewType MainListViewType = eFileListViewType.eDetail;
        public eFileListViewType SubListViewType = eFileListViewType.eMedium;
        public int DoubleClickLaunch = 0;
        public int SortPropColumn = 0;
        public SortOrder SortPropOrder = SortOrder.Ascending;
        #endregion

        #region ウィンドウ
        public Point MainFormLocation = new Point(-1, -1);
        public Size MainFormClientSize = new Size(-1, -1);
        public bool WindowMaximized = false;
        public int SplitHorizontalDistance = 300;
        public int SplitVerticalDistance = 250;
        public int QuickEditWidth = 200;
        public int DetailPanelWidth = 400;
        #endregion

        #region UserSetting ファイル操作
        public static bool Load(ref UserSetting usersetting, out string errormsg)
        {
            errormsg = string.Empty;
            string filepath = Utility.GetDefaultUserSettingPath();
            for (int i = 0; i < 5; i++)
            {
                // Unlike Save, Load catches no exception, so one thrown by FileIO.Load_UserSetting
                // leaves the method at once, with no further tries.
                if (FileIO.Load_UserSetting(filepath, ref usersetting, out errormsg)) return true;
                System.Threading.Thread.Sleep(1000);
            }
            return false;
        }

        public static bool Save(UserSetting usersetting, out string errormsg)
        {
            errormsg = string.Empty;
            string filepath = Utility.GetDefaultUserSettingPath();
            for (int i = 0; i < 5; i++)
            {
                try
                {
                    if (FileIO.Save_UserSetting(filepath, usersetting, out errormsg)) return true;
                }
                catch (System.Exception e)
                {
                    // The exception's message replaces any errormsg set by an earlier try, and the
                    // loop waits one second before trying again.
                    errormsg = e.Message;
                }
                System.Threading.Thread.Sleep(1000);
            }
            return false;
        }
        #endregion
    }
}
