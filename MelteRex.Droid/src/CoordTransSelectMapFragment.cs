/*
 * Handles a double-click on the coordinate-transformation selection map. The clicked entity is
 * selected in the map view, and when IsTimered is clear, the transformation data checks the
 * selected coordinate. If that check passes, an empty height is replaced by 0, the coordinate is
 * held in global data and the GNSS measurement screen opens. Errors are shown as unexpected-error
 * messages.
 */
using System;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;
using System.Collections.Generic;
using Common = ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    /// <summary>座標変換座標選択マップFragment</summary>
    public class CoordTransSelectMapFragment : CoordSelectMapFragment
    {
        /// <summary>
        /// Instanceを取得
        /// </summary>
        /// <returns>座標選択マップのView</returns>
        private CoordSelectMapView GetInstance()
        {
            // Null when Instance is not a CoordSelectMapView; the click handler then does nothing.
            return Instance as CoordSelectMapView;
        }

        /// <summary>ダブルクリック後の処理</summary>
        /// <param name="entList">座標点を持つ、CADのEntityリスト</param>
        /// <param name="me">CAD上での MouseEventArgs クラスのオブジェクト</param>
        protected async override void OnCadControlEntityClicked(List<CadEntity> entList, MouseEventArgs me)
        {
            try
            {
                CoordSelectMapView instance = GetInstance();
                if (instance != null)
                {
                    // Nothing further happens unless the entity selection reports success.
                    if (instance.SetEntitySelected(entList, me, true))
                    {
                        // While IsTimered is set the click is ignored after selecting the entity,
                        // so no measurement starts.
                        if (!IsTimered)
                        {
                            // 座標変換に座標を入力済みか確認し、入力
                            if (await GlobalData.DataCenter.TransCoordData.CheckInput(instance.Coordinate))
                            {
                                // Only N, E and Z are copied. A Z equal to Distance.DataEmpty
                                // becomes 0, so N=100, E=200 with an empty Z gives (100, 200, 0).
                                Common.Coordinate c = new Common.Coordinate(instance.Coordinate.Coordinate.N, instance.Coordinate.Coordinate.E,
                                    instance.Coordinate.Coordinate.Z == Common.Distance.DataEmpty ? 0 : instance.Coordinate.Coordinate.Z);
                                instance.Coordinate.Coordinate = c;

                                // データの保持
                                SetSurveyCoordinateToGlobalData(instance.Coordinate);

                                // The coordinate is held before navigation, so it is already in
                                // place when the measurement screen starts.
                                await StartFragmentMeaasureEx(typeof(CoordTransMeasureFragment), typeof(CoordTransMeasureFragment), true, false);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The handler is async void, so exceptions from awaited steps must be caught here
                // or they escape to the synchronization context.
                MesBox.ShowUnexpected(ex);
            }
        }
    }
}
