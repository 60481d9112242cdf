namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// How an instrument station was set up (stored as SetupWay).
    /// </summary>
    public enum SetupWay
    {
        Undefined,
        Known,
        Resection,
        Localized,
        Unlocalized,
        Local,
        BaseLine,
        BaseXYZ,
        Quick,
    }
}
