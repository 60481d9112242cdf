namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// How stations along the road are counted and named (stored as StationType).
    /// </summary>
    public enum StationType
    {
        NO,
        SP,
        STA,
        Cumulative,
    }
}
