/*
 * Lets the user pick a resection known point by tapping an entity on the CAD map. A tap counts
 * only when the map view marks an entity as selected and no timer is running. The chosen
 * coordinate then goes through the same multiple-point resection check as the list tab. On success
 * it is stored globally and the measurement screen opens.
 */
using System;
using System.Collections.Generic;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    /// <summary>
    /// 座標選択CADタブ座標選択面
    /// </summary>
    public class StationResectionPointCoordSelectMapFragment : CoordSelectMapFragment
    {
        /// <summary>
        /// CAD上をクリックした時の処理
        /// </summary>
        /// <param name="entList">クリックした位置にあったエンティティ(CADデータ)のリスト</param>
        /// <param name="me">マウスイベント情報</param>
        protected override async void OnCadControlEntityClicked(List<CadEntity> entList, MouseEventArgs me)
        {
            try
            {
                var instance = GetInstance();
                // The order of the && terms matters: the view is null-checked first, and
                // SetEntitySelected runs before the IsTimered test, so the selection is updated
                // even when the timer then blocks the transition.
                if((instance != null) && instance.SetEntitySelected(entList, me, true) && !IsTimered)
                {
                    StationResectionPointLogicData logicData = GlobalData.StationResectionPointLogicData;
                    if (await StationResectionTools.CheckInputData(
                        logicData, instance.Coordinate, ResectionType.Multiple, logicData.ResectionArray))
                    {
                        // グローバルデータに測量座標値をセットする。
                        SetSurveyCoordinateToGlobalData(instance.Coordinate);
                        GlobalData.StationResectionPointLogicData.CoordResection = instance.Coordinate;

                        // 測定画面に遷移する。
                        StartFragmentEx(typeof(StationResectioPointMeasureFragment));
                    }
                }
            }
            catch (Exception ex)
            {
                MesBox.ShowUnexpected(ex);
            }
        }

        /// <summary>
        /// Viewクラスのインスタンスを取得する。
        /// </summary>
        private CoordSelectMapView GetInstance()
        {
            return (Instance as CoordSelectMapView);
        }
    }
}
