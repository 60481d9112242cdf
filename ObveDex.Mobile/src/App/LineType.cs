namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Kind of a horizontal alignment element.
    /// </summary>
    public enum LineType
    {
        Straight,
        Curve,
        ClothoidF,
        ClothoidR,
    }
}
