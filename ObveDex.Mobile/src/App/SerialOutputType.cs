namespace ObveDex.Mobile.App
{
    /// <summary>
    /// What a measurement sends on the serial output.
    /// </summary>
    public enum SerialOutputType
    {
        OFF,
        XYZ,
        NMEA,
        SITECOMPACTER,
        CMNAV3,
    }
}
