namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Height reference of a cross-section survey.
    /// </summary>
    public enum XSectionHeightRefPoint
    {
        Center,
        Width,
        Benchmark,
    }
}
