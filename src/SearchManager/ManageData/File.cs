/*
 * Represents one managed file as a serializable Data item. Its display state comes from three
 * property managers: file-system properties (not serialized), Office document properties, and the
 * program's own checkout record. It also carries out the Open, OpenFolder, Download, Checkout,
 * Checkin, CancelCheckout, Rename, Delete and ShowProperty commands. Each command begins with
 * InitResult and reports through result's Status and Text. The batch commands return false to stop
 * the caller, and true to go on even after skips or some errors. Copy decisions compare last-write
 * time strings of SrcPath and WorkPath, and overwrite answers are kept in TempSetting so one
 * apply-to-all choice covers later items.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

namespace SearchManager.ManageData
{
    /// <summary>
    /// File クラス
    /// </summary>
    [Serializable]
    public class File : Data
    {
        /// <summary>
        /// シリアライズしない
        /// </summary>
        [NonSerialized]
        public FilePropertyMgr FileProperty = new FilePropertyMgr();
        /// <summary>
        /// Officeドキュメントプロパティ
        /// </summary>
        public OfficePropertyMgr OfficeProperty = new OfficePropertyMgr();
        /// <summary>
        /// Searchmanager独自プロパティ
        /// </summary>
        public SearchManagerPropertyMgr CsMgrProperty = new SearchManagerPropertyMgr();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public File () {}

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="path">作業フォルダのパス</param>
        public File(string path)
            : base(path)
        {
        }

        /// <summary>
        /// 名前。作業フォルダであれば作業ファイル名に置き換える。
        /// ファイルはファイル名プロパティがあれば優先して取得する。
        /// </summary>
        public override string Name
        {
            // The file-name property held by FileProperty wins over the base Name. When that
            // property is absent, the base Name is returned instead.
            get
            {
                //ファイルプロパティからファイル名プロパティを取得する
                Property prop = FileProperty.GetProperty(Properties.Resources.FILEPROP_FILENAME);
                // An empty ValueText counts as missing, so a blank file-name property never hides
                // the base name.
                if (prop != null && !string.IsNullOrEmpty(prop.ValueText))
                {
                    return prop.ValueText;
                }
                else
                {
                    //ディレクトリ名取得
                    return base.Name;
                }
            }
        }

        /// <summary>
        /// データ型を返す
        /// </summary>
        public override eDataType DataType
        {
            get
            {
                return eDataType.eFile;
            }
        }

        /// <summary>
        /// 更新時刻
        /// </summary>
        public override string LastWriteTime
        {
            get
            {
                // The time comes from FileProperty as last loaded. ClearData or ClearLastWriteTime
                // change what this returns until the next Load.
                return FileProperty.LastWriteTime;
            }
        }

        /// <summary>
        /// チェックアウトアイコン付きかどうか
        /// </summary>
        public override bool IsCheckout
        {
            get
            {
                // Both checkout flags reflect CsMgrProperty as last loaded. That is why Checkout,
                // Checkin, CancelCheckout, Rename and Delete call CsMgrProperty.Load(SrcPath)
                // before testing them.
                return CsMgrProperty.IsCheckout;
            }
        }

        /// <summary>
        /// 自身がチェックアウトしているか
        /// </summary>
        public override bool IsCheckoutMySelf
        {
            get
            {
                return CsMgrProperty.IsCheckoutMySelf;
            }
        }

        /// <summary>
        /// 読み取り専用アイコン付きかどうか
        /// </summary>
        public override bool IsReadOnly
        {
            get
            {
                // GetProperty returns an empty string when no attribute property is held, so a
                // missing and an empty property are handled the same way by the Length test.
                string prop = GetProperty(Properties.Resources.FILEPROP_FILEATTRIBUTES);
                string error;
                FileAttributes fileAttributes;

                //ファイル属性プロパティがない場合はファイルから取得する
                if (prop.Length == 0)
                {
                    // With no stored property, the attributes are read from the file at SrcPath.
                    // If that read fails, the && short-circuits and the result is false.
                    return Common.FileIO.GetAttributes(SrcPath, out fileAttributes, out error) &&
                        (fileAttributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
                }

                // A decimal string such as "33" goes to the bit test. Any other text is searched
                // for a capital R, case-sensitively, so "RA" counts as read-only and "ra" does
                // not.
                int value;
                //数値で取得できるか
                if (int.TryParse(prop, out value))
                {
                    // Each numeric file attribute property is tested by one bit: 0x0001 for
                    // read-only, 0x0002 for hidden and 0x0004 for system. A value of 33 (0x21)
                    // therefore counts as read-only, and a value of 38 (0x26) as hidden and system
                    // but not read-only.
                    return ((value & (int)FileAttributes.ReadOnly) != 0);
                }
                else
                {
                    //文字列で取得できるか
                    return (prop.IndexOf('R') >= 0);
                }
            }
        }

        /// <summary>
        /// 隠し属性かどうか
        /// </summary>
        public override bool IsHidden
        {
            get
            {
                // Each call reads the property again, so the value follows any Load or ClearData
                // made in between.
                string prop = GetProperty(Properties.Resources.FILEPROP_FILEATTRIBUTES);
                string error;
                FileAttributes fileAttributes;

                //ファイル属性プロパティがない場合はファイルから取得する
                if (prop.Length == 0)
                {
                    // A failed attribute read gives false, so a file that cannot be reached is
                    // shown as not hidden.
                    return Common.FileIO.GetAttributes(SrcPath, out fileAttributes, out error) &&
                        (fileAttributes & FileAttributes.Hidden) == FileAttributes.Hidden;
                }

                int value;
                //数値で取得できるか
                if (int.TryParse(prop, out value))
                {
                    // The fallback for a missing property and the letter 'H' follow the same rules as
                    // IsReadOnly.
                    return ((value & (int)FileAttributes.Hidden) != 0);
                }
                else
                {
                    //文字列で取得できるか
                    return (prop.IndexOf('H') >= 0);
                }
            }
        }

        /// <summary>
        /// システム属性かどうか
        /// </summary>
        public override bool IsSystem
        {
            get
            {
                string prop = GetProperty(Properties.Resources.FILEPROP_FILEATTRIBUTES);
                string error;
                FileAttributes fileAttributes;

                //ファイル属性プロパティがない場合はファイルから取得する
                if (prop.Length == 0)
                {
                    // A failed attribute read gives false here as well, so an unreachable file is
                    // shown as not a system file.
                    return Common.FileIO.GetAttributes(SrcPath, out fileAttributes, out error) &&
                        (fileAttributes & FileAttributes.System) == FileAttributes.System;
                }

                int value;
                //数値で取得できるか
                if (int.TryParse(prop, out value))
                {
                    // The fallback for a missing property and the letter 'S' follow the same rules as
                    // IsReadOnly.
                    return ((value & (int)FileAttributes.System) != 0);
                }
                else
                {
                    //文字列で取得できるか
                    return (prop.IndexOf('S') >= 0);
                }
            }
        }

        /// <summary>
        /// 管理ファイルなどが存在しているかどうか
        /// </summary>
        public override bool Exists
        {
            get
            {
                // Only the source path is tested, so a file present only in the working folder
                // reports false.
                return Common.FileIO.IsExists(SrcPath);
            }
        }

        /// <summary>
        /// 管理情報のフォルダやファルがあったらtrue
        /// </summary>
        public override bool IsExistsMgr
        {
            get
            {
                // True when Common.FileIO.IsManagementExists reports a hit for either the source
                // path or the working path. The working path is tested only when the source path
                // misses.
                return Common.FileIO.IsManagementExists(SrcPath) || Common.FileIO.IsManagementExists(WorkPath);
            }
        }

        /// <summary>
        /// 追加対象のファイルかどうか
        /// </summary>
        /// <returns></returns>
        public bool IsSupported()
        {
            // The file is classified by its source path when the source exists, else by its
            // working path. A management file is always excluded. Pattern, hidden and system files
            // are kept only when a FileLinkList entry's LinkExt matches the source's extension.
            // Otherwise an information result is set and false is returned. Download, Checkout,
            // Checkin and CancelCheckout then return true, so that message is what the caller sees
            // for the skipped item.
            switch(Common.Utility.IsSupported(Exists ? SrcPath : WorkPath))
            {
                //管理ファイル
                case eExcludeType.eSearchMgrFile:
                    return false;
                //ファイルに含める指定されたパターンファイル
                case eExcludeType.ePatternFile:
                    // The match ignores letter case and takes the extension from SrcPath even when
                    // the classification used WorkPath.
                    if(MainForm.SystemSetting.FileLinkList.Exists(i => string.Compare(i.LinkExt, Common.Utility.GetExtension(SrcPath), true) == 0))
                    {
                        return true;
                    }
                    // Only the status and text are set here. The caller decides whether to show
                    // them.
                    result.Status = eResultStatus.eInfomation;
                    result.Text = Properties.Resources.MESSAGE_EXCLUDE_PATTERNFILE;
                    return false;

                case eExcludeType.eHiddenFile:
                    //ファイルに含める隠しファイル
                    if(MainForm.SystemSetting.FileLinkList.Exists(i => string.Compare(i.LinkExt, Common.Utility.GetExtension(SrcPath), true) == 0))
                    {
                        return true;
                    }
                    result.Status = eResultStatus.eInfomation;
                    result.Text = Properties.Resources.MESSAGE_EXCLUDE_HIDDENFILE;
                    return false;

                case eExcludeType.eSystemFile:
                    //ファイルに含めるシステムファイル
                    if(MainForm.SystemSetting.FileLinkList.Exists(i => string.Compare(i.LinkExt, Common.Utility.GetExtension(SrcPath), true) == 0))
                    {
                        return true;
                    }
                    result.Status = eResultStatus.eInfomation;
                    result.Text = Properties.Resources.MESSAGE_EXCLUDE_SYSTEMFILE;
                    return false;
            }

            // Any classification not named in the switch counts as supported.
            return true;
        }

        /// <summary>
        /// 差分があるかを比較する
        /// </summary>
        /// <param name="lastwritetime"></param>
        /// <returns></returns>
        public bool IsDifference(string lastwritetime)
        {
            //初期化前or初回の時は差分無しにしない
            if (string.IsNullOrEmpty(lastwritetime))
            {
                return true;
            }

            //ファイルプロパティが一致しているか
            if(FileProperty.IsDifference(lastwritetime))
            {
                // The checks run in order, and the first one that reports a change returns true. A
                // false result needs the file properties, the checkout record and the read-only
                // flag all to agree.
                return true;
            }

            //searchmanager独自プロパティが一致しているか
            string mgrpath = SrcPath + Properties.Resources.SEARCHMGR_EXTNAME;
            // The record file sits at SrcPath with SEARCHMGR_EXTNAME appended. When it exists, its
            // last-write time is compared with what CsMgrProperty holds. When it is gone but the
            // held state still says checked out, the held state is out of date and a refresh is
            // reported.
            if (Common.FileIO.IsExists(mgrpath))
            {
                //更新時刻による比較
                string mgrlastwrite;
                Common.FileIO.GetLastWriteTime(mgrpath, out mgrlastwrite);
                if (CsMgrProperty.IsDifference(mgrlastwrite))
                {
                    return true;
                }
            }
            else
            {
                //チェックアウトプロパティが付いてたら更新が必要
                if (IsCheckout)
                {
                    return true;
                }
            }

            //読み取り専用かの比較
            if(IsReadOnly != Common.FileIO.IsReadOnly(SrcPath))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 親に対しての更新情報
        /// </summary>
        public override bool Updated
        {
            set
            {
                // Updated only passes the value on to the parent. On an item with no parent the
                // value is dropped. The command finally blocks set it to true to flag the parent.
                if (Parent == null)
                {
                    return;
                }
                Parent.Updated = value;
            }
        }

        /// <summary>
        /// 保持しているプロパティの破棄
        /// </summary>
        public override void ClearData()
        {
            // ClearData empties all three managers. Load must follow to fill them again, as the
            // command finally blocks do.
            FileProperty.Clear();
            OfficeProperty.Clear();
            CsMgrProperty.Clear();
        }

        /// <summary>
        /// 保持している更新時刻の破棄
        /// </summary>
        public override void ClearLastWriteTime()
        {
            // Only stored times are dropped. Rename calls this after the paths change so that
            // times read from the old path are not kept.
            FileProperty.ClearLastWriteTime();
            OfficeProperty.ClearLastWriteTime();
            CsMgrProperty.ClearLastWriteTime();
        }

        /// <summary>
        /// プロパティの再取得
        /// </summary>
        /// <returns>true：成功、false：失敗</returns>
        public bool Load()
        {
            try
            {
                // Each load is assigned before the results are combined, so all three run even
                // when an earlier one fails. The result is true if any one succeeds. An exception
                // gives false and leaves any manager loaded before it as it was.
                bool ret1 = FileProperty.Load(SrcPath);
                bool ret2 = OfficeProperty.Load(SrcPath);
                bool ret3 = CsMgrProperty.Load(SrcPath);

                return ret1 || ret2 || ret3;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// プロパティを指定して値を返す
        /// </summary>
        /// <param name="propname">プロパティ名</param>
        public override string GetProperty(string propname)
        {
            //ファイル名プロパティはどのプロパティか
            if (string.Compare(propname, Properties.Resources.FILEPROP_FILENAME, true) == 0)
            {
                //名前プロパティを取得する
                return Name;
            }

            // A file-name request is answered by Name, so its fallback to the base name applies.
            // Any other name is sent to the manager chosen by Common.Utility.GetPropertyType. A
            // property that manager lacks, or a type outside the three, yields an empty string.
            switch (Common.Utility.GetPropertyType(propname))
            {
                case ePropertyType.eFile:
                    Property fileprop = FileProperty.GetProperty(propname);
                    return fileprop == null ? "" : fileprop.ValueText;

                case ePropertyType.eOffice:
                    Property officeprop = OfficeProperty.GetProperty(propname);
                    return officeprop == null ? "" : officeprop.ValueText;

                case ePropertyType.eCsMgr:
                    Property csmgrprop = CsMgrProperty.GetProperty(propname);
                    return csmgrprop == null ? "" : csmgrprop.ValueText;

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// 親フォルダにあるデータファイル以外のリンクファイルパスを取得する
        /// </summary>
        /// <param name="srcfolder">比較対象を取得するフォルダ。真：数値ファイルを取得、偽：作業ファイルを取得</param>
        public override List<string> GetLinkExtFileList(bool srcfolder)
        {
            // For every FileLinkList entry whose Ext equals this file's extension (ignoring case),
            // the same path with the extension changed to the entry's LinkExt is added if that
            // file exists. Several matching entries add several paths, and two entries with the
            // same LinkExt add the same path twice. The list is empty when nothing matches.
            List<string> linkPathList = new List<string>();
            //対象の拡張子を取得
            string linkExt = Common.Utility.GetExtension(srcfolder ? SrcPath : WorkPath);

            //リンクファイルを取得
            foreach (LINKEXT ext in MainForm.SystemSetting.FileLinkList)
            {
                if (string.Compare(linkExt, ext.Ext, true) == 0)
                {
                    string path = Common.Utility.GetChangeExtensionPath(srcfolder ? SrcPath : WorkPath, ext.LinkExt);
                    if (Common.FileIO.IsExists(path))
                    {
                        linkPathList.Add(path);
                    }

                }
            }

            return linkPathList;
        }

        /// <summary>
        /// ファイルアプリケーションで開く
        /// </summary>
        /// <param name="src">真：管理フォルダにあるファイルを、偽：作業ファイルを開く</param>
        public override bool Open(bool src)
        {
            // InitResult runs first, so the checks below start from a fresh result.
            InitResult();

            if (IsInvalid)
            {
                // An invalid item is refused with an error dialog. The message is formatted with
                // an empty argument.
                Dialog.MessageTaskDialog.ShowErrorMessage(MainForm.Instance, string.Format(Properties.Resources.MESSAGE_ERROR_EXECMGRDATA, ""));
                return false;
            }

            if (!src && !IsWorkFolder)
            {
                // Asking for the working copy outside a work folder is refused before any path is
                // resolved.
                Dialog.MessageTaskDialog.ShowErrorMessage(MainForm.Instance, string.Format(Properties.Resources.MESSAGE_ERROR_NOTWORKFOLDER, ""));
                return false;
            }

            // GetRealPath(true) gives the file in the management folder, and GetRealPath(false)
            // gives the working file.
            string path = GetRealPath(src);

            //関連付けアプリケーションで開いてみる
            try
            {
                //ファイルを開くプロセスを起動
                System.Diagnostics.Process.Start(path);
            }
            catch
            {
                //ファイルを開くことができなかった場合は、関連付け画面を開く
                try
                {
                    // When opening with the associated program throws, the Windows "Open with"
                    // dialog is started instead. It runs rundll32 with the OpenAs_RunDLL entry of
                    // shell32.dll from the system folder. Any exception from the first attempt is
                    // swallowed. Only a SystemException from this second start is reported, as an
                    // error result plus a dialog.
                    System.Diagnostics.Process.Start("rundll32.exe", string.Format("{0},OpenAs_RunDLL {1}", Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.System), "shell32.dll"), path));
                }
                catch (SystemException e)
                {
                    result.Status = eResultStatus.eError;
                    result.Text = e.Message;
                    Dialog.MessageTaskDialog.ShowErrorMessage(MainForm.Instance, e.Message);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// ファイルが所属しているフォルダを開く
        /// </summary>
        /// <param name="src">真：管理フォルダにあるファイルを、偽：作業ファイルを開く</param>
        public override bool OpenFolder(bool src)
        {
            InitResult();

            if (IsInvalid)
            {
                Dialog.MessageTaskDialog.ShowErrorMessage(MainForm.Instance, string.Format(Properties.Resources.MESSAGE_ERROR_EXECMGRDATA, ""));
                return false;
            }

            if (!src && !IsWorkFolder)
            {
                Dialog.MessageTaskDialog.ShowErrorMessage(MainForm.Instance, string.Format(Properties.Resources.MESSAGE_ERROR_NOTWORKFOLDER, ""));
                return false;
            }

            try
            {
                // Any SystemException from opening Explorer becomes an error result, a dialog and
                // false.
                Common.FileIO.OpenExplorer(GetRealPath(src));
                return true;
            }
            catch (SystemException e)
            {
                result.Status = eResultStatus.eError;
                result.Text = e.Message;
                Dialog.MessageTaskDialog.ShowErrorMessage(MainForm.Instance, e.Message);
                return false;
            }
        }

        /// <summary>
        /// ダウンロード
        /// </summary>
        /// <returns>画面側に返す.false:中断する、true:続ける</returns>
        public override bool Download()
        {
            // InitResult leaves the status at none. Every branch below that sets an information
            // status also stops the final copy, because the copy runs only while the status is
            // still none.
            InitResult();

            //対象外は処理無しで成功で終了
            if (!IsSupported())
            {
                // Unsupported items are left untouched and the batch continues. IsSupported may
                // already have put an information message in result.
                return true;
            }

            //ファイルが存在しないなら終了
            if (!Exists)
            {
                // A missing source is an error for this item, but true is returned so the batch
                // moves on to the next item.
                result.Status = eResultStatus.eError;
                result.Text = string.Format(Properties.Resources.MESSAGE_NOTEXISTS_FILE, "");
                return true;
            }

            //作業ファイルが存在するならかぶせるかどうか
            if (Common.FileIO.IsExists(WorkPath))
            {
                // The two last-write times are compared as strings. The order they give matches
                // time order only if GetLastWriteTime returns strings that sort by time.
                string srcLastWrite;
                string workLastWrite;
                //更新時刻を取得する
                Common.FileIO.GetLastWriteTime(SrcPath, out srcLastWrite);
                Common.FileIO.GetLastWriteTime(WorkPath, out workLastWrite);

                //チェックアウトしているときはダウンロードしない。
                if (IsCheckoutMySelf)
                {
                    // When the user holds the checkout, the existing working file is never
                    // overwritten by a download, whatever the times.
                    result.Status = eResultStatus.eInfomation;
                    result.Text = Properties.Resources.MESSAGE_INFO_SKIP_CHECKOUT;
                    return true;
                }

                //新しい作業ファイルが存在する場合
                if (srcLastWrite.CompareTo(workLastWrite) < 0)
                {
                    //この質問をスキップする指定がされているか
                    if (!TempSetting.LaterDate.ApplyAllItem)
                    {
                        //作業ファイルを直す中断するか確認する
                        OverwriteResult ret = Dialog.MessageTaskDialog.ShowWorkFileOverwriteMessage(MainForm.Instance, WorkPath, Common.eCommandType.eDownload, false);
                        // The question is asked only while no apply-to-all answer is stored. Abort
                        // returns false to stop the whole batch. Any other answer is kept in
                        // TempSetting.LaterDate, and once ApplyAllItem is set, later items reuse
                        // that Option without asking.
                        if (ret.Option == OverwriteResult.eOverwriteOption.eAbort)
                        {
                            return false;
                        }

                        TempSetting.LaterDate.Option = ret.Option;
                        TempSetting.LaterDate.ApplyAllItem = ret.ApplyAllItem;
                    }

                    // Overwrite leaves the status at none so the copy runs. Not-overwrite sets an
                    // information status, which blocks the copy but still reaches the read-only
                    // step and the success text. Any other option skips the item entirely.
                    switch (TempSetting.LaterDate.Option)
                    {
                        case OverwriteResult.eOverwriteOption.eOverwrite:
                            break;

                        case OverwriteResult.eOverwriteOption.eNotOverwrite:
                            result.Status = eResultStatus.eInfomation;
                            result.Text = Properties.Resources.MESSAGE_INFO_SKIP_NEWFILE;
                            break;

                        default:
                            result.Status = eResultStatus.eInfomation;
                            result.Text = Properties.Resources.MESSAGE_INFO_USERSKIP;
                            return true;
                    }
                }
                else if (srcLastWrite.CompareTo(workLastWrite) == 0)//更新日時が同じなら作業ファルは弄らない
                {
                    // With equal times the copy is skipped. The read-only setting is still
                    // applied, and the check further down keeps the success text from being
                    // appended.
                    result.Status = eResultStatus.eInfomation;
                    result.Text = Properties.Resources.MESSAGE_INFO_SKIP_UPDATETIME;
                }
                else if(!Common.FileIO.IsReadOnly(WorkPath))//読み取り専用なら弄らない
                {
                    //この質問をスキップする指定がされているか
                    if (!TempSetting.Writable.ApplyAllItem)
                    {
                        //作業ファイルを直す中断するか確認する
                        OverwriteResult ret = Dialog.MessageTaskDialog.ShowWorkFileOverwriteMessage(MainForm.Instance, WorkPath, Common.eCommandType.eDownload, true);
                        // This question is reached only when the working file is older than the
                        // source and writable. An older read-only working file gets no question
                        // and is overwritten by the copy below. Abort again stops the batch.
                        if (ret.Option == OverwriteResult.eOverwriteOption.eAbort)
                        {
                            return false;
                        }

                        // Answers here are stored in TempSetting.Writable, apart from the
                        // newer-file answers. Checkout and Checkin use this slot too.
                        TempSetting.Writable.Option = ret.Option;
                        TempSetting.Writable.ApplyAllItem = ret.ApplyAllItem;
                    }

                    // The three outcomes match the newer-file switch above, with the writable skip
                    // message instead.
                    switch (TempSetting.Writable.Option)
                    {
                        case OverwriteResult.eOverwriteOption.eOverwrite:
                            break;

                        case OverwriteResult.eOverwriteOption.eNotOverwrite:
                            result.Status = eResultStatus.eInfomation;
                            result.Text = Properties.Resources.MESSAGE_INFO_SKIP_WRITABLE;
                            break;

                        default:
                            result.Status = eResultStatus.eInfomation;
                            result.Text = Properties.Resources.MESSAGE_INFO_USERSKIP;
                            return true;
                    }
                }
            }

            //ごっそりコピーする。
            string error;
            //作業ファイルを上書する指定がされているか
            if (result.Status == eResultStatus.eNone)
            {
                // The source is copied to the working side. Unlike a missing source, a copy
                // failure returns false and stops the batch.
                if (!Common.FileIO.Copy(SrcPath, GetRealPath(false), out error))
                {
                    result.Status = eResultStatus.eError;
                    result.Text = error;
                    return false;
                }
            }

            //読み取り専用設定なら設定する
            if (!Common.FileIO.SetReadOnly(WorkPath, MainForm.UserSetting.Readonly, out error))
            {
                // The user's Readonly setting is applied to the working file even when the copy
                // was skipped for equal times or a not-overwrite answer. A failure here stops the
                // batch.
                result.Status = eResultStatus.eError;
                result.Text = error;
                return false;
            }

            //その他が成功で、成功でも警告でも無い場合は成功をセット
            if (Result.Status != eResultStatus.eSuccess
                && Result.Status != eResultStatus.eWarning)
            {
                // A status still at none becomes success. An information status keeps its kind and
                // gets the download text appended, so after a not-overwrite answer the text is the
                // newer-file skip message followed by the success message.
                if (Result.Status == eResultStatus.eNone)
                {
                    result.Status = eResultStatus.eSuccess;
                }

                // The equal-time skip is the one case that keeps only its own text.
                if (result.Text != Properties.Resources.MESSAGE_INFO_SKIP_UPDATETIME)
                {
                    result.Text += Properties.Resources.MESSAGE_SUCCESS_DOWNLOAD;
                }
            }

            return true;
        }

        /// <summary>
        /// チェックアウト
        /// </summary>
        /// <returns>画面側に返す.false:中断する、true:続ける</returns>
        public override bool Checkout()
        {
            // The whole body sits in try/finally. Whichever way the method leaves, the finally
            // clears and reloads every property and flags the parent. An exception becomes an
            // error result and false.
            try
            {
                InitResult();

                //対象外は処理無しで成功で終了
                if (!IsSupported())
                {
                    // IsSupported may have set an information message. The finally still reloads
                    // this item.
                    return true;
                }

                //各プロパティを再読み込み
                CsMgrProperty.Load(SrcPath);

                //チェックアウト状態の場合
                if (IsCheckout)
                {
                    //自身がチェックアウトしている場合
                    if (IsCheckoutMySelf)
                    {
                        //作業ファイルが存在する場合、ダウンロードを中断して成功で終了
                        if (Common.FileIO.IsExists(WorkPath))
                        {
                            // When the user already holds the checkout and a working file exists,
                            // nothing is copied or written. Without a working file, control goes
                            // on to the normal checkout steps below. A checkout held by someone
                            // else goes straight to Download.
                            result.Status = eResultStatus.eInfomation;
                            result.Text = Properties.Resources.MESSAGE_INFO_SKIP_CHECKOUT;
                            return true;
                        }
                    }
                    else
                    {
                        //他人のチェックアウトがあるならダウンロードのみ行って終了
                        return Download();
                    }
                }
                else if (Common.FileIO.IsReadOnly(SrcPath))//チェックアウトされていなくても読み取り専用なら、ダウンロードモードにへんこう
                {
                    // A source that is read-only but not checked out is handled like one checked
                    // out by someone else. The warning is set, then Download runs and its return
                    // value is passed back.
                    result.Status = eResultStatus.eWarning;
                    result.Text = Properties.Resources.MESSAGE_INFO_SKIP_READONLY;
                    return Download();
                }

                //ファイルが存在しないなら終了
                if (!Exists)
                {
                    // A missing source is an error, but true lets the batch continue.
                    result.Status = eResultStatus.eError;
                    result.Text = string.Format(Properties.Resources.MESSAGE_NOTEXISTS_FILE, "");
                    return true;
                }

                //コピー設定かどうか
                bool copy = false;
                // The working file is copied only when the user's Copy setting is on. Otherwise
                // checkout only records the owner and leaves the working file as it is.
                if (MainForm.UserSetting.Copy)
                {
                    copy = true;

                    //作業ファイルが存在するなら
                    if (Common.FileIO.IsExists(WorkPath))
                    {
                        string srcLastWrite;
                        string workLastWrite;
                        //更新時刻を取得する
                        Common.FileIO.GetLastWriteTime(SrcPath, out srcLastWrite);
                        Common.FileIO.GetLastWriteTime(WorkPath, out workLastWrite);

                        //新しい作業ファイルが存在するなら
                        if (srcLastWrite.CompareTo(workLastWrite) < 0)
                        {
                            //この質問をスキップする指定がされているか
                            if (!TempSetting.LaterDate.ApplyAllItem)
                            {
                                //作業ファイルを直す中断するか確認する
                                OverwriteResult ret = Dialog.MessageTaskDialog.ShowWorkFileOverwriteMessage(MainForm.Instance, WorkPath, Common.eCommandType.eCheckout, false);
                                // This matches Download's newer-file question, shown with the
                                // checkout command type. Both commands store into
                                // TempSetting.LaterDate, so an apply-to-all answer given in one is
                                // reused by the other while it stays set.
                                if (ret.Option == OverwriteResult.eOverwriteOption.eAbort)
                                {
                                    return false;
                                }

                                TempSetting.LaterDate.Option = ret.Option;
                                TempSetting.LaterDate.ApplyAllItem = ret.ApplyAllItem;
                            }

                            // As in Download, not-overwrite clears copy here, so the newer
                            // working file is kept.
                            switch (TempSetting.LaterDate.Option)
                            {
                                // Only the text is set here. The status is set to information
                                // later, in the no-copy branch.
                                case OverwriteResult.eOverwriteOption.eNotOverwrite:
                                    result.Text = Properties.Resources.MESSAGE_INFO_SKIP_NEWFILE;
                                    copy = false;
                                    break;

                                case OverwriteResult.eOverwriteOption.eOverwrite:
                                    copy = true;
                                    break;

                                // Any other option leaves the working file alone. Unlike in
                                // Download, the checkout itself still goes ahead.
                                default:
                                    copy = false;
                                    break;
                            }
                        }
                        else if (!Common.FileIO.IsReadOnly(WorkPath))//書き込み可能な作業ファイルなら上書きするか確認する
                        {
                            //この質問をスキップする指定がされているか
                            if (!TempSetting.Writable.ApplyAllItem)
                            {
                                //作業ファイルを直す中断するか確認する
                                OverwriteResult ret = Dialog.MessageTaskDialog.ShowWorkFileOverwriteMessage(MainForm.Instance, WorkPath, Common.eCommandType.eDownload, true);
                                // Equal times also land in this branch, because they are not less
                                // than zero. A writable working file with the same time as the
                                // source is therefore still asked about. If overwrite is chosen,
                                // the equal-time check below then skips the copy.
                                if (ret.Option == OverwriteResult.eOverwriteOption.eAbort)
                                {
                                    return false;
                                }

                                TempSetting.Writable.Option = ret.Option;
                                TempSetting.Writable.ApplyAllItem = ret.ApplyAllItem;
                            }

                            switch (TempSetting.Writable.Option)
                            {
                                case OverwriteResult.eOverwriteOption.eNotOverwrite:
                                    result.Text = Properties.Resources.MESSAGE_INFO_SKIP_WRITABLE;
                                    copy = false;
                                    break;

                                case OverwriteResult.eOverwriteOption.eOverwrite:
                                    copy = true;
                                    break;

                                // Any other answer keeps the working file, and the checkout
                                // continues.
                                default:
                                    copy = false;
                                    break;
                            }
                        }
                    }
                }

                //ごっそりコピーする。
                string error;

                //コピー設定のチェックなどがあるなら、作業ファイルをコピーする
                if (copy)
                {
                    //更新時刻が同じであればコピーしない
                    string srcLastWrite;
                    string workLastWrite;
                    // Both times are read again. The copy is skipped only when both reads succeed
                    // and the strings match exactly. If either read fails, the copy goes ahead.
                    if (Common.FileIO.GetLastWriteTime(SrcPath, out srcLastWrite)
                        && Common.FileIO.GetLastWriteTime(WorkPath, out workLastWrite)
                        && srcLastWrite == workLastWrite)
                    {
                        // Equal times give an information status. The success text is still
                        // appended after it below.
                        result.Status = eResultStatus.eInfomation;
                        result.Text = Properties.Resources.MESSAGE_INFO_SKIP_UPDATETIME;
                    }
                    else if (!Common.FileIO.Copy(SrcPath, GetRealPath(false), out error))
                    {
                        // A failed copy stops the batch before any checkout record is written.
                        result.Status = eResultStatus.eError;
                        result.Text = error;
                        return false;
                    }
                }
                else
                {
                    // With no copy, an info status is set, so the success text below is appended
                    // to any skip message already set.
                    result.Status = eResultStatus.eInfomation;
                }

                // The checkout is recorded as this machine's name, the current user name and the
                // checkout comment, then saved next to the source. IsCheckoutMySelf later reads
                // this record.
                CsMgrProperty.GetProperty(Properties.Resources.SEARCHMGR_CHECKOUTPC).Value = System.Environment.MachineName;
                CsMgrProperty.GetProperty(Properties.Resources.SEARCHMGR_CHECKOUTUSER).Value = System.Environment.UserName;
                CsMgrProperty.GetProperty(Properties.Resources.SEARCHMGR_COMMENT).Value = MainForm.UserSetting.Comment_Checkout;
                if (!CsMgrProperty.Save(SrcPath, out error))
                {
                    result.Status = eResultStatus.eError;
                    result.Text = error;
                    return false;
                }
                // The working file is always made writable here, whatever the user's Readonly
                // setting, so it can be edited while checked out.
                if (!Common.FileIO.SetReadOnly(WorkPath, false, out error))
                {
                    result.Status = eResultStatus.eError;
                    result.Text = error;
                    return false;
                }

                // With ChangeReadOnlyCheckout on, the source is marked read-only. Checkin and
                // CancelCheckout clear read-only on the source before their own checks.
                if (MainForm.SystemSetting.ChangeReadOnlyCheckout && !Common.FileIO.SetAttributes(SrcPath, FileAttributes.ReadOnly, out error))
                {
                    result.Status = eResultStatus.eError;
                    result.Text = error;
                    return false;
                }

                //その他が成功で、成功でも警告でも無い場合は成功をセット
                if (Result.Status != eResultStatus.eSuccess
                    && Result.Status != eResultStatus.eWarning)
                {
                    // A status still at none becomes success. Information statuses keep their
                    // kind, and the checkout text is appended after any skip message.
                    if (Result.Status == eResultStatus.eNone)
                    {
                        result.Status = eResultStatus.eSuccess;
                    }
                    result.Text += Properties.Resources.MESSAGE_SUCCESS_CHECKOUT;
                }

                return true;
            }
            catch (Exception e)
            {
                result.Status = eResultStatus.eError;
                result.Text = e.Message;
                return false;
            }
            finally
            {
                // The record is reloaded from disk after every outcome, so IsCheckout and the view
                // show what was actually saved.
                ClearData();
                Load();
                Updated = true;
            }
        }

        /// <summary>
        /// チェックイン
        /// </summary>
        /// <returns>画面側に返す.false:中断する、true:続ける</returns>
        public override bool Checkin()
        {
            try
            {
                InitResult();

                //対象外は処理無しで成功で終了
                if (!IsSupported())
                {
                    // Unsupported items return true, and the finally still reloads the item.
                    return true;
                }

                //各プロパティを再読み込み
                CsMgrProperty.Load(SrcPath);

                string error;
                // The ownership checks run only when the source exists. Without a source they are
                // skipped, and the working file is copied in below as a new source.
                if (Exists)
                {
                    //作成した管理ファイルは読み取り専用でなくても保存できるため、
                    //読み取り専用を外してから判定する。
                    if (!Common.FileIO.SetReadOnly(SrcPath, false, out error))
                    {
                        result.Status = eResultStatus.eError;
                        result.Text = error;
                        return false;
                    }

                    //チェックアウトしていないなら終了
                    if (!IsCheckout)
                    {
                        // An item that is not checked out is skipped with a warning, and the batch
                        // continues.
                        result.Status = eResultStatus.eWarning;
                        result.Text = Properties.Resources.MESSAGE_INFO_SKIP_NOTCHECKOUT;
                        return true;
                    }

                    //他人がチェックアウトしているなら終了
                    if (!IsCheckoutMySelf)
                    {
                        // A checkout held by someone else is never checked in by this user.
                        result.Status = eResultStatus.eWarning;
                        result.Text = Properties.Resources.MESSAGE_INFO_SKIP_CHECKOUTOTHER;
                        return true;
                    }

                    //読み取り専用が付与されているなら終了
                    if (Common.FileIO.IsReadOnly(SrcPath))
                    {
                        result.Status = eResultStatus.eWarning;
                        result.Text = Properties.Resources.MESSAGE_INFO_SKIP_READONLY;
                        return true;
                    }
                }

                //作業ファイルが存在しないならNG
                if (!Common.FileIO.IsExists(WorkPath))
                {
                    // A missing working file is an error for this item, but true lets the batch
                    // continue.
                    result.Status = eResultStatus.eError;
                    result.Text = string.Format(Properties.Resources.MESSAGE_NOTEXISTS_FILE, "");
                    return true;
                }

                string srcLastWrite;
                string workLastWrite;
                //更新時刻を取得する
                Common.FileIO.GetLastWriteTime(SrcPath, out srcLastWrite);
                Common.FileIO.GetLastWriteTime(WorkPath, out workLastWrite);

                //管理ファイルの方が新しい場合
                if (workLastWrite.CompareTo(srcLastWrite) < 0)
                {
                    //この質問をスキップする指定がされているか
                    if (!TempSetting.Writable.ApplyAllItem)
                    {
                        //管理ファイルを直す中断するか確認する
                        OverwriteResult ret = Dialog.MessageTaskDialog.ShowSrcFileOverwriteMessage(MainForm.Instance, WorkPath);
                        // A source newer than the working file triggers this question. The answer
                        // is stored in TempSetting.Writable, the slot Download and Checkout use
                        // for their writable question, so an apply-to-all answer given there is
                        // reused here.
                        if (ret.Option == OverwriteResult.eOverwriteOption.eAbort)
                        {
                            return false;
                        }

                        TempSetting.Writable.Option = ret.Option;
                        TempSetting.Writable.ApplyAllItem = ret.ApplyAllItem;
                    }

                    switch (TempSetting.Writable.Option)
                    {
                        // Both overwrite and not-overwrite go on to copy the working file over the
                        // source. Not-overwrite only changes the message.
                        case OverwriteResult.eOverwriteOption.eOverwrite:
                            break;

                        //作業ファイルはそのままチェックインする
                        case OverwriteResult.eOverwriteOption.eNotOverwrite:
                            result.Text = Properties.Resources.MESSAGE_INFO_SKIP_NEWFILE;
                            break;

                        default:
                            result.Status = eResultStatus.eInfomation;
                            // Any other answer skips the item, leaving the source and the record
                            // unchanged apart from the reload in the finally.
                            return true;
                    }
                }

                // The copy runs when either time read fails or the times differ. With equal times
                // the copy and the image refresh are skipped, but the checkout record is still
                // updated below.
                if (!Common.FileIO.GetLastWriteTime(SrcPath, out srcLastWrite)
                    || !Common.FileIO.GetLastWriteTime(WorkPath, out workLastWrite)
                    || srcLastWrite != workLastWrite)
                {
                    //ごっそりコピーする。
                    if (!Common.FileIO.Copy(WorkPath, GetRealPath(true), out error))
                    {
                        // A failed copy stops the batch and leaves the checkout record as it was.
                        result.Status = eResultStatus.eError;
                        result.Text = error;
                        return false;
                    }

                    //読み取り専用解除
                    if (Common.FileIO.IsReadOnly(SrcPath) && !Common.FileIO.SetReadOnly(SrcPath, false, out error))
                    {
                        // If the source is read-only after the copy, the flag is removed, and a
                        // failure to do so stops the batch.
                        result.Status = eResultStatus.eError;
                        result.Text = error;
                        return false;
                    }

                    //アイコンの更新
                    FileImage icon = MainForm.ManageData.GetIcon(SrcPath);
                    // The icon and thumbnail for the source are rebuilt only when they are found
                    // and load. Otherwise they are left alone without any error.
                    if (icon != null && icon.Load())
                    {
                        icon.Save();
                    }
                    //サムネイルの更新
                    FileImage thumbnail = MainForm.ManageData.GetThumbnail(SrcPath, MainForm.Instance.GetThumbnailType());
                    if (thumbnail != null && thumbnail.Load())
                    {
                        thumbnail.Save();
                    }
                }

                //チェックアウトのチェック状態に応じて値をセットし保存する
                if (MainForm.UserSetting.KeepCheckout)
                {
                    //つかっている状態だから値は保持しておく
                    CsMgrProperty.GetProperty(Properties.Resources.SEARCHMGR_CHECKOUTPC).Value = System.Environment.MachineName;
                    CsMgrProperty.GetProperty(Properties.Resources.SEARCHMGR_CHECKOUTUSER).Value = System.Environment.UserName;
                    CsMgrProperty.GetProperty(Properties.Resources.SEARCHMGR_COMMENT).Value = MainForm.UserSetting.Comment_Checkin;
                    // With KeepCheckout, the record is rewritten with this machine, this user and
                    // the check-in comment, so the file stays checked out to the user.
                    if (!CsMgrProperty.Save(SrcPath, out error))
                    {
                        result.Status = eResultStatus.eError;
                        result.Text = error;
                        return false;
                    }
                }
                else if (MainForm.SystemSetting.ShowCheckinComment)
                {
                    //値はクリアしておいて、コメントだけ保持する
                    CsMgrProperty.GetProperty(Properties.Resources.SEARCHMGR_CHECKOUTPC).Value = string.Empty;
                    // Without KeepCheckout but with check-in comments shown, the machine and user
                    // fields are emptied while the check-in comment is kept in the saved record.
                    CsMgrProperty.GetProperty(Properties.Resources.SEARCHMGR_CHECKOUTUSER).Value = string.Empty;
                    CsMgrProperty.GetProperty(Properties.Resources.SEARCHMGR_COMMENT).Value = MainForm.UserSetting.Comment_Checkin;
                    if (!CsMgrProperty.Save(SrcPath, out error))
                    {
                        result.Status = eResultStatus.eError;
                        result.Text = error;
                        return false;
                    }
                }
                else
                {
                    //管理ファイル削除
                    if (!CsMgrProperty.Delete(SrcPath, out error))
                    {
                        // Otherwise the record file is deleted outright.
                        result.Status = eResultStatus.eError;
                        result.Text = error;
                        return false;
                    }
                }

                //作業ファイルに読み取りを付ける
                if (!MainForm.UserSetting.KeepCheckout
                    && !Common.FileIO.SetReadOnly(WorkPath, true, out error))
                {
                    // The working file becomes read-only only when the checkout is not kept. With
                    // KeepCheckout it stays writable.
                    result.Status = eResultStatus.eError;
                    result.Text = error;
                    return false;
                }

                //その他が成功で、成功でも警告でも無い場合は成功をセット
                if (Result.Status != eResultStatus.eSuccess
                    && Result.Status != eResultStatus.eWarning)
                {
                    if (Result.Status == eResultStatus.eNone)
                    {
                        // A status still at none becomes success. Information statuses keep their
                        // kind.
                        result.Status = eResultStatus.eSuccess;
                    }
                    // After the not-overwrite choice, only its skip message is shown and no success
                    // text is added.
                    if (result.Text != Properties.Resources.MESSAGE_INFO_SKIP_NEWFILE)
                    {
                        result.Text += Properties.Resources.MESSAGE_SUCCESS_CHECKIN;
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                result.Status = eResultStatus.eError;
                result.Text = e.Message;
                return false;
            }
            finally
            {
                // As in Checkout, the item is reloaded and the parent flagged after every outcome.
                ClearData();
                Load();
                Updated = true;
            }
        }

        /// <summary>
        /// チェックアウトのキャンセル
        /// </summary>
        /// <returns>画面側に返す.false:中断する、true:続ける</returns>
        public override bool CancelCheckout()
        {
            try
            {
                InitResult();

                //対象外は処理無しで成功で終了
                if (!IsSupported())
                {
                    // Unsupported items return true, and the finally still reloads the item.
                    return true;
                }

                //ファイルがなければNG
                if (!Exists)
                {
                    result.Status = eResultStatus.eError;
                    result.Text = string.Format(Properties.Resources.MESSAGE_NOTEXISTS_FILE, "");
                    // A missing source is an error, but true lets the batch continue.
                    return true;
                }

                //作成した管理ファイルは読み取り専用でなくても保存できるため、
                //読み取り専用を外してから判定する。
                string error;
                // Read-only is cleared before the record is reloaded and checked. The cancel
                // continues whether or not this succeeds.
                Common.FileIO.SetReadOnly(SrcPath, false, out error);
                //各プロパティを再読み込み
                CsMgrProperty.Load(SrcPath);

                //チェックアウトしていないなら終了
                if (!IsCheckout)
                {
                    result.Status = eResultStatus.eWarning;
                    result.Text = Properties.Resources.MESSAGE_INFO_SKIP_NOTCHECKOUT;
                    // An item that is not checked out is skipped with a warning.
                    return true;
                }

                //他人がチェックアウトしているなら終了
                if (!IsCheckoutMySelf)
                {
                    result.Status = eResultStatus.eWarning;
                    result.Text = Properties.Resources.MESSAGE_INFO_SKIP_CHECKOUTOTHER;
                    // Only the user's own checkout can be cancelled.
                    return true;
                }

                //チェックアウトのチェック状態に応じて値をセットし保存する
                if (MainForm.SystemSetting.ShowCheckinComment)
                {
                    //値はクリアしておく
                    CsMgrProperty.GetProperty(Properties.Resources.SEARCHMGR_CHECKOUTPC).Value = string.Empty;
                    CsMgrProperty.GetProperty(Properties.Resources.SEARCHMGR_CHECKOUTUSER).Value = string.Empty;
                    CsMgrProperty.GetProperty(Properties.Resources.SEARCHMGR_COMMENT).Value = string.Empty;
                    // With check-in comments shown, all three fields, the comment included, are
                    // emptied and saved instead of the record being deleted. A cancel never
                    // touches the working file.
                    if (!CsMgrProperty.Save(SrcPath, out error))
                    {
                        result.Status = eResultStatus.eError;
                        result.Text = error;
                        return false;
                    }
                }
                else
                {
                    //管理ファイル削除
                    if (!CsMgrProperty.Delete(SrcPath, out error))
                    {
                        // Otherwise the record file is deleted. A failure here stops the batch.
                        result.Status = eResultStatus.eError;
                        result.Text = error;
                        return false;
                    }
                }


                //その他が成功で、成功でも警告でも無い場合は成功をセット
                if (Result.Status != eResultStatus.eSuccess
                    && Result.Status != eResultStatus.eWarning)
                {
                    if (Result.Status == eResultStatus.eNone)
                    {
                        result.Status = eResultStatus.eSuccess;
                    }
                    // The cancel text is appended after any text already set.
                    result.Text += Properties.Resources.MESSAGE_SUCCESS_CANCELCHECKOUT;
                }

                return true;
            }
            catch (Exception e)
            {
                result.Status = eResultStatus.eError;
                result.Text = e.Message;
                return false;
            }
            finally
            {
                ClearData();
                Load();
                Updated = true;
            }
        }

        /// <summary>
        /// 名称変更
        /// </summary>
        /// <param name="newname">変更後</param>
        /// <param name="withUsedFile">関連付けファイルも含めて操作するか</param>
        /// <returns>true：成功、false：失敗</returns>
        public override bool Rename(string newname, bool withUsedFile)
        {
            // Rename is not a batch command: every refusal below returns false.
            InitResult();

            //プロパティ再取得
            CsMgrProperty.Load(SrcPath);
            //チェックアウトしているならNG
            if (IsCheckout == true)
            {
                // Checked-out and read-only sources return false without setting any result.
                return false;
            }

            //読み取りのみなら変更NG
            if (Common.FileIO.IsReadOnly(SrcPath))
            {
                return false;
            }

            //ファイル名入力
            if (newname.Length == 0)
            {
                // An empty name is refused before any path is built.
                result.Status = eResultStatus.eError;
                result.Text = Properties.Resources.MESSAGE_FAILED_FILENAME;
                return false;
            }

            // The new path is built from the parent's source path, so Parent must be non-null
            // here. An empty combined path counts as invalid.
            string newpath = Common.Utility.CombinePath(Parent.SrcPath, newname);
            if (newpath.Length == 0)
            {
                result.Status = eResultStatus.eError;
                result.Text = Properties.Resources.MESSAGE_FAILED_FILEPATH;
                return false;
            }

            // The comparison is case-sensitive. The same path is refused, but a name that differs
            // only in letter case counts as different and goes on to the move.
            if (string.Compare(SrcPath, newpath) == 0)
            {
                result.Status = eResultStatus.eError;
                result.Text = string.Format(Properties.Resources.MESSAGE_EXISTS_FILE, Parent.SrcPath, "");
                return false;
            }

            //管理フォルダのファイル名変更
            string error;
            // Only the source file is moved here. The working path is only worked out again below.
            if (!Common.FileIO.Move(SrcPath, newpath, out error))
            {
                result.Status = eResultStatus.eError;
                result.Text = error;
                return false;
            }

            string srcpath;
            string workpath;
            //拡張子の変更によりフォルダ形式が変わる場合があるため、それをパスの計算に挟み込む
            if (MainForm.SystemSetting.GetFolderPath(newpath, out srcpath, out workpath))
            {
                // GetFolderPath may assign different source and working paths for the new name.
                // When it returns false, the stored paths are left unchanged.
                this.srcpath = srcpath;
                this.workpath = workpath;
            }

            //更新時刻破棄
            ClearLastWriteTime();
            //プロパティ再取得
            if (!Load())
            {
                //失敗したからデータ破棄
                ClearData();
            }

            //アイコンの更新
            FileImage icon = MainForm.ManageData.GetIcon(SrcPath);
            if (icon != null && icon.Load())
            {
                icon.Save();
            }
            //サムネイルの更新
            FileImage thumbnail = MainForm.ManageData.GetThumbnail(SrcPath, MainForm.Instance.GetThumbnailType());
            if (thumbnail != null && thumbnail.Load())
            {
                thumbnail.Save();
            }

            // True is returned even when the reload failed and the data was cleared.
            return true;
        }

        /// <summary>
        /// 削除
        /// </summary>
        /// <returns>true：成功、false：失敗</returns>
        public override bool Delete()
        {
            InitResult();

            //チェックアウトしているならNG
            CsMgrProperty.Load(SrcPath);
            // Unlike Rename, a checked-out file is skipped with a warning and true, so a batch
            // delete continues.
            if (IsCheckout == true)
            {
                result.Status = eResultStatus.eWarning;
                result.Text = Properties.Resources.MESSAGE_INFO_SKIP_CHECKOUT;
                return true;
            }

            //読み取りのみなら変更NG
            if (IsReadOnly)
            {
                // The read-only test uses the stored attribute property, falling back to the file
                // only when none is held.
                result.Status = eResultStatus.eWarning;
                result.Text = Properties.Resources.MESSAGE_INFO_SKIP_READONLY;
                return true;
            }

            string error;
            //ファイル削除
            if (!Common.FileIO.Delete(SrcPath, out error))
            {
                // The source is deleted before the record. If the record deletion then fails, the
                // source is already gone.
                result.Status = eResultStatus.eError;
                result.Text = error;
                return false;
            }
            //管理ファイル削除
            if (!CsMgrProperty.Delete(SrcPath, out error))
            {
                result.Status = eResultStatus.eError;
                result.Text = error;
                return false;
            }

            //その他が成功で、成功でも警告でも無い場合は成功をセット
            if (Result.Status != eResultStatus.eSuccess
                && Result.Status != eResultStatus.eWarning)
            {
                if (Result.Status == eResultStatus.eNone)
                {
                    result.Status = eResultStatus.eSuccess;
                }
                // A status still at none becomes success, and the delete text is appended.
                result.Text += Properties.Resources.MESSAGE_SUCCESS_DELETE;
            }

            return true;
        }

        /// <summary>
        /// プロパティを表示する
        /// </summary>
        /// <returns></returns>
        public override bool ShowProperty()
        {
            InitResult();

            // The panel path is set before the property tab is shown, and the result is always
            // true.
            MainForm.Instance.SetPanelPath(SrcPath);
            MainForm.Instance.ShowPropertyTabPage();

            return true;
        }
    }
}
