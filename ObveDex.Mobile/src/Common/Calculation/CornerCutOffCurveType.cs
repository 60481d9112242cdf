namespace ObveDex.Mobile.Common.Calculation
{
    /// <summary>
    /// How a curved corner cut-off is given: by the chord between the two tangent points (the
    /// cut-off length, which the calculation calls the point distance) or by the radius.
    /// </summary>
    public enum CornerCutOffCurveType
    {
        CutOffLength = 0,
        Radius,
        PointDistance = CutOffLength,
    }
}
