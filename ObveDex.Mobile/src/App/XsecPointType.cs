namespace ObveDex.Mobile.App
{
    /// <summary>
    /// PointType of a stored cross-section point: 8 a measured point, 16 a turning point.
    /// </summary>
    public enum XsecPointType
    {
        XY = 8,
        TP = 16,
    }
}
