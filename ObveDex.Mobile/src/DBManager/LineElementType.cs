namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// Kind of a geometry element of an alignment (stored as LineType).
    /// </summary>
    public enum LineElementType
    {
        StraightLine,
        CurveLine,
        ClothoidCurveLine,
    }
}
