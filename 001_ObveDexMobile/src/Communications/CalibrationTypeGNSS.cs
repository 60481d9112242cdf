namespace ObveDex.Mobile.Communications
{
    /// <summary>GNSSキャリブレーション種別</summary>
    public enum CalibrationTypeGNSS
    {
        MechanicalMisalignmentCalibration,
        MechanicalMisalignmentCalibrationReset,
        BiasCalibration,
    }
}
