namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// Position of a vertical intersection point on its profile (stored as PVItype).
    /// </summary>
    public enum VerticalPviType
    {
        StartPoint,
        IntermediatePoint,
        EndPoint,
    }
}
