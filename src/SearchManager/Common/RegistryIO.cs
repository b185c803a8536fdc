/*
 * Static registry helpers: one pair reads and writes the system-settings file path under the
 * current user's application key, and another looks up a file extension's description through
 * HKEY_CLASSES_ROOT. Failures become a false result with the exception message, or an empty
 * string.
 */
using System;
using Microsoft.Win32;
using System.Web;

namespace SearchManager.Common
{
	/// <summary>
	/// レジストリI/O
	/// </summary>
	public static class RegistryIO
	{
		/// <summary>
		/// システム設定パスをレジストリから取得する
		/// </summary>
		/// <param name="filepath"></param>
		/// <param name="errormsg"></param>
		/// <returns></returns>
		public static bool Load_SystemSettingPath( out string filepath, out string errormsg )
		{
			errormsg	= "";
			// The default path is returned, still with true, when the key or its value is missing
			// or empty.
			filepath	= Utility.GetDefaultSystemSettingPath();
			try{
				using( RegistryKey regkey = Registry.CurrentUser.OpenSubKey(@"Software\Zallevel\SearchManager") ){
					if( regkey == null ){
						return true;
					}
					string	str = regkey.GetValue("SystemSetting") as string;
					if( string.IsNullOrEmpty(str) ){
						return true;
					}
					filepath = str;
				}
				return true;
			}
			catch( Exception e ){
				errormsg = e.Message;
				return false;
			}
		}

		/// <summary>
		/// システム設定パスをレジストリに保存する
		/// </summary>
		/// <param name="filepath"></param>
		/// <param name="errormsg"></param>
		/// <returns></returns>
		public static bool Save_SystemSettingPath( string filepath, out string errormsg )
		{
			errormsg = "";
			try{
				// CreateSubKey creates the key when it is absent. A null key is treated as success
				// without writing anything.
				using( RegistryKey regkey = Registry.CurrentUser.CreateSubKey(@"Software\Zallevel\SearchManager") ){
					if( regkey == null ){
						return true;
					}
					regkey.SetValue( "SystemSetting", filepath );
					regkey.Close();
				}
				return true;
			}
			catch( Exception e ){
				errormsg = e.Message;
				return false;
			}
		}
		
		/// <summary>
		/// 拡張子の説明を取得
		/// </summary>
		/// <param name="extname"></param>
		/// <returns></returns>
		public static string GetFileExtDescription( string extname )
		{
			try{
				if( string.IsNullOrEmpty(extname) ){
					return "";
				}

				//---- 拡張子のキー名を取得
				string	keyname = Registry.GetValue( string.Format(@"HKEY_CLASSES_ROOT\{0}", extname.ToLower()), "", null ) as string;
				if( string.IsNullOrEmpty(keyname) ){
					return "";
				}

				//---- キーの説明を取得
				string	description = Registry.GetValue( string.Format(@"HKEY_CLASSES_ROOT\{0}", keyname), "", null ) as string;
				if( string.IsNullOrEmpty(description) ){
					return keyname;
				}
				return description;
			}
			catch( Exception ){
				return "";
			}
		}
	}
}
