/*
 * Exercises the settings, folder-pair, file-copy and licence code against real files in a
 * temporary folder and against values in the current user's registry. The constructor creates a
 * fresh folder for each test instance, and Dispose removes it with everything written during the
 * test. Tests that change registry values run inside the Keep helper, which is given the key and
 * value name to put back. Most assertions pass the method's error output as the message, so a
 * failed call reports its own reason.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using SearchManager.Common;
using SearchManager.ManageData;
using Xunit;
using static SearchManager.Tests.Helpers;

namespace SearchManager.Tests
{
    /// <summary>
    /// Settings files, folder pairs, file operations and the licence/trial state.
    /// Registry values at fixed places (the system settings path, the trial dates) are put back afterwards.
    /// </summary>
    public class SettingsTests : IDisposable
    {
        /// <summary>
        /// The GUID in "N" format is 32 hex digits with no dashes, so each instance gets its own
        /// folder name.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "smset" + Guid.NewGuid().ToString("N"));

        public SettingsTests()
        {
            Directory.CreateDirectory(root);
        }

        public void Dispose()
        {
            // Directory.Delete fails on read-only files, and the copy test leaves one, so every
            // file's attributes are reset first.
            foreach (string f in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
                System.IO.File.SetAttributes(f, FileAttributes.Normal);
            Directory.Delete(root, true);
        }

        private static FOLDERPAIR pair(string name, string src, string work)
        {
            return new FOLDERPAIR { Name = name, SrcFolder = src, WorkFolder = work };
        }

        [Fact]
        public void SystemSettingIsSavedAndLoadedAtTheRegisteredPath()
        {
            // SetSystemSettingFilePath overwrites this registry value, so it is the one handed to
            // Keep.
            Keep(new string[0], new[] { new[] { @"HKEY_CURRENT_USER\Software\Zallevel\SearchManager", "SystemSetting" } }, () =>
            {
                string error, path = Path.Combine(root, "shared", "SystemSetting.xml");
                // The "shared" subfolder does not exist yet, and Save is expected to create the
                // file there.
                Assert.True(SystemSetting.SetSystemSettingFilePath(path, out error), error);

                SystemSetting setting = new SystemSetting();
                setting.Initialize();
                setting.SearchManagerList.Add(pair("Drawings", Path.Combine(root, "src1"), Path.Combine(root, "work1")));
                setting.SearchManagerList.Add(pair("Parts", Path.Combine(root, "src2"), ""));
                setting.AppMode = eAppMode.SearchOnly;
                setting.FileExcList.Add("*.bak");
                setting.ExcludeHiddenFile = true;
                string registered;
                // The path is read back from the registry rather than reused, so the test also
                // checks that it was stored.
                Assert.True(SystemSetting.GetSystemSettingFilePath(out registered, out error), error);
                Assert.True(SystemSetting.Save(registered, setting, out error), error);
                Assert.True(System.IO.File.Exists(path));

                SystemSetting loaded = new SystemSetting();
                // Load takes no path, so it can only find the file through the registered value.
                Assert.True(SystemSetting.Load(ref loaded, out error), error);
                Assert.True(loaded.IsEqualSearchManagerFolderList(setting.SearchManagerList));
                Assert.Equal(eAppMode.SearchOnly, loaded.AppMode);
                Assert.Equal(new[] { "*.bak" }, loaded.FileExcList);
                Assert.True(loaded.ExcludeHiddenFile);
                // The test adds no property entries, so the expected three come from Initialize or
                // from Load.
                Assert.Equal(3, loaded.CsMgrPropList.Count);
            });
        }



        [Fact]
        public void GetFolderPathMapsSourceAndWorkCopies()
        {
            string src = Path.Combine(root, "src"), work = Path.Combine(root, "work");
            SystemSetting setting = new SystemSetting();
            setting.Initialize();
            // Both folders end in a separator, while the paths looked up below do not.
            setting.SearchManagerList.Add(pair("A", src + Path.DirectorySeparatorChar, work + Path.DirectorySeparatorChar));
            string s, w;

            // For example, src/sub/a.txt maps to work/sub/a.txt, and the source path is returned
            // unchanged.
            Assert.True(setting.GetFolderPath(Path.Combine(src, "sub", "a.txt"), out s, out w));
            Assert.Equal(Path.Combine(work, "sub", "a.txt"), w);
            Assert.Equal(Path.Combine(src, "sub", "a.txt"), s);
            // The mapping also works in reverse, from a work copy back to its source.
            Assert.True(setting.GetFolderPath(Path.Combine(work, "sub", "a.txt"), out s, out w));
            Assert.Equal(Path.Combine(src, "sub", "a.txt"), s);

            // "srcx" starts with the same letters as "src" but lies outside it, so the lookup
            // fails and s is set to empty.
            Assert.False(setting.GetFolderPath(Path.Combine(root, "srcx", "a.txt"), out s, out w));
            Assert.Equal("", s);
        }


        [Fact]
        public void LicenceIsRefusedWithoutAnyLicence()
        {
            string licfile = Path.Combine(root, "0000.lic");
            System.IO.File.WriteAllText(licfile, "ExpDate=2099/12/31");
            License license = new License();

            // Initialize still succeeds when no licence is present and leaves the type as eNone.
            Assert.True(license.Initialize());
            Assert.Equal(eLicenseType.eNone, license.Type);
            Assert.False(license.HasSearchManagerLicense());
            Assert.False(license.HasCSWLicense());
            Assert.Equal(eLicenseStatus.eNone, license.IDBOX_ExpDateStatus);
            Assert.Equal(eLicenseStatus.eNone, license.KeyCode_ExpDateStatus);
            Assert.False(license.ValidateLicenseCode("ABCD-EFGH-IJKL"));
            // A file with only an expiry line is refused, and the expiry date stays empty.
            Assert.False(license.Load(licfile));
            Assert.Equal("", license.LicExpDate.ExpDate);
        }

        [Fact]
        public void TrialDateStoredAtFirstStartDecidesTrialStatus()
        {
            System.Reflection.Assembly program = typeof(MainForm).Assembly;
            // The doubled braces in the format string produce literal braces around the assembly's
            // GUID.
            string key = string.Format(@"HKEY_CURRENT_USER\Software\Classes\CLSID\{{{0}}}", ((GuidAttribute)Attribute.GetCustomAttribute(program, typeof(GuidAttribute))).Value);
            Version ver = program.GetName().Version;
            // The value name uses major and minor version, so version 3.2 gives "init32".
            string name = string.Format("init{0}{1}", ver.Major, ver.Minor);
            Keep(new string[0], new[] { new[] { key, name } }, () =>
            {
                // An empty value means no first start has been recorded, so the trial status is
                // eNone.
                Registry.SetValue(key, name, "");
                License license = new License();
                license.Initialize();
                Assert.Equal(eLicenseStatus.eNone, license.Trial_ExpDateStatus);

                Utility.SetFirstBootDate();
                license.Initialize();
                Assert.Equal(eLicenseStatus.eAlive, license.Trial_ExpDateStatus);
                // A start recorded today expires one month later minus one day; a start on the
                // 10th expires on the 9th of the next month.
                Assert.Equal(DateTime.Now.AddMonths(1).AddDays(-1).ToString("yyyy/MM/dd"), license.Trial_ExpDate);

                // The value is stored encrypted with the program's own Ecrypt, as an OLE
                // Automation date two months back, which is past the one-month trial.
                Registry.SetValue(key, name, LicExpDateFile.Ecrypt(DateTime.Now.AddMonths(-2).ToOADate().ToString()));
                license.Initialize();
                Assert.Equal(eLicenseStatus.eDead, license.Trial_ExpDateStatus);

                // A stored value that is not a date the program wrote ends the trial too.
                Registry.SetValue(key, name, LicExpDateFile.Ecrypt("x"));
                license.Initialize();
                Assert.Equal(eLicenseStatus.eDead, license.Trial_ExpDateStatus);
            });
        }



        [Fact]
        public void FolderListComparesByValue()
        {
            SystemSetting setting = new SystemSetting();
            setting.SearchManagerList.Add(pair("A", "/s/", "/w/"));

            // The pairs are separate instances, so equality must come from their field values.
            Assert.True(setting.IsEqualSearchManagerFolderList(new List<FOLDERPAIR> { pair("A", "/s/", "/w/") }));
            Assert.False(setting.IsEqualSearchManagerFolderList(new List<FOLDERPAIR> { pair("A", "/s/", "/w2/") }));
            // An empty list does not match a list with one pair.
            Assert.False(setting.IsEqualSearchManagerFolderList(new List<FOLDERPAIR>()));
        }

        [Fact]
        public void CopyCreatesTheFolderAndReplacesAReadOnlyCopy()
        {
            string src = Path.Combine(root, "a.txt"), dst = Path.Combine(root, "new", "a.txt");
            System.IO.File.WriteAllText(src, "second");
            string error;
            // The "new" folder does not exist yet, so Copy has to create it.
            Assert.True(FileIO.Copy(src, dst, out error), error);
            System.IO.File.WriteAllText(src, "third");
            Assert.True(FileIO.SetReadOnly(dst, true, out error), error);
            Assert.True(FileIO.IsReadOnly(dst));

            // The second copy replaces a read-only destination and leaves the new copy writable.
            Assert.True(FileIO.Copy(src, dst, out error), error);
            Assert.Equal("third", System.IO.File.ReadAllText(dst));
            Assert.False(FileIO.IsReadOnly(dst));
        }
    }
}
