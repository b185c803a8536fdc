/*
 * Gives a flow layout panel a right edge the user can drag to set its width, which is kept between
 * 500 and 1000 pixels. The mouse handlers check whether the cursor is within 8 pixels of the right
 * edge and switch between split and text cursors. A mouse down there starts a drag, each mouse
 * move then resizes the panel, and mouse up ends the drag. Every width change passes through the
 * Resize handler, which clamps the width and then stretches the child panels to match.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using SearchManager.Common;


namespace SearchManager.Control
{
    /// <summary>
    /// ２つのパネルの境目を調整出来る機能を持つ
    /// </summary>
    public class SearchDetailLayoutPanel : FlowLayoutPanel
    {
        /// <summary>
        /// Half-width of the grab zone around the right edge, and also the gap kept between the
        /// cursor and the edge while dragging.
        /// </summary>
        private const int RESIZE_MERGIN_WIDTH = 8;
        private const int WIDTH_MIN = 500;
        private const int WIDTH_MAX = 1000;

        private IContainer components = null;

        /// <summary>
        /// Set by a mouse down inside the grab zone and cleared on mouse up; while it is true, each
        /// mouse move resizes the panel.
        /// </summary>
        private bool resizeMouseDown;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.Size = new Size(WIDTH_MIN, 36);

            this.MouseDown += new MouseEventHandler(SearchDetailLayoutPanel_MouseDown);
            this.MouseEnter += new EventHandler(SearchDetailLayoutPanel_MouseEnter);
            this.MouseLeave += new EventHandler(SearchDetailLayoutPanel_MouseLeave);
            this.MouseMove += new MouseEventHandler(SearchDetailLayoutPanel_MouseMove);
            this.MouseUp += new MouseEventHandler(SearchDetailLayoutPanel_MouseUp);
            this.Resize += new EventHandler(SearchDetailLayoutPanel_Resize);

            this.ResumeLayout(false);
        }

        public SearchDetailLayoutPanel() : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clamps the requested width before applying it, so 1200 becomes 1000 and 300 becomes 500;
        /// the Resize handler then resizes the children.
        /// </summary>
        public void SetWidth(int width)
        {
            Size size = this.Size;

            size.Width = width;
            size.Width = Math.Min(size.Width, WIDTH_MAX);
            size.Width = Math.Max(size.Width, WIDTH_MIN);

            this.Size = size;
        }

        public void StopDraw()
        {
            // WM_SETREDRAW with a zero argument suspends painting, so StartDraw must follow to
            // turn it back on.
            WindowsAPI.SendMessage(this.Handle, WindowsAPI.WM_SETREDRAW, IntPtr.Zero, IntPtr.Zero);
        }

        public void StartDraw()
        {
            WindowsAPI.SendMessage(this.Handle, WindowsAPI.WM_SETREDRAW, new IntPtr(1), IntPtr.Zero);
            // Repaints the parent so that areas skipped while redraw was off are drawn.
            this.Parent.Refresh();
        }

        private bool IsEnableResize()
        {
            Point p = this.PointToClient(Cursor.Position);

            // Compares the cursor's X with the panel width; for example, width 600 accepts X from
            // 593 to 607.
            return (Math.Abs(this.Size.Width - p.X) < RESIZE_MERGIN_WIDTH);
        }

        private void SearchDetailLayoutPanel_MouseEnter(object sender, EventArgs e)
        {
            if (IsEnableResize())
            {
                Utility.SetCursor(this.Cursor = Cursors.VSplit);
            }
            else
            {
                Utility.SetCursor(this.Cursor = Cursors.IBeam);
            }
        }

        private void SearchDetailLayoutPanel_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.IBeam;
            Utility.SetCursor(Cursors.Default);
        }

        private void SearchDetailLayoutPanel_MouseDown(object sender, MouseEventArgs e)
        {
            if (IsEnableResize())
            {
                resizeMouseDown = true;
                Utility.SetCursor(this.Cursor = Cursors.VSplit);
            }
            else
            {
                resizeMouseDown = false;
                Utility.SetCursor(this.Cursor = Cursors.IBeam);
            }
        }

        private void SearchDetailLayoutPanel_MouseMove(object sender, MouseEventArgs e)
        {
            if (IsEnableResize())
            {
                Utility.SetCursor(this.Cursor = Cursors.VSplit);
            }
            else
            {
                Utility.SetCursor(this.Cursor = Cursors.IBeam);
            }

            if (resizeMouseDown)
            {
                try
                {
                    StopDraw();

                    Size size = this.Size;

                    // e.X is in panel coordinates, so the edge stays 8 pixels right of the cursor;
                    // for example, X 600 gives width 608, which Resize then keeps.
                    size.Width = e.X + RESIZE_MERGIN_WIDTH;

                    this.Size = size;
                }
                finally
                {
                    // Runs in finally so painting is turned back on even if setting Size throws.
                    StartDraw();
                }
            }
        }

        private void SearchDetailLayoutPanel_MouseUp(object sender, MouseEventArgs e)
        {
            resizeMouseDown = false;
            this.Cursor = Cursors.IBeam;
            Utility.SetCursor(Cursors.Default);
        }

        private void SearchDetailLayoutPanel_Resize(object sender, EventArgs e)
        {
            Size size = this.Size;

            size.Width = Math.Min(size.Width, WIDTH_MAX);
            size.Width = Math.Max(size.Width, WIDTH_MIN);

            // When clamping changed the width, setting Size raises Resize again, and that second
            // pass resizes the children; for example, 308 becomes 500 here, and then the children
            // become 492.
            if (this.Size.Width != size.Width)
            {
                this.Size = size;
            }
            else
            {
                // Each child control is cast to SearchDetailPanel and made 8 pixels narrower than
                // this panel.
                foreach (SearchDetailPanel panel in this.Controls)
                {
                    size = panel.Size;
                    size.Width = this.Width - 8;
                    panel.Size = size;
                }
            }
        }
    }
}
