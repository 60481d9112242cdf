/*
 * List tab of the known-point picker, showing every coordinate through an all-points list view.
 * Tapping an item resolves its survey coordinate and passes it to the transformation data's
 * asynchronous input check. If the check returns true, a missing height is replaced by zero, the
 * coordinate is stored globally, and the GNSS measurement screen is opened. Nothing happens when
 * no coordinate resolves or the check returns false.
 */
using System;
using Android.Widget;
using ObveDex.Mobile.App;
using Common = ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    /// <summary>座標変換座標選択リストFragment</summary>
    public class CoordTransSelectListFragment : BaseCoordSelectListFragment
    {
        /// <summary>Instance生成処理</summary>
        /// <param name="dataCenter">データセンター</param>
        /// <returns>生成されたInstance</returns>
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            return new CoordSelectListAllView(dataCenter);
        }

        /// <summary>ListViewのアイテムクリック処理</summary>
        /// <param name="sender">送信元View</param>
        /// <param name="e">イベント</param>
        protected override async void OnListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                Common.ViewObject dispItem = CustomFragmentAdapter.GetItem(sender, e) as Common.ViewObject;
                SurveyCoordinate coord = GetSurveyCoordinate(dispItem);
                if (coord != null)
                {
                    // 座標変換に座標を入力済みか確認し、入力
                    if (await GlobalData.DataCenter.TransCoordData.CheckInput(coord))
                    {
                        // An empty Z (Distance.DataEmpty) becomes 0 while N and E are kept; for
                        // example N=100, E=200 with an empty Z gives (100, 200, 0), and a real Z
                        // passes through unchanged.
                        Common.Coordinate c = new Common.Coordinate(coord.Coordinate.N, coord.Coordinate.E, coord.Coordinate.Z == Common.Distance.DataEmpty ? 0 : coord.Coordinate.Z);
                        coord.Coordinate = c;

                        // データの保持
                        SetSurveyCoordinateToGlobalData(coord);

                        // The measurement fragment type is passed twice, followed by two flags;
                        // the call is awaited, so an exception from it lands in the catch below.
                        await StartFragmentMeaasureEx(typeof(CoordTransMeasureFragment), typeof(CoordTransMeasureFragment), true, false);
                    }
                }
            }
            catch (Exception ex)
            {
                Common.MesBox.ShowUnexpected(ex);
            }
        }
    }
}
