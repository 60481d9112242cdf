/*
 * Lists center-line points for coordinate selection. The constructor fixes SearchPointType to
 * CenterPoint, and each list item is shown as a cumulative-distance line followed by the
 * coordinate text.
 */
using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 座標設定選択画面
    /// </summary>
    public class CoordSelectCenterLineListView : BaseCoordSelectListView
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataCenter">DataCenter</param>
        public CoordSelectCenterLineListView(DataCenter dataCenter)
            : base(dataCenter)
        {
            SearchPointType = CoordSelectModule.Type.CenterPoint;
        }
        /// <summary>
        /// コントローラリストを文字列に代入する
        /// </summary>
        /// <param name="item">コントローラリスト</param>
        /// <param name="prm">文字列に変換するもの</param>
        /// <returns>代入ができた文字列</returns>
        protected override string ToStringCoordinate(CoordinateAllList item, CoordinateResources prm)
        {
            if (item != null)
            {
                var coord = item.CoordBase.CoordValue;
                var cumu = AppResources.ToString(item.CumulativeDist);
                var coordStr = ListTool.GetStringCoordinate(coord, prm);
                // The layout is the cumulative label, a colon, the formatted distance, CRLF, then
                // the coordinate lines from ListTool. A null item gives an empty string.
                return string.Format("{0}:{1}\r\n{2}", Properties.Resources.CommonRoad_Cumulative, cumu, coordStr);
            }
            return string.Empty;
        }
    }
}
