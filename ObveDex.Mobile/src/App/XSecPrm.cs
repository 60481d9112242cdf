namespace ObveDex.Mobile.App
{
    /// <summary>
    /// 演算用のパラメータ
    /// </summary>
    internal class XSecPrm
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public XSecPrm()
        {
            // Null marks that a back sight or benchmark has not been measured or computed yet;
            // callers must check before use.
            this.MsrDataBS = null;
            this.MsrDataBM = null;
            this.CalcBS_LH = null;
            this.CalcBM_LH = null;
            this.CalcFW_LH = null;
        }
        /// <summary>
        /// 測量データ(BS)
        /// </summary>
        public XSecMsrData MsrDataBS { get; set; }
        /// <summary>
        /// 測量データ(BM)
        /// </summary>
        public XSecMsrData MsrDataBM { get; set; }
        /// <summary>
        /// 落込み演算用結果(BS)
        /// </summary>
        public XCalcResult CalcBS_LH { get; set; }
        /// <summary>
        /// 落込み演算用結果(BM)
        /// </summary>
        public XCalcResult CalcBM_LH { get; set; }
        /// <summary>
        /// 落込み演算用結果
        /// </summary>
        public XCalcResult CalcFW_LH { get; set; }
    }
}
