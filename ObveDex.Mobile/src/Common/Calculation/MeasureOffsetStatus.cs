namespace ObveDex.Mobile.Common.Calculation
{
    /// <summary>
    /// Outcome of an offset measurement calculation.
    /// </summary>
    public enum MeasureOffsetStatus
    {
        General = 0,
        ErrorBadOffset,
        ErrorSlopeDistanceZero,
        Other,
    }
}
