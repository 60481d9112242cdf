namespace ObveDex.Mobile.App
{
    /// <summary>
    /// How cross-section foresights are measured.
    /// </summary>
    public enum XSectionMeasureWay
    {
        Error = -1,
        Normal = 0,
        Continiuos = 1,
    }
}
