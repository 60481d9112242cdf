namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Kind of a row of the cross-section data list.
    /// </summary>
    public enum AllDataType
    {
        XMeasurePnt,
        XMeasureTapeOffset,
        Line,
    }
}
