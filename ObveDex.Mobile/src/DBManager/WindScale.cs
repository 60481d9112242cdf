namespace ObveDex.Mobile.DBManager
{
    /// <summary>
    /// Wind of a survey. The numbers are Beaufort wind forces, which the SIMA files write.
    /// </summary>
    public enum WindScale
    {
        Undefined = -1,
        Calm = 0,
        GentleBreeze = 3,
        ModerateBreeze = 4,
        FreshBreeze = 5,
        ModerateGale = 7,
    }
}
