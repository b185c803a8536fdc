/*
 * Keeps in-memory caches of folder and file objects, thumbnails and icons in three synchronized
 * hashtables, so the same path keeps returning the same object. Keys are lower-cased paths (or
 * lower-cased extensions for icons), and most methods turn a mapped remote drive path into its UNC
 * form first, so both spellings land on one entry. The Get methods look up an entry and, on a
 * miss, build one and store it through the matching Add method, which calls ClearData on any entry
 * it replaces. Rename, Remove and the ClearAll methods keep the data and thumbnail maps in step,
 * while LoadIcon and SaveIcon move the icon map to and from a disk cache. Most methods catch every
 * exception and return null or nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using CsSearchManager.Common;
using CsSearchManager.Control;
using CsSearchCoreEx;
using Utility = CsSearchManager.Common.Utility;

namespace CsSearchManager.ManageData
{
    public class DataManager
	{
        //Folder/File Data List
        protected Hashtable datamap_data = Hashtable.Synchronized(new Hashtable());
        /// <summary>
        /// Thumbnails keyed by lower-cased path, one per path; the view type is checked on lookup,
        /// so asking for another type replaces the cached image.
        /// </summary>
        protected Hashtable datamap_thumbnail = Hashtable.Synchronized(new Hashtable());
        /// <summary>
        /// Icons keyed by lower-cased extension, so every file with the same extension shares one
        /// image; files without an extension share the entry under the empty key.
        /// </summary>
        protected Hashtable datamap_icon = Hashtable.Synchronized(new Hashtable());

		#region Constructor
		public DataManager()
		{}
		#endregion

		/// <summary>
		/// Unlike GetData, the path is not converted to UNC form and the new object is stored
		/// directly rather than through AddData. A cached entry that is not a File counts as a miss
		/// and is overwritten. A null srcpath throws here, since there is no try block.
		/// </summary>
		public File GetFileDataForWS(string srcpath)
		{
			string key = srcpath.ToLower();
			File data = datamap_data[key] as File;
			if(data != null)
            {
                return data;
            }

			// The extension is upper-cased first, so ".sldprt" and ".SLDPRT" both map to SWFile.
			switch(Utility.GetExtension(srcpath).ToUpper())
			{
				case ".SLDASM":
				case ".SLDPRT":
				case ".SLDDRW":
					// An assignment expression yields the assigned value, so the newly stored
					// object is what gets returned.
					return (datamap_data[key] = new SWFile(srcpath)) as File;
				default: 
					return (datamap_data[key] = new File(srcpath)) as File;
			}
		}

		public Data GetData(string srcpath)
		{
			try
			{
				if(string.IsNullOrEmpty(srcpath))
                {
                    return null;
                }

				// Converting before building the key lets a mapped drive letter and its UNC path
				// share one cache entry.
				if(CsSearchCoreEx.Utility.IsRemoteDrive(srcpath))
                {
                    srcpath = CsSearchCoreEx.Utility.ConvertRemoteDriveToUNC(srcpath);
                }

				string key = srcpath.ToLower();
				Data data = datamap_data[key] as Data;
				if(data != null)
                {
                    return data;
                }

				// The folder test comes before the extension switch, so a path ending in a
				// backslash or an existing directory becomes a Folder even if its name looks like
				// "asm.SLDASM\".
				if(isFolder(srcpath))
                {
                    return AddData(srcpath, new Folder(srcpath));
                }

				switch(Utility.GetExtension(srcpath).ToUpper())
				{
					case ".SLDASM":
					case ".SLDPRT":
					case ".SLDDRW":
						return AddData(srcpath, new SWFile(srcpath));
					default: 
						return AddData(srcpath, new File(srcpath));
				}
			}
			catch(Exception)
			{
				return null;
			}
		}
        
		/// <summary>
		/// Resolves the path through the system setting's GetFolderPath and falls back to the given
		/// path when that returns false; res_param is not used. Any failure returns null.
		/// </summary>
		public Data GetDataEx(string path)
		{
			try
			{
				if(string.IsNullOrEmpty(path))
                {
                    return null;
                }

				string res_path = "";
				string res_param = "";
				if(!MainForm.SystemSetting.GetFolderPath(path, out res_path, out res_param))
                {
                    res_path = path;
                }
				return GetData(res_path);
            }
			catch(Exception)
			{
				return null;
			}
        }
        
		/// <summary>
		/// Stores data under the path's key, replacing any existing entry after calling ClearData
		/// on it. Returns the stored object, or null for an empty path, null data or an exception.
		/// </summary>
		public Data AddData(string path, Data data)
		{
			try
			{
				if(string.IsNullOrEmpty(path))
                {
                    return null;
                }

				if(data == null)
                {
                    return null;
                }

				if(CsSearchCoreEx.Utility.IsRemoteDrive(path))
                {
                    path = CsSearchCoreEx.Utility.ConvertRemoteDriveToUNC(path);
                }

				string key = path.ToLower();
                if(datamap_data.Contains(key))
				{
                    Data temp = datamap_data[key] as Data;
                    if(temp != null)
                    {
                        temp.ClearData();
                    }
                    datamap_data[key] = null;
                    datamap_data.Remove(key);
				}

                datamap_data[key] = data;
				return data;
			}
			catch(Exception)
			{
				return null;
			}
        }
        
		/// <summary>
		/// A cached thumbnail is reused only when its Type matches the requested type; otherwise a
		/// new FileImage is built and AddThumbnail clears and replaces the old one.
		/// </summary>
		public FileImage GetThumbnail(string path, eFileListViewType type)
		{
			try
			{
				if(string.IsNullOrEmpty(path))
                {
                    return null;
                }

				if(CsSearchCoreEx.Utility.IsRemoteDrive(path))
                {
                    path = CsSearchCoreEx.Utility.ConvertRemoteDriveToUNC(path);
                }

				string key = path.ToLower();
				FileImage data = datamap_thumbnail[key] as FileImage;
				if (data != null && data.Type == type)
                    return data;

				return this.AddThumbnail(path, new FileImage(path, type));
			}
			catch(Exception)
			{
				return null;
			}
        }

        /// <summary>
        /// AddThumbnail to Datamap
        /// </summary>
        /// <param name="path">Path</param>
        /// <param name="data">PictureData</param>
        public FileImage AddThumbnail(string path, FileImage data)
        {
            try
            {
                if (string.IsNullOrEmpty(path))
                    return null;

                if (data == null)
                    return null;

                if (CsSearchCoreEx.Utility.IsRemoteDrive(path))
                    path = CsSearchCoreEx.Utility.ConvertRemoteDriveToUNC(path);

                string key = path.ToLower();
                if (datamap_thumbnail.Contains(key))
                {
                    FileImage temp = datamap_thumbnail[key] as FileImage;
                    if (temp != null)
                        temp.ClearData();

                    datamap_thumbnail[key] = null;
                    datamap_thumbnail.Remove(key);
                }

                datamap_thumbnail[key] = data;
                return data;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Get Icon
        /// </summary>
        /// <param name="path">Path</param>
        public FileImage GetIcon(string path)
        {
            try
            {
                if (string.IsNullOrEmpty(path))
                    return null;

                if (CsSearchCoreEx.Utility.IsRemoteDrive(path))
                    path = CsSearchCoreEx.Utility.ConvertRemoteDriveToUNC(path);

                // The extension is the key; for example "C:\a\B.TXT" and "d.txt" both use ".txt"
                // and get one shared icon.
                string key = Utility.GetExtension(path).ToLower();
                FileImage data = datamap_icon[key] as FileImage;
                // Only eDetail images are reused, so an entry of another type (such as one loaded
                // by LoadIcon) is rebuilt here.
                if (data != null && data.Type == eFileListViewType.eDetail)
                    return data;

                // With no extension the image is built from an empty path, giving one generic icon
                // for all extensionless files.
                if (string.IsNullOrEmpty(key) != true)
                    data = new FileImage(path, eFileListViewType.eDetail);
                else
                    data = new FileImage("", eFileListViewType.eDetail);

                datamap_icon[key] = data;
                return data;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Copies the keys into an array first and then passes each icon's Path to the list view
        /// manager's AddIconImage; null entries are skipped. A null manager does nothing.
        /// </summary>
        public void ReflectIconImageList(ref FileListViewManager lstViewMgr)
        {
            if (lstViewMgr == null)
                return;

            string[] keys = new string[datamap_icon.Keys.Count];
            datamap_icon.Keys.CopyTo(keys, 0);
            for (int i = 0; i < keys.Length; i++)
            {
                FileImage ti = datamap_icon[keys[i]] as FileImage;
                if (ti != null)
                    lstViewMgr.AddIconImage(ti.Path);
            }
        }

		/// <summary>
		/// Moves the Data entry from the old key to the new one through AddData; if there is no
		/// entry, AddData gets null and adds nothing. The old thumbnail is cleared and dropped
		/// rather than moved, so GetThumbnail builds a fresh one for the new path.
		/// </summary>
		public void Rename(string oldpath, string newpath)
		{
			try
			{
				if(string.IsNullOrEmpty(oldpath))
                {
                    return;
                }

				if(string.IsNullOrEmpty(newpath))
                {
                    return;
                }

				if(CsSearchCoreEx.Utility.IsRemoteDrive(oldpath))
                {
                    oldpath = CsSearchCoreEx.Utility.ConvertRemoteDriveToUNC(oldpath);
                }

				if(CsSearchCoreEx.Utility.IsRemoteDrive(newpath))
                {
                    newpath = CsSearchCoreEx.Utility.ConvertRemoteDriveToUNC(newpath);
                }

				string key = oldpath.ToLower();
				AddData(newpath, datamap_data[key] as Data);
				datamap_data.Remove(key);

				if(datamap_thumbnail.Contains(key))
				{
                    FileImage temp = datamap_thumbnail[key] as FileImage;
                    if(temp != null)
                    {
                        temp.ClearData();
                    }
                    datamap_thumbnail[key] = null;
                    datamap_thumbnail.Remove(key);
				}
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// Drops the Data and thumbnail entries for a path, but entries whose DataType is eROOT are
		/// kept. When no Data entry exists the method returns early, so a thumbnail for that path
		/// stays cached.
		/// </summary>
		public void Remove(string path)
		{
			try
			{
				if(string.IsNullOrEmpty(path))
                {
                    return;
                }

				if(CsSearchCoreEx.Utility.IsRemoteDrive(path))
                {
                    path = CsSearchCoreEx.Utility.ConvertRemoteDriveToUNC(path);
                }

				string key = path.ToLower();
				Data data = datamap_data[key] as Data;
				if(data == null)
                {
                    return;
                }

				if(data.DataType != eDataType.eROOT)
				{
					if(datamap_data.Contains(key))
					{
                        Data temp = datamap_data[key] as Data;
                        if(temp != null)
                        {
                            temp.ClearData();
                        }
                        datamap_data[key] = null;
                        datamap_data.Remove(key);
					}

					if(datamap_thumbnail.Contains(key))
					{
                        FileImage temp = datamap_thumbnail[key] as FileImage;
                        if(temp != null)
                        {
                            temp.ClearData();
                        }
                        datamap_thumbnail[key] = null;
                        datamap_thumbnail.Remove(key);
					}
				}
			}
			catch(Exception)
			{
			}
        }

        /// <summary>
        /// Tries to load the icon cache up to five times, stopping at the first success. A loaded
        /// image replaces the current entry for its extension unless that entry is both a thumbnail
        /// and already loaded.
        /// </summary>
        public void LoadIcon()
        {
            try
            {
                string path;
                List<FileImage> list = new List<FileImage>();
                for (int i = 0; i < 5; i++)
                {
                    if (FileIO.Load_ImageCache(Utility.GetIconCachePath("CsSearchManager"), ref list, out path))
                        break;
                }

                if (list != null)
                {
                    foreach (FileImage enm in list)
                    {
                        string key = Utility.GetExtension(enm.Path).ToLower();
                        FileImage data = datamap_icon[key] as FileImage;
                        if (data == null || data != null && (!data.IsThumbnail || !data.IsLoaded))
                            datamap_icon[key] = enm;
                    }
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Saves only icons that are loaded and not thumbnails, retrying up to five times. An empty
        /// map returns early, but if every entry is filtered out an empty list is still passed to
        /// Save_ImageCache.
        /// </summary>
        public void SaveIcon()
        {
            try
            {
                if (datamap_icon.Count <= 0)
                    return;

                string path;
                List<FileImage> list = new List<FileImage>();
                foreach (string key in datamap_icon.Keys)
                {
                    FileImage data = datamap_icon[key] as FileImage;
                    if (data != null && !data.IsThumbnail && data.IsLoaded)
                        list.Add(data);
                }

                for (int i = 0; i < 5; i++)
                {
                    if (FileIO.Save_ImageCache(Utility.GetIconCachePath("CsSearchManager"), ref list, out path))
                        break;
                }
            }
            catch (Exception)
            {
            }
        }

		/// <summary>
		/// Calls ClearData on every cached Data object before emptying the map, then clears
		/// thumbnails; the icon map is left alone. ClearAllThumnail sits outside the try, so it
		/// runs even if this loop throws.
		/// </summary>
		public void ClearAllData()
		{
			try
			{
				string[] keys = new string [datamap_data.Keys.Count];
				datamap_data.Keys.CopyTo(keys, 0);
				for(int i = 0; i < keys.Length; i++)
				{
                    Data data = datamap_data[keys[i]] as Data;
                    if(data != null)
                    {
                        data.ClearData();
                    }
                    datamap_data[keys[i]] = null;
				}
				datamap_data.Clear();
			}
			catch(Exception)
			{
			}

			ClearAllThumnail();
		}

		public void ClearAllThumnail()
		{
			try
			{
				try
				{
					string[] keys = new string [datamap_thumbnail.Keys.Count];
					datamap_thumbnail.Keys.CopyTo(keys, 0);
					for(int i = 0; i < keys.Length; i++)
					{
                        FileImage data = datamap_thumbnail[keys[i]] as FileImage;
                        if(data != null)
                        {
                            data.ClearData();
                        }
                        datamap_thumbnail[keys[i]] = null;
					}
					datamap_thumbnail.Clear();
				}
				catch(Exception)
				{
				}
			}
			finally
			{
				// Runs in finally, so a collection is forced after clearing whether or not the
				// inner loop threw.
				System.GC.Collect();
			}
		}

		public void ClearAllIcon()
		{
			try
			{
				try
				{
					string[] keys = new string [datamap_icon.Keys.Count];
					datamap_icon.Keys.CopyTo(keys, 0);
					for(int i = 0; i < keys.Length; i++)
					{
                        FileImage data = datamap_icon[keys[i]] as FileImage;
                        if(data != null)
                        {
                            data.ClearData();
                        }
                        datamap_icon[keys[i]] = null;
					}
					datamap_icon.Clear();
				}
				catch(Exception)
				{
				}
			}
			finally
			{
				System.GC.Collect();
			}
		}

		/// <summary>
		/// Checks in order: empty is false, a trailing backslash is true, an existing directory is
		/// true, an existing file is false, a name with an extension is false, anything else is
		/// true. For example a missing "C:\data\new" counts as a folder, while a missing
		/// "C:\data\x.txt" does not. A null path throws inside the try and returns false.
		/// </summary>
		protected bool isFolder(string path)
		{
			try
			{
				if(path.Length == 0)
                {
                    return false;
                }

				if(path.EndsWith(@"\"))
                {
                    return true;
                }

				if(FolderIO.IsExists(path))
                {
                    return true;
                }

				if(FileIO.IsExists(path))
                {
                    return false;
                }

				if(Utility.GetExtension(path).Length > 0)
                {
                    return false;
                }

				return true;
			}
			catch(Exception)
			{
				return false;
			}
        }
    }
}
