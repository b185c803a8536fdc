/*
 * Runs quick, detailed and grouped searches end to end against real files written into a fresh
 * temporary folder, which the constructor registers as the folder pair "test". Conditions are
 * built through SearchDetailPanel just as the window builds them, gathered by Search into a
 * WindowsSearch, and executed by Run; Names sorts the results so the expected arrays have a fixed
 * order. Tests that need the main window go through WithMainForm, and Answer clicks through any
 * dialogs the tested action opens. The static MainForm settings are shared by every test, so the
 * constructor rebuilds them each time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SearchManager.Common;
using SearchManager.Control;
using SearchManager.Form;
using SearchManager.ManageData;
using Xunit;
using static SearchManager.Tests.Helpers;

namespace SearchManager.Tests
{
    /// <summary>
    /// Quick and detailed searches, grouping and saved filters, run as the program runs them: conditions
    /// from the detail rows, then WindowsSearch.ExecuteWithProgress (with its wait dialog) over the managed folder.
    /// </summary>
    [Collection("WinForms")]
    public class SearchTests : IDisposable
    {
        /// <summary>
        /// A GUID without separators makes each test's folder unique, so files written by one test
        /// never appear in another test's results.
        /// </summary>
        private readonly string src = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "smsearch" + Guid.NewGuid().ToString("N"))).FullName;

        public SearchTests()
        {
            // xUnit creates a new instance for each test, so this gives every test fresh static
            // settings and its own pair.
            MainForm.SystemSetting = new SystemSetting();
            MainForm.SystemSetting.Initialize();
            // The work folder is a sibling path named after src; Dispose deletes only src.
            MainForm.SystemSetting.SearchManagerList.Add(new FOLDERPAIR { Name = "test", SrcFolder = src, WorkFolder = src + "_work" });
            MainForm.UserSetting = new UserSetting();
            MainForm.ListViewSetting.Initialize();
        }

        public void Dispose()
        {
            // The recursive delete removes every file that Write created, including those in
            // subfolders.
            Directory.Delete(src, true);
        }

        /// <summary>
        /// Returns the full path so a caller can overwrite the content or lock the file. The file
        /// holds size 'x' characters, which is size bytes in the default UTF-8 without a BOM, so
        /// Write("report1.txt", 200) gives a 200-byte file for the size conditions.
        /// </summary>
        private string Write(string name, int size = 1, DateTime? modified = null)
        {
            string path = Path.Combine(src, name);
            // Creating the parent lets the name include subfolders, such as "sub/alpha_two.txt".
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            System.IO.File.WriteAllText(path, new string('x', size));
            // The time is set after writing because the write itself would replace it.
            if (modified.HasValue) System.IO.File.SetLastWriteTime(path, modified.Value);
            return path;
        }

        /// <summary>
        /// One detail row as the user fills it: AND/OR, property, condition and value.
        /// </summary>
        private static SearchCondition Row(bool and, string property, string condition, object value)
        {
            SearchDetailPanel panel = new SearchDetailPanel();
            panel.Initialize(2, true);
            // The AND/OR combo lists AND first, so 0 is AND and 1 is OR.
            panel.ComboBox_AndOr.SelectedIndex = and ? 0 : 1;
            // A negative index means the property is not in the combo; the next statement handles
            // that case.
            int index = panel.GetIndexPropertyCombox(property);
            // A property not in the list is added as the "Other" picker adds it.
            panel.ComboBox_Property.SelectedIndex = index >= 0 ? index
                : panel.ComboBox_Property.Items.Add(new PropertyItem(Utility.GetDisplayPropertyName(property), property));
            // The condition combo holds the localized texts, so the resource key is first turned
            // into its text before it is selected.
            panel.ComboBox_Condition.SelectedItem = Res.GetString(condition);
            // A null value, as the grouping rows pass, leaves the text box empty.
            if (value is DateTime) panel.DateTime_Value.Value = (DateTime)value;
            else panel.TextBox_Value.Text = value as string;
            // The condition is read back from the panel, so it goes through the same conversion
            // the window uses.
            return panel.CreateSearchCondition();
        }

        /// <summary>
        /// The folder row, as MainForm adds it for the selected folder when "in folder" is on.
        /// </summary>
        private static SearchCondition InFolder(string folder, bool subfolders)
        {
            SearchDetailPanel panel = new SearchDetailPanel();
            panel.Initialize(2, true);
            // The folder row is loaded into a panel and read back, so it takes the same path as a
            // row the user made.
            panel.LoadSearchCondition(new SearchDirectory(true, folder, subfolders));
            return panel.CreateSearchCondition();
        }

        private static WindowsSearch Search(params SearchCondition[] conditions)
        {
            WindowsSearch ws = new WindowsSearch();
            foreach (SearchCondition c in conditions)
            {
                // Rows of the eGroup type go to GroupList; every other row goes to WhereList in
                // the order given, and that order decides how AND/OR combine.
                if (c.Type == SearchCondition.eConditionType.eGroup) ws.GroupList.Add((GroupCondition)c);
                else ws.WhereList.Add(c);
            }
            // Checks that each search built here reports itself as non-empty and as a combination
            // before any test runs it.
            Assert.False(ws.IsEmpty);
            Assert.True(ws.IsCombination);
            return ws;
        }

        private static List<string> Run(WindowsSearch ws, bool group = false)
        {
            List<string> list;
            string error;
            // With group true, the list holds group values instead of file paths
            // (GroupSearchByYear gets "2019"); the error text becomes the assert message.
            Assert.True(ws.ExecuteWithProgress(out list, group, out error), error);
            return list;
        }

        private static string[] Names(IEnumerable<string> paths)
        {
            // Only file names are compared, so the expected arrays don't depend on the temporary
            // folder path or on result order.
            return paths.Select(Path.GetFileName).OrderBy(n => n).ToArray();
        }

        private static T Field<T>(object o, string name)
        {
            // Reaches MainForm's private toolbar and menu items; a wrong name makes GetField
            // return null, and the call then throws NullReferenceException.
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>
        /// Shows the main window with the test folder and the given filters in its tree and runs body; the settings
        /// files it writes are put back afterwards. The start's loading of the settings and its licence check are
        /// left out (ScreensTests tests them with the start).
        /// </summary>
        private void WithMainForm(Action<MainForm> body, params WindowsSearch[] filters)
        {
            Keep(new[] { Utility.GetDefaultUserSettingPath(), Utility.GetDefaultFilterSettingPath(), Utility.GetDefaultListViewSettingPath(), SearchManager.Core.SQLite.FilePath }, new string[0][], () =>
            {
                // What earlier windows left queued runs now, not in this window's search dialogs.
                Application.DoEvents();
                MainForm form = new MainForm();
                try
                {
                    // The filters passed in become the tree's filter nodes after the folder node,
                    // in order, so the tests reach them as Nodes[1] and Nodes[2].
                    MainForm.SystemSetting.SearchManagerList.Add(new FOLDERPAIR { Name = "test", SrcFolder = src, WorkFolder = src + "_work" });
                    MainForm.FilterSetting = new FilterSetting();
                    MainForm.FilterSetting.FilterList.AddRange(filters);
                    form.SMTreeView.Load();
                    // Builds delegates to MainForm's own handler methods by name and removes them
                    // from Form's events; Substring(9) strips "MainForm_", leaving "Load" and
                    // "Shown".
                    foreach (string handler in new[] { "MainForm_Load", "MainForm_Shown" })
                        typeof(System.Windows.Forms.Form).GetEvent(handler.Substring(9)).RemoveEventHandler(form, Delegate.CreateDelegate(typeof(EventHandler), form, handler));
                    // The form is shown only after the handlers are removed, so Show does not run
                    // them.
                    form.Show();
                    body(form);
                }
                finally
                {
                    form.Dispose();
                    // Clears the private static mainForm after disposal, so the static reference
                    // doesn't carry this window into the next test.
                    typeof(MainForm).GetField("mainForm", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
                }
            });
        }

        /// <summary>
        /// Runs code; an InputNameForm it opens is given name, the folder picker picks the subfolder name of the
        /// first pair, every message box is answered Yes (or OK).
        /// Returns the message texts.
        /// </summary>
        private static List<string> Answer(Action code, string name = null)
        {
            List<string> messages = new List<string>();
            // Tick fires every 50 ms, and a dialog can still be open on the next tick; the set
            // lets each dialog be answered only once.
            HashSet<System.Windows.Forms.Form> seen = new HashSet<System.Windows.Forms.Form>();
            // This is the Windows Forms timer, so Tick runs on the UI thread inside the modal loop
            // of whatever dialog the code opens, while code() is still blocked.
            using (Timer timer = new Timer() { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    // The list is copied because clicking a button closes a form and changes
                    // OpenForms during the loop.
                    foreach (System.Windows.Forms.Form f in Application.OpenForms.Cast<System.Windows.Forms.Form>().ToList())
                    {
                        if (f is MainForm || !f.Visible || !seen.Add(f)) continue;
                        InputNameForm input = f as InputNameForm;
                        if (input != null) { input.InputName = name; input.AcceptButton.PerformClick(); continue; }
                        if (f is SelectFolderListForm)
                        {
                            TreeView tree = f.Controls.OfType<TreeView>().Single();
                            tree.Nodes[0].Expand();
                            // Single throws if the first root node has no child with that text, or
                            // several, so a wrong name fails the test.
                            tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == name);
                            f.AcceptButton.PerformClick();
                            continue;
                        }
                        // A message box draws its text itself; Mono keeps it in msgbox_text. The search's wait
                        // dialog, which has none, closes by itself.
                        string text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f) as string;
                        if (text == null) continue;
                        messages.Add(text);
                        (f.Controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "Yes")
                            ?? f.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == "OK")).PerformClick();
                    }
                };
                timer.Start();
                // The code runs synchronously; the timer is disposed right after, so no later
                // dialog is answered.
                code();
            }
            return messages;
        }

        /// <summary>A left click on the node, as SMTreeView takes it.</summary>
        private static void Click(TreeView tree, TreeNode node)
        {
            // Calls the protected OnClick with the point at the centre of node.Bounds, so a
            // handler that hit-tests the click lands on this node; the node needs real bounds, so
            // the form must be shown.
            typeof(System.Windows.Forms.Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree,
                new object[] { new MouseEventArgs(MouseButtons.Left, 1, node.Bounds.X + node.Bounds.Width / 2, node.Bounds.Y + node.Bounds.Height / 2, 0) });
        }

        /// <summary>The filters as FilterSetting.xml holds them now.</summary>
        private static List<WindowsSearch> SavedFilters()
        {
            string error;
            // A fresh FilterSetting is loaded from disk rather than taken from
            // MainForm.FilterSetting, so the asserts see what was actually written.
            FilterSetting loaded = new FilterSetting();
            Assert.True(FilterSetting.Load(ref loaded, out error), error);
            return loaded.FilterList;
        }

        [Fact]
        public void QuickSearchFindsNamesAndPropertiesAndHonoursInFolder()
        {
            // Among these files, beta.txt does not contain "alpha", and inside.txt matches only
            // through its folder alphadir.
            Write("alpha_one.txt");
            Write("beta.txt");
            Write(Path.Combine("alphadir", "inside.txt"));
            string sub = Path.Combine(src, "sub");
            Write(Path.Combine("sub", "alpha_two.txt"));

            SearchCondition quick = SearchDetailPanel.CreateSearchCondition(null, null, null, "alpha");
            // The test pins only two results of Checksqlword: false for "alpha" here and true for
            // "!!%" further down.
            Assert.False(Utility.Checksqlword(quick.Value));
            Assert.Equal(new[] { "alpha_one.txt", "alpha_two.txt", "inside.txt" }, Names(Run(Search(quick))));

            // "In folder" adds the selected folder as a row of its own.
            SearchCondition folder = InFolder(sub, true);
            // The folder row for sub, with subfolders, leaves one of the three earlier matches.
            Assert.Equal(new[] { "alpha_two.txt" }, Names(Run(Search(quick, folder))));
            // In the window the row follows the tree: it goes once no folder is selected.
            WithMainForm(form =>
            {
                // With "sub" selected the search gives 1 file; once the selection is cleared it
                // gives the same 3 files as the unfiltered run. An empty Answer list means no
                // message box appeared.
                MainForm.UserSetting.SearchInFolder = true;
                form.SMTreeView.Nodes[0].Expand();
                form.SMTreeView.SelectedNode = form.SMTreeView.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "sub");
                Field<ToolStripTextBox>(form, "toolStripTextBox_Quick").Text = "alpha";
                Assert.Empty(Answer(form.toolStripButton_Search.PerformClick));
                Assert.Equal(1, form.MainListView.VirtualListSize);
                form.SMTreeView.SelectedNode = null;
                Assert.Empty(Answer(form.toolStripButton_Search.PerformClick));
                Assert.Equal(3, form.MainListView.VirtualListSize);
            });

            Assert.True(Utility.Checksqlword("!!%"));

            // A "*" in one word leaves the other words matched in part: "bolt" finds "anchorbolts".
            System.IO.File.WriteAllText(Write("plan.txt"), "anchorbolts drawing");
            // The other files hold only 'x' characters, so plan.txt is the only match: "draw*"
            // matches "drawing" and "bolt" matches part of "anchorbolts".
            Assert.Equal(new[] { "plan.txt" }, Names(Run(Search(SearchDetailPanel.CreateSearchCondition(null, null, null, "draw* bolt")))));
        }

        [Fact]
        public void TheFolderPickedForASearchFolderRowLimitsTheSearch()
        {
            Write("alpha_one.txt");
            string sub = Path.Combine(src, "sub");
            Write(Path.Combine("sub", "alpha_two.txt"));

            SearchDetailPanel panel = new SearchDetailPanel();
            panel.Initialize(2, true);
            // Choosing the ":" property opens the folder picker, and Answer picks "sub"; the value
            // becomes the full path of that folder.
            Answer(() => panel.ComboBox_Property.SelectedIndex = panel.GetIndexPropertyCombox(":"), "sub");
            Assert.Equal(sub, panel.TextBox_Value.Text);
            Assert.Equal(new[] { "alpha_two.txt" }, Names(Run(Search(SearchDetailPanel.CreateSearchCondition(null, null, null, "alpha"), panel.CreateSearchCondition()))));
        }

        [Fact]
        public void DetailedSearchWithTwoConditionsAndADateRange()
        {
            // report1 is 200 bytes (March 2020), report2 is 10 bytes (July 2020), other is 500
            // bytes (2021). Name contains "rep" AND size over 100 leaves report1; modified after 1
            // June and before 31 December 2020 leaves report2.
            Write("report1.txt", 200, new DateTime(2020, 3, 1));
            Write("report2.txt", 10, new DateTime(2020, 7, 1));
            Write("other.txt", 500, new DateTime(2021, 2, 1));

            Assert.Equal(new[] { "report1.txt" }, Names(Run(Search(
                Row(true, "System.FileName", "TEXT_CONDITION_CONTAIN", "rep"),
                Row(true, "System.Size", "TEXT_CONDITION_OVER", "100")))));

            Assert.Equal(new[] { "report2.txt" }, Names(Run(Search(
                Row(true, "System.DateModified", "TEXT_CONDITION_OVER", new DateTime(2020, 6, 1)),
                Row(true, "System.DateModified", "TEXT_CONDITION_UNDER", new DateTime(2020, 12, 31))))));
        }

        [Fact]
        public void SearchByCheckoutUserFindsTheLockFile()
        {
            // Each file is locked by a different user; the search by the alice user finds alice's
            // lock file, named the file name plus the lock extension resource, and not the locked
            // file itself.
            foreach (string user in new[] { "alice", "bob" })
                LockBy(Write(user + ".txt"), user, "");

            SearchCondition row = Row(true, Res.GetString("SEARCHMGR_CHECKOUTUSER"), "TEXT_CONDITION_QUICK", "alice");
            Assert.Equal(new[] { "alice.txt" + Res.GetString("SEARCHMGR_EXTNAME") }, Names(Run(Search(row))));
        }

        [Fact]
        public void GroupSearchGivesOneNodePerValueListingItsFiles()
        {
            Write("a.txt");
            Write("b.txt");
            Write("c.csv");
            Write("d");

            // Grouping by extension gives one child node per value, and d, which has no extension,
            // goes under the nothing node. Each child's Tag holds the search for that value, and
            // Run executes it.
            WindowsSearch ws = Search(Row(true, "System.FileExtension", "TEXT_CONDITION_CREATETREE", null));
            Assert.True(ws.IsGroupSearch);
            FilterTreeNode node = new FilterTreeNode(ws);
            Assert.True(node.CreateChildNodes());

            Dictionary<string, string[]> groups = node.Nodes.Cast<SearchTreeNode>()
                .ToDictionary(n => n.Text, n => Names(Run((WindowsSearch)n.Tag)));
            Assert.Equal(new[] { ".csv", ".txt", Res.GetString("TEXT_NOTHING_NODENAME") }, groups.Keys.ToArray());
            Assert.Equal(new[] { "c.csv" }, groups[".csv"]);
            Assert.Equal(new[] { "a.txt", "b.txt" }, groups[".txt"]);
            Assert.Equal(new[] { "d" }, groups[Res.GetString("TEXT_NOTHING_NODENAME")]);
        }

        [Fact]
        public void GroupSearchByYear()
        {
            Write("old.txt", 1, new DateTime(2019, 5, 1));
            Write("new.txt", 1, new DateTime(2021, 5, 1));

            WindowsSearch ws = Search(Row(true, "System.DateModified", "TEXT_CONDITION_CREATETREE", null));
            // The group run returns the years themselves; they are sorted because their order
            // isn't asserted. GetGroupSearch then narrows the search to the one year.
            Assert.Equal(new[] { "2019", "2021" }, Run(ws, true).OrderBy(y => y).ToArray());
            Assert.Equal(new[] { "old.txt" }, Names(Run(ws.GetGroupSearch("2019", false))));
        }

        [Fact]
        public void SavedFilterRoundTripsThroughFilterSettingXml()
        {
            Write("plan_a.txt", 300);
            Write("plan_b.txt", 3);
            Write(Path.Combine("sub", "plan_c.txt"), 300);

            // Only plan_a.txt passes every row: plan_c.txt is in sub and the folder row excludes
            // subfolders, plan_b.txt has only 3 bytes, and the ".txt" group keeps the rest.
            WindowsSearch ws = Search(SearchDetailPanel.CreateSearchCondition(null, null, null, "plan"),
                InFolder(src, false),
                Row(true, "System.Size", "TEXT_CONDITION_OVER", "100"),
                Row(true, "System.FileName", "TEXT_CONDITION_NOTCONTAIN", "zzz"),
                Row(true, "System.FileExtension", "TEXT_CONDITION_CREATETREE", null));
            ws.Name = "plans";
            List<string> before = Run(ws.GetGroupSearch(".txt", false));
            Assert.Equal(new[] { "plan_a.txt" }, Names(before));

            Keep(new[] { Utility.GetDefaultFilterSettingPath() }, new string[0][], () =>
            {
                string error;
                MainForm.FilterSetting = new FilterSetting();
                MainForm.FilterSetting.FilterList.Add(ws);
                Assert.True(FilterSetting.Save(MainForm.FilterSetting, out error), error);

                FilterSetting loaded = new FilterSetting();
                Assert.True(FilterSetting.Load(ref loaded, out error), error);
                WindowsSearch filter = loaded.GetFilter("plans");
                // The results are compared unsorted, so the loaded filter must return the same
                // files in the same order as the original.
                Assert.True(filter.Equal(ws));
                Assert.Equal(before, Run(filter.GetGroupSearch(".txt", false)));
            });
        }

        [Fact]
        public void NotOrAndRowOrder()
        {
            Write("red.txt");
            Write("green.csv");
            Write("blue.txt");

            // NOTCONTAIN keeps every file whose name lacks "red".
            Assert.Equal(new[] { "blue.txt", "green.csv" }, Names(Run(Search(
                Row(true, "System.FileName", "TEXT_CONDITION_NOTCONTAIN", "red")))));

            // Rows apply from the top: (red OR green) AND .txt
            Assert.Equal(new[] { "red.txt" }, Names(Run(Search(
                Row(true, "System.FileName", "TEXT_CONDITION_CONTAIN", "red"),
                Row(false, "System.FileName", "TEXT_CONDITION_CONTAIN", "green"),
                Row(true, "System.FileExtension", "TEXT_CONDITION_AGREEMENT", ".txt")))));
        }

        [Fact]
        public void LikeWildcardsInValuesAreLiteral()
        {
            Write("50%_off.txt");
            Write("500 off.txt");
            Write("a[1].txt");
            Write("a1.txt");

            // In SQL LIKE, % and _ are wildcards and [1] is a character class, so literal matching
            // is what keeps "500 off.txt" and "a1.txt" out of the results.
            Assert.Equal(new[] { "50%_off.txt" }, Names(Run(Search(Row(true, "System.FileName", "TEXT_CONDITION_CONTAIN", "50%_")))));
            Assert.Equal(new[] { "a[1].txt" }, Names(Run(Search(Row(true, "System.FileName", "TEXT_CONDITION_CONTAIN", "a[1]")))));
        }

        [Fact]
        public void SavedFilterRunsFromItsNodeAndGroupNodesDrillDown()
        {
            Write("a.txt");
            Write("b.txt");
            Write("c.csv");
            WindowsSearch texts = Search(Row(true, "System.FileExtension", "TEXT_CONDITION_AGREEMENT", ".txt"));
            texts.Name = "texts";
            WindowsSearch byType = Search(Row(true, "System.FileExtension", "TEXT_CONDITION_CREATETREE", null));
            byType.Name = "by type";
            WithMainForm(form =>
            {
                TreeNode[] nodes = form.SMTreeView.Nodes.Cast<TreeNode>().ToArray();
                form.SMTreeView.Focus();
                // nodes[1] is the "texts" filter, which matches a.txt and b.txt.
                Click(form.SMTreeView, nodes[1]);
                Assert.Equal(2, form.MainListView.VirtualListSize);
                // The search's wait dialog gives the focus back, so the tree keeps the filter's menu.
                Assert.True(form.SMTreeView.Focused);

                // A grouped filter opens into one node per value; each lists its files.
                Click(form.SMTreeView, nodes[2]);
                // Every file has an extension, so no nothing node appears; clicking the first
                // value node lists only the single .csv file.
                Assert.Equal(new[] { ".csv", ".txt" }, nodes[2].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
                Click(form.SMTreeView, nodes[2].Nodes[0]);
                Assert.Equal(1, form.MainListView.VirtualListSize);
            }, texts, byType);
        }

        [Fact]
        public void QuickSearchAfterAGroupValueNodeReplacesTheSearchNode()
        {
            Write("alpha.txt");
            Write("beta.csv");
            WithMainForm(form =>
            {
                // A detail search with a grouping runs through the search node, as the Search button does.
                form.SMTreeView.CreateSearchTreeNode(Search(Row(true, "System.FileExtension", "TEXT_CONDITION_CREATETREE", null)));
                form.SMTreeView.Focus();
                Click(form.SMTreeView, form.SMTreeView.Nodes["SearchTreeNode"].Nodes[0]);

                Field<ToolStripTextBox>(form, "toolStripTextBox_Quick").Text = "alpha";
                Assert.Empty(Answer(form.toolStripButton_Search.PerformClick));
                Assert.Equal(1, form.MainListView.VirtualListSize);
                // The quick search returns alpha.txt alone and removes the grouped search node
                // from the tree.
                Assert.False(form.SMTreeView.Nodes.ContainsKey("SearchTreeNode"));
            });
        }

        [Fact]
        public void QuickSearchSavedAsFilterAndEdited()
        {
            WithMainForm(form =>
            {
                ToolStripTextBox quick = Field<ToolStripTextBox>(form, "toolStripTextBox_Quick");
                quick.Text = "plan";
                // Saving opens the name dialog, which Answer fills with "plans"; the saved filter
                // holds a single row whose value is the quick text.
                Assert.Empty(Answer(() => Field<ToolStripButton>(form, "toolStripButton_Save").PerformClick(), "plans"));
                Assert.Equal("plan", SavedFilters().Single(f => f.Name == "plans").WhereList.Single().Value);

                form.SMTreeView.SelectedNode = form.SMTreeView.Nodes[1];
                // Editing puts the filter's name and its quick text back into the window.
                Field<ToolStripMenuItem>(form, "contextMenuItem_Edit_Filter").PerformClick();
                Assert.Equal("plans", form.EditSearchName);
                Assert.Equal("plan", quick.Text);
                quick.Text = "report";
                // Turning edit mode off asks whether to save; Answer clicks Yes, so the file then
                // holds "report".
                Assert.Equal(new[] { Res.GetString("MESSAGE_SAVE_SEARCHCONDITION") },
                    Answer(() => Field<ToolStripButton>(form, "toolStripButton_Edit").Checked = false));
                Assert.Equal("report", SavedFilters().Single(f => f.Name == "plans").WhereList.Single().Value);
            });
        }

        [Fact]
        public void FilterRenamedFromItsMenuIsSavedAtExit()
        {
            WindowsSearch ws = Search(SearchDetailPanel.CreateSearchCondition(null, null, null, "plan"));
            ws.Name = "plans";
            WithMainForm(form =>
            {
                TreeNode node = form.SMTreeView.Nodes[1];
                form.SMTreeView.Focus();
                form.SMTreeView.SelectedNode = node;
                Field<ToolStripMenuItem>(form, "contextMenuItem_Rename_Filter").PerformClick();
                Assert.True(node.IsEditing);
                // The user types the new name into the tree's edit box and ends the edit.
                form.SMTreeView.Controls.OfType<TextBox>().Single().Text = "drawings";
                // EndEdit(false) commits the typed text rather than cancelling it.
                node.EndEdit(false);
                Assert.Equal("drawings", node.Text);
                // The exit command writes the filters, so the file then holds the new name.
                Field<ToolStripMenuItem>(form, "mainMenuItem_Exit").PerformClick();
                Assert.Equal(new[] { "drawings" }, SavedFilters().Select(f => f.Name).ToArray());
            }, ws);
        }

        [Fact]
        public void FilterDeletedAfterConfirmationIsGoneAtExit()
        {
            WindowsSearch ws = Search(SearchDetailPanel.CreateSearchCondition(null, null, null, "plan"));
            ws.Name = "plans";
            WithMainForm(form =>
            {
                form.SMTreeView.SelectedNode = form.SMTreeView.Nodes[1];
                // The confirmation names the filter; Answer clicks Yes, the node goes and only the
                // folder node is left, and exit saves an empty filter list.
                Assert.Equal(new[] { string.Format(Res.GetString("MESSAGE_DELETE_FILTER"), "plans") },
                    Answer(() => Field<ToolStripMenuItem>(form, "contextMenuItem_Delete_Filter").PerformClick()));
                Assert.Single(form.SMTreeView.Nodes);
                Field<ToolStripMenuItem>(form, "mainMenuItem_Exit").PerformClick();
                Assert.Empty(SavedFilters());
            }, ws);
        }
    }
}
