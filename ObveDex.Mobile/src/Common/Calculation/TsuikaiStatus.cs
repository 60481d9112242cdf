namespace ObveDex.Mobile.Common.Calculation
{
    /// <summary>
    /// Outcome of the horizontal angle check of a set of direction observations.
    /// </summary>
    public enum TsuikaiStatus
    {
        General = 0,
    }
}
