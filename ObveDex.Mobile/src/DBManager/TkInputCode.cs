namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// Which value of a traverse observation was typed in or found wrong (stored as InputCode).
    /// </summary>
    public enum TkInputCode
    {
        HA,
        VA,
        SD,
        Error,
    }
}
