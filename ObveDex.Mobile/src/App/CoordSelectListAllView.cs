/*
 * Lists every point type for coordinate selection and formats items with the base
 * GetStringCoordinate. It also lets the caller check whether an as-built road calculation succeeds
 * for a chosen coordinate.
 */
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 座標設定選択画面
    /// </summary>
    public class CoordSelectListAllView : BaseCoordSelectListView
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        public CoordSelectListAllView(DataCenter dataCenter)
            : base(dataCenter)
        {
            SearchPointType = CoordSelectModule.Type.AllPoint;
        }
        /// <summary>
        /// コントローラリストを文字列に代入する
        /// </summary>
        /// <param name="item">コントローラリスト</param>
        /// <param name="prm">文字列に変換するもの</param>
        /// <returns>代入ができた文字列</returns>
        protected override string ToStringCoordinate(CoordinateAllList item, CoordinateResources prm)
        {
            return GetStringCoordinate(item, prm);
        }
        /// <summary>
        /// 計算できたか
        /// </summary>
        /// <param name="coordinate">座標クラス</param>
        /// <returns>計算できたらTrue</returns>
        public bool IsCalcOK(SurveyCoordinate coordinate)
        {
            // Success means RoadCalc.CalcAsBuilt returns a non-null result for the coordinate's
            // position. Otherwise a calculation-failed warning is shown and false is returned.
            if (RoadCalc.CalcAsBuilt(this.DataCenter, coordinate.Coordinate) != null)
            {
                return true;
            }
            MesBox.ShowWarning(Properties.Resources.CommonMessage_CalculationFailed);
            return false;
        }
    }
}
