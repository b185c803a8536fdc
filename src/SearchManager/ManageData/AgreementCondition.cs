/*
 * Turns an equality condition on one property into an SQL fragment, numeric or quoted according to
 * the property's value type. An empty string means the condition is left out.
 */
using System;
using SearchManager.Common;

namespace SearchManager.ManageData
{
    /// <summary>
    /// 一致条件
    /// </summary>
    public class AgreementCondition : SearchCondition
    {
        #region コンストラクタ

        /// <summary>コンストラクタ</summary>
        public AgreementCondition() { }
        /// <summary>コンストラクタ</summary>
        public AgreementCondition(bool andflg, string property, string value, bool sign)
            : base(andflg, sign ? false : true, property, value, eConditionType.eAgreement)
        {
        }

		#endregion

		#region メソッド

		/// <summary>
		/// SQL文の取得
		/// </summary>
		public override string GetSQLQuery(bool logical)
		{
			switch ((ePropertyValueType)FileIO.SystemProperty.GetPropertyType(Property))
			{
				case ePropertyValueType.ePDDT_NUMBER:
					{
						long intvalue = 0;
						// SystemのSizeプロパティの場合は単位チェックをする
						if (string.Compare(Property, "system.size", true) == 0)
						{
							// 数値に変換できないときは評価対象外
							double doublevalue = 0;
							// Size values pass through Utility.ConvertFileSizeStrToNum before
							// parsing, and the cast to long cuts off any fraction.
							if (!double.TryParse(Utility.ConvertFileSizeStrToNum(Value), out doublevalue))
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
						string v = string.Format("{0}{1}{2}", Property, NotFlg ? "<>" : "=", intvalue);
						// An empty Value also matches a missing property: "=" pairs with IS NULL,
						// "<>" with IS NOT NULL.
						if (string.IsNullOrEmpty(Value))
						{
							return string.Format("{0} ({1} OR {2})", logical ? (AndFlg ? "AND" : "OR") : "", v,
								string.Format("{0} {1} NULL", Property, NotFlg ? "IS NOT" : "IS")).Trim();
						}
						// For a numeric property P with Value 50, AndFlg false and logical true,
						// this gives "OR P=50"; with logical false the leading space is trimmed,
						// leaving "P=50".
						return string.Format("{0} {1}", logical ? (AndFlg ? "AND" : "OR") : "",
							v).Trim();
					}
				default:
					{
						// エスケープ文字
						string v = string.Format("{0}{1}'{2}'", Property, NotFlg ? "<>" : "=", EscapedValue);
						if (string.IsNullOrEmpty(Value))
						{
							return string.Format("{0} ({1} OR {2})", logical ? (AndFlg ? "AND" : "OR") : "", v,
								string.Format("{0} {1} NULL", Property, NotFlg ? "IS NOT" : "IS")).Trim();
						}
						return string.Format("{0} {1}", logical ? (AndFlg ? "AND" : "OR") : "",
							v).Trim();
					}
			}
		}

		#endregion
	}
}
