/*
 * A FilterTreeNode that differs only in its node type, eSearch, and its Name, which also changes
 * its Key prefix.
 */
using System.Windows.Forms;
using CsSearchManager.ManageData;
using CsSearchManager.Common;
using CsSearchCoreEx;

namespace CsSearchManager.Control
{
    /// <summary>
    /// 検索結果ノードコントロール
    /// </summary>
    public class SearchTreeNode : FilterTreeNode
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SearchTreeNode(WindowsSearch ws)
            : base(ws)
        {
            // Set after the base constructor, replacing "FilterTreeNode".
            Name = "SearchTreeNode";
        }

        #region property

        /// <summary>
        /// ノードタイプ
        /// </summary>
        public override eNodeType NodeType
        {
            get { return eNodeType.eSearch; }
        }

        #endregion
    }
}
