/*
 * Shows the entries of the shared IOErrorInfo list, the data-exchange errors, with an OK button
 * that clears them and finishes the module.
 */
using System;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.App;

namespace MelteRex.Droid
{
	//データ交換 エラー表示Fragment
	public class DataExchangeErrorFragment : BaseFragment
	{
		/// <summary>
		/// ビューインスタンスの作成
		/// </summary>
		protected override BaseView OnCreateInstance(DataCenter dataCenter)
		{
			return new DataExchangeErrorView(GlobalData.IOErrorInfo.List);
		}

		/// <summary>
		/// View の表示
		/// </summary>
		public override void OnStart()
		{
			try
			{
				base.OnStart();
				VisibleButtonOK = true;
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// OKボタンクリック時の処理.
		/// </summary>
		protected override void OnButtonOKClick(object sender, EventArgs e)
		{
			try
			{
				// The shared list is emptied before the module finishes, so a later visit to this
				// screen does not show these errors again.
				GlobalData.IOErrorInfo.List.Clear();

				FinishModule();
			}
			catch (Exception ex)
			{
				MesBox.ShowUnexpected(ex);
			}
		}
	}
}
