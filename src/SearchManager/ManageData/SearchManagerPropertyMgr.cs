/*
 * Keeps a file's own managed properties in a side file, named by the file's path with an extra
 * extension. It loads them into the inherited property map, writes them back as text and deletes
 * the side file. The check-out user property decides the check-out state. The side file's
 * timestamp is recorded when it is read.
 */
using System;
using System.Collections.Generic;
using SearchManager.Common;
using SearchManager.Core;

namespace SearchManager.ManageData
{
    [Serializable()]
    public class SearchManagerPropertyMgr : PropertyMgr
    {
        protected string lastwritetime = String.Empty;

        //-----
        // Inherite
        //-----/
        public SearchManagerPropertyMgr() { }
        /// <summary>
        /// The whole path, original extension included, gets the resource extension appended, so
        /// the side file sits next to the data file.
        /// </summary>
        public static string GetFilePath(string path) { return path + Properties.Resources.SEARCHMGR_EXTNAME; }

        //-----
        // Override
        //-----/
        public override string LastWriteTime { get { return lastwritetime; } }
        //------
        // Method

        public bool IsCheckout
        {
            get
            {
                // Any non-empty check-out user, whoever it is, counts as checked out.
                Property prop = GetProperty(Properties.Resources.SEARCHMGR_CHECKOUTUSER);
                if (prop == null)
                    return false;
                else
                    return (prop.ValueText.Length > 0);
            }
        }
        public bool IsCheckoutMySelf
        {
            get
            {
                Property prop = GetProperty(Properties.Resources.SEARCHMGR_CHECKOUTUSER);
                if (prop == null)
                    return false;
                else
                    return (String.Compare(prop.ValueText, System.Environment.UserName, true) == 0);
            }
        }
        //------
        // Override

        // Clear
        public override void ClearLastWriteTime()
        {
            lastwritetime = String.Empty;
        }
        // Load     
        public override bool Load(string path)
        {
            this.Clear();
            string io_path = GetFilePath(path);
            // A missing side file is not an error: the map stays empty and the call returns true.
            if (FileIO.IsExists(io_path) == false)
                return true;
            string errormsg;
            List<PROPERTYDATA> properties = new List<PROPERTYDATA>();
            if (FileIO.Load_NewManagerFile(io_path, ref properties, out errormsg))
            {
                // load
                foreach (PROPERTYDATA property in properties)
                    setProperty(new SearchManagerProperty(property.Name, property.Value));
                // The timestamp is recorded only after a successful read; a failed read keeps the
                // previous one, since Clear does not reset it.
                FileIO.GetLastWriteTime(io_path, out lastwritetime);
                return true;
            }
            // A failed read returns false, leaving the property map empty; the error text is
            // dropped.
            return false;
        }
        // Save
        public override bool Save(string path, out string errormsg)
        {
            string io_path = GetFilePath(path);

            // data list
            List<PROPERTYDATA> properties = new List<PROPERTYDATA>();
            foreach (string key in propertydatamap.Keys)
            {
                // Entries of other property kinds are skipped, so only this manager's own
                // properties are written.
                SearchManagerProperty property = propertydatamap[key] as SearchManagerProperty;
                if (property == null)
                    continue;

                PROPERTYDATA p = new PROPERTYDATA();
                p.Name = property.CanonicalName;
                // Values are written as display text, so booleans become the yes/no resource words
                // and dates become their formatted text.
                p.Value = property.ValueText;
                properties.Add(p);
            }

            // Save
            if (FileIO.Save_NewManagerFile(io_path, ref properties, out errormsg) == false)
                return false;
                        
            return true;
        }
        // Delete
        public bool Delete(string path, out string errormsg)
        {
            // The map is cleared before the file delete is tried, so it ends empty even when the
            // delete fails.
            propertydatamap.Clear();

            string io_path = GetFilePath(path);
            return FileIO.Delete(io_path, out errormsg);
        }
        //------
        // Protected
        protected override Property createProperty(string name)
        {
            // New properties start as an empty string; for the check-out user that reads as not
            // checked out.
            return new SearchManagerProperty(name, "");
        }
    }
}
