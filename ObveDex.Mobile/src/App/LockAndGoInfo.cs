using ObveDex.Mobile.Communications;


namespace ObveDex.Mobile.App
{
    /// <summary>
    /// ロックアンドGo用クラス
    /// </summary>
    public class LockAndGoInfo
    {
        /// <summary>
        /// 最後の方位角(rad)
        /// </summary>
        public double Orientation { get; set; }
    
        /// <summary>
        /// オフセット角データ(rad)
        /// </summary>
        /// <remarks> 縦・横オフセットは対象外</remarks>
        public TSControl.TMeasureAngleData OffsetAngle { get; set; }
    }
}
