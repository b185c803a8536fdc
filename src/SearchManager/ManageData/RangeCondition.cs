/*
 * Builds a one-sided comparison such as "P>=value" for a date, number, string or boolean property.
 * OverFlg chooses the greater-than side and equal_flg adds equality. Values that fail to parse,
 * and properties of any other type, yield an empty string, so the condition is left out.
 */
using System;
using System.Windows.Forms;
using SearchManager.Common;

namespace SearchManager.ManageData
{
    /// <summary>
    /// 範囲検索条件
    /// </summary>
    public class RangeCondition : SearchCondition
    {
        #region コンストラクタ

        /// <summary>コンストラクタ</summary>
        public RangeCondition() { }
        /// <summary>コンストラクタ</summary>
        public RangeCondition(bool andflg, string property, string value, bool over, bool equal)
            : base(andflg, false, property, value, eConditionType.eRange)
        {
            // The parameterless constructor keeps both field defaults of true, which gives ">=".
            OverFlg = over;
            equal_flg = equal;
        }

        #endregion

        #region プロパティ

        /// <summary>以上/以下フラグ</summary>
        public bool OverFlg = true;
        /// <summary>等号フラグ</summary>
        protected bool equal_flg = true;

        #endregion

        #region メソッド

        /// <summary>
        /// 等価性判定
        /// </summary>
        public override bool Equal(object obj)
        {
            // Two range conditions are equal only if the base check passes and both the direction
            // flag and the equality flag match.
            if (!base.Equal(obj))
            {
                return false;
            }
            RangeCondition targetobj = obj as RangeCondition;
            if (targetobj == null)
            {
                return false;
            }
            if (OverFlg != targetobj.OverFlg)
            {
                return false;
            }
            if (equal_flg != targetobj.equal_flg)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// SQL文の取得
        /// </summary>
        public override string GetSQLQuery(bool logical)
        {
            switch ((ePropertyValueType)FileIO.SystemProperty.GetPropertyType(Property))
            {
                case ePropertyValueType.ePDDT_DATETIME:
                    {
                        DateTime datetime;
                        if (DateTime.TryParse(Value, out datetime) == false)
                        {
                            return "";
                        }
                        string format = "";
                        // OverFlg with equal_flg gives ">=", OverFlg alone ">", equal_flg alone
                        // "<=", and neither "<".
                        if (equal_flg)
                        {
							format = OverFlg ? "{0} {1}>='{2}'" : "{0} {1}<='{2}'";
						}
                        else
                        {
							format = OverFlg ? "{0} {1}>'{2}'" : "{0} {1}<'{2}'";
                        }
						// The parsed local time is converted to UTC and written quoted as
						// "yyyy/MM/dd HH:mm:ss", so the comparison uses UTC.
						datetime = TimeZone.CurrentTimeZone.ToUniversalTime(datetime);
						return string.Format(format, logical ? (AndFlg ? "AND" : "OR") : "",
							Property, datetime.ToString("yyyy/MM/dd HH:mm:ss")).Trim();
					}

                case ePropertyValueType.ePDDT_NUMBER:
                    {
                        long intvalue = 0;
						// SystemのSizeプロパティの場合は単位チェックをする
						if (string.Compare(Property, "system.size", true) == 0)
						{
							// 数値に変換できないときは評価対象外
							double doublevalue = 0;
							// Size values first pass through Utility.ConvertFileSizeStrToNum and
							// lose any fraction in the cast to long.
							if(!double.TryParse(Utility.ConvertFileSizeStrToNum(Value), out doublevalue))
							{
								return "";
							}
							intvalue = (long)doublevalue;
						}
						else
						{
							// 数値に変換できないときは評価対象外
							if (!long.TryParse(Value, out intvalue))
							{
								return "";
							}
						}
                        string format = "";
                        if (equal_flg)
                        {
							format = OverFlg ? "{0} {1}>={2}" : "{0} {1}<={2}";
						}
                        else
                        {
							format = OverFlg ? "{0} {1}>{2}" : "{0} {1}<{2}";
                        }
						// For a numeric property P, Value "100", OverFlg false, equal_flg true,
						// AndFlg true and logical true give "AND P<=100".
						return string.Format(format, logical ? (AndFlg ? "AND" : "OR") : "",
							Property, intvalue).Trim();
					}
                // Strings and booleans are compared against the quoted escaped value without any
                // parsing.
                case ePropertyValueType.ePDDT_STRING:
                case ePropertyValueType.ePDDT_BOOLEAN:
                    {
                        string format = "";
                        if (equal_flg)
                        {
							format = OverFlg ? "{0} {1}>='{2}'" : "{0} {1}<='{2}'";
						}
                        else
                        {
							format = OverFlg ? "{0} {1}>'{2}'" : "{0} {1}<'{2}'";
                        }
						return string.Format(format, logical ? (AndFlg ? "AND" : "OR") : "",
							Property, EscapedValue).Trim();
					}
                // Any other value type produces no condition.
                default:
                    break;
            }

            return "";
        }

		#endregion
	}
}
