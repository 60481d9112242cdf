/*
 * Serial-port settings fragment for the GNSS receiver. It creates its settings view and, in
 * OnDoWork, starts that view's DoWork.
 */
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid
{
	/// <summary>
	/// [ハードウェアコントロール]-[GNSS]-[シリアルポート設定] fragment
	/// </summary>
	public class HardwareControlGNSSSerialPrmFragment : BaseInitSettFragment
	{
		#region  コンストラクタ

		#endregion

		#region  イベント処理

		#endregion

		#region  プロセス定義
		/// <summary>
		/// ViewBaseの派生クラスのインスタンスを生成して返します。
		/// </summary>
		/// <param name="dataCenter">DataCenter</param>
		/// <returns>クラスのインスタンス</returns>
		protected override BaseView OnCreateInstance(DataCenter dataCenter)
		{
			return new HardwareControlGNSSSerialPrmView();
		}

		/// <summary>
		/// BaseInitSettViewのインスタンスに実装されているDoWorkメソッドを呼び出す。
		/// Fragmentが破棄される直前に呼び出されます。
		/// </summary>
		public override void OnDoWork()
		{
			try
			{
				var view = Instance as HardwareControlGNSSSerialPrmView;
				if (view != null)
				{
#pragma warning disable 4014 //意図的に非同期メソッドを同期的に呼び出しているので警告無視
					// The returned task is not awaited, so OnDoWork returns before any
					// asynchronous part finishes. Exceptions raised after the task's first await
					// are not seen by this catch.
					view.DoWork();
#pragma warning restore 4014
				}
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		#endregion
	}
}
