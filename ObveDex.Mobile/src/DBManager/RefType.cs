namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// Reference surface of a coordinate system (stored as RefType).
    /// </summary>
    public enum RefType
    {
        Ref_2D,
        Ref_3D,
        Ref_BM,
    }
}
