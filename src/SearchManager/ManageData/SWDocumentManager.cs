using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using SearchManager.Common;
using SwDocumentMgr;

namespace SearchManager.ManageData
{
    /// <summary>
    /// Reads and writes CAD documents through the vendor's document manager: preview image, custom
    /// properties and external references.
    /// </summary>
    public class SWDocumentManager : IDisposable
    {
        /// <summary>
        /// Folder where references are looked for first (the side of the pair being read).
        /// </summary>
        private string searchFolder = String.Empty;

        public bool GetPreviewImage(string path, out Image image)
        {
            SwDMDocument doc = open(path);
            image = (doc == null) ? null : doc.GetPreviewBitmap();
            return image != null;
        }

        public bool GetCustomPropertyList(string path, out Dictionary<string, string> values, out Dictionary<string, ePropertyValueType> types)
        {
            values = new Dictionary<string, string>();
            types = new Dictionary<string, ePropertyValueType>();
            SwDMDocument doc = open(path);
            if (doc == null)
                return false;
            // The document keeps every custom property as text.
            foreach (KeyValuePair<string, string> prop in doc.GetCustomProperties())
            {
                values[prop.Key] = prop.Value;
                types[prop.Key] = ePropertyValueType.ePDDT_STRING;
            }
            return true;
        }

        public bool SetCustomPropertyList(string path, ref Dictionary<string, string> values)
        {
            SwDMDocument doc = open(path);
            if (doc == null)
                return false;
            try
            {
                doc.SetCustomProperties(values);
                return true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                return false;
            }
        }

        /// <param name="srcfolder">true: the source side of the pair, false: the working copy</param>
        /// <param name="path">the document being read</param>
        public void InitSearchFolder(bool srcfolder, string path)
        {
            searchFolder = Utility.GetParentPath(path);
        }

        /// <summary>
        /// Adds the files the document references, and theirs in turn, to list (each once). A reference
        /// is taken from the search folder when a file of that name is there, else from its written path
        /// (relative to the document).
        /// </summary>
        public void GetAllExternalReferences(string path, ref List<string> list)
        {
            SwDMDocument doc = open(path);
            if (doc == null)
                return;
            foreach (string reference in doc.GetExternalReferences())
            {
                string refpath = Path.Combine(Utility.GetParentPath(path), reference);
                string found = String.IsNullOrEmpty(searchFolder) ? String.Empty : Path.Combine(searchFolder, Utility.GetName(refpath));
                refpath = FileIO.IsExists(found) ? found : Path.GetFullPath(refpath);
                if (list.Exists(i => String.Compare(i, refpath, true) == 0))
                    continue;
                list.Add(refpath);
                GetAllExternalReferences(refpath, ref list);
            }
        }

        public void Dispose() { }

        private SwDMDocument open(string path)
        {
            SwDmDocumentOpenError error;
            SwDMDocument doc = SwDMDocument.Open(path, out error);
            if (doc == null)
                Trace.WriteLine(String.Format("{0}: {1}", path, error));
            return doc;
        }
    }
}
