/*
 * Gathers the program's license state and answers which kind of license applies. Initialize clears
 * every cached field and then fills three groups in turn: a trial end date built from the stored
 * first-boot date; an IDBOX serial number, with the end date and status read from a matching .lic
 * file beside the executable; and a key-code license, whose keyword comes from the registry and
 * whose code, date and status come from the CheckLicense library object. Type and the other
 * getters only read those cached fields, so Initialize, directly or through a Load overload, must
 * run first. SearchManagerInfo downloads a small XML description giving the license file directory
 * and the sign-up page, and License fetches it again whenever it is not yet loaded.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Microsoft.Win32;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;

using SearchManager.Dialog;
using ResourceProp = SearchManager.Properties.Resources;

namespace SearchManager.Common
{
    public class License
    {
        #region Definitions
        /// <summary>
        /// Machine-wide copy of the user-info values. LoadRegistry reads it only when the
        /// current-user value is missing or empty, and SaveRegistry never writes here.
        /// </summary>
        private const string regHKLMUserInfo = @"HKEY_LOCAL_MACHINE\SOFTWARE\Zallevel\SearchManager\UserInfo";
        private const string regHKCUUserInfo = @"HKEY_CURRENT_USER\SOFTWARE\Zallevel\SearchManager\UserInfo";

        /// <summary>
        /// Stays unloaded until SearchManagerInfo.Load succeeds; GetLicensePageURL and Load(owner,
        /// download) download it again while IsLoaded is false.
        /// </summary>
        private SearchManagerInfo licenseURL = new SearchManagerInfo();
        /// <summary>
        /// Library object that answers the product, CSW and CADSUPER license queries and supplies
        /// the IDBOX code and the key-code data.
        /// </summary>
        private SearchManagerDll.CheckLicense lic = new SearchManagerDll.CheckLicense();
        /// <summary>
        /// Parsed IDBOX license file; Initialize fills it from the file beside the executable, and
        /// both Load overloads then replace it.
        /// </summary>
        private LicExpDateFile licdate = new LicExpDateFile();

        #region IDBOX and CSW and CADSUPER
        /// <summary>
        /// Date strings here are already shifted back one day by ConvertDateForDisplay, except a
        /// key-code date taken from the registry; an empty string means nothing was found.
        /// </summary>
        private string trial_expdate;
        private string serial_number;
        private string serial_expdate;
        private eLicenseStatus serial_status;
        #endregion IDBOX and CSW

        #region KeyCodeLicense
        private string keycode_keyword;
        private string keycode_liccode;
        private string keycode_expdate;
        private eLicenseStatus keycode_status;
        #endregion KeyCodeLicense

        #endregion Definitions

        #region Constructors
        public License()
        {
        }
        #endregion Constructors

        #region Methods
        /// <summary>
        /// Returns true only when the page URL is non-empty. A failed download leaves urlLicPage
        /// empty and puts the reason in errormsg.
        /// </summary>
        public bool GetLicensePageURL(out string urlLicPage, out string errormsg)
        {
            urlLicPage = errormsg = string.Empty;
            if (!licenseURL.IsLoaded)
            {//少なくても1回取得しておく
                if (!SearchManagerInfo.Load(ref licenseURL, out errormsg))
                {
                    return false;
                }
            }
            return (!string.IsNullOrEmpty(urlLicPage = licenseURL.LicSignPage));
        }

        /// <summary>
        /// Any exception from the license library counts as no license, so callers only ever see
        /// false on failure; the two methods below behave the same way.
        /// </summary>
        public bool HasCADSUPERLicense()
        {
            try
            {
                if (IsRunningLicenseService())
                {
                    return lic.HasCADSUPERLicense();
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        public bool HasCSWLicense()
        {
            try
            {
                // A running Works process counts as a CSW license on its own, before the library
                // is asked.
                if (lic.IsRunWorksProcess())
                {
                    return true;
                }
                if (IsRunningLicenseService())
                {
                    return lic.HasCSWLicense();
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        public bool HasSearchManagerLicense()
        {
            try
            {
                return lic.HasSearchManagerLicense();
            }
            catch
            {
                return false;
            }
        }
        #endregion Methods

        #region Properties
        public LicExpDateFile LicExpDate
        {
            get
            {
                return licdate;
            }
        }

        /// <summary>
        /// The checks run in a fixed priority: a product license from the library, then a CSW
        /// license, then a live IDBOX, then a live key code, then any IDBOX end date, then any
        /// key-code keyword, then CADSUPER. For example, an expired IDBOX with a read end date and
        /// a valid key code reports eKeyCodeLicense, because the live key code is checked first.
        /// </summary>
        public eLicenseType Type
        {
            get
            {
                try
                {
                    if (HasSearchManagerLicense())
                    {
                        return eLicenseType.eIDBox;
                    }
                    if (HasCSWLicense())
                    {
                        return eLicenseType.eCSW;
                    }

                    if (serial_status == eLicenseStatus.eAlive)
                    {
                        return eLicenseType.eIDBox;
                    }
                    if (keycode_status == eLicenseStatus.eAlive)
                    {
                        return eLicenseType.eKeyCodeLicense;
                    }

                    // An IDBOX that has expired or lacks the migration release still reports as
                    // IDBOX once its end date was read, ahead of a key code that only has a
                    // keyword.
                    if (!string.IsNullOrEmpty(serial_expdate))
                    {
                        return eLicenseType.eIDBox;
                    }
                    if (!string.IsNullOrEmpty(keycode_keyword))
                    {
                        return eLicenseType.eKeyCodeLicense;
                    }

                    if (HasCADSUPERLicense())
                    {
                        return eLicenseType.eIDBox;
                    }

                    return eLicenseType.eNone;
                }
                catch
                {
                    return eLicenseType.eNone;
                }
            }
        }

        public string IDBOX_SerialNumber
        {
            get
            {
                return serial_number;
            }
        }
        public string IDBOX_ExpDate
        {
            get
            {
                return serial_expdate;
            }
        }

        public eLicenseStatus IDBOX_ExpDateStatus
        {
            get
            {
                return serial_status;
            }
        }

        public string KeyCode_Keyword
        {
            get
            {
                return keycode_keyword;
            }
        }
        public string KeyCode_LicenseCode
        {
            get
            {
                return keycode_liccode;
            }
        }
        public string KeyCode_ExpDate
        {
            get
            {
                return keycode_expdate;
            }
        }
        public eLicenseStatus KeyCode_ExpDateStatus
        {
            get
            {
                return keycode_status;
            }
        }

        public string Trial_ExpDate
        {
            get
            {
                return trial_expdate;
            }
        }

        /// <summary>
        /// Computes the status on each read from the cached display date; an empty or unparsable
        /// date gives eNone.
        /// </summary>
        public eLicenseStatus Trial_ExpDateStatus
        {
            get
            {
                eLicenseStatus status;
                try
                {
                    DateTime date;
                    if (!string.IsNullOrEmpty(trial_expdate) && DateTime.TryParse(trial_expdate, out date))
                    {
                        // Only a date strictly before today is dead, so the displayed last day
                        // still counts as alive.
                        status = (date.Date < DateTime.Now.Date) ? eLicenseStatus.eDead : eLicenseStatus.eAlive;
                    }
                    else
                    {
                        status = eLicenseStatus.eNone;
                    }
                }
                catch
                {
                    status = eLicenseStatus.eNone;
                }
                return status;
            }
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Returns false only after an exception, which is traced and shown over the main form;
        /// fields set before the failure keep their new values.
        /// </summary>
        public bool Initialize()
        {
            try
            {
                // Everything is cleared first, so a repeated call never keeps values from an
                // earlier run when a source has since disappeared.
                trial_expdate = string.Empty;
                serial_number = string.Empty;
                serial_expdate = string.Empty;
                serial_status = eLicenseStatus.eNone;
                keycode_keyword = string.Empty;
                keycode_liccode = string.Empty;
                keycode_expdate = string.Empty;
                keycode_status = eLicenseStatus.eNone;

                #region For Trial License
                // The first-boot date is stored encrypted as an OLE Automation date number; an
                // empty or non-numeric result leaves the trial date empty.
                string binary_date = LicExpDateFile.Decrypt(Utility.GetFirstBootDate());
                double data;//OADate
                if (!string.IsNullOrEmpty(binary_date) && double.TryParse(binary_date, out data))
                {
                    // Example: a first boot on the 10th becomes the 10th of the next month, which
                    // ConvertDateForDisplay shows as the 9th.
                    DateTime date = DateTime.FromOADate(data).AddMonths(1);//１ヶ月使用可能
                    trial_expdate = ConvertDateForDisplay(date.Date.ToString("yyyy/MM/dd"));
                }
                #endregion For Trial License

                #region For IDBOX
                if (IsRunningLicenseService())
                {
                    serial_number = lic.IDBOXCode;
                    // The license file is looked up as the serial number plus .lic in the
                    // directory of the executing assembly.
                    if (!string.IsNullOrEmpty(serial_number))
                    {
                        string licfile = string.Format(@"{0}\{1}.lic"
                            , Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)
                            , serial_number);
                        // If the file is absent, the status stays eNone and the end date stays
                        // empty. A file that exists but fails to load is marked eCrack.
                        if (FileIO.IsExists(licfile))
                        {
                            if (licdate.Load(licfile))
                            {
                                serial_expdate = ConvertDateForDisplay(licdate.ExpDate);
                                //Win/Macからの移行用の制限値解除が取得できていない状態ではIDBOXライセンスは有効期限切れ扱い
                                serial_status = (licdate.IsSupport()) ? eLicenseStatus.eAlive : eLicenseStatus.eDead;
                            }
                            else
                            {
                                serial_status = eLicenseStatus.eCrack;
                            }
                        }
                    }
                }
                #endregion For IDBOX

                #region For KeyCodeLicense
                // The keyword is read only when this class-registration key holds a non-empty
                // data00 value; the keyword itself comes from the user-info registry values and is
                // upper-cased.
                using (RegistryKey keyCU = Registry.ClassesRoot.OpenSubKey(@"CLSID\{AFB3818B-90E2-41e8-A1A4-D1BA272DA533}\Lsystem\07af"))
                {
                    if (keyCU != null)
                    {
                        string obj = (string)keyCU.GetValue("data00");
                        if (!string.IsNullOrEmpty(obj))
                        {
                            keycode_keyword = LoadRegistry("keyword").ToUpper();
                        }
                        keyCU.Close();
                    }
                }
                // Without a keyword, no key-code data is loaded, and all key-code fields stay
                // empty with status eNone.
                if (!string.IsNullOrEmpty(keycode_keyword))
                {
                    if (lic.LoadLicenseData())
                    {
                        // Library values win. The registry values under code and keydate are used
                        // only when the library returns an empty string, and the registry date is
                        // used as stored, without the one-day display shift.
                        keycode_liccode = lic.LicenseCode;
                        if (string.IsNullOrEmpty(keycode_liccode))
                        {
                            keycode_liccode = LoadRegistry("code");
                        }
                        keycode_expdate = ConvertDateForDisplay(lic.LastDate);
                        if (string.IsNullOrEmpty(keycode_expdate))
                        {
                            keycode_expdate = LoadRegistry("keydate");
                        }

                        // The status code maps as follows: -1000 is cracked, 1000 is unlimited,
                        // any other value of zero or more is still valid, and anything below zero
                        // is expired. For example, 30 gives eAlive and -5 gives eDead.
                        int status = lic.Status;
                        if (status == -1000)
                        {
                            keycode_status = eLicenseStatus.eCrack;
                        }
                        else if (status == 1000)
                        {
                            keycode_status = eLicenseStatus.eInfinite;
                        }
                        else if (status >= 0)
                        {//期限内
                            keycode_status = eLicenseStatus.eAlive;
                        }
                        else
                        {
                            keycode_status = eLicenseStatus.eDead;
                        }
                    }
                }
                #endregion For KeyCodeLicense

                return true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                MessageTaskDialog.ShowErrorMessage(MainForm.Instance, ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Re-reads all license state, then replaces the IDBOX file data with the given file. The
        /// serial status and end date that Initialize computed are not recomputed from this file.
        /// </summary>
        public bool Load(string filepath)
        {
            try
            {
                if (!Initialize()) return false;
                return licdate.Load(filepath);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The file name is the serial number read during Initialize plus .lic, looked up in the
        /// downloaded license directory; download is set by LicExpDateFile.Load.
        /// </summary>
        public bool Load(IWin32Window owner, out bool download)
        {
            download = false;
            try
            {
                if (!Initialize()) return false;
                if (!licenseURL.IsLoaded)
                {
                    string errormsg;
                    if (!SearchManagerInfo.Load(ref licenseURL, out errormsg))
                    {
                        // The download error is shown to the user here, while any later exception
                        // only returns false.
                        MessageTaskDialog.ShowErrorMessage(owner, errormsg);
                        return false;
                    }
                }
                return licdate.Load(licenseURL.LicFileDir, serial_number + ".lic", out download);
            }
            catch
            {
                return false;
            }
        }

        public bool ValidateLicenseCode(string liccode)
        {
            try
            {
                return lic.ValidateLicenseCode(liccode);
            }
            catch
            {
                return false;
            }
        }
        #endregion Methods

        #region static
        /// <summary>
        /// Writes the current-user value only, and a failed write is silent.
        /// </summary>
        public static void SaveRegistry(string regName, string regValue)
        {
            try
            {
                Registry.SetValue(regHKCUUserInfo, regName, regValue);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Looks up the current-user value first and falls back to the machine-wide one.
        /// </summary>
        public static string LoadRegistry(string regName)
        {
            try
            {
                string regValue = Registry.GetValue(regHKCUUserInfo, regName, "") as string;
                if (string.IsNullOrEmpty(regValue))
                {
                    regValue = Registry.GetValue(regHKLMUserInfo, regName, "") as string;
                }
                // A missing key gives null, and a non-string value becomes null through as, so
                // both end up as an empty string.
                return regValue ?? "";
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Unparsable input, including an empty string, comes back unchanged, and an exception
        /// gives an empty string. For example, a stored first day of a month displays as the last
        /// day of the previous month.
        /// </summary>
        public static string ConvertDateForDisplay(string value)
        {
            try
            {
                DateTime date;
                if (!DateTime.TryParse(value, out date)) return value;

                date = date.AddDays(-1);
                //表示上は、「～日まで使用可能」は「～日」に見せる
                return date.ToString("yyyy/MM/dd");
            }
            catch
            {
                return string.Empty;
            }
        }

        private bool IsRunningLicenseService()
        {
            return true;
        }
        #endregion static
    }

    /// <summary>
    /// Holds the two values read from the downloaded product information XML; IsLoaded needs both
    /// to be non-empty.
    /// </summary>
    public class SearchManagerInfo
    {
        public const string URL_SEARCH_MANAGER = "http://www.vendor.example/products/searchmanager/info.xml";

        public string LicFileDir = string.Empty;//ライセンスファイル配布場所
        public string LicSignPage = string.Empty;//ライセンスページURL

        #region Properties
        public bool IsLoaded
        {
            get
            {
                return (!string.IsNullOrEmpty(LicFileDir) && !string.IsNullOrEmpty(LicSignPage));
            }
        }
        #endregion Properties

        #region static
        /// <summary>
        /// Sends a HEAD request for the information file and treats any response that arrives
        /// without an exception as connected. HttpWebRequest throws for error status codes, so
        /// those also count as not connected.
        /// </summary>
        public bool InternetConnected()
        {
            try
            {
                System.Net.HttpWebRequest req = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(URL_SEARCH_MANAGER);
                req.Method = "HEAD";
                using (System.Net.HttpWebResponse resp = (System.Net.HttpWebResponse)req.GetResponse())
                {
                    System.Net.HttpStatusCode n = resp.StatusCode;
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Checks connectivity first, so an offline machine gets the resource message without a
        /// download attempt. Otherwise it downloads the XML to a temporary file and has FileIO fill
        /// licurl from it.
        /// </summary>
        public static bool Load(ref SearchManagerInfo licurl, out string errormsg)
        {
            if (!licurl.InternetConnected())
            {
                errormsg = ResourceProp.MESSAGE_CHECK_INTERNET;
                return false;
            }
            // GetTempFileName creates an empty file to reserve the name; that file is deleted so
            // DownloadFile writes a new one at the same path.
            string filepath = Path.GetTempFileName();
            try
            {
                File.Delete(filepath);

                using (System.Net.WebClient wc = new System.Net.WebClient())
                {
                    wc.DownloadFile(URL_SEARCH_MANAGER, filepath);
                }
                return FileIO.Load_LicenseURL(filepath, ref licurl, out errormsg);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                errormsg = "LicenseURL.Load Error" +
                    Environment.NewLine + ex.Message;
                return false;
            }
            finally
            {
                try
                {
                    // The temporary file is removed after a half-second pause whatever the
                    // outcome, and any error during removal is ignored.
                    Thread.Sleep(500);
                    File.Delete(filepath);
                }
                catch
                {
                }
            }
        }
        #endregion static
    }
}
