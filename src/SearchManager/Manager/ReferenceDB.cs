using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using SearchManager.Core;

namespace SearchManager.Manager
{
    /// <summary>
    /// Where-used table in the SQLite file: which CAD documents reference which files.
    /// DBTaskDialog fills it; SWFile.GetWhereUsedList reads it.
    /// </summary>
    public static class ReferenceDB
    {
        public static void Clear()
        {
            using (SqliteConnection con = SQLite.Open())
                SQLite.Execute(con, "DELETE FROM REFERENCE");
        }

        /// <summary>
        /// Records the references of one document, replacing what was recorded for it.
        /// </summary>
        public static void Add(string file, List<string> references)
        {
            using (SqliteConnection con = SQLite.Open())
            using (SqliteTransaction tr = con.BeginTransaction())
            {
                SQLite.Execute(con, "DELETE FROM REFERENCE WHERE FILE = @p0", file);
                foreach (string reference in references)
                    SQLite.Execute(con, "INSERT INTO REFERENCE (FILE, REF) VALUES (@p0, @p1)", file, reference);
                tr.Commit();
            }
        }

        /// <summary>
        /// Documents that reference the path.
        /// </summary>
        public static List<string> GetWhereUsed(string path)
        {
            using (SqliteConnection con = SQLite.Open())
                return SQLite.Select(con, "SELECT DISTINCT FILE FROM REFERENCE WHERE REF = @p0 ORDER BY FILE", path).ConvertAll(i => (string)i);
        }
    }
}
