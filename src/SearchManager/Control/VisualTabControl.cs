/*
 * Paints tab headers itself when the user has visual styles enabled. The constructor switches the
 * control to double-buffered user painting with fixed 80 by 18 tabs. OnPaint clears the client
 * area and draws an enlarged frame around the selected page. It then renders each tab upright into
 * an off-screen bitmap and rotates that bitmap to match the alignment. Finally it copies the
 * bitmap into the tab's rectangle. Captions on bottom tabs are drawn after the rotation so they
 * read the right way up.
 */
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Drawing;

namespace SearchManager.Control
{
    public class VisualTabControl : TabControl 
    {
        public VisualTabControl()
        {
            // With visual styles off, none of these settings apply and the stock TabControl
            // drawing is kept.
            if (VisualStyleInformation.IsEnabledByUser)
            {
                SetStyle(ControlStyles.UserPaint, true);
                DoubleBuffered = true;
                ResizeRedraw = true;

                // Fixed size mode gives every tab the same 80 by 18 item size, whatever the
                // caption length.
                this.SizeMode = TabSizeMode.Fixed;
                this.ItemSize = new Size(80, 18);
                this.Appearance = TabAppearance.Normal;
                this.Multiline = true;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (VisualStyleInformation.IsEnabledByUser)
            {
                // Fills the whole client area first, covering whatever base painting left behind
                // the custom tabs.
                e.Graphics.FillRectangle(SystemBrushes.Control, this.ClientRectangle);

                if (this.TabPages.Count == 0)
                {
                    return;
                }

                // SelectedIndex is -1 when no tab is selected, and then no page frame is drawn.
                if (this.SelectedIndex >= 0)
                {
                    TabPage selpage = this.TabPages[this.SelectedIndex];
                    Rectangle bounds = selpage.Bounds;
                    // Grows the page bounds by 2 pixels on the left and top and 3 on the right and
                    // bottom. For example, a page at (4, 22, 192, 174) gives a frame of (2, 20,
                    // 197, 179), so the frame border surrounds the page content.
                    Rectangle newbounds = new Rectangle(bounds.X - 2, selpage.Bounds.Y - 2,
                        selpage.Bounds.Width + 5, selpage.Bounds.Height + 5);
                    TabRenderer.DrawTabPage(e.Graphics, newbounds);
                }

                //縦書き描画処理
                for (int i = 0; i < this.TabPages.Count; ++i)
                {
                    TabPage tabpage = this.TabPages[i];
                    Rectangle r = this.GetTabRect(i); // Gets the bounds of the tab button.

                    TabItemState tis;

                    if (!this.Enabled)
                    {
                        tis = TabItemState.Disabled;
                    }
                    else if (this.SelectedIndex == i)
                    {
                        tis = TabItemState.Selected;
                    }
                    else
                    {
                        tis = TabItemState.Normal;
                    }

                    // The selected tab grows by 1 or 2 pixels toward the page so it overlaps the
                    // page frame. For Bottom and Right tabs it is also moved back by 2 so the
                    // growth points at the page. For example, a bottom tab with Y 100 and height
                    // 18 becomes Y 98 with height 20.
                    if (this.SelectedIndex == i)
                    {
                        switch (this.Alignment)
                        {
                            case TabAlignment.Top:
                                r.Height += 1;
                                break;
                            case TabAlignment.Bottom:
                                r.Y -= 2;
                                r.Height += 2;
                                break;
                            case TabAlignment.Left:
                                r.Width += 1;
                                break;
                            case TabAlignment.Right:
                                r.X -= 2;
                                r.Width += 2;
                                break;
                        }
                    }

                    Size s;

                    // Side tabs are drawn upright with width and height swapped, so the bitmap
                    // fits r again after a 90-degree rotation. For example, an 18 by 80 rectangle
                    // gives an 80 by 18 bitmap.
                    if (this.Alignment == TabAlignment.Left || this.Alignment == TabAlignment.Right)
                    {
                        s = new Size(r.Height, r.Width);
                    }
                    else
                    {
                        s = r.Size;
                    }

                    string text = tabpage.Text;

                    // The caption is left out here because the 180-degree flip below would turn it
                    // upside down. It is drawn after the flip instead.
                    if (this.Alignment == TabAlignment.Bottom)
                    {
                        text = string.Empty;
                    }

                    Bitmap bitmap = new Bitmap(s.Width, s.Height);
                    Graphics bg = Graphics.FromImage(bitmap);
                    // The extra pixel of height lies outside the bitmap, so the tab's bottom row
                    // is clipped off.
                    TabRenderer.DrawTabItem(bg, new Rectangle(0, 0, bitmap.Width, bitmap.Height + 1)
                        , text, tabpage.Font, false, tis);
                    bg.Dispose();

                    //Rotate the string as appropriate
                    if (this.Alignment == TabAlignment.Bottom)
                    {
                        bitmap.RotateFlip(RotateFlipType.Rotate180FlipNone);
                    }
                    else if (this.Alignment == TabAlignment.Left)
                    {
                        bitmap.RotateFlip(RotateFlipType.Rotate270FlipNone);
                    }
                    else if (this.Alignment == TabAlignment.Right)
                    {
                        bitmap.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    }

                    // Draws the caption centered on the already flipped bitmap, so the text reads
                    // upright.
                    if (this.Alignment == TabAlignment.Bottom)
                    {
                        StringFormat sf = new StringFormat();
                        sf.Alignment = StringAlignment.Center;
                        sf.LineAlignment = StringAlignment.Center;
                        bg = Graphics.FromImage(bitmap);
                        bg.DrawString(tabpage.Text, tabpage.Font, SystemBrushes.ControlText,
                            new RectangleF(0, 0, bitmap.Width, bitmap.Height), sf);
                        bg.Dispose();
                        sf.Dispose();
                    }

                    //Draw the tab
                    e.Graphics.DrawImage(bitmap, r.X, r.Y, bitmap.Width, bitmap.Height);
                    bitmap.Dispose();
                }
            }
        }
    }
}
