namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Kind of a resection.
    /// </summary>
    public enum ResectionType
    {
        Resection,
        X,
        Multiple = Resection,
    }
}
