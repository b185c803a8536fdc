// Stand-in for the file images of the vendor's SearchManagerDll (the Windows shell's icons and
// thumbnails): image files give a thumbnail scaled to the box; every file gets a drawn file-type
// icon that carries its extension and a colour taken from it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace SearchManagerDll
{
    public class ShellImage
    {
        private static readonly string[] imageExtensions = { ".bmp", ".gif", ".jpg", ".jpeg", ".png", ".tif", ".tiff" };
        private readonly Dictionary<string, Icon> icons = new Dictionary<string, Icon>();

        /// <summary>The picture of an image file scaled into the box (aspect kept, centred); null for other files.</summary>
        public Image GetThumbnailBitmap(string path, Size size)
        {
            try
            {
                if (Array.IndexOf(imageExtensions, Path.GetExtension(path).ToLower()) < 0 || !File.Exists(path)) return null;
                using (FileStream fs = File.OpenRead(path))
                using (Image picture = Image.FromStream(fs))
                {
                    float scale = Math.Min((float)size.Width / picture.Width, (float)size.Height / picture.Height);
                    int w = Math.Max(1, (int)(picture.Width * scale)), h = Math.Max(1, (int)(picture.Height * scale));
                    Bitmap thumbnail = new Bitmap(size.Width, size.Height);
                    using (Graphics g = Graphics.FromImage(thumbnail))
                        g.DrawImage(picture, (size.Width - w) / 2, (size.Height - h) / 2, w, h);
                    return thumbnail;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>The icon of the file's type (16 or 32 pixels); folders get a folder icon.</summary>
        public Icon GetFileIcon(string path, bool small)
        {
            string type = Directory.Exists(path) ? "/" : Path.GetExtension(path ?? string.Empty).ToUpper();
            lock (icons)
            {
                Icon icon;
                if (icons.TryGetValue(type + small, out icon)) return icon;

                int n = small ? 16 : 32;
                using (Bitmap bmp = new Bitmap(n, n))
                {
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        if (type == "/")
                        {
                            g.FillRectangle(Brushes.Goldenrod, 0, n / 4, n - 1, n * 3 / 4 - 1);
                            g.FillRectangle(Brushes.Goldenrod, 0, n / 8, n / 2, n / 8);
                        }
                        else
                        {
                            g.FillRectangle(Brushes.White, n / 8, 0, n * 3 / 4, n - 1);
                            g.DrawRectangle(Pens.Gray, n / 8, 0, n * 3 / 4, n - 1);
                            int hash = 0;
                            foreach (char c in type) hash = hash * 31 + c;
                            using (Brush band = new SolidBrush(Color.FromArgb(255, 64 + (hash & 0x7F), 64 + ((hash >> 7) & 0x7F), 64 + ((hash >> 14) & 0x7F))))
                                g.FillRectangle(band, n / 8 + 1, n / 2, n * 3 / 4 - 1, n / 4);
                            if (!small && type.Length > 1)
                            {
                                try
                                {
                                    using (Font font = new Font(FontFamily.GenericSansSerif, 5.5f))
                                        g.DrawString(type.Substring(1, Math.Min(4, type.Length - 1)), font, Brushes.White, n / 8, n / 2);
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                    }
                    icon = Icon.FromHandle(bmp.GetHicon());
                }
                icons[type + small] = icon;
                return icon;
            }
        }
    }
}
