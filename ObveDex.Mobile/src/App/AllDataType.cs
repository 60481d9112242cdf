namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Kind of a row of the cross-section data list.
    /// </summary>
    public enum AllDataType
    {
        XMeasurePnt,
        XMeasureTapeOffset,
        // The data-edit screens' name for a row that holds a measured point (XSecAllData returns
        // XMeasurePnt for it): such rows are edited as points, the others as poles.
        Line = XMeasurePnt,
    }
}
