namespace ObveDex.Mobile.Communications.TSControlDR
{
    /// <summary>測距状態 of a data-recorder link; TSObject turns it into TSControl.TMeasureDistStatus.</summary>
    public struct TsMeasureDistStatus
    {
        /// <summary>測距中</summary>
        public bool Measuring;
        /// <summary>測距値有り</summary>
        public bool HasDistData;
    }
}
