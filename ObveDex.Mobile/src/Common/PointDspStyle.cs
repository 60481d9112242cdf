namespace ObveDex.Mobile.Common
{
    /// <summary>
    /// How a road point name is written: station number with added distance, cumulative distance
    /// (K, or SK with 2 or 3 digits), the station-pitch cumulative form, or an absolute distance.
    /// Stored as an integer in the job information.
    /// </summary>
    public enum PointDspStyle
    {
        NO_AddDist = 0,
        CumulativeDist,
        SP_CumulativeDist,
        FourPointDsp,
        SK_2digit,
        SK_3digit,
        Absolute,
    }
}
