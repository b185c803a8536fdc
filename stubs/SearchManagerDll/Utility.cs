// Stand-in for the path utilities of the vendor's SearchManagerDll: mapped network drives, UNC
// paths and the folder picker, done with .NET, the Windows network API and WinForms.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace SearchManagerDll
{
    public static class Utility
    {
        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        private static extern int WNetGetConnection(string localName, StringBuilder remoteName, ref int length);

        /// <summary>A path on a drive letter mapped to a network share (never on Linux).</summary>
        public static bool IsRemoteDrive(string path)
        {
            try
            {
                if (Path.DirectorySeparatorChar != '\\' || string.IsNullOrEmpty(path) || path.Length < 2 || path[1] != ':') return false;
                return new DriveInfo(path.Substring(0, 1)).DriveType == DriveType.Network;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>"X:\dir" on a mapped drive becomes "\\server\share\dir"; other paths are returned unchanged.</summary>
        public static string ConvertRemoteDriveToUNC(string path)
        {
            if (!IsRemoteDrive(path)) return path;
            StringBuilder remote = new StringBuilder(1024);
            int length = remote.Capacity;
            if (WNetGetConnection(path.Substring(0, 2), remote, ref length) != 0) return path;
            return remote.ToString().TrimEnd('\\') + path.Substring(2);
        }

        public static bool IsUNCPath(string path)
        {
            return !string.IsNullOrEmpty(path) && path.StartsWith(@"\\") && !path.StartsWith(@"\\?\") && !path.StartsWith(@"\\.\");
        }

        /// <summary>"\\server\share\dir" gives "server"; a path that is not UNC gives "".</summary>
        public static string GetServerNameForUNC(string path)
        {
            if (!IsUNCPath(path)) return string.Empty;
            return path.Substring(2).Split('\\', '/')[0];
        }

        public static bool ShowFolderBrowserDialog(IntPtr owner, string title, ref string path)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.Description = title;
                dialog.SelectedPath = path;
                if (dialog.ShowDialog(owner == IntPtr.Zero ? null : Control.FromHandle(owner)) != DialogResult.OK) return false;
                path = dialog.SelectedPath;
                return true;
            }
        }
    }
}
