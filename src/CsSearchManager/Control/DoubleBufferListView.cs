using System.Windows.Forms;

namespace CsSearchManager.Control
{
	/// <summary>
	/// ダブルバッファにするListView
	/// </summary>
	public class DoubleBufferListView : ListView
	{
		//******************************************************
		//* Method
		//******************************************************
		/// <summary>
		/// protectedのDobleBufferedプロパティをtrueに設定
		/// </summary>
		protected override bool DoubleBuffered
		{
			get{ return true; }
			set{ }
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public DoubleBufferListView()
		{
		}

	}
}
