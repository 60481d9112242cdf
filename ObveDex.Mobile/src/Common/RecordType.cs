namespace ObveDex.Mobile.Common
{
    /// <summary>
    /// Whether the instrument coordinates are recorded.
    /// </summary>
    public enum RecordType
    {
        None = 0,
        Recored,
        RecordCoordinates = Recored,
    }
}
