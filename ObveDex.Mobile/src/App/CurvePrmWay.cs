namespace ObveDex.Mobile.App
{
    /// <summary>
    /// How a curve is defined; logged as SEP-RD, EP-DIR, RD-DIR, RD-ACL.
    /// </summary>
    public enum CurvePrmWay
    {
        StartFinish_Radius = 0,
        Finish_HA = 1,
        Radius_HA = 2,
        Radius_Length = 3,
    }
}
