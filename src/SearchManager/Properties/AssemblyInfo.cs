using System.Runtime.InteropServices;

// The trial's first-start date is kept in the registry under this Guid (Utility.GUIDkeyname).
[assembly: Guid("6f2b7d4e-93a1-4c58-b0e6-2d81f5a9c3b7")]
[assembly: ComVisible(false)]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("SearchManager.Tests")]
