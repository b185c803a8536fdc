/*
 * A tool strip text box whose width the user can drag with the mouse. Handlers wired in
 * InitializeComponent test whether the pointer is near the hosted control's right edge and switch
 * the cursor between split and I-beam. A press near that edge sets a flag, mouse moves then resize
 * from the pointer's X clamped to 100 through 800, and mouse up clears the flag. SetWidth applies
 * the same clamp for widths set from code.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SearchManager.Common;

namespace SearchManager.Control
{
    public class ResizeToolStripTextBox : System.Windows.Forms.ToolStripTextBox
    {
        /// <summary>
        /// リサイズのマウスのウィンドウ判定許容幅の差
        /// </summary>
        private const int RESIZE_MERGIN_WIDTH = 8;
        /// <summary>
        /// 最小幅
        /// </summary>
        private const int WIDTH_MIN = 100;
        /// <summary>
        /// 最大幅
        /// </summary>
        private const int WIDTH_MAX = 800;
        /// <summary>
        /// リサイズ開始チェック
        /// </summary>
        private bool resizeMouseDown = false;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ResizeToolStripTextBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// サイズ変更
        /// </summary>
        /// <param name="width"></param>
        public void SetWidth(int width)
        {
            // Clamps to WIDTH_MIN..WIDTH_MAX, so 50 becomes 100 and 900 becomes 800.
            Size size = Size;
            size.Width = width;
            size.Width = Math.Min(size.Width, WIDTH_MAX);
            size.Width = Math.Max(size.Width, WIDTH_MIN);

            Size = size;
        }


        /// <summary>
        /// Mono lays a hosted text box out at its preferred width, which it reports as 0, so the
        /// width set through Size is returned instead.
        /// </summary>
        public override Size GetPreferredSize(Size constrainingSize)
        {
            // Height still comes from the base calculation, so only the width is pinned.
            return new Size(Width, base.GetPreferredSize(constrainingSize).Height);
        }

        /// <summary>
        /// リサイズ有効チェック
        /// </summary>
        /// <returns></returns>
        private bool IsEnableResize() {
            // The pointer's screen position is converted to the hosted control's client space.
            // With width 200, X 195 gives 5 and enables resizing, while X 192 gives 8 and does
            // not.
            return Math.Abs(Size.Width - Control.PointToClient(Cursor.Position).X) < RESIZE_MERGIN_WIDTH;
        }

        /// <summary>
        /// リサイズ有効、無効の変わり目で、カーソルを変えるメソッドです。
        /// </summary>
        /// <param name="e"></param>
        private void ResizeToolStripTextBox_MouseEnter(object sender, EventArgs e)
        {
            if (IsEnableResize())
            {
                // The assignment sets the control's cursor and passes the same cursor to
                // Utility.SetCursor.
                Utility.SetCursor(Control.Cursor = System.Windows.Forms.Cursors.VSplit);
            }
            else
            {
                Utility.SetCursor(Control.Cursor = System.Windows.Forms.Cursors.IBeam);
            }
        }

       
        private void ResizeToolStripTextBox_MouseLeave(object sender, EventArgs e)
        {
            // Resets the control to I-beam so the next entry starts from text editing.
            Control.Cursor = System.Windows.Forms.Cursors.IBeam;
            Utility.SetCursor(System.Windows.Forms.Cursors.Default);
        }


        /// <summary>
        /// マウスボタンダウンのタイミングで、リサイズの開始メソッドです。
        /// </summary>
        /// <param name="e"></param>
        private void ResizeToolStripTextBox_MouseDown(object sender, MouseEventArgs e)
        {
            if (IsEnableResize())
            {
                // Dragging starts only when the press lands in the edge zone. A press elsewhere
                // clears the flag, so text selection is not treated as a resize.
                resizeMouseDown = true;
                Utility.SetCursor(Control.Cursor = System.Windows.Forms.Cursors.VSplit);
            }
            else
            {
                resizeMouseDown = false;
                Utility.SetCursor(Control.Cursor = System.Windows.Forms.Cursors.IBeam);
            }
        }

       
        /// <summary>
        /// マウスの移動に合わせて、Sizeを変えていきます。
        /// </summary>
        /// <param name="e"></param>		
        private void ResizeToolStripTextBox_MouseMove(object sender, MouseEventArgs e)
        {
            if (IsEnableResize())
            {
                Utility.SetCursor(Control.Cursor = System.Windows.Forms.Cursors.VSplit);
            }
            else
            {
                Utility.SetCursor(Control.Cursor = System.Windows.Forms.Cursors.IBeam);
            }
            // Once the flag is set, resizing continues even if the pointer leaves the edge zone.
            if (resizeMouseDown)
            {
                try
                {
                    // Painting is suspended while the size changes. The finally block re-enables
                    // it with 1 and refreshes the parent even if setting Size throws.
                    WindowsAPI.SendMessage(Control.Handle, WindowsAPI.WM_SETREDRAW, IntPtr.Zero, IntPtr.Zero);

                    Size size = Size;
                    // The width follows the pointer's X plus the margin. X 300 gives 308, and X 50
                    // gives 58, which is then clamped to 100.
                    size.Width = e.X + RESIZE_MERGIN_WIDTH;
                    size.Width = Math.Min(size.Width, WIDTH_MAX);
                    size.Width = Math.Max(size.Width, WIDTH_MIN);

                    Size = size;
                }
                finally
                {
                    WindowsAPI.SendMessage(Control.Handle, WindowsAPI.WM_SETREDRAW, new IntPtr(1), IntPtr.Zero);
                    Parent.Refresh();
                }
            }
        }


        /// <summary>
        /// マウスボタンを上げたら、リサイズを止める。
        /// </summary>
        /// <param name="e"></param>
        private void ResizeToolStripTextBox_MouseUp(object sender, MouseEventArgs e)
        {
            // Ends any drag, whether or not one was in progress.
            resizeMouseDown = false;
            Control.Cursor = System.Windows.Forms.Cursors.IBeam;
            Utility.SetCursor(System.Windows.Forms.Cursors.Default);
        }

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
            // 
            // ResizeToolStripTextBox
            // 
            this.MouseEnter += new System.EventHandler(this.ResizeToolStripTextBox_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.ResizeToolStripTextBox_MouseLeave);
           
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ResizeToolStripTextBox_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ResizeToolStripTextBox_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ResizeToolStripTextBox_MouseUp);
           
        }

    }
}
