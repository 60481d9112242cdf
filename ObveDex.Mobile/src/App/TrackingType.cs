namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Tracking of a total-station measurement.
    /// </summary>
    public enum TrackingType
    {
        PreMeasure,
        Always,
        AUTOMATIC = PreMeasure,
        TRACKING = Always,
    }
}
