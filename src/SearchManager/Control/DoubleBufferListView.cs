/*
 * A ListView whose double buffering is always on and cannot be switched off.
 */
using System.Windows.Forms;

using SearchManager.Common;

namespace SearchManager.Control
{
    public class DoubleBufferListView : ListView
    {
        protected override bool DoubleBuffered
        {
            get { return true; }
            set { }
        }
    }
}
