/*
 * Pole map screen for a cross section, built on the width map base. Its view is created from
 * XSecManageData with true as the third argument, whereas DataEditXSecWidthXSecMapFragment passes
 * false. Choosing Edit or Delete in the popup menu calls a private handler. Edit opens the pole
 * edit fragment and passes IDs taken from the selected data. Delete removes the selected pole and
 * restores the zoom range the user had.
 */
using System;
using Android.OS;
using Android.Views;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
	/// <summary>
	/// 断面ポール編集マップID画面.
	/// </summary>
	public class DataEditXSecWidthDataManagerMapFragment : BaseXSecWidthMapFragment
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
				GlobalData.SurveyXSectionEditLogic.XSecManageData, true);
		}

		/// <summary>
		/// ポップアップメニューアイテムのクリックイベント.
		/// </summary>
		/// <param name="sender">送信元オブジェクト.</param>
		/// <param name="e">イベントデータ.</param>
		protected override void OnPopupMenu_ItemClick(object sender, EventArgs e)
		{
			try {
				base.OnPopupMenu_ItemClick(sender, e);							// 基底クラスの処理を呼ぶ.

				// ポップアップメニューをチェックする.
				var menuItem = BaseXSecWidthMapView.PopupMenuItem.Edit;
				// menuItem is passed by ref so GetMenuItem can set the chosen item. When it
				// returns false, neither handler runs.
				if( SelectItemData.GetMenuItem(sender, ref menuItem) ) {
					switch( menuItem ) {
						case BaseXSecWidthMapView.PopupMenuItem.Edit:
							ItemMenuClick_Edit(this, EventArgs.Empty);			// 画面移動.
							break;

						case BaseXSecWidthMapView.PopupMenuItem.Delete:
							ItemMenuClick_Delete(this, EventArgs.Empty);		// ポール削除.
							break;
					}
				}
			} catch( Exception ex ) {
				MesBox.ShowUnexpected(ex);
			}
		}

		// ポール削除(アイテムメニューに対する割り込み処理.
		private async void ItemMenuClick_Delete(object sender, EventArgs e)
		{
			try {
				// ビュークラスを取得する.
				var view = Instance as DataEditXSecWidthXSecMapView;

				// まずは、ポール削除.
				if( view != null ) {
					// The viewport is saved before deleting. After a successful delete, ZoomWindow
					// returns the drawing to that range; after a failed delete the saved range
					// stays in GlobalData unused.
					GetCurrentViewport();										// 表示レンジを保持する.
					if( await view.DeletePoleData() ) {							// 正常に削除できたら.
						ZoomWindow();											// 表示レンジに応じて拡大・縮小する.
					}
				}

			} catch( Exception ex ) {
				MesBox.ShowUnexpected(ex);
			}
		}

		// ポール編集(アイテムメニューに対する割り込み処理.
		private void ItemMenuClick_Edit(object sender, EventArgs e)
		{
			try {
				// ビュークラスを取得する.
				var view = Instance as DataEditXSecWidthXSecMapView;

				// ポール編集画面に移動.
				if( view != null ) {
					// オフセットIDに対応するポール編集IDを取得.
					ParcelableData intent = new ParcelableData();
					// The offset ID goes in Int, the measure point ID in ID, the view's
					// XMeasurePntsID cast to Pressure in Pressure, and the point name found for
					// the offset ID in String.
					intent.Int = view.SelectedData.XSTapeOffsetID;
					intent.ID = view.SelectedData.XMeasurePntID;
					intent.Pressure = (Pressure)view.XMeasurePntsID;
					intent.String = view.GetPointName(view.SelectedData.XSTapeOffsetID);
					StartFragmentEx(typeof(DataEditXSecWidthDataEditPoleFragment), intent);
				}

			} catch( Exception ex ) {
				MesBox.ShowUnexpected(ex);
			}
		}

		#endregion
	}
}
