using System.Runtime.InteropServices;

namespace SwDocumentMgr
{
    /// <summary>
    /// Status of reference (dependency) information in a document.
    /// </summary>
    [TypeLibType(16)]
    [GuidAttribute("023822B8-2716-4104-81EF-F0A105184BBA")]
    [ComVisible(true)]
    public enum SwDmReferenceStatus
    {
        /// <summary>
        /// These COM-visible values are fixed numbers that callers across the interop boundary
        /// depend on, so renumbering them breaks those callers.
        /// </summary>
        swDmReferenceStatusUnknown = 0,
        swDmReferenceStatusBroken = 1,
        swDmReferenceStatusNotBroken = 2,
    }

    /// <summary>
    /// Return values when attempting to open a document.
    /// </summary>
    [TypeLibType(16)]
    [GuidAttribute("B3373D34-0D7B-4E3B-8458-A84D54ECF47C")]
    [ComVisible(true)]
    public enum SwDmDocumentOpenError
    {
        /// <summary>
        /// None is zero, so any non-zero value means the open failed.
        /// </summary>
        swDmDocumentOpenErrorNone = 0,
        swDmDocumentOpenErrorFail = 1,
        swDmDocumentOpenErrorNonSW = 2,
        swDmDocumentOpenErrorFileNotFound = 3,
    }

    /// <summary>
    /// Document types. For conciseness sake, document is being used to describe both Documents and Components inside the DCP.
    /// </summary>
    [TypeLibType(16)]
    [GuidAttribute("46AC2AEE-4EE9-4A29-9966-78300320C0F6")]
    [ComVisible(true)]
    public enum SwDmDocumentType
    {
        /// <summary>
        /// Unknown is zero, so an unassigned field reads as unknown.
        /// </summary>
        swDmDocumentUnknown = 0,
        swDmDocumentPart = 1,
        swDmDocumentAssembly = 2,
        swDmDocumentDrawing = 3,
    }
}
