namespace ObveDex.Mobile.Common
{
    /// <summary>
    /// Unit in which air pressure is shown and entered.
    /// </summary>
    public enum PressureUnit
    {
        Invalid = -1,
        HechtPascal = 0,
        MillimeterHg,
        InchHg,
    }
}
