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
        XSection = 1,
        Left = XSection,
        // The width/level measuring view's name for the instrument on the section: the backsight
        // is its own foot, the instrument height is taken off, and the on-section side rule applies.
        Outside = XSection,
    }
}
