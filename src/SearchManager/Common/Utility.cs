/*
 * Static helpers for the Windows Forms app: they join and compare backslash paths, give default
 * settings file locations, turn property values and type names into display text, classify
 * property names, decide whether a file is excluded by hidden or system flags or wildcard
 * patterns, wrap file and folder dialogs, format file sizes, check search words, read the
 * clipboard drop effect and keep per-version registry values. Several members read shared state on
 * MainForm (Instance, SystemSetting, ManageData), so the main form and its settings must be set up
 * before they are called. Most helpers catch failures, write them to Trace and return an empty
 * string, false or null instead of throwing. IsParentPath walks upward with GetParentPath until it
 * returns empty at a root. IsSupported checks each file name with GetName and IsMatchTextPattern,
 * and IsMatchTextPattern rewrites a pattern one character at a time through
 * MatchEvaluator_WildCard.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Win32;
using SearchManagerDll;
using SearchManager.Properties;
using System.Media;
using Timer = System.Threading.Timer;
using SearchManager.Dialog;
using System.Text.RegularExpressions;
using SearchManager.ManageData;

namespace SearchManager.Common
{
	public static class Utility
	{
        #region const

        /// <summary>
        /// Full key path including the hive name, in the form Registry.GetValue expects;
        /// IsCADSUPEROption reads from it.
        /// </summary>
        private const string HKCUSearchManager = @"HKEY_CURRENT_USER\Software\ZALLEVEL\SearchManager";

		/// <summary>
		/// One shared, mutable instance that caps parallel loops using it at four workers at a
		/// time.
		/// </summary>
		public static ParallelOptions ParallelOption = new ParallelOptions() { MaxDegreeOfParallelism = 4 };
		/// <summary>
		/// Used by PropertyObjectToText for DateTime values; HH gives a 24-hour clock, and in .NET
		/// custom formats "/" is replaced by the current culture's date separator.
		/// </summary>
		public static string DATETIME_FORMAT = "yyyy/MM/dd HH:mm:ss";
		#endregion

		#region DWordƒŒƒxƒ‹‚Ì‘€ì
		/// ãˆÊ16ÔØ‚èo‚µUInt16’l‚É‚·‚é
		/// <summary>
		/// ãˆÊ16ÔØ‚èo‚µUInt16’l‚É‚·‚é
		/// </summary>
		/// <param name="Number"></param>
		/// <returns></returns>
		public static ushort HiWord(uint Number)
		{
			// Shifts the upper 16 bits down and masks them, e.g. 0x12345678 gives 0x1234.
			return ((ushort)((Number >> 16) & 0xffff));
		}

		/// ‰ºˆÊ16ÔØ‚èo‚µUInt16’l‚É‚·‚é
		/// <summary>
		/// ‰ºˆÊ16ÔØ‚èo‚µUInt16’l‚É‚·‚é
		/// </summary>
		/// <param name="Number"></param>
		/// <returns></returns>
		public static ushort LoWord(uint Number)
		{
			// Keeps only the lower 16 bits, e.g. 0x12345678 gives 0x5678.
			return ((ushort)(Number & 0xffff));
		}

		/// <summary>
		/// UInt16’l‚ğã\‰ºˆÊ‚©‚çˆ—‚µ‚Äã1ŒÂUINT32’l‚É‚·‚é
		/// </summary>
		/// <param name="LoWord"></param>
		/// <param name="HiWord"></param>
		/// <returns></returns>
		public static uint MakeDWord(ushort LoWord, ushort HiWord)
		{
            // Inverse of HiWord/LoWord: MakeDWord(0x5678, 0x1234) gives 0x12345678.
            return LoWord + ((UInt32)HiWord << 16);
		}
		#endregion

		#region DPI‘Î‰
		/// <summary>
		/// ƒVƒXƒeƒ€‚ÌDPI‚É‡‚í‚¹‚½’·‚³‚É•ÏŠ·‚·‚é
		/// 100%(96dpi) = 96   
		/// 125%(120dpi) = 120 : 120*1.25=150dpi 
		///                    : 150% => 150/1.25
		/// 150%(144dpi) = 144 : 144*1.50=216dpi
		///                    : 200% => 216/1.5*2  
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static int ConvertLengthForSystemDpi(int value)
		{
			// Without a main form there is no Graphics to read DPI from, so the value is returned
			// unscaled.
			if (MainForm.Instance == null) return value;

			using (var g = MainForm.Instance.CreateGraphics())
			{
				// Scales by DpiX relative to 96 and rounds half up, e.g. 10 at 144 dpi gives 10 *
				// 1.5 + 0.5 = 15.5, truncated to 15; at 120 dpi 12.5 + 0.5 gives 13.
				return (int)((value * (g.DpiX / 96d)) + 0.5);
			}
		}
		#endregion

        #region Path

        /// <summary>
        /// Ä¸½Ï°ÌßPathÓ°¯¸‚ÅÊœÊ\•ú«‚Ì‚½‚ß–öŒã‚Éô°Á¬°½¾°¸Ş•t‰Á‚·‚é
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string Add_LastSeparator(string path)
        {
            // Collapses any run of trailing separators to exactly one, e.g. "C:\a\\" becomes
            // "C:\a\"; an empty string becomes a lone separator.
            return path.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
        }

		/// Path‚ğ‚Â‚È‚®
		/// <summary>
		/// Path‚ğ‚Â‚È‚®
		/// </summary>
		/// <param name="path1"></param>
		/// <param name="path2"></param>
		/// <returns></returns>
		public static string CombinePath(string path1, string path2)
		{
			// A null argument or a failure in Path.Combine lands in the catch and yields an empty
			// string.
			try
			{
                // ‰po‚Ì‰ºˆÊƒfƒBƒŒƒNƒgƒŠ–¼‚ÌÚ“ª‚Ì\‚ªÁ‚¦‚é”»’f‚µ‚Ä‚¢‚é‚©‚çØŠO‚·B
                string str = path2.Trim('\\');
                // path2 made only of backslashes names no subfolder, so path1 comes back unchanged
                // (trailing backslash included).
                if (string.IsNullOrEmpty(str))
                {
                    return path1; //ƒtƒHƒ‹ƒ_–¼–³‚µ
                }

                // Leading backslashes on path2 were trimmed above; otherwise Path.Combine would
                // treat it as rooted and drop path1. Example: "C:\a" and "\sub\" give "C:\a\sub".
                return Path.Combine(path1.TrimEnd('\\') + @"\", str); 
            }
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
				return string.Empty;
			}
		}
		/// ‹ó”’‚«‚È‚ç@false:@’Ê’néƒpƒX
		/// Path‚¾‚Á‚½‚çtrue
		///  ‚»‚¤‚Å‚È‚¢‚È‚çfalse
		/// <summary>
		/// ’Ê’néƒpƒX‚©”‚Ì”»•Ê
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public static bool IsRootPath(string path)
		{
			try
			{
				if (string.IsNullOrEmpty(path))
					return false;

				// Path.IsPathRooted also counts "\folder" and "C:folder" as rooted, not only full
				// drive or UNC paths.
				return Path.IsPathRooted(path);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
				return false;
			}
		}

		/// path1‚Æpath2‚ª“¯‚¶‚©”¥‚¤‚©”»’è‚·‚é
		///  ‚»‚¤‚Å‚È‚¢‚È‚çfalse
		/// 
		/// <summary>
		/// path1‚Æpath2‚ª“¯‚¶‚©”¥‚¤‚©
		/// </summary>
		/// <param name="path1"></param>
		/// <param name="path2"></param>
		/// <returns></returns>
		public static bool IsEqualPath(string path1, string path2)
		{
			//“¯‚¶‚©”»’è‚ğs‚¤‚Æ‚«‚Í\‚½‚è‚Á‚ÄP‚Ì^³‚¾‚Á‚½‚çŠO‚·
			if (SearchManagerDll.Utility.IsRemoteDrive(path1))
				path1 = SearchManagerDll.Utility.ConvertRemoteDriveToUNC(path1);

			// Both sides go through ConvertRemoteDriveToUNC when IsRemoteDrive reports them, so a
			// mapped drive path and its UNC form can compare equal.
			if (SearchManagerDll.Utility.IsRemoteDrive(path2))
				path2 = SearchManagerDll.Utility.ConvertRemoteDriveToUNC(path2);

			string s1 = path1.TrimEnd('\\');
			// Comparison ignores case and trailing backslashes, so "C:\A\" equals "c:\a".
			return (string.Compare(s1, path2.TrimEnd('\\'), true) == 0);
		}

		/// parent‚Ìå‘w‚Å‚ ‚é‚©”»’è‚·‚é
		///  ‚»‚¤‚Å‚È‚¢‚È‚çfalse
		///  
		/// <summary>
		/// parent‚Ìå‘w‚©‚Ç‚¤‚©
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="child"></param>
		/// <returns></returns>
		public static bool IsParentPath(string parent, string child)
		{
			//“¯‚¶‚©”»’è‚ğs‚¤‚Æ‚«‚Í\‚½‚è‚Á‚ÄP‚Ì^³‚¾‚Á‚½‚çŠO‚·
			if (SearchManagerDll.Utility.IsRemoteDrive(parent))
				parent = SearchManagerDll.Utility.ConvertRemoteDriveToUNC(parent);

			// The same remote-drive conversion as in IsEqualPath, so the mapped and UNC spellings
			// of one folder are related.
			if (SearchManagerDll.Utility.IsRemoteDrive(child))
				child = SearchManagerDll.Utility.ConvertRemoteDriveToUNC(child);

			// A path counts as its own parent. Example: parent "C:\a", child "C:\a\b\c.txt" tests
			// "C:\a\b\c.txt", then "C:\a\b", then "C:\a" and returns true.
			while (!string.IsNullOrEmpty(child))
			{
				child = child.TrimEnd('\\');
				// Both sides are compared without trailing backslashes; the child is walked up one
				// level at a time until GetParentPath returns empty at the root.
				if (string.Compare(child, parent.TrimEnd('\\'), true) == 0)
					return true;

				//‚Á‚«‚é
				child = GetParentPath(child);
			}
			// Reached once the walk passes the root without a match.
			return false;
		}

		#endregion

		#region ‚ ‚é‚©‚à‚µ‚ê‚È‚«‚à‚Ì
		/// SearchManager.exe‚Æ“¯ˆêƒtƒHƒ‹ƒ_‚ÌAIDBOX.dll‚Ìƒpƒ‚ğİ’è
		/// <summary>
		/// SearchManager.exe‚Æ“¯‚¶ˆÊ’u‚ÌAIDBOX.dll‚Ìê
		/// </summary>
		/// <returns></returns>
		public static string GetAIDBOXDLLPath() {
			// Builds the path of the DLL named in the literal inside the folder holding the
			// running executable.
			return Utility.CombinePath(Utility.GetParentPath(Application.ExecutablePath), @"AIDBOX.dll");
		}
		/// <summary>
		/// SearchManager.logƒtƒ@ƒCƒ‹‚ÌˆÊ’u Œ^‘Ì–¼.logƒtƒ@ƒCƒ‹‚ğ•Ô‚·
		/// </summary>
		/// <returns></returns>
		public static string GetLogFilePath() {
			// The log lives in the user's temp folder and takes the product name as its file name.
			return Utility.CombinePath(Path.GetTempPath(), Application.ProductName + @".log");
		}

		/// <summary>
		/// UserSetting.config‚ÌŠù’èƒGƒ“ƒgƒŠ—p‚ÌˆÊ’u ƒpƒX+"\Andor\SearchManager\UserSetting.config"‚ğ•Ô‚·
		/// </summary>
		/// <returns></returns>
		public static string GetDefaultUserSettingPath()
		{
			// The five default setting paths share this pattern: the per-user local application
			// data folder plus a fixed relative part, joined by plain concatenation.
			return System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) +
						@"\Andor\SearchManager\UserSetting.config";
		}
		/// <summary>
		/// ExtPropSetting.xml‚Ì‚½‚ß‚ÌŠù’èƒGƒ“ƒgƒŠæ ƒpƒX+"\Andor\SearchManager\ExtPropSetting.xml"‚ğ•Ô‚·
		/// </summary>
		/// <returns></returns>
		public static string GetDefaultExtPropSettingPath()
		{
			return System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) +
						@"\Andor\SearchManager\ExtPropSetting.xml";
		}
		/// <summary>
		/// ListViewSetting.xml‚Ì‚½‚ß‚ÌŠù’èƒGƒ“ƒgƒŠæ ƒpƒX+"\Andor\SearchManager\ListViewSetting.xml"‚ğ•Ô‚·
		/// </summary>
		/// <returns></returns>
		public static string GetDefaultListViewSettingPath()
		{
			return System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) +
						@"\Andor\SearchManager\ListViewSetting.xml";
		}
		/// FilterSetting.xml‚Ì‚½‚ß‚ÌŠù’èƒGƒ“ƒgƒŠæ ƒpƒX+"\Andor\SearchManager\FilterSetting.xml"‚ğ•Ô‚·
		/// <summary>
		/// FilterSetting.xml‚Ì‚½‚ß‚ÌŠù’èƒGƒ“ƒgƒŠæ
		/// </summary>
		/// <returns></returns>
		public static string GetDefaultFilterSettingPath()
		{
			return System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) +
						@"\Andor\SearchManager\FilterSetting.xml";
		}
		/// <summary>
		/// SystemSetting.xmlの既定の位置
		/// </summary>
		/// <returns></returns>
		public static string GetDefaultSystemSettingPath()
		{
			return System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) +
						@"\Andor\SearchManager\SystemSetting.xml";
		}

		#endregion

		#region “ÁêƒgƒŒ[ƒhƒIƒtB[ƒX’è”
		/// ƒtƒ@ƒCƒ‹–¼‚ğæ‚èo‚µ‚Ä•Ô‚·‚æ
		/// <summary>
		/// ƒtƒ@ƒCƒ‹–¼‚ğæ‚èo‚·
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public static string GetName(string path)
		{
			try
			{
				if (string.IsNullOrEmpty(path))
					return string.Empty;

				// Returns the last path segment, so a path ending in a backslash yields an empty
				// string.
				return Path.GetFileName(path);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
				return string.Empty;
			}
		}

		/// ‚Ä‚·‚Æ‚ÌŠg’£q‚ğæ‚èo‚·
		/// <summary>
		/// ‚Ä‚·‚Æ‚ÌŠg’£qæ‚èo‚·
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public static string GetExtension(string path)
		{
			try
			{
				if (string.IsNullOrEmpty(path))
					return string.Empty;

				// The result includes the dot, e.g. ".txt", and is empty when there is no
				// extension.
				return Path.GetExtension(path);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
				return string.Empty;
			}
		}

		/// <summary>
		/// e‚ÌƒRƒsate‚ì
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public static string GetParentPath(string path)
		{
			try
			{
				if (string.IsNullOrEmpty(path))
					return string.Empty;

				// Example: "C:\a\b.txt" gives "C:\a".
				string dir = Path.GetDirectoryName(path);
				if (string.IsNullOrEmpty(dir))
				{
					// GetDirectoryName gives null for a root such as "C:\" and empty for a bare
					// name; the root is then tried.
					dir = Path.GetPathRoot(path);

					// A path that is its own root, such as "C:\", has no parent, so empty is
					// returned; IsParentPath relies on this to end its loop.
					if (string.IsNullOrEmpty(dir) || dir == path)
						return string.Empty;
				}
				return dir;
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
				return string.Empty;
			}
		}
		#endregion

		#region Šg’£q•ÏX
		/// Šg’£q‚ğ•ÏX
		/// <summary>
		/// Šg’£q‚ğ•ÏX
		/// </summary>
		/// <param name="path"></param>
		/// <param name="newext"></param>
		/// <returns></returns>
		public static string GetChangeExtensionPath(string path, string newext)
		{
			try
			{
				// An empty newext returns empty rather than stripping the extension.
				if (string.IsNullOrEmpty(path) || string.IsNullOrEmpty(newext))
					return string.Empty;

				// Replaces or adds the extension, e.g. ("a.txt", "bak") gives "a.bak".
				return Path.ChangeExtension(path, newext);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
				return string.Empty;
			}
		}
		#endregion

		#region Property”‚Ì—ñ‹“‡—p
		/// •¶š—ñ‚Ì‚à‚Ì‚ğo‚·ê‡@@Œ^XML‚Ì‚Æ‚«Value‚ğ•Ô‚µ‚Ä‚­‚ê‚é¤
		/// <summary>
		/// •¶š—ñ‚Ì‚à‚Ì‚ğo‚·
		/// </summary>
		/// <param name="propobj"></param>
		/// <returns></returns>
		public static ePropertyValueType PropertyObjectToType(object propobj)
		{
			// Null counts as text, matching PropertyObjectToText returning empty for it.
			if (propobj == null)
				return ePropertyValueType.ePDDT_STRING;

			if (propobj.GetType() == typeof(string))
				return ePropertyValueType.ePDDT_STRING;

			// Types are compared exactly, so only int and decimal count as numbers; long, double
			// and others fall through to string.
			if (propobj.GetType() == typeof(int) || propobj.GetType() == typeof(decimal))
				return ePropertyValueType.ePDDT_NUMBER;

			if (propobj.GetType() == typeof(bool))
				return ePropertyValueType.ePDDT_BOOLEAN;

			if (propobj.GetType() == typeof(DateTime))
				return ePropertyValueType.ePDDT_DATETIME;

			return ePropertyValueType.ePDDT_STRING;
		}

		/// Œ^XML‚Ì‚Æ‚«Value‚ğ•Ô‚µ‚Ä‚­‚ê‚é¤•¶š—ñ‚Ì‚à‚Ì‚ğo‚·ê‡
		/// <summary>
		/// Œ^XML‚Ì‚Æ‚«Value‚ğ•Ô‚·
		/// </summary>
		/// <param name="propobj"></param>
		/// <returns></returns>
		public static string PropertyObjectToText(object propobj)
		{
			if (propobj == null) return string.Empty;
			switch (PropertyObjectToType(propobj))
			{
				case ePropertyValueType.ePDDT_BOOLEAN:
					// Booleans show as the localized yes/no resource texts, not "True"/"False".
					return ((bool)propobj) == false ? Resources.TEXT_NO : Resources.TEXT_YES;
				case ePropertyValueType.ePDDT_DATETIME:
					// Dates keep their time, so text written back from the row keeps it too.
					return ((DateTime)propobj).ToString(DATETIME_FORMAT);
				case ePropertyValueType.ePDDT_STRING:
				default:
					break;
			}
			// Strings and numbers use ToString, so decimals follow the current culture.
			return propobj.ToString();
		}

		/// •¶š—ñID‚ğ—^‚¦‚é‚æ‚¥‚µI
		/// <summary>
		/// œŠO‚·‚éƒ^ƒCƒvID‚ğŠeƒ^ƒCƒvID‚É•ª‚¯‚µ‚Ä•Ô‚·
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		public static string PropertyTypeToText(ePropertyValueType type)
		{
			// Reverse of PropertyTextToType: the resource text returned here maps back to the same
			// enum value.
			switch (type)
			{
				case ePropertyValueType.ePDDT_NUMBER:
					return Resources.TEXT_PROPTYPE_NUMBER;
				case ePropertyValueType.ePDDT_BOOLEAN:
					return Resources.TEXT_PROPTYPE_BOOLEAN;
				case ePropertyValueType.ePDDT_DATETIME:
					return Resources.TEXT_PROPTYPE_DATETIME;
				case ePropertyValueType.ePDDT_STRING:
				default:
					return Resources.TEXT_PROPTYPE_STRING;
			}
		}
		/// <summary>
		/// œÚ×‚ÈŒ^‚É•ÏŠ·‚·‚é
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		public static string PropertyTypeToText(string type)
		{
			// Maps the four numeric type codes to the same texts as the enum overload; any other
			// code counts as string.
			switch (type)
			{
				case "30":
					return Resources.TEXT_PROPTYPE_STRING;
				case "3":
					return Resources.TEXT_PROPTYPE_NUMBER;
				case "11":
					return Resources.TEXT_PROPTYPE_BOOLEAN;
				case "64":
					return Resources.TEXT_PROPTYPE_DATETIME;
			}
			return Resources.TEXT_PROPTYPE_STRING;
		}

		/// •¶š—ñ‚©‚ç“ü—Í‚³‚ê‚½Œ^‚¨‚æ‚Ñƒ^ƒCƒvID‚É•ÏŠ·‚·‚é
		/// <summary>
		/// •¶š—ñ‚©‚ç“ü—Í‚³‚ê‚½Œ^‚É•ÏŠ·‚·‚é
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public static ePropertyValueType PropertyTextToType(string text)
		{
			// The text must equal one of the resource texts exactly (case-sensitive); anything
			// else, including empty, is treated as string.
			if (string.IsNullOrEmpty(text))
				return ePropertyValueType.ePDDT_STRING;

			if (text == Resources.TEXT_PROPTYPE_STRING)
				return ePropertyValueType.ePDDT_STRING;

			if (text == Resources.TEXT_PROPTYPE_NUMBER)
				return ePropertyValueType.ePDDT_NUMBER;

			if (text == Resources.TEXT_PROPTYPE_BOOLEAN)
				return ePropertyValueType.ePDDT_BOOLEAN;

			if (text == Resources.TEXT_PROPTYPE_DATETIME)
				return ePropertyValueType.ePDDT_DATETIME;

			return ePropertyValueType.ePDDT_STRING;
		}
		#endregion

		#region ‚¨‚Ş‚¤’Ç‘_—p
		/// MainForm‚ÌƒIƒtƒBƒXƒvƒƒpƒeƒBƒŠƒXƒg‚ÆAFileIO‚Ìƒ`ƒFƒbƒN@¨@˜R‚­•K—v‚È‚¢‚©‚à‚µ‚ê‚È‚¢¤
		/// <summary>
		/// ƒOƒŠƒbƒh•\Ší‚Å‘I‘ğ‚³‚ê‚éƒvƒƒpƒeƒBƒe‚Ì—LğŒ‚ğ”»’è
		/// </summary>
		/// <param name="canonicalname"></param>
		/// <returns></returns>
		public static bool IsExistsProperty(string canonicalname)
		{
			// Each kind is checked against its own source: the file kind asks
			// FileIO.SystemProperty, the other two do a linear exact-match search of lists in
			// MainForm.SystemSetting.
			ePropertyType mptype = GetPropertyType(canonicalname);
			switch (mptype)
			{
				case ePropertyType.eFile: return FileIO.SystemProperty.IsExistProperty(canonicalname);
				case ePropertyType.eOffice:
					foreach (string s in MainForm.SystemSetting.OfficePropList)
						if (canonicalname == s) return true;
					return false;
				case ePropertyType.eCsMgr:
					foreach (string s in MainForm.SystemSetting.CsMgrPropList)
						if (canonicalname == s) return true;
					return false;
			}
			return false;
		}

		/// ƒvƒƒpƒeƒBƒe‚ÌƒvƒƒpƒeƒBƒe‚Ì‘®«•Ô‚·
		/// <summary>
		/// ƒvƒƒpƒeƒBƒe‚ÌƒvƒƒpƒeƒBƒe‚Ì‘®«
		/// </summary>
		/// <param name="canonicalname"></param>
		/// <returns></returns>
		public static ePropertyType GetPropertyType(string canonicalname)
		{
			// Order matters: "*" is treated as a file property, then the prefix marks this app's
			// own properties, then known file properties; any other name is classed as an Office
			// property. The name must not be null, because StartsWith is called on it.
			if (canonicalname == "*") return ePropertyType.eFile;
			if (canonicalname.StartsWith(Resources.SEARCHMGR_FORMAT)) return ePropertyType.eCsMgr;
			if (FileIO.SystemProperty.IsExistProperty(canonicalname))
				return ePropertyType.eFile;

			return ePropertyType.eOffice;
		}

		/// ƒvƒƒpƒeƒBƒe‚Ì•\Ž¦–¼‘®«‚ğ•Ô‚·
		/// <summary>
		/// ƒvƒƒpƒeƒBƒe‚Ì•\Ž¦–¼‘®«
		/// </summary>
		/// <param name="canonicalname"></param>
		/// <returns></returns>
		public static string GetDisplayPropertyName(string canonicalname)
		{
			switch (GetPropertyType(canonicalname))
			{
				case ePropertyType.eFile:
					return FileIO.SystemProperty.GetDisplayName(canonicalname);
				case ePropertyType.eOffice:
					return canonicalname;
				case ePropertyType.eCsMgr:
					// The three known names map to their display resources; other prefixed names
					// lose only the prefix.
					if (canonicalname == Resources.SEARCHMGR_CHECKOUTPC) return Resources.SEARCHMGR_DISP_CHECKOUTPC;
					if (canonicalname == Resources.SEARCHMGR_CHECKOUTUSER) return Resources.SEARCHMGR_DISP_CHECKOUTUSER;
					if (canonicalname == Resources.SEARCHMGR_COMMENT) return Resources.SEARCHMGR_DISP_COMMENT;

					//@‚©‚ç‚Í‚¶‚Ü‚éê‡@‚¹‚¢‚¿‚å‚©‚¨‚Ñ‚»•ªŠ„@‚·‚é
					if (canonicalname.IndexOf(Resources.SEARCHMGR_FORMAT) == 0) return canonicalname.Substring(Resources.SEARCHMGR_FORMAT.Length);

					break;
			}
			// Empty is the fallback when no branch produced a name.
			return string.Empty;
		}
		#endregion

		#region ƒtƒ@ƒCƒ‹‚ÌŒŸõ

		/// <summary>
		/// Called once per character of a pattern: "?" becomes any one character, "*" any run, and
		/// every other character is escaped, e.g. "*.tm?" becomes ".*\.tm.".
		/// </summary>
		private static string MatchEvaluator_WildCard(Match match)
		{
			if (match.Value == "?")
				return ".";
			else if (match.Value == "*")
				return ".*";
			else
				return Regex.Escape(match.Value);
		}

		/// ˆø”‚Åó‚¯Žæ‚Á‚½ƒtƒ@ƒCƒ‹‚ğŠÇ—‚ÌƒNƒ‰ƒX‚ÌƒŠƒXƒg‚©‚çŒŸõ@@@Š—áŠOŠg’£qƒŠƒXƒg‚É‚Ù‚©‚É‚à‚»‚ê‚ç‚µ‚«ƒŠƒXƒg‚ª‚ ‚ê‚Î
		/// <summary>
		/// w’è‚µ‚½ƒtƒ@ƒCƒ‹‚ÌŠÇ—‚ÌŒ^‚ğ•Ô‚·
		/// </summary>
		/// <param name="filepath"></param>
		/// <returns></returns>
		public static eExcludeType IsSupported(string filepath)
		{
			//‹ó‚¾‚Á‚½‚ç–³Œø‚Ìˆµ‚¢
			if (string.IsNullOrEmpty(filepath)) return eExcludeType.eInclude;

			//ŠÇ—ƒtƒ@ƒCƒ‹Šg’£qŠF—á‚Ö
			if (filepath.ToLower().EndsWith(Resources.SEARCHMGR_EXTNAME)) return eExcludeType.eSearchMgrFile;

			// The hidden and system checks run only when a setting asks for them and ManageData
			// holds an entry for the path; a file that is both hidden and system reports as
			// hidden.
			if (MainForm.SystemSetting.ExcludeHiddenFile || MainForm.SystemSetting.ExcludeSystemFile)
			{
				var fdata = MainForm.ManageData.GetDataEx(filepath);
				//B‚µƒtƒ@ƒCƒ‹
				if (fdata != null )
				{
					if (MainForm.SystemSetting.ExcludeHiddenFile && fdata.IsHidden)
						return eExcludeType.eHiddenFile;

					//ƒVƒXƒeƒ€ƒtƒ@ƒCƒ‹
					if (MainForm.SystemSetting.ExcludeSystemFile && fdata.IsSystem)
						return eExcludeType.eSystemFile;
				}
			}

			//Šg’£q ÆÙÌ×°
			foreach (string pe in MainForm.SystemSetting.FileExcList)
			{
				// Patterns are matched against the file name only, not the folder, and the first
				// matching pattern decides.
				if (IsMatchTextPattern(GetName(filepath), pe)) return eExcludeType.ePatternFile;
			}
			// Returned when no rule excludes the file.
			return eExcludeType.eInclude;
		}

		/// ƒtƒ@ƒCƒ‹–¼‚ª³‹K•\Œ»‚É‰“K‡‚·‚é‚©”»’è@@‰“K‡‚·‚éê‡‚Ìƒpƒ^[ƒ“’è‚ß‚éƒŠƒXƒg‚É‚à‚»‚ê‚ç‚µ‚«ƒŠƒXƒg‚ª‚ ‚ê‚Î
		/// <summary>
		/// ƒtƒ@ƒCƒ‹–¼‚ª³‹K•\Œ»‚É‰“K‡‚·‚é‚©”»’è
		/// </summary>
		/// <param name="text">ƒtƒ@ƒCƒ‹–¼</param>
		/// <param name="pattern">³‹K•\Œ»</param>
		public static bool IsMatchTextPattern(string text, string pattern)
		{
			// Either argument null or empty means no match.
			if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(pattern)) return false;

			text = text.ToLower();
			pattern = pattern.ToLower();

			// "." here matches each character (except a newline) and MatchEvaluator_WildCard turns
			// it into regex text, so the user pattern is treated as a wildcard, not a regex.
			string patstr = Regex.Replace(pattern, ".", new MatchEvaluator(MatchEvaluator_WildCard));
			if (string.IsNullOrEmpty(patstr)) return false;

			// The pattern is anchored, so it must match the whole name: ".*\.tmp" does not
			// match "a.tmp.bak". Both sides were lowered first, so matching ignores case.
			return Regex.IsMatch(text, "^" + patstr + "$");
		}
		#endregion

		#region ƒtƒ@ƒCƒ‹‚ğŒŸõ‚µ‚Ä‚¢‚éŠÔƒJ[ƒ\ƒ‹‚ğŠê‚É‚³‚¹‚é
		/// <summary>
		/// ƒtƒ@ƒCƒ‹‚ğŒŸõ‚µ‚Ä‚¢‚éŠÔƒJ[ƒ\ƒ‹‚ğŠê‚É‚³‚¹‚é
		/// </summary>
		/// <param name="chengecursor"></param>
		/// <returns></returns>
		public static Cursor SetCursor(Cursor chengecursor)
		{
			// Returns the cursor that was showing so the caller can put it back, as
			// ShowFindFileMessage does around its search.
			Cursor ret = Cursor.Current;
			Cursor.Current = chengecursor;
			return ret;
		}
		#endregion

		#region ƒtƒ@ƒCƒ‹‚ÉŠÖ‚·‚éƒ_ƒCƒAƒƒOŒn
		/// <summary>
		/// ƒtƒ@ƒCƒ‹‚ÌŒŸõ
		/// </summary>
		/// <param name="owner"></param>
		/// <param name="filepath"></param>
		/// <param name="search_srcfolder"></param>
		/// <param name="findfilelist"></param>
		/// <returns></returns>
		public static bool ShowFindFileMessage(IWin32Window owner, string filepath, bool search_srcfolder, out List<string> findfilelist)
		{
			// The out list is always assigned, so callers get an empty list on every false result.
			findfilelist = new List<string>();
			if (string.IsNullOrEmpty(filepath)) return false;

			string strfolder = search_srcfolder ? Resources.TEXT_SRCFOLDER : Resources.TEXT_WORKFOLDER;
			// An extra sentence is added to the question only when a file exists at filepath.
			string str = (FileIO.IsExists(filepath)) ? string.Format(Resources.MESSAGE_FIND_MGRFILE_EXISTFILE, strfolder) : "";

			// Declining the question skips the search and still returns true with an empty list.
			if (MessageTaskDialog.ShowQuestionMessage(owner, string.Format(Resources.MESSAGE_FIND_MGRFILE, strfolder, filepath, str)))
			{
				Cursor prev = Utility.SetCursor(Cursors.WaitCursor);
				// The search uses only the file name and looks in the source or work folder
				// depending on search_srcfolder.
				if (!FolderIO.FindManagementFiles(Utility.GetName(filepath), search_srcfolder, out findfilelist)) return false;
				Utility.SetCursor(prev);

				// Finding nothing shows an error but still returns true; callers must check the
				// list count.
				if (findfilelist.Count == 0)
				{
					MessageTaskDialog.ShowErrorMessage(owner, string.Format(Resources.MESSAGE_NOTFIND_MGRFILE, filepath, strfolder));
				}
			}
			return true;
		}


		/// <summary>
		/// ƒtƒ@ƒCƒ‹‘I‘ğƒ_ƒCƒAƒƒO‚ğ•\¦‚·‚é
		/// </summary>
		/// <param name="owner"></param>
		/// <param name="title"></param>
		/// <param name="folderpath"></param>
		/// <param name="filter"></param>
		/// <param name="checkexists"></param>
		/// <param name="singleselect"></param>
		/// <param name="filepathlist"></param>
		/// <returns></returns>
		public static bool ShowFileDialog(IWin32Window owner, string title, string folderpath, string filter, bool checkexists, bool singleselect, out List<string> filepathlist)
		{
			filepathlist = new List<string>();
			try
			{
				using (var ofd = new OpenFileDialog())
				{
					ofd.FileName = string.Empty;
					// An empty folderpath opens the dialog at the user's desktop.
					ofd.InitialDirectory = string.IsNullOrEmpty(folderpath) ? Environment.GetFolderPath(Environment.SpecialFolder.Desktop) : folderpath;
					ofd.Filter = filter;
					ofd.FilterIndex = 1;
					ofd.Title = title;

					ofd.RestoreDirectory = true;
					// One flag controls both file and folder existence checks.
					ofd.CheckFileExists = checkexists;
					ofd.CheckPathExists = checkexists;
					// Multiselect is the inverse of singleselect; in single mode FileNames holds
					// one entry.
					ofd.Multiselect = !singleselect;

					// Cancel or close returns false with the empty list.
					if (ofd.ShowDialog(owner) != DialogResult.OK) return false;
					filepathlist.AddRange(ofd.FileNames);
				}

				return true;
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
				return false;
			}
		}

		/// fHg•\¦‚µ‚½‚¢‚Æ‚«‚ÌƒIƒvƒVƒ‡ƒ“
		/// <summary>
		/// ƒtƒHƒ‹ƒNƒ`ƒ…[ƒr[U
		/// </summary>
		/// <param name="owner"></param>
		/// <param name="title"></param>
		/// <param name="rFolderPath"></param>
		/// <returns></returns>
		public static bool ShowFolderBrowserDialog(IWin32Window owner, string title, ref string rFolderPath)
		{
			string errormsg;
			//‚ ‚é‚©‚ç‚í‚©‚ç‚Ê‚àQƒtƒ@ƒCƒ‹‚Î
			if (!FolderIO.CreateFolder(rFolderPath, out errormsg))
				MessageTaskDialog.ShowErrorMessage(owner, errormsg);

			// The folder creation above is attempted first, and a failure shows its message but
			// the dialog still opens; rFolderPath is passed on by ref to the DLL call.
			try { return SearchManagerDll.Utility.ShowFolderBrowserDialog(owner.Handle, title, ref rFolderPath); }
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
				return false;
			}
		}
		#endregion

		#region ƒtƒ@ƒCƒ‹‚ÌƒtƒH[ƒJƒXƒŒƒxƒ‹‚ÌƒvƒƒpƒeƒBƒe‚ğ•\¦‚·‚é
		/// <summary>
		/// ƒtƒ@ƒCƒ‹‚ÌƒtƒH[ƒJƒXƒŒƒxƒ‹‚ÌƒvƒƒpƒeƒBƒe‚ğ•\¦‚·‚é
		/// </summary>
		/// <param name="handle"></param>
		/// <param name="path"></param>
		/// <returns></returns>
		public static bool ShowProperties(IntPtr handle, string path)
		{
			try
			{
				if (string.IsNullOrEmpty(path))
					return false;

				// Opens the shell properties sheet for the path via SHObjectProperties with the
				// file-path flag and returns what the call reports.
				return WindowsAPI.SHObjectProperties(IntPtr.Zero, WindowsAPI.eShopObject.SHOP_FILEPATH, path, string.Empty);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
                return false;
			}
		}
		#endregion

		#region CADSUPER—p

		public static bool IsCADSUPEROption()
		{
			try {
				//ƒŒƒWƒXƒgƒŠ‚©‚çæ“¾
				var regvalue = Registry.GetValue(HKCUSearchManager, "CADSUPER", null);
				// Registry.GetValue returns the null default when the value is missing, and null
				// when the key is missing.
				if (regvalue == null) return false;

				//’l‚ğ•ÏŠ·ƒ`ƒFƒbƒN
              int cadsuper=0;
				// Accepts a DWORD or a numeric string; any other text counts as off.
				if (!int.TryParse(regvalue.ToString(),out cadsuper)) return false;

				// Only a positive integer turns the option on; zero or negative is off.
				return cadsuper > 0;
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
				return false;
			}
		}
		#endregion

        #region LicExpDateFile

        /// <summary>
        /// LicExpDateFile.dll‚Ì‚½‚ß‚ÉƒŒƒWƒXƒgƒŠ‚ğì¬
        /// </summary>
        public static void SetFirstBootDate()
        {
            try
            {
                System.Reflection.Assembly entryAssembly = System.Reflection.Assembly.GetExecutingAssembly();
                Version ver = entryAssembly.GetName().Version;
                //ª’uŠJnF“úŽž@override‚ªŠÔˆá‚¤‚Æ¸”s
                string cgd = string.Format("init{0}{1}", ver.Major, ver.Minor);
                // The value name carries the major and minor version, e.g. 3.2 gives "init32", so
                // each version keeps its own first-run time. The current time is written as an OLE
                // Automation date, encrypted through LicExpDateFile.Ecrypt, and each call
                // overwrites it.
                Registry.SetValue(GUIDkeyname(), cgd, LicExpDateFile.Ecrypt(DateTime.Now.ToOADate().ToString()));
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        public static string GetFirstBootDate()
        {
            try
            {
                System.Reflection.Assembly entryAssembly = System.Reflection.Assembly.GetExecutingAssembly();
                Version ver = entryAssembly.GetName().Version;
                //ª’uŠJnF“úŽž@override‚ªŠÔˆá‚¤‚Æ¸”s
                string cgd = string.Format("init{0}{1}", ver.Major, ver.Minor);
                // Returns the stored text as written, without decrypting it; null when missing or
                // not a string.
                return Registry.GetValue(GUIDkeyname(), cgd, null) as string;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                return null;
            }
        }

        public static void SetEveryTimeDate(string date)
        {
            try
            {
                // Stores the given date encrypted under the fixed value name "date", overwriting
                // any earlier value.
                Registry.SetValue(GUIDkeyname(), "date", LicExpDateFile.Ecrypt(date));
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        public static string GetEveryTimeDate()
        {
            try
            {
                // Like GetFirstBootDate, returns the raw encrypted text or null.
                return Registry.GetValue(GUIDkeyname(), "date", null) as string;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                return null;
            }
        }

        private static string GUIDkeyname()
        {
            System.Reflection.Assembly entryAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            // If the assembly has no GuidAttribute, guid is null and the next line throws; all
            // callers run it inside try, so the error lands in their catch.
            GuidAttribute guid = Attribute.GetCustomAttribute(entryAssembly, typeof(GuidAttribute)) as GuidAttribute;
            // The doubled braces produce literal braces, giving a key of the form
            // ...\CLSID\{guid}.
            string keyname = string.Format(@"HKEY_CURRENT_USER\Software\Classes\CLSID\{{{0}}}", guid.Value);
            return keyname;
        }

        /// <summary>
        /// FX2Š´Ž‹ŠÄŽiƒvƒƒZƒX‚ª‹N“®‚³‚ê‚Ä‚¢‚é‚©‚ğ‹A‚·
        /// </summary>
        public static bool IsRunFX2Process()
        {
            try
            {
                // Matches processes on the local machine by name without the ".exe" extension;
                // true when at least one is running.
                Process[] processes = Process.GetProcessesByName("FX2");
                
                if (processes == null)
                    return false;

                return processes.Length > 0;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                return false;
            }
        }
        #endregion

        #region ƒǜ[‚Ì•ÏŠ·

        public static string ConvertFileSizeNumToStr(string bytesize)
		{
			// Unit prefixes in steps of 1024; index 0 means plain bytes.
			string[] unitStr = { "", "K", "M", "G", "T", "P", "E", "Z", "Y" };
			int unitno = 0;
            double numbytes = 0;

            // Text that is not a number comes back unchanged.
            if (!double.TryParse(bytesize, out numbytes))
                return bytesize;

			// Example: "1536" divides once to 1.5 with unitno 1, giving "1.5 KB"; "1048576" gives
			// "1 MB".
			while (numbytes >= 1024)
			{
				numbytes = numbytes / 1024;
				unitno++;
			}
			// Below 1024 the number is shown unrounded with the byte word.
			if (unitno == 0) return string.Format("{0} バイト", numbytes);
			// "0.#" keeps at most one decimal, rounding, so 1.25 KB shows as "1.3 KB"; beyond the
			// last prefix the unit becomes "-".
			return string.Format("{0} {1}B", numbytes.ToString("0.#"), unitno < unitStr.Length ? unitStr[unitno] : "-");
		}

        /// <summary>
        /// ƒoƒCƒg”‚É•ÏŠ·‚·‚é
        /// </summary>
        public static string ConvertFileSizeStrToNum(string sizevalue)
        {
            // Same prefix table as ConvertFileSizeNumToStr, read back in reverse.
            string[] unitStr = { "", "K", "M", "G", "T", "P", "E", "Z", "Y" };

            //”‚ÉÌ×°‚µ‚È‚¢‚Æ‚¢‚¯‚È‚¢‚Ì‚Å‚Á‚·‚Á
            for (int num = unitStr.Length - 1; num >= 0; num--)
            {
                //‚½‚ÆÆìUÊ’ÅŒÀŽ
                string suffix = unitStr[num] + "B";
                // Suffixes are tried from largest to plain "B" and matched case-sensitively, so
                // "1.5 kb" or text with the byte word falls through and is returned unchanged; a
                // null input throws here.
                string sizecheck = sizevalue.Trim();
                //Vìw’è‚Æ“¯‚¶ƒi‚çÅŒš
                if (!sizecheck.EndsWith(suffix))
                    continue;

                //€’uˆÊ’u‚ÆÅŒš‚ÆÅŒš•”•ª‚ÌÁ‚·
                string numstr = sizecheck.Substring(0, sizecheck.Length - suffix.Length).Trim();

                // A bare suffix such as "KB" with no number tries the next unit.
                if (string.IsNullOrEmpty(numstr))
                    continue;

                double numvalue = 0;
                if (!double.TryParse(numstr, out numvalue))
                    continue;

                // Example: "1.5 KB" leaves "1.5", times 1024 gives 1536, returned as "1536.0".
                numvalue *= (num > 0) ? Math.Pow(1024, num) : 1;
                return numvalue.ToString("F1");
            }

            return sizevalue;
        }
        #endregion

        #region ’Ç‘_‚·‚é‚¨‚Ş‚¤‚·‚Ì•ÏŠ·‚Â‚¢‚Å‚É[
        /// <summary>
        ///‘I‘ğ­Š‚±‚Ù‚ªŒüãƒvƒƒpƒeƒBƒeƒCƒYƒZ‚ğ‚Â‚Ô‚é‚¨‚Ş‚¤‚Æ“úŽž–ˆ‚ÅƒT[ƒ`ƒˆ“½‚É—^‚¦‚é‚Ì‚Å‚»‚ÌŠ‚±‚Ù‚ğÁ‚µ‚½‚¢
        /// </summary>
        private static char[] excludechar = {
                                                '!','"','<','>','/','_','・','+','≪','≫','@','-'
                                               ,'$','%','&','\'','=','~','|','{','}','#','\\','#',',',';',':','^'
                                               ,'￥','’','´','′','‘','＆','％','“','”','″','！','＊','／','＿','；','，','：','？','。','、','（','）','【','】','〈','〉','「','」','『','』','〔','〕','［','］','｛','｝','￣','＼','＠'
                                               ,'≒','≠','`','♪','‡','†','♭','¶','§','∥','━','※','〃','＃','□','■','◆','◇','☆','★','○','●','◎'
                                               ,'△','▽','▲','▼','↑','↓','→','←','♂','♀','卍'
                                               ,'…','‥','√','±','≦','≧','≡','∞','∽','∝','∫','∬','∴','∵','∩','∪','∧','∨',
                                                '∀','∈','∋','⊂','⊃','⊆','⊇','⇒','⇔','∂','￢','∇','⌒','°','℃','￠','￡','‰',
                                                '＋','÷','－','×','*','?',
                                                '┓','┛','┏','┗','┻','┳','┣','┫','╋','┐','┘','┌','└','┴','┬','├','┤','┼','┠','┨','┰','┸','┿','┝','┥','┯','┷','╂','━','┃'
                                            };
        /// <summary>
        /// Characters that reject the search text wherever they appear, unlike excludechar which
        /// only matters when a word is made of nothing else.
        /// </summary>
        private static char[] excludethesis = { '(', ')', '[', ']', ',' };

        /// <summary>
        /// ˆø”Žw’è‚³‚ê‚½•¶š—ñ‚©‚çkŒõpƒpƒ‰ƒŒƒX‚Ìƒtƒ@ƒCƒ‹–¼‚Ì•ª‚ğ¾¿²ÝÄÒÏÝ¸“Õ·ŒûL˜(Microsoft)©‚Ü‚¯‚é
        /// </summary>
        /// <param name="Value">SQLƒƒ[ƒh</param>
        /// <returns>true:­Š-±“xÒüÝ½¾°¸Ş@ false:««ÌÞŒÀŒÂÖÆ¼Ş½Ä¸Ş</returns>
        public static bool Checksqlword(string Value)
        {
          // A lone wildcard is allowed and returns false (no error).
          if (Value == "*" || Value == "?") return false; //¾ÝowÁFó”s
          string valuetrim = Value.Trim();

          bool err = false;
          // Splits on both the ASCII space and the ideographic space; consecutive spaces yield an
          // empty word, which counts as an error.
          foreach (string s in valuetrim.Split(' ', '\u3000'))
          {
            // A word that is empty after trimming the listed symbols from both ends is all
            // symbols, e.g. "★★", so the text is rejected.
            string s1 = s.Trim(excludechar).Trim();
            if (s1 == "") { err = true; break; }
            // This looks at the whole untrimmed Value, so any bracket or comma anywhere rejects
            // the text on the first pass.
            if (Value.IndexOfAny(excludethesis) != -1) { err = true; break; }
            
          }
          // True means the text should be rejected; an empty or whitespace-only Value also gives
          // true.
          return err;
        }
        #endregion

        /// <summary>
        /// ƒNƒŠƒbƒvƒ{[ƒh‚Ì‚h‚ÆÚŽw’è•ûŽ®ij‚ğ‹A‚·
        /// </summary>
        /// <returns></returns>
        public static DragDropEffects GetClipboardStatus()
        {
            DragDropEffects retstatus = DragDropEffects.None;

            try
            {
                IDataObject iData = Clipboard.GetDataObject();

                // A drop effect is only looked for when the clipboard holds a file drop list.
                if ((iData != null) && (iData.GetDataPresent(DataFormats.FileDrop)))
                {
                    // The shell stores the preferred effect (copy or move, e.g. after a cut) in
                    // this format; data that is not a MemoryStream throws and is caught below,
                    // leaving None.
                    var memory = (MemoryStream)iData.GetData("Preferred DropEffect");

                    if (memory != null)
                        retstatus = (DragDropEffects)memory.ReadByte();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }

            // None when there is no file drop, no effect data, or any clipboard error.
            return retstatus;
        }
	}
}
