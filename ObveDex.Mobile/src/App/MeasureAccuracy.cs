namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Accuracy of a distance measurement.
    /// </summary>
    public enum MeasureAccuracy
    {
        Normal,
        Accurate,
        coarse,
    }
}
