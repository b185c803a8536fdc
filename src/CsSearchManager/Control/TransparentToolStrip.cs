/*
 * A ToolStrip with a transparent background.
 */
using System.Windows.Forms;

namespace CsSearchManager.Control
{
    /// <summary>
    /// ToolStrip(透ける版)
    /// </summary>
    class TransparentToolStrip : ToolStrip
    {
        public TransparentToolStrip()
        {
            // Must precede the BackColor assignment, since Control rejects Transparent otherwise.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            BackColor = System.Drawing.Color.Transparent;
        }
    }
}
