namespace ObveDex.Mobile.App
{
    /// <summary>
    /// What the top of a measure view shows.
    /// </summary>
    public enum MeasureTopViewType
    {
        Message,
        PointNameInput,
    }
}
