/*
 * Turns a folder condition into a SCOPE or DIRECTORY restriction on file URLs and picks the index
 * to query. A named server's SystemIndex is used for UNC paths and mapped remote drives, otherwise
 * the local one. Turning subfolders off sets NotFlg, which selects DIRECTORY.
 */
using System;
using System.Linq;
using SearchManagerDll;
using SearchManager.Properties;

namespace SearchManager.ManageData
{
    /// <summary>
    /// ディレクトリ条件
    /// </summary>
    public class SearchDirectory : SearchCondition
    {
        #region コンストラクタ

        /// <summary>コンストラクタ</summary>
        public SearchDirectory() { }
        /// <summary>コンストラクタ</summary>
        public SearchDirectory(bool andflg, string value, bool subfolder)
            : base(andflg, !subfolder, ":", value, eConditionType.eFolder)
        {
        }

		#endregion

		#region メソッド

		/// <summary>
		/// SQL文の取得
		/// </summary>
		public string GetSQLQuery()
		{
			if (string.IsNullOrEmpty(Value))
			{
				return "";
			}

			// Mapped network drives are rewritten as UNC paths before the URL is built.
			string value = Utility.IsRemoteDrive(Value) ? Utility.ConvertRemoteDriveToUNC(Value) : Value;
			if (string.IsNullOrEmpty(value))
			{
				return "";
			}

			// Backslashes become forward slashes and single quotes are doubled, so "C:\Data" with
			// subfolders gives "SCOPE='file:C:/Data'".
			return string.Format("{0}='file:{1}'", NotFlg ? "DIRECTORY" : "SCOPE",
				value.Replace("\\", "/").Replace("'", "''")).Trim();
		}

		/// <summary>
		/// SQL文の取得
		/// </summary>
		public override string GetSQLQuery(bool logical)
		{
			if (string.IsNullOrEmpty(Value))
			{
				return "";
			}

			string value = Utility.IsRemoteDrive(Value) ? Utility.ConvertRemoteDriveToUNC(Value) : Value;
			if (string.IsNullOrEmpty(value))
			{
				return "";
			}

			return string.Format("{0} {1}='file:{2}'", logical ? (AndFlg ? "AND" : "OR") : "",
				NotFlg ? "DIRECTORY" : "SCOPE",
				value.Replace("\\", "/").Replace("'", "''")).Trim();
		}

		/// <summary>
		/// FROM文の取得
		/// </summary>
		public string GetFromQuery()
		{
			string from = "";
			// The server name comes from the UNC path, and a mapped drive is converted to UNC
			// first.
			if (Utility.IsUNCPath(Value))
			{
				from = string.Format("\"{0}\".SystemIndex",
					Utility.GetServerNameForUNC(Value));
			}
			else if (Utility.IsRemoteDrive(Value))
			{
				from = string.Format("\"{0}\".SystemIndex",
					Utility.GetServerNameForUNC(Utility.ConvertRemoteDriveToUNC(Value)));
			}
			else
			{
				from = "SystemIndex";
			}

			return from;
		}

		#endregion
	}
}
