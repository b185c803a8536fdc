/*
 * A containment filter becomes one SQL LIKE fragment of the search query. The constructor inverts
 * sign into the base NotFlg, so sign false yields a NOT condition. An empty value yields an empty
 * string and adds no term.
 */
namespace SearchManager.ManageData
{
    /// <summary>
    /// 包含検索条件
    /// </summary>
    public class ContainCondition : SearchCondition
    {
        #region コンストラクタ

        /// <summary>コンストラクタ</summary>
        public ContainCondition() { }
        /// <summary>コンストラクタ</summary>
        public ContainCondition(bool andflg, string property, string value, bool sign, eOption option)
            : base(andflg, !sign, property, value, eConditionType.eContain)
        {
            // ePartial is the only option there is.
            Option = option;
        }

        #endregion

        #region プロパティ

        /// <summary>一致の仕方</summary>
        public eOption Option = eOption.ePartial;

        #endregion

        #region メソッド

        /// <summary>
        /// SQL文の取得: 部分一致は Property LIKE '%value%'、否定はその NOT
        /// </summary>
        public override string GetSQLQuery(bool logical)
        {
            if (string.IsNullOrEmpty(Value))
            {
                return "";
            }
            // When logical is false, {0} is empty and Trim removes the leading space. For example,
            // with logical true, AndFlg set, NotFlg clear, Property Title and EscapedValue "50%",
            // the result is "AND Title LIKE '%50[%]%'".
            return string.Format("{0} {1}{2} LIKE '%{3}%'", logical ? (AndFlg ? "AND" : "OR") : "",
                NotFlg ? "NOT " : "", Property, EscapeValueForLike(EscapedValue)).Trim();
        }

        /// <summary>
        /// LIKE の特殊文字（[ % _）を文字そのものとして扱うよう [] で囲む
        /// </summary>
        protected string EscapeValueForLike(string value)
        {
            // "[" is replaced first; otherwise the brackets added around % and _ would be escaped
            // a second time. For example, "a_b" becomes "a[_]b".
            return value.Replace("[", "[[]").Replace("%", "[%]").Replace("_", "[_]");
        }

        #endregion

        #region 型

        /// <summary>一致の仕方</summary>
        public enum eOption { ePartial }

        #endregion
    }
}
