/*
 * Lets the user pick a resection known point from the list of all coordinates. A tapped item
 * becomes a survey coordinate, which is checked as a multiple-point resection against the points
 * already held in the shared resection logic data. Only if the check passes is the coordinate
 * stored globally and the measurement screen opened.
 */
using System;
using Android.Widget;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using static ObveDex.Mobile.App.StationResectionTools;

namespace MelteRex.Droid
{
    /// <summary>
    /// 後方交会座標リスト座標選択Fragment
    /// </summary>
    public class StationResectionPointCoordSelectListFragment : BaseCoordSelectListFragment
    {
        /// <summary>
        /// Viewクラスインスタンスを作成する。
        /// </summary>
        /// <param name="dataCenter">Viewクラスから画面を実行する時に扱うDataCenter</param>
        /// <returns>Viewクラスインスタンス</returns>
        protected override BaseReferencePositionView OnCreateInstance(DataCenter dataCenter)
        {
            // データを取得する。
            return new CoordSelectListAllView(dataCenter);
        }

        /// <summary>
        /// リストビュー選択時のイベント処理
        /// </summary>
        /// <param name="sender">イベント発行元</param>
        /// <param name="e">イベント引数</param>
        protected override async void OnListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                ViewObject item = CustomFragmentAdapter.GetItem(sender, e) as ViewObject;
                SurveyCoordinate coord = GetSurveyCoordinate(item);
                // Items that yield no survey coordinate are ignored here without a message.
                if (coord != null)
                {
                    StationResectionPointLogicData logicData = GlobalData.StationResectionPointLogicData;
                    // The check is awaited and may reject the point; then nothing is stored and
                    // the list stays open.
                    if (await StationResectionTools.CheckInputData(
                            logicData, coord, ResectionType.Multiple, logicData.ResectionArray))
                    {
                        // グローバルデータに測量座標値をセットする。
                        SetSurveyCoordinateToGlobalData(coord);
                        // The coordinate is kept both in the general global store and as the
                        // current resection coordinate in the shared logic data.
                        GlobalData.StationResectionPointLogicData.CoordResection = coord;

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
    }
}
