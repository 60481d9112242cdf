/*
 * Coordinate selection map that adds an as-built calculation check to the base map view.
 */
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 座標検索マップ
    /// </summary>
    public class CoordSelectMapView : BaseCoordSelectMapView
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        public CoordSelectMapView(DataCenter dataCenter)
            : base(dataCenter)
        {
        }
        /// <summary>
        /// 計算できたか
        /// </summary>
        /// <param name="coordinate">座標クラス</param>
        /// <returns>計算できたらTrue</returns>
        public bool IsCalcOK(SurveyCoordinate coordinate)
        {
            // True when RoadCalc.CalcAsBuilt gives a non-null result for the coordinate's
            // position; otherwise it shows a calculation-failed warning and returns false.
            if (RoadCalc.CalcAsBuilt(this.DataCenter, coordinate.Coordinate) != null)
            {
                return true;
            }
            MesBox.ShowWarning(Properties.Resources.CommonMessage_CalculationFailed);
            return false;
        }
    }
}
