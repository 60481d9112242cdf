namespace ObveDex.Mobile.Common
{
    /// <summary>
    /// Unit in which distances are shown and entered. Invalid marks "not read from the registry yet".
    /// </summary>
    public enum DistanceUnit
    {
        Invalid = -1,
        Meter = 0,
        IFeet,
        UFeet,
    }
}
