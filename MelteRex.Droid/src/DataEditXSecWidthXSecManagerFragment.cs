/*
 * Manager list of cross sections. OnStart shows an Add button only when XSecManageData.Flag is
 * set, and the same flag decides which flow an item click follows. OnResume runs once for each
 * XSectionDisplayType request: it opens the screen that matches the type, then resets the type to
 * Normal. Each item's popup menu offers edit coordinates, edit height, delete and show map. The
 * menu handlers find the row through SelectData, which is stored when the menu opens. The Add
 * button switches to AddXSec mode and opens the edit tabs. When the coordinate tab later finishes
 * with ID 1024, OnActivityResult opens the height setup screen.
 */
using System;
using Android.OS;
using Android.Views;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Cad;

namespace MelteRex.Droid
{
	/// <summary>
	/// 断面管理画面リスト.
	/// </summary>
	public class DataEditXSecWidthXSecManagerFragment : BaseFormCtrlXSectionSelectListFragment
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
			return GlobalData.SurveyXSectionEditLogic.GetDataEditXSecWidthXSecManagerView();
		}

		/// <summary>
		/// フラグメント開始イベント.
		/// </summary>
		public override void OnStart()
		{
			try {
				base.OnStart();													// 基底クラスの処理を呼ぶ.
				var data = GlobalData.SurveyXSectionEditLogic.XSecManageData;	// 測量断面関連ロジッククラスを取得する.
				// Flag marks add mode; OnListView_ItemClickXSection also reads it to choose the
				// survey flow or the data-edit flow.
				if( data.Flag ) {												// 与えられた条件をチェックする.
					VisibleButtonOK = true;										// OK(Next)ボタン表示.
					ButtonOKCaption = AppResources.CommonCaption_Add;			// OK(Next)ボタンキャプション.
				} else {
					VisibleButtonOK = false;									// OK(Next)ボタン非表示.
				}

			} catch( Exception ex ) {
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// フラグメント再開イベント.
		/// </summary>
		public override void OnResume()
		{
			base.OnResume();													// 基底クラスの処理を呼ぶ.
			ParcelableData data = new ParcelableData();
			// SetInterval, SettingHeight and SettingCalibration pass Bool set to true to their
			// target screens; XSectionManageListEdit passes no data. Any other value opens
			// nothing.
			switch( GlobalData.SurveyXSectionEditLogic.XSectionDisplayType ) {
				case SurveyXSectionEditLogic.SurveyXSectionDisplayType.SetInterval:
					data.Bool = true;
					StartFragmentEx(typeof(SurveyXSectionWidthFirstPrmTabFragment), data);
					break;

				case SurveyXSectionEditLogic.SurveyXSectionDisplayType.SettingHeight:
					data.Bool = true;
					data.ID = 0xFF;
					StartFragmentEx(typeof(SurveyXSectionWidthNormalPrmTabFragment), data);
					break;

				case SurveyXSectionEditLogic.SurveyXSectionDisplayType.XSectionManageListEdit:
					// 断面編集画面に移動.
					StartFragmentEx(typeof(DataEditXSecWidthXSecManagerEditTabFragment));
					break;
				case SurveyXSectionEditLogic.SurveyXSectionDisplayType.SettingCalibration:
					data.Bool = true;
					StartFragmentEx(typeof(SurveyXSectionWidthStationBSTabFragment), data);
					break;
			}

			// Resetting to Normal makes the redirect happen only once, so resuming this list later
			// does not open the same screen again.
			GlobalData.SurveyXSectionEditLogic.XSectionDisplayType = 
				SurveyXSectionEditLogic.SurveyXSectionDisplayType.Normal;
		}

		/// <summary>
		/// リスト表示アイテムのメニュー選択イベント処理.
		/// </summary>
		/// <param name="sender">送信元オブジェクト.</param>
		/// <param name="e">イベントデータ.</param>
		protected override void OnListView_ItemMenuClick(object sender, EventArgs e)
		{
			try {
				// The chosen row is stored before the popup appears because the menu handlers read
				// SelectData through GetSelectedIndex.
				SelectData = CustomFragmentAdapter.GetItem(ListView, sender);

				// ポップアップメニューを表示する.	
				CustomPopupMenu popMenu = new CustomPopupMenu(Activity, sender);
				popMenu.Show(SetPopupMenuClick(Instance.PopupMenu));

			} catch( Exception ex ) {
				MesBox.ShowUnexpected(ex);
			}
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
				var menuItem = DataEditXSecWidthXSecManagerView.PopupMenuItem.EditXSec;
				// menuItem is passed by ref so GetMenuItem can set the chosen entry. When it
				// returns false, no handler runs.
				if( SelectItemData.GetMenuItem(sender, ref menuItem) ) {
					switch( menuItem ) {
						case DataEditXSecWidthXSecManagerView.PopupMenuItem.EditXSec:
							ItemMenuClick_EditXSec(this, EventArgs.Empty);		// 画面移動.
							break;

						case DataEditXSecWidthXSecManagerView.PopupMenuItem.EditHeight:
							ItemMenuClick_EditHeight(this, EventArgs.Empty);	// 画面移動.
							break;

						case DataEditXSecWidthXSecManagerView.PopupMenuItem.Delete:
							ItemMenuClick_Delete(this, EventArgs.Empty);		// 削除.
							break;

						case DataEditXSecWidthXSecManagerView.PopupMenuItem.Map:
							ItemMenuClick_Map(this, EventArgs.Empty);			// マップ表示.
							break;
					}
				}

			} catch( Exception ex ) {
				MesBox.ShowUnexpected(ex);
			}
		}

		// 断面編集測定(アイテムメニューに対する割り込み処理).
		private void ItemMenuClick_EditXSec(object sender, EventArgs e)
		{
			try {
				// 選択アイテムを取得する.
				var index = GetSelectedIndex(SelectData, Instance.ViewList);
				var manageData = GlobalData.SurveyXSectionEditLogic.XSecManageData;
				var manage = manageData.ListPnts.Find(index);

				if( manage != null ) {
					// 観測点測量断面情報を更新する.
					manageData.XMeasurePnts = manage;

					// 断面測量管理画面を測量断面座標情報の編集画面に設定する.
					var setType = XSectionManageType.EditXSec;
					// Setting EditXSec here makes the coordinate tab's OK go back to this list
					// instead of finishing with a result.
					GlobalData.SurveyXSectionEditLogic.SetXSectionManageType(setType);

					// 画面移動.
					StartFragmentEx(typeof(DataEditXSecWidthXSecManagerEditTabFragment));
				}

			} catch( Exception ex ) {
				MesBox.ShowUnexpected(ex);
			}
		}

		// 高さ編集(アイテムメニューに対する割り込み処理).
		private void ItemMenuClick_EditHeight(object sender, EventArgs e)
		{
			try {
				// 選択アイテムを取得する.
				var index = GetSelectedIndex(SelectData, Instance.ViewList);
				var manageData = GlobalData.SurveyXSectionEditLogic.XSecManageData;
				// Same lookup as for coordinate editing. The manage type is left unchanged because
				// the height screen is opened directly.
				var manage = manageData.ListPnts.Find(index);

				if( manage != null ) {

					// 観測点測量断面情報を更新する.
					manageData.XMeasurePnts = manage;
					
					// 高さ編集画面に遷移する.
					StartFragmentEx(typeof(DataEditXSecWidthDataEditHeightFragment));
				}

			} catch( Exception ex ) {
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// 削除(アイテムメニューに対する割り込み処理).
		/// </summary>
		/// <param name="sender">送信元オブジェクト.</param>
		/// <param name="e">イベントデータ.</param>
		private async void ItemMenuClick_Delete(object sender, EventArgs e)
		{
			try {
				// 選択アイテムを取得する.
				var index = GetSelectedIndex(SelectData, Instance.ViewList);

				// ビュークラスを取得する.
				var view = Instance as DataEditXSecWidthXSecManagerView;

				// 削除する.
				bool isOK = (view != null);
				if( isOK ) {
					isOK = await view.Delete(index);
				}

				// 削除できたら、画面を再設定する.
				if( isOK ) {
					view.ReInitializeListView();								// リストの再表示.
					ReinitializeControls(view);									// コントロールの再初期化.
				}

			} catch( Exception ex ) {
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// マップ表示.
		/// </summary>
		/// <param name="sender">送信元オブジェクト.</param>
		/// <param name="e">イベントデータ.</param>
		private void ItemMenuClick_Map(object sender, EventArgs e)
		{
			try {
				// 画面表示レンジをクリアする.
				GlobalData.ZoomRangeXSection = null;

				// 選択アイテムを取得する.
				var index = GetSelectedIndex(SelectData, Instance.ViewList);

				// 断面アイコンのマップ情報クラスの選択先頭IDを保持して、遷移先で使用する.
				ParcelableData intent = new ParcelableData();
				// The row position travels to the map fragment in Index.
				intent.Index = index;
				StartFragmentEx(typeof(DataEditXSecWidthXSecMapFragment), intent);

			} catch( Exception ex ) {
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// 断面表示リストアイテムクリックイベント(画面遷移はロジックを用いる).
		/// </summary>
		protected override void OnListView_ItemClickXSection(ParcelableData data)
		{
			// 画面表示レンジをクリアする.
			GlobalData.ZoomRangeXSection = null;

			// 選択アイテムを取得する.
			var index = GetSelectedIndex(SelectData, Instance.ViewList);

			// 断面管理情報を取得する.
			var xsecManageData = GlobalData.SurveyXSectionEditLogic.XSecManageData;

			// XSecManageDataのフラグにてロジックを切り分ける.
			if( xsecManageData.Flag ) {	
				// 断面情報を取得する.
				var xsecData = GlobalData.SurveyXSectionEditLogic.XSecData;

				// 観測点測量断面情報を取得する.
				var measurePnts = xsecManageData.ListPnts.Find(index);
				if( measurePnts != null ) {
					// 観測点測量断面情報を更新する.
					xsecData.XMeasurePnts = measurePnts;			
					var editParts = new XSecWidthEditParts(GlobalData.DataCenter);	// ポール編集関連ロジッククラスを取得する.
					// Find(0) looks for the first pole record read for these points; a null result
					// means none has been recorded yet.
					var pnt = editParts.ReadXMeasurePnt(xsecData.XMeasurePnts).Find(0);
					if( pnt == null ) {
						// ポール編集IDに対応するポール編集情報がない場合は、高さの初期設定画面に移動.	
						StartFragmentEx(typeof(SurveyXSectionWidthStationHeightFragment));
					} else {
						// 基準点較正画面に移動. 
						StartFragmentEx(typeof(SurveyXSectionWidthStationBSTabFragment));
					}	
				}
			} else {
				if( GlobalData.DataEditLogic != null ) {

					// 断面編集情報を取得する.
					var xsecData = GlobalData.DataEditLogic.XSecEditData;

					// 観測点測量断面情報を取得する.
					var measurePnts = xsecManageData.ListPnts.Find(index);

					if( measurePnts != null ) {
						// 観測点測量断面情報を更新する.
						xsecData.XMeasurePnts = measurePnts;

						// 画面移動.	
						StartFragmentEx(typeof(DataEditXSecWidthDataManagerTabFragment), data);
					}
				}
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
				// Add mode is set before InitXMeasurePntsData and the navigation, so the
				// coordinate tab's OK takes its AddXSec branch and returns ID 1024.
				var setType = XSectionManageType.AddXSec;
				GlobalData.SurveyXSectionEditLogic.SetXSectionManageType(setType);

				// 観測点手入力測量座標情報を追加する.
				GlobalData.SurveyXSectionEditLogic.XSecManageData.InitXMeasurePntsData();	// 測量断面情報(手入力測定)を観測点測量断面情報に更新する.

				// 画面移動.
				StartFragmentEx(typeof(DataEditXSecWidthXSecManagerEditTabFragment));

			} catch( Exception ex ) {
				MesBox.ShowUnexpected(ex);
			}
		}
				
		/// <summary>
		/// 結果通知処理.
		/// </summary>
		/// <param name="data">Fragment間遷移データクラス.</param>
		public override void OnActivityResult(BaseDependOnOSFragment.ResultData data)
		{
			try {
				base.OnActivityResult(data);									// 基底クラスの処理を呼ぶ.
				ParcelableData extra = GetResultExtraEx(data);

				if( extra != null ) {
					// Both conditions must hold: a successful result and ID 1024, the value the
					// coordinate tab sets when it finishes in add mode. Both sides are cast to int
					// before comparing.
					if( (int)data.Result == (int)Android.App.Result.Ok && extra.ID == 1024 ) {
						// 高さの初期設定画面に移動.
						StartFragmentEx(typeof(SurveyXSectionWidthStationHeightFragment));
					}
				}

			} catch( Exception ex ) {
				MesBox.ShowUnexpected(ex);
			}
		}
		#endregion
	}
}
