namespace ObveDex.Mobile.App
{
    /// <summary>
    /// Item of a user-chosen form-control measurement.
    /// </summary>
    public enum FormCtrlItemUserType
    {
        NotFormCtrl = -1,
        Height,
        HeightComposedPnt,
        Width,
        SlopeLength,
        Depth,
        Plan,
    }
}
