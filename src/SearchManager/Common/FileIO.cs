/*
 * Wraps file-system work for a file-browsing UI: existence and timestamp checks, attribute and
 * read-only changes, move/delete/copy, shell thumbnails and icons, and XML load/save of several
 * settings types. Most methods catch exceptions and report through a bool plus an out error
 * message instead of throwing. Thumbnail and icon lookups go through the shared static FileImage,
 * with bundled resource images as fallbacks for .SLDASM, .SLDPRT and .SLDDRW and then a generic
 * file image. Load_ methods leave the caller's object as it was when the file is missing, and
 * Save_ methods create the parent folder, delete any existing file, then write a new one.
 */
#region using
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

using SearchManager.Core;
using SearchManager.ManageData;
using SearchManager.Properties;
#endregion

namespace SearchManager.Common
{
  /// <summary>
  /// Stateless apart from the three static fields below, which every caller shares.
  /// </summary>
  public static class FileIO
  {
    //  システムプロパティ情報
    public static SearchManagerDll.SystemProperty SystemProperty = new SearchManagerDll.SystemProperty();
    /// <summary>
    /// Shared with the rest of the program through this static field; it is not used by the methods
    /// shown here.
    /// </summary>
    public static SearchManagerDll.CustomProperty CustomProperty = new SearchManagerDll.CustomProperty();
    /// <summary>
    /// Used by GetThumbnailImage and GetIconImage for shell thumbnails and file icons.
    /// </summary>
    public static SearchManagerDll.ShellImage FileImage = new SearchManagerDll.ShellImage();

    /// <summary>
    /// ファイルの存在
    /// </summary>
    /// <param name="filepath"></param>
    /// <returns></returns>
    public static bool IsExists(string filepath)
    {
      // Any exception from the existence check, such as one for an invalid path, becomes false, so
      // callers never need their own try.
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
      string src = "";
      string work = "";
      // Only the success of GetFolderPath matters here; the source and work paths it returns are
      // discarded.
      if (!MainForm.SystemSetting.GetFolderPath(path, out src, out work))
        return false;

      return true;
    }

    /// <summary>
    /// Returns true exactly when the DateTime overload succeeded. Otherwise the string stays empty
    /// and its length is 0.
    /// </summary>
    public static bool GetLastWriteTime(string filepath, out string updatetime)
    {
      updatetime = "";
      // In a custom format string "/" and ":" are replaced by the current culture's date and time
      // separators, so the output is only "2024/01/05 09:03:07"-style where the culture uses those
      // characters.
      DateTime dtupdatetime;
      if (GetLastWriteTime(filepath, out dtupdatetime))
        updatetime = dtupdatetime.ToString("yyyy/MM/dd HH:mm:ss");

      return updatetime.Length > 0;
    }

    public static bool GetLastWriteTime(string filepath, out DateTime updatetime)
    {
      // On failure the out value is default(DateTime), i.e. DateTime.MinValue, which callers must
      // not treat as a real time.
      updatetime = new DateTime();
      try
      {
        if (!FileIO.IsExists(filepath))
          return false;

        // File.GetLastWriteTime returns local time, not UTC.
        updatetime = System.IO.File.GetLastWriteTime(filepath);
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
      // A missing file returns false with an empty errormsg, while an I/O exception returns false
      // with its message, so callers can tell the two cases apart.
      attribute = FileAttributes.Normal;
      try
      {
        if (!FileIO.IsExists(filepath))
          return false;

        attribute = System.IO.File.GetAttributes(filepath);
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
        // File.SetAttributes replaces the whole attribute set instead of adding to it. Callers
        // that want to change one flag must read the current value first, as SetReadOnly does.
        if (!FileIO.IsExists(filepath))
          return false;

        System.IO.File.SetAttributes(filepath, attribute);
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

      // Bit test. For example, ReadOnly|Archive masked with ReadOnly gives ReadOnly, which means
      // true.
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
      // A missing file counts as success, because there is nothing whose attribute could be wrong.
      errormsg = "";

      // ファイルがない
      if (!IsExists(filepath))
        return true;

      // 属性を取得
      FileAttributes attribute;
      // Any error text from GetAttributes is passed back to the caller. When the flag already
      // matches, no write happens. Otherwise only the ReadOnly bit changes: Archive|ReadOnly with
      // readonlyflg false becomes Archive.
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
      // Must run before anything reads SystemProperty.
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
      // retImage stays null when the view type is not one of the three thumbnail sizes.
      retImage = null;

      try
      {
        //  画像のサイズ
        Size szImgSize;
        // Maps the view type to a square size. Any other view type, such as a small or list view,
        // returns false at once.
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
        // A shell thumbnail is tried first, and only when none comes back do the fallbacks below
        // run.
        if (retImage != null)
          return true;

        // Upper-casing makes the match case-insensitive, so "part.sldprt" hits ".SLDPRT".
        string ext = Utility.GetExtension(filepath).ToUpper();
        switch (ext)
        {
          case ".SLDASM":
            // The 48-px CAD resource is overlaid on a blank bitmap of the requested size. An image
            // is returned but the result is still false, so callers can tell a placeholder from a
            // real thumbnail.
            retImage = SearchManager.ManageData.FileImage.CreateOverlayImage(Resources.swassem48, new Bitmap(szImgSize.Width, szImgSize.Height));
            return false;

          case ".SLDPRT":
            retImage = SearchManager.ManageData.FileImage.CreateOverlayImage(Resources.swparts48, new Bitmap(szImgSize.Width, szImgSize.Height));
            return false;

          case ".SLDDRW":
            retImage = SearchManager.ManageData.FileImage.CreateOverlayImage(Resources.swdrw48, new Bitmap(szImgSize.Width, szImgSize.Height));
            return false;

          default:
            break;
        }

        // Non-CAD files fall back to the shell icon. Unlike the CAD placeholders, this counts as
        // success.
        System.Drawing.Icon icon = FileImage.GetFileIcon(filepath, false);
        if (icon != null)
        {
          retImage = icon.ToBitmap();
          return true;
        }

        // Last fallback: the generic 64-px image is returned with false. It is not scaled to
        // szImgSize, so callers may need ResizeThumbnailImage.
        retImage = Resources.generic_file64;
        return false;
      }
      catch (Exception )
      {
        // Exceptions from the shell calls or bitmap creation give false and are not rethrown.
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
      // Unlike GetThumbnailImage, this method checks the CAD extensions before asking the shell,
      // and those 16-px resources count as success.
      retImage = null;
      try
      {
        string ext = Utility.GetExtension(filepath).ToUpper();
        switch (ext)
        {
          case ".SLDASM":
            retImage = Resources.swassem16;
            return true;

          case ".SLDPRT":
            retImage = Resources.swparts16;
            return true;

          case ".SLDDRW":
            retImage = Resources.swdrw16;
            return true;

          default:
            break;
        }

        // Shell icon for every other extension, passing true for the second argument where the
        // thumbnail path passes false.
        Icon icon = FileImage.GetFileIcon(filepath, true);
        if (icon != null)
        {
          retImage = icon.ToBitmap();
          return true;
        }

        // A generic 16-px image is still handed back, so the caller always has something to draw
        // even when false is returned.
        retImage = Resources.generic_file16;
        return false;
      }
      catch (Exception )
      {
        return false;
      }
    }

    /// <summary>
    /// CADファイルの種類
    /// </summary>
    public enum eFileExtType { eOther = 0, eSLDASM = 1, eSLDPRT = 2, eSLDDRW = 3 }

    /// <summary>
    /// 拡張子からCADファイルの種類を取得する（値はWhereUsedPanelのイメージ番号）
    /// </summary>
    public static eFileExtType GetFileExtType(string filepath)
    {
      // Upper-cased so the extension match ignores case. Any extension outside the three gives
      // eOther.
      switch (Utility.GetExtension(filepath).ToUpper())
      {
        case ".SLDASM": return eFileExtType.eSLDASM;
        case ".SLDPRT": return eFileExtType.eSLDPRT;
        case ".SLDDRW": return eFileExtType.eSLDDRW;
        default: return eFileExtType.eOther;
      }
    }

    /// <summary>
    /// CADファイルか
    /// </summary>
    public static bool IsSWFile(string filepath)
    {
      // True only for the three extensions mapped by GetFileExtType.
      return GetFileExtType(filepath) != eFileExtType.eOther;
    }

    /// <summary>
    /// ファイルが所属しているフォルダを開く（例外は呼び出し元へ）
    /// </summary>
    public static void OpenExplorer(string filepath)
    {
      // On Windows, explorer's /select opens the parent folder with the file highlighted.
      // Elsewhere xdg-open only opens the parent folder. Quotes keep paths with spaces intact, and
      // Process.Start failures propagate.
      if (Environment.OSVersion.Platform == PlatformID.Win32NT)
        System.Diagnostics.Process.Start("explorer.exe", string.Format("/select,\"{0}\"", filepath));
      else
        System.Diagnostics.Process.Start("xdg-open", string.Format("\"{0}\"", Utility.GetParentPath(filepath)));
    }

    /// <summary>
    /// 画像を表示形式の枠（256/128/64）に縦横比を保って縮小・拡大する
    /// </summary>
    public static Image ResizeThumbnailImage(Image image, eFileListViewType viewtype)
    {
      // Same box sizes as GetThumbnailImage. Any other view type gives 0, and the image is then
      // returned unchanged, as is a null image.
      int box = viewtype == eFileListViewType.eExtraLarge ? 256 : viewtype == eFileListViewType.eLarge ? 128 : viewtype == eFileListViewType.eMedium ? 64 : 0;
      if (image == null || box == 0)
        return image;

      // The smaller ratio fits both sides inside the box. For a 400x200 image and box 128:
      // min(0.32, 0.64) = 0.32, giving 128x64. For a 32x32 image and box 64, the scale is 2, so
      // small images are enlarged too.
      float scale = Math.Min((float)box / image.Width, (float)box / image.Height);
      // Math.Max(1, ...) keeps a very thin image from scaling to a zero-width or zero-height
      // rectangle.
      int w = Math.Max(1, (int)(image.Width * scale)), h = Math.Max(1, (int)(image.Height * scale));
      // The canvas is always box x box and transparent outside the drawn image. The 128x64 example
      // is drawn at (0, 32), centred vertically. A new Bitmap is returned and the input image is
      // not disposed.
      Bitmap bmp = new Bitmap(box, box);
      using (Graphics g = Graphics.FromImage(bmp))
        g.DrawImage(image, (box - w) / 2, (box - h) / 2, w, h);
      return bmp;
    }

    public static bool Move(string srcpath, string destpath, out string errormsg)
    {
      errormsg = "";
      try
      {
        // An existing destination is refused with the rename-failure message, so nothing is
        // overwritten.
        if (System.IO.File.Exists(destpath))
        {
          errormsg = Resources.MESSAGE_FAILED_RENAME;
          return false;
        }

        // A missing source counts as success and nothing is moved.
        if(!System.IO.File.Exists(srcpath))
          return true;

        System.IO.File.Move(srcpath, destpath);

        return true;
      }
      catch (Exception e)
      {
        // Falls back to the resource message when the exception has no text, so errormsg is never
        // empty on failure.
        errormsg = string.IsNullOrEmpty(e.Message) ? Resources.MESSAGE_FAILED_RENAME : e.Message;
        return false;
      }
    }

    public static bool Delete(string filepath, out string errormsg)
    {
      errormsg = "";
      try
      {
        // Deleting a file that is already gone counts as success.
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
      // The destination folder is created first, and a CreateFolder failure returns its message at
      // once.
      errormsg = "";
      try
      {
        // フォルダの作成
        if (!FolderIO.CreateFolder(Utility.GetParentPath(destpath), out errormsg))
          return false;

        // 読み取り専用を解除
        if (IsExists(destpath))
          SetReadOnly(destpath, false, out errormsg);

        // Overwrite is true. The read-only bit on an existing destination is cleared beforehand,
        // because File.Copy cannot overwrite a read-only file. The result of that SetReadOnly call
        // is not checked.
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

      // Same load pattern as the other Load_ methods: a missing file returns true and leaves the
      // ref argument unchanged, so the caller's defaults stay in place.
      XmlSerializer xmlSerializer = new XmlSerializer(typeof(UserSetting));
      if (xmlSerializer == null)
        return true;

      if (!System.IO.File.Exists(filepath))
        return true;

      // FileShare.ReadWrite lets the file be read even while another process holds it open for
      // writing.
      using (FileStream fs = new FileStream(filepath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
      {
        try
        {
          // A parse error leaves usersetting unchanged, sets errormsg and makes the method return
          // false.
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

      // Success is judged only by whether errormsg is empty.
      return string.IsNullOrEmpty(errormsg);
    }

    public static bool Save_UserSetting(string filepath, UserSetting usersetting, out string errormsg)
    {
      errormsg = "";
      XmlSerializer xmlSerializer = new XmlSerializer(typeof(UserSetting));

      string path = Utility.GetParentPath(filepath);
      // Folder creation and deletion of the old file run outside the try, so their exceptions
      // reach the caller instead of errormsg.
      if (!System.IO.Directory.Exists(path))
        System.IO.Directory.CreateDirectory(path);

      if (System.IO.File.Exists(filepath))
        System.IO.File.Delete(filepath);

      // FileShare.Read lets other readers open the file while it is being written.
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

      // As with the loaders, the result depends only on whether errormsg is empty.
      return string.IsNullOrEmpty(errormsg);
    }

    /// <summary>
    /// Same missing-file and parse-error behaviour as Load_UserSetting, for ListViewSetting.
    /// </summary>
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

    /// <summary>
    /// Same steps as Save_UserSetting: create the folder, delete the old file, then write a new
    /// one.
    /// </summary>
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

    /// <summary>
    /// Same pattern as the other loaders, for SystemSetting.
    /// </summary>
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

    /// <summary>
    /// Same pattern as the other savers, for SystemSetting.
    /// </summary>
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

    /// <summary>
    /// Same pattern as the other loaders, for FilterSetting.
    /// </summary>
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

    /// <summary>
    /// Same pattern as the other savers, for FilterSetting.
    /// </summary>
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

    /// <summary>
    /// Deserializes a whole List&lt;PROPERTYDATA&gt;. The caller's list is replaced only when a
    /// non-null object comes back.
    /// </summary>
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

    /// <summary>
    /// Written like the other savers, but the new file is then marked hidden.
    /// </summary>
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
          // This runs while the stream is still open and replaces all attributes with Hidden
          // alone. Its errormsg overwrites the earlier empty one, so a failure here makes the save
          // return false even though the data was written.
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
      // True only when both serialization and the attribute change succeeded.
      return string.IsNullOrEmpty(errormsg);
    }

    /// <summary>
    /// Same missing-file and parse-error rules as the other loaders. The using block alone closes
    /// the stream here.
    /// </summary>
    public static bool Load_LicenseURL(string filepath, ref SearchManagerInfo licurl, out string errormsg)
    {
      errormsg = "";

      XmlSerializer xmlSerializer = new XmlSerializer(typeof(SearchManagerInfo));
      if (!System.IO.File.Exists(filepath))
        return true;

      using (FileStream fs = new FileStream(filepath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
      {
        try
        {
          licurl = xmlSerializer.Deserialize(fs) as SearchManagerInfo;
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
