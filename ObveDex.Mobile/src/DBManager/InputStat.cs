namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// How far an alignment has been entered and calculated (stored as InputStat).
    /// </summary>
    public enum InputStat
    {
        Undone,
        CenterDone,
        Done,
        Fixed,
    }
}
