namespace ObveDex.Mobile.Common.Calculation
{
    /// <summary>
    /// Where a point lies against a line segment: inside it, on one of its end points, outside
    /// it, or not decidable from the data.
    /// </summary>
    public enum StatusLineCoord
    {
        INSIDE_LINE = 0,
        ON_LINESIDEPOINT,
        OUTSIDE_LINE,
        INVALID_DATA,
        Others,
    }
}
