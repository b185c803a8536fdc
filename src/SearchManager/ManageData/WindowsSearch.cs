/*
 * Keeps a search as a name, a list of filter conditions and a list of grouping conditions, and
 * runs it against the Windows Search index. GetWhereQuery folds the conditions other than folder
 * conditions into one WHERE text. Execute runs one SELECT per search folder and merges the rows
 * without duplicates, and ExecuteWithProgress runs Execute on a worker task behind a wait dialog.
 * GetGroupSearch turns one value of the first grouping condition into a filter, which gives the
 * search for the next tree level. The folder pairs and the display limit come from MainForm's
 * settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SearchManager.Common;
using SearchManager.Dialog;
using SearchManager.Properties;
using WindowsSearchIndex;

namespace SearchManager.ManageData
{
    /// <summary>
    /// Windows Search による検索（保存するとフィルタになる）。条件ごとの SQL を左から順に括弧でまとめ、
    /// 検索フォルダ（無ければ管理フォルダ）ごとに SystemIndex へ問い合わせる。
    /// </summary>
    public class WindowsSearch
    {
        #region プロパティ

        /// <summary>名前（フィルタ名、ノード名）</summary>
        public string Name = string.Empty;
        /// <summary>絞り込み条件（検索フォルダを含む）</summary>
        public List<SearchCondition> WhereList = new List<SearchCondition>();
        /// <summary>グループ化条件（先頭から順にツリーの階層になる）</summary>
        public List<GroupCondition> GroupList = new List<GroupCondition>();

        /// <summary>条件が何も無い</summary>
        public bool IsEmpty
        {
            get { return WhereList.Count == 0 && GroupList.Count == 0; }
        }

        /// <summary>検索できる組み合わせ: 検索フォルダ以外に SQL になる条件か、グループ化条件がある</summary>
        public bool IsCombination
        {
            // Folder conditions add no text to GetWhereQuery, so a search made only of folder
            // conditions is not a combination.
            get { return GroupList.Count > 0 || !string.IsNullOrEmpty(GetWhereQuery()); }
        }

        /// <summary>グループ化検索</summary>
        public bool IsGroupSearch
        {
            get { return GroupList.Count > 0; }
        }

        #endregion

        #region メソッド

        /// <summary>
        /// 条件の写し
        /// </summary>
        public void CopyFrom(WindowsSearch ws)
        {
            Name = ws.Name;
            // Only the lists are new. The condition objects are shared with ws, so changing a
            // condition's fields changes it in both searches.
            WhereList = new List<SearchCondition>(ws.WhereList);
            GroupList = new List<GroupCondition>(ws.GroupList);
        }

        /// <summary>
        /// 等価性判定（名前と条件を順に比べる）
        /// </summary>
        public bool Equal(WindowsSearch ws)
        {
            // The counts are checked first, so ws.WhereList[i] and ws.GroupList[i] stay in range.
            // Conditions are compared by position, so the same conditions in another order are
            // unequal.
            return ws != null && Name == ws.Name && WhereList.Count == ws.WhereList.Count && GroupList.Count == ws.GroupList.Count
                && WhereList.Select((c, i) => c.Equal(ws.WhereList[i])).All(b => b)
                && GroupList.Select((c, i) => c.Equal(ws.GroupList[i])).All(b => b);
        }

        /// <summary>
        /// 先頭のグループ化条件の1つの値に絞った検索（残りのグループ化条件は引き継ぐ）。
        /// tree は値が区切り文字で分けた1項目であること、"" は値の無いファイル。
        /// </summary>
        public WindowsSearch GetGroupSearch(string value, bool tree)
        {
            WindowsSearch ws = new WindowsSearch();
            ws.CopyFrom(this);
            ws.Name = string.IsNullOrEmpty(value) ? Resources.TEXT_NOTHING_NODENAME : value;
            // GroupList must not be empty here, or indexing throws; the first grouping becomes a
            // filter and the rest carry on as the next tree levels.
            GroupCondition group = ws.GroupList[0];
            ws.GroupList.RemoveAt(0);
            int year;
            if (group.GroupType == GroupCondition.eGroupType.eYear && int.TryParse(value, out year))
            {
                // A numeric value of a year grouping becomes two range conditions, built from the
                // first moment of that year and of the next: for 2021, 2021/01/01 00:00:00 and
                // 2022/01/01 00:00:00.
                ws.WhereList.Add(new RangeCondition(true, group.Property, new DateTime(year, 1, 1).ToString("yyyy/MM/dd HH:mm:ss"), true, true));
                ws.WhereList.Add(new RangeCondition(true, group.Property, new DateTime(year + 1, 1, 1).ToString("yyyy/MM/dd HH:mm:ss"), false, false));
            }
            else if (tree && !string.IsNullOrEmpty(value))
            {
                // An empty value never takes this branch, even for a tree grouping, and falls
                // through to the exact-match condition.
                ws.WhereList.Add(new TreeContainCondition(true, group.Property, value, true));
            }
            else
            {
                // Every other value, including the empty value for files that have none, needs an
                // exact match.
                ws.WhereList.Add(new AgreementCondition(true, group.Property, value, true));
            }
            return ws;
        }

        /// <summary>
        /// 検索フォルダ以外の条件の WHERE 句: 左から順に前までを括弧でまとめる（((A OR B) AND C)）
        /// </summary>
        private string GetWhereQuery()
        {
            string where = "";
            foreach (SearchCondition condition in WhereList)
            {
                // logical becomes true once some text exists, so every contributing condition
                // after the first gets its AND/OR prefix. Folder conditions and conditions that
                // give empty text are skipped and do not count.
                string query = condition is SearchDirectory ? "" : condition.GetSQLQuery(where.Length > 0);
                if (!string.IsNullOrEmpty(query))
                {
                    where = where.Length == 0 ? query : string.Format("({0}) {1}", where, query);
                }
            }
            return where;
        }

        /// <summary>
        /// 検索フォルダ: 条件の中のもの、無ければ管理フォルダ
        /// </summary>
        private List<SearchDirectory> GetSearchDirectories()
        {
            // Folder conditions whose value is empty are ignored.
            List<SearchDirectory> dirs = WhereList.OfType<SearchDirectory>().Where(d => !string.IsNullOrEmpty(d.Value)).ToList();
            if (dirs.Count == 0)
            {
                // With no usable folder condition, every pair's source folder is searched; with no
                // pairs the list is empty and Execute returns nothing.
                dirs = MainForm.SystemSetting.SearchManagerList.Select(pair => new SearchDirectory(true, pair.SrcFolder, true)).ToList();
            }
            return dirs;
        }

        /// <summary>
        /// 検索の実行（待ち表示付き、UserSetting.SearchTimeout 秒まで）。group のときは先頭のグループ化条件の
        /// 値（年）の一覧、そうでなければファイルパスの一覧。失敗、時間切れのときは false と検索中のフォルダ（またはエラー）。
        /// </summary>
        public bool ExecuteWithProgress(out List<string> result, bool group, out string error)
        {
            string current = string.Empty;
            using (CancellationTokenSource cancel = new CancellationTokenSource())
            {
                // The folder callback sets current from the worker thread; it is read after the
                // dialog closes, to report the folder that was being searched.
                Task<List<string>> task = Task.Run(() => Execute(group, path => current = path, cancel.Token));
                // The wait dialog takes the focus; it goes back to the control that had it, as on Windows.
                System.Windows.Forms.Control focused = MainForm.Instance?.ActiveControl;
                // The loop follows nested container controls down to the innermost active control,
                // so focus returns to that control and not to its container.
                while ((focused as System.Windows.Forms.ContainerControl)?.ActiveControl != null)
                    focused = ((System.Windows.Forms.ContainerControl)focused).ActiveControl;
                using (SearchTaskDialog dialog = new SearchTaskDialog())
                {
                    dialog.WaitTask = task;
                    dialog.Show(MainForm.Instance);
                }
                focused?.Focus();
                // Only a task that has already run to completion counts; a task still running is
                // told to stop, and the method returns false with an empty result.
                cancel.Cancel();
                bool done = task.Status == TaskStatus.RanToCompletion;
                result = done ? task.Result : new List<string>();
                // For a faulted task, error is the innermost exception's message; otherwise it is
                // the last folder reported, or empty if none was reached.
                error = task.IsFaulted ? task.Exception.GetBaseException().Message : current;
                return done;
            }
        }

        /// <summary>
        /// 検索の実行（フォルダごとに SQL を組み立てて問い合わせ、重複を除いてまとめる）
        /// </summary>
        private List<string> Execute(bool group, Action<string> folder, CancellationToken token)
        {
            string where = GetWhereQuery();
            GroupCondition gcondition = group ? GroupList[0] : null;
            int limit = MainForm.UserSetting.LimitDisplay;
            List<string> result = new List<string>();
            // Grouping values are de-duplicated without regard to case, and file paths with case.
            HashSet<string> found = new HashSet<string>(group ? StringComparer.OrdinalIgnoreCase : StringComparer.Ordinal);
            foreach (SearchDirectory dir in GetSearchDirectories())
            {
                folder(dir.Value);
                // For example, a non-group search with limit 3000 and WHERE text W gives SELECT
                // TOP 3000 System.ItemPathDisplay FROM the folder's source WHERE the folder test
                // AND (W). TOP applies per folder, so the cap is applied again below across all
                // folders.
                string sql = string.Format("SELECT {0}{1} FROM {2} WHERE {3}{4}",
                    !group && limit > 0 ? "TOP " + limit + " " : "", group ? gcondition.Property : "System.ItemPathDisplay",
                    dir.GetFromQuery(), dir.GetSQLQuery(false), where.Length > 0 ? " AND (" + where + ")" : "");
                foreach (object[] row in SearchQuery.Execute(sql, token))
                {
                    string value;
                    if (gcondition != null && gcondition.GroupType == GroupCondition.eGroupType.eYear)
                    {
                        // For a year grouping, rows whose value is not a DateTime are dropped, and
                        // the year is taken in local time.
                        if (!(row[0] is DateTime)) { continue; }
                        value = ((DateTime)row[0]).ToLocalTime().Year.ToString();
                    }
                    else
                    {
                        // A missing value gives an empty string, which GetGroupSearch names as the
                        // node for files with no value.
                        value = Convert.ToString(row[0]) ?? "";
                    }
                    // found.Add runs first, so duplicates are skipped. Once the cap is reached,
                    // new paths are still recorded in found but not added to the result.
                    if (found.Add(value) && (group || limit <= 0 || result.Count < limit))
                    {
                        result.Add(value);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 管理フォルダがすべて検索インデックスの対象か（対象でない最初のフォルダを返す）
        /// </summary>
        public bool CheckSearchDirectoryIndex(FOLDERPAIR[] pairs, out string notIndexedPath)
        {
            // Only source folders are checked; an empty array gives an empty path and true.
            notIndexedPath = pairs.Select(pair => pair.SrcFolder).FirstOrDefault(path => !SearchQuery.IsIndexed(path)) ?? string.Empty;
            return notIndexedPath.Length == 0;
        }

        /// <summary>
        /// 管理フォルダに CAD ファイル（.sldasm/.sldprt/.slddrw）があるか
        /// </summary>
        public bool CheckExistsSolidworks(FOLDERPAIR[] pairs)
        {
            // Any stops at the first pair whose source folder holds such a file, and TOP 1 keeps
            // each probe to one row.
            return pairs.Any(pair =>
            {
                SearchDirectory dir = new SearchDirectory(true, pair.SrcFolder, true);
                return SearchQuery.Execute(string.Format("SELECT TOP 1 System.ItemPathDisplay FROM {0} WHERE {1} AND (System.FileExtension = '.sldasm' OR System.FileExtension = '.sldprt' OR System.FileExtension = '.slddrw')",
                    dir.GetFromQuery(), dir.GetSQLQuery(false)), CancellationToken.None).Count > 0;
            });
        }

        #endregion
    }
}
