namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Where the instrument stands in a cross-section survey. The measured points store
    /// 0 for a position on the section and 1 for one off it (MsrState).
    /// </summary>
    public enum InstrumentPosition
    {
        XSection = 0,
        Station = XSection,
        Left = XSection,
        // The width/level measuring view's name for the instrument on the section: the backsight
        // is its own foot, the instrument height is taken off, and the on-section side rule applies.
        Outside = XSection,
        Other = 1,
    }
}
