/*
 * A grouping condition names a property whose values, or years for dates, become tree nodes. It
 * has no value and is never negated. It adds nothing to the SQL text, and for equality it adds
 * GroupType to the base comparison.
 */
namespace SearchManager.ManageData
{
    /// <summary>
    /// グループ化（ツリー作成）条件: 検索結果をプロパティの値、または日付の年でまとめる
    /// </summary>
    public class GroupCondition : SearchCondition
    {
        #region コンストラクタ

        /// <summary>コンストラクタ</summary>
        public GroupCondition() { }
        /// <summary>コンストラクタ</summary>
        public GroupCondition(bool andflg, string property, eGroupType type)
            : base(andflg, false, property, "", eConditionType.eGroup)
        {
            GroupType = type;
        }

        #endregion

        #region プロパティ

        /// <summary>まとめ方</summary>
        public eGroupType GroupType = eGroupType.ePropery;

        #endregion

        #region メソッド

        /// <summary>
        /// 等価性判定
        /// </summary>
        public override bool Equal(object obj)
        {
            // base.Equal is checked first. Two conditions on the same property, one grouped by
            // year and one by value, are unequal.
            return base.Equal(obj) && (obj as GroupCondition).GroupType == GroupType;
        }

        /// <summary>
        /// グループ化は絞り込まないので SQL 条件はない
        /// </summary>
        public override string GetSQLQuery(bool logical)
        {
            // The result is empty whatever logical is, so not even an AND or OR prefix is
            // produced.
            return "";
        }

        #endregion

        #region 型

        /// <summary>まとめ方: 年（日付プロパティ）、値（その他）</summary>
        public enum eGroupType { eYear, ePropery }

        #endregion
    }
}
