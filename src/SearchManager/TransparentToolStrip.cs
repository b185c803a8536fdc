/*
 * A tool strip whose background matches its container: the constructor enables transparency, and
 * painting fills the client area with the parent's colour.
 */
using System.Windows.Forms;
using System.Drawing;

namespace SearchManager
{
    namespace Control
    {
        class TransparentToolStrip : ToolStrip
        {
            public TransparentToolStrip()
            {
                SetStyle(System.Windows.Forms.ControlStyles.SupportsTransparentBackColor, true);
                BackColor = Color.Transparent;
            }

            /// <summary>
            /// Paints the parent's colour as the background: Mono leaves a transparent background black.
            /// </summary>
            protected override void OnPaintBackground(PaintEventArgs e)
            {
                // Without a parent, the system control colour is used instead.
                using (SolidBrush brush = new SolidBrush(Parent != null ? Parent.BackColor : SystemColors.Control))
                    e.Graphics.FillRectangle(brush, ClientRectangle);
            }
        }
    }
}
