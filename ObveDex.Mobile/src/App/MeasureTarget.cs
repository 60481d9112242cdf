namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Target of a distance measurement, stored as int in the raw data (1 = non-prism).
    /// </summary>
    public enum MeasureTarget
    {
        Unknown = -1,
        Prism = 0,
        DirectReflection = 1,
        RefSheet = 2,
        ReflectlessPrism = 3,
    }
}
