/*
 * Defines the named property values attached to managed files and the size-dependent images shown
 * for a file in the list view. A property holds a canonical name and an untyped value. ValueText
 * turns that value into display text according to ValueType, which a subclass may take from the
 * value itself or from the system property schema. FileImage loads a base image for its path and
 * view size from the shell, a preview, a generic resource or an ImageCache. On top of that base it
 * builds overlay variants (document type, check-out, read-only, copy, cut) when they are first
 * asked for. Every load and ClearData discards all variants along with the base under a lock on
 * the instance, so no variant outlives the base it was drawn from.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using SearchManager.Common;
using SearchManager.Core;

namespace SearchManager.ManageData
{
    [Serializable()]
    public abstract class Property
    {
        //--------
        // Member
        public volatile string CanonicalName = String.Empty;
        /// <summary>
        /// Untyped; ValueText expects a string, number, bool, DateTime or date text, depending on
        /// what ValueType reports.
        /// </summary>
        public volatile object Value;
        //--------
        // Inheritce
        public Property() { }
        /// <summary>
        /// Formats Value for display; a null Value gives an empty string whatever the type.
        /// </summary>
        public string ValueText
        {
            get
            {
                // 内部的にint,string以外で管理していないので文字列化
                if (this.Value == null)
                    return String.Empty;

                switch (ValueType)
                {
                    case ePropertyValueType.ePDDT_STRING:
                    case ePropertyValueType.ePDDT_NUMBER:
                        {
                            return this.Value.ToString();
                        }
                    case ePropertyValueType.ePDDT_BOOLEAN:
                        {
                            // Booleans are shown as the localized yes/no resource text rather than
                            // True/False.
                            if ((bool)this.Value)
                                return Properties.Resources.TEXT_YES;
                            else
                                return Properties.Resources.TEXT_NO;
                        }
                    case ePropertyValueType.ePDDT_DATETIME:
                        {
                            DateTime dt;
                            // A value that is already a DateTime is used as is; anything else is
                            // parsed as date text, and text that does not parse is shown
                            // unchanged.
                            if (Value.GetType() == typeof(DateTime))
                            {
                                dt = (DateTime)Value;
                            }
                            else
                            {
                                if (DateTime.TryParse(Value.ToString(), out dt) == false)
                                    return Value.ToString();
                            }

                            // Only the modified-date property, matched ignoring case, keeps
                            // seconds: a time of 14:05:09 shows as 14:05:09 for it and 14:05 for
                            // any other date property.
                            if (String.Compare(CanonicalName, Properties.Resources.FILEPROP_DATEMODIFIED, true) == 0)
                            {
                                return dt.ToString("yyyy/MM/dd HH:mm:ss");
                            }
                            else
                            {
                                return dt.ToString("yyyy/MM/dd HH:mm");
                            }
                        }
                    // Any other value type, including one the schema lookup cannot classify,
                    // displays as empty.
                    default:
                        return string.Empty;
                }
            }
        }
        public Property(string input_name, object input_value)
        {
            CanonicalName = input_name;
            Value = input_value;
        }

        //------
        // Virtual
        public virtual string DisplayName { get { return CanonicalName; } }
        public abstract ePropertyType Type { get; }
        /// <summary>
        /// The base version classifies by the runtime type of Value; FileProperty asks the system
        /// property schema by name instead.
        /// </summary>
        public virtual ePropertyValueType ValueType { get { return Utility.PropertyObjectToType(Value); } }
    }

    // ----------------------
    //  File Property
    // ----------------------
    [Serializable()]
    public class FileProperty : Property
    {
        //------
        // Inheritce
        public FileProperty() { }
        public FileProperty(string input_name, object input_value)
            : base(input_name, input_value)
        {
        }

        //------
        // Override
        public override ePropertyType Type { get { return ePropertyType.eFile; } }
        public override string DisplayName
        {
            get
            {
                // The localized label comes from the system property schema, looked up by
                // canonical name.
                return FileIO.SystemProperty.GetDisplayName(CanonicalName);
            }
        }
        /// <summary>
        /// The schema's type code is cast straight to ePropertyValueType, so the two enumerations
        /// must share numeric values.
        /// </summary>
        public override ePropertyValueType ValueType { get { return (ePropertyValueType)FileIO.SystemProperty.GetPropertyType(CanonicalName); } }
    }
    // ----------------------
    // Office Property
    // ----------------------
    [Serializable()]
    public class OfficeProperty : Property
    {
        //------
        // Inheritce
        public OfficeProperty() { }
        public OfficeProperty(string input_name, object input_value)
            : base(input_name, input_value)
        {
        }

        //------
        // Override
        public override ePropertyType Type { get { return ePropertyType.eOffice; } }
    }

    // ----------------------
    // Stamp Manager Property
    // ----------------------
    [Serializable()]
    public class SearchManagerProperty : Property
    {
        //------
        // Inheritce
        public SearchManagerProperty() { }
        public SearchManagerProperty(string input_name, object input_value)
            : base(input_name, input_value)
        {
        }

        //------
        // Override
        public override ePropertyType Type { get { return ePropertyType.eCsMgr; } }
        public override string DisplayName
        {
            get
            {
                // Maps the canonical name to its display name through Utility rather than through
                // the schema.
                return Utility.GetDisplayPropertyName(CanonicalName);
            }
        }
    }

    // ----------------------
    // File Image
    // ----------------------
    [Serializable()]
    public class FileImage
    {
        //------
        // Member
        public volatile string Path = String.Empty;
        /// <summary>
        /// Timestamp text of the file when the base image was loaded; empty means unknown, which
        /// IsDifference treats as changed.
        /// </summary>
        public volatile string LastWriteTime = String.Empty;
        /// <summary>
        /// View size: it picks the resource size of every overlay and decides whether a thumbnail
        /// or an icon is loaded.
        /// </summary>
        public volatile eFileListViewType Type = eFileListViewType.eDetail;
        /// <summary>
        /// The only image field that is serialized; the variants below are not serialized and are
        /// rebuilt from it on demand.
        /// </summary>
        protected Image image_file;
        [NonSerialized()]
        protected Image image_swfile;
        [NonSerialized()]
        protected Image image_checkout;
        [NonSerialized()]
        protected Image image_reaonly;
        [NonSerialized()]
        protected Image image_copy;
        [NonSerialized()]
        protected Image image_cut;

        //------
        // Inheritce
        public FileImage() { }
        /// <summary>
        /// Releases the images when the instance is collected without an explicit ClearData.
        /// </summary>
        ~FileImage() { ClearData(); }
        public FileImage(string path, eFileListViewType type)
        {
            Path = path;
            Type = type;
        }
        /// <summary>
        /// Copies only the path and view size; the copy starts with no images and no timestamp and
        /// must load its own.
        /// </summary>
        public FileImage(FileImage src)
        {
            Path = src.Path;
            Type = src.Type;
        }
        //------
        // Discard
        public void ClearData()
        {
            // Resets path, timestamp and view size to their defaults as well as disposing every
            // image.
            lock (this)
            {
                Path = String.Empty;
                LastWriteTime = String.Empty;
                Type = eFileListViewType.eDetail;
                ClearImage(ref image_file);
                ClearImage(ref image_swfile);
                ClearImage(ref image_checkout);
                ClearImage(ref image_reaonly);
                ClearImage(ref image_copy);
                ClearImage(ref image_cut);
            }
        }

        //------
        // Get
        public bool IsLoaded { get { return (image_file != null); } }
        /// <summary>
        /// The three larger view sizes use thumbnails; every other view size uses icons.
        /// </summary>
        public bool IsThumbnail
        {
            get
            {
                switch (Type)
                {
                    case eFileListViewType.eExtraLarge:
                    case eFileListViewType.eLarge:
                    case eFileListViewType.eMedium:
                        return true;
                    default:
                        return false;
                }
            }
        }
        /// <summary>
        /// Returns the base image with the document-type overlay when one applies and caches the
        /// composite. When no overlay applies (other file types or small views), it returns the
        /// base image itself and caches nothing, so the overlay lookup repeats on each call.
        /// </summary>
        public Image GetImage()
        {
            if(image_file == null)
                return null;
            if (image_swfile == null)
            {
                Image overlay_image = getSWIconFormatImage();
                if (overlay_image == null)
                    return image_file;
                lock (this)
                {
                    image_swfile = CreateOverlayImage(image_file, overlay_image);
                }
            }

            return image_swfile;
        }
        public Image GetCheckoutImage()
        {
            if (image_file == null)
                return null;

            if (image_checkout == null)
            {
                lock (this)
                {
                    // The check-out badge is drawn over GetImage's result, so the document-type
                    // overlay and the badge combine; the composite is cached until the next load.
                    image_checkout = CreateOverlayImage(GetImage(), getCheckoutFormatImage());
                }
            }

            return image_checkout;
        }
        public Image GetReadOnlyImage()
        {
            if (image_file == null)
                return null;

            if (image_reaonly == null)
            {
                lock (this)
                {
                    // Built the same way as the check-out variant, with the read-only badge on
                    // top.
                    image_reaonly = CreateOverlayImage(GetImage(), getReadonlyFormatImage());
                }
            }

            return image_reaonly;
        }
        public Image GetCopyImage()
        {
            if (image_file == null)
                return null;

            if (image_copy == null)
            {
                lock (this)
                {
                    // Passing true selects the copy overlay; GetCutImage passes false to get the
                    // cut overlay.
                    image_copy = CreateOverlayImage(GetImage(), getClipboardFormatImage(true));
                }
            }

            return image_copy;
        }
        public Image GetCutImage()
        {
            if (image_file == null)
                return null;

            if (image_cut == null)
            {
                lock (this)
                {
                    image_cut = CreateOverlayImage(GetImage(), getClipboardFormatImage(false));
                }
            }

            return image_cut;
        }

        // Check
        public bool IsDifference(string lastwritetime)
        {
            // An empty stored or given timestamp counts as changed, so an image never loaded, or a
            // file whose time could not be read, is reported as different. Otherwise the two texts
            // are compared ignoring case.
            if (LastWriteTime.Length == 0)
                return true;
            if (lastwritetime.Length == 0)
                return true;

            return !(String.Compare(LastWriteTime, lastwritetime, true) == 0);
        }

        //------
        // Method

        public byte[] ToStream()
        {
            byte[] png;
            using (MemoryStream ms = new MemoryStream())
            {
                lock (this)
                {
                    // Encodes the base image as PNG; image_file must already be loaded for this
                    // call to work.
                    image_file.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                }
                png = ms.GetBuffer();
            }
            return png;
        }
        public void FromStream(byte[] binary)
        {
            if (binary == null)
                return;

            Image temp;
            Graphics temp_g;
            using (MemoryStream ms = new MemoryStream(binary))
            {
                lock (this)
                {
                    // Every image is disposed before decoding starts, so if decoding throws, the
                    // instance is left with no image at all.
                    ClearImage(ref image_file);
                    ClearImage(ref image_swfile);
                    ClearImage(ref image_checkout);
                    ClearImage(ref image_reaonly);
                    ClearImage(ref image_copy);
                    ClearImage(ref image_cut);

                    temp = Image.FromStream(ms);
                    using (temp)
                    {
                        // The decoded image is redrawn into a new bitmap because an Image created
                        // from a stream needs that stream to stay open; the copy lets the stream
                        // be disposed.
                        Image load_image = new System.Drawing.Bitmap(temp.Width, temp.Height);
                        using (temp_g = System.Drawing.Graphics.FromImage(load_image))
                        {
                            temp_g.DrawImage(temp, new System.Drawing.Rectangle(0, 0, temp.Width, temp.Height));
                        }
                        image_file = load_image;
                    }
                }
            }
        }
        public bool Load()
        {
            try
            {
                string lastwritetime = string.Empty;
                // Without a path the timestamp stays empty; with a path whose time cannot be read,
                // the load fails before any image work.
                if (!(string.IsNullOrEmpty(Path)))
                {
                    if (!FileIO.GetLastWriteTime(Path, out lastwritetime))
                    {
                        return false;
                    }
                }
                
                bool result = true;
                Image image = null;
                // load
                if (string.IsNullOrEmpty(Utility.GetExtension(Path)))
                {
                    Image image_prop = null;
                    switch (Type)
                    {
                        case eFileListViewType.eExtraLarge:
                            image_prop = SearchManager.Properties.Resources.generic_file256;
                            break;
                        case eFileListViewType.eLarge:
                            image_prop = SearchManager.Properties.Resources.generic_file128;
                            break;
                        case eFileListViewType.eMedium:
                            image_prop = SearchManager.Properties.Resources.generic_file64;
                            break;
                        default:
                            image_prop = SearchManager.Properties.Resources.generic_file16;
                            break;
                    }
                    image = new System.Drawing.Bitmap(image_prop.Width, image_prop.Height);
                    using (Graphics g = System.Drawing.Graphics.FromImage(image))
                    {
                        g.DrawImage(image_prop, new System.Drawing.Rectangle(0, 0, image_prop.Width, image_prop.Height));
                    }
                }
                else if (IsThumbnail)
                {
                    // The shell thumbnail is tried first. Only when it fails and FileIO.IsSWFile
                    // accepts the path is the document's own preview read and resized to the view
                    // size.
                    result = FileIO.GetThumbnailImage(Path, Type, out image);
                    if (result == false && FileIO.IsSWFile(Path))
                    {
                        using (SWDocumentManager swsvc = new SWDocumentManager())
                        {
                            Image image_prewiev = null;

                            result = swsvc.GetPreviewImage(Path, out image_prewiev);
                            if (result)
                            {
                                image = FileIO.ResizeThumbnailImage(image_prewiev, Type);
                            }
                        }
                    }
                }
                else
                {
                    result = FileIO.GetIconImage(Path, out image);
                }

                // A load that produced no image keeps the previous images and timestamp untouched.
                if (image != null)
                {
                    lock (this)
                    {
                        ClearImage(ref image_file);
                        ClearImage(ref image_swfile);
                        ClearImage(ref image_checkout);
                        ClearImage(ref image_reaonly);
                        ClearImage(ref image_copy);
                        ClearImage(ref image_cut);

                        image_file = image;
                        this.LastWriteTime = lastwritetime;
                    }
                }

                // Success needs the loader's result, a readable timestamp and an image. An empty
                // Path therefore reports false even if an image was stored above.
                return (result && (!string.IsNullOrEmpty(lastwritetime) && (image != null)));
            }
            catch
            {
                // Any exception from the I/O or imaging calls is reported as a failed load.
                return false;
            }
        }
        public bool Load(ImageCache database)
        {
            bool result = true;

            try
            {
                byte[] image_binary = null;
                if (IsThumbnail)
                {
                    // Thumbnails are looked up by path, by the timestamp held from the last load
                    // and by the view size as an int, so a changed file or view size misses the
                    // cache.
                    image_binary = database.GetThumbnail(Path, LastWriteTime, (int)Type);
                }
                else
                {
                    // Icons are looked up by path alone.
                    image_binary = database.GetIcon(Path);
                }

                if (image_binary == null)
                    return false;

                // FromStream replaces the base image and drops every variant; IsLoaded then
                // confirms that a base image exists.
                FromStream(image_binary);

                result = IsLoaded;
            }
            catch (System.Exception)
            {
                result = false;
            }
            return result;
        }
        public void Save()
        {
            if (IsThumbnail)
            {
                // Stored under path, timestamp and size, the same three keys that Load(ImageCache)
                // uses for thumbnails.
                ImageCache.PutThumbnail(Path, LastWriteTime, (int)Type, ToStream());
            }
            else
            {
                // Icons are stored under the file's extension, not its path.
                ImageCache.PutIcon(Utility.GetExtension(Path), LastWriteTime, ToStream());
            }
        }

        //------
        // Helper
        protected Image getCheckoutFormatImage()
        {
            // Picks the badge for the view size; any size not listed gets the 16-pixel badge, as
            // in the read-only and clipboard pickers below.
            switch (Type)
            {
                case eFileListViewType.eExtraLarge:
                    return SearchManager.Properties.Resources.checkout_file256;
                case eFileListViewType.eLarge:
                    return SearchManager.Properties.Resources.checkout_file128;
                case eFileListViewType.eMedium:
                    return SearchManager.Properties.Resources.checkout_file64;
                default:
                    return SearchManager.Properties.Resources.checkout_file16;
            }
        }
        protected Image getSWIconFormatImage()
        {
            // Only the three SW document extension types have a type overlay, and only at medium
            // size or larger; null makes GetImage return the plain base image.
            switch (FileIO.GetFileExtType(Path))
            {
                case FileIO.eFileExtType.eSLDASM:
                    switch(Type)
                    {
                        case eFileListViewType.eExtraLarge:
                            return SearchManager.Properties.Resources.swassm_overlay256;
                        case eFileListViewType.eLarge:
                            return SearchManager.Properties.Resources.swassm_overlay128;
                        case eFileListViewType.eMedium:
                            return SearchManager.Properties.Resources.swassm_overlay64;
                        default:
                            return null;
                    }
                case FileIO.eFileExtType.eSLDPRT:
                    switch(Type)
                    {
                        case eFileListViewType.eExtraLarge:
                            return SearchManager.Properties.Resources.swparts_overlay256;
                        case eFileListViewType.eLarge:
                            return SearchManager.Properties.Resources.swparts_overlay128;
                        case eFileListViewType.eMedium:
                            return SearchManager.Properties.Resources.swparts_overlay64;
                        default:
                            return null;
                    }
                case FileIO.eFileExtType.eSLDDRW:
                    switch(Type)
                    {
                        case eFileListViewType.eExtraLarge:
                            return SearchManager.Properties.Resources.swdrw_overlay256;
                        case eFileListViewType.eLarge:
                            return SearchManager.Properties.Resources.swdrw_overlay128;
                        case eFileListViewType.eMedium:
                            return SearchManager.Properties.Resources.swdrw_overlay64;
                        default:
                            return null;
                    }
                default:
                    return null;
            }
        }
        protected Image getClipboardFormatImage(bool copy)
        {
            switch (Type)
            {
                case eFileListViewType.eExtraLarge:
                    return ((copy) ? (SearchManager.Properties.Resources.copy_overlay256) : (SearchManager.Properties.Resources.cut_overlay256) );
                case eFileListViewType.eLarge:
                    return ((copy) ? (SearchManager.Properties.Resources.copy_overlay128) : (SearchManager.Properties.Resources.cut_overlay128) );
                case eFileListViewType.eMedium:
                    return ((copy) ? (SearchManager.Properties.Resources.copy_overlay64) : (SearchManager.Properties.Resources.cut_overlay64) );
                default:
                    return ((copy) ? (SearchManager.Properties.Resources.copy_overlay16) : (SearchManager.Properties.Resources.cut_overlay16) );
            }
        }
        protected Image getReadonlyFormatImage()
        {
            switch (Type)
            {
                case eFileListViewType.eExtraLarge:
                    return SearchManager.Properties.Resources.readonly_file256;
                case eFileListViewType.eLarge:
                    return SearchManager.Properties.Resources.readonly_file128;
                case eFileListViewType.eMedium:
                    return SearchManager.Properties.Resources.readonly_file64;
                default:
                    return SearchManager.Properties.Resources.readonly_file16;
            }
        }
        protected void ClearImage(ref Image image)
        {
            // The field is taken by reference so the caller's own field is nulled after disposal;
            // callers that already hold this lock can take it again.
            lock (this)
            {
                if (image != null)
                {
                    image.Dispose();
                    image = null;
                }
            }
        }

        //------
        // Static
        static public Image CreateOverlayImage(Image file_bitmap, Image overlay_bitmap)
        {
            // A missing image gives null, which leaves the calling variant field null, so it is
            // rebuilt on the next request.
            if (file_bitmap == null || overlay_bitmap == null)
                return null;

            // The canvas takes the overlay's size, so the result matches the badge resource for
            // the view size.
            Image create_image = new System.Drawing.Bitmap(overlay_bitmap.Width, overlay_bitmap.Height);

            using (Graphics g = System.Drawing.Graphics.FromImage(create_image))
            {
                int x = 0;
                int y = 0;
                // A smaller base is centred: a 48x48 base on a 64x64 overlay is drawn at (32-24,
                // 32-24) = (8, 8). A base as large or larger is drawn from the corner at full size
                // and is cut off at the canvas edge.
                if (file_bitmap.Width < overlay_bitmap.Width)
                {
                    x = (overlay_bitmap.Width / 2) - (file_bitmap.Width / 2);
                }
                if (file_bitmap.Height < overlay_bitmap.Height)
                {
                    y = (overlay_bitmap.Height / 2) - (file_bitmap.Height / 2);
                }

                g.DrawImage(file_bitmap, new System.Drawing.Rectangle(x, y, file_bitmap.Width, file_bitmap.Height));
            }

            // The overlay is drawn second so that it lies on top of the base image.
            using (Graphics g = System.Drawing.Graphics.FromImage(create_image))
            {
                g.DrawImage(overlay_bitmap, new System.Drawing.Rectangle(0, 0, overlay_bitmap.Width, overlay_bitmap.Height));
            }

            return create_image;
        }
    }
}
