namespace ObveDex.Mobile.Common.Calculation
{
    /// <summary>
    /// How a straight corner cut-off is given: by the length of the cut, by the distances of the
    /// two cut points from the corner, or by the perpendicular from the corner to the cut.
    /// </summary>
    public enum CornerCutOffLineType
    {
        CutOffLength = 0,
        PointDistance,
        PerpendicularLine,
    }
}
