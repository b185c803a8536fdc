using System;
using SearchManager.Common;
using SearchManager.Properties;

namespace SearchManager.ManageData
{
    /// <summary>
    /// 簡易検索条件
    /// </summary>
    public class QuickCondition : SearchCondition
    {
        #region コンストラクタ

        /// <summary>コンストラクタ</summary>
        public QuickCondition() { }
        /// <summary>コンストラクタ</summary>
        public QuickCondition(bool andflg, string property, string value)
            : base(andflg, false, property, value, eConditionType.eQuick)
        {
        }

		#endregion

		#region メソッド

		/// <summary>
		/// SQL文の取得
		/// </summary>
		public override string GetSQLQuery(bool logical)
		{
			string newquery = "";
			// Splits on both the ASCII and the full-width space, so each word becomes its own
			// condition joined by AND.
			string[] words = EscapedValue.Split(new char[] { ' ', '　' });
			foreach (string word in words)
			{
				// A "?" in the user's input is widened to "*"; a word that is just "*" adds
				// nothing for Office and file properties.
				string query = word.Replace('?', '*').Trim();
				if (string.IsNullOrEmpty(query) == false)
				{
					newquery += string.IsNullOrEmpty(newquery) == false ? "AND" : "";
					int mark = newquery.Length;
					switch (Utility.GetPropertyType(Property))
					{
						case ePropertyType.eOffice:
							{
								if (query == "*")
								{
									newquery += "";
								}
								else
								{
									newquery += string.Format(" CONTAINS('{0}') ", query);
								}
							}
							break;
						case ePropertyType.eCsMgr:
							if (query == "*")
							{
								newquery += string.Format(" (CONTAINS('{0}') AND System.FileName LIKE '%{1}') ",
									Property, Resources.SEARCHMGR_EXTNAME);
							}
							else
							{
								newquery += string.Format(" (CONTAINS('{0}') AND System.FileName LIKE '%{1}' AND CONTAINS('{2}')) ",
									Property, Resources.SEARCHMGR_EXTNAME, query);
							}
							break;
						case ePropertyType.eFile:
						default:
							{
								if (query == "*")
								{
									newquery += "";
								}
								else
								{
									// If the user typed no "*" in this word, it is wrapped as
									// "*word*" for a partial match; otherwise it is used as typed.
									if (word.IndexOf('*') < 0)
									{
										newquery += string.Format(" CONTAINS({0}, '*{1}*')",
											string.IsNullOrEmpty(Property) ? "*" : Property,
											query);
									}
									else
									{
										newquery += string.Format(" CONTAINS({0}, '{1}')",
											string.IsNullOrEmpty(Property) ? "*" : Property,
											query);
									}

									// When the property is "*", the file name is matched as well.
									// Only this word's CONTAINS is wrapped in the OR, so the words
									// stay joined by AND.
									if (Property == "*")
									{
										newquery = newquery.Substring(0, mark) + string.Format(" ({0} OR {1})", newquery.Substring(mark).Trim(),
											new ContainCondition(
											false, Resources.FILEPROP_FILENAME, query, true, ContainCondition.eOption.ePartial).GetSQLQuery(false));
									}
								}
							}
							break;
					}
				}
			}
			if (string.IsNullOrEmpty(newquery))
			{
				return "";
			}
			// For example, a logical OR condition gives "OR (CONTAINS(...))"; if no word is
			// usable, the result is "" and the condition is dropped.
			return string.Format("{0} ({1})", logical ? (AndFlg ? "AND" : "OR") : "", newquery.Trim()).Trim();
		}

		#endregion
	}
}
