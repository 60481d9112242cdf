/*
 * Coordinate tab of the cross-section edit screen; it shows the OK button when it starts. On OK,
 * the view's DoWork must succeed, and then the code branches on the manage type in XSecManageData.
 * AddXSec copies XMeasurePnts into XSecData and finishes with result ID 1024.
 * DataEditXSecWidthXSecManagerFragment.OnActivityResult turns that result into the height setup
 * screen. EditXSec goes back to the manager list, and None copies the points and opens the station
 * BS tab.
 */
using System;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
	/// <summary>
	/// 断面編集座標情報設定画面.
	/// </summary>
	public class DataEditXSecWidthXSecManagerEditXSectionFragment : BaseXSectionUserSelectFragment
	{
		#region Overrideメソッド.

		/// <summary>
		/// Viewインスタンスを生成する.
		/// </summary>
		/// <param name="dataCenter">データインターフェイスオブジェクト.</param>
		/// <returns>Viewインスタンス.</returns>
		protected override BaseReferencePositionView OnCreateInstance(
			DataCenter dataCenter)
		{
			//ビュークラスを取得して、返す．
			return GlobalData.SurveyXSectionEditLogic.GetDataEditXSecWidthXSecManagerEditXSectionView();
		}

		/// <summary>
		/// フラグメント開始イベント.
		/// </summary>
		public override void OnStart()
		{
			try {
				base.OnStart();													// 基底クラスの処理を呼ぶ.

				// OK(Next)ボタン表示.
				VisibleButtonOK = true;

			} catch( Exception ex ) {
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// OK(Next)ボタンクリックイベント.
		/// </summary>
		/// <param name="sender">送信元オブジェクト.</param>
		/// <param name="e">イベントデータ.</param>
		protected override void OnButtonOKClick(object sender, EventArgs e)
		{
			try {
				// ビュークラスを取得する.
				var view = Instance as DataEditXSecWidthXSecManagerEditXSectionView;

				// When DoWork returns false, no data is copied and no navigation happens, so the
				// user stays on this tab.
				if( view != null && view.DoWork() ) {							// 値取得が全て完了したら.
					// The manage type is set by the manager list before this tab opens: AddXSec
					// from its OK button, EditXSec from its EditXSec menu item.
					var setType = GlobalData.SurveyXSectionEditLogic.XSecManageData.XSectionManageType;
					switch( setType ) {
						case XSectionManageType.AddXSec:						// 断面情報手入力追加の場合.

							// 観測点測量断面データを更新する.
							var xsecData = GlobalData.SurveyXSectionEditLogic.XSecData;
							var manageData = GlobalData.SurveyXSectionEditLogic.XSecManageData;
							xsecData.XMeasurePnts = manageData.XMeasurePnts;

							// 呼び出し元に結果を返す.
							ParcelableData data = new ParcelableData();
							// 1024 is the ID that the manager list's OnActivityResult checks for,
							// together with Result.Ok, before it opens the height setup screen.
							data.ID = 1024;
							FinishEx(data);
							break;

						case XSectionManageType.EditXSec:						// 断面情報編集の場合.

							// 戻る.
							BackToFragmentEx(typeof(DataEditXSecWidthXSecManagerFragment));
							break;

						case XSectionManageType.None:							// リスト表示から断面入力を選択した場合.

							// 観測点手入力測量座標情報に測量断面センサー情報を格納する.
							var mgData = GlobalData.SurveyXSectionEditLogic.XSecManageData;
							var xData = GlobalData.SurveyXSectionEditLogic.XSecData;
							// 断面情報を取得する.
							xData.XMeasurePnts = mgData.XMeasurePnts;
							// 遷移.
							StartFragmentEx(typeof(SurveyXSectionWidthStationBSTabFragment));
							// Any other manage type falls through the switch without any action.
							break;
					}
				}

			} catch( Exception ex ) {
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// 画面にて、必要な入力チェック処理及び登録処理を行う.
		/// </summary>
		/// <param name="sender">送信元オブジェクト.</param>
		/// <param name="e">イベントデータ.</param>
		protected override void OnDoWork(object sender, EventArgs e)
		{
		}

		#endregion
	}
}
