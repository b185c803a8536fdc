using System.Windows.Forms;

using SearchManager.Common;
using SearchManager.ManageData;

using Microsoft.WindowsAPICodePack.Shell;

namespace SearchManager.ManageData
{
    public class OverwriteResult
    {
        public enum eOverwriteOption
        {
            eAbort = -1,
            eNotOverwrite = 0,
            eCheckoutOnly = 1,
            eOverwrite = 2,
        }

        /// <summary>
        /// Fields are volatile because the copy worker and the prompting UI can read and write them
        /// from different threads.
        /// </summary>
        public volatile eOverwriteOption Option = eOverwriteOption.eCheckoutOnly;
        public volatile bool ApplyAllItem = false;

        public OverwriteResult()
        {
        }
    }

    public class TempSetting
    {
        /// <summary>
        /// Writable holds the choice for writable working files (and for newer managed files on
        /// check-in), LaterDate the choice for newer working files.
        /// </summary>
        public static OverwriteResult Writable = new OverwriteResult();
        public static OverwriteResult LaterDate = new OverwriteResult();

        /// <summary>
        /// Replaces both choices with defaults, so answers from an earlier copy are not reused.
        /// </summary>
        public static void Initialize()
        {
            Writable = new OverwriteResult();
            LaterDate = new OverwriteResult();
        }
    }
}
