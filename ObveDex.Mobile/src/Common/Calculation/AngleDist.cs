namespace ObveDex.Mobile.Common.Calculation
{
    /// <summary>
    /// 角距類
    /// </summary>
    public struct AngleDist
    {
        public Angle HaVal;  //水平角  
        public Angle VaVal;  //天頂角
        public Distance SdVal;  //斜距
        public Distance HdVal;  //水平距離
        public Distance VdVal;  //鉛直距離

        /// <summary>角距</summary>
        /// <param name="Ha">水平角（°）</param>
        /// <param name="Va">天頂角（°）</param>
        /// <param name="Sd">斜距（ｍ）</param>
        /// <param name="Hd">水平距離（ｍ）</param>
        /// <param name="Vd">鉛直距離（ｍ）</param>
        public AngleDist(Angle Ha, Angle Va, Distance Sd, Distance Hd, Distance Vd)
        {
            this.HaVal = Ha;
            this.VaVal = Va;
            this.SdVal = Sd;
            this.HdVal = Hd;
            this.VdVal = Vd;
        }
    }
}
