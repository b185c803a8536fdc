/*
 * Gathers license state from several sources into one object: a trial expiry worked out from a
 * decrypted first-boot date, a per-serial .lic file beside the executable, and key-code data read
 * from the registry and the CheckLicense object. Initialize clears every field and then fills the
 * trial, serial and key-code sections in that order. Both Load overloads call it first, so
 * serial_number is set before the download file name is built. Type reads those fields in a fixed
 * priority order. The static helpers read and write user info with a per-user then machine-wide
 * fallback, and shift dates back one day for display.
 */
using System;
using System.IO;
using System.Net;
using System.Reflection;
using Microsoft.Win32;

namespace CsSearchManager.Common
{
	/// <summary>
	/// ライセンス情報
	/// </summary>
	public class License
	{
		//**********************************************************
		//* Static member
		//**********************************************************
		public static string	URL_ZALLEVEL				= "http://www.vendor.example";
		public static string	URL_ZALLEVEL_GROUP			= "http://www.vendor-portal.example";
		/// <summary>
		/// Read by LoadRegistry only when the per-user key below yields no value; SaveRegistry
		/// never writes here.
		/// </summary>
		private static string	regHKLMUserInfo			= @"HKEY_LOCAL_MACHINE\SOFTWARE\Zallevel\SearchManager\UserInfo";
		private static string	regHKCUUserInfo			= @"HKEY_CURRENT_USER\SOFTWARE\Zallevel\SearchManager\UserInfo";
		/// <summary>
		/// Used as the base address for downloading "&lt;serial&gt;.lic" in Load(out bool), and as
		/// the address probed by the group web-site connection check.
		/// </summary>
		private static string	urlDownloadLicDate		= "http://www.vendor-portal.example/Licence";

		//**********************************************************
		//* Member variable
		//**********************************************************
		private string							trial_expdate;
		/// <summary>
		/// Filled by Initialize from lic.IDBOXCode, and left empty when no code is reported.
		/// </summary>
		private string							serial_number;
		private string							serial_expdate;
		/// <summary>
		/// eCrack when the serial's .lic file exists but fails to load, eAlive or eDead from
		/// licdate.IsSupport when it loads, and eNone otherwise.
		/// </summary>
		private eLicenseStatus					serial_status;
		private string							keycode_keyword;
		private string							keycode_liccode;
		private string							keycode_expdate;
		/// <summary>
		/// Set only when a keyword was found and lic.LoadLicenseData succeeded; otherwise it stays
		/// eNone.
		/// </summary>
		private eLicenseStatus					keycode_status;
		private CsSearchCoreEx.CheckLicense		lic		= new CsSearchCoreEx.CheckLicense();
		/// <summary>
		/// A single shared instance: Initialize loads the serial's .lic into it, the Load overloads
		/// then reload it from another source, and LicExpDate exposes this same object.
		/// </summary>
		private LicExpDateFile					licdate	= new LicExpDateFile();

		//**********************************************************
		//* Method
		//**********************************************************
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public License()
		{
		}

		public bool HasCADSUPERLicense()
		{
			return IsRunningLicenseService() && lic.HasCADSUPERLicense();
		}

		public bool HasCADSUPERWorksLicense()
		{
			// A running Works process counts as licensed without consulting the service check or
			// the license data.
			if( lic.IsRunWorksProcess() ){
				return true;
			}
			return IsRunningLicenseService() && lic.HasWorksLicense();
		}

		public LicExpDateFile LicExpDate
		{
			get{ return licdate; }
		}

		/// <summary>
		/// ライセンスの種類
		/// </summary>
		public eLicenseType Type
		{
			get{
				// Checks run in priority order, so a live status beats a mere stored date. For
				// example, if the serial status is eDead but the key code is eAlive, the result is
				// eKeyCodeLicense; with both dead, a non-empty serial_expdate yields eIDBox.
				if( HasCADSUPERWorksLicense() ){					return eLicenseType.eCSW;				}
				if( serial_status == eLicenseStatus.eAlive ){		return eLicenseType.eIDBox;				}
				if( keycode_status == eLicenseStatus.eAlive ){		return eLicenseType.eKeyCodeLicense;	}
				if( !string.IsNullOrEmpty(serial_expdate) ){		return eLicenseType.eIDBox;				}
				if( !string.IsNullOrEmpty(keycode_keyword) ){		return eLicenseType.eKeyCodeLicense;	}
				if( HasCADSUPERLicense() ){							return eLicenseType.eIDBox;				}
				return eLicenseType.eNone;
			}
		}

		public string IDBOX_SerialNumber
		{
			get{ return serial_number; }
		}

		public string IDBOX_ExpDate
		{
			get{ return serial_expdate; }
		}

		public eLicenseStatus IDBOX_ExpDateStatus
		{
			get{ return serial_status; }
		}

		public string KeyCode_Keyword
		{
			get{ return keycode_keyword; }
		}

		public string KeyCode_LicenseCode
		{
			get{ return keycode_liccode; }
		}

		public string KeyCode_ExpDate
		{
			get{ return keycode_expdate; }
		}

		public eLicenseStatus KeyCode_ExpDateStatus
		{
			get{ return keycode_status; }
		}

		public string Trial_ExpDate
		{
			get{ return trial_expdate; }
		}

		public eLicenseStatus Trial_ExpDateStatus
		{
			get{
				DateTime	expdate;
				// An expiry equal to today is still eAlive, because only a date strictly earlier
				// than today counts as eDead. An empty or unparseable string gives eNone.
				if( !string.IsNullOrEmpty(trial_expdate) && DateTime.TryParse(trial_expdate, out expdate) ){
					if( expdate.Date < DateTime.Now.Date ){
						return eLicenseStatus.eDead;
					}
					return eLicenseStatus.eAlive;
				}
				return eLicenseStatus.eNone;
			}
		}

		/// <summary>
		/// 初期化
		/// </summary>
		public void Initialize()
		{
			// Every field is reset so that repeated calls (each Load calls this) carry nothing
			// over from an earlier run.
			trial_expdate	= "";
			serial_number	= "";
			serial_expdate	= "";
			serial_status	= eLicenseStatus.eNone;
			keycode_keyword	= "";
			keycode_liccode	= "";
			keycode_expdate	= "";
			keycode_status	= eLicenseStatus.eNone;

			//---- 試用期限
			string	firstboot	= LicExpDateFile.Decrypt( Utility.GetFirstBootDate() );
			// The stored first-boot value is decrypted to an OLE Automation date number. Trial
			// expiry is one month after it, and ConvertDateForDisplay then moves it back a day, so
			// a first boot on the 10th shows the 9th of the next month.
			double	oadate		= 0d;
			if( !string.IsNullOrEmpty(firstboot) && double.TryParse(firstboot, out oadate) ){
				DateTime	expdate = DateTime.FromOADate( oadate ).AddMonths( 1 );
				trial_expdate = ConvertDateForDisplay( expdate.Date.ToString("yyyy/MM/dd") );
			}

			//---- IDBOX
			if( IsRunningLicenseService() ){
				serial_number = lic.IDBOXCode;
				if( !string.IsNullOrEmpty(serial_number) ){
					// The .lic file name is the serial number itself, in the same directory as the
					// executing assembly.
					string	licpath = string.Format( @"{0}\{1}.lic", Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), serial_number );
					if( FileIO.IsExists(licpath) ){
						if( licdate.Load(licpath) ){
							serial_expdate	= ConvertDateForDisplay( licdate.ExpDate );
							serial_status	= licdate.IsSupport() ? eLicenseStatus.eAlive : eLicenseStatus.eDead;
						}
						else{
							// The file exists but could not be loaded, which is recorded as eCrack
							// rather than eDead.
							serial_status	= eLicenseStatus.eCrack;
						}
					}
				}
			}

			//---- キーコード
			using( RegistryKey regkey = Registry.ClassesRoot.OpenSubKey(@"CLSID\{AFB3818B-90E2-41e8-A1A4-D1BA272DA533}\Lsystem\07af") ){
				// The keyword is read only when this class-root key exists and its data00 value is
				// non-empty. The keyword itself comes from the user-info keys through LoadRegistry
				// and is upper-cased.
				if( regkey != null ){
					string	data = (string)regkey.GetValue( "data00" );
					if( !string.IsNullOrEmpty(data) ){
						keycode_keyword = LoadRegistry( "keyword" ).ToUpper();
					}
					regkey.Close();
				}
			}

			// Code and expiry come from the license object first. Each one falls back to its
			// registry user-info value when the object gives an empty string.
			if( !string.IsNullOrEmpty(keycode_keyword) && lic.LoadLicenseData() ){
				keycode_liccode = lic.LicenseCode;
				if( string.IsNullOrEmpty(keycode_liccode) ){
					keycode_liccode = LoadRegistry( "code" );
				}
				keycode_expdate = ConvertDateForDisplay( lic.LastDate );
				if( string.IsNullOrEmpty(keycode_expdate) ){
					keycode_expdate = LoadRegistry( "keydate" );
				}

				int	status = lic.Status;
				// Order matters: 1000 is also >= 0, so it must be tested before the general
				// non-negative case. -1000 is eCrack, any other negative value is eDead.
				if( status == -1000 ){		keycode_status = eLicenseStatus.eCrack;		}
				else if( status == 1000 ){	keycode_status = eLicenseStatus.eInfinite;	}
				else if( status >= 0 ){		keycode_status = eLicenseStatus.eAlive;		}
				else{						keycode_status = eLicenseStatus.eDead;		}
			}
		}

		/// <summary>
		/// ファイルから期限情報を読み込む
		/// </summary>
		/// <param name="filepath"></param>
		/// <returns></returns>
		public bool Load( string filepath )
		{
			// Initialize runs first and loads the serial's file into licdate; the given file then
			// replaces that content. The serial and key-code fields keep the values Initialize
			// gave them.
			Initialize();
			return licdate.Load( filepath );
		}

		/// <summary>
		/// 期限情報をダウンロードして読み込む
		/// </summary>
		/// <param name="download"></param>
		/// <returns></returns>
		public bool Load( out bool download )
		{
			Initialize();
			// Initialize must run first, because it sets serial_number, which names the file to
			// fetch.
			return licdate.Load( urlDownloadLicDate, serial_number + ".lic", out download );
		}

		public bool IsConnectZALLEVELWebSite()
		{
			return IsInternetConnected( URL_ZALLEVEL );
		}

		public bool IsConnectZALLEVELGroupWebSite()
		{
			return IsInternetConnected( urlDownloadLicDate );
		}

		public bool ValidateLicenseCode( string liccode )
		{
			return lic.ValidateLicenseCode( liccode );
		}

		/// <summary>
		/// ユーザー情報をレジストリに保存する
		/// </summary>
		/// <param name="regName"></param>
		/// <param name="regValue"></param>
		public static void SaveRegistry( string regName, string regValue )
		{
			// Any failure to write is silently ignored.
			try{
				Registry.SetValue( regHKCUUserInfo, regName, regValue );
			}
			catch{
			}
		}

		/// <summary>
		/// ユーザー情報をレジストリから取得する
		/// </summary>
		/// <param name="regName"></param>
		/// <returns></returns>
		public static string LoadRegistry( string regName )
		{
			// The per-user value wins when it is non-empty; otherwise the machine-wide one is
			// read. A missing key or a non-string value yields null, which is turned into "".
			string	value = Registry.GetValue( regHKCUUserInfo, regName, "" ) as string;
			if( string.IsNullOrEmpty(value) ){
				value = Registry.GetValue( regHKLMUserInfo, regName, "" ) as string;
			}
			if( value == null ){
				return "";
			}
			return value;
		}

		/// <summary>
		/// 表示用の日付に変換（前日にする）
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static string ConvertDateForDisplay( string value )
		{
			DateTime	date;
			// Unparseable input, including empty, is returned unchanged rather than reformatted.
			if( !DateTime.TryParse(value, out date) ){
				return value;
			}
			// Display shows the last valid day, so the 1st of a month becomes the last day of the
			// previous month, written as yyyy/MM/dd.
			date = date.AddDays( -1d );
			return date.ToString( "yyyy/MM/dd" );
		}

		/// <summary>
		/// 指定URLに接続できるかどうか
		/// </summary>
		/// <param name="url"></param>
		/// <returns></returns>
		private bool IsInternetConnected( string url )
		{
			HttpWebRequest	request		= null;
			HttpWebResponse	response	= null;
			try{
				// A HEAD request fetches no body. Any exception, including HttpWebRequest's throw
				// on an error status, makes the method return false.
				request = (HttpWebRequest)WebRequest.Create( url );
				request.Method = "HEAD";
				response = (HttpWebResponse)request.GetResponse();
				Console.WriteLine( response.StatusCode );
				return true;
			}
			catch{
				return false;
			}
			finally{
				// The response is closed whether the check succeeded or threw.
				if( response != null ){
					response.Close();
				}
			}
		}

		private bool IsRunningLicenseService()
		{
			// Returns true unconditionally, so each license check that combines it reduces to its
			// other operand.
			return true;
		}
	}
}
