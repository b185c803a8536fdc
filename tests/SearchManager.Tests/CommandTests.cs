/*
 * Drives the program's file commands end to end against a fresh temporary pair of src and work
 * folders. Each test writes source files, runs a command through its dialog over the main window,
 * and then checks file contents, read-only attributes and lock values read back through
 * SearchManagerPropertyMgr. The constructor rebuilds the static settings, data manager and result
 * list on MainForm, so each test starts from the same state. Tests run one after another because
 * parallelization is disabled for the assembly. Message boxes are closed by a timer that polls
 * Application.OpenForms: show fails the test if any box appeared, and boxes returns the texts to
 * tests that expect them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SearchManager.Control;
using SearchManager.Dialog;
using SearchManager.ManageData;
using Xunit;
using static SearchManager.Tests.Helpers;

namespace SearchManager.Tests
{
    /// <summary>
    /// The file commands run through their task dialogs (options turned off, as a user can), which
    /// run the batch on a background worker behind the progress dialog.
    /// </summary>
    [Collection("WinForms")]
    public class CommandTests : IDisposable
    {
        /// <summary>
        /// A new GUID gives each test instance its own folder, so runs never see each other's
        /// files; Dispose removes it.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "smcmd" + Guid.NewGuid().ToString("N"));
        private readonly string src, work;

        public CommandTests()
        {
            // A main form is created when there is none, or when the existing one belongs to
            // another thread and so cannot own dialogs shown from this test's thread.
            if (MainForm.Instance == null || MainForm.Instance.InvokeRequired) new MainForm();
            src = Directory.CreateDirectory(Path.Combine(root, "src")).FullName;
            work = Directory.CreateDirectory(Path.Combine(root, "work")).FullName;
            // The folder pair named test maps src to work; rebuilding the settings here keeps
            // changes such as KeepCheckout or ChangeReadOnlyCheckout from carrying over between
            // tests.
            MainForm.SystemSetting = new SystemSetting();
            MainForm.SystemSetting.Initialize();
            MainForm.SystemSetting.SearchManagerList.Add(new FOLDERPAIR { Name = "test", SrcFolder = src, WorkFolder = work });
            MainForm.UserSetting = new UserSetting { Hide_Download = true, Hide_Checkout = true, Hide_Checkin = true, ReferenceFile = false, LinkFile = false };
            MainForm.ManageData = new DataManager();
            MainForm.Instance.InitResultList();
        }

        public void Dispose()
        {
            // Download and checkout leave read-only files behind, and a recursive Directory.Delete
            // fails on those, so their attributes are cleared first.
            foreach (string file in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
                System.IO.File.SetAttributes(file, FileAttributes.Normal);
            Directory.Delete(root, true);
        }

        private string write(string name, params string[] lines)
        {
            string path = Path.Combine(src, name);
            // Creates any subfolder in the name, for example sub for sub/a.txt.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            System.IO.File.WriteAllLines(path, lines);
            return path;
        }

        private static bool readOnly(string path)
        {
            return (System.IO.File.GetAttributes(path) & FileAttributes.ReadOnly) != 0;
        }

        /// <summary>
        /// Shows the task dialog over the main window; a message box that comes up is closed and
        /// fails the test with its text.
        /// </summary>
        private static void show(BaseTaskDialog dialog)
        {
            // The using block disposes the dialog even when the assertion fails. The checks that
            // follow each call rely on Show returning only after the batch has finished.
            using (dialog)
                Assert.Empty(boxes(() => dialog.Show(MainForm.Instance)));
        }

        /// <summary>
        /// Runs code; each message box that comes up is closed. Returns their texts.
        /// </summary>
        private static List<string> boxes(Action code)
        {
            List<string> texts = new List<string>();
            // A WinForms timer ticks on this thread's message loop, so it fires only while code
            // pumps messages, for example inside a modal dialog or a message box.
            using (Timer timer = new Timer() { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    // ToList copies the list because closing a form changes Application.OpenForms
                    // during the loop. Only visible forms whose type is named MessageBoxForm are
                    // closed, so task and progress dialogs are left open.
                    foreach (System.Windows.Forms.Form f in Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(f => f.Visible && f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        // The text is read from the non-public msgbox_text field by reflection;
                        // when that field is missing or null, the form's caption is used instead.
                        texts.Add(f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f) as string ?? f.Text);
                        f.Close();
                    }
                };
                timer.Start();
                code();
            }
            return texts;
        }

        private static void manage(ManageTaskDialog dialog, params string[] files)
        {
            dialog.AddFileList(files);
            show(dialog);
        }

        private static SearchManagerPropertyMgr lockOf(string path)
        {
            SearchManagerPropertyMgr mgr = new SearchManagerPropertyMgr();
            // Returns null when no lock data loads for the file, and tests read null as not
            // checked out.
            return mgr.Load(path) ? mgr : null;
        }

        private static string value(SearchManagerPropertyMgr mgr, string key)
        {
            // The key is a resource id; the property name it stands for comes from Res.
            return (string)mgr.GetProperty(Res.GetString(key)).Value;
        }

        [Fact]
        public void Download_CopiesTheAssemblyAndTheFilesItReferences()
        {
            write("bolt.sldprt", "");
            string asm = write("frame.sldasm", "ref=bolt.sldprt");
            // With ReferenceFile on, the download also fetches bolt.sldprt, which frame.sldasm
            // names on its ref= line.
            MainForm.UserSetting.ReferenceFile = true;
            manage(new DownloadTaskDialog(), asm);
            Assert.Equal("ref=bolt.sldprt", System.IO.File.ReadAllText(Path.Combine(work, "frame.sldasm")).Trim());
            Assert.True(System.IO.File.Exists(Path.Combine(work, "bolt.sldprt")));
            // A plain download is expected to leave the work copy read-only, unlike a checkout.
            Assert.True(readOnly(Path.Combine(work, "frame.sldasm")));
        }

        [Fact]
        public void Checkout_CopiesLocksAndMakesTheSourceReadOnly()
        {
            string a = write("a.txt", "hello");
            // With ChangeReadOnlyCheckout on, checkout is expected to make the source read-only
            // and the work copy writable.
            MainForm.SystemSetting.ChangeReadOnlyCheckout = true;
            MainForm.UserSetting.Comment_Checkout = "fixing";
            manage(new CheckoutTaskDialog(), a);
            Assert.Equal("hello", System.IO.File.ReadAllText(Path.Combine(work, "a.txt")).Trim());
            Assert.False(readOnly(Path.Combine(work, "a.txt")));
            Assert.True(readOnly(a));
            SearchManagerPropertyMgr mgr = lockOf(a);
            Assert.Equal(Environment.UserName, value(mgr, "SEARCHMGR_CHECKOUTUSER"));
            Assert.Equal(Environment.MachineName, value(mgr, "SEARCHMGR_CHECKOUTPC"));
            Assert.Equal("fixing", value(mgr, "SEARCHMGR_COMMENT"));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void Checkout_KeepsAnEditedWorkFileWhenTheUserSkipsIt(bool newer)
        {
            string a = write("a.txt", "hello");
            string w = Path.Combine(work, "a.txt");
            System.IO.File.WriteAllText(w, "edited");
            // Covers a work file both newer and older than the source. Per the comment below, the
            // question still comes up either way because the edited work copy is writable.
            System.IO.File.SetLastWriteTime(w, DateTime.Now.AddMinutes(newer ? 1 : -1));
            using (Timer timer = new Timer() { Interval = 100 })
            {
                // The overwrite question (newer or writable work file) is answered with its Skip link.
                timer.Tick += delegate
                {
                    // Every open form is searched, nested controls included, for a button named
                    // Skip, so the answer is given whichever form asks the question.
                    foreach (System.Windows.Forms.Form f in Application.OpenForms.Cast<System.Windows.Forms.Form>().ToList())
                        foreach (Button skip in f.Controls.Find("Skip", true))
                            skip.PerformClick();
                };
                timer.Start();
                manage(new CheckoutTaskDialog(), a);
            }
            Assert.Equal("edited", System.IO.File.ReadAllText(w));
            // Skipping the copy still leaves the source checked out.
            Assert.True(lockOf(a).IsCheckout);
        }

        [Fact]
        public void Checkout_OfAFileCheckedOutByAnotherUser_OnlyDownloads()
        {
            string a = write("a.txt", "hello");
            // Because another user holds the lock, the checkout is expected only to download: the
            // lock keeps that user, and the work copy stays read-only.
            LockBy(a, "someone", "");
            manage(new CheckoutTaskDialog(), a);
            Assert.Equal("someone", value(lockOf(a), "SEARCHMGR_CHECKOUTUSER"));
            Assert.True(readOnly(Path.Combine(work, "a.txt")));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void Checkin_CopiesTheWorkFileBackAndReleasesOrKeepsTheLock(bool keep)
        {
            string a = write("a.txt", "hello");
            string w = Path.Combine(work, "a.txt");
            manage(new CheckoutTaskDialog(), a);
            System.IO.File.WriteAllText(w, "edited");
            // The edited work copy is made a minute newer than the source before checkin.
            System.IO.File.SetLastWriteTime(w, DateTime.Now.AddMinutes(1));
            MainForm.UserSetting.KeepCheckout = keep;
            MainForm.UserSetting.Comment_Checkin = "done";
            manage(new CheckinTaskDialog(), w);
            Assert.Equal("edited", System.IO.File.ReadAllText(a));
            SearchManagerPropertyMgr mgr = lockOf(a);
            // With KeepCheckout, the lock stays and takes the checkin comment, and the work copy
            // stays writable. Without it, the lock is gone and the work copy turns read-only.
            Assert.Equal(keep, mgr != null && mgr.IsCheckout);
            if (keep) Assert.Equal("done", value(mgr, "SEARCHMGR_COMMENT"));
            Assert.Equal(!keep, readOnly(w));
        }

        [Fact]
        public void CancelCheckout_ReleasesTheLockAndLeavesTheSource()
        {
            string a = write("a.txt", "hello");
            manage(new CheckoutTaskDialog(), a);
            System.IO.File.WriteAllText(Path.Combine(work, "a.txt"), "edited");
            manage(new CancelCheckoutTaskDialog(), a);
            Assert.Equal("hello", System.IO.File.ReadAllText(a).Trim());
            SearchManagerPropertyMgr mgr = lockOf(a);
            // Either no lock data is left or it no longer shows a checkout; both count as
            // released.
            Assert.True(mgr == null || !mgr.IsCheckout);
            // Cancelling leaves the edited work copy as it is.
            Assert.Equal("edited", System.IO.File.ReadAllText(Path.Combine(work, "a.txt")));
        }

        [Fact]
        public void NewFolder_IsCreatedUnderTheSelectedFolder()
        {
            // CreateNewFolder acts on the selected tree node, so the tree is loaded and its first
            // node, expected to be the only pair's src, is expanded and selected.
            MainForm.Instance.SMTreeView.Load();
            SMTreeNode node = (SMTreeNode)MainForm.Instance.SMTreeView.Nodes[0];
            node.CreateChildNodes();
            MainForm.Instance.SMTreeView.SelectedNode = node;
            Assert.True(new FolderCommandMenu().CreateNewFolder());
            Assert.True(Directory.Exists(Path.Combine(src, Res.GetString("TEXT_NEWFOLDERNAME"))));
        }

        [Fact]
        public void Rename_RenamesTheFileAndTheFolderOnDisk()
        {
            string a = write(Path.Combine("sub", "a.txt"), "x");
            Assert.True(MainForm.ManageData.GetDataEx(a).Rename("b.txt", false));
            Assert.True(System.IO.File.Exists(Path.Combine(src, "sub", "b.txt")));
            // Renaming the folder after the file shows that b.txt moves along with it.
            Assert.True(MainForm.ManageData.GetDataEx(Path.Combine(src, "sub")).Rename("sub2", true));
            Assert.True(System.IO.File.Exists(Path.Combine(src, "sub2", "b.txt")));
            Assert.False(Directory.Exists(Path.Combine(src, "sub")));
        }

        [Fact]
        public void Delete_RemovesFilesAndFolders()
        {
            string a = write("a.txt", "x");
            write(Path.Combine("sub", "b.txt"), "x");
            DeleteFileTaskDialog dialog = new DeleteFileTaskDialog();
            // A file and a non-empty folder are deleted in one batch.
            dialog.SetFileList(new string[] { a, Path.Combine(src, "sub") });
            show(dialog);
            Assert.False(System.IO.File.Exists(a));
            Assert.False(Directory.Exists(Path.Combine(src, "sub")));
        }

        [Fact]
        public void CopyAndMove_PutTheItemsIntoTheFolder()
        {
            string a = write("a.txt", "x");
            write(Path.Combine("sub", "b.txt"), "y");
            string dest = Directory.CreateDirectory(Path.Combine(src, "dest")).FullName;
            CopyFileTaskDialog copy = new CopyFileTaskDialog();
            copy.SetPathList(new string[] { a, Path.Combine(src, "sub") }, src);
            show(copy);
            // Copying items into the folder they already live in gives them numbered names, a
            // (2).txt and sub (2), and the folder's contents are copied too.
            Assert.Equal(new[] { Path.Combine(src, "a (2).txt"), Path.Combine(src, "sub (2)") }, copy.GetDestPaths().Select(p => p.Replace('\\', '/')));
            Assert.Equal("y", System.IO.File.ReadAllText(Path.Combine(src, "sub (2)", "b.txt")).Trim());
            MoveFileTaskDialog move = new MoveFileTaskDialog();
            // Moving into dest, where no name collides, keeps the names and removes the items from
            // src.
            move.SetPathList2(new string[] { a, Path.Combine(src, "sub") }, dest);
            show(move);
            Assert.True(System.IO.File.Exists(Path.Combine(dest, "a.txt")) && !System.IO.File.Exists(a));
            Assert.True(System.IO.File.Exists(Path.Combine(dest, "sub", "b.txt")) && !Directory.Exists(Path.Combine(src, "sub")));
        }

        [Fact]
        public void OpenAndOpenFolder_WithNoApplicationHere_ShowTheReason()
        {
            ManageData.File file = (ManageData.File)MainForm.ManageData.GetDataEx(write("a.txt", "x"));
            List<string> texts = boxes(() =>
            {
                Assert.False(file.Open(true));
                Assert.False(file.OpenFolder(true));
            });
            Assert.Equal(eResultStatus.eError, file.Result.Status);
            // With no application for the file, each of the two calls fails with an error result
            // and shows one box carrying that result's text.
            Assert.Equal(2, texts.Count);
            Assert.All(texts, t => Assert.Equal(file.Result.Text, t));
        }

        [Fact]
        public void ResultTab_ListsEachFileWithItsStatus()
        {
            string a = write("a.txt", "x"), b = write("b.txt", "y");
            manage(new DownloadTaskDialog(), a, b);
            // b is downloaded twice; its second run is expected to give an information status,
            // while a keeps the success status from its only run.
            manage(new DownloadTaskDialog(), b);
            ResultPanel panel = new ResultPanel();
            panel.ShowPanel(new string[] { a, b });
            ListView list = (ListView)panel.Controls.Find("ListView_CmdResult", true)[0];
            // Each row pairs the file name in the second column with its image index, which equals
            // the eResultStatus value; the rows are sorted because their order is not asserted.
            Assert.Equal(new[] { "a.txt:" + (int)eResultStatus.eSuccess, "b.txt:" + (int)eResultStatus.eInfomation }, list.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text + ":" + i.ImageIndex).OrderBy(s => s));
        }
    }
}
