#region using
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

using CsSearchManager.ManageData;
using CsSearchManager.Properties;
#endregion

namespace CsSearchManager.Common
{
  public static class FileIO
  {
    //  システムプロパティ情報
    public static CsSearchCoreEx.SystemProperty SystemProperty = new CsSearchCoreEx.SystemProperty();
    public static CsSearchCoreEx.CustomProperty CustomProperty = new CsSearchCoreEx.CustomProperty();
    public static CsSearchCoreEx.FileImage FileImage = new CsSearchCoreEx.FileImage();

    /// <summary>
    /// ファイルの存在
    /// </summary>
    /// <param name="filepath"></param>
    /// <returns></returns>
    public static bool IsExists(string filepath)
    {
      try
      {
        if (string.IsNullOrEmpty(filepath))
          return false;

        return System.IO.File.Exists(filepath);
      }
      catch
      {
        return false;
      }
    }

    /// <summary>
    /// フォルダ管理情報ファイルの存在
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public static bool IsManagementExists(string path)
    {
      // ファイルが存在しない
      if (!IsExists(path))
        return false;

      // 管理情報ファイルがない
      string UpdateDate = "";
      string FileExtension = "";
      if (!MainForm.SystemSetting.GetFolderPath(path, out UpdateDate, out FileExtension))
        return false;

      return true;
    }

    public static bool GetLastWriteTime(string filepath, out string updatetime)
    {
      updatetime = "";
      DateTime dtupdatetime;
      if (GetLastWriteTime(filepath, out dtupdatetime))
        updatetime = dtupdatetime.ToString("yyyy/MM/dd HH:mm:ss");

      return updatetime.Length > 0;
    }

    public static bool GetLastWriteTime(string filepath, out DateTime updatetime)
    {
      updatetime = new DateTime();
      try
      {
        if (!FileIO.IsExists(filepath))
          return false;

        updatetime = File.GetLastWriteTime(filepath);
        return true;
      }
      catch (Exception )
      {
        return false;
      }
    }

    /// <summary>
    /// ファイルの属性を取得する
    /// </summary>
    /// <param name="filepath"></param>
    /// <param name="attribute"></param>
    /// <param name="errormsg"></param>
    /// <returns></returns>
    public static bool GetAttributes(string filepath, out System.IO.FileAttributes attribute, out string errormsg)
    {
      errormsg = "";
      attribute = FileAttributes.Normal;
      try
      {
        if (!FileIO.IsExists(filepath))
          return false;

        attribute = File.GetAttributes(filepath);
        return true;

      }
      catch (Exception e)
      {
        errormsg = e.Message;
        return false;
      }
    }

    /// <summary>
    /// ファイルの属性を設定する
    /// </summary>
    /// <param name="filepath"></param>
    /// <param name="attribute"></param>
    /// <param name="errormsg"></param>
    /// <returns></returns>
    public static bool SetAttributes(string filepath, System.IO.FileAttributes attribute, out string errormsg)
    {
      errormsg = "";
      try
      {
        if (!FileIO.IsExists(filepath))
          return false;

        File.SetAttributes(filepath, attribute);
        return true;
      }
      catch (Exception e)
      {
        errormsg = e.Message;
        return false;
      }
    }

    /// <summary>
    /// 読み取り専用か
    /// </summary>
    /// <param name="filepath"></param>
    /// <returns></returns>
    public static bool IsReadOnly(string filepath)
    {
      if (!IsExists(filepath))
        return false;

      string errmsg;
      FileAttributes attribute;
      if (!GetAttributes(filepath, out attribute, out errmsg))
        return false;

      return (attribute & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
    }

    /// <summary>
    /// 読み取り専用を設定する
    /// </summary>
    /// <param name="filepath"></param>
    /// <param name="readonlyflg"></param>
    /// <param name="errormsg"></param>
    /// <returns></returns>
    public static bool SetReadOnly(string filepath, bool readonlyflg, out string errormsg)
    {
      errormsg = "";

      // ファイルがない
      if (!IsExists(filepath))
        return true;

      // 属性を取得
      FileAttributes attribute;
      if (!GetAttributes(filepath, out attribute, out errormsg))
        return false;

      // 読み取り属性がRead属性か判定
      bool isrdonly = (attribute & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;

      // 現状の属性と設定したい属性が同じ  
      if (readonlyflg == isrdonly)
        return true;

      // 属性を設定
      return SetAttributes(filepath, readonlyflg ? attribute | FileAttributes.ReadOnly : attribute & ~FileAttributes.ReadOnly, out errormsg);
    }

    /// <summary>
    /// システムプロパティ情報の初期化
    /// </summary>
    public static void InitSystemProperty()
    {
      SystemProperty.Initialize();
    }

    /// <summary>
    /// サムネイルの作成
    /// </summary>
    /// <param name="filepath"></param>
    /// <param name="viewtype"></param>
    /// <param name="retImage"></param>
    /// <returns></returns>
    public static bool GetThumbnailImage(string filepath, eFileListViewType viewtype, out Image retImage)
    {
      retImage = null;

      try
      {
        //  画像のサイズ
        Size szImgSize;
        switch (viewtype)
        {
          case eFileListViewType.eExtraLarge:
            szImgSize = new Size(256, 256);
            break;

          case eFileListViewType.eLarge:
            szImgSize = new Size(128, 128);
            break;

          case eFileListViewType.eMedium:
            szImgSize = new Size(64, 64);
            break;

          default:
            return false;
        }

        // サムネイルを取得
        retImage = FileImage.GetThumbnailBitmap(filepath, szImgSize);
        if (retImage != null)
          return true;

        string ext = CsSearchManager.Common.Utility.GetExtension(filepath).ToUpper();
        switch (ext)
        {
          case ".SLDASM":
            retImage = CsSearchManager.ManageData.FileImage.CreateOverlayImage(CsSearchManager.Properties.Resources.swassem48, new Bitmap(szImgSize.Width, szImgSize.Height));
            return false;

          case ".SLDPRT":
            retImage = CsSearchManager.ManageData.FileImage.CreateOverlayImage(CsSearchManager.Properties.Resources.swparts48, new Bitmap(szImgSize.Width, szImgSize.Height));
            return false;

          case ".SLDDRW":
            retImage = CsSearchManager.ManageData.FileImage.CreateOverlayImage(CsSearchManager.Properties.Resources.swdrw48, new Bitmap(szImgSize.Width, szImgSize.Height));
            return false;

          default:
            break;
        }

        System.Drawing.Icon icon = FileImage.GetFileIcon(filepath, false);
        if (icon != null)
        {
          retImage = icon.ToBitmap();
          return true;
        }

        retImage = CsSearchManager.Properties.Resources.generic_file64;
        return false;
      }
      catch (Exception )
      {
        return false;
      }
    }

    /// <summary>
    /// アイコンを取得
    /// </summary>
    /// <param name="filepath"></param>
    /// <param name="retImage"></param>
    /// <returns></returns>
    public static bool GetIconImage(string filepath, out Image retImage)
    {
      retImage = null;
      try
      {
        string ext = CsSearchManager.Common.Utility.GetExtension(filepath).ToUpper();
        switch (ext)
        {
          case ".SLDASM":
            retImage = CsSearchManager.Properties.Resources.swassem16;
            return true;

          case ".SLDPRT":
            retImage = CsSearchManager.Properties.Resources.swparts16;
            return true;

          case ".SLDDRW":
            retImage = CsSearchManager.Properties.Resources.swdrw16;
            return true;

          default:
            break;
        }

        Icon icon = FileImage.GetFileIcon(filepath, true);
        if (icon != null)
        {
          retImage = icon.ToBitmap();
          return true;
        }

        retImage = CsSearchManager.Properties.Resources.generic_file16;
        return false;
      }
      catch (Exception )
      {
        return false;
      }
    }

    /// <summary>  
    /// 指定したファイルのプロパティ取得  
    /// </summary>  
    /// <param name="path"></param>  
    /// <returns></returns>  
    public static System.Collections.Hashtable GetSystemProperties(string path, bool force)
    {
      Cursor current_cursor = Utility.SetCursor(Cursors.WaitCursor);
      try
      {
        System.Collections.Hashtable retHash = new System.Collections.Hashtable();

        string ext = Utility.GetExtension(path).ToLower();

        try
        {
          if (!force && MainForm.ExtPropSetting.IsExist(ext))
          {
            System.Collections.Generic.List<string> columnnamelist = MainForm.ExtPropSetting.Get(ext);
            if (columnnamelist != null)
            {
              foreach (string value in columnnamelist)
              {
                retHash.Add(value, null);
              }
            }

            retHash = SystemProperty.GetPropertyValue(path, retHash);
          }
          else
          {
            int count = SystemProperty.GetCount();
            for (int i = 0; i < count; i++)
            {
              string value = SystemProperty.GetCanonicalName(i);
              if (!string.IsNullOrEmpty(value))
              {
                if (SystemProperty.IsEnableDisplayProperty(value))
                  retHash.Add(value, null);
              }
            }

            retHash = SystemProperty.GetPropertyValue(path, retHash);
          }
        }
        catch (Exception )
        {
        }

        if (force || !MainForm.ExtPropSetting.IsExist(ext))
        {
          if (retHash.Keys.Count > 0)
          {
            string[] values = new string[retHash.Keys.Count];
            retHash.Keys.CopyTo(values, 0);

            MainForm.ExtPropSetting.Set(ext, new System.Collections.Generic.List<string>(values));
          }
        }

        return retHash;
      }
      finally
      {
        Utility.SetCursor(current_cursor);
      }
    }

    public static bool Move(string srcpath, string destpath, out string errormsg)
    {
      errormsg = "";
      try
      {
        if (System.IO.File.Exists(destpath))
          return true;

        if(!System.IO.File.Exists(srcpath))
          return true;

        System.IO.File.Move(srcpath, destpath);

        return true;
      }
      catch (Exception e)
      {
        errormsg = string.IsNullOrEmpty(e.Message) ? Resources.MESSAGE_FAILED_RENAME : e.Message;
        return false;
      }
    }

    public static bool Delete(string filepath, out string errormsg)
    {
      errormsg = "";
      try
      {
        if (!System.IO.File.Exists(filepath))
          return true;

        System.IO.File.Delete(filepath);
        return true;
      }
      catch (Exception e)
      {
        errormsg = string.IsNullOrEmpty(e.Message) ? Resources.MESSAGE_FAILED_DELETE : e.Message;
        return false;
      }
    }

    public static bool Copy(string srcpath, string destpath, out string errormsg)
    {
      errormsg = "";
      try
      {
        // フォルダの作成
        if (!FolderIO.CreateFolder(Utility.GetParentPath(destpath), out errormsg))
          return false;

        // 読み取り専用を解除
        if (IsExists(destpath))
          SetReadOnly(destpath, false, out errormsg);

        System.IO.File.Copy(srcpath, destpath, true);
        return true;
      }
      catch (Exception e)
      {
        errormsg = string.IsNullOrEmpty(e.Message) ? Resources.MESSAGE_FAILED_COPYFILE : e.Message;
        return false;
      }
    }

    public static bool Load_UserSetting(string filepath, ref UserSetting usersetting, out string errormsg)
    {
      errormsg = "";

      XmlSerializer xmlSerializer = new XmlSerializer(typeof(UserSetting));
      if (xmlSerializer == null)
        return true;

      if (!System.IO.File.Exists(filepath))
        return true;

      using (FileStream fs = new FileStream(filepath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
      {
        try
        {
          usersetting = xmlSerializer.Deserialize(fs) as UserSetting;
        }
        catch (Exception e)
        {
          errormsg = e.Message;
        }
        finally
        {
          fs.Close();
        }
      }

      return string.IsNullOrEmpty(errormsg);
    }

    public static bool Save_UserSetting(string filepath, UserSetting usersetting, out string errormsg)
    {
      errormsg = "";
      XmlSerializer xmlSerializer = new XmlSerializer(typeof(UserSetting));

      string path = Utility.GetParentPath(filepath);
      if (!System.IO.Directory.Exists(path))
        System.IO.Directory.CreateDirectory(path);

      if (System.IO.File.Exists(filepath))
        System.IO.File.Delete(filepath);

      using (FileStream fs = new FileStream(filepath, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Read))
      {
        try
        {
          xmlSerializer.Serialize(fs, usersetting);
        }
        catch (Exception e)
        {
          errormsg = e.Message;
        }
        finally
        {
          fs.Close();
        }
      }

      return string.IsNullOrEmpty(errormsg);
    }

    public static bool Load_ExtPropSetting(string filepath, ref ExtPropSetting extpropsettinghashtable, out string errormsg)
    {
      errormsg = "";

      XmlSerializer xmlSerializer = new XmlSerializer(typeof(ExtPropSetting));
      if (xmlSerializer == null)
        return true;

      if (!System.IO.File.Exists(filepath))
        return true;

      using (FileStream fs = new FileStream(filepath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
      {
        try
        {
          extpropsettinghashtable = xmlSerializer.Deserialize(fs) as ExtPropSetting;
        }
        catch (Exception e)
        {
          errormsg = e.Message;
        }
        finally
        {
          fs.Close();
        }
      }

      return string.IsNullOrEmpty(errormsg);
    }

    public static bool Save_ExtPropSetting(string filepath, ExtPropSetting extpropsettinghashtable, out string errormsg)
    {
      errormsg = "";
      XmlSerializer xmlSerializer = new XmlSerializer(typeof(ExtPropSetting));

      string path = Utility.GetParentPath(filepath);
      if (!System.IO.Directory.Exists(path))
        System.IO.Directory.CreateDirectory(path);

      if (System.IO.File.Exists(filepath))
        System.IO.File.Delete(filepath);

      using (FileStream fs = new FileStream(filepath, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Read))
      {
        try
        {
          xmlSerializer.Serialize(fs, extpropsettinghashtable);
        }
        catch (Exception e)
        {
          errormsg = e.Message;
        }
        finally
        {
          fs.Close();
        }
      }
      return string.IsNullOrEmpty(errormsg);
    }

    public static bool Load_ListViewSetting(string filepath, ref ListViewSetting lstviewsetting, out string errormsg)
    {
      errormsg = "";

      XmlSerializer xmlSerializer = new XmlSerializer(typeof(ListViewSetting));
      if (xmlSerializer == null)
        return true;

      if (!System.IO.File.Exists(filepath))
        return true;

      using (FileStream fs = new FileStream(filepath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
      {
        try
        {
          lstviewsetting = xmlSerializer.Deserialize(fs) as ListViewSetting;
        }
        catch (Exception e)
        {
          errormsg = e.Message;
        }
        finally
        {
          fs.Close();
        }
      }

      return string.IsNullOrEmpty(errormsg);
    }

    public static bool Save_ListViewSetting(string filepath, ListViewSetting lstviewsetting, out string errormsg)
    {
      errormsg = "";
      XmlSerializer xmlSerializer = new XmlSerializer(typeof(ListViewSetting));

      string path = Utility.GetParentPath(filepath);
      if (!System.IO.Directory.Exists(path))
        System.IO.Directory.CreateDirectory(path);

      if (System.IO.File.Exists(filepath))
        System.IO.File.Delete(filepath);

      using (FileStream fs = new FileStream(filepath, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Read))
      {
        try
        {
          xmlSerializer.Serialize(fs, lstviewsetting);
        }
        catch (Exception e)
        {
          errormsg = e.Message;
        }
        finally
        {
          fs.Close();
        }
      }

      return string.IsNullOrEmpty(errormsg);
    }

    public static bool Load_SystemSetting(string filepath, ref SystemSetting systemsetting, out string errormsg)
    {
      errormsg = "";

      XmlSerializer xmlSerializer = new XmlSerializer(typeof(SystemSetting));
      if (xmlSerializer == null)
        return true;

      if (!System.IO.File.Exists(filepath))
        return true;

      using (FileStream fs = new FileStream(filepath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
      {
        try
        {
          systemsetting = xmlSerializer.Deserialize(fs) as SystemSetting;
        }
        catch (Exception e)
        {
          errormsg = e.Message;
        }
        finally
        {
          fs.Close();
        }
      }

      return string.IsNullOrEmpty(errormsg);
    }

    public static bool Save_SystemSetting(string filepath, SystemSetting systemsetting, out string errormsg)
    {
      errormsg = "";
      XmlSerializer xmlSerializer = new XmlSerializer(typeof(SystemSetting));

      string path = Utility.GetParentPath(filepath);
      if (!System.IO.Directory.Exists(path))
        System.IO.Directory.CreateDirectory(path);

      if (System.IO.File.Exists(filepath))
        System.IO.File.Delete(filepath);

      using (FileStream fs = new FileStream(filepath, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Read))
      {
        try
        {
          xmlSerializer.Serialize(fs, systemsetting);
        }
        catch (Exception e)
        {
          errormsg = e.Message;
        }
        finally
        {
          fs.Close();
        }
      }

      return string.IsNullOrEmpty(errormsg);
    }

    public static bool Load_FilterSetting(string filepath, ref FilterSetting filtersetting, out string errormsg)
    {
      errormsg = "";

      XmlSerializer xmlSerializer = new XmlSerializer(typeof(FilterSetting));
      if (xmlSerializer == null)
        return true;

      if (!System.IO.File.Exists(filepath))
        return true;

      using (FileStream fs = new FileStream(filepath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
      {
        try
        {
          filtersetting = xmlSerializer.Deserialize(fs) as FilterSetting;
        }
        catch (Exception e)
        {
          errormsg = e.Message;
        }
        finally
        {
          fs.Close();
        }
      }

      return string.IsNullOrEmpty(errormsg);
    }

    public static bool Save_FilterSetting(string filepath, FilterSetting filtersetting, out string errormsg)
    {
      errormsg = "";
      XmlSerializer xmlSerializer = new XmlSerializer(typeof(FilterSetting));

      string path = Utility.GetParentPath(filepath);
      if (!System.IO.Directory.Exists(path))
        System.IO.Directory.CreateDirectory(path);

      if (System.IO.File.Exists(filepath))
        System.IO.File.Delete(filepath);

      using (FileStream fs = new FileStream(filepath, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Read))
      {
        try
        {
          xmlSerializer.Serialize(fs, filtersetting);
        }
        catch (Exception e)
        {
          errormsg = e.Message;
        }
        finally
        {
          fs.Close();
        }
      }
      return string.IsNullOrEmpty(errormsg);
    }

    public static bool Load_NewManagerFile(string filepath, ref System.Collections.Generic.List<PROPERTYDATA> propertylist, out string errormsg)
    {
      errormsg = "";

      XmlSerializer xmlSerializer = new XmlSerializer(typeof(System.Collections.Generic.List<PROPERTYDATA>));
      if (xmlSerializer == null)
        return true;

      if (!System.IO.File.Exists(filepath))
        return true;

      using (FileStream fs = new FileStream(filepath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
      {
        try
        {
          Object obj = xmlSerializer.Deserialize(fs);
          if (obj != null)
            propertylist = obj as System.Collections.Generic.List<PROPERTYDATA>;
        }
        catch (Exception e)
        {
          errormsg = e.Message;
        }
        finally
        {
          fs.Close();
        }
      }

      return string.IsNullOrEmpty(errormsg);
    }

    public static bool Save_NewManagerFile(string filepath, ref System.Collections.Generic.List<PROPERTYDATA> propertylist, out string errormsg)
    {
      errormsg = "";
      XmlSerializer xmlSerializer = new XmlSerializer(typeof(System.Collections.Generic.List<PROPERTYDATA>));

      string path = Utility.GetParentPath(filepath);
      if (!System.IO.Directory.Exists(path))
        System.IO.Directory.CreateDirectory(path);

      if (System.IO.File.Exists(filepath))
        System.IO.File.Delete(filepath);

      using (FileStream fs = new FileStream(filepath, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Read))
      {
        try
        {
          //  シリアライズ
          xmlSerializer.Serialize(fs, propertylist);
          SetAttributes(filepath, FileAttributes.Hidden, out errormsg);
        }
        catch (Exception e)
        {
          errormsg = e.Message;
        }
        finally
        {
          fs.Close();
        }
      }
      return string.IsNullOrEmpty(errormsg);
    }

    public static bool Load_ImageCache(string filepath, ref System.Collections.Generic.List<FileImage> cache_filedata, out string errormsg)
    {
      errormsg = "";
      if (!System.IO.File.Exists(filepath))
        return true;

      using (FileStream fs = new FileStream(filepath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
      {
        try
        {
          System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
          cache_filedata = formatter.Deserialize(fs) as System.Collections.Generic.List<FileImage>;
        }
        catch (Exception e)
        {
          errormsg = e.Message;
        }
      }

      return string.IsNullOrEmpty(errormsg) && cache_filedata != null;
    }

    /// <summary>
    /// キャッシュの書き出し
    /// </summary>
    /// <param name="filepath"></param>
    /// <returns></returns>
    public static bool Save_ImageCache(string filepath, ref System.Collections.Generic.List<FileImage> cache_filedata, out string errormsg)
    {
      errormsg = "";

      string path = Utility.GetParentPath(filepath);
      if (!System.IO.Directory.Exists(path))
        System.IO.Directory.CreateDirectory(path);

      if (System.IO.File.Exists(filepath))
        System.IO.File.Delete(filepath);

      using (FileStream fs = new FileStream(filepath, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Read))
      {
        try
        {
          System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
          formatter.Serialize(fs, cache_filedata);
        }
        catch (Exception e)
        {
          errormsg = e.Message;
        }
      }

      return string.IsNullOrEmpty(errormsg);
    }

  }
}
