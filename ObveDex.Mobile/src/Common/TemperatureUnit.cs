namespace ObveDex.Mobile.Common
{
    /// <summary>
    /// Unit in which temperatures are shown and entered.
    /// </summary>
    public enum TemperatureUnit
    {
        Invalid = -1,
        Celsius = 0,
        Fahrenheit,
    }
}
