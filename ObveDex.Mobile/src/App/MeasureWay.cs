namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Single or continuous measurement; logged as SGL, CNT.
    /// </summary>
    public enum MeasureWay
    {
        Single = 0,
        Continue = 1,
    }
}
