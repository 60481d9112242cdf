namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// Side of the centre line that a cross-section point or template point lies on (stored as
    /// LocationType).
    /// </summary>
    public enum LocationType
    {
        Unknown,
        Center,
        Left,
        Right,
    }
}
