namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// Kind of an intersection point (stored as IPType).
    /// </summary>
    public enum IPType
    {
        Normal,
        Hairpin,
    }
}
