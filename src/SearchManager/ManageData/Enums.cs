using System;

namespace SearchManager.ManageData
{
    /// <summary>
    /// Kind of a managed item.
    /// </summary>
    public enum eDataType { eFile, eFolder, eSWFile }

    /// <summary>
    /// Where a property comes from: the file system, the document's custom properties or the lock file.
    /// </summary>
    public enum ePropertyType { eFile, eOffice, eCsMgr }

    /// <summary>
    /// Value type of a property; the numbers are the property system's display types.
    /// </summary>
    public enum ePropertyValueType { ePDDT_STRING = 0, ePDDT_NUMBER = 1, ePDDT_BOOLEAN = 2, ePDDT_DATETIME = 3 }

    /// <summary>
    /// Why a file is left out of the managed lists (eInclude: it is not).
    /// </summary>
    public enum eExcludeType { eInclude, eSearchMgrFile, ePatternFile, eHiddenFile, eSystemFile }

    /// <summary>
    /// Overlay drawn on a file's icon.
    /// </summary>
    public enum eIconType { eDefault, eCheckout, eReadonly, eCopy, eCut }

    /// <summary>
    /// Outcome of an operation; the first four numbers are the result list's image indexes.
    /// </summary>
    public enum eResultStatus { eError = 0, eWarning = 1, eSuccess = 2, eInfomation = 3, eNone }

    /// <summary>
    /// Status and message of the last operation on a Data item.
    /// </summary>
    public class DataResult
    {
        public eResultStatus Status { get; set; }
        public string Text { get; set; }

        public DataResult()
        {
            Clear();
        }

        /// <summary>
        /// Back to "nothing decided yet".
        /// </summary>
        public void Clear()
        {
            Status = eResultStatus.eNone;
            Text = string.Empty;
        }
    }
}
