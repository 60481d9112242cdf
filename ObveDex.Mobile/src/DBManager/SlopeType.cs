namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// How the slope of a composed point to the previous one is given (stored as SlopeType).
    /// </summary>
    public enum SlopeType
    {
        Undefined,
        None,
        WidthHeight,
        WidthRate,
        RateHeight,
        PercentWidth,
        Width2D,
        Center,
    }
}
