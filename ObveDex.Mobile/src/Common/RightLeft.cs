namespace ObveDex.Mobile.Common
{
    /// <summary>
    /// Side of a line or centre line, as ViewRightLeft offers it. R/L and RIGHT/LEFT are the
    /// other spellings callers use for the same two sides.
    /// </summary>
    public enum RightLeft
    {
        Right = 0,
        Left,
        R = Right,
        L = Left,
        RIGHT = Right,
        LEFT = Left,
    }
}
