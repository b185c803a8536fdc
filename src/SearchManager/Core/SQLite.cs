using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Mono.Data.Sqlite;
using SearchManager.Common;

namespace SearchManager.Core
{
    /// <summary>
    /// The SQLite file beside the user settings: icon and thumbnail cache and the where-used table.
    /// Cache writes are queued (they come from many loader threads) and UpdateNow writes them.
    /// </summary>
    public static class SQLite
    {
        private static List<KeyValuePair<string, object[]>> queue = new List<KeyValuePair<string, object[]>>();

        public static string FilePath
        {
            get { return Path.Combine(Utility.GetParentPath(Utility.GetDefaultUserSettingPath()), "SearchManager.db"); }
        }

        /// <summary>
        /// Opens the file, creating it and its tables when missing.
        /// </summary>
        public static SqliteConnection Open()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            SqliteConnection con = new SqliteConnection("Data Source=" + FilePath);
            con.Open();
            Execute(con, "CREATE TABLE IF NOT EXISTS ICON (EXT TEXT PRIMARY KEY, LASTWRITETIME TEXT, IMAGE BLOB);"
                + "CREATE TABLE IF NOT EXISTS THUMBNAIL (PATH TEXT COLLATE NOCASE, TYPE INTEGER, LASTWRITETIME TEXT, IMAGE BLOB, PRIMARY KEY (PATH, TYPE));"
                + "CREATE TABLE IF NOT EXISTS REFERENCE (FILE TEXT COLLATE NOCASE, REF TEXT COLLATE NOCASE)");
            return con;
        }

        /// <summary>
        /// Runs a statement; values are bound to @p0, @p1, ...
        /// </summary>
        public static int Execute(SqliteConnection con, string sql, params object[] values)
        {
            using (SqliteCommand cmd = command(con, sql, values))
                return cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// First column of every row selected.
        /// </summary>
        public static List<object> Select(SqliteConnection con, string sql, params object[] values)
        {
            List<object> rows = new List<object>();
            using (SqliteCommand cmd = command(con, sql, values))
            using (SqliteDataReader reader = cmd.ExecuteReader())
                while (reader.Read())
                    rows.Add(reader.GetValue(0));
            return rows;
        }

        public static void Enqueue(string sql, params object[] values)
        {
            lock (queue)
                queue.Add(new KeyValuePair<string, object[]>(sql, values));
        }

        /// <summary>
        /// Drops the queued writes into a table that is being cleared.
        /// </summary>
        public static void Discard(string table)
        {
            lock (queue)
                queue.RemoveAll(i => i.Key.Contains(" " + table + " "));
        }

        /// <summary>
        /// Writes the queued cache entries in one transaction.
        /// </summary>
        public static void UpdateNow()
        {
            List<KeyValuePair<string, object[]>> items;
            lock (queue)
            {
                items = new List<KeyValuePair<string, object[]>>(queue);
                queue.Clear();
            }
            if (items.Count == 0)
                return;
            try
            {
                using (SqliteConnection con = Open())
                using (SqliteTransaction tr = con.BeginTransaction())
                {
                    foreach (KeyValuePair<string, object[]> item in items)
                        Execute(con, item.Key, item.Value);
                    tr.Commit();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        private static SqliteCommand command(SqliteConnection con, string sql, object[] values)
        {
            SqliteCommand cmd = new SqliteCommand(sql, con);
            for (int i = 0; i < values.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, values[i]);
            return cmd;
        }
    }
}
