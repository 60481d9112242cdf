namespace ObveDex.Mobile.Common
{
    /// <summary>
    /// Unit in which angles are shown and entered. DMS, Gon and Mil are the ones the settings offer
    /// (registry values 0, 1, 2). sexagesimal, NewGrad and Sexagecimal are the names one list of
    /// measurement data uses for DMS, Gon and decimal degrees.
    /// </summary>
    public enum AngleUnit
    {
        Invalid = -1,
        DMS = 0,
        Gon,
        Mil,
        Degree,
        Radian,
        sexagesimal = DMS,
        NewGrad = Gon,
        Sexagecimal = Degree,
    }
}
