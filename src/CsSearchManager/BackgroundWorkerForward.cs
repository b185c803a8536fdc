using System.Windows.Forms;
using System.Threading;
using CsSearchManager.ManageData;

using CsSearchManager.Properties;
using CsSearchManager.Common.FileIO;

namespace CsSearchManager
{
	/// <summary>
	/// BackgroundWorkerですが、別名のレジスト、Cancel等の機能拡張を行っています。
	/// </summary>
	public class BackgroundWorkerForward  : BackgroundWorkerEx
	{
		/// <summary>
		/// 実行対象をファイルかフォルダかどうかを識別します。
		/// </summary>
		public CsSearchManager.ManageData.eDataType ExecType = CsSearchManager.ManageData.eDataType.eFile;
		/// <summary>
		/// 完了ダイアログの処理オプション
		/// 0：ボタン選択待ち  1:OKで完了させる 2 Cancelで完了させる
		/// </summary>
		public int WritableOption = 1;
		/// <summary>
		/// 完了ダイアログで列挙した件数をすべてに適用するかどうかを示します。
		/// </summary>
		public bool WritableApplyAllItem = false;

		/// <summary>
		/// 新しいファイルに対する処理オプション
		/// 0：ボタン選択待ち  1:OKで完了させる 2 Cancelで完了させる
		/// </summary>
		public int LaterDateOpition = 1;
		/// <summary>
		/// 新しいファイルに対する処理オプションをすべてに適用するかどうかを示します。
		/// </summary>
		public bool LaterDateApplyAlltem = false;

		/// <summary>
		/// コンストラクタです。
		/// </summary>
		public BackgroundWorkerForward() : base()
		{
		}

		/// <summary>
		/// 現在の BackgroundWorkerを停止します
		/// </summary>
		public void CancelAsync(bool wait)
		{
			// When not running there is nothing to cancel.
			if( IsBusy == false) {
				// 既に待機中
				return;
			}
			// 停止指示
			base.CancelAsync();
			// Without waiting, the worker may still be running when this returns.
			if(wait==false) {		
				// 停止完了待ちしない($速度向上)
				return;
			}
			// Polls every 500 ms with no time limit. Pumping messages between polls keeps the UI
			// responsive and lets work queued to its thread run.
			while (IsBusy == true)
			{
				System.Threading.Thread.Sleep(500);
				MainForm.Instance.DoEvents ();
			}
		}

		/// <summary>
		/// 新しいファイルに対する処理オプション、完了データに対する処理オプションをコピーする
		/// </summary>
		public void CopyOptionFrom(BackgroundWorkerForward src)
		{
			// Copies only the four completion options and leaves ExecType unchanged. src must not
			// be null.
			WritableOption = src.WritableOption;
			WritableApplyAllItem = src.WritableApplyAllItem;
			LaterDateOpition = src.LaterDateOpition;
			LaterDateApplyAlltem = src.LaterDateApplyAlltem;
		}
	}

}
