using System;
using System.Diagnostics;
using Mono.Data.Sqlite;
using SearchManager.Common;

namespace SearchManager.Core
{
    /// <summary>
    /// Icon (by extension) and thumbnail (by path, write time and view type) cache in the SQLite file.
    /// Reads go through an opened instance; writes are queued until SQLite.UpdateNow.
    /// </summary>
    public class ImageCache : IDisposable
    {
        private SqliteConnection con;

        public bool Open()
        {
            try
            {
                con = SQLite.Open();
                return true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Icon of the path's extension; null when not cached.
        /// </summary>
        public byte[] GetIcon(string path)
        {
            return get("SELECT IMAGE FROM ICON WHERE EXT = @p0", Utility.GetExtension(path).ToLower());
        }

        /// <summary>
        /// Thumbnail of the file as it was at lastwritetime; null when not cached.
        /// </summary>
        public byte[] GetThumbnail(string path, string lastwritetime, int type)
        {
            return get("SELECT IMAGE FROM THUMBNAIL WHERE PATH = @p0 AND TYPE = @p1 AND LASTWRITETIME = @p2", path, type, lastwritetime);
        }

        public void ClearIcon()
        {
            clear("ICON");
        }

        public void ClearThumbnail()
        {
            clear("THUMBNAIL");
        }

        public static void PutIcon(string ext, string lastwritetime, byte[] png)
        {
            SQLite.Enqueue("INSERT OR REPLACE INTO ICON (EXT, LASTWRITETIME, IMAGE) VALUES (@p0, @p1, @p2)", ext.ToLower(), lastwritetime, png);
        }

        public static void PutThumbnail(string path, string lastwritetime, int type, byte[] png)
        {
            SQLite.Enqueue("INSERT OR REPLACE INTO THUMBNAIL (PATH, TYPE, LASTWRITETIME, IMAGE) VALUES (@p0, @p1, @p2, @p3)", path, type, lastwritetime, png);
        }

        public void Dispose()
        {
            if (con != null)
                con.Dispose();
            con = null;
        }

        private byte[] get(string sql, params object[] values)
        {
            if (con == null)
                return null;
            lock (this)
            {
                var rows = SQLite.Select(con, sql, values);
                return rows.Count > 0 ? rows[0] as byte[] : null;
            }
        }

        private void clear(string table)
        {
            SQLite.Discard(table);
            if (con != null)
                lock (this)
                    SQLite.Execute(con, "DELETE FROM " + table);
        }
    }
}
