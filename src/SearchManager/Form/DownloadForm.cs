namespace SearchManager.Form
{
    /// <summary>
    /// Options of a download: the check-out form without the comment, its Copy box making the work
    /// copies writable.
    /// </summary>
    public class DownloadForm : CheckoutForm
    {
        public DownloadForm() : base(Properties.Resources.FORMTITLE_DOWNLOAD, Properties.Resources.TEXT_WRITABLE_WORKFILE, false) { }

        public bool WriteFile { get { return Copy; } set { Copy = value; } }
    }
}
