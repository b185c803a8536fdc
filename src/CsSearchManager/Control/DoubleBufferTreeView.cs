/*
 * A TreeView whose DoubleBuffered property always reports true, so painting stays buffered
 * whatever callers assign to it.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace CsSearchManager.Control
{
    /// <summary>
    /// ダブルバッファリング機能付き TreeView
    /// </summary>
    public class DoubleBufferTreeView : TreeView
    {
        /// <summary>
        /// ダブルバッファリングの可否取得
        /// </summary>
        protected override bool DoubleBuffered {
            get {
                return true;
            }
            // Assigned values are discarded, so setting false has no effect.
            set {
                // ReadOnly
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DoubleBufferTreeView() : base() {
            
        }
    }
}
