namespace ObveDex.Mobile.Communications
{
    /// <summary>トラックライト状態; SetTracklightState accepts the values from Off to Stable.</summary>
    public enum TrackLightStatus
    {
        Off,
        Flash,
        Stable,
    }
}
