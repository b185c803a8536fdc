namespace SearchManager.ManageData
{
    /// <summary>
    /// ツリー検索用包含検索条件
    /// </summary>
    public class TreeContainCondition : ContainCondition
    {
        #region コンストラクタ

        /// <summary>コンストラクタ</summary>
        public TreeContainCondition() { }
        /// <summary>コンストラクタ</summary>
        public TreeContainCondition(bool andflg, string property, string value, bool sign)
            : base(andflg, property, value, sign, eOption.ePartial)
        {
        }

        #endregion

        #region メソッド

        /// <summary>
        /// SQL文の取得
        /// </summary>
        public override string GetSQLQuery(bool logical)
        {
			// With no separators set, this behaves like a plain partial contains.
			if (MainForm.SystemSetting.FileSaerch.Count == 0)
			{
				return base.GetSQLQuery(logical);
			}

			string escapevalue = EscapeValueForLike(EscapedValue);
            string connecter = "";
            foreach (string v in MainForm.SystemSetting.FileSaerch)
            {
                connecter += v;
            }

            // This matches the value as a whole item among separator-joined items at the end,
            // middle or start, or as the whole field. With separators ";," and value "a", it gives
            // LIKE '%[;,]a' OR '%[;,]a[;,]%' OR 'a[;,]%' OR = 'a'.
            return (logical ? (AndFlg ? "AND " : "OR ") : "") +
                string.Format("({0} LIKE '%[{1}]{2}' OR {0} LIKE '%[{1}]{2}[{1}]%' OR {0} LIKE '{2}[{1}]%' OR {0} = '{3}' )",
					Property, connecter, escapevalue, EscapedValue);
        }

		#endregion
	}
}
