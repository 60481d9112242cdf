namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Attribute bits of build forms, cross-sections and intermediate points: 1 centre line,
    /// 2 and 4 the banks; an intermediate point or a section added as a plus stake carries bit 2.
    /// </summary>
    [System.Flags]
    public enum AttributeData
    {
        CL = 1,
        LeftBank = 2,
        RightBank = 4,
        PlusStake = 2,
    }
}
