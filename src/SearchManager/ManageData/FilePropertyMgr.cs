using System;
using System.Collections;
using SearchManager.Common;
using SearchManager.Core;

namespace SearchManager.ManageData
{
    /// <summary>
    /// File-system properties of a file, as the property system reports them.
    /// </summary>
    public class FilePropertyMgr : PropertyMgr
    {
        protected string lastwritetime = String.Empty;

        public FilePropertyMgr() { }

        /// <summary>
        /// Write time of the file when its properties were read.
        /// </summary>
        public override string LastWriteTime { get { return lastwritetime; } }

        public override void ClearLastWriteTime()
        {
            lastwritetime = String.Empty;
        }

        /// <summary>
        /// Reads every property of the schema for the file.
        /// </summary>
        public override bool Load(string path)
        {
            this.Clear();
            if (!FileIO.GetLastWriteTime(path, out lastwritetime))
                return false;

            Hashtable ht = new Hashtable();
            for (int i = 0; i < FileIO.SystemProperty.GetCount(); i++)
                ht[FileIO.SystemProperty.GetCanonicalName(i)] = null;

            Hashtable values = FileIO.SystemProperty.GetPropertyValue(path, ht);
            if (values == null)
                return false;
            foreach (DictionaryEntry entry in values)
                setProperty(new FileProperty((string)entry.Key, entry.Value));
            return true;
        }

        protected override Property createProperty(string name)
        {
            return new FileProperty(name, null);
        }
    }
}
