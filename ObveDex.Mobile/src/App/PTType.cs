namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Kind of a main point of a horizontal alignment.
    /// </summary>
    public enum PTType
    {
        SP,
        IP,
        BC,
        EC,
        KA1,
        KE1,
        KA2,
        KE2,
    }
}
