/*
 * Base of every search condition: it keeps the AND/OR and NOT flags, the property, the value and
 * the kind of condition, and each derived class turns them into an SQL fragment through
 * GetSQLQuery. The XmlInclude list lets XmlSerializer write and read the derived classes through
 * this base type.
 */
using System.Xml.Serialization;

namespace SearchManager.ManageData
{
    /// <summary>
    /// 検索条件の基底（FilterSetting の XML に派生クラスごと保存される）
    /// </summary>
    [XmlInclude(typeof(QuickCondition)), XmlInclude(typeof(ContainCondition)), XmlInclude(typeof(TreeContainCondition)),
     XmlInclude(typeof(AgreementCondition)), XmlInclude(typeof(RangeCondition)), XmlInclude(typeof(GroupCondition)),
     XmlInclude(typeof(SearchDirectory))]
    public abstract class SearchCondition
    {
        #region コンストラクタ

        /// <summary>コンストラクタ</summary>
        public SearchCondition() { }
        /// <summary>コンストラクタ</summary>
        public SearchCondition(bool andflg, bool notflg, string property, string value, eConditionType type)
        {
            AndFlg = andflg;
            NotFlg = notflg;
            Property = property;
            Value = value;
            Type = type;
        }

        #endregion

        #region プロパティ

        /// <summary>AND/ORフラグ</summary>
        public bool AndFlg = true;
        /// <summary>否定フラグ</summary>
        public bool NotFlg = false;
        /// <summary>プロパティの正規名</summary>
        public string Property = "";
        /// <summary>値</summary>
        public string Value = "";
        /// <summary>条件の種類</summary>
        public eConditionType Type;

        /// <summary>SQL の文字列リテラル用に「'」を重ねた値</summary>
        public string EscapedValue
        {
            // Each single quote is doubled so the value can sit inside an SQL string literal, so
            // O'Neil becomes O''Neil; a null Value gives an empty string.
            get { return (Value ?? "").Replace("'", "''"); }
        }

        #endregion

        #region メソッド

        /// <summary>
        /// 等価性判定
        /// </summary>
        public virtual bool Equal(object obj)
        {
            SearchCondition target = obj as SearchCondition;
            // Two conditions are equal only when they have the same concrete class and all five
            // fields match; strings are compared ordinally and with case.
            return target != null && target.GetType() == GetType() && target.AndFlg == AndFlg && target.NotFlg == NotFlg
                && target.Property == Property && target.Value == Value && target.Type == Type;
        }

        /// <summary>
        /// SQL文の取得（logical のとき先頭に AND/OR を付ける。評価できない条件は ""）
        /// </summary>
        public abstract string GetSQLQuery(bool logical);

        #endregion

        #region 型

        /// <summary>条件の種類</summary>
        public enum eConditionType { eQuick, eContain, eAgreement, eRange, eGroup, eFolder }

        #endregion
    }
}
