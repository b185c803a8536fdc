/*
 * Keeps a per-folder thumbnail cache in a Jet (Access .mdb) database reached through OLE DB. It
 * uses one table for each of three thumbnail sizes, keyed by lowercased file path. An instance is
 * bound to a folder path, and Open connects to that folder's database file, copying it from a
 * template beside the executable when the file is missing. Set, Get and Delete then work on the
 * open connection until Close. The static UpdateCache drives the write path: it opens the
 * database, clears the file's rows from all three tables, inserts or updates the new thumbnail,
 * and closes again. Failures come back as false rather than as exceptions.
 */
using System;
using System.IO;

using System.Data.OleDb;
using System.Data;
using System.Windows.Forms;
using CsSearchManager.Common;

namespace CsSearchManager.ManageData
{
    /// <summary>
    /// サムネイルDBクラス
    /// </summary>
    class CacheMDB
    {
        /// <summary>
        /// キー
        /// </summary>
        protected string key = "";

        /// <summary>
        /// OLE DBコネクション
        /// </summary>
        protected OleDbConnection dbConnection = new OleDbConnection();

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        /// <param name="folderPath">フォルダパス</param>
        public CacheMDB(string folderPath)
        {
            // The folder path is the only state besides the connection; Open derives the database
            // file location from it, and an empty path makes Open fail.
            this.key = folderPath;
        }

        /// <summary>
        /// Closes the connection if the instance is collected while still open; Close checks the
        /// state first, so an explicit Close beforehand does no harm.
        /// </summary>
        ~CacheMDB()
        {
            this.Close();
        }
        /// <summary>
        /// サムネイル一覧キャッシュデータベースで指定フォルダ内のファイルのキャッシュを更新します。
        /// このメソッドはデータベースファイルが見つからない場合は処理を行いません。
        /// </summary>
        public static bool UpdateCache(FileImage fileImage)
        {
            // Null input and a folder that no longer exists both end the update with false before
            // any database is touched.
            if (fileImage == null)
            {
                return false;
            }

            // ファイルのフォルダ
            string folderPath = Utility.GetParentPath(fileImage.Path);
            if (!FolderIO.IsExists(folderPath))
            {
                return false;
            }

            // fileImage.Pathのフォルダ中対象ファイルのキャッシュの有無で処理を分ける。
            CacheMDB cacheMDB = new CacheMDB(folderPath);
            // Open creates the database from the template when it is missing, so false here means
            // an empty key, a missing template or folder, or a connection error.
            if (!cacheMDB.Open())
            {
                return false;
            }

            try
            {
                // Delete runs first and its result picks the statement: when every table's DELETE
                // succeeds the row is gone and Set inserts a fresh one; when any DELETE throws,
                // Set falls back to an UPDATE of an existing row. The finally block closes the
                // connection whether Set returns or throws.
                return cacheMDB.Set(fileImage, cacheMDB.Delete(fileImage.Path));
            }
            finally
            {
                cacheMDB.Close();
            }
        }
        /// <summary>
        /// 指定フォルダのサムネイル一覧キャッシュデータベースに接続します。データベースファイルが存在しない
        /// 場合、データベースファイルを作成して接続します。
        /// </summary>
        /// <returns>成否</returns>
        public bool Open()
        {
            try
            {
                // 一旦クローズ
                this.Close();

                // An empty folder key has no cache location, so nothing is created or opened.
                if (string.IsNullOrEmpty(this.key))
                {
                    return false;
                }

                string mdbFilePath = Utility.GetThumbnailCachePath(this.key);

                // データベースファイルが存在しなかったら
                if (!FileIO.IsExists(mdbFilePath))
                {
                    // データベースファイルを作成する。
                    if (!this.CreateMDBFile(mdbFilePath))
                    {
                        return false;
                    }
                }

                // データベースに接続
                this.dbConnection.ConnectionString = string.Format("Provider=Microsoft.JET.OLEDB.4.0;Data Source=\"{0}\"", mdbFilePath);
                // An exception from opening the connection lands in the catch below and is
                // reported as false.
                this.dbConnection.Open();

                // Open succeeds only when the connection has left the Closed state.
                return this.dbConnection.State != ConnectionState.Closed;
            }
            catch (Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// 指定フォルダ内のサムネイル一覧キャッシュデータベースから切断する。
        /// </summary>
        public void Close()
        {
            // Exceptions from closing are swallowed, so Close can be called repeatedly, from the
            // finalizer or after a failed Open.
            try
            {
                // 既に事前にOpenデータベースとの接続が成功している場合
                if (!this.dbConnection.State.Equals(ConnectionState.Closed))
                {
                    // データベース切断
                    this.dbConnection.Close();
                }
            }
            catch (Exception)
            {
                // 指定フォルダのデータベースと接続してないのでここはナチュラルイグノア
            }
        }


        /// <summary>
        /// ストリームを利用して格納
        /// </summary>
        /// <param name="fileImage">ファイルのイメージ</param>
        /// <param name="add">新規追加の有無</param>
        /// <returns>成否</returns>
        public bool Set(FileImage fileImage, bool add)
        {
            try
            {
                if (fileImage == null)
                {
                    return false;
                }

                // Set, Get and Delete all need a prior successful Open; on a closed connection
                // they return false instead of throwing.
                if (this.dbConnection.State.Equals(ConnectionState.Closed))
                {
                    return false;
                }

                string tableName = this.GetTableName(fileImage.Type);
                // Only the three view types that have a table name are stored; any other type
                // yields an empty name and the call returns false.
                if (string.IsNullOrEmpty(tableName))
                {
                    return false;
                }

                // memo:ファイルイメージはフルデータのみ格納する。

                new FileImage(fileImage);

                string strCom;

                // add picks an INSERT of a new row, or else an UPDATE of the row whose PATH
                // matches P1; UpdateCache passes Delete's result here.
                if (add)
                {
                    strCom = String.Format(
                            "PARAMETERS P1 TEXT, P2 TEXT, P3 OLEOBJECT; INSERT INTO {0} ([PATH], [DATE], [IMAGE]) VALUES (P1, P2, P3);"
                          , tableName);
                }
                else
                {
                    strCom = String.Format(
                            "PARAMETERS P1 TEXT, P2 TEXT, P3 OLEOBJECT; UPDATE {0} SET [DATE]=P2, [IMAGE]=P3 WHERE [PATH]=P1;"
                          , tableName);
                }
                using (OleDbCommand dbCom = this.dbConnection.CreateCommand())
                {
                    dbCom.CommandText = strCom;

                    OleDbParameter dbPath = new OleDbParameter("P1", System.Data.DbType.String);
                    OleDbParameter dbCreatedate = new OleDbParameter("P2", System.Data.DbType.String);
                    OleDbParameter dbImage = new OleDbParameter("P2", System.Data.DbType.Object);
                    // OleDb binds parameters by position, not by name, so they are added in the
                    // P1, P2, P3 order of the PARAMETERS clause.
                    dbCom.Parameters.Add(dbPath);
                    dbCom.Parameters.Add(dbCreatedate);
                    dbCom.Parameters.Add(dbImage);

                    // Paths are stored lowercased, matching GetSQLKey, so lookups ignore case:
                    // C:\Pics\A.JPG and c:\pics\a.jpg share one row.
                    dbPath.Value = fileImage.Path.ToLower();
                    dbCreatedate.Value = fileImage.LastWriteTime;
                    dbImage.Value = fileImage.ToStream();
                    // An UPDATE that matches no row affects 0 rows, so Set then returns false.
                    int count = dbCom.ExecuteNonQuery();
                    return count > 0;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        ///  ストリームを利用して取得
        /// </summary>
        /// <param name="fileImage">取得するファイルのイメージ</param>
        /// <returns>成否</returns>
        public bool Get(ref FileImage fileImage)
        {
            try
            {
                if (fileImage == null)
                {
                    return false;
                }

                if (this.dbConnection.State.Equals(ConnectionState.Closed))
                {
                    return false;
                }

                string tableName = this.GetTableName(fileImage.Type);
                if (string.IsNullOrEmpty(tableName))
                {
                    return false;
                }

                // SQLコマンドテキスト
                string strCommand = String.Format(
                             "SELECT [DATE], [IMAGE] FROM {0} WHERE PATH=?"
                             , tableName
                             );

                using (OleDbCommand dbCom = this.dbConnection.CreateCommand())
                {
                    dbCom.CommandText = strCommand;
                    // The single ? placeholder is bound by position to this lowercased path, the
                    // same form Set stores.
                    dbCom.Parameters.AddWithValue("P1", this.GetSQLKey(fileImage.Path));

                    using (OleDbDataReader dr = dbCom.ExecuteReader())
                    {
                        // 1件ずつってか1件しかないけど。。。
                        if (dr.Read())
                        {
                            // The stored DATE is read back as a DateTime and written into
                            // fileImage as text in yyyy/MM/dd HH:mm:ss form.
                            fileImage.LastWriteTime = dr.GetDateTime(0).ToString("yyyy/MM/dd HH:mm:ss");

                            // The IMAGE column is read as a byte array and decoded by FromStream
                            // into the same object the caller passed in.
                            fileImage.FromStream((byte[])dr.GetValue(1));

                            return true;
                        }
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }

            // When no row matches, fileImage is left unchanged and the method returns false.
            return false;
        }

        /// <summary>
        /// 指定パスのキャッシュを削除
        /// </summary>
        /// <param name="path">削除するファイルのパス</param>
        /// <returns>成否</returns>
        public bool Delete(string path)
        {
            // result starts true and turns false only when one of the three DELETEs throws;
            // deleting zero rows still counts as success.
            bool result = true;

            try
            {
                if (string.IsNullOrEmpty(path))
                {
                    return false;
                }

                if (this.dbConnection.State.Equals(ConnectionState.Closed))
                {
                    return false;
                }

                using (OleDbCommand dbCom = this.dbConnection.CreateCommand())
                {
                    // One command and its single path parameter are reused for all three tables;
                    // only CommandText changes between executions.
                    dbCom.Parameters.AddWithValue("P1", this.GetSQLKey(path));

                    // エクストララージのサムネいるが消す
                    try
                    {
                        // Each table is cleared in its own try block, so a failure on one still
                        // lets the remaining tables be cleared.
                        dbCom.CommandText = String.Format(
                                "DELETE FROM {0} WHERE PATH=?"
                                , this.GetTableName(eFileListViewType.eExtraLarge)
                                );

                        dbCom.ExecuteNonQuery();
                    }
                    catch
                    {
                        result = false;
                    }

                    // ラージのサムネいるが消す
                    try
                    {
                        dbCom.CommandText = String.Format(
                                "DELETE FROM {0} WHERE PATH=?"
                                , this.GetTableName(eFileListViewType.eLarge)
                                );

                        dbCom.ExecuteNonQuery();
                    }
                    catch
                    {
                        result = false;
                    }

                    // ミディアムのサムネいるが消す
                    try
                    {
                        dbCom.CommandText = String.Format(
                                "DELETE FROM {0} WHERE PATH=?"
                                , this.GetTableName(eFileListViewType.eMedium)
                                );

                        dbCom.ExecuteNonQuery();
                    }
                    catch
                    {
                        result = false;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }

            // True only when all three DELETE statements ran without an exception.
            return result;
        }

        /// <summary>
        /// サムネイル一覧キャッシュのテーブル名を取得する。
        /// </summary>
        /// <param name="type">表示形式</param>
        /// <returns>サムネイル一覧キャッシュのテーブル名</returns>
        protected string GetTableName(eFileListViewType type)
        {
            // Any view type other than these three maps to the empty string, which Set and Get
            // treat as unsupported.
            switch (type)
            {
                case eFileListViewType.eExtraLarge: return "EXTRALARGE";
                case eFileListViewType.eLarge: return "LARGE";
                case eFileListViewType.eMedium: return "MEDIUM";
                default: return "";
            }
        }

        /// <summary>
        /// DBファイルを作成する。
        /// </summary>
        /// <param name="mdbCreate">作成するパス</param>
        /// <returns>成否</returns>
        protected bool CreateMDBFile(string mdbCreate)
        {
            try
            {
                // テンプレートのファイル
                string mdbTemplate = Utility.CombinePath(Utility.GetParentPath(Application.ExecutablePath), "template.mdb");

                // The template is looked up in the executable's own folder; without it, no cache
                // database can be created.
                if (!FileIO.IsExists(mdbTemplate))
                {
                    // テンプレートがないため、起動させることができない
                    return false;
                }

                // もし、作成するファイルが既にあったら、削除する。
                if (FileIO.IsExists(mdbCreate))
                {
                    // A leftover file at the target path is removed before the copy.
                    File.Delete(mdbCreate);
                }

                // 作成するファイルの格納フォルダを探して、ない場合は作成
                string message;
                // The parent folder is created only when it is missing; a creation failure is
                // shown to the user through the main form and stops the creation.
                if (!FolderIO.IsExists(Utility.GetParentPath(mdbCreate)) && !FolderIO.CreateFolder(Utility.GetParentPath(mdbCreate), out message))
                {
                    Utility.ShowErrorMessage(MainForm.Instance, message);
                    return false;
                }

                // The new database is a copy of the template, overwriting any file at the target
                // path.
                File.Copy(mdbTemplate, mdbCreate, true);

                // Success is confirmed by checking that the copied file now exists.
                return FileIO.IsExists(mdbCreate);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// SQLのキー
        /// </summary>
        /// <param name="fileapth">ファイルパス</param>
        /// <returns>SQLのキー</returns>
        private string GetSQLKey(string fileapth)
        {
            // Lowercasing makes the path key case-insensitive and matches the form Set writes.
            return fileapth.ToLower();
        }
    }
}
