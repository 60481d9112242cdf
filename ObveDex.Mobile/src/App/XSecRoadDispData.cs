using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 画面表示するX断面道路データ
    /// </summary>
    public class XSecRoadDispData
    {
        /// <summary>
        /// 横断図道路座標
        /// </summary>
        public SurveyCoordinate XSecCoordinate { get; set; }
        /// <summary>
        /// 現況座標
        /// </summary>
        public SurveyCoordinate SurveyCoordinate { get; set; }
        /// <summary>
        /// 座標計算結果
        /// </summary>
        public FromXSectionResult FromXSectionResult { get; set; }
        /// <summary>
        /// 放射線座標情報
        /// </summary>
        public XRadialMeasurePnt XRadialMeasurePnt { get; set; }
        /// <summary>
        /// 電柱座標情報
        /// </summary>
        public XRadialMeasurePole XRadialMeasurePole { get; set; }
        /// <summary>
        /// 中心線方向：正の線形の範囲が終点を超えた場合True
        /// </summary>
        public bool IsReverse { get; set; }
    }
}
