namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Backsight point of a cross-section survey. The values are the PointType bits of the
    /// measured point: 1 centre, 2 previous, 4 width, 16 turning point, 32 benchmark.
    /// </summary>
    public enum XSectionBSPoint
    {
        Center = 1,
        Prev = 2,
        PrevPoint = Prev,
        Width = 4,
        TurningPoint = 16,
        BenchMark = 32,
    }
}
