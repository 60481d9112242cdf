namespace Brimeto.Ssi.DriverProxy.TotalStation.Wrapper
{
    /// <summary>
    /// Prism is zero, so an unset target mode means prism.
    /// </summary>
    public enum TargetModeProxy
    {
        TM_Prism = 0,
        TM_Cateye = 1,
        TM_Foil = 2
    }
}
