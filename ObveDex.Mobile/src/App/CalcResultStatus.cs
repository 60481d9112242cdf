namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Result of a cross-section calculation.
    /// </summary>
    public enum CalcResultStatus
    {
        Success = 0,
        OK = Success,
        Fail,
        Bend,
    }
}
