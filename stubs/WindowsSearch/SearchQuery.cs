// Stand-in for Windows Search: the indexing service and its OLE DB provider (Search.CollatorDSO) answering
// "SELECT [TOP n] columns FROM SystemIndex WHERE ..." over the indexed folders. Here every existing folder counts as
// indexed; a query walks the folders named by SCOPE (with subfolders) / DIRECTORY (that folder only), evaluates the
// WHERE clause against each file's properties (SearchManagerDll.SystemProperty / CustomProperty; CONTAINS without a
// column also looks at the text of files up to 1 MB; its term, with * as wildcard, matches a whole value or one word
// of it) and returns the selected columns of the matching files.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using SearchManagerDll;

namespace WindowsSearchIndex
{
    public static class SearchQuery
    {
        /// <summary>Whether the folder is in the index (here: it exists).</summary>
        public static bool IsIndexed(string folder)
        {
            // Here any existing folder counts as indexed, whereas Windows Search reports only
            // folders within the locations it is set to index.
            return !string.IsNullOrEmpty(folder) && Directory.Exists(folder);
        }

        /// <summary>Runs the query; one row of the selected column values per matching file.</summary>
        public static List<object[]> Execute(string sql, CancellationToken token)
        {
            var q = new Parser(Regex.Matches(sql, @"'(?:[^']|'')*'|""[^""]*""|<>|!=|<=|>=|[=<>(),*]|[^\s=<>(),*'""!]+")
                .Cast<Match>().Select(m => m.Value.StartsWith("\"") ? m.Value.Trim('"') : m.Value).ToList());
            q.Expect("SELECT");
            int top = q.Accept("TOP") ? int.Parse(q.Next()) : int.MaxValue;
            var columns = new List<string>();
            do { columns.Add(q.Next()); } while (q.Accept(","));
            q.Expect("FROM");
            while (q.Peek.Length > 0 && !q.Accept("WHERE")) { q.Next(); }
            Func<Item, bool> where = q.Peek.Length > 0 ? q.Or() : (i => true);
            // Clauses after the WHERE condition, such as ORDER BY, are rejected here, although
            // Windows Search accepts ORDER BY; rows come back in folder-walk order, unsorted.
            if (q.Peek.Length > 0) { throw new FormatException("Unexpected '" + q.Peek + "' in query"); }

            var rows = new List<object[]>();
            var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            // Only folders named by SCOPE or DIRECTORY are walked, so a query without either
            // returns no rows, while Windows Search then searches its whole index.
            foreach (string file in q.Roots.SelectMany(r => Directory.Exists(r.Key) ? Walk(r.Key, r.Value) : new string[0]))
            {
                token.ThrowIfCancellationRequested();
                if (rows.Count >= top) { break; }
                var item = new Item(file);
                if (seen.Add(file) && where(item))
                {
                    rows.Add(columns.Select(item.Get).ToArray());
                }
            }
            return rows;
        }

        static IEnumerable<string> Walk(string dir, bool deep)
        {
            return Try(() => Directory.GetFiles(dir)).Concat(
                (deep ? Try(() => Directory.GetDirectories(dir)) : new string[0]).SelectMany(d => Walk(d, true)));
        }

        static string[] Try(Func<string[]> list)
        {
            try { return list(); } catch (Exception) { return new string[0]; }
        }

        /// <summary>A file and its property values, read when first asked for.</summary>
        class Item
        {
            static readonly SystemProperty Schema = CreateSchema();
            readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            Hashtable custom;
            public readonly string Path;

            public Item(string path) { Path = path; }

            static SystemProperty CreateSchema()
            {
                var schema = new SystemProperty();
                schema.Initialize();
                return schema;
            }

            public object Get(string name)
            {
                object value;
                if (!values.TryGetValue(name, out value))
                {
                    value = SystemProperty.GetValue(Path, name) ?? Custom()[name];
                    values[name] = value;
                }
                return value;
            }

            Hashtable Custom()
            {
                if (custom == null)
                {
                    try { custom = new CustomProperty().GetAllPropertys(Path); } catch (Exception) { }
                    custom = custom ?? new Hashtable();
                }
                return custom;
            }

            /// <summary>Texts searched by CONTAINS without a column: text properties, custom properties, file text.</summary>
            public IEnumerable<string> AllText()
            {
                foreach (string name in Enumerable.Range(0, Schema.GetCount()).Select(Schema.GetCanonicalName))
                {
                    if (Get(name) is string) { yield return (string)Get(name); }
                }
                foreach (object value in Custom().Values) { yield return Convert.ToString(value, CultureInfo.InvariantCulture); }
                string text = null;
                // CONTAINS here matches text read straight from the file, and only for files up to
                // 1 MB, rather than the full-text index that Windows Search builds with its
                // filters and word breakers.
                try { if (new FileInfo(Path).Length <= 1 << 20) { text = File.ReadAllText(Path); } } catch (Exception) { }
                if (text != null) { yield return text; }
            }
        }

        /// <summary>Recursive-descent parser turning the WHERE clause into a test on an item.</summary>
        class Parser
        {
            readonly List<string> tokens;
            int pos;
            /// <summary>Folders to walk: path and whether subfolders are included.</summary>
            public readonly List<KeyValuePair<string, bool>> Roots = new List<KeyValuePair<string, bool>>();

            public Parser(List<string> tokens) { this.tokens = tokens; }

            public string Peek { get { return pos < tokens.Count ? tokens[pos] : ""; } }

            public string Next()
            {
                if (pos >= tokens.Count) { throw new FormatException("Unexpected end of query"); }
                return tokens[pos++];
            }

            public bool Accept(string word)
            {
                if (!string.Equals(Peek, word, StringComparison.OrdinalIgnoreCase)) { return false; }
                pos++;
                return true;
            }

            public void Expect(string word)
            {
                if (!Accept(word)) { throw new FormatException("'" + word + "' expected before '" + Peek + "'"); }
            }

            string Literal()
            {
                string token = Next();
                if (!token.StartsWith("'")) { throw new FormatException("Text expected at '" + token + "'"); }
                return token.Substring(1, token.Length - 2).Replace("''", "'");
            }

            public Func<Item, bool> Or()
            {
                var left = And();
                while (Accept("OR")) { var a = left; var b = And(); left = i => a(i) || b(i); }
                return left;
            }

            Func<Item, bool> And()
            {
                var left = Not();
                while (Accept("AND")) { var a = left; var b = Not(); left = i => a(i) && b(i); }
                return left;
            }

            Func<Item, bool> Not()
            {
                if (Accept("NOT")) { var e = Not(); return i => !e(i); }
                return Primary();
            }

            Func<Item, bool> Primary()
            {
                if (Accept("("))
                {
                    var e = Or();
                    Expect(")");
                    return e;
                }
                if (Accept("CONTAINS"))
                {
                    Expect("(");
                    string column = Peek.StartsWith("'") ? "*" : Next();
                    Accept(",");
                    var term = new Regex("^" + Regex.Escape(Literal().Trim('"')).Replace(@"\*", ".*") + "$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    Expect(")");
                    return i => (column == "*" ? i.AllText() : new[] { Convert.ToString(i.Get(column), CultureInfo.InvariantCulture) })
                        .Any(v => v != null && (term.IsMatch(v) || Regex.Split(v, @"[^\p{L}\p{N}]+").Concat(Regex.Split(v, @"[^\p{L}\p{N}._]+")).Any(term.IsMatch)));
                }
                string name = Next();
                if (string.Equals(name, "SCOPE", StringComparison.OrdinalIgnoreCase) || string.Equals(name, "DIRECTORY", StringComparison.OrdinalIgnoreCase))
                {
                    Expect("=");
                    string root = Regex.Replace(Literal(), "^file:", "", RegexOptions.IgnoreCase).TrimEnd('/', '\\');
                    bool deep = name.Length == 5;
                    Roots.Add(new KeyValuePair<string, bool>(root, deep));
                    return i => deep ? i.Path.StartsWith(root + "/", StringComparison.OrdinalIgnoreCase) || i.Path.StartsWith(root + "\\", StringComparison.OrdinalIgnoreCase)
                        : string.Equals(Path.GetDirectoryName(i.Path).TrimEnd('/', '\\'), root.Replace('\\', Path.DirectorySeparatorChar), StringComparison.OrdinalIgnoreCase);
                }
                bool not = Accept("NOT");
                if (Accept("LIKE"))
                {
                    var like = LikeRegex(Literal());
                    return i => i.Get(name) != null && like.IsMatch(Convert.ToString(i.Get(name), CultureInfo.InvariantCulture)) != not;
                }
                if (not) { throw new FormatException("LIKE expected after NOT"); }
                if (Accept("IS"))
                {
                    bool notNull = Accept("NOT");
                    Expect("NULL");
                    return i => (i.Get(name) == null || i.Get(name) as string == "") != notNull;
                }
                string op = Next();
                string literal = Peek.StartsWith("'") ? Literal() : Next();
                if (!new[] { "=", "<>", "!=", "<", ">", "<=", ">=" }.Contains(op)) { throw new FormatException("Operator expected at '" + op + "'"); }
                return i =>
                {
                    int? c = Compare(i.Get(name), literal);
                    return c.HasValue && (op == "=" ? c == 0 : op == "<" ? c < 0 : op == ">" ? c > 0 : op == "<=" ? c <= 0 : op == ">=" ? c >= 0 : c != 0);
                };
            }

            /// <summary>Compares a property value with a literal by the value's type (date in UTC to the second, number, text); null when unset.</summary>
            static int? Compare(object value, string literal)
            {
                DateTime date;
                double number;
                if (value == null) { return null; }
                if (value is DateTime)
                {
                    if (!DateTime.TryParse(literal, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out date)
                        && !DateTime.TryParse(literal, CultureInfo.CurrentCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out date)) { return null; }
                    DateTime utc = ((DateTime)value).ToUniversalTime();
                    return utc.AddTicks(-(utc.Ticks % TimeSpan.TicksPerSecond)).CompareTo(date);
                }
                if (!(value is string) && !(value is bool) && value is IConvertible && double.TryParse(literal, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                {
                    return Convert.ToDouble(value, CultureInfo.InvariantCulture).CompareTo(number);
                }
                return string.Compare(Convert.ToString(value, CultureInfo.InvariantCulture), literal, StringComparison.OrdinalIgnoreCase);
            }

            /// <summary>LIKE pattern: % any text, _ one character, [set] / [^set] one character of / not of the set.</summary>
            static Regex LikeRegex(string pattern)
            {
                var rx = new System.Text.StringBuilder("^");
                for (int i = 0; i < pattern.Length; i++)
                {
                    int end = pattern[i] == '[' ? pattern.IndexOf(']', i + 1) : -1;
                    if (pattern[i] == '%') { rx.Append(".*"); }
                    else if (pattern[i] == '_') { rx.Append('.'); }
                    else if (end > i + 1)
                    {
                        string set = pattern.Substring(i + 1, end - i - 1);
                        bool negate = set.StartsWith("^") && set.Length > 1;
                        rx.Append(negate ? "[^" : "[").Append(string.Concat(set.Substring(negate ? 1 : 0).Select(c => char.IsLetterOrDigit(c) || c == '_' ? c.ToString() : "\\" + c))).Append(']');
                        i = end;
                    }
                    else { rx.Append(Regex.Escape(pattern[i].ToString())); }
                }
                return new Regex(rx.Append('$').ToString(), RegexOptions.IgnoreCase | RegexOptions.Singleline);
            }
        }
    }
}
