namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// Which pair of points a form-control target measures between (stored as TargetPntType).
    /// UpperLower and LowerUpper exist from schema version 4.
    /// </summary>
    public enum FormCtrlPntType
    {
        None,
        ShoulderToe,
        ToeShoulder,
        InnerOuter,
        LeftRight,
        TargetPnt,
        UpperLower,
        LowerUpper,
    }
}
