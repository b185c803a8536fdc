/*
 * Base user control whose ShowPanel() passes the shared Path to ShowPanel(string), which, like
 * Clear, does nothing unless a subclass overrides it.
 */
using System;
using System.Windows.Forms;

namespace SearchManager.Control
{
    public class BasePanel : UserControl
    {
        /// <summary>
        /// Static, so one value is shared by all panels.
        /// </summary>
        public static string Path = String.Empty;

        public virtual void ShowPanel()
        {
            ShowPanel(Path);
        }

        public virtual void ShowPanel(string path)
        {
        }

        //
        // 情報をクリアする
        // Information is cleared
        //
        public virtual void Clear()
        {
        }
    }
}
