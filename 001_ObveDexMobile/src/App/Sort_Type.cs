namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Key of a coordinate list sort.
    /// </summary>
    public enum Sort_Type
    {
        CoordID,
        PointName,
        Distance,
    }
}
