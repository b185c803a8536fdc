/*
 * The class loads a document's custom properties into the base manager. Load clears the existing
 * entries, fetches all custom properties in one call and stores each one as an OfficeProperty
 * keyed by its name. A null result returns false. createProperty builds an empty OfficeProperty
 * for a name.
 */
using System;
using System.Collections;
using SearchManager.Common;
using SearchManager.Core;

namespace SearchManager.ManageData
{
    /// <summary>
    /// Custom properties stored inside a document.
    /// </summary>
    [Serializable()]
    public class OfficePropertyMgr : PropertyMgr
    {
        public OfficePropertyMgr() { }

        public override bool Load(string path)
        {
            // Clearing first means a failed load leaves no values from a previously loaded file.
            this.Clear();
            Hashtable values = FileIO.CustomProperty.GetAllPropertys(path);
            if (values == null)
                return false;
            foreach (DictionaryEntry entry in values)
                setProperty(new OfficeProperty((string)entry.Key, entry.Value));
            return true;
        }

        protected override Property createProperty(string name)
        {
            return new OfficeProperty(name, null);
        }
    }
}
