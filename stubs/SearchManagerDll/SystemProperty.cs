// Stand-in for the shell property schema of the vendor's SearchManagerDll (the Windows property
// system): a fixed catalogue of file-system properties whose values are read from the real file or
// folder. GetValue is also used by the other stand-ins that answer property questions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace SearchManagerDll
{
    public class SystemProperty
    {
        /// <summary>Canonical name, display name and Windows display type (0 string, 1 number, 3 date).</summary>
        private static readonly (string Name, string Display, int Type)[] catalogue = {
            ("System.FileName", "Filename", 0),
            ("System.ItemNameDisplay", "Name", 0),
            ("System.Size", "Size", 1),
            ("System.DateModified", "Date modified", 3),
            ("System.DateCreated", "Date created", 3),
            ("System.DateAccessed", "Date accessed", 3),
            ("System.FileExtension", "File extension", 0),
            ("System.ItemType", "Item type", 0),
            ("System.ItemTypeText", "Type", 0),
            ("System.ItemFolderNameDisplay", "Folder name", 0),
            ("System.ItemFolderPathDisplay", "Folder path", 0),
            ("System.ItemPathDisplay", "Path", 0),
            ("System.FileAttributes", "Attributes", 1),
        };

        private static int IndexOf(string canonicalname)
        {
            for (int i = 0; i < catalogue.Length; i++)
                if (string.Equals(catalogue[i].Name, canonicalname, StringComparison.OrdinalIgnoreCase)) return i;
            return -1;
        }

        /// <summary>The catalogue is fixed, so there is nothing to read in advance.</summary>
        public void Initialize() { }

        public int GetCount() { return catalogue.Length; }

        public string GetCanonicalName(int index)
        {
            return (index >= 0 && index < GetCount()) ? catalogue[index].Name : string.Empty;
        }

        public bool IsExistProperty(string canonicalname) { return IndexOf(canonicalname) >= 0; }

        public bool IsEnableDisplayProperty(string canonicalname) { return IsExistProperty(canonicalname); }

        public string GetDisplayName(string canonicalname)
        {
            int i = IndexOf(canonicalname);
            return i < 0 ? string.Empty : catalogue[i].Display;
        }

        public int GetPropertyType(string canonicalname)
        {
            int i = IndexOf(canonicalname);
            return i < 0 ? 0 : catalogue[i].Type;
        }

        public List<string> GetDefaultPropertys()
        {
            return new List<string> { "System.FileName", "System.ItemTypeText", "System.DateModified", "System.DateCreated", "System.Size", "System.ItemFolderPathDisplay" };
        }

        /// <summary>A table with a value for each key asked for (null when the path or the property is unknown).</summary>
        public Hashtable GetPropertyValue(string path, Hashtable keys)
        {
            Hashtable values = new Hashtable();
            foreach (object key in keys.Keys)
                values[key] = GetValue(path, key as string);
            return values;
        }

        /// <summary>The value of one catalogued property of a file or folder, read from the file system.</summary>
        public static object GetValue(string path, string canonicalname)
        {
            try
            {
                if (string.IsNullOrEmpty(path) || IndexOf(canonicalname) < 0) return null;
                bool folder = Directory.Exists(path);
                FileSystemInfo info = folder ? (FileSystemInfo)new DirectoryInfo(path) : new FileInfo(path);
                if (!info.Exists) return null;

                string parent = Path.GetDirectoryName(info.FullName.TrimEnd(Path.DirectorySeparatorChar));
                switch (catalogue[IndexOf(canonicalname)].Name)
                {
                    case "System.FileName":
                    case "System.ItemNameDisplay": return info.Name;
                    case "System.Size": return folder ? null : (object)((FileInfo)info).Length;
                    case "System.DateModified": return info.LastWriteTime;
                    case "System.DateCreated": return info.CreationTime;
                    case "System.DateAccessed": return info.LastAccessTime;
                    case "System.FileExtension": return folder ? null : info.Extension;
                    case "System.ItemType": return folder ? "Directory" : info.Extension;
                    case "System.ItemTypeText": return folder ? "File folder" : info.Extension.Length > 1 ? info.Extension.Substring(1).ToUpper() + " File" : "File";
                    case "System.ItemFolderNameDisplay": return string.IsNullOrEmpty(parent) ? null : Path.GetFileName(parent);
                    case "System.ItemFolderPathDisplay": return parent;
                    case "System.ItemPathDisplay": return info.FullName;
                    case "System.FileAttributes": return (uint)info.Attributes;
                }
            }
            catch (Exception)
            {
            }
            return null;
        }
    }
}
