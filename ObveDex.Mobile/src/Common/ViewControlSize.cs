namespace ObveDex.Mobile.Common
{
    /// <summary>
    /// Height of a control in a view list.
    /// </summary>
    public enum ViewControlSize
    {
        Normal = 0,
        Small,
        Large,
        Double,
        Triple,
        Size2,
        ControlSizeLarge = Large,
    }
}
