// Stand-in for the CAD vendor's document manager library (SwDocumentMgr), which reads CAD documents
// without the CAD program. Here a CAD document is a text file with a .sldprt, .sldasm or .slddrw
// extension: each line "ref=<path>" is an external reference, each line "prop:<name>=<value>" a custom
// property; other lines are kept as they are. Such a document has no preview image.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace SwDocumentMgr
{
    public class SwDMDocument
    {
        private const string RefPrefix = "ref=";
        private const string PropPrefix = "prop:";
        private readonly string path;

        public SwDmDocumentType DocumentType { get; private set; }

        private SwDMDocument(string path, SwDmDocumentType type)
        {
            this.path = path;
            DocumentType = type;
        }

        /// <summary>
        /// Opens a document; null with the reason when it cannot be opened.
        /// </summary>
        public static SwDMDocument Open(string path, out SwDmDocumentOpenError error)
        {
            SwDmDocumentType type;
            switch ((Path.GetExtension(path) ?? "").ToLowerInvariant())
            {
                case ".sldprt": type = SwDmDocumentType.swDmDocumentPart; break;
                case ".sldasm": type = SwDmDocumentType.swDmDocumentAssembly; break;
                case ".slddrw": type = SwDmDocumentType.swDmDocumentDrawing; break;
                default: type = SwDmDocumentType.swDmDocumentUnknown; break;
            }
            error = !File.Exists(path) ? SwDmDocumentOpenError.swDmDocumentOpenErrorFileNotFound
                : type == SwDmDocumentType.swDmDocumentUnknown ? SwDmDocumentOpenError.swDmDocumentOpenErrorNonSW
                : SwDmDocumentOpenError.swDmDocumentOpenErrorNone;
            return error == SwDmDocumentOpenError.swDmDocumentOpenErrorNone ? new SwDMDocument(path, type) : null;
        }

        /// <summary>
        /// External references as written in the document.
        /// </summary>
        public List<string> GetExternalReferences()
        {
            List<string> refs = new List<string>();
            foreach (string line in File.ReadAllLines(path))
                if (line.StartsWith(RefPrefix))
                    refs.Add(line.Substring(RefPrefix.Length).Trim());
            return refs;
        }

        public Dictionary<string, string> GetCustomProperties()
        {
            Dictionary<string, string> props = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(path))
            {
                int eq = line.IndexOf('=');
                if (line.StartsWith(PropPrefix) && eq > PropPrefix.Length)
                    props[line.Substring(PropPrefix.Length, eq - PropPrefix.Length)] = line.Substring(eq + 1);
            }
            return props;
        }

        /// <summary>
        /// Replaces all custom properties of the document with the given ones and saves it.
        /// </summary>
        public void SetCustomProperties(Dictionary<string, string> props)
        {
            List<string> lines = new List<string>(File.ReadAllLines(path));
            lines.RemoveAll(line => line.StartsWith(PropPrefix));
            foreach (KeyValuePair<string, string> prop in props)
                lines.Add(PropPrefix + prop.Key + "=" + prop.Value);
            File.WriteAllLines(path, lines);
        }

        /// <summary>
        /// The stored preview; text documents carry none.
        /// </summary>
        public Image GetPreviewBitmap()
        {
            return null;
        }
    }
}
