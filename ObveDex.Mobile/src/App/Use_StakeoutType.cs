namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Which stakeout points a coordinate list shows.
    /// </summary>
    public enum Use_StakeoutType
    {
        All,
        StakeoutPointAll,
        StakeoutPointMeasured,
        StakeoutPointNotMeasured,
    }
}
