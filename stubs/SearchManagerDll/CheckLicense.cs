// Stand-in for the licence checker of the vendor's SearchManagerDll. No licence of any kind
// (product licence, IDBOX code, key-code licence, CAD or CSW licence) exists here and no CAD
// process is taken as running, so every check refuses.
namespace SearchManagerDll
{
    public class CheckLicense
    {
        /// <summary>Serial code of the attached IDBOX; none is attached.</summary>
        public string IDBOXCode { get { return string.Empty; } }

        /// <summary>Licence code and last date of the key-code licence; none is loaded.</summary>
        public string LicenseCode { get { return string.Empty; } }
        public string LastDate { get { return string.Empty; } }

        /// <summary>Days left of the key-code licence; a negative value means expired.</summary>
        public int Status { get { return -1; } }

        public bool HasSearchManagerLicense() { return false; }
        public bool HasCADSUPERLicense() { return false; }
        public bool HasCSWLicense() { return false; }
        public bool IsRunWorksProcess() { return false; }
        public bool LoadLicenseData() { return false; }
        public bool ValidateLicenseCode(string liccode) { return false; }
    }
}
