/*
 * Handles the GNSS measuring step of the offset survey. Its view is built from the data center,
 * the shared GNSS control and the stakeout offset logic. After the base OK handling, the next
 * button moves on to the offset result tab.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;

using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using Brimeto.Ssi.Interfaces.Gnss;

namespace MelteRex.Droid
{
	/// <summary>
	/// 基準線のオフセットメジャー GNSSフラグメント
	/// </summary>
	public class SurveyOffsetMeasureGNSSFragment : BaseMeasureGNSSFragment
	{
		#region public 関数定義

		/// <summary>
		/// インスタンスを生成する
		/// </summary>
		/// <param name="dataCenter"></param>
		/// <returns></returns>
		protected override BaseView OnCreateInstance(DataCenter dataCenter)
		{
			return new SurveyOffsetMeasureGNSSView(dataCenter, GlobalData.GNSSControl, GlobalData.StakeoutOffsetLogic);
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

				// This is the same result tab that the TS measure fragment opens, so both
				// measuring paths end there.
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
