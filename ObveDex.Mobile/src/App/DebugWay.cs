namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Debug switches of DebugPrmIO, stored as int. Release is the normal way (the instrument is used,
    /// limits apply); Debug the debug way. The other names are the ones the screens use for the same two values.
    /// </summary>
    public enum DebugWay
    {
        Release = 0,
        Debug = 1,
        Standard = Release,
        Normal = Release,
        NORMAL = Release,
        PC = Release,
        Invalid = Release,
        Enable = Release,
        GNSS_Device = Release,
        DoNotMeasure = Release,
        Continue = Release,
        Bluetooth_TbsDriver = Release,
        Manual = Debug,
        FILE = Debug,
    }
}
