namespace ObveDex.Mobile.Communications
{
    /// <summary>
    /// 測距イベント種別. Each link names the start of a fine, fast or tracking measurement in its
    /// own words; TSRemoteBase marks a measurement as running on StartMsrForFine, StartMsrForFast and
    /// StartMsrForTracking, so the other names of the same start stand for those.
    /// </summary>
    public enum MsrDistEventType
    {
        /// <summary>精密測距開始</summary>
        StartMsrForFine,
        /// <summary>標準測距開始</summary>
        StartMsrForFast,
        /// <summary>追従測距開始</summary>
        StartMsrForTracking,
        /// <summary>測距データ受信</summary>
        GetDistData,
        /// <summary>平均測距データ受信</summary>
        GetAveDist,
        /// <summary>測距停止(距離の有無を問わない)</summary>
        StopMsr,
        /// <summary>測距結果のリセット</summary>
        ResetMsr,
        Started,
        StartInitialLevelCompensation,
        StartedForRemote,
        MEASURE,
        StartAccMsr = StartMsrForFine,
        StartAccurateMsr = StartMsrForFine,
        StartMsrAccurate = StartMsrForFine,
        StartNormalMsr = StartMsrForFast,
        StartMsrFast = StartMsrForFast,
        StartTrackingMsr = StartMsrForTracking,
        /// <summary>An AverageCount of 0 repeats the measurement, as tracking does.</summary>
        StartAveMsr = StartMsrForTracking,
        MeasuredAngle = StopMsr,
        MeasuredParam = GetDistData,
        MsrCompleted = GetDistData,
        Done = GetDistData,
    }
}
