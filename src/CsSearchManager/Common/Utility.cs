/*
 * Static helpers used across the application: word packing, DPI scaling, path comparison and
 * composition, cache and settings file locations, property type and name mapping, wildcard
 * matching, message boxes and dialogs, registry values and file size text. The path helpers build
 * on each other: IsParentPath walks upward with GetParentPath, and every cache path is derived
 * from GetPropertyCachePath by changing its extension. Several methods read the shared
 * MainForm.Instance and MainForm.SystemSetting, and the message box methods move themselves onto
 * MainForm.Instance's thread before showing. Many helpers catch exceptions and return an empty
 * string, false or null instead of throwing.
 */
using System;
using System.IO;
using System.Reflection;
using System.Drawing;
using System.Diagnostics;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text.RegularExpressions;

using CsSearchManager.ManageData;
using WinForms = System.Windows.Forms;
using Win32 = Microsoft.Win32;

namespace CsSearchManager.Common
{
	public static class Utility
	{
		/// <summary>
		/// SearchManager HKEY_CURRENT_USER
		/// </summary>
		private const string HKCUSearchManager = @"HKEY_CURRENT_USER\Software\ZALLEVEL\SearchManager";
		/// <summary>
		/// 上位ワードの取得
		/// </summary>
		/// <param name="Number"></param>
		/// <returns></returns>
		public static ushort HiWord(uint Number)
		{
			// Shifts the upper 16 bits down and masks them, so 0x12345678 gives 0x1234.
			return (ushort)((Number >> 16) & 0xffff);
		}
		/// <summary>
		/// 下位ワードの取得
		/// </summary>
		/// <param name="Number"></param>
		/// <returns></returns>
		public static ushort LoWord(uint Number)
		{
			// Keeps only the lower 16 bits, so 0x12345678 gives 0x5678.
			return (ushort)(Number & 0xffff);
		}
		/// <summary>
		/// 上位ワードと下位ワードを合わせたダブルワードを返す
		/// </summary>
		/// <param name="LoWord"></param>
		/// <param name="HiWord"></param>
		/// <returns></returns>
		public static uint MakeDWord(ushort LoWord, ushort HiWord)
		{
			// The inverse of LoWord and HiWord: MakeDWord(0x5678, 0x1234) gives 0x12345678.
			return (uint)LoWord + (((uint)HiWord) << 16);
		}
		/// <summary>
		/// システムのDPI値を考慮した値を返す
		/// </summary>
		/// <param name="value">長さの値(ピクセル)</param>
		/// <returns>長さの値(考慮した結果のピクセル)</returns>
		public static int ConvertLengthForSystemDpi(int value)
		{
			// Before the main form exists there is no Graphics to read DPI from, so the value is
			// returned unscaled.
			if (MainForm.Instance == null) {
				return value;
			} else {
				using (Graphics gfx = MainForm.Instance.CreateGraphics()) {
					// Scales against the 96 DPI baseline and adds 0.5 before the int cast
					// truncates, which rounds positive values to nearest; at 144 DPI a value of 10
					// becomes 10 * 1.5 + 0.5 = 15.5, then 15.
					return (int)((value) * (gfx.DpiX / 96d) + 0.5);
				}
			}
		}
		/// <summary>
		/// 指定したパスの終わりが未セパレータかをチェックする
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public static string Add_LastSeparator(string path)
		{
			// Trims any number of trailing separators and appends exactly one, so "C:\a\\" and
			// "C:\a" both become "C:\a\"; an empty string becomes a lone separator.
			return path.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
		}
		/// <summary>
		/// 指定した2つのパス文字列を合成する
		/// </summary>
		/// <param name="path1"></param>
		/// <param name="path2"></param>
		/// <returns></returns>
		public static string CombinePath(string path1, string path2)
		{
			try {
				// Backslashes are stripped from both ends of the second part so Path.Combine never
				// sees it as rooted by a leading "\"; "\sub\" becomes "sub".
				string f = path2.Trim('\\');
				if (string.IsNullOrEmpty(f)) {
					// When the second part is empty or only backslashes, the first path is
					// returned unchanged.
					return path1;
				}
				// Forces exactly one separator after the first part, so "C:\dir\" and "sub" give
				// "C:\dir\sub"; a null argument throws and ends in the empty-string return below.
				return Path.Combine(path1.TrimEnd('\\')+@"\", f);
			} catch (Exception) {
				return "";
			}
		}
		/// <summary>
		/// 指定したパスがルートパスなのかを判定する
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public static bool IsRootPath(string path)
		{
			try {
				if (string.IsNullOrEmpty(path)) {
					return false;
				}
				return Path.IsPathRooted(path);
			} catch (Exception) {
				return false;
			}
		}
		/// <summary>
		/// 指定した2つのパスが同一なのかをチェックする
		/// </summary>
		/// <param name="path1"></param>
		/// <param name="path2"></param>
		/// <returns></returns>
		public static bool IsEqualPath(string path1, string path2)
		{
			// Mapped remote drives are converted to UNC form first so a drive-letter path and its
			// UNC equivalent compare as equal.
			if (CsSearchCoreEx.Utility.IsRemoteDrive(path1)) {
					path1 = CsSearchCoreEx.Utility.ConvertRemoteDriveToUNC(path1);
			}
			if (CsSearchCoreEx.Utility.IsRemoteDrive(path2)) {
					path2 = CsSearchCoreEx.Utility.ConvertRemoteDriveToUNC(path2);
			}
			string a = path1.TrimEnd('\\');
			string b = path2.TrimEnd('\\');
			
			// Trailing backslashes are ignored and the comparison is case-insensitive, so "C:\A\"
			// equals "c:\a".
			int i = string.Compare(a, b, true);
			return i == 0;
		}
		/// <summary>
		/// 指定した親の子なのかをチェックする
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="child"></param>
		/// <returns></returns>
		public static bool IsParentPath(string parent, string child)
		{
			if (CsSearchCoreEx.Utility.IsRemoteDrive(parent)) {
					parent = CsSearchCoreEx.Utility.ConvertRemoteDriveToUNC(parent);
			}
			if (CsSearchCoreEx.Utility.IsRemoteDrive(child)) {
					child = CsSearchCoreEx.Utility.ConvertRemoteDriveToUNC(child);
			}
			if (parent != null) {
				parent = parent.TrimEnd('\\');
			}
			// Walks the child path upward one level at a time until it matches the parent or runs
			// out; for parent "C:\a" and child "C:\a\b\c.txt" the loop checks "C:\a\b\c.txt", then
			// "C:\a\b", then matches "C:\a". A child equal to the parent also returns true.
			while(!string.IsNullOrEmpty(child)) {
				child = child.TrimEnd('\\');
				if (String.Compare(child, parent, true) == 0) {
					return true;
				}
				// For a root such as "C:\" Path.GetDirectoryName yields null, which ends the loop
				// through the IsNullOrEmpty test.
				child = Utility.GetParentPath(child);
			}
			return false;
		}
		/// <summary>
		/// キャッシュフォルダのパスを取得する
		/// </summary>
		/// <returns></returns>
		public static string GetCacheFolder()
		{
			// The cache folder is a fixed subfolder of the user's temp directory; this only builds
			// the path and does not create the folder.
			return Utility.CombinePath(Path.GetTempPath(), "SearchManager");
		}
		/// <summary>
		/// プロパティのキャッシュファイルのパスを取得する
		/// </summary>
		/// <param name="key">CSVファイルのパス</param>
		/// <returns></returns>
		public static string GetPropertyCachePath(string key)
		{
			try {
				string folderpath = Utility.GetCacheFolder();
				if (string.IsNullOrEmpty(folderpath)) {
					return "";
				}

				// The key is hashed to MD5 hex so any CSV path maps to a fixed-length name usable
				// as a file name; the same key always gives the same cache file.
				string cachefile = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(key, "md5");
				if (string.IsNullOrEmpty(cachefile)) {
					return "";
				}
				// The hash is lowercased so the file name does not depend on the hex case the
				// hashing call returns.
				string filename = string.Format("{0}.prop_cache", cachefile.ToLower());
				if (string.IsNullOrEmpty(filename)) {
					return "";
				}
				return Utility.CombinePath(folderpath, filename);
			} catch (Exception) {
				return "";
			}
		}
		/// <summary>
		/// アイコンイメージリストのキャッシュファイルのパスを取得する
		/// </summary>
		/// <param name="key">CSVファイルのパス</param>
		/// <returns></returns>
		public static string GetImageListCachePath(string key)
		{
			// Path.ChangeExtension replaces the ".prop_cache" ending, so every cache file for one
			// key shares the same hash stem; if the property path failed and came back empty, this
			// returns empty as well.
			return Utility.GetChangeExtensionPath(GetPropertyCachePath(key), ".imglst_cache");
		}
		/// <summary>
		/// 拡大アイコンファイルのキャッシュファイルのパスを取得する
		/// </summary>
		/// <param name="key">CSVファイルのパス</param>
		/// <returns></returns>
		public static string GetIconCachePath(string key)
		{
			return Utility.GetChangeExtensionPath(GetPropertyCachePath(key), ".icon_cache");
		}
		/// <summary>
		/// サムネイルのキャッシュファイルのパスを取得する
		/// </summary>
		/// <param name="key">CSVファイルのパス</param>
		/// <returns></returns>
		public static string GetThumbnailCachePath(string key)
		{
			// The new extension contains a dot, so the result is "<hash>.thumb_cache.mdb".
			return GetChangeExtensionPath(GetPropertyCachePath(key), ".thumb_cache.mdb");
		}
		
		/// <summary>
		/// AIDBOX.dllのパスを返す
		/// </summary>
		/// <returns></returns>
		public static string GetAIDBOXDLLPath()
		{
			// Resolves the DLL next to the running executable.
			return Utility.CombinePath(Utility.GetParentPath(Application.ExecutablePath), "AIDBOX.dll");
		}
		/// <summary>
		/// デフォルトシステム設定ファイルのパスを返す
		/// </summary>
		/// <returns></returns>
		public static string GetDefaultSystemSettingPath()
		{
			// Each default settings path is a fixed file under the local application data folder;
			// nothing here checks that it exists.
			return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\Andor\SearchManager\SystemSetting.xml";
		}
		/// <summary>
		/// デフォルトユーザー設定ファイルのパスを返す
		/// </summary>
		/// <returns></returns>
		public static string GetDefaultUserSettingPath()
		{
			return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\Andor\SearchManager\UserSetting.config";
		}
		/// <summary>
		/// デフォルト拡張プロパティ設定ファイルのパスを返す
		/// </summary>
		/// <returns></returns>
		public static string GetDefaultExtPropSettingPath()
		{
			return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\Andor\SearchManager\ExtPropSetting.xml";
		}
		/// <summary>
		/// デフォルトリスト表示設定ファイルのパスを返す
		/// </summary>
		/// <returns></returns>
		public static string GetDefaultListViewSettingPath()
		{
			return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\Andor\SearchManager\ListViewSetting.xml";
		}
		/// <summary>
		/// フィルタ設定ファイルのパスを返す
		/// </summary>
		/// <returns></returns>
		public static string GetDefaultFilterSettingPath()
		{
			return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\Andor\SearchManager\FilterSetting.xml";
		}

		/// <summary>
		/// 名前を返す
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public static string GetName(string path)
		{
			try {
				if (string.IsNullOrEmpty(path)) {
					return "";
				}
				return Path.GetFileName(path);
			} catch(Exception) {
			}
			return "";
		}
		/// <summary>
		/// 拡張子を返す
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public static string GetExtension(string path)
		{
			try {
				if (string.IsNullOrEmpty(path)) {
					return "";
				}
				return Path.GetExtension(path);
			} catch(Exception) {
			}
			return "";
		}
		/// <summary>
		/// 親フォルダのパスを返す
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public static string GetParentPath(string path)
		{
			try {
				if (string.IsNullOrEmpty(path)) {
					return "";
				}
				// Returns null rather than "" for a root such as "C:\", because that is what
				// Path.GetDirectoryName returns.
				return Path.GetDirectoryName(path);
			} catch(Exception) {
			}
			return "";
		}
		/// <summary>
		/// 指定ファイルの拡張子を変更したパスを返す
		/// </summary>
		/// <param name="path"></param>
		/// <param name="newext"></param>
		/// <returns></returns>
		public static string GetChangeExtensionPath(string path, string newext)
		{
			try {
				// An empty path or extension yields "" instead of a path, which lets failed inputs
				// from the cache path methods pass through as empty.
				if (string.IsNullOrEmpty(path) || string.IsNullOrEmpty(newext)) {
					return "";
				}
				return Path.ChangeExtension(path, newext);
			} catch(Exception) {
			}
			return "";
		}

		/// <summary>
		/// プロパティの型タイプを返す
		/// </summary>
		/// <param name="propobj"></param>
		/// <returns></returns>
		public static ePropertyValueType PropertyObjectToType(object propobj)
		{
			if (propobj == null) {
				return ePropertyValueType.ePDDT_STRING;
			} else {
				// Types are matched exactly, so values such as long or double fall through to the
				// string type.
				if (propobj.GetType() == typeof(string)) {
					return ePropertyValueType.ePDDT_STRING;
				} else if (propobj.GetType() == typeof(int)) {
					return ePropertyValueType.ePDDT_NUMBER;
				} else if (propobj.GetType() == typeof(decimal)) {
					return ePropertyValueType.ePDDT_NUMBER;
				} else if (propobj.GetType() == typeof(bool)) {
					return ePropertyValueType.ePDDT_BOOLEAN;
				} else if (propobj.GetType() == typeof(DateTime)) {
					return ePropertyValueType.ePDDT_DATETIME;
				} else {
					return ePropertyValueType.ePDDT_STRING;
				}
			}
		}
		/// <summary>
		/// プロパティの値をテキストに変換する
		/// </summary>
		/// <param name="propobj"></param>
		/// <returns></returns>
		public static string PropertyObjectToText(object propobj)
		{
			if (propobj == null) {
				return "";
			}
			// Numbers take the default branch and are rendered with their own ToString.
			switch (Utility.PropertyObjectToType(propobj)) {
				case ePropertyValueType.ePDDT_BOOLEAN:
					if ((bool)propobj == false) {
						return Properties.Resources.TEXT_NO;
					} else {
						return Properties.Resources.TEXT_YES;
					}
				case ePropertyValueType.ePDDT_DATETIME:
					// In a custom format "/" is the culture's date separator, so the output
					// follows the current culture.
					return ((DateTime)propobj).ToString("yyyy/MM/dd");
				case ePropertyValueType.ePDDT_STRING:
				default:
					return propobj.ToString();
			}
		}
		/// <summary>
		/// プロパティの値の型表示名を返す
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		public static string PropertyTypeToText(ePropertyValueType type)
		{
			// Unknown values fall back to the string label, matching PropertyTextToType, which
			// maps any unrecognized label back to the string type.
			switch(type) {
				case ePropertyValueType.ePDDT_NUMBER:
					return Properties.Resources.TEXT_PROPTYPE_NUMBER;
				case ePropertyValueType.ePDDT_BOOLEAN:
					return Properties.Resources.TEXT_PROPTYPE_BOOLEAN;
				case ePropertyValueType.ePDDT_DATETIME:
					return Properties.Resources.TEXT_PROPTYPE_DATETIME;
				case ePropertyValueType.ePDDT_STRING:
				default:
					return Properties.Resources.TEXT_PROPTYPE_STRING;
			}
		}
		/// <summary>
		/// プロパティの値の型表示名から型を返す
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public static ePropertyValueType PropertyTextToType(string text)
		{
			// Reverses PropertyTypeToText by comparing against the same resource strings; empty or
			// unrecognized text gives the string type.
			if (string.IsNullOrEmpty(text)) {
				return ePropertyValueType.ePDDT_STRING;
			} else {
				if(text == Properties.Resources.TEXT_PROPTYPE_STRING) {
					return ePropertyValueType.ePDDT_STRING;
				} else if(text == Properties.Resources.TEXT_PROPTYPE_NUMBER) {
					return ePropertyValueType.ePDDT_NUMBER;
				} else if(text == Properties.Resources.TEXT_PROPTYPE_BOOLEAN) {
					return ePropertyValueType.ePDDT_BOOLEAN;
				} else if(text == Properties.Resources.TEXT_PROPTYPE_DATETIME) {
					return ePropertyValueType.ePDDT_DATETIME;
				} else {
					return ePropertyValueType.ePDDT_STRING;
				}
			}
		}
		
		/// <summary>
		/// 指定したフォルダの配下かをチェックする
		/// </summary>
		/// <param name="folderpath">チェックフォルダのパス</param>
		/// <param name="check_path">チェック対象のパス</param>
		/// <returns></returns>
		public static bool IsChildPath(string folderpath, string check_path)
		{
			if (string.IsNullOrEmpty(folderpath) || string.IsNullOrEmpty(check_path)) {
				return false;
			}
			if (CsSearchCoreEx.Utility.IsRemoteDrive(folderpath)) {
				folderpath = CsSearchCoreEx.Utility.ConvertRemoteDriveToUNC(folderpath);
			}
			if (CsSearchCoreEx.Utility.IsRemoteDrive(check_path)) {
				check_path = CsSearchCoreEx.Utility.ConvertRemoteDriveToUNC(check_path);
			}
			// Both paths are lowercased and given one trailing backslash so a prefix match only
			// succeeds on whole folder names: "c:\a\" is a prefix of "c:\a\b\" but not of
			// "c:\ab\". A path equal to the folder also counts as a child.
			folderpath = folderpath.ToLower().TrimEnd('\\')+"\\";
			check_path = check_path.ToLower().TrimEnd('\\')+"\\";
			return (check_path.IndexOf(folderpath) == 0);
		}
		/// <summary>
		/// ファイルが存在するプロパティかをチェックする
		/// </summary>
		/// <param name="canonicalname"></param>
		/// <returns></returns>
		public static bool IsExistsProperty(string canonicalname)
		{
			// The property kind decides which source is checked: system file properties ask
			// FileIO.SystemProperty, the other two kinds look the name up in the lists held by
			// MainForm.SystemSetting.
			ePropertyType type = Utility.GetPropertyType(canonicalname);
			switch (type) {
				case ePropertyType.eFile:
					return FileIO.SystemProperty.IsExistProperty(canonicalname);
				case ePropertyType.eOffice:
					foreach (string s in MainForm.SystemSetting.OfficePropList) {
						if (canonicalname == s) {
							return true;
						}
					}
					return false;
				case ePropertyType.eCsMgr:
					foreach (string s in MainForm.SystemSetting.CsMgrPropList) {
						if (canonicalname == s) {
							return true;
						}
					}
					return false;
				default:
					return false;
			}
		}
		/// <summary>
		/// プロパティ種別を返す
		/// </summary>
		/// <param name="canonicalname"></param>
		/// <returns></returns>
		public static ePropertyType GetPropertyType(string canonicalname)
		{
			// The order of tests matters: "*" is always a file property, a name with the
			// SEARCHMGR_FORMAT prefix is always this application's own kind, a known system
			// property is a file property, and anything else is treated as an Office property.
			if (canonicalname == "*") {
				return ePropertyType.eFile;
			}
			if (canonicalname.StartsWith(CsSearchManager.Properties.Resources.SEARCHMGR_FORMAT)) {
				return ePropertyType.eCsMgr;
			}
			if (FileIO.SystemProperty.IsExistProperty(canonicalname)) {
				return ePropertyType.eFile;
			}
			return ePropertyType.eOffice;
		}
		/// <summary>
		/// プロパティの正式名から画面表示用の名称を返す
		/// </summary>
		/// <param name="canonicalname"></param>
		/// <returns></returns>
		public static string GetDisplayPropertyName(string canonicalname)
		{
			switch (Utility.GetPropertyType(canonicalname)) {
				case ePropertyType.eFile:
					return FileIO.SystemProperty.GetDisplayName(canonicalname);
				case ePropertyType.eOffice:
					return canonicalname;
				case ePropertyType.eCsMgr:
					// Three fixed names get their own display text; any other name reaching this
					// branch has the SEARCHMGR_FORMAT prefix, so the prefix is cut off and the
					// rest is shown.
					if (canonicalname == CsSearchManager.Properties.Resources.SEARCHMGR_CHECKOUTPC) {
						return CsSearchManager.Properties.Resources.SEARCHMGR_DISP_CHECKOUTPC;
					} else if (canonicalname == CsSearchManager.Properties.Resources.SEARCHMGR_CHECKOUTUSER) {
						return CsSearchManager.Properties.Resources.SEARCHMGR_DISP_CHECKOUTUSER;
					} else if (canonicalname == CsSearchManager.Properties.Resources.SEARCHMGR_COMMENT) {
						return CsSearchManager.Properties.Resources.SEARCHMGR_DISP_COMMENT;
					} else if (canonicalname.IndexOf(CsSearchManager.Properties.Resources.SEARCHMGR_FORMAT) == 0) {
						return canonicalname.Substring(CsSearchManager.Properties.Resources.SEARCHMGR_FORMAT.Length);
					}
					return "";
				default:
					return "";
			}
		}
		/// <summary>
		/// Regex用に文字列を変換する
		/// </summary>
		/// <param name="match"></param>
		/// <returns></returns>
		private static string MatchEvaluator_WildCard(Match match) {
			// Called once for each single-character match from IsMatchTextPattern, so each match
			// value is exactly one character.
			if (match.Value == "?") {
				return ".";
			} else if (match.Value == "*") {
				return ".*";
			} else {
				return Regex.Escape(match.Value);
			}
		}
		/// <summary>
		/// 指定文字列が比較文字列に一致するのかをチェックする(ワイルドカード使用)
		/// </summary>
		/// <param name="text"></param>
		/// <param name="pattern"></param>
		/// <returns></returns>
		public static bool IsMatchTextPattern(string text, string pattern)
		{
			if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(pattern)) {
				return false;
			}
			// Lowercasing both sides makes the wildcard match case-insensitive.
			text = text.ToLower();
			pattern = pattern.ToLower();
			
			// Regex "." visits every character except a newline and the evaluator rewrites each
			// one: "?" becomes ".", "*" becomes ".*", and everything else is escaped as a literal.
			// The result is anchored, so it must match the whole text. For example, "a*c"
			// becomes "a.*c", which matches "abc" but not "xabcx".
			string reg_pattern = Regex.Replace(pattern, ".", new MatchEvaluator(Utility.MatchEvaluator_WildCard));
			if (string.IsNullOrEmpty(reg_pattern)) {
				return false;
			}
			return Regex.IsMatch(text, "^" + reg_pattern + "$");
		}
		/// <summary>
		/// カーソルをセットする
		/// </summary>
		/// <param name="chengecursor"></param>
		/// <returns></returns>
		public static Cursor SetCursor(Cursor chengecursor)
		{
			// The previous cursor is returned so the caller can restore it afterwards.
			Cursor oldcursor = Cursor.Current;
			Cursor.Current = chengecursor;
			return oldcursor;
		}
		/// <summary>
		/// ShowWarningMessageのデリゲート
		/// </summary>
		private delegate void ShowWarningMessageDelegate(IWin32Window owner, string message);
		/// <summary>
		/// SHowErrorMessageのデリゲート
		/// </summary>
		private delegate void ShowErrorMessageDelegate(IWin32Window owner, string message);
		/// <summary>
		/// ShowInfomationMessageのデリゲート
		/// </summary>
		private delegate void ShowInfomationMessageDelegate(IWin32Window owner, string message);
		/// <summary>
		/// ShowQuestionMessageのデリゲート
		/// </summary>
		private delegate bool ShowQuestionMessageDelegate(IWin32Window owner, string message);
		/// <summary>
		/// ShowQuestionMessageDefaultNoのデリゲート
		/// </summary>
		private delegate bool ShowQuestionMessageDelegateDefaultNo(IWin32Window owner, string message);
		/// <summary>
		/// Warningのメッセージボックスを表示する
		/// </summary>
		/// <param name="owner"></param>
		/// <param name="message"></param>
		public static void ShowWarningMessage(IWin32Window owner, string message)
		{
			// When called from a worker thread, the same method is re-invoked on the main form's
			// UI thread, and Invoke waits for the box to close before returning.
			if (MainForm.Instance.InvokeRequired) {
				MainForm.Instance.Invoke(new ShowWarningMessageDelegate(ShowWarningMessage), new object[]{owner, message});
				return;
			}
			MessageBox.Show(owner, message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
		/// <summary>
		/// Errorのメッセージボックスを表示する
		/// </summary>
		/// <param name="owner"></param>
		/// <param name="message"></param>
		public static void ShowErrorMessage(IWin32Window owner, string message)
		{
			if (MainForm.Instance.InvokeRequired) {
				MainForm.Instance.Invoke(new ShowErrorMessageDelegate(ShowErrorMessage), new object[]{owner, message});
				return;
			}
			MessageBox.Show(owner, message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
		/// <summary>
		/// Infomationのメッセージボックスを表示する
		/// </summary>
		/// <param name="owner"></param>
		/// <param name="message"></param>
		public static void ShowInfomationMessage(IWin32Window owner, string message)
		{
			if (MainForm.Instance.InvokeRequired) {
				MainForm.Instance.Invoke(new ShowInfomationMessageDelegate(ShowInfomationMessage), new object[]{owner, message});
				return;
			}
			MessageBox.Show(owner, message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
		/// <summary>
		/// 質問のメッセージボックスを表示する(Yes=true)
		/// </summary>
		/// <param name="owner"></param>
		/// <param name="message"></param>
		public static bool ShowQuestionMessage(IWin32Window owner, string message)
		{
			if (MainForm.Instance.InvokeRequired) {
				// Invoke returns the re-invoked method's result as an object, so it is unboxed
				// back to bool.
				return (bool)MainForm.Instance.Invoke(new ShowQuestionMessageDelegate(ShowQuestionMessage), new object[]{owner, message});
			}
			return (MessageBox.Show(owner, message, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes);
		}
		/// <summary>
		/// 質問のメッセージボックスを表示する(YesNoデフォルトNo、Yes=true)
		/// </summary>
		/// <param name="owner"></param>
		/// <param name="message"></param>
		/// <returns></returns>
		public static bool ShowQuestionMessageDefaultNo(IWin32Window owner, string message)
		{
			if (MainForm.Instance.InvokeRequired) {
				return (bool)MainForm.Instance.Invoke(new ShowQuestionMessageDelegateDefaultNo(ShowQuestionMessageDefaultNo), new object[]{owner, message});
			}
			// Button2 makes No the default, so pressing Enter answers No.
			return (MessageBox.Show(owner, message, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes);
		}
		/// <summary>
		/// マネージャファイルの検索メッセージを表示し、検索を実行を行う
		/// </summary>
		/// <param name="owner"></param>
		/// <param name="filepath"></param>
		/// <param name="search_srcfolder"></param>
		/// <param name="findfilelist"></param>
		/// <returns></returns>
		public static bool ShowFindFileMessage(IWin32Window owner, string filepath, bool search_srcfolder, out List<string> findfilelist)
		{
			// The list is created first so the out parameter is non-null on every return path.
			findfilelist = new List<string>();
			if (string.IsNullOrEmpty(filepath)) {
				return false;
			}
			string s_type = (search_srcfolder) ? CsSearchManager.Properties.Resources.TEXT_SRCFOLDER : CsSearchManager.Properties.Resources.TEXT_WORKFOLDER;
			// When the file already exists, an extra sentence built around the folder kind is
			// inserted into the prompt; otherwise that slot is empty.
			string s_exists = (FileIO.IsExists(filepath)) ? string.Format(CsSearchManager.Properties.Resources.MESSAGE_FIND_MGRFILE_EXISTFILE, s_type) : "";
			
			bool b = Utility.ShowQuestionMessage(owner, string.Format(CsSearchManager.Properties.Resources.MESSAGE_FIND_MGRFILE, s_type, filepath, s_exists));
			// Declining the prompt still returns true with an empty list; false is only returned
			// for an empty path or a failed search.
			if (b == true) {
				Cursor oldcursor = Utility.SetCursor(Cursors.WaitCursor);
				// The search is by file name only, in the source or work folders depending on
				// search_srcfolder.
				if (FolderIO.FindManagementFiles(Utility.GetName(filepath), search_srcfolder, out findfilelist) == false) {
					return false;
				}
				Utility.SetCursor(oldcursor);
				
				// A search that ran but found nothing reports an error to the user while still
				// returning true.
				if (findfilelist.Count == 0) {
					Utility.ShowErrorMessage(owner, string.Format(CsSearchManager.Properties.Resources.MESSAGE_NOTFIND_MGRFILE, filepath, s_type));
				}
			}
			return true;
		}
		/// <summary>
		/// ファイルを開くUIを表示させる
		/// </summary>
		/// <param name="owner">親の画面</param>
		/// <param name="title">タイトル</param>
		/// <param name="folderpath">初期パス</param>
		/// <param name="filter">表示拡張子(xxx.doc|yyy.xls)</param>
		/// <param name="checkexists">存在チェックの有無</param>
		/// <param name="singleselect">単一選択の可否</param>
		/// <param name="filepathlist">選択したファイルパスのリスト</param>
		/// <returns>戻る値(True=OK,false=NG)</returns>
		public static bool ShowFileDialog(IWin32Window owner, string title, string folderpath, string filter, bool checkexists, bool singleselect, out List<string> filepathlist)
		{
			filepathlist = new List<string>();
			string msg;
			// The start folder is created beforehand so the dialog can open in it; if creation
			// fails the error is shown and the dialog still opens.
			if (FolderIO.CreateFolder(folderpath, out msg) == false) {
				Utility.ShowErrorMessage(MainForm.Instance, msg);
			}
			try {
				using(OpenFileDialog dlg = new OpenFileDialog()) {
					dlg.FileName = "";
					// An empty start path falls back to the desktop.
					dlg.InitialDirectory = string.IsNullOrEmpty(folderpath)?Environment.GetFolderPath(Environment.SpecialFolder.Desktop):folderpath;
					dlg.Filter = filter;
					dlg.FilterIndex = 1;
					dlg.Title = title;
					dlg.RestoreDirectory = true;
					dlg.CheckFileExists = checkexists;
					dlg.CheckPathExists = checkexists;
					// Multiselect is the inverse of singleselect.
					dlg.Multiselect = !singleselect;
					if (dlg.ShowDialog(owner) != DialogResult.OK) {
						return false;
					}
					// FileNames holds every selected path, with one entry when only one file was
					// chosen.
					filepathlist.AddRange(dlg.FileNames);
				}
				return true;
			} catch(Exception) {
			}
			return false;
		}
		/// <summary>
		/// フォルダを選択するダイアログを表示する
		/// </summary>
		/// <param name="owner"></param>
		/// <param name="title"></param>
		/// <param name="rFolderPath"></param>
		/// <returns></returns>
		public static bool ShowFolderBrowserDialog(IWin32Window owner, string title, ref string rFolderPath)
		{
			string msg;
			if (FolderIO.CreateFolder(rFolderPath, out msg) == false) {
				Utility.ShowErrorMessage(MainForm.Instance, msg);
			}
			try {
				// The selected folder is written back through rFolderPath; any exception from the
				// call is swallowed and reported as false.
				return CsSearchCoreEx.Utility.ShowFolderBrowserDialog(owner.Handle, title, ref rFolderPath);
			} catch (Exception) {
			}
			return false;
		}
		/// <summary>
		/// プロパティ画面を表示する
		/// </summary>
		/// <param name="handle">親のハンドル</param>
		/// <param name="path">対象パス</param>
		/// <returns></returns>
		public static bool ShowProperties(IntPtr handle, string path)
		{
			try {
				// Opens the shell's property sheet for a file path; exceptions become false.
				return WindowsAPI.SHObjectProperties(IntPtr.Zero, WindowsAPI.eShopObject.SHOP_FILEPATH, path, string.Empty);
			} catch (Exception) {
			}
			return false;
		}
		public static bool IsCADSUPEROption()
		{
			const string CADSUPER_NAME = "CADSUPER";
			try {
				// Reads a value from the application's key under HKEY_CURRENT_USER; a missing
				// value, a non-integer or a value of zero or less all give false, so "1" gives
				// true and "0" gives false.
				object obj = Microsoft.Win32.Registry.GetValue(Utility.HKCUSearchManager, CADSUPER_NAME, null);
				if (obj == null) {
					return false;
				}
				int i = 0;
				if (int.TryParse(obj.ToString(), out i) == false) {
					return false;
				} else {
					return (i > 0);
				}
			} catch(Exception) {
				return false;
			}
		}
		public static void SetFirstBootDate()
		{
			try {
				Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
				Version ver = assembly.GetName().Version;
				// The value name carries the major and minor version, so version 2.1 uses "init21"
				// and each such version keeps its own first-run record.
				string ekey = string.Format("init{0}{1}", ver.Major, ver.Minor);
				// The current time is stored as an OLE Automation date string passed through
				// LicExpDateFile.Ecrypt; any registry error is silently ignored.
				Win32.Registry.SetValue(GUIDkeyname(), ekey, LicExpDateFile.Ecrypt(DateTime.Now.ToOADate().ToString()));
			} catch (Exception) {
			}
		}
		public static string GetFirstBootDate()
		{
			try {
				Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
				Version ver = assembly.GetName().Version;
				string ekey = string.Format("init{0}{1}", ver.Major, ver.Minor);
				// Returns the stored string exactly as written, or null when the value is missing,
				// not a string, or the read fails.
				return Win32.Registry.GetValue(GUIDkeyname(), ekey, null) as string;
			} catch (Exception) {
				return null;
			}
		}
		public static void SetEveryTimeDate(string date)
		{
			try {
				// Stores the given date string under the value name "date" in the same GUID-based
				// key, after passing it through LicExpDateFile.Ecrypt.
				Win32.Registry.SetValue(GUIDkeyname(), "date", LicExpDateFile.Ecrypt(date));
			} catch (Exception) {
			}
		}
		public static string GetEveryTimeDate()
		{
			try {
				return Win32.Registry.GetValue(GUIDkeyname(), "date", null) as string;
			} catch (Exception) {
				return null;
			}
		}
		static string GUIDkeyname()
		{
			// Builds the key path from the assembly's GuidAttribute; doubled braces in the format
			// become literal braces, giving "...\CLSID\{guid}". If the attribute is absent this
			// throws, and the callers' catch blocks absorb it.
			Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
			System.Runtime.InteropServices.GuidAttribute guidAttribute = Attribute.GetCustomAttribute(assembly, typeof(System.Runtime.InteropServices.GuidAttribute)) as System.Runtime.InteropServices.GuidAttribute;
			string ekey = string.Format(@"HKEY_CURRENT_USER\Software\Classes\CLSID\{{{0}}}", guidAttribute.Value);
			return ekey;
		}
		public static bool IsRunFX2Process()
		{
			try {
				// Looks for a running process by name; any failure is treated as not running.
				Process[] ps = Process.GetProcessesByName("FX2");
				if (ps == null) {
					return false;
				}
				return (ps.Length > 0);
			} catch (Exception) {
			}
			return false;
		}
		
		public static string ConvertFileSizeNumToStr(string bytesize)
		{
			string[] units = new string[] { "", "K", "M", "G", "T", "P", "E", "Z", "Y" };
			int iUnitIndex = 0;
			double dNum = 0;
			if (double.TryParse(bytesize, out dNum) == false) {
				return bytesize;
			}
			// Divides by 1024 until under 1024, counting steps as the unit index; "1536" becomes
			// 1.5 with index 1, shown as "1.5 KB".
			while (dNum >= 1024.0) {
				dNum = dNum / 1024.0;
				++iUnitIndex;
			}
			// Values under 1024 keep their exact number with a byte label instead of a unit
			// suffix; input that does not parse as a number is returned unchanged.
			if (iUnitIndex == 0) {
				return string.Format("{0} バイト",dNum);
			}
			// The "0.#" format keeps at most one decimal place, and "-" stands in when the index
			// runs past the unit table.
			return string.Format("{0} {1}B",dNum.ToString("0.#"), (iUnitIndex < units.Length) ? units[iUnitIndex]:"-" );
		}

		public static string ConvertFileSizeStrToNum(string sizevalue)
		{
			string[] units = new string[] { "", "K", "M", "G", "T", "P", "E", "Z", "Y" };
			// Units are tried from largest to smallest so "KB" is tested before the bare "B"
			// suffix; "1.5 KB" becomes 1.5 * 1024 = 1536, returned as "1536.0".
			for (int i =units.Length-1; i >= 0 ; --i) {
				string s_typename = units[i]+"B";
				string s_sizevalue = sizevalue.Trim();
				if ( s_sizevalue.EndsWith(s_typename)) {
					string s_sizenum = s_sizevalue.Substring(0,s_sizevalue.Length-s_typename.Length).Trim();
					if (string.IsNullOrEmpty(s_sizenum) == false) {
						double dsizenum = 0;
						if (double.TryParse(s_sizenum, out dsizenum)) {
							// Unit index i multiplies by 1024 to the power i; plain "B" uses a
							// factor of 1.
							dsizenum = dsizenum * ((i>0)?Math.Pow(1024, i) : 1);
							return dsizenum.ToString("F1");
						}
					}
				}
			}
			// Text with no recognized suffix, or whose number fails to parse, is returned as
			// given.
			return sizevalue;
		}
		
		//除外文字コードチェック
		static char[] excludechar = {'!','"','<','>','/','_','・','+','≪','≫','@','-','$','%','&','\'','=','~','|','{','}','#','\\','#',',',';',':','^','￥','’','´','′','‘','＆','％','“','”','″','！','＊','／','＿','；','，','：','？','。','、','（','）','【','】','〈','〉','「','」','『','』','〔','〕','［','］','｛','｝','￣','＼','＠','≒','≠','`','♪','‡','†','♭','¶','§','∥','━','※','〃','＃','□','■','◆','◇','☆','★','○','●','◎','△','▽','▲','▼','↑','↓','→','←','♂','♀','卍','…','‥','√','±','≦','≧','≡','∞','∽','∝','∫','∬','∴','∵','∩','∪','∧','∨','∀','∈','∋','⊂','⊃','⊆','⊇','⇒','⇔','∂','￢','∇','⌒','°','℃','￠','￡','‰','＋','÷','－','×','*','?','┓','┛','┏','┗','┻','┳','┣','┫','╋','┐','┘','┌','└','┴','┬','├','┤','┼','┠','┨','┰','┸','┿','┝','┥','┯','┷','╂','━','┃' };
		/// <summary>
		/// Bracket and comma characters; Checksqlword tests the whole input for any of them.
		/// </summary>
		static char[] excludethesis = {'(', ')','[', ']',','};
		
		//検索文字が存在するかのチェック
		public static bool Checksqlword(string Value)
		{
			// A lone wildcard character is answered with false before any term checks.
			if (Value == "*" || Value == "?") {
				return false;
			}
			// Terms are split on both the ASCII space and the full-width space.
			string[] s_searchstrs = Value.Trim().Split(' ','　');
			foreach (string s_searchstr in s_searchstrs) {
				// A term that is empty after trimming the symbol set returns true at once: "abc
				// ##" gives true, and so does "a  b", whose double space yields an empty term.
				string s_str = s_searchstr.Trim(excludechar).Trim();
				if (s_str == "") {
					return true;
				}
				// This tests the whole input rather than the current term, so "a(b" returns true
				// at the first term; "abc" returns false.
				if (Value.IndexOfAny(excludethesis) != -1) {
					return true;
				}
			}
			return false;
		}
	}
}
