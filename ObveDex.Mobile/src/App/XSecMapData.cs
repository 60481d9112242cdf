/*
 * Extends a measurement result with its plotted coordinate, the CAD point entity drawn for it and
 * a composed point. DrawXSectionMain fills one of these per result.
 */
using ObveDex.Mobile.Cad;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.DBManager;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 幅座標計算後の計測結果情報
    /// </summary>
    public class XSecMapData : XMsrResult
    {
        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public XSecMapData()
        {
            // Coord and ComposedPoint start non-null so callers can set their members directly;
            // CadPointEntity stays null until a point is drawn.
            Coord = new SurveyCoordinate();
            ComposedPoint = new ComposedPoint();
        }

        /// <summary>
        /// 座標
        /// </summary>
        public SurveyCoordinate Coord { get; set; }

        /// <summary>
        /// CAD座標
        /// </summary>
        public CadPointEntity CadPointEntity { get; set; }

        public ComposedPoint ComposedPoint { get; set; }
    }
}
