namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// Weather of a survey. The numbers are the codes that the SIMA files write.
    /// </summary>
    public enum WeatherCode
    {
        Undefined = 0,
        Fine = 1,
        Cloudy = 2,
        Rain = 3,
        Snow = 4,
    }
}
