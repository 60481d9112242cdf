using ObveDex.Mobile.Common;

namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 測定データ
    /// </summary>
    internal class XSecMsrData
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public XSecMsrData()
        {
            // Both parts start as empty objects so callers can fill fields without null checks.
            this.Coord = new Coordinate();
            this.TSRawData = new TSRawData();
        }
        /// <summary>
        /// 座標
        /// </summary>
        public Coordinate Coord { get; set; }
        /// <summary>
        /// 観測データ
        /// </summary>
        public TSRawData TSRawData { get; set; }
    }
}
