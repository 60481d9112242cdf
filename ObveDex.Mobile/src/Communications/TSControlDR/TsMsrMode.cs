namespace ObveDex.Mobile.Communications.TSControlDR
{
    /// <summary>
    /// 測距モード of the data-recorder links. TSObject casts TSControl.MsrMode to it, so the first
    /// three keep that enum's values; the others are modes that only some instruments offer.
    /// </summary>
    public enum TsMsrMode
    {
        /// <summary>精密測距</summary>
        MSR_ACCURATE = 1,
        /// <summary>標準測距</summary>
        MSR_NORMAL = 2,
        /// <summary>追従測距</summary>
        MSR_TRACING = 3,
        /// <summary>簡易測距</summary>
        MSR_ROUGH = 5,
        /// <summary>高速測距</summary>
        MSR_RAPID,
        /// <summary>後方追尾測距</summary>
        MSR_BACK_TRACK,
        /// <summary>位相ロック測距</summary>
        MSR_PHASE_LOCK,
        /// <summary>長距離測距</summary>
        MSR_RL,
    }
}
