// Stand-in for Microsoft.WindowsAPICodePack.Shell / .Shell.PropertySystem (the Windows property
// system): the file-system properties of a real file, with names, values and display names taken
// from the SearchManagerDll.SystemProperty stand-in. Only the members the program calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.WindowsAPICodePack.Shell.PropertySystem;

namespace Microsoft.WindowsAPICodePack.Shell
{
    public class ShellFile : IDisposable
    {
        ShellFile(string path) { Properties = new ShellProperties(path); }
        /// <summary>
        /// A path with no file still gives a ShellFile here, with every property value null; the
        /// Code Pack throws FileNotFoundException instead.
        /// </summary>
        public static ShellFile FromFilePath(string path) { return new ShellFile(path); }
        public ShellProperties Properties { get; }
        /// <summary>
        /// Does nothing here, while the Code Pack releases the native shell item.
        /// </summary>
        public void Dispose() { }
    }

    public class ShellProperties
    {
        internal ShellProperties(string path)
        {
            var schema = new SearchManagerDll.SystemProperty();
            schema.Initialize();
            var list = new List<IShellProperty>();
            for (int i = 0; i < schema.GetCount(); i++)
            {
                string name = schema.GetCanonicalName(i);
                list.Add(new ShellProperty(name, SearchManagerDll.SystemProperty.GetValue(path, name), schema.GetDisplayName(name)));
            }
            // Holds only the fixed SystemProperty catalogue, in its order, not what the file's
            // shell property store reports.
            DefaultPropertyCollection = new ReadOnlyCollection<IShellProperty>(list);
        }
        public ReadOnlyCollection<IShellProperty> DefaultPropertyCollection { get; }
    }
}

namespace Microsoft.WindowsAPICodePack.Shell.PropertySystem
{
    public enum PropertyConditionType { String, Size, DateTime, Boolean, Number }

    [Flags]
    public enum PropertyDescriptionFormatOptions { None = 0 }

    public interface IShellProperty
    {
        string CanonicalName { get; }
        object ValueAsObject { get; }
        ShellPropertyDescription Description { get; }
        string FormatForDisplay(PropertyDescriptionFormatOptions format);
    }

    public class ShellPropertyDescription
    {
        internal ShellPropertyDescription(string displayName, PropertyConditionType type) { DisplayName = displayName; ConditionType = type; }
        public string DisplayName { get; }
        public PropertyConditionType ConditionType { get; }
    }

    class ShellProperty : IShellProperty
    {
        internal ShellProperty(string name, object value, string displayName)
        {
            CanonicalName = name;
            ValueAsObject = value;
            PropertyConditionType type = value is DateTime ? PropertyConditionType.DateTime : value is bool ? PropertyConditionType.Boolean
                : name == "System.Size" ? PropertyConditionType.Size
                : value != null && !(value is Enum) && Type.GetTypeCode(value.GetType()) >= TypeCode.SByte && Type.GetTypeCode(value.GetType()) <= TypeCode.Decimal ? PropertyConditionType.Number : PropertyConditionType.String;
            Description = new ShellPropertyDescription(displayName, type);
        }
        public string CanonicalName { get; }
        public object ValueAsObject { get; }
        public ShellPropertyDescription Description { get; }

        /// <summary>Sizes in KB as Explorer shows them, numbers with digit grouping, the rest as text.</summary>
        public string FormatForDisplay(PropertyDescriptionFormatOptions format)
        {
            switch (Description.ConditionType)
            {
                case PropertyConditionType.Size: return string.Format("{0:N0} KB", (Convert.ToInt64(ValueAsObject) + 1023) / 1024);
                case PropertyConditionType.Number: return string.Format("{0:N0}", ValueAsObject);
                default: return Convert.ToString(ValueAsObject);
            }
        }
    }
}
