/*
 * Handles the total-station measuring step of the offset survey. Its view is built from the shared
 * TS control, the target settings and the stakeout offset logic. After the base OK handling, the
 * next button moves on to the offset result tab.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;

using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
	/// <summary>
	/// 基準線のオフセットメジャー TSフラグメント
	/// </summary>
	public class SurveyOffsetMeasureTSFragment : BaseMeasureTSFragment
	{
		#region public 関数定義

		/// <summary>
		/// インスタンスを生成する
		/// </summary>
		/// <param name="dataCenter"></param>
		/// <returns></returns>
		protected override BaseView OnCreateInstance(DataCenter dataCenter)
		{
			return new SurveyLineOffsetMeasureTSView(dataCenter, GlobalData.TSControl, GlobalData.TargetSetData, GlobalData.StakeoutOffsetLogic);
		}

		/// <summary>
		/// 次へボタンクリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void OnButtonOKClicked(object sender, EventArgs e)
		{
			try
			{
				base.OnButtonOKClicked(sender, e);

				// This is the same result tab that the GNSS measure fragment opens.
				StartFragmentEx(typeof(SurveyOffsetResultTabFragment));
			}
			catch (Exception e2)
			{
				MesBox.ShowUnexpected(e2);
			}
		}

		#endregion
	}
}
