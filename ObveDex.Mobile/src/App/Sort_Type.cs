namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Key of a coordinate list sort. The sort screen offers CoordID and PointName; the lists read
    /// the first as Distance (by cumulative distance in the all-point list, else by record).
    /// </summary>
    public enum Sort_Type
    {
        CoordID,
        PointName,
        Distance = CoordID,
    }
}
