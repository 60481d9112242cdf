/*
 * Map tab for picking a general or individual cross section by road. It builds a map view over a
 * fresh RoadPlanXSectionData and keeps the launch parameters. When a section is chosen on the map,
 * it finishes with that selection.
 */
using Android.Runtime;
using Android.Views;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using System;

namespace MelteRex.Droid {
	/// <summary>
	/// 一般用断面 or 個別断面形状 道路選択　マップフラグメント
	/// </summary>
	internal class CommonXSectionSelectMapFragment : BaseRoadCadControlSelectXSectionMapFragment {
		#region method
		/// <summary>
		/// インスタンス生成
		/// </summary>
		/// <returns>インスタンス</returns>
		protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter) {
			// A new RoadPlanXSectionData is built for each view from the same data center.
			RoadPlanXSectionData roadPlanXSectionData = new RoadPlanXSectionData(dataCenter);
			return new CommonXSectionSelectMapView(dataCenter, roadPlanXSectionData);
		}

		/// <summary>
		/// パラメータ取得.
		/// </summary>
		protected override void OnGetParcelableData() {
			try {
				// Replaces the base parameter handling and stores only the raw launch parcel.
				ParcelableData = GetParcelableExtraEx();
			}
			catch(Exception e) {
				MesBox.ShowUnexpected(e);
			}
		}

		/// <summary>
		/// 一般用　横断線名（複数を渡すAP用）を出力処理
		/// </summary>
		protected override void OnCadControl_SelectedXSection(ParcelableData data) {
			try {
				// The request ID from the launch parameters is copied into the result; without
				// launch parameters the result keeps its own ID.
				if (null != ParcelableData) {
					data.ID = ParcelableData.ID;
				}
				FinishEx(data);
			} catch (Exception ex) {
				MesBox.ShowUnexpected(ex);
			}
		}
		#endregion
	}
}
