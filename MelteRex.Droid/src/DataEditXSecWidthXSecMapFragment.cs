/*
 * Map screen for one cross section chosen from the manager list. Its view is built from
 * XSecManageData with false as the third argument, whereas the pole map passes true. OnStart
 * adjusts button visibility. OnCadControlDrawNext draws the cursor and icons for view.Index into
 * the cross-section CAD control, then redisplays the screen's controls.
 */
using System;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
	/// <summary>
	/// 断面管理データ確認.
	/// </summary>
	public class DataEditXSecWidthXSecMapFragment : BaseXSecWidthMapFragment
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
			// The view is built from GlobalData values, not from the dataCenter argument.
			return new DataEditXSecWidthXSecMapView(GlobalData.DataCenter,
				GlobalData.SurveyXSectionEditLogic.XSecManageData, false);
		}
		/// <summary>
		/// フラグメント開始イベント.
		/// </summary>
		public override void OnStart()
		{
			try {
				base.OnStart();													// 基底クラスの処理を呼ぶ.
				OnVisibleButton();												// ボタンビジビリティ処理.

			} catch( Exception ex ) {
				MesBox.ShowUnexpected(ex);
			}
		}
		
		/// <summary>
		/// アイコンクリックイベント.
		/// </summary>
		/// <param name="cadControlImageView">カスタムCadコントロール.</param>
		protected override void OnCadControlDrawNext(CadControlImageView cadControlImageView)
		{
			try {
				// ビュークラスを取得する.
				var view = Instance as DataEditXSecWidthXSecMapView;

				// Cad要素設定.
				var xsec = cadControlImageView.XSectionCadControl;

				// Both the view and the cross-section CAD control must exist; otherwise nothing is
				// drawn. xsec is passed by ref, so DrawElement can replace the control reference
				// it receives.
				if( view != null && xsec != null ) {
					// カーソル座標とアイコンを表示する.
					view.DrawElement(GlobalData.DataCenter, view.Index, ref xsec);

					// 画面コントロールの再表示処理.
					ReinitializeControls(view);
				}

			} catch( Exception ex ) {
				MesBox.ShowUnexpected(ex);
			}
		}

		#endregion
	}
}
