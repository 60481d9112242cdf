/*
 * Lists cross-sections for a caller to pick from, and returns the tapped item through FinishEx
 * with the caller's request ID copied onto it. OnCreateInstance builds one RoadPlanXSectionData
 * and passes it both to the list view and to a new RoadPlanData on GlobalData.JobLogic. Opening a
 * row's popup menu stores that row in SelectData. The Detail and Map handlers then reset the road
 * plan's cross-sections and open their screen with that row's index.
 */
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid {
	/// <summary>
	/// 横断線作成選択画面リストフラグメント
	/// </summary>
	internal class CommonXSectionSelectListFragment : BaseFormCtrlXSectionSelectListFragment {
		#region method
		/// <summary>
		/// インスタンス生成
		/// </summary>
		/// <returns>インスタンス</returns>
		protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter) {
			// This one object goes both to the list view and to the RoadPlanData below.
			RoadPlanXSectionData roadPlanXSectionData = new RoadPlanXSectionData(dataCenter);
			CommonXSectionSelectListView commonXSectionSelectListView = new CommonXSectionSelectListView(dataCenter, roadPlanXSectionData);
			// The road plan built here is shared with the detail and map screens opened from the
			// popup.
			GlobalData.JobLogic.RoadPlanData = new RoadPlanData(dataCenter, roadPlanXSectionData);
			return commonXSectionSelectListView;
		}

		/// <summary>
		/// パラメータ取得.
		/// </summary>
		protected override void OnGetParcelableData() {
			try {
				// The base method is not called. The data is kept so that
				// OnListView_ItemClickXSection can copy its ID.
				ParcelableData = GetParcelableExtraEx();
			}
			catch(Exception e) {
				MesBox.ShowUnexpected(e);
			}
		}
		/// <summary>
		/// 一般用　横断線名（複数を渡すAP用）を出力処理
		/// </summary>
		protected override void OnListView_ItemClickXSection(ParcelableData data) {
			try {
				// If the screen was opened without parcel data, the item is returned with its own
				// ID unchanged.
				if (null != ParcelableData) {
					// Echoes the caller's ID so the caller can tell which request the result
					// answers.
					data.ID = ParcelableData.ID;
				}
				FinishEx(data);
			} catch (Exception ex) {
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// ポップアップメニュークリック
		/// </summary>
		protected override void OnListView_ItemMenuClick(object sender, EventArgs e) {
			try {
				// 選択行
				SelectData = CustomFragmentAdapter.GetItem(ListView, sender);
				// ポップアップメニューの生成&表示設定
				CustomPopupMenu popupMenu = new CustomPopupMenu(Activity, sender);
				// The SelectData set just above is what the Detail and Map handlers later check
				// and look up.
				popupMenu.Show(SetPopupMenuClick(Instance.PopupMenu));
			}
			catch(Exception ex) {
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// ポップアップメニュー クリック時処理
		/// </summary>
		protected override void OnPopupMenu_ItemClick(object sender, EventArgs e) {
			try {
				base.OnPopupMenu_ItemClick(sender, e);
				// Detail is only the starting value. If GetMenuItem returns false, the switch is
				// skipped and nothing opens.
				CommonXSectionSelectListView.PopupMenuItem item = CommonXSectionSelectListView.PopupMenuItem.Detail;
				if (SelectItemData.GetMenuItem(sender, ref item)) {
					switch (item) {
					// 内容表示
					case CommonXSectionSelectListView.PopupMenuItem.Detail:
						ItemMenuClick_Detail(this, EventArgs.Empty);
						break;

					// マップ表示
					case CommonXSectionSelectListView.PopupMenuItem.Map:
						ItemMenuClick_Map(this, EventArgs.Empty);
						break;
					}
				}
			}
			catch(Exception ex) {
				MesBox.ShowUnexpected(ex);
			}
		}

		/// <summary>
		/// 内容表示
		/// </summary>
		private void ItemMenuClick_Detail(object sender, EventArgs e) {
			try {
				// With no row picked through the popup, nothing opens.
				if (null != SelectData && null != Instance) {
					// コンポーネントを持ってきた時に、道路づくりのデータを利用するため、データの初期化
					GlobalData.JobLogic.RoadPlanData.SetupXSection();

					// The row's position in ViewList is passed to the detail screen as data.Index.
					int index = GetSelectedIndex(SelectData, Instance.ViewList);
					ParcelableData data = new ParcelableData();
					data.Index = index;
					StartFragmentEx(typeof(RoadPlanXSectionDetailTabFragment), data);
				}
			}
			catch(Exception ex) {
				MesBox.ShowUnexpected(ex);
			}
		}
		/// <summary>
		/// マップ　表示
		/// </summary>
		private void ItemMenuClick_Map(object sender, EventArgs e) {
			try {
				if (null != SelectData && null != Instance) {
					// コンポーネントを持ってきた時に、道路づくりのデータを利用するため、データの初期化
					GlobalData.JobLogic.RoadPlanData.SetupXSection();

					// These are the same steps as Detail; only the screen that is started differs.
					int index = GetSelectedIndex(SelectData, Instance.ViewList);
					ParcelableData data = new ParcelableData();
					data.Index = index;
					StartFragmentEx(typeof(RoadPlanXSectionMapFragment), data);
				}
			}
			catch(Exception ex) {
				MesBox.ShowUnexpected(ex);
			}
		}
		#endregion
	}
}
