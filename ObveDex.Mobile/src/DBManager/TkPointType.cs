namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// Role of a traverse direction point (stored as PointType).
    /// </summary>
    public enum TkPointType
    {
        Normal,
        Check,
    }
}
