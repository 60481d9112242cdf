namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Kind of the connected instrument.
    /// </summary>
    public enum ConnectInstrumnetStyle
    {
        TS,
        GNSS,
    }
}
