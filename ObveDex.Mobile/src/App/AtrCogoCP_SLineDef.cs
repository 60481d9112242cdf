namespace ObveDex.Mobile.App
{
    /// <summary>
    /// How the base line of a COGO calculation is defined; logged as PTPT (by two coordinates), PTA.
    /// </summary>
    public enum AtrCogoCP_SLineDef
    {
        ByCoord = 0,
    }
}
