namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Where the instrument stands in a cross-section survey. The measured points store
    /// 0 for a position off the section and 1 for one on it (MsrState).
    /// </summary>
    public enum InstrumentPosition
    {
        Other = 0,
        Station = Other,
        Outside = Other,
        XSection = 1,
        Left = XSection,
    }
}
