/*
 * Tree view that always reports double buffering as on, because the DoubleBuffered setter discards
 * any value assigned to it.
 */
using System.Windows.Forms;

namespace SearchManager.Control
{
    public class DoubleBufferTreeView : TreeView
    {
        // 無視防止のためのSetStyle
        // Ignoring preventive for SetStyle
        protected override bool DoubleBuffered
        {
            get
            {
                return true;
            }
            set
            {
            }
        }
    }
}
