using System;
using System.Collections;
using SearchManager.ManageData;

namespace SearchManager.Core
{
    /// <summary>
    /// One property of the lock file (element of its ArrayOfPROPERTYDATA).
    /// </summary>
    [Serializable()]
    public class PROPERTYDATA
    {
        public string Name = String.Empty;
        public string Value = String.Empty;
    }

    /// <summary>
    /// Holds the properties of one file by canonical name (case ignored); subclasses load and save them.
    /// </summary>
    [Serializable()]
    public abstract class PropertyMgr
    {
        protected Hashtable propertydatamap = Hashtable.Synchronized(new Hashtable(StringComparer.OrdinalIgnoreCase));

        public virtual string LastWriteTime { get { return String.Empty; } }
        public virtual void ClearLastWriteTime() { }
        public abstract bool Load(string path);
        public virtual bool Save(string path, out string errormsg) { errormsg = String.Empty; return false; }
        protected abstract Property createProperty(string name);

        /// <summary>
        /// Returns the property, creating an empty one when it is not held yet, so a value can be set on it.
        /// </summary>
        public Property GetProperty(string name)
        {
            lock (propertydatamap.SyncRoot)
            {
                Property prop = propertydatamap[name] as Property;
                if (prop == null)
                {
                    prop = createProperty(name);
                    propertydatamap[name] = prop;
                }
                return prop;
            }
        }

        protected void setProperty(Property prop)
        {
            propertydatamap[prop.CanonicalName] = prop;
        }

        public void Clear()
        {
            propertydatamap.Clear();
        }

        /// <summary>
        /// True when either time is unknown or they differ.
        /// </summary>
        public bool IsDifference(string lastwritetime)
        {
            if (String.IsNullOrEmpty(LastWriteTime) || String.IsNullOrEmpty(lastwritetime))
                return true;
            return String.Compare(LastWriteTime, lastwritetime, true) != 0;
        }
    }
}
