/*
 * Weather correction tab of the cross-section edit screen. The view is taken from
 * SurveyXSectionEditLogic, and OnDoWork hands the check-and-save step to that view's DoWork.
 */
using System;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
	/// <summary>
	/// 気象補正画面.
	/// </summary>
	public class DataEditXSecWidthXSecManagerEditWeatherFragment : BaseInitSettFragment
	{
		#region Overrideメソッド.

		/// <summary>
		/// Viewインスタンスを生成する.
		/// </summary>
		/// <param name="dataCenter">データインターフェイスオブジェクト.</param>
		/// <returns>Viewインスタンス.</returns>
		protected override BaseView OnCreateInstance(DataCenter dataCenter)
		{
			// The view comes from the shared logic object and is not built here; the dataCenter
			// argument is not used.
			return GlobalData.SurveyXSectionEditLogic.GetDataEditXSecWidthXSecManagerEditWeatherView();
		}
				
		/// <summary>
		/// エラー判定と登録処理.
		/// </summary> 
		public override void OnDoWork()
		{
			try {
				// ビュークラスを取得する.
				var view = Instance as DataEditXSecWidthXSecManagerEditWeatherView;
				// When Instance is not this view type, OnDoWork does nothing.
				if( view != null ) {											// null回避.
					view.DoWork();
				}

			} catch( Exception ex ) {
				MesBox.ShowUnexpected(ex);
			}
		}
				
		#endregion
	}
}
