using System;
using System.Linq;
using System.Resources;
using Microsoft.Win32;
using SearchManager.ManageData;
using Xunit;

namespace SearchManager.Tests
{
    /// <summary>
    /// What the test classes share: the program's texts, a lock file as another user's check-out
    /// leaves it, and putting back the files and registry values a test changes.
    /// </summary>
    internal static class Helpers
    {
        public static readonly ResourceManager Res = new ResourceManager("SearchManager.Properties.Resources", typeof(MainForm).Assembly);

        /// <summary>Leaves a lock file as another user's check-out would.</summary>
        public static void LockBy(string path, string user, string comment)
        {
            SearchManagerPropertyMgr mgr = new SearchManagerPropertyMgr();
            mgr.GetProperty(Res.GetString("SEARCHMGR_CHECKOUTUSER")).Value = user;
            mgr.GetProperty(Res.GetString("SEARCHMGR_CHECKOUTPC")).Value = "PC-2";
            mgr.GetProperty(Res.GetString("SEARCHMGR_COMMENT")).Value = comment;
            string error;
            Assert.True(mgr.Save(path, out error), error);
        }

        /// <summary>Runs body, then puts back the files and the HKEY_CURRENT_USER values ({key, name}) as they were.</summary>
        public static void Keep(string[] files, string[][] values, Action body)
        {
            byte[][] oldFiles = files.Select(f => System.IO.File.Exists(f) ? System.IO.File.ReadAllBytes(f) : null).ToArray();
            object[] oldValues = values.Select(v => Registry.GetValue(v[0], v[1], null)).ToArray();
            try { body(); }
            finally
            {
                for (int i = 0; i < files.Length; i++)
                {
                    if (oldFiles[i] != null) System.IO.File.WriteAllBytes(files[i], oldFiles[i]);
                    else if (System.IO.File.Exists(files[i])) System.IO.File.Delete(files[i]);
                }
                for (int i = 0; i < values.Length; i++)
                {
                    if (oldValues[i] != null) Registry.SetValue(values[i][0], values[i][1], oldValues[i]);
                    else using (RegistryKey k = Registry.CurrentUser.OpenSubKey(values[i][0].Substring(@"HKEY_CURRENT_USER\".Length), true)) k?.DeleteValue(values[i][1], false);
                }
            }
        }
    }
}
