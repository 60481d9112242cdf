namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Kind of foresight of a cross-section survey. Regular and TurningPoint are the PointType
    /// bits they are stored with (8 and 16); Center and Continue only choose how the point is stored.
    /// </summary>
    public enum XSectionPointType
    {
        Error = -1,
        Center = 1,
        Regular = 8,
        TurningPoint = 16,
        Continue = 64,
    }
}
