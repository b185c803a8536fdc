/*
 * Pairs a display name with a canonical name for a combo box entry, so the box shows the display
 * name while the canonical name stays with the selected item.
 */
namespace SearchManager.Control
{
    /// <summary>
    /// PropertyComboBoxに入れるためのクラスの纏め
    /// </summary>
    public class PropertyItem
    {
        #region フィールド

        // 表示名
        public string DisplayName = "";

        // 正規名 
        public string CanonicalName = "";

        #endregion

        #region コンストラクタ

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        /// <param name="displayname">表示名</param>
        /// <param name="canonicalname">正式名</param>
        public PropertyItem(string displayname, string canonicalname)
        {
            DisplayName = displayname;
            CanonicalName = canonicalname;
        }

        /// <summary>
        /// 表記出力
        /// </summary>
        public override string ToString()
        {
            // Combo boxes show an item through ToString, so this text is what the user sees.
            return DisplayName;
        }
        #endregion
    }
}
