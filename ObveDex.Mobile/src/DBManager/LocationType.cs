namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// Side of the centre line that a cross-section point or template point lies on (stored as
    /// LocationType). Left, Center, Right run left to right: DbComposedPnt.CompareByPosition and
    /// XSectionLineElement.CompareByLineNo group points by these numeric values.
    /// </summary>
    public enum LocationType
    {
        Unknown,
        Left,
        Center,
        Right,
    }
}
