// Stand-in for the document custom properties of the vendor's SearchManagerDll (Office document
// properties): read and written in the docProps/custom.xml part of an Office Open XML package, and
// for a CAD document in its "prop:" lines through the SwDocumentMgr stand-in. Other files have none.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using SwDocumentMgr;

namespace SearchManagerDll
{
    public class CustomProperty
    {
        private const string PartName = "docProps/custom.xml";
        private static readonly XNamespace ns = "http://schemas.openxmlformats.org/officeDocument/2006/custom-properties";
        private static readonly XNamespace vt = "http://schemas.openxmlformats.org/officeDocument/2006/docPropsVTypes";
        private static readonly XNamespace ct = "http://schemas.openxmlformats.org/package/2006/content-types";
        private static readonly XNamespace rel = "http://schemas.openxmlformats.org/package/2006/relationships";

        /// <summary>Name to value (string, int, decimal, bool or DateTime); empty for a file without them.</summary>
        public Hashtable GetAllPropertys(string path)
        {
            Hashtable values = new Hashtable();
            try
            {
                SwDmDocumentOpenError error;
                SwDMDocument cad = SwDMDocument.Open(path, out error);
                if (cad != null)
                {
                    foreach (var prop in cad.GetCustomProperties()) values[prop.Key] = prop.Value;
                    return values;
                }
                using (FileStream fs = File.OpenRead(path))
                using (ZipArchive zip = new ZipArchive(fs, ZipArchiveMode.Read))
                {
                    ZipArchiveEntry entry = zip.GetEntry(PartName);
                    if (entry == null) return values;
                    XDocument doc;
                    using (Stream s = entry.Open()) doc = XDocument.Load(s);
                    foreach (XElement prop in doc.Root.Elements(ns + "property"))
                    {
                        XElement v = prop.Elements().FirstOrDefault();
                        if (v == null) continue;
                        switch (v.Name.LocalName)
                        {
                            case "i4": case "int": values[(string)prop.Attribute("name")] = int.Parse(v.Value, CultureInfo.InvariantCulture); break;
                            case "r8": case "decimal": values[(string)prop.Attribute("name")] = decimal.Parse(v.Value, NumberStyles.Float, CultureInfo.InvariantCulture); break;
                            case "bool": values[(string)prop.Attribute("name")] = v.Value == "true" || v.Value == "1"; break;
                            case "filetime": values[(string)prop.Attribute("name")] = DateTime.Parse(v.Value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal).ToLocalTime(); break;
                            default: values[(string)prop.Attribute("name")] = v.Value; break;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return values;
        }

        /// <summary>Replaces all custom properties of the package or CAD document with the given ones; false when it is neither.</summary>
        public bool SetAllPropertys(string path, Hashtable values)
        {
            try
            {
                SwDmDocumentOpenError error;
                SwDMDocument cad = SwDMDocument.Open(path, out error);
                if (cad != null)
                {
                    cad.SetCustomProperties(values.Cast<DictionaryEntry>().ToDictionary(e => (string)e.Key, e => Convert.ToString(e.Value)));
                    return true;
                }
                using (FileStream fs = File.Open(path, FileMode.Open, FileAccess.ReadWrite))
                using (ZipArchive zip = new ZipArchive(fs, ZipArchiveMode.Update))
                {
                    ZipArchiveEntry types = zip.GetEntry("[Content_Types].xml");
                    if (types == null) return false;

                    XElement root = new XElement(ns + "Properties", new XAttribute(XNamespace.Xmlns + "vt", vt));
                    int pid = 2;
                    foreach (DictionaryEntry e in values)
                    {
                        root.Add(new XElement(ns + "property", new XAttribute("fmtid", "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}"),
                            new XAttribute("pid", pid++), new XAttribute("name", e.Key), ToVariant(e.Value)));
                    }
                    Write(zip, PartName, new XDocument(root));

                    XDocument doc = Read(types);
                    if (!doc.Root.Elements(ct + "Override").Any(o => (string)o.Attribute("PartName") == "/" + PartName))
                    {
                        doc.Root.Add(new XElement(ct + "Override", new XAttribute("PartName", "/" + PartName),
                            new XAttribute("ContentType", "application/vnd.openxmlformats-officedocument.custom-properties+xml")));
                        Write(zip, types.FullName, doc);
                    }
                    ZipArchiveEntry rels = zip.GetEntry("_rels/.rels");
                    doc = rels != null ? Read(rels) : new XDocument(new XElement(rel + "Relationships"));
                    if (!doc.Root.Elements(rel + "Relationship").Any(r => (string)r.Attribute("Target") == PartName || (string)r.Attribute("Target") == "/" + PartName))
                    {
                        doc.Root.Add(new XElement(rel + "Relationship", new XAttribute("Id", "rIdCustomProps"),
                            new XAttribute("Type", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/custom-properties"), new XAttribute("Target", PartName)));
                        Write(zip, "_rels/.rels", doc);
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static XElement ToVariant(object value)
        {
            if (value is bool) return new XElement(vt + "bool", (bool)value ? "true" : "false");
            if (value is DateTime) return new XElement(vt + "filetime", ((DateTime)value).ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss'Z'"));
            if (value is int) return new XElement(vt + "i4", value);
            if (value is decimal || value is double) return new XElement(vt + "r8", Convert.ToDecimal(value).ToString(CultureInfo.InvariantCulture));
            return new XElement(vt + "lpwstr", Convert.ToString(value));
        }

        private static XDocument Read(ZipArchiveEntry entry)
        {
            using (Stream s = entry.Open()) return XDocument.Load(s);
        }

        private static void Write(ZipArchive zip, string name, XDocument doc)
        {
            ZipArchiveEntry old = zip.GetEntry(name);
            if (old != null) old.Delete();
            using (Stream s = zip.CreateEntry(name).Open()) doc.Save(s);
        }
    }
}
