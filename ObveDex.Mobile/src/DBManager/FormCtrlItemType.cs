namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// What a form-control target checks (stored as ControlItem). Height, Width and SlopeLength exist
    /// in every schema; Length to Area from schema version 4; the D* items are written as Height in
    /// older schemas.
    /// </summary>
    public enum FormCtrlItemType
    {
        None,
        Height,
        Width,
        SlopeLength,
        Length,
        Thickness,
        Depth,
        XSectArea,
        Area,
        DL,
        DWs,
        DWc,
        DHs,
        DHc,
        BuildFormHeigth,
        TwoPoint,
        FormCtrl,
        All,
        NotSet,
    }
}
