// Stand-in for the user32/shell32 calls the program makes (SendMessage, PostMessage,
// LockWindowUpdate, SHObjectProperties), which are absent on Linux; the work is done through WinForms.
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace SearchManager.Common
{
    public static class WindowsAPI
    {
        public const uint WM_SETREDRAW = 0x000B;
        const uint WM_QUIT = 0x0012;

        public enum eMsg : uint { EM_SETSEL = 0x00B1, LVM_GETEDITCONTROL = 0x1018 }

        public enum eShopObject : uint { SHOP_FILEPATH = 0x2 }

        static Control locked;

        /// <summary>
        /// WM_SETREDRAW suspends (0) or resumes (non-zero, with a repaint) the control's layout;
        /// LVM_GETEDITCONTROL gives the list view's label-edit box; EM_SETSEL selects text in it.
        /// Other messages are not handled and give zero.
        /// </summary>
        public static IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam)
        {
            Control control = Control.FromHandle(hWnd);
            if (control == null)
                return IntPtr.Zero;
            switch (msg)
            {
                case WM_SETREDRAW:
                    if (wParam == IntPtr.Zero)
                        control.SuspendLayout();
                    else
                    {
                        control.ResumeLayout(true);
                        control.Invalidate(true);
                    }
                    break;
                case (uint)eMsg.LVM_GETEDITCONTROL:
                    TextBoxBase edit = Descendants(control).OfType<TextBoxBase>().FirstOrDefault(t => t.Visible);
                    return edit == null ? IntPtr.Zero : edit.Handle;
                case (uint)eMsg.EM_SETSEL:
                    TextBoxBase box = control as TextBoxBase;
                    if (box != null)
                        box.Select((int)wParam, (int)lParam - (int)wParam);
                    break;
            }
            return IntPtr.Zero;
        }

        static System.Collections.Generic.IEnumerable<Control> Descendants(Control control)
        {
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (Control grandchild in Descendants(child))
                    yield return grandchild;
            }
        }

        /// <summary>
        /// A posted WM_QUIT ends the window's message loop after the current message, without
        /// FormClosing, as on Windows.
        /// </summary>
        public static bool PostMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam)
        {
            Control control = Control.FromHandle(hWnd);
            if (control == null || msg != WM_QUIT)
                return false;
            control.BeginInvoke((Action)Application.ExitThread);
            return true;
        }

        /// <summary>Suspends the layout of one window until UnlockWindowUpdate, which repaints it.</summary>
        public static bool LockWindowUpdate(IntPtr hWndLock)
        {
            UnlockWindowUpdate();
            locked = Control.FromHandle(hWndLock);
            if (locked != null)
                SendMessage(hWndLock, WM_SETREDRAW, IntPtr.Zero, IntPtr.Zero);
            return locked != null;
        }

        public static bool UnlockWindowUpdate()
        {
            if (locked == null)
                return false;
            if (!locked.IsDisposed)
                SendMessage(locked.Handle, WM_SETREDRAW, new IntPtr(1), IntPtr.Zero);
            locked = null;
            return true;
        }

        /// <summary>Shows a plain box with the path's name, size and dates; false when the path is missing.</summary>
        public static bool SHObjectProperties(IntPtr hwnd, eShopObject shopObject, string pszObjectName, string pszPropertyPage)
        {
            FileSystemInfo info = Directory.Exists(pszObjectName) ? new DirectoryInfo(pszObjectName) : (FileSystemInfo)new FileInfo(pszObjectName);
            if (!info.Exists)
                return false;
            long size = info is FileInfo ? ((FileInfo)info).Length
                : ((DirectoryInfo)info).EnumerateFiles("*", SearchOption.AllDirectories).Sum(f => f.Length);
            MessageBox.Show(Control.FromHandle(hwnd), string.Format("{0}\n\n{1}\n{2:N0} bytes\nCreated: {3}\nModified: {4}\nAccessed: {5}",
                info.Name, info.FullName, size, info.CreationTime, info.LastWriteTime, info.LastAccessTime), info.Name);
            return true;
        }
    }
}
