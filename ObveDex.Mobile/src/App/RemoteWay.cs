namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Way of a remote distance measurement; logged as RAD, CNT.
    /// </summary>
    public enum RemoteWay
    {
        Radiation = 0,
        Continuance = 1,
        Remote = Radiation,
        PhotoGram = Continuance,
    }
}
