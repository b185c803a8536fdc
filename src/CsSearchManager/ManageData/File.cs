/*
 * Wraps one managed file and runs the per-file commands: download, checkout, checkin, cancel
 * checkout, rename, delete, open and showing its properties. Its state lives in three property
 * sets: file properties, Office properties and the search-manager record stored beside the source
 * file under SEARCHMGR_EXTNAME. Each command sets this.result, reports progress through a
 * BackgroundWorkerForward, and may show a dialog whose answer is kept on the worker so it can be
 * applied to later files. Checkout, Checkin and CancelCheckout always end in a finally block that
 * clears the sets, reloads them from disk and sets Updated, which marks the parent node as
 * changed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CsSearchManager.Common;
using CsSearchManager.Control;
using CsSearchManager.Properties;


namespace CsSearchManager.ManageData
{
  /// <summary>
  /// ファイルの管理クラス
  /// </summary>
  [Serializable]
  public class File : Data
  {
    /// <summary>
    /// [NonSerialized] binds only to the field that follows, so only FileProperty is left out of
    /// serialization; OfficeProperty and CsMgrProperty are still serialized with the object.
    /// </summary>
    [NonSerialized]
    /// <summary>ファイルプロパティ情報</summary>
    public FilePropertyMgr FileProperty = new FilePropertyMgr();
    /// <summary>OfficeＯＬＥプロパティ情報</summary>
    public OfficePropertyMgr OfficeProperty = new OfficePropertyMgr();
    /// <summary>検索マネージャプロパティ情報</summary>
    public CsSearchManagerPropertyMgr CsMgrProperty = new CsSearchManagerPropertyMgr();

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public File()
    {
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="path">ファイルパス</param>
    public File(string path) : base(path)
    {
    }

    /// <summary>
    /// 名前取得プロパティ
    /// </summary>
    public override string Name
    {
      //ファイル名を優先する
      get
      {
        //ファイルプロパティから取得する
        Property prop = this.FileProperty.GetProperty(Resources.FILEPROP_FILENAME);
        // The name comes from the FILEPROP_FILENAME entry in FileProperty when it is present and
        // non-empty. A missing entry or an empty value falls back to the base class name.
        if (prop != null)
        {
          //プロパティ値が登録されているならば
          if (!string.IsNullOrEmpty(prop.ValueText))
          {
            return prop.ValueText;
          }
        }

        //親クラスの名前取得処理を呼ぶ
        return base.Name;
      }
    }

    /// <summary>
    /// データタイプ取得プロパティ
    /// </summary>
    public override eDataType DataType
    {
      get { return eDataType.eFile; }
    }

    /// <summary>
    /// 更新時間取得プロパティ
    /// </summary>
    public override string LastWriteTime
    {
      // The timestamp is the text held in the loaded file property set, not a fresh disk read, so
      // it is only as current as the last Load.
      get { return this.FileProperty.LastWriteTime; }
    }

    /// <summary>
    /// チェックアウト状態取得プロパティ
    /// </summary>
    public override bool IsCheckout
    {
      // Both checkout flags reflect CsMgrProperty as last loaded. For this reason the commands
      // below reload it from the manager file before they test these flags.
      get { return this.CsMgrProperty.IsCheckout; }
    }

    /// <summary>
    /// チェックアウト状態確認プロパティ
    /// </summary>
    public override bool IsCheckoutMySelf
    {
      get { return this.CsMgrProperty.IsCheckoutMySelf; }
    }

    /// <summary>
    /// 読み取り専用ファイル取得プロパティ
    /// </summary>
    public override bool IsReadOnly
    {
      // Resolves read-only status in three ways. With no stored attribute text it asks the file
      // system. Text that parses as an integer is treated as a FileAttributes bitmask. Any other
      // text is searched for the letter R.
      get
      {
        //属性値を取得
        string attrText = this.GetProperty(Resources.FILEPROP_FILEATTRIBUTES);
        //属性値が取得できないならば
        if (attrText.Length == 0)
        {
          // An empty attribute string means nothing was stored, so the attribute is read live from
          // SrcPath. A failed read gives false.
          string msg;
          System.IO.FileAttributes fileAttr;
          return (Common.FileIO.GetAttributes(this.SrcPath, out fileAttr, out msg) && (fileAttr & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly);
        }

        //属性値が数値として取得できたならば
        int attr;
        // Example: "33" parses to 33 = Archive(32) | ReadOnly(1), so the ReadOnly bit is set and
        // the result is true. "32" gives false. A letter form such as "RA" fails to parse and is
        // found by the 'R' search.
        if (int.TryParse(attrText, out attr))
        {
          //取る数に対する属性値を返す
          return ((attr & (int)System.IO.FileAttributes.ReadOnly) != 0);
        }
        else
        {
          //文字列で属性情報「R」が存在するかを返す
          return attrText.IndexOf('R') >= 0;
        }
      }
    }

    /// <summary>
    /// 隠しファイルかを取得するプロパティ
    /// </summary>
    public override bool IsHidden
    {
      // Follows the same three-way resolution as IsReadOnly, but tests the Hidden bit or the
      // letter H.
      get
      {
        string attrText = this.GetProperty(Resources.FILEPROP_FILEATTRIBUTES);
        if (attrText.Length == 0)
        {
          string msg;
          System.IO.FileAttributes fileAttr;
          return (Common.FileIO.GetAttributes(this.SrcPath, out fileAttr, out msg) && (fileAttr & System.IO.FileAttributes.Hidden) == System.IO.FileAttributes.Hidden);
        }

        int attr;
        if (int.TryParse(attrText, out attr))
        {
          // Example: "34" = Archive(32) | Hidden(2) gives true, and "33" gives false.
          return ((attr & (int)System.IO.FileAttributes.Hidden) != 0);
        }
        else
        {
          // The letter form is matched case-sensitively, so only an upper-case H counts.
          return attrText.IndexOf('H') >= 0;
        }
      }
    }

    /// <summary>
    /// システムファイルかを取得するプロパティ
    /// </summary>
    public override bool IsSystem
    {
      // Follows the same three-way resolution as IsReadOnly, but tests the System bit or the
      // letter S.
      get
      {
        string attrText = this.GetProperty(Resources.FILEPROP_FILEATTRIBUTES);
        if (attrText.Length == 0)
        {
          string msg;
          System.IO.FileAttributes fileAttr;
          return (Common.FileIO.GetAttributes(this.SrcPath, out fileAttr, out msg) && (fileAttr & System.IO.FileAttributes.System) == System.IO.FileAttributes.System);
        }

        int attr;
        if (int.TryParse(attrText, out attr))
        {
          // Example: "36" = Archive(32) | System(4) gives true.
          return ((attr & (int)System.IO.FileAttributes.System) != 0);
        }
        else
        {
          return attrText.IndexOf('S') >= 0;
        }
      }
    }

    /// <summary>
    /// 存在取得プロパティ
    /// </summary>
    public override bool Exists
    {
      // Checks only the managed source path. A copy that exists only in the working folder does
      // not count.
      get { return Common.FileIO.IsExists(this.SrcPath); }
    }

    /// <summary>
    /// 検索マネージャプロパティ存在取得プロパティ
    /// </summary>
    public override bool IsExistsMgr
    {
      // True when a manager record exists beside either the source path or the working path.
      get { return Common.FileIO.IsManagementExists(SrcPath) || Common.FileIO.IsManagementExists(WorkPath); }
    }

    /// <summary>
    /// 対応ファイルか確認処理
    /// </summary>
    /// <remarks>除外拡張子や除外パターンファイルを考慮する</remarks>
    public bool IsSupported()
    {
      //対応していないファイルならば
      switch (MainForm.SystemSetting.IsSupported(this.Exists ? this.SrcPath : this.WorkPath))
      {
								// The file is classified from SrcPath when the source exists, and
								// from WorkPath otherwise. A search-manager file is never
								// supported and gets no message. Pattern, hidden and system
								// exclusions are lifted when the source extension matches the
								// LinkExt of any FileLinkList entry, compared case-insensitively.
								// Otherwise an informational reason is left in result.
								case eExcludeType.eSearchMgrFile:
          return false;

        // The extension tested here is always taken from SrcPath, even when WorkPath was used for
        // the classification above.
        case eExcludeType.ePatternFile:
          if (MainForm.SystemSetting.FileLinkList.Exists(delegate(LINKEXT i) { return string.Compare(i.LinkExt, Utility.GetExtension(this.SrcPath), true) == 0; }))
          {
            return true;
          }
          else
          {
            this.result.Status = eResultStatus.eInfomation;
            this.result.Text = Resources.MESSAGE_EXCLUDE_PATTERNFILE;
            return false;
          }

        case eExcludeType.eHiddenFile:
          if (MainForm.SystemSetting.FileLinkList.Exists(delegate(LINKEXT i) { return string.Compare(i.LinkExt, Utility.GetExtension(this.SrcPath), true) == 0; }))
          {
            return true;
          }
          else
          {
            this.result.Status = eResultStatus.eInfomation;
            this.result.Text = Resources.MESSAGE_EXCLUDE_HIDDENFILE;
            return false;
          }

        case eExcludeType.eSystemFile:
          if (MainForm.SystemSetting.FileLinkList.Exists(delegate(LINKEXT i) { return string.Compare(i.LinkExt, Utility.GetExtension(this.SrcPath), true) == 0; }))
          {
            return true;
          }
          else
          {
            this.result.Status = eResultStatus.eInfomation;
            this.result.Text = Resources.MESSAGE_EXCLUDE_SYSTEMFILE;
            return false;
          }

        // Any other classification, including no exclusion, is treated as supported.
        default:
          return true;
      }
    }

    /// <summary>
    /// データベースの格納値と比較して最終更新時間が異なっていることを確認する
    /// </summary>
    /// <param name="lastwritetime">最終更新時間（取得できた情報を利用して高速化を図る）</param>
    /// <returns> true=異なっている／false=同一</returns>
    /// <remarks>ファイルが削除されている可能性はあるので、ファイルが存在しない可能性も考慮する。</remarks>
    public bool IsDifference(string lastwritetime)
    {
      //ファイルの最終更新時間が存在しない場合は最新データが必要であるため更新日付違いにする
      if (string.IsNullOrEmpty(lastwritetime))
      {
        // Reports a difference when no stored time is given. Otherwise it compares the stored time
        // with FileProperty. If those match, it then checks the manager file's current write time
        // against CsMgrProperty, but only when that file exists and its time can be read.
        return true;
      }

      //ファイルプロパティの更新時間が異なるならば
      if (string.IsNullOrEmpty(lastwritetime) || this.FileProperty.IsDifference(lastwritetime))
      {
        // A changed file timestamp alone is enough, so the manager file is never touched in that
        // case.
        return true;
      }

      //検索マネージャプロパティの取得
      string csManagerPath = this.SrcPath + Resources.SEARCHMGR_EXTNAME;
      //マネージャファイルが存在しているならば
      if (Common.FileIO.IsExists(csManagerPath))
      {
        //マネージャファイルの最終更新時間を取得して比較する
        string mgrTime = "";
        //最新データを取得されていない場合の可能性
        if (string.IsNullOrEmpty(lastwritetime) || Common.FileIO.GetLastWriteTime(csManagerPath, out mgrTime))
        {
          //マネージャの最終更新時間が異なるならば
          if (string.IsNullOrEmpty(lastwritetime) || this.CsMgrProperty.IsDifference(mgrTime))
          {
            return true;
          }
        }
      }

      // Returns false when both timestamps match, when the manager file is absent, or when its
      // write time cannot be read.
      return false;
    }

    /// <summary>
    /// ファイル更新フラグ設定プロパティ
    /// </summary>
    /// <remarks>更新フラグをデータでは保持していないので親要素に設定する</remarks>
    public override bool Updated
    {
      // Only a setter is overridden. A value is passed up to the parent node, and with no parent
      // it is dropped.
      set
      {
        if (this.Parent != null)
        {
          this.Parent.Updated = value;
        }
      }
    }

    /// <summary>
    /// データクリア処理
    /// </summary>
    /// <remarks>基底Data.ClearData()の処理をオーバーライドする。
    /// File独自で定義している処理も呼び出す。</remarks>
    public override void ClearData()
    {
      //データのクリア
      this.FileProperty.Clear();
      // All three property sets are cleared, including the search-manager one.
      this.OfficeProperty.Clear();
      this.CsMgrProperty.Clear();
    }

    /// <summary>
    /// 最終更新時間のクリア
    /// </summary>
    public override void ClearLastWriteTime()
    {
      //情報の更新クリア
      this.FileProperty.ClearLastWriteTime();
      // Clears the cached write times in each set, which makes the next comparison treat the data
      // as stale.
      this.OfficeProperty.ClearLastWriteTime();
      this.CsMgrProperty.ClearLastWriteTime();
    }

    /// <summary>
    /// プロパティ情報の取得処理
    /// </summary>
    public bool Load()
    {
      // Each set is loaded from SrcPath. The manager set is loaded only when its side file exists;
      // otherwise it is cleared so that a stale checkout state cannot remain.
      try
      {
        //プロパティ情報取得
        bool fileloadres = this.FileProperty.Load(this.SrcPath, false);
        bool officeloadres = this.OfficeProperty.Load(this.SrcPath, false);
        bool mgrloadres = true;
        //検索マネージャファイルが存在する場合はプロパティ情報を取得する
        //存在しない場合は検索マネージャプロパティオブジェクトを更新してクリアするのみにする
        if (Common.FileIO.IsExists(this.SrcPath + Resources.SEARCHMGR_EXTNAME))
        {
          mgrloadres = this.CsMgrProperty.Load(this.SrcPath, false);
        }
        else
        {
          this.CsMgrProperty.Clear();
        }
        // The combined result is true when at least one set loaded. Example: file true, Office
        // false, manager true gives true. Any exception returns false.
        return fileloadres | officeloadres | mgrloadres;
      }
      catch
      {
        return false;
      }
    }

    /// <summary>
    /// 引数指定のプロパティ文字列を取得する
    /// </summary>
    /// <param name="propname">プロパティ名</param>
    /// <returns>指定のプロパティの値。該当のプロパティがない場合は空白文字を返す</returns>
    public override string GetProperty(string propname)
    {
      //ファイル名は取得すぐに返す
      if (string.Compare(propname, CsSearchManager.Properties.Resources.FILEPROP_FILENAME, true) == 0)
      {
        // The file name is routed through Name, which reads FileProperty directly rather than
        // calling this method, so there is no recursion.
        return this.Name;
      }

      //各プロパティ管理オブジェクトから取得する
      switch (Utility.GetPropertyType(propname))
      {
        // Utility.GetPropertyType picks which set owns the name. A property missing from its set
        // gives "" rather than null.
        case ePropertyType.eFile:
          Property fileProp = this.FileProperty.GetProperty(propname);
          if (fileProp != null)
          {
            return fileProp.ValueText;
          }
          else
          {
            return "";
          }

        case ePropertyType.eOffice:
          Property officeProp = this.OfficeProperty.GetProperty(propname);
          if (officeProp != null)
          {
            return officeProp.ValueText;
          }
          else
          {
            return "";
          }

        case ePropertyType.eCsMgr:
          Property csMgrProp = this.CsMgrProperty.GetProperty(propname);
          if (csMgrProp != null)
          {
            return csMgrProp.ValueText;
          }
          else
          {
            return "";
          }

        // A name of unknown type also gives "", so callers can always test Length without a null
        // check.
        default:
          return "";
      }
    }

    /// <summary>
    /// ファイルサーチにインデックスするファイルリストの取得処理
    /// </summary>
    /// <param name="worker">バックグラウン処理を制御するオブジェクト</param>
    /// <param name="srcfolder">true＝管理用フォルダのパス、false＝作業フォルダのパスの指定</param>
    /// <returns>リンク拡張子のファイルリスト</returns>
    public override List<string> GetLinkExtFileList(BackgroundWorkerForward worker, bool srcfolder)
    {
      //パスのリンク拡張子を保持するリスト
      List<string> list = new List<string>();

      // Lists the companion files of this file. Each FileLinkList entry whose Ext equals this
      // file's extension (case-insensitive) contributes the same path with that entry's LinkExt,
      // provided the result exists.
      string ext = Utility.GetExtension(srcfolder ? SrcPath : WorkPath);
      foreach (LINKEXT link in MainForm.SystemSetting.FileLinkList)
      {
        // Example: for a path ending in an extension that matches an entry's Ext, the candidate is
        // the same folder and base name with LinkExt in its place. Several matching entries can
        // add several paths.
        if (string.Compare(ext, link.Ext, true) == 0)
        {
          //リンクファイルのパスを取得する
          string linkfilepath = Utility.GetChangeExtensionPath(srcfolder ? SrcPath : WorkPath, link.LinkExt);
          //リンク先のファイルが存在するならば
          if (Common.FileIO.IsExists(linkfilepath))
          {
            list.Add(linkfilepath);
          }
        }
      }
      // An empty list means no entry matched or none of the candidate files exist.
      return list;
    }

    /// <summary>
    /// ファイルのオープン処理
    /// </summary>
    /// <param name="src">true＝管理用フォルダのパス、false＝作業フォルダのパスの指定</param>
    public override bool Open(bool src)
    {
      //ファイル情報がエラーならば
      if (IsInvalid)
      {
        // Invalid data is reported in a dialog at once, without touching result.
        Utility.ShowErrorMessage(MainForm.Instance, string.Format(Resources.MESSAGE_ERROR_EXECMGRDATA, ""));
        return false;
      }

      //作業フォルダのオープンが指定された場合に作業パスのファイルが不正であるならば
      if (src == false && this.IsSearchOnly)
      {
        // Opening the working copy is refused for search-only data. Opening the source copy is
        // still allowed.
        Utility.ShowErrorMessage(MainForm.Instance, string.Format(Resources.MESSAGE_ERROR_NOTWORKFOLDER, ""));
        return false;
      }

      // src selects the managed or the working location, in the same sense as the parameter.
      string path = this.GetRealPath(src);
      try
      {
        //関連付けされているアプリケーションを起動する
        try
        {
          // Starts the application associated with the file. When the shell throws a
          // SystemException, the fallback runs shell32's OpenAs_RunDLL through rundll32, which
          // shows the Windows "Open with" chooser for the same path.
          System.Diagnostics.Process.Start(path);
        }
        catch (SystemException)
        {
          //別なアプリケーションとして起動する
          System.Diagnostics.Process.Start("rundll32.exe",
            string.Format("{0},OpenAs_RunDLL {1}", System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "shell32.dll"), path));
        }
        // Success only means a process was launched. The application's own outcome is not tracked.
        return true;
      }
      catch (SystemException msg)
      {
        // Only a failure of the fallback launch reaches here. result is created first if it does
        // not yet exist, so the error can be recorded.
        if (this.result == null)
        {
          this.InitResult();
        }
        this.result.Status = eResultStatus.eError;
        this.result.Text = msg.Message;
        return false;
      }
    }

    /// <summary>
    /// ファイルのダウンロード処理
    /// </summary>
    /// <param name="worker">バックグラウン処理を制御するオブジェクト</param>
    /// <returns>true＝成功、false＝中断</returns>
    public override bool Download(BackgroundWorkerForward worker)
    {
      // Copies the source file to the working folder. Before overwriting, it asks when the working
      // copy is newer or writable, and afterwards applies the user's read-only preference to the
      // working copy. A false return means the batch should stop (no worker, cancellation, dialog
      // Cancel or a failure). A true return with a warning, error or info result means this file
      // was skipped.
      this.InitResult();

      //対応ファイルでないならば
      if (!IsSupported())
      {
        // Unsupported files return true so that a batch carries on. Any exclusion message is
        // already in result.
        return true;
      }

      //バックグラウンド処理が開始していない場合は処理中断
      if (worker == null)
      {
        // Without a worker there is no progress or dialog state to use, so the command aborts.
        return false;
      }

      //バックグラウンド処理がキャンセルされている場合は処理中断
      if (worker.CancellationPending)
      {
        return false;
      }

      //進捗状況を表示する
      worker.ReportProgress(0, this.SrcPath);

      //存在チェック
      if (!this.Exists)
      {
        // A missing source is recorded as an error but returns true, so the rest of the batch
        // continues.
        this.result.Status = eResultStatus.eError;
        this.result.Text = string.Format(Resources.MESSAGE_NOTEXISTS_FILE, "");
        return true;
      }

      //ローカルファイルがあるならば
      if (Common.FileIO.IsExists(this.WorkPath))
      {
        // The following checks run only when a working copy already exists. On first download the
        // copy goes ahead directly.
        string srcTime, workTime;
        //最終更新時間比較
        Common.FileIO.GetLastWriteTime(this.SrcPath, out srcTime);
        Common.FileIO.GetLastWriteTime(this.WorkPath, out workTime);
        // The timestamps are compared as text, so this branch relies on the time strings ordering
        // the same way as the times. A result of -1 means the source text sorts before the working
        // text, i.e. the working copy looks newer.
        int timeComp = srcTime.CompareTo(workTime);
        //状態が「新しい」ならば
        if (timeComp == -1)
        {
          //上書き確認ダイアログ表示
          if (!worker.LaterDateApplyAlltem)
          {
            // Dialog answers: a negative value cancels the whole batch, 0 skips the file with a
            // skip message, and 2 overwrites. Any other value also skips, without a message.
            LaterDateRestult ret2 = MainForm.Instance.ShowCheckoutFileDialog2(this.WorkPath, eCommandType.eDownload);
            //Cancelならば中断
            if (ret2.LaterDateOption < 0)
            {
              return false;
            }
            //状態を取得
            worker.LaterDateOpition = ret2.LaterDateOption;
            // The answer and the apply-to-all flag are stored on the worker, so later files in the
            // same run reuse the choice without asking again.
            worker.LaterDateApplyAlltem = ret2.LaterDateApplyAllItem;
            //Yesもしくはアプリケーションを処理を継続する
            if (worker.LaterDateOpition == 0)
            {
              this.result.Text = Resources.MESSAGE_INFO_SKIP_NEWFILE;
            }
          }
          else
          {
            // With apply-to-all set, the earlier answer is reused. 0 still records the skip
            // message for this file.
            if (worker.LaterDateOpition == 0)
            {
              this.result.Text = Resources.MESSAGE_INFO_SKIP_NEWFILE;
            }
          }

          //作業フォルダのファイルが編集されている場合は処理をアプリケーション起動かアプリケーションキャンセルにする
          if (worker.LaterDateOpition != 2)
          {
            // Only option 2 continues to the copy. Every other answer ends here as an
            // informational skip.
            this.result.Status = eResultStatus.eInfomation;
            return true;
          }
        }
        //上書きされているならば
        else if (!Common.FileIO.IsReadOnly(this.WorkPath))
        {
          //上書き確認ダイアログ表示
          if (!worker.WritableApplyAllItem)
          {
            // The working copy is not newer but is writable, so it may hold local edits. The
            // answers follow the same codes as the newer-file dialog, but are kept in the separate
            // Writable fields on the worker.
            WritableResult ret = MainForm.Instance.ShowCheckoutFileDialog1(this.WorkPath, eCommandType.eDownload);
            //Cancelならば中断
            if (ret.WritableOption < 0)
            {
              return false;
            }
            //戻り値を保持する
            worker.WritableOption = ret.WritableOption;
            worker.WritableApplyAllItem = ret.ApplyAllItem;
            //Yesもしくはアプリケーションを処理を継続する
            if (worker.WritableOption == 0)
            {
              this.result.Text = Resources.MESSAGE_INFO_SKIP_WRITABLE;
            }
          }
          else
          {
            if (worker.WritableOption == 0)
            {
              this.result.Text = Resources.MESSAGE_INFO_SKIP_WRITABLE;
            }
          }

          //作業フォルダのファイルが編集されている場合は処理をアプリケーション起動かアプリケーションキャンセルにする
          if (worker.WritableOption != 2)
          {
            // As above, only option 2 lets the copy go ahead.
            this.result.Status = eResultStatus.eInfomation;
            return true;
          }
        }
      }

      //同じファイルならば
      string srcLastTime, workLastTime;
      // When both times can be read and are equal, the copy is skipped and noted as informational.
      // If either read fails, the file is copied.
      if (Common.FileIO.GetLastWriteTime(this.SrcPath, out srcLastTime) && Common.FileIO.GetLastWriteTime(this.WorkPath, out workLastTime) && srcLastTime == workLastTime)
      {
        result.Status = eResultStatus.eInfomation;
        result.Text = Resources.MESSAGE_INFO_SKIP_UPDATETIME;
      }
      else
      {
        // The copy targets GetRealPath(false), the working location. A failed copy stops the batch
        // with the copy error text.
        string msg;
        //ssfを作業フォルダにコピーする
        if (!Common.FileIO.Copy(this.SrcPath, this.GetRealPath(false), out msg))
        {
          this.result.Status = eResultStatus.eError;
          this.result.Text = msg;
          return false;
        }
      }

      // The read-only preference is applied even when the copy was skipped, so the working copy
      // always ends up matching the user setting.
      string message;
      //読み取り専用属性を反映する
      if (!Common.FileIO.SetReadOnly(this.WorkPath, MainForm.UserSetting.Readonly, out message))
      {
        this.result.Status = eResultStatus.eError;
        this.result.Text = message;
        return false;
      }
      // Informational and warning results are left as they are. Otherwise an unset status becomes
      // success, and the success text is appended to any message already present.
      if (this.Result.Status != eResultStatus.eInfomation && this.Result.Status != eResultStatus.eWarning)
      {
        if (this.Result.Status == eResultStatus.eNone)
        {
          this.result.Status = eResultStatus.eSuccess;
        }
        if (this.result.Text != Resources.MESSAGE_INFO_SKIP_UPDATETIME)
        {
          this.result.Text += Resources.MESSAGE_SUCCESS_DOWNLOAD;
        }
      }
      return true;
    }

    /// <summary>
    /// ファイルのチェックアウト処理
    /// </summary>
    /// <param name="worker">バックグラウン処理を制御するオブジェクト</param>
    /// <returns>true＝成功、false＝中断</returns>
    public override bool Checkout(BackgroundWorkerForward worker)
    {
      // Marks the file as checked out by this machine and user in the manager record. It can also
      // copy the source to the working folder, makes the working copy writable, and can set the
      // source read-only. Files checked out by someone else, and read-only sources, are passed to
      // Download instead.
      try
      {
        this.InitResult();

        //対応ファイルでないならば処理は正常に返す
        if (!IsSupported())
        {
          return true;
        }

        //バックグラウンド処理が開始していない場合は処理中断
        if (worker == null)
        {
          return false;
        }

        //バックグラウンド処理がキャンセルされている場合は処理中断
        if (worker.CancellationPending)
        {
          return false;
        }

        //検索マネージャプロパティは最新の情報にする
        if (Common.FileIO.IsExists(this.SrcPath + Resources.SEARCHMGR_EXTNAME))
        {
          // The manager record is reloaded so that the checkout tests below see the on-disk state,
          // not a cached one.
          this.CsMgrProperty.Load(this.SrcPath, false);
        }

        //チェックアウト状態かを確認
        if (this.IsCheckout)
        {
          // The file is already checked out by this user. With a working copy present, it is left
          // alone with a warning. With no working copy, the checkout runs again to restore it.
          if (this.IsCheckoutMySelf)
          {
            //ローカルにファイルが存在している場合はチェックアウト中断のメッセージを表示する
            if (Common.FileIO.IsExists(this.WorkPath))
            {
              worker.ReportProgress(0, this.SrcPath);
              this.result.Status = eResultStatus.eWarning;
              this.result.Text = Resources.MESSAGE_INFO_SKIP_CHECKOUT;
              return true;
            }
          }
          else
          {
            //ダウンロード処理と同じにする
            return this.Download(worker);
          }
        }
        //読み取り専用状態ならばファイルのチェックアウトを抑止する
        else if (Common.FileIO.IsReadOnly(this.SrcPath))
        {
          this.result.Status = eResultStatus.eWarning;
          this.result.Text = Resources.MESSAGE_INFO_SKIP_READONLY;
          // A read-only source cannot be checked out, so it is downloaded instead. The warning is
          // set before Download runs.
          return this.Download(worker);
        }

        //進捗状況を表示する
        worker.ReportProgress(0, this.SrcPath);

        //存在チェック
        if (!this.Exists)
        {
          this.result.Status = eResultStatus.eError;
          this.result.Text = string.Format(Resources.MESSAGE_NOTEXISTS_FILE, "");
          return true;
        }

        // copyExec starts true only when the user setting asks for a copy. An existing newer or
        // writable working copy can then turn it off through the same dialogs and answer codes as
        // Download.
        bool copyExec = false;
        //コピー有りならば
        if (MainForm.UserSetting.Copy)
        {
          //チェックアウトファイルをコピーする意思はある
          copyExec = true;

          //ファイルコピーの設定が有効であり、ローカルファイルがあるならば
          if (Common.FileIO.IsExists(this.WorkPath))
          {
            string srcTime, workTime;
            //最終更新時間比較
            Common.FileIO.GetLastWriteTime(this.SrcPath, out srcTime);
            Common.FileIO.GetLastWriteTime(this.WorkPath, out workTime);
            int timeComp = srcTime.CompareTo(workTime);
            //状態が「新しい」ならば
            if (timeComp == -1)
            {
              //上書き確認ダイアログ表示
              if (!worker.LaterDateApplyAlltem)
              {
                LaterDateRestult ret2 = MainForm.Instance.ShowCheckoutFileDialog2(this.WorkPath, eCommandType.eDownload);
                //Cancelならば中断
                if (ret2.LaterDateOption < 0)
                {
                  return false;
                }
                //状態を取得
                worker.LaterDateOpition = ret2.LaterDateOption;
                // After the answer is stored, only option 2 keeps copyExec true. Any other answer
                // continues the checkout without copying, so the record is still written.
                worker.LaterDateApplyAlltem = ret2.LaterDateApplyAllItem;
                //Yesもしくはアプリケーションを処理を継続する
                if (worker.LaterDateOpition == 0)
                {
                  this.result.Text = Resources.MESSAGE_INFO_SKIP_NEWFILE;
                }
                //作業フォルダのファイルが編集されている場合は処理をアプリケーション起動かアプリケーションキャンセルにする
                copyExec = (worker.LaterDateOpition == 2);
              }
              else
              {
                if (worker.LaterDateOpition == 0)
                {
                  this.result.Text = Resources.MESSAGE_INFO_SKIP_NEWFILE;
                }
                //作業フォルダのファイルが編集されている場合は処理をアプリケーション起動かアプリケーションキャンセルにする
                copyExec = (worker.LaterDateOpition == 2);
              }
            }
            //上書きされているならば
            else if (!Common.FileIO.IsReadOnly(this.WorkPath))
            {
              //上書き確認ダイアログ表示
              if (!worker.WritableApplyAllItem)
              {
                WritableResult ret = MainForm.Instance.ShowCheckoutFileDialog1(this.WorkPath, eCommandType.eDownload);
                //Cancelならば中断
                if (ret.WritableOption < 0)
                {
                  return false;
                }
                //戻り値を保持する
                worker.WritableOption = ret.WritableOption;
                worker.WritableApplyAllItem = ret.ApplyAllItem;
                //Yesもしくはアプリケーションを処理を継続する
                if (worker.WritableOption == 0)
                {
                  this.result.Text = Resources.MESSAGE_INFO_SKIP_WRITABLE;
                }
                //作業フォルダのファイルが編集されている場合は処理をアプリケーション起動かアプリケーションキャンセルにする
                copyExec = (worker.WritableOption == 2);
              }
              else
              {
                if (worker.WritableOption == 0)
                {
                  this.result.Text = Resources.MESSAGE_INFO_SKIP_WRITABLE;
                }
                //作業フォルダのファイルが編集されている場合は処理をアプリケーション起動かアプリケーションキャンセルにする
                copyExec = (worker.WritableOption == 2);
              }
            }
          }
        }

        // The copy step uses the same equal-time skip and the same error handling as Download.
        if (copyExec)
        {
          //同じファイルならば
          string srcLastTime, workLastTime;
          if (Common.FileIO.GetLastWriteTime(this.SrcPath, out srcLastTime) && Common.FileIO.GetLastWriteTime(this.WorkPath, out workLastTime) && srcLastTime == workLastTime)
          {
            result.Status = eResultStatus.eInfomation;
            result.Text = Resources.MESSAGE_INFO_SKIP_UPDATETIME;
          }
          else
          {
            string msg;
            //ssfを作業フォルダにコピーする
            if (!Common.FileIO.Copy(this.SrcPath, this.GetRealPath(false), out msg))
            {
              this.result.Status = eResultStatus.eError;
              this.result.Text = msg;
              return false;
            }
          }
        }
        else
        {
          // With no copy, the result is informational, so the final step does not add a success
          // message.
          this.result.Status = eResultStatus.eInfomation;
        }

        //検索マネージャのチェックアウト状態を更新する
        this.CsMgrProperty.GetProperty(Resources.SEARCHMGR_CHECKOUTPC).Value = Environment.MachineName;
        this.CsMgrProperty.GetProperty(Resources.SEARCHMGR_CHECKOUTUSER).Value = Environment.UserName;
        this.CsMgrProperty.GetProperty(Resources.SEARCHMGR_COMMENT).Value = MainForm.UserSetting.Comment_Checkout;
        // The machine name, user name and checkout comment written just above are saved to the
        // manager file. Next, the working copy is made writable for editing.
        string message;
        if (!this.CsMgrProperty.Save(this.SrcPath, out message))
        {
          this.result.Status = eResultStatus.eError;
          this.result.Text = message;
          return false;
        }

        //チェックアウトファイルを編集出来るようにする
        if (!Common.FileIO.SetReadOnly(this.WorkPath, false, out message))
        {
          this.result.Status = eResultStatus.eError;
          this.result.Text = message;
          return false;
        }

        //読み取り専用属性にする
        if (MainForm.SystemSetting.ChangeReadOnlyCheckout && !Common.FileIO.SetAttributes(this.SrcPath, System.IO.FileAttributes.ReadOnly, out message))
        {
          // Only when the system setting asks for it, the source gets the ReadOnly attribute.
          // SetAttributes is given ReadOnly alone as the attribute value.
          this.result.Status = eResultStatus.eError;
          this.result.Text = message;
          return false;
        }

        // Warning and informational outcomes keep their own text. Only a clean run appends the
        // checkout success message.
        if (this.Result.Status != eResultStatus.eInfomation && this.Result.Status != eResultStatus.eWarning)
        {
          if (this.Result.Status == eResultStatus.eNone)
          {
            this.result.Status = eResultStatus.eSuccess;
          }
          this.result.Text += Resources.MESSAGE_SUCCESS_CHECKOUT;
        }
        return true;
      }
      catch (Exception ex)
      {
        // Any exception becomes an error result and stops the batch.
        this.result.Status = eResultStatus.eError;
        this.result.Text = ex.Message;
        return false;
      }
      finally
      {
        // Runs on every exit path, including early returns: the in-memory sets are rebuilt from
        // disk, and the parent is marked as updated.
        this.ClearData();
        this.Load();
        this.Updated = true;
      }
    }

    /// <summary>
    /// ファイルのチェックイン処理
    /// </summary>
    /// <param name="worker">バックグラウン処理を制御するオブジェクト</param>
    /// <returns>true＝成功、false＝中断</returns>
    public override bool Checkin(BackgroundWorkerForward worker)
    {
      try
      {
        // Copies the working copy back over the source when their times differ, and refreshes the
        // icon, thumbnail and cache. It then keeps, rewrites or deletes the manager record
        // depending on the settings, and sets the working copy read-only unless the checkout is
        // kept.
        this.InitResult();

        //対応ファイルでないならば処理は正常に返す
        if (!IsSupported())
        {
          return true;
        }

        //バックグラウン処理が開始していない場合は処理中断
        if (worker == null)
        {
          return false;
        }

        //バックグラウンド処理がキャンセルされている場合は処理中断
        if (worker.CancellationPending)
        {
          return false;
        }

        //進捗状況を表示する
        worker.ReportProgress(0, this.SrcPath);

        //検索マネージャプロパティは最新の情報にする
        if (Common.FileIO.IsExists(this.SrcPath + Resources.SEARCHMGR_EXTNAME))
        {
          // With no manager file and an existing source, the file was never checked out, so it is
          // skipped with a warning. With no manager file and no source, the checks continue, so a
          // working copy can still be checked in.
          this.CsMgrProperty.Load(this.SrcPath, false);
        }
        //読み取り専用かつチェックアウトファイルではないならば処理を中断する
        else if (this.Exists)
        {
          this.result.Status = eResultStatus.eWarning;
          this.result.Text = Resources.MESSAGE_INFO_SKIP_NOTCHECKOUT;
          return true;
        }

        //存在チェック
        if (this.Exists)
        {
          string message;
          //検索マネージャが存在するファイルを読み取り専用解除にして編集する
          //編集時に読み取り専用を解除しておかないとコピーできないので必要な処理
          if (!Common.FileIO.SetReadOnly(this.SrcPath, false, out message))
          {
            // Clearing read-only on the source must succeed before the checkout tests. A failure
            // stops the batch.
            this.result.Status = eResultStatus.eError;
            this.result.Text = message;
            return false;
          }

          //チェックアウト状態かを確認
          if (!this.IsCheckout)
          {
            this.result.Status = eResultStatus.eWarning;
            this.result.Text = Resources.MESSAGE_INFO_SKIP_NOTCHECKOUT;
            return true;
          }

          //管理情報＝チェックアウトしているユーザ名
          if (!this.IsCheckoutMySelf)
          {
            this.result.Status = eResultStatus.eWarning;
            this.result.Text = Resources.MESSAGE_INFO_SKIP_CHECKOUTOTHER;
            return true;
          }

          //管理情報＝チェックアウトしてファイルが読み取り専用になっていない
          if (Common.FileIO.IsReadOnly(this.SrcPath))
          {
            this.result.Status = eResultStatus.eWarning;
            this.result.Text = Resources.MESSAGE_INFO_SKIP_READONLY;
            return true;
          }
        }

        //ローカルファイルがない場合はエラーとする
        if (!Common.FileIO.IsExists(this.WorkPath))
        {
          // Without a working copy there is nothing to check in. This is recorded as an error but
          // the batch continues.
          this.result.Status = eResultStatus.eError;
          this.result.Text = string.Format(Resources.MESSAGE_NOTEXISTS_FILE, "");
          return true;
        }

        string srcTime, workTime;
        //最終更新時間比較
        Common.FileIO.GetLastWriteTime(this.SrcPath, out srcTime);
        Common.FileIO.GetLastWriteTime(this.WorkPath, out workTime);
        // The comparison runs the other way from Download: -1 here means the working text sorts
        // before the source text, i.e. the managed source looks newer.
        int timeComp = workTime.CompareTo(srcTime);
        //管理フォルダのファイルの方が新しいならば
        if (timeComp == -1)
        {
          //上書き確認ダイアログ表示
          if (!worker.WritableApplyAllItem)
          {
            // In this dialog, 1 means overwrite the newer source, a negative value cancels the
            // batch, and 0 skips with a message. Any other value also skips, without a message.
            WritableResult ret = MainForm.Instance.ShowCheckinFileDialog(this.WorkPath, eCommandType.eDownload, 0);
            //Cancelならば中断
            if (ret.WritableOption < 0)
            {
              return false;
            }
            //戻り値を保持する
            worker.WritableOption = ret.WritableOption;
            worker.WritableApplyAllItem = ret.ApplyAllItem;
            //Yesもしくはアプリケーションを処理を継続する
            if (worker.WritableOption == 0)
            {
              this.result.Text = Resources.MESSAGE_INFO_SKIP_NEWFILE;
            }
            //作業フォルダのファイルが編集されている場合は処理をアプリケーション起動かアプリケーションキャンセルにする
            if (worker.WritableOption != 1)
            {
              // Any answer other than 1 leaves the source untouched, as an informational skip.
              this.result.Status = eResultStatus.eInfomation;
              return true;
            }
          }
          else
          {
            if (worker.WritableOption == 0)
            {
              this.result.Text = Resources.MESSAGE_INFO_SKIP_NEWFILE;
            }
            //作業フォルダのファイルが編集されている場合は処理をアプリケーション起動かアプリケーションキャンセルにする
            if (worker.WritableOption != 1)
            {
              this.result.Status = eResultStatus.eInfomation;
              return true;
            }
          }
        }

        //ソースファイルの最終更新時間が異なっているならば
        string srcLastTime, workLastTime;
        // The copy back happens when the times differ or either time cannot be read.
        if (!Common.FileIO.GetLastWriteTime(this.SrcPath, out srcLastTime) || !Common.FileIO.GetLastWriteTime(this.WorkPath, out workLastTime) || srcLastTime != workLastTime)
        {
          string msg;
          //ローカルファイルのssfファイルをコピーして保存する
          if (!Common.FileIO.Copy(this.WorkPath, this.GetRealPath(true), out msg))
          {
            // The working copy is written to GetRealPath(true), the managed location.
            this.result.Status = eResultStatus.eError;
            this.result.Text = msg;
            return false;
          }

          //ssfファイルをチェックインしてソースファイルに上書きコピーして読み取り専用ファイルに設定する
          if (Common.FileIO.IsReadOnly(this.SrcPath))
          {
            // Read-only is cleared again after the copy, in case the copied file brought that
            // attribute with it.
            if (!Common.FileIO.SetReadOnly(this.SrcPath, false, out msg))
            {
              this.result.Status = eResultStatus.eError;
              this.result.Text = msg;
              return false;
            }
          }

          //アイコンを保存する
          FileImage icon = MainForm.ManageData.GetIcon(this.SrcPath);
          if (icon != null)
          {
            icon.Load();
          }
          //サムネイルを抽出する
          FileImage thumb = MainForm.ManageData.GetThumbnail(this.SrcPath, MainForm.Instance.GetThumbnailType());
          // The icon and thumbnail are reloaded for the new content. The thumbnail is then passed
          // to UpdateCache even when GetThumbnail returned null.
          if (thumb != null)
          {
            thumb.Load();
          }
          //データベースへアップデートする
          CacheMDB.UpdateCache(thumb);
        }

        //チェックイン保ちのオプションが有効である場合はチェックイン情報を変更しない
        if (MainForm.UserSetting.KeepCheckout)
        {
          //検索マネージャのチェックアウト状態を更新する
          this.CsMgrProperty.GetProperty(Resources.SEARCHMGR_CHECKOUTPC).Value = Environment.MachineName;
          this.CsMgrProperty.GetProperty(Resources.SEARCHMGR_CHECKOUTUSER).Value = Environment.UserName;
          this.CsMgrProperty.GetProperty(Resources.SEARCHMGR_COMMENT).Value = MainForm.UserSetting.Comment_Checkin;
          string message;
          // With KeepCheckout, the record is rewritten for this machine and user with the checkin
          // comment, so the file stays checked out.
          if (!this.CsMgrProperty.Save(this.SrcPath, out message))
          {
            this.result.Status = eResultStatus.eError;
            this.result.Text = message;
            return false;
          }
        }
        else
        {
          //コメントが有効であるならば
          if (MainForm.SystemSetting.ShowCheckinComment)
          {
            //検索マネージャのチェックアウト状態を更新する
            this.CsMgrProperty.GetProperty(Resources.SEARCHMGR_CHECKOUTPC).Value = "";
            this.CsMgrProperty.GetProperty(Resources.SEARCHMGR_CHECKOUTUSER).Value = "";
            this.CsMgrProperty.GetProperty(Resources.SEARCHMGR_COMMENT).Value = MainForm.UserSetting.Comment_Checkin;
            string message;
            // With comments shown, the record is kept but the checkout machine and user are
            // blanked, which leaves only the checkin comment.
            if (!this.CsMgrProperty.Save(this.SrcPath, out message))
            {
              this.result.Status = eResultStatus.eError;
              this.result.Text = message;
              return false;
            }
          }
          else
          {
            //ファイル管理をしていない状態にして）
            string message;
            // Otherwise the manager record is removed, which takes the file out of checkout
            // management.
            if (!this.CsMgrProperty.Delete(this.SrcPath, out message))
            {
              this.result.Status = eResultStatus.eError;
              this.result.Text = message;
              return false;
            }
          }
        }

        // The working copy is made read-only only when the checkout was released, so edits are
        // blocked until the next checkout.
        string message2;
        //チェックインしたファイルはcsfファイルは作業フォルダでは編集できないようにする
        if (!MainForm.UserSetting.KeepCheckout && !Common.FileIO.SetReadOnly(this.WorkPath, true, out message2))
        {
          this.result.Status = eResultStatus.eError;
          this.result.Text = message2;
          return false;
        }

        // A skip for a newer file keeps its message without the success text appended.
        if (this.Result.Status != eResultStatus.eInfomation && this.Result.Status != eResultStatus.eWarning)
        {
          if (this.Result.Status == eResultStatus.eNone)
          {
            this.result.Status = eResultStatus.eSuccess;
          }
          if (this.result.Text != Resources.MESSAGE_INFO_SKIP_NEWFILE)
          {
            this.result.Text += Resources.MESSAGE_SUCCESS_CHECKIN;
          }
        }
        return true;
      }
      catch (Exception ex)
      {
        this.result.Status = eResultStatus.eError;
        this.result.Text = ex.Message;
        return false;
      }
      finally
      {
        // As in Checkout, the sets are reloaded and the parent is flagged whatever the outcome.
        this.ClearData();
        this.Load();
        this.Updated = true;
      }
    }

    /// <summary>
    /// ファイルのチェックアウト中止
    /// </summary>
    /// <param name="worker">バックグラウン処理を制御するオブジェクト</param>
    /// <returns>true＝成功、false＝中断</returns>
    public override bool CancelCheckout(BackgroundWorkerForward worker)
    {
      try
      {
        // Releases this user's checkout without copying anything. The working copy is not touched.
        this.InitResult();

        //対応ファイルでないならば処理は正常に返す
        if (!IsSupported())
        {
          return true;
        }

        //バックグラウン処理が開始していない場合は処理中断
        if (worker == null)
        {
          return false;
        }

        //バックグラウンド処理がキャンセルされている場合は処理中断
        if (worker.CancellationPending)
        {
          return false;
        }

        //進捗状況を表示する
        worker.ReportProgress(0, this.SrcPath);

        //存在チェック
        if (!this.Exists)
        {
          this.result.Status = eResultStatus.eError;
          this.result.Text = string.Format(Resources.MESSAGE_NOTEXISTS_FILE, "");
          return true;
        }

        string message3;
        // Read-only is cleared on the source up front, and the outcome is not checked.
        Common.FileIO.SetReadOnly(this.SrcPath, false, out message3);

        //検索マネージャプロパティが存在しない場合がある
        if (Common.FileIO.IsExists(this.SrcPath + Resources.SEARCHMGR_EXTNAME))
        {
          this.CsMgrProperty.Load(this.SrcPath, false);
        }
        else
        {
          // A missing manager file means there is no checkout to cancel.
          this.result.Status = eResultStatus.eWarning;
          this.result.Text = Resources.MESSAGE_INFO_SKIP_NOTCHECKOUT;
          return true;
        }

        //チェックアウト状態かを確認
        if (!this.IsCheckout)
        {
          this.result.Status = eResultStatus.eWarning;
          this.result.Text = Resources.MESSAGE_INFO_SKIP_NOTCHECKOUT;
          return true;
        }

        //管理情報＝チェックアウトしているユーザ名
        if (!this.IsCheckoutMySelf)
        {
          this.result.Status = eResultStatus.eWarning;
          this.result.Text = Resources.MESSAGE_INFO_SKIP_CHECKOUTOTHER;
          return true;
        }

        //チェックインファイルにコメントを設定するならば
        string message;
        // With comments shown, the record is kept with the machine, user and comment all blanked.
        // Otherwise it is deleted.
        if (MainForm.SystemSetting.ShowCheckinComment)
        {
          //検索マネージャのチェックアウト状態を更新する
          this.CsMgrProperty.GetProperty(Resources.SEARCHMGR_CHECKOUTPC).Value = "";
          this.CsMgrProperty.GetProperty(Resources.SEARCHMGR_CHECKOUTUSER).Value = "";
          this.CsMgrProperty.GetProperty(Resources.SEARCHMGR_COMMENT).Value = "";
          if (!this.CsMgrProperty.Save(this.SrcPath, out message))
          {
            this.result.Status = eResultStatus.eError;
            this.result.Text = message;
            return false;
          }
        }
        else
        {
          //ファイル管理をしていない状態にして）
          string message2;
          if (!this.CsMgrProperty.Delete(this.SrcPath, out message2))
          {
            this.result.Status = eResultStatus.eError;
            this.result.Text = message2;
            return false;
          }
        }

        // A successful cancel appends its own success message.
        if (this.Result.Status != eResultStatus.eInfomation && this.Result.Status != eResultStatus.eWarning)
        {
          if (this.Result.Status == eResultStatus.eNone)
          {
            this.result.Status = eResultStatus.eSuccess;
          }
          this.result.Text += Resources.MESSAGE_SUCCESS_CANCELCHECKOUT;
        }
        return true;
      }
      catch (Exception ex)
      {
        this.result.Status = eResultStatus.eError;
        this.result.Text = ex.Message;
        return false;
      }
      finally
      {
        this.ClearData();
        this.Load();
        this.Updated = true;
      }
    }

    /// <summary>
    /// ファイルのリネーム処理
    /// </summary>
    public override bool Rename(string newname)
    {
      // Renames the source within its parent folder and moves the manager data key to the new
      // path. It then reloads the file data, icon and thumbnail. Checked-out or read-only files
      // return false with no message in result.
      this.InitResult();

      //チェックアウト判定
      if (Common.FileIO.IsExists(this.SrcPath + Resources.SEARCHMGR_EXTNAME))
      {
        this.CsMgrProperty.Load(this.SrcPath, false);
      }
      if (this.IsCheckout)
      {
        return false;
      }
      if (Common.FileIO.IsReadOnly(SrcPath))
      {
        return false;
      }

      //空白の場合はエラー
      if (newname.Length == 0)
      {
        // newname must not be null, because Length is read directly. An empty name is an error.
        this.result.Status = eResultStatus.eError;
        this.result.Text = Resources.MESSAGE_FAILED_FILENAME;
        return false;
      }

      //パス結合
      string newpath = Utility.CombinePath(this.Parent.SrcPath, newname);
      // An empty combined path means the name could not form a valid path under the parent's
      // SrcPath.
      if (newpath.Length == 0)
      {
        this.result.Status = eResultStatus.eError;
        this.result.Text = Resources.MESSAGE_FAILED_FILEPATH;
        return false;
      }

      //同じファイルならばエラー
      if (string.Compare(this.SrcPath, newpath) == 0)
      {
        // The comparison is case-sensitive, so a rename that changes only the letter case passes
        // this check and goes on to Move.
        this.result.Status = eResultStatus.eError;
        this.result.Text = string.Format(Resources.MESSAGE_EXISTS_FILE, this.Parent.SrcPath, "");
        return false;
      }

      // The move works on SrcPath only. A failure leaves the object unchanged and returns the move
      // error.
      string msg;
      //ファイルのリネームを実行し、エラーが発生した場合は
      if (!Common.FileIO.Move(this.SrcPath, newpath, out msg))
      {
        this.result.Status = eResultStatus.eError;
        this.result.Text = msg;
        return false;
      }

      // The new path is mapped to source and working locations. ManageData.Rename must run before
      // SrcPath is reassigned, because it needs the old path as its key. If no mapping is found,
      // the object keeps its old paths even though the file has moved.
      string srcPath, workPath;
      //対応ファイルならば
      if (MainForm.SystemSetting.GetFolderPath(newpath, out srcPath, out workPath))
      {
        //データの変更処理
        MainForm.ManageData.Rename(this.SrcPath, srcPath);

        //リネームする
        this.SrcPath = srcPath;
        this.WorkPath = workPath;
      }

      //ファイルデータの読み込み
      this.ClearLastWriteTime();
      // Cached times are cleared so the reload reads fresh values. If no property set loads, the
      // data is cleared rather than left half-filled.
      if (!this.Load())
      {
        this.ClearData();
      }

      //アイコンを取得
      FileImage icon = MainForm.ManageData.GetIcon(this.SrcPath);
      // The icon and thumbnail are refreshed for the new path, and the thumbnail goes to
      // UpdateCache even when null.
      if (icon != null)
      {
        icon.Load();
      }
      //サムネイルを抽出
      FileImage thumb = MainForm.ManageData.GetThumbnail(this.SrcPath, MainForm.Instance.GetThumbnailType());
      if (thumb != null)
      {
        thumb.Load();
      }
      //データベースへアップデート
      CacheMDB.UpdateCache(thumb);

      return true;
    }

    /// <summary>
    /// ファイルの削除
    /// </summary>
    public override bool Delete(BackgroundWorkerForward worker)
    {
      // Deletes the source file and its manager record. Checked-out or read-only files are skipped
      // with a warning.
      this.InitResult();

      //バックグラウン処理が開始していない場合は処理中断
      if (worker == null)
      {
        return false;
      }

      //バックグラウンド処理がキャンセルされている場合は処理中断
      if (worker.CancellationPending)
      {
        return false;
      }

      //進捗状況を表示する
      worker.ReportProgress(0, this.SrcPath);

      //検索マネージャプロパティが存在しない場合がある
      if (Common.FileIO.IsExists(this.SrcPath + Resources.SEARCHMGR_EXTNAME))
      {
        // The record is reloaded so a checkout made elsewhere is seen before deleting.
        this.CsMgrProperty.Load(this.SrcPath, false);
      }

      //管理情報＝チェックアウトしているユーザ名
      if (this.IsCheckout)
      {
        this.result.Status = eResultStatus.eWarning;
        this.result.Text = Resources.MESSAGE_INFO_SKIP_CHECKOUT;
        return true;
      }

      //管理情報＝チェックアウトしてファイルが読み取り専用になっていない
      if (this.IsReadOnly)
      {
        // This read-only test uses the IsReadOnly property, so it reads the stored attribute text
        // first and only falls back to the disk.
        this.result.Status = eResultStatus.eWarning;
        this.result.Text = Resources.MESSAGE_INFO_SKIP_READONLY;
        return true;
      }

      // The source is deleted before its manager record. If the record delete fails, the file is
      // already gone and the error is reported.
      string msg;
      //パス削除
      if (!Common.FileIO.Delete(this.SrcPath, out msg))
      {
        this.result.Status = eResultStatus.eError;
        this.result.Text = msg;
        return false;
      }

      //ファイル管理情報の削除
      if (!this.CsMgrProperty.Delete(this.SrcPath, out msg))
      {
        this.result.Status = eResultStatus.eError;
        this.result.Text = msg;
        return false;
      }

      // An unset status becomes success, with the delete message appended.
      if (this.Result.Status != eResultStatus.eInfomation && this.Result.Status != eResultStatus.eWarning)
      {
        if (this.Result.Status == eResultStatus.eNone)
        {
          this.result.Status = eResultStatus.eSuccess;
        }
        this.result.Text += Resources.MESSAGE_SUCCESS_DELETE;
      }
      return true;
    }

    /// <summary>
    /// プロパティ表示ボタン押下時の処理
    /// </summary>
    public override bool ShowProperty()
    {
      // The property tab is pointed at SrcPath and then shown. Both calls are needed, so the tab
      // displays this file.
      this.InitResult();

      //コントロールにフォルダのパスを設定してプロパティタブページ
      MainForm.Instance.SetPropertyFilePath(this.SrcPath);
      MainForm.Instance.ShowPropertyTabPage();
      return true;
    }
  }

}
