/*
 * Runs the cross-section pole edit screen: it builds the view over GlobalData.DataEditLogic's
 * cross-section data, gives the view the point ID from the incoming parcel, shows OK on start, and
 * closes only after the view's DoWork succeeds.
 */
using System;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
	/// <summary>
	/// 断面ポール編集画面.
	/// </summary>
	public class DataEditXSecRoadDataEditPoleFragment : BaseFragment
	{
		#region Overrideメソッド.

		/// <summary>
		/// Viewインスタンスを生成する.
		/// </summary>
		/// <param name="dataCenter">データインターフェイスオブジェクト.</param>
		/// <returns>Viewインスタンス.</returns>
		protected override BaseView OnCreateInstance(DataCenter dataCenter)
		{
			// The edited data is always read from GlobalData.DataEditLogic, so that logic must be
			// set before this screen opens.
			return new DataEditXSecRoadDataEditPoleView(dataCenter, 
				GlobalData.DataEditLogic.DataEditXSecionData);
		}

		/// <summary>
		/// データ引数を設定する.
		/// </summary>
		protected override void OnGetParcelableData()
		{
			try {
				// インテント情報を取得する.
				ParcelableData = GetParcelableExtra();

				// 編集対象の点IDをビュークラスに渡す.
				int editPointID = this.ParcelableData == null ? 
					0 : ParcelableData.ID;

				// ビュークラスに設定する.
				var view = Instance as DataEditXSecRoadDataEditPoleView;
				// With no parcel the view gets point ID 0; if Instance is not this view type, the
				// ID is dropped.
				if( view != null ) {
					view.EditPointID = editPointID;
				}

			} catch( Exception ex ) {
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// フラグメント開始イベント.
		/// </summary>
		public override void OnStart()
		{
			try {
				base.OnStart();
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
				var view = Instance as DataEditXSecRoadDataEditPoleView;

				// 値取得が全て完了したら．
				if( view != null && view.DoWork() ) {
					// When DoWork fails, the screen stays open.
					FinishFragmentEx();										// 画面終了.				
				}

			} catch( Exception ex ) {
				MesBox.ShowUnexpected(ex);
			}
		}
		#endregion
	}
}
